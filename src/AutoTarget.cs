/*
 * Keeps a list of nearby transforms that enter this object's trigger collider and picks the
 * nearest one roughly in front of it. OnTriggerEnter adds colliders whose tag is a registered
 * resource type or one of a fixed set of tags, and OnTriggerExit removes them. GetResource prunes
 * destroyed or inactive entries before choosing. thisTransform is assigned in Start, so
 * GetResource relies on Start having run.
 */
using UnityEngine;
using System.Collections.Generic;

public class AutoTarget : MonoBehaviour
{
    private ResourcesTemplate resource;
    private Transform thisTransform;
    public List<Transform> Resources = new List<Transform>();

    void Start()
    {
        thisTransform = transform;
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.tag.CompareTo("Untagged") == 0)
            return;

        Transform target = col.transform;
        // A non-null template means the tag names a known resource type; the result is kept in a
        // field and overwritten on every enter.
        resource = ParseObjects.instance.resources.GetResource(target.tag);

        // Each branch checks Contains first, so a collider that re-enters is never listed twice.
        if (resource != null && !Resources.Contains(target))
        {
            Resources.Add(target);
            return;
        }

        if (target.tag.CompareTo("Animals") == 0 && !Resources.Contains(target))
        {
            Resources.Add(target);
            return;
        }

        if (target.tag.CompareTo("AltarController") == 0 && !Resources.Contains(target))
        {
            Resources.Add(target);
            return;
        }

        if (target.tag.CompareTo("DropboxController") == 0 && !Resources.Contains(target))
        {
            Resources.Add(target);
            return;
        }

        if (target.tag.CompareTo("LootChest") == 0 && !Resources.Contains(target))
        {
            Resources.Add(target);
            return;
        }

        if (target.tag.CompareTo("SavePoint") == 0 && !Resources.Contains(target))
        {
            Resources.Add(target);
            return;
        }

        // House-tagged objects count only when they also carry a PlayerChest component.
        if (target.tag.CompareTo("House") == 0 && !Resources.Contains(target) && target.GetComponent<PlayerChest>())
        {
            Resources.Add(target);
            return;
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.tag == "Untagged")
            return;

        Transform target = col.transform;

        if (Resources.Contains(target))
        {
            Resources.Remove(target);
        }
    }

    public Transform GetResource()
    {
        if (Resources.Count <= 0)
            return null;

        float dist = float.MaxValue;
        float d;
        int index = 0;
        Vector3 pos;

        for (int i = 0; i < Resources.Count; i++)
        {
            // Entries destroyed or deactivated while listed are dropped here; i-- keeps the loop
            // on the element that shifted into slot i.
            if (Resources[i] == null || !Resources[i].gameObject.activeSelf)
            {
                Resources.RemoveAt(i);
                i--;
                continue;
            }

            pos = Resources[i].position;
            // Squared distance keeps the same ordering as true distance without a square root.
            d = (thisTransform.position - pos).sqrMagnitude;

            // Only targets within 60 degrees of forward can win; if none qualifies, index stays 0
            // and the first remaining entry is returned.
            if (d < dist && Vector3.Angle(thisTransform.forward, (pos - thisTransform.position)) <= 60)
            {                
                index = i;
                dist = d;
            }
        }

        // Pruning may have emptied the list even though it was non-empty on entry.
        if (Resources.Count <= 0)
            return null;

        return Resources[index];
    }    

    public void RemoveResource(Transform resource)
    {
        if (resource != null)
        {
            Resources.Remove(resource);
        }
    }
}
