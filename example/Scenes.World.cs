using RootMotion;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// The main camera's small trigger lets the water volumes see it; the torch light flickers; a cave's mesh is seen from inside.
    /// </summary>
    static void World()
    {
        var cave = new GameObject("Cave");
        var mesh = cave.AddComponent<MeshFilter>().mesh;
        mesh.normals = new[] { Vector3.up, Vector3.up, Vector3.up };
        mesh.SetTriangles(new[] { 0, 1, 2 }, 0);
        cave.AddComponent<MeshCollider>();
        Add<ReverseNormals>(cave);
        var cam = Get<CameraController>().gameObject.AddComponent<SphereCollider>();
        cam.radius = 0.1f;
        cam.isTrigger = true;
        Get<Torch>().ac = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(0.3f, 0.7f), new Keyframe(0.6f, 1.1f), new Keyframe(1f, 1f));
    }
}
