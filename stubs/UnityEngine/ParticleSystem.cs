// Stand-in for UnityEngine.ParticleSystem: play state and an emission module whose rate writes through.
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        private MinMaxCurve rate = 10f;

        public bool isPlaying { get; private set; }

        public EmissionModule emission
        {
            get { return new EmissionModule(this); }
        }

        /// <summary>
        /// Only sets the flag: nothing is emitted or simulated, and child systems are not played,
        /// unlike Unity's default Play.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public struct EmissionModule
        {
            private readonly ParticleSystem system;

            internal EmissionModule(ParticleSystem system)
            {
                this.system = system;
            }

            public MinMaxCurve rate
            {
                get { return system.rate; }
                set { system.rate = value; }
            }
        }

        public struct MinMaxCurve
        {
            public float constant;

            public static implicit operator MinMaxCurve(float constant)
            {
                return new MinMaxCurve { constant = constant };
            }
        }
    }
}
