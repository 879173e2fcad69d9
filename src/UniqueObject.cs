/*
 * Base component for world objects identified by typeId and uniqueId. Hide and Show stop its
 * coroutines before toggling the GameObject, and Show also re-enables colliders on it and its
 * children through SetCollider.
 */
using UnityEngine;

public class UniqueObject : MonoBehaviour 
{
	public const float TIME_DELTA = 0.1f;
	public int typeId;
	public int uniqueId;

	public virtual void SpawnObject()
	{
	}

	public virtual void DespawnObject()
	{
	}

	public virtual void Hide()
	{
		StopAllCoroutines();		
		gameObject.SetActive(false);
	}

	public virtual void Show()
	{
		StopAllCoroutines();
		gameObject.SetActive(true);
		SetCollider(true);
	}

	protected void SetCollider(bool value)
	{
		Collider[] cls = GetComponents<Collider>();
		foreach(Collider cl in cls)
		{
			cl.enabled = value;
		}
		cls = GetComponentsInChildren<Collider>();
		foreach(Collider cl in cls)
		{
			cl.enabled = value;
		}
	}
}
