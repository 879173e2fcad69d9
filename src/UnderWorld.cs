/*
 * When a collider tagged PlayerThis enters, casts a ray down from 1000 units above it and checks
 * each hit tagged Map, stopping at the first one more than 10 units away.
 */
using UnityEngine;

public class UnderWorld : MonoBehaviour {
    void OnTriggerEnter(Collider c)
    {
        if (c.gameObject.tag.CompareTo("PlayerThis")==0)
        {
            Ray r = new Ray(c.transform.position + Vector3.up * 1000, Vector3.down);
            RaycastHit[] hits;
            hits = Physics.RaycastAll(r);
            foreach (RaycastHit h in hits)
            {
                if (h.collider.tag.CompareTo("Map")==0)
                {
                    // The distance is truncated, so 10.9 becomes 10 and does not stop the loop.
                    int distance = (int)Vector3.Distance(h.point, c.transform.position);
                    if (distance > 10)
                    {
                        break;
                    }
                }
            }           
        }                    
    }
}
