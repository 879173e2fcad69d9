using UnityEngine;

/// <summary>
/// Turns the FinalIK grounder and its solver managers on or off. While the renderer is invisible
/// they stay off; while visible they follow MyGameManager.useIK, re-read whenever EventUpdateUseIK
/// fires.
/// </summary>
public class IKDisable : MonoBehaviour
{
    public RootMotion.FinalIK.Grounder grounder; // Use the grounder for IK disabling
    private RootMotion.SolverManager[] solvers; // The rest of the IK components
    private bool isVisible = true;

    void Start()
    {
        solvers = grounder.GetComponents<RootMotion.SolverManager>();

        // Solvers may sit on the grounder's object or below it; children are searched only if none
        // are found on it.
        if (solvers == null || solvers.Length == 0)
            solvers = grounder.GetComponentsInChildren<RootMotion.SolverManager>();

        if (!isVisible)
            return;

        SetValue(MyGameManager.useIK);

        Events.instance.AddListener<EventUpdateUseIK>(UpdateUseIKListener);
    }
    void OnDestroy()
    {
        Events.instance.RemoveListener<EventUpdateUseIK>(UpdateUseIKListener);
    }

    private void UpdateUseIKListener(EventUpdateUseIK arg)
    {
        if (!isVisible)
            return;

        SetValue(MyGameManager.useIK);
    }

    void OnBecameVisible()
    {
        isVisible = true;

        SetValue(MyGameManager.useIK);
    }

    void OnBecameInvisible()
    {
        isVisible = false;

        // IK is forced off while unseen, whatever the global setting.
        SetValue(false);
    }

    private void SetValue(bool value)
    {
        grounder.enabled = value;

        for (int i = 0; i < solvers.Length; i++)
            solvers[i].enabled = value;
    }
}
