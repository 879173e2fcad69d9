/*
 * Editor tool that replaces every child of this object with a fresh copy of Template at the same
 * position, rotation and local scale.
 */
using UnityEngine;

namespace WelneTo.Helper
{
    public class SwapOnPrefab : MonoBehaviour
    {
        public GameObject Template;

        [ContextMenu("Swap")]
        public void Swap()
        {
            int count = transform.childCount;
            // Iterating down from the last original index means copies appended under the same
            // parent are never visited, and deletions don't shift the children not yet visited.
            for (int i = count - 1; i >= 0; i--)
            {
                Transform t = transform.GetChild(i);
                GameObject obj = GameObject.Instantiate(Template);

                obj.transform.parent = t.transform.parent;
                obj.transform.position = t.transform.position;
                obj.transform.rotation = t.transform.rotation;
                obj.transform.localScale = t.transform.localScale;
                GameObject.DestroyImmediate(t.gameObject);
            }
        }
    }
}
