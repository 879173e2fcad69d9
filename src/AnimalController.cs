/*
 * Runs an animal's AI on each physics step. With no target from AnimalsAutoTarget, it cycles
 * through sleeping, eating, idling and wandering within spawn_radius of its spawn point. With a
 * target, it either chases (aggressive template) or runs to random points, and once within
 * stopping distance it turns to face the target and attacks the player. actionTime is a shared
 * countdown that gates each new decision, and each Set method resets it and mirrors the state into
 * AnimalAnimator. Moving takes two steps: SetDestination stores a path and sets WALK, then FadeEnd
 * applies it to the NavMeshAgent and sets WALKING.
 */
using DG.Tweening;
using BelnoFen.Utility;
using UnityEngine;

public class AnimalController : MonoBehaviour
{
    private enum AnimalState
    {
        IDLE,
        EAT,
        SLEEP,
        WALK,
        WALKING,
        FIND_TARGET,
        ATTACK_TARGET,
        DIE,
    };

    public NPCSound snd;
    public AnimalsAutoTarget autoTarget;

    /// <summary>
    /// Countdown in seconds, reduced every FixedUpdate. Starting at 1 delays the first decision by
    /// about a second.
    /// </summary>
    private float actionTime = 1;

    private Transform TargetObject;
    private Vector3 TargetPoint;
    private Vector3 SpawnPoint;

    private NPCTemplate template;
    private NavMeshAgent navAget;

    private AnimalAnimator animator;
    private Transform thisTrans;
    /// <summary>
    /// WALK means a path is chosen but not yet given to the agent; WALKING means the agent is
    /// following it.
    /// </summary>
    private AnimalState nextState;

    /// <summary>
    /// stopDist is the stopping distance of the current move: 0 for random points, or the
    /// template's stopping_distance when chasing.
    /// </summary>
    private float dist, stopDist;
    private float stoppingDistanceSqrt;

    NavMeshPath path;
    /// <summary>
    /// lastInDanger holds the previous step's value so WalkToTarget can react on the first step of
    /// danger.
    /// </summary>
    private bool inDanger, lastInDanger;


    /// <summary>
    /// Must run before FixedUpdate uses the template. OnEnable's spawn-point sample returns early
    /// while the template is null, so the first real spawn point is taken here.
    /// </summary>
    public void SetTemplate(NPCTemplate template)
    {
        this.template = template;

        stoppingDistanceSqrt = template.properties.stopping_distance * template.properties.stopping_distance;
        autoTarget.SetRadius(template.properties.danger_distance);
        UpdateSpawnPoint();
    }

    void OnEnable()
    {
        animator = GetComponent<AnimalAnimator>();
        navAget = GetComponent<NavMeshAgent>();
        thisTrans = transform;
        UpdateSpawnPoint();
    }

    void FixedUpdate()
    {
        // A dead animal makes no further decisions.
        if (nextState == AnimalState.DIE)
        {
            return;
        }

        actionTime -= Time.deltaTime;
        UpdateInDanger();
        animator.inDanger = inDanger;

        if (!inDanger)
        {
            RandomAction();
        }
        else
        {
            // Squared distance is compared with stopDist squared. After a random move stopDist is
            // 0, so any separation counts as far.
            dist = (TargetObject.transform.position - transform.position).sqrMagnitude;

            if (dist > stopDist * stopDist)
            {
                // Resting states first go to FIND_TARGET, an alert pause of 3 to 4 seconds, before
                // moving.
                if (nextState == AnimalState.IDLE || nextState == AnimalState.EAT || nextState == AnimalState.SLEEP)
                {
                    SetFindTarget();
                }
                else if (nextState == AnimalState.WALKING && !navAget.hasPath)
                {
                    // WALKING with no agent path means the last move ended or failed, so the cycle
                    // restarts from idle.
                    SetIdle();
                }
                else
                {
                    // FIND_TARGET, WALK and ATTACK_TARGET fall through to here.
                    WalkToTarget(template.ai.aggressive);
                }
            }
            else
            {
                // Unsigned angle between facing and the direction to the target. Under 30 degrees
                // the animal attacks once the timer runs out. Otherwise it turns, taking
                // newAngle/30 seconds, so 90 degrees takes 3 seconds.
                float newAngle = MyUtils.AngleAroundAxisZ(transform.forward, TargetObject.transform.position - transform.position);
                newAngle = (newAngle < 0 ? newAngle * -1 : newAngle);

                if (newAngle < 30)
                {
                    if (actionTime < 0)
                    {
                        SetAttack();
                    }
                }
                else
                {
                    Vector3 lookPoint = TargetObject.transform.position;
                    lookPoint.y = transform.position.y;
                    // Pauses tweens already running on the transform before a new look-at tween
                    // starts.
                    transform.DOPause();
                    transform.DOLookAt(lookPoint, newAngle / 30);
                }
            }
        }
        lastInDanger = inDanger;
    }

