// Stand-in for UnityEngine.TextureFormat: pixel formats a texture is created with.
namespace UnityEngine
{
    public enum TextureFormat
    {
        RGB24 = 3,
        RGBA32 = 4
    }
}
