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
        Renderer[] m_Renderer = null;
        m_Renderer = GetComponents<Renderer>();
        if (m_Renderer != null)
        {
            foreach (Renderer s in m_Renderer)
            {
                foreach (Material m in s.materials)
                {
                    m.SetFloat("_SliceAmount", value);
                }
            }
        }

        m_Renderer = GetComponentsInChildren<Renderer>();
        if (m_Renderer != null)
        {
            foreach (Renderer s in m_Renderer)
            {
                foreach (Material m in s.materials)
                {
                    m.SetFloat("_SliceAmount", value);
                }
            }
        }
    }
}
