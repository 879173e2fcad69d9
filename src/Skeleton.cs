/*
 * When the object is disabled in the DIE state, it spawns an active copy of bones at the same
 * position and rotation and destroys it after 3 seconds. For "SkeletonTwo" the copy shows Sword2
 * and hides Sword1 and Shield.
 */
using UnityEngine;

public class Skeleton : MonoBehaviour
{
    private AnimalAnimator animalAnimator;
    public GameObject bones;

    void Start()
    {
        animalAnimator = transform.GetComponent<AnimalAnimator>();
    }

    void OnDisable()
    {
        if (animalAnimator != null && animalAnimator.animState == AnimalAnimator.AnimState.DIE)
        {
            GameObject ragdoll = Instantiate(bones, transform.position, transform.rotation);
            ragdoll.SetActive(true);

            if (transform.name == "SkeletonTwo")
            {
                ragdoll.transform.FindChild("Sword2").gameObject.SetActive(true);
                ragdoll.transform.FindChild("Sword1").gameObject.SetActive(false);
                ragdoll.transform.FindChild("Shield").gameObject.SetActive(false);
            }

            Destroy(ragdoll, 3.0f);
        }
    }
}
