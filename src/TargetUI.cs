using BelnoFen.Utility;
using UnityEngine;

/// <summary>
/// The tutorial's on-screen pointer: follows a target in the world and raises TargetFind once the
/// player stands near it.
/// </summary>
public class TargetUI : MonoBehaviour
{
    private const float FIND_DISTANCE = 3f;
    private Vector3 target;

    public void SetTargetPosition(Vector3 worldPosition)
    {
        target = worldPosition;
        gameObject.SetActive(true);
    }

    void Update()
    {
        transform.position = Camera.main.WorldToScreenPoint(target);
        bool found = MyUtils.getDistanceXZ(UserControlPerson.instance.position, target) < FIND_DISTANCE * FIND_DISTANCE;
        // The pointer serves the tutorial only: it goes when the tutorial ends or is skipped.
        if (found || MyPlayer.instance.tutorial.tutorialQuest)
        {
            gameObject.SetActive(false);
            if (found)
            {
                WorldEvents.TargetFind();
            }
        }
    }
}
