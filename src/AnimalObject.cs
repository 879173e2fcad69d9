/*
 * Links a pooled world object to its animal AI. Start looks up the NPC template by typeId and
 * passes it to AnimalController. Spawn and Show reactivate the object and reset the AI to idle.
 * Despawn plays the death animation and deactivates the object after despawn_delay.
 */
using UnityEngine;

public class AnimalObject : UniqueObject
{
    public NPCTemplate template;
    private AnimalController animalController;

    public void Start()
    {
        template = ParseObjects.instance.npcs.GetTemplateById(typeId);
        animalController = GetComponent<AnimalController>();
        animalController.SetTemplate(template);
    }

    public override void SpawnObject()
    {
        base.SpawnObject();
        gameObject.SetActive(true);
        SetCollider(true);
        // animalController is set only in Start, so a spawn before Start skips the idle reset.
        if (animalController != null)
        {
            animalController.SetIdle();
        }
    }

    public override void Show()
    {
        // Cancels a pending Despawn invoke so an earlier despawn cannot deactivate an object that
        // is shown again.
        StopAllCoroutines();
        CancelInvoke();
        gameObject.SetActive(true);
        SetCollider(true);
        if (animalController != null)
        {
            animalController.SetIdle();
        }
    }

    public override void DespawnObject()
    {
        base.DespawnObject();
        Debug.Log("Despawn " + typeId + " " + uniqueId);
        SetCollider(false);
        if (animalController != null)
        {
            animalController.SetDie();
        }
        if (template != null)
        {
            Invoke("Despawn", template.properties.despawn_delay);
        }
        else
        {
            // Without a template, deactivation falls back to a 1-second delay.
            Invoke("Despawn", 1);
        }
    }

    void Despawn()
    {
        if ((typeId == 101) || (typeId == 102))
        {
            WorldEvents.ShowRateUs();
        }
        gameObject.SetActive(false);
    }
}
