/*
 * Turns keyboard and axis input into a public movement State. The State holds a camera-relative
 * move vector, a look point and a jump flag. A run toggle switches the player's speed multiplier
 * between 1 and 2. Running is forced off whenever FOOD drops to 0 or below. The component keeps
 * two Animators, first-person and third-person. Switching camera mode activates one model, copies
 * the shared animator parameters to it, and hides the other model. Rotating the camera and then
 * moving advances the tutorial to steps 1 and 2, but only after ResetSteps has armed the step
 * flags.
 */
using System;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using Survival.Interface.Game.Tutorial;
using UnityEngine.UI;
using Manager;

public class UserControlPerson : MonoBehaviour
{
    public bool isFirst = true;
    public bool canCrouch = true;
    public bool canJump = true;

    public float speed = 100f;
    public RootMotion.CameraController cameraController;
    public RootMotion.Demos.CharacterThirdPerson characterController;
    public TutorialController TutorialController;

    public Animator AnimatorFirst;
    public Animator AnimatorThird;

    public Transform FirePointThird;

    public GameObject modelFirst;
    public GameObject modelThird;

    public PlayerMoveSound snd;
    public Image speedEnabled;

    /// <summary>
    /// Every animation trigger in this class goes through this property, so it reaches whichever
    /// model is active at the moment of the call.
    /// </summary>
    public Animator AnimatorCurrent
    {
        get
        {
            return isFirst ? AnimatorFirst : AnimatorThird;
        }
    }

    public bool isMovig
    {
        get
        {
            return characterController.MoveNow;
        }
    }

    public bool isRotate
    {
        get
        {
            return cameraController.RotateNow;
        }
    }

    float movementType = 0f;
    float weaponType = 0f;

    public bool isRunning = false;

    /// <summary>
    /// Both flags start true, so CheckTutorStep does nothing until ResetSteps sets them to false.
    /// </summary>
    bool StepOne = true;
    bool StepTwo = true;

    [System.Serializable]
    public struct State
    {
        public Vector3 move;
        public Vector3 lookPos;
        public bool crouch;
        public bool jump;
        public int actionIndex;
    }
    public State state = new State();

