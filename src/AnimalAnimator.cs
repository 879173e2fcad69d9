/*
 * Holds the animation state an animal wants and passes it to a Unity Animator through the "State"
 * integer and the "WalkAngle" and "WalkSpeed" floats. The Set methods only record a state, and
 * Attack and Die also cross-fade at once; nothing else reaches the Animator until UpdateAnimator
 * is called.
 */
using UnityEngine;

public class AnimalAnimator : MonoBehaviour
{
    /// <summary>
    /// The int value of each member is what gets written to the Animator's "State" parameter, so
    /// reordering members changes the values the Animator sees.
    /// </summary>
    public enum AnimState
    {
        IDLE,
        SLEEP,
        EAT,
        WALK,
        FIND_TARGET,
        ATTACK,
        DIE,
    };

    private Animator animator;
    public bool isWalk, inDanger;

    public float walkAngle;
    public AnimState animState;

    private void Start()
    {
        animator = GetComponent<Animator>();
    }

    /// <summary>
    /// WalkSpeed is 2 while in danger and 1 otherwise. State is written only when it differs from
    /// the Animator's current value.
    /// </summary>
    public void UpdateAnimator()
    {
        animator.SetFloat("WalkAngle", walkAngle);
        animator.SetFloat("WalkSpeed", inDanger ? 2 : 1);

        if (animator.GetInteger("State") != (int)animState)
        {
            animator.SetInteger("State", (int)animState);
        }
    }

    /// <summary>
    /// Reduces the angle to its sign, so 37.5 becomes 1, -0.2 becomes -1 and 0 stays 0.
    /// </summary>
    public void SetWalkAngle(float angle)
    {
        walkAngle = angle;
        if (walkAngle != 0)
        {
            walkAngle = (walkAngle < 0) ? -1 : 1;
        }
    }

    public void SetWalk()
    {
        animState = AnimState.WALK;
    }

    public void SetSleep ()
    {
        animState = AnimState.SLEEP;
    }

    public void SetEat()
    {
        animState = AnimState.EAT;
    }

    public void SetIdle()
    {
        animState = AnimState.IDLE;
    }

    public void SetFindTarget()
    {
        animState = AnimState.FIND_TARGET;
    }

    public void SetAttack()
    {
        animState = AnimState.ATTACK;
        animator.CrossFade("Attack", 0.2f);
    }

    public void SetDie()
    {
        animState = AnimState.DIE;
        animator.CrossFade("Die", 0.2f);
    }
}
