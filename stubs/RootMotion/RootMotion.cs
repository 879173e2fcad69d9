// Stand-in for the RootMotion (Final IK) camera, demo character, grounder and solver components: hold values.
using UnityEngine;

namespace RootMotion
{
    public class CameraController : MonoBehaviour
    {
        public bool RotateNow;
        public float x;
        public float y;

        public void UpdateValue()
        {
        }
    }

    public class SolverManager : MonoBehaviour
    {
    }
}

namespace RootMotion.FinalIK
{
    public class Grounder : MonoBehaviour
    {
    }
}

namespace RootMotion.Demos
{
    public abstract class CharacterBase : MonoBehaviour
    {
    }

    public class CharacterThirdPerson : CharacterBase
    {
        public enum MoveMode { Directional, Strafe }

        public struct AnimState
        {
            public bool onGround;
        }

        public bool MoveNow;
        public AnimState animState = new AnimState { onGround = true };
        public MoveMode moveMode;
    }
}
