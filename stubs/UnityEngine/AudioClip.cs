// Stand-in for UnityEngine.AudioClip: silent clip with a length (1 s unless set).
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public float length { get; set; } = 1f;
    }
}
