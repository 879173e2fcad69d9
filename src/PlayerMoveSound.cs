/*
 * Plays jump, landing and footstep sounds. A change in movement state starts or stops a coroutine
 * that alternates left and right steps, and clearing the walk flag shortens the gap between steps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerMoveSound : MonoBehaviour
{
    public MySound sndJump;
    public MySound sndLand;

    public bool isMove = false;
    public bool isWalk = true;
    bool isLeft = false;
    public MySound sndStepL;
    public MySound sndStepR;

    public void PlayIsGrounded(bool value)
    {
        if (value)
        {
            // A sound already playing is not restarted, so repeated ground reports do not stutter.
            if (!sndLand.isPlaying)
                sndLand.play();
        }
        else
        {
            if (!sndJump.isPlaying)
                sndJump.play();
        }
    }

    public void SetIsMove(bool value)
    {
        // Ignoring repeats keeps a second step coroutine from starting.
        if (isMove == value) return;

        isMove = value;
        if (value)
        {
            StartCoroutine(StepSound());
        }
        else
        {
            // Stops every coroutine on this component; in this class that is only the step loop.
            StopAllCoroutines();
        }
    }

    public void SetIsWalk(bool value)
    {
        isWalk = value;
    }

    IEnumerator StepSound()
    {
        while (true)
        {
            isLeft = !isLeft;
            if (isLeft)
            {
                sndStepL.play();
            }
            else
            {
                sndStepR.play();
            }

            // Both gaps use the left clip's length; e.g. a 0.5 s clip gives 0.5 s while walking
            // and 0.4 s otherwise.
            float wait = (isWalk) ? sndStepL.clip.length : sndStepL.clip.length / 1.25f;
            yield return new WaitForSeconds(wait);
        }
    }

}
