/*
 * A world resource that dissolves through the _SliceAmount material value instead of vanishing at
 * once. Spawning and showing reset the value to 0 so the object appears whole. Despawning turns
 * the collider off at once, then a coroutine raises the value toward 1 over two time units in
 * TIME_DELTA steps and finally deactivates the object.
 */
using UnityEngine;
using System.Collections;

public class ResourceObject : UniqueObject
{
    public override void Show()
    {
        base.Show();
        SetSliceAmount(0);
    }

    public override void SpawnObject()
    {
        base.SpawnObject();
        gameObject.SetActive(true);
        SetSliceAmount(0);
        SetCollider(true);
    }

    public override void DespawnObject()
    {
        base.DespawnObject();
        SetCollider(false);
        StartCoroutine(Despawn());
    }

    IEnumerator Despawn()
    {
        float time = 0;
        float timeMax = 2;
        while (true)
        {
            // The value is written before the step is added, so the last value written never
            // exceeds 1, and the object switches off once time passes timeMax.
            SetSliceAmount(time / timeMax);
            time += TIME_DELTA;
            if (time > timeMax)
            {
                break;
            }
            yield return new WaitForSeconds(TIME_DELTA);
        }
        gameObject.SetActive(false);
    }

    void SetSliceAmount(float value)
    {
        // Renderer.materials yields per-renderer material instances, so the change touches only
        // this object and its children, not shared materials.
        Renderer[] renderers = GetComponents<Renderer>();
        if (renderers != null)
        {
            foreach (Renderer s in renderers)
            {
                foreach (Material m in s.materials)
                {
                    m.SetFloat("_SliceAmount", value);
                }
            }
        }

        renderers = GetComponentsInChildren<Renderer>();
        if (renderers != null)
        {
            foreach (Renderer s in renderers)
            {
                foreach (Material m in s.materials)
                {
                    m.SetFloat("_SliceAmount", value);
                }
            }
        }
    }
}
