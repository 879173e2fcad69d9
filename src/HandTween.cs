/*
 * Moves a UI hand image back and forth between two points around a centre, optionally swapping to
 * a circled sprite near one end. SetTweener sets the centre, offset, starting phase and whether to
 * run; Update then moves a phase between 0 and 1 by speed and reverses it at either end.
 * SetRotation turns the hand and restores the plain sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class HandTween : MonoBehaviour
{
    Vector2 center;
    Vector2 offset;

    bool DoTween = false;
    RectTransform tr;
    
    /// <summary>
    /// Phase units per second; the default 0 leaves the hand still even while tweening is on.
    /// </summary>
    public float speed = 0.0f;
    float timer = 0.0f;
    int dir = 1;
    bool ChangeSprite;

    public Sprite Hand;
    public Sprite HandWithCircle;

    Image HandImage;

    void Start()
    {
        HandImage = GetComponent<Image>();
        tr = GetComponent<RectTransform>();
    }
    public void SetTweener(Vector2 Center, Vector2 Offset, bool StartTween, bool changeSprite = false, float timerStart = 0.0f)
    {
        if(tr == null)
            tr = GetComponent<RectTransform>();

        center = Center;
        offset = Offset;
        DoTween = StartTween;
        // Snaps to the centre, not an end point; the first Update then jumps to the point for
        // timerStart.
        tr.anchoredPosition = center;

        timer = timerStart;

        ChangeSprite = changeSprite;
    }

    public void SetRotation(Vector3 angles)
    {
        if (tr == null)
            tr = GetComponent<RectTransform>();

        tr.localRotation = Quaternion.Euler(angles);

        if (HandImage == null)
            HandImage = GetComponent<Image>();
        if (HandImage.sprite != Hand)
            HandImage.sprite = Hand;
    }

    void Update()
    {
        if (DoTween)
        {
            // Phase 0 is center + offset and phase 1 is center - offset; Lerp clamps, so a phase
            // that overshoots past 1 or below 0 for a frame holds at the end point.
            tr.anchoredPosition = Vector2.Lerp(center + offset, center - offset, timer);

            // With deltaTime at 0, as when time scale is zero, the phase still moves a fixed 0.08
            // × speed per frame, e.g. 0.16 per frame at speed 2.
            if (Time.deltaTime > 0.0f)
            {
                timer = timer + Time.deltaTime * dir * speed;
            }
            else
            {
                timer = timer + 0.08f * dir * speed;
            }

            if (ChangeSprite)
            {
                // The circled sprite shows only for phases above 0.95, the last stretch toward
                // center - offset.
                if (timer > 0.95f && HandImage.sprite != HandWithCircle)
                {
                    HandImage.sprite = HandWithCircle;
                }
                else if (timer <= 0.95f && HandImage.sprite != Hand)
                {
                    HandImage.sprite = Hand;
                }
            }

            if (timer >= 1)
            {
                dir = -1;
            }
            else if (timer <= 0)
            {
                dir = 1;
            }
        }
    }
}
