/*
 * Plays a random clip for one of four creature sound events; each method silently skips when its
 * MySound is not assigned.
 */
using UnityEngine;

public class NPCSound : MonoBehaviour
{
    public MySound attack;
    public MySound stand;
    public MySound death;
    public MySound findTarget;

    public void Attack()
    {
        if (attack != null)
            attack.playRandom();
    }

    public void Stand()
    {
        if (stand != null)
            stand.playRandom();
    }

    public void Death()
    {
        if (death != null)
            death.playRandom();
    }

    public void FindTarget()
    {
        if (findTarget != null)
            findTarget.playRandom();
    }
}
