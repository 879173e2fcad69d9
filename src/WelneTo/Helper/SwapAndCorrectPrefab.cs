/*
 * Editor tool that replaces each child of this object with a copy of newTemplate. The copy keeps
 * the child's rotation and local scale, and its position is shifted by the offset between the two
 * templates.
 */
using UnityEngine;

namespace WelneTo.Helper
{
    public class SwapAndCorrectPrefab : MonoBehaviour
    {
        public GameObject newTemplate;
        public GameObject oldTemplate;

        [ContextMenu("Swap")]
        public void Swap()
        {
            // Example: old template at (10,0,0) and new template at (8,0,0) give delta (2,0,0), so
            // a child at (5,0,5) is replaced at (3,0,5).
            Vector3 delta = oldTemplate.transform.position - newTemplate.transform.position;

            int count = transform.childCount;
            // Walking backward keeps indices valid as each child is destroyed. New copies are
            // appended under the same parent, past the starting index, so they are never
            // revisited.
            for (int i = count - 1; i >= 0; i--)
            {
                Transform child = transform.GetChild(i);
                GameObject obj = GameObject.Instantiate(newTemplate);
                obj.transform.parent = child.transform.parent;
                obj.transform.localScale = child.transform.localScale;
                obj.transform.position = child.transform.position - delta;
                obj.transform.rotation = child.transform.rotation;
                GameObject.DestroyImmediate(child.gameObject);
            }
        }
    }
}
