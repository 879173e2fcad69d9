/*
 * Switches the on-screen controls between a move button group and a build button group, and passes
 * button presses to the player controller singleton. The isBuild flag sets which group is active
 * and which sprite the build button shows; each refresh and each camera switch advances the
 * tutorial while tutorialQuest is false.
 */
using UnityEngine;
using UnityEngine.UI;

public class JoystickController : MonoBehaviour
{
    public GameObject[] BtnMove;
    public GameObject[] BtnBuild;
    public Image btn_build;
    public Sprite btn_build_on;
    public Sprite btn_build_off;
    bool isBuild;
    private void OnEnable()
    {
        // Every enable resets to move mode, which also runs the tutorial check.
        SetActionBtn(false);
    }

    public void SwithActionBtn()
    {
        isBuild = !isBuild;
        SetActionBtn();
    }

    public void SetActionBtn(bool value)
    {
        isBuild = value;
        SetActionBtn();
    }

    private void SetActionBtn()
    {
        // Build mode shows the off sprite, and move mode shows the on sprite.
        btn_build.sprite = isBuild ? btn_build_off : btn_build_on;
        foreach (var item in BtnMove)
        {
            item.SetActive(!isBuild);
        }
        foreach (var item in BtnBuild)
        {
            item.SetActive(isBuild);
        }
        if (!MyPlayer.instance.tutorial.tutorialQuest)
        {
            Debug.Log("TutorialNextStep");
            WorldEvents.TutorialNextStep();
        }
    }

    public void JumpButtonClick()
    {
        UserControlPerson.instance.JumpClick();
    }

    public void AttackButtonClick()
    {
        UserControlPerson.instance.AttackButtonClick();
    }

    public void SwitchAnimator()
    {
        UserControlPerson.instance.CameraClick();
        if (!MyPlayer.instance.tutorial.tutorialQuest)
            WorldEvents.TutorialNextStep();
    }

    public void SpeedButtonSwith()
    {
        UserControlPerson.instance.RunClick();
    }
} 