    /// <summary>
    /// A chase re-paths to the target's current position at most once per second, at run speed and
    /// with the template stopping distance. A non-chasing animal runs to a random point at once on
    /// the first step of danger and ignores the timer. After that it picks a new point only when
    /// the timer has expired and no move is pending or still more than 1 unit from its end.
    /// </summary>
    void WalkToTarget(bool attack)
    {
        if (attack)
        {
            if (actionTime > 0)
            {
                return;
            }
            actionTime = 1f;
            navAget.speed = template.stats.run_speed;
            MoveToPoint(TargetObject.transform.position);
        }
        else
        {
            if (!lastInDanger)
            {
                navAget.speed = template.stats.run_speed;
                MoveToRandomPoint();
                return;
            }

            if (actionTime > 0)
            {
                return;
            }

            if (nextState == AnimalState.WALK || (nextState == AnimalState.WALKING && navAget.remainingDistance > 1))
            {
                return;
            }
            navAget.speed = template.stats.run_speed;
            MoveToRandomPoint();
        }
    }

    void RandomAction()
    {
        // Waits while a path is pending, while the agent still has distance left beyond stopDist,
        // or while the timer runs.
        if (nextState == AnimalState.WALK || (nextState == AnimalState.WALKING && navAget.remainingDistance - stopDist > 0) || actionTime > 0)
        {
            return;
        }

        // The int overload excludes the upper bound, so rnd is 1 to 4 and each action has a
        // one-in-four chance; 4 wanders at walk speed.
        int rnd = Random.Range(1, 5);

        switch (rnd)
        {
            case 1:
                SetSleep();
                break;

            case 2:
                SetEat();
                break;

            case 3:
                SetIdle();
                break;

            default:
                navAget.speed = template.stats.walk_speed;
                MoveToRandomPoint();
                break;
        }
    }

    private void MoveToRandomPoint()
    {
        // A stopping distance of 0 sends the agent right onto the random point.
        navAget.stoppingDistance = stopDist = 0;
        SetDestination(GetRandomDestination());
    }

    private void MoveToPoint(Vector3 targetPos)
    {
        navAget.stoppingDistance = stopDist = template.properties.stopping_distance;
        SetDestination(GetDestination(targetPos));
    }

    private void SetDestination(NavMeshPath newPath)
    {
        // A null path means no reachable destination was found, so the animal falls back to idle.
        if (!navAget.isOnNavMesh || newPath == null)
        {
            SetIdle();
            return;
        }
        path = newPath;
        TargetPoint = newPath.corners[path.corners.Length - 1];
        // Stops an agent already moving so it does not keep following the old path while the new
        // one waits for FadeEnd.
        if (nextState == AnimalState.WALK || nextState == AnimalState.WALKING)
        {
            navAget.Stop();
        }
        nextState = AnimalState.WALK;
        animator.SetWalk();
        animator.UpdateAnimator();
    }

    void SetSleep()
    {
        nextState = AnimalState.SLEEP;
        // Int arguments give whole seconds from 5 to 9.
        actionTime = Random.Range(5, 10);
        navAget.ResetPath();
        animator.SetSleep();
        animator.UpdateAnimator();
    }

    void SetEat()
    {
        nextState = AnimalState.EAT;
        actionTime = Random.Range(5, 10);
        navAget.ResetPath();
        animator.SetEat();
        animator.UpdateAnimator();
    }

    void SetFindTarget()
    {
        if (snd != null)
        {
            snd.FindTarget();
        }

        nextState = AnimalState.FIND_TARGET;
        actionTime = Random.Range(3, 5);
        navAget.ResetPath();
        animator.SetFindTarget();
        animator.UpdateAnimator();
    }