    /// <summary>
    /// The instance is found with FindObjectOfType on first access and then cached. While no
    /// instance exists in the scene, each access searches again and returns null.
    /// </summary>
    private static UserControlPerson _instance;
    public static UserControlPerson instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<UserControlPerson>();
            }

            return _instance;
        }
    }

    protected Transform cam;

    public Vector3 position
    {
        get { return transform.position; }
        set { transform.position = value; }
    }

    public Quaternion rotation
    {
        get { return transform.rotation; }
        set { transform.rotation = value; }
    }

    private void Start()
    {
        cam = Camera.main.transform;

        // The walk speed is read once here from the SPEED_WALK stat. Later changes to that stat
        // are not picked up.
        speed = MyPlayer.instance.stats.GetStatValue(StatEnum.SPEED_WALK);

        SwitchMovementType();

        // The run indicator starts visible only when the multiplier is exactly 2.
        speedEnabled.enabled = MyPlayer.instance.SpeedMultiplier == 2f;
    }


    private void Update()
    {
        if (Input.GetButtonDown("Jump"))
        {
            JumpClick();
        }

        if (Input.GetKeyDown(KeyCode.LeftShift))
        {
            RunClick();
        }

        //Остальная еда = 0, бег зсявершаем.
        if (MyPlayer.instance.stats.GetStatValue(StatEnum.FOOD) <= 0f && MyPlayer.instance.SpeedMultiplier != 1f)
        {
            MyPlayer.instance.SpeedMultiplier = 1f;
            isRunning = false;
            snd.SetIsWalk(!isRunning);
            speedEnabled.enabled = isRunning;
        }
    }

    protected virtual void FixedUpdate()
    {
        // read inputs
        float h = CrossPlatformInputManager.GetAxis("Horizontal");
        float v = CrossPlatformInputManager.GetAxis("Vertical");

        // Normalizing before the camera rotation gives diagonal input the same length as straight
        // input. For example, h=1 and v=1 becomes about (0.707, 0, 0.707).
        Vector3 move = cam.rotation * new Vector3(h, 0, v).normalized;
        if (move != Vector3.zero)
        {
            // OrthoNormalize removes the part of the move vector along the character's up axis and
            // rescales the result to length 1. This keeps camera pitch from tilting the movement
            // direction.
            Vector3 normal = transform.up;
            Vector3.OrthoNormalize(ref normal, ref move);
        }


        // pass all parameters to the character control script
        float scl = isRunning ? 1f : 0.7f;
        state.move = move * scl;
        // The look target sits 100 units along the camera's forward direction from the character.
        state.lookPos = transform.position + cam.forward * 100;

        if (isFirst)
        {
            // The first-person animator mirrors the third-person animator's Forward value each
            // physics step.
            AnimatorFirst.SetFloat("Forward", AnimatorThird.GetFloat("Forward"));
        }

        CheckTutorStep();
    }

    public void ResetSteps()
    {
        StepOne = false;
        StepTwo = false;

    }

    /// <summary>
    /// Steps must happen in order. Movement counts only after step one has fired. Each step fires
    /// once and is applied 0.3 s later through Invoke. Invoke finds the method by its name string,
    /// so renaming GoToStepOne or GoToStepTwo silently stops the step.
    /// </summary>
    public void CheckTutorStep()
    {
        if (isRotate && !StepOne)
        {
            StepOne = true;
            Invoke("GoToStepOne", 0.3f);
        }
        if (isMovig && StepOne && !StepTwo)
        {
            StepTwo = true;
            Invoke("GoToStepTwo", 0.3f);
        }
    }

    void GoToStepOne()
    {
        TutorialController.SetStep(1);
    }

    void GoToStepTwo()
    {
        TutorialController.SetStep(2);
    }

    public void RunClick()
    {
        // At zero food the toggle does nothing in either direction.
        if (MyPlayer.instance.stats.GetStatValue(StatEnum.FOOD) <= 0f)
        {
            return;
        }

        // The toggle is decided by the current multiplier. A value of exactly 1 switches to 2 and
        // running. Any other value switches to 1 and walking.
        var value = MyPlayer.instance.SpeedMultiplier == 1f;
        MyPlayer.instance.SpeedMultiplier = value ? 2f : 1f;
        isRunning = value;
        snd.SetIsWalk(!isRunning);
        speedEnabled.enabled = isRunning;
    }

    public void JumpClick()
    {
        if (characterController.animState.onGround)
        {
            // Only a grounded press can set jump, and it is set to canJump. Nothing in this class
            // clears the flag again.
            state.jump = canJump;
        }
    }

    public void AttackButtonClick()
    {
        if (characterController.animState.onGround)
        {
            // Attack stays true until SetAttackAnimFalse is called. Action, Take and Hide instead
            // reset themselves on a timer.
            AnimatorCurrent.SetBool("Attack", true);
        }
    }

    public void SetAttackAnimFalse()
    {
        AnimatorCurrent.SetBool("Attack", false);
    }

    public void SetCraft(bool value)
    {
        AnimatorCurrent.SetBool("Craft", value);
    }

    public void ActionButtonClick()
    {
        if (characterController.animState.onGround)
        {
            AnimatorCurrent.SetBool("Action", true);
            // Action is pulsed for 0.1 s. SetActionAnimFalse is called by name, so it must keep
            // that exact name.
            Invoke("SetActionAnimFalse", 0.1f);
        }
    }

    void SetActionAnimFalse()
    {
        AnimatorCurrent.SetBool("Action", false);
    }

    public void SwitchWeaponType()
    {
        var rightArmItem = MyPlayer.instance.items.GetItemInSlot(ItemSlot.RightArm.ToString());
        // An empty right hand gives 0, an item whose name contains "Pike" gives 2, and any other
        // item gives 1. A non-zero result plays Take and 0 plays Hide.
        if (rightArmItem == null)
            weaponType = 0;
        else if (rightArmItem.itemInfo.itemName.Contains("Pike"))
            weaponType = 2;
        else
            weaponType = 1;

        AnimatorCurrent.SetFloat("WeaponType", weaponType);

        if (weaponType != 0)
        {
            Take();
        }
        else
        {
            Hide();
        }
    }

    public void SwitchMovementType()
    {
        var rightArmEquiped = MyPlayer.instance.items.GetItemInSlotEqiped(ItemSlot.RightArm.ToString());
        var leftArmEquiped = MyPlayer.instance.items.GetItemInSlotEqiped(ItemSlot.LeftArm.ToString());

        // Both hands equipped gives 1.5, the right hand only gives 1, the left hand only gives 2,
        // and neither hand gives 0.
        if (rightArmEquiped && leftArmEquiped)
            movementType = 1.5f;
        else if (rightArmEquiped && !leftArmEquiped)
            movementType = 1f;
        else if (!rightArmEquiped && leftArmEquiped)
            movementType = 2f;
        else
            movementType = 0f;

        AnimatorCurrent.SetFloat("MovementType", movementType);
    }

    public void Take()
    {
        // Hide is cleared before Take is set, so the two flags are never true together. Take
        // resets itself after 0.2 s.
        AnimatorCurrent.SetBool("Hide", false);
        AnimatorCurrent.SetBool("Take", true);
        Invoke("SetTakeAnimFalse", 0.2f);
    }

    void SetTakeAnimFalse()
    {
        AnimatorCurrent.SetBool("Take", false);
    }

    public void Hide()
    {
        // This mirrors Take: Take is cleared, Hide is pulsed for 0.2 s, and the reset is again
        // called by method name.
        AnimatorCurrent.SetBool("Take", false);
        AnimatorCurrent.SetBool("Hide", true);
        Invoke("SetHideAnimFalse", 0.2f);
    }

    void SetHideAnimFalse()
    {
        AnimatorCurrent.SetBool("Hide", false);
    }

    public void CameraClick()
    {
        SetCamera(!isFirst);
    }

    public void SetCamera(bool value)
    {
        SetAnimator(value);
    }

    public Vector3 GetFireBallPos()
    {
        return FirePointThird.position;
    }

    public void SetAnimator(bool value)
    {
        // Asking for the mode already active does nothing, so no parameters are copied.
        if (isFirst != value)
        {
            isFirst = value;
            if (isFirst)
            {
                // This camera offset is set only when entering first person. The third-person
                // branch leaves the camera where it is.
                cameraController.transform.localPosition = new Vector3(0.03f, 0.15f, -0.3f);
                characterController.moveMode = RootMotion.Demos.CharacterThirdPerson.MoveMode.Strafe;
                // The incoming model is activated before its animator gets the outgoing animator's
                // parameters. The outgoing model is hidden only after the copy.
                modelFirst.gameObject.SetActive(true);

                // All seven copied parameters must stay in sync with those set elsewhere in this
                // class. A parameter left out here would reset whenever the view is switched.
                AnimatorFirst.SetFloat("MovementType", AnimatorThird.GetFloat("MovementType"));
                AnimatorFirst.SetFloat("WeaponType", AnimatorThird.GetFloat("WeaponType"));
                AnimatorFirst.SetBool("Action", AnimatorThird.GetBool("Action"));
                AnimatorFirst.SetBool("Craft", AnimatorThird.GetBool("Craft"));
                AnimatorFirst.SetBool("Take", AnimatorThird.GetBool("Take"));
                AnimatorFirst.SetBool("Hide", AnimatorThird.GetBool("Hide"));
                AnimatorFirst.SetBool("Attack", AnimatorThird.GetBool("Attack"));

                modelThird.gameObject.SetActive(false);
            }
            else
            {
                characterController.moveMode = RootMotion.Demos.CharacterThirdPerson.MoveMode.Directional;
                modelThird.gameObject.SetActive(true);

                AnimatorThird.SetFloat("MovementType", AnimatorFirst.GetFloat("MovementType"));
                AnimatorThird.SetFloat("WeaponType", AnimatorFirst.GetFloat("WeaponType"));
                AnimatorThird.SetBool("Action", AnimatorFirst.GetBool("Action"));
                AnimatorThird.SetBool("Craft", AnimatorFirst.GetBool("Craft"));
                AnimatorThird.SetBool("Take", AnimatorFirst.GetBool("Take"));
                AnimatorThird.SetBool("Hide", AnimatorFirst.GetBool("Hide"));
                AnimatorThird.SetBool("Attack", AnimatorFirst.GetBool("Attack"));

                modelFirst.gameObject.SetActive(false);
            }
        }
    }
}
