// Stand-in for UnityEngine.Camera: holds its settings; Camera.main and a pinhole ScreenPointToRay and WorldToScreenPoint.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>
        /// Fixed at 60 degrees vertical, while Unity's fieldOfView is a settable property, so
        /// scripts cannot change the view angle here.
        /// </summary>
        private const float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;

        public static Camera main
        {
            get
            {
                foreach (Camera camera in FindObjectsOfType<Camera>())
                {
                    if (camera.enabled && camera.tag == "MainCamera")
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        public Ray ScreenPointToRay(Vector3 pos)
        {
            float h = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad), w = Screen.width, ht = Screen.height;
            Vector3 dir = transform.rotation * new Vector3((2f * pos.x / w - 1f) * h * w / ht, (2f * pos.y / ht - 1f) * h, 1f);
            return new Ray(transform.position + dir * nearClipPlane, dir);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float h = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad), w = Screen.width, ht = Screen.height;
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3((p.x / p.z / (h * w / ht) + 1f) * w / 2f, (p.y / p.z / h + 1f) * ht / 2f, p.z);
        }
    }
}
