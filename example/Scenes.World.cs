using RootMotion;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// The main camera's small trigger lets the water volumes see it; the torch light flickers.
    /// </summary>
    static void World()
    {
        var cam = Get<CameraController>().gameObject.AddComponent<SphereCollider>();
        cam.radius = 0.1f;
        cam.isTrigger = true;
        Get<Torch>().ac = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(0.3f, 0.7f), new Keyframe(0.6f, 1.1f), new Keyframe(1f, 1f));
    }
}