    void SetAttack()
    {
        if (snd != null)
        {
            snd.Attack();
        }

        // Damage is applied when the attack state is entered, not at a point in the animation.
        MyPlayer.instance.PlayerAttacked(template.stats.attack);
        nextState = AnimalState.ATTACK_TARGET;
        // attack_speed divided by 1000 gives the delay before the next attack, so 1500 gives 1.5
        // seconds.
        actionTime = template.stats.attack_speed / 1000f;
        navAget.ResetPath();
        animator.SetAttack();
        animator.UpdateAnimator();
    }

    public void SetIdle()
    {
        if (snd != null)
        {
            snd.Stand();
        }

        nextState = AnimalState.IDLE;
        actionTime = Random.Range(5, 10);
        if (navAget.isOnNavMesh)
        {
            navAget.ResetPath();
        }
        animator.SetIdle();
        animator.UpdateAnimator();
    }

    public void SetDie()
    {
        if (snd != null)
        {
            snd.Death();
        }

        nextState = AnimalState.DIE;
        // Quest progress is added on each call.
        MyPlayer.instance.quests.AddProgress("npc", template.npc_id, 1);
        if (navAget.isOnNavMesh)
        {
            navAget.ResetPath();
        }
        animator.SetDie();
    }

    /// <summary>
    /// Finishes a WALK by switching to WALKING and giving the stored path to the agent, or goes
    /// idle if that fails. In FIND_TARGET the stored path is reapplied without a state change.
    /// </summary>
    public void FadeEnd()
    {
        if (nextState == AnimalState.WALK)
        {
            nextState = AnimalState.WALKING;

            if (navAget.isOnNavMesh && navAget.SetPath(path))
            {
                navAget.Resume();
            }
            else
            {
                SetIdle();
            }
        }

        if (nextState == AnimalState.FIND_TARGET)
        {
            if (navAget.isOnNavMesh && navAget.SetPath(path))
            {
                navAget.Resume();
            }
            else
            {
                SetIdle();
            }
        }
    }

    void UpdateInDanger()
    {
        // While the player is in a menu, animals never count as in danger.
        if (MyPlayer.instance.inMenu)
        {
            inDanger = false;
            return;
        }

        if (autoTarget != null)
        {
            TargetObject = autoTarget.GetTaret();
        }
        // TargetObject is the nearest live target returned by AnimalsAutoTarget.
        inDanger = TargetObject != null;
    }

    void UpdateSpawnPoint()
    {
        if (template == null)
        {
            return;
        }

        NavMeshHit hit;
        // Snaps the current position to the nav mesh within spawn_radius. If no point is found,
        // SpawnPoint keeps its previous value, which starts as zero.
        if (NavMesh.SamplePosition(thisTrans.position, out hit, template.properties.spawn_radius, -1))
        {
            SpawnPoint = hit.position;
        }
    }

    /// <summary>
    /// Tries up to 10 random points in a sphere around the spawn point. If none works, it tries the
    /// target when the spawn point is near, then the spawn point itself. Returns null, which
    /// SetDestination turns into idle, if all of these fail.
    /// </summary>
    NavMeshPath GetRandomDestination()
    {
        NavMeshPath tmpPath = new NavMeshPath();
        for (int i = 0; i < 10; i++)
        {
            Vector3 randomDirection = SpawnPoint + (Random.insideUnitSphere * template.properties.spawn_radius);
            tmpPath = GetDestination(randomDirection);
            if (tmpPath != null)
            {
                return tmpPath;
            }
        }
        if (MyUtils.getDistanceXZ(SpawnPoint, thisTrans.position) < stoppingDistanceSqrt)
        {
            if (TargetObject != null)
            {
                tmpPath = GetDestination(TargetObject.transform.position);
                if (tmpPath != null)
                {
                    return tmpPath;
                }
            }
        }
        tmpPath = GetDestination(SpawnPoint);
        if (tmpPath != null)
        {
            return tmpPath;
        }

        Debug.LogError("RandomDestination not found");
        return null;
    }

    NavMeshPath GetDestination(Vector3 targetPos)
    {
        // Targets within the stopping-distance check are rejected. Otherwise a path is built only
        // when a nav mesh point exists within spawn_radius of the target and the agent can reach
        // it.
        if (MyUtils.getDistanceXZ(targetPos, thisTrans.position) < stoppingDistanceSqrt)
        {
            return null;
        }
        NavMeshHit hit;
        NavMeshPath path = new NavMeshPath();
        if (NavMesh.SamplePosition(targetPos, out hit, template.properties.spawn_radius, -1) && navAget.CalculatePath(hit.position, path))
        {
            return path;
        }

        return null;
    }
}
