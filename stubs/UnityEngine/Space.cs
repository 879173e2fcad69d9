// Stand-in for UnityEngine.Space: the frame of Transform moves.
namespace UnityEngine
{
    public enum Space
    {
        World,
        Self
    }
}
