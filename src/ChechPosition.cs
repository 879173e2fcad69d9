/*
 * Editor tool that deletes every child lying within one unit of an earlier child, keeping the
 * first child of each close group.
 */
using UnityEngine;

public class ChechPosition : MonoBehaviour 
{
    [ContextMenu("Check")]
    public void Check()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Vector3 A = transform.GetChild(i).position;

            for (int j= i + 1; j < transform.childCount; j++)
            {
                Transform _B = transform.GetChild(j);
                Vector3 B = _B.position;

                float dist = Vector3.Distance(A, B);

                if (dist < 1.0f)
                {
                    DestroyImmediate(_B.gameObject);
                    // DestroyImmediate shifts later siblings down by one, so j steps back to
                    // recheck the same index.
                    j--;
                }
            }
        }
        Debug.Log("Check end");
    }
}
