/*
 * Tracks transforms inside this object's trigger collider whose tag matches an entry in Targets,
 * and returns the nearest one still alive. SetRadius sizes the SphereCollider that defines this
 * range. The list is emptied when EventPlayerDie fires, so no earlier entries remain after a
 * player death.
 */
using System.Collections.Generic;
using UnityEngine;

public class AnimalsAutoTarget : MonoBehaviour
{
    ResourcesTemplate resource;

    private Transform thisTransform;
    public List<Transform> Resources = new List<Transform>();
    public string[] Targets = new string[] { "Player" };

    void Start()
    {
        thisTransform = transform;
        Events.instance.AddListener<EventPlayerDie>(ActionPlayerDie);
    }

    void OnDestroy()
    {
        Events.instance.RemoveListener<EventPlayerDie>(ActionPlayerDie);
    }

    private void ActionPlayerDie(EventPlayerDie res)
    {
        Resources.Clear();
    }

    void OnTriggerEnter(Collider col)
    {
        // Untagged colliders are skipped before the tag loop runs.
        if (col.tag.CompareTo("Untagged") == 0)
        {
            return;
        }

        Transform tr = col.transform;
        for (int i = 0; i < Targets.Length; i++)
        {
            if (tr.tag.CompareTo(Targets[i]) == 0)
            {
                // Each transform is added only once; a second entry without an exit would leave a
                // duplicate to remove.
                if (!Resources.Contains(tr))
                {
                    Resources.Add(tr);
                    return;
                }
            }
        }
    }

    void OnTriggerExit(Collider col)
    {
        // Exit removes any tracked transform, whatever its tag.
        if (col.tag == "Untagged")
        {
            return;
        }

        Transform tr = col.transform;
        if (Resources.Contains(tr))
        {
            Resources.Remove(tr);
        }
    }

    /// <summary>
    /// Removes null and inactive entries while scanning, stepping i back so the next element is not
    /// skipped, and keeps the smallest squared distance. Returns null if that cleanup empties the
    /// list.
    /// </summary>
    public Transform GetTaret()
    {
        if (Resources.Count <= 0)
        {
            return null;
        }

        float minDist = float.MaxValue;
        int index = 0;
        for (int i = 0; i < Resources.Count; i++)
        {
            if (Resources[i] == null || !Resources[i].gameObject.activeSelf)
            {
                Resources.RemoveAt(i);
                i--;
                continue;
            }
            Vector3 target = Resources[i].position;
            float dist = (thisTransform.position - target).sqrMagnitude;
            if (dist < minDist)
            {
                index = i;
                minDist = dist;
            }
        }
        if (Resources.Count <= 0)
        {
            return null;
        }
        return Resources[index];
    }

    public void Remove(Transform resource)
    {
        if (resource != null)
        {
            Resources.Remove(resource);
        }
    }

    public void SetRadius(float r)
    {
        SphereCollider col = GetComponent<SphereCollider>();
        if (col != null)
        {
            col.radius = r;
        }
    }
}
