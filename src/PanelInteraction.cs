/*
 * Turns taps on the 3D world into a selected target and one action button for it. OnPointerDown
 * raycasts from the tap, selects an in-range hit, and CheckAll classifies it, setting the button
 * sprite and one typed reference. A second tap on the same target, or the button itself, runs
 * BtnActionClick. Timed actions mark the panel busy, call ActionEvent at half the attack-speed
 * delay and ActionEnd at the full delay, while Update drains the cooldown image. Two coroutines
 * poll every 0.1 seconds: one drops a target that leaves attack range, the other fills an empty
 * selection from autoTarget.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PanelInteraction : MonoBehaviour, IPointerDownHandler
{
    public AutoTarget autoTarget;

    public Button btnAction;
    public Sprite spHand;
    public Sprite spAxe;
    public Sprite spKirk;
    public Sprite spSword;
    public Sprite spSwordAttack;

    public Image imgActionCD;
    private Image imgAction;

    public GameObject _player;
    /// <summary>
    /// Finds the Player-tagged object on first use and caches it; if none exists, the search
    /// repeats on each access and InRange treats null as out of range.
    /// </summary>
    private GameObject player { get { if (_player == null) { _player = GameObject.FindGameObjectWithTag("Player"); } return _player; } }

    /// <summary>
    /// Set by ActionStart and cleared by ActionEnd; while set, BtnActionClick ignores clicks and
    /// Update animates the cooldown.
    /// </summary>
    private bool isBusy;
    private const float WAIT_TIME = 0.1f;

    /// <summary>
    /// Chooses what ActionEvent does; ActionEvent resets it to NONE after running.
    /// </summary>
    private EnumAction action;

    /// <summary>
    /// Current target. The Check methods fill the typed fields below, and ClearSelectObject clears
    /// them all together.
    /// </summary>
    private Transform selectObject;
    /// <summary>
    /// Holds either a ResourceObject or an AnimalObject; BtnActionClick tells them apart by whether
    /// _selectResource is also set.
    /// </summary>
    private UniqueObject _uniqueObject;

    private ResourcesTemplate _selectResource;

    //Interact Object
    private AltarController altarController;
    private LootChest lootChest;
    private SavePoint savePoint;
    private PlayerChest playerChest;
    private DropboxController dropboxController;

    /// <summary>
    /// delay is the action length in seconds; time is the seconds elapsed since ActionStart.
    /// </summary>
    private float delay;
    private float time;

    void OnEnable()
    {
        // StopAllCoroutines in OnDisable ends these loops, and the listeners are removed there, so
        // a disabled panel neither polls nor reacts to events.
        StartCoroutine(AutoTarget());
        StartCoroutine(CheckDistance());
        Events.instance.AddListener<EventResourceDespawn>(ActionResourceDespawn);
        Events.instance.AddListener<EventAnimalDespawn>(ActionAnimalDespawn);
        Events.instance.AddListener<EventNewSkill>(ActionNewSkill);

    }

    void OnDisable()
    {
        StopAllCoroutines();
        Events.instance.RemoveListener<EventResourceDespawn>(ActionResourceDespawn);
        Events.instance.RemoveListener<EventAnimalDespawn>(ActionAnimalDespawn);
        Events.instance.RemoveListener<EventNewSkill>(ActionNewSkill);
    }

    void ActionResourceDespawn(EventResourceDespawn res)
    {
        // Clears only when the despawned object is the current selection, matched by unique id.
        if (_uniqueObject != null && _uniqueObject.uniqueId == res.objectUniqueId)
        {
            autoTarget.RemoveResource(selectObject);
            ClearSelectObject();
        }
    }

    void ActionAnimalDespawn(EventAnimalDespawn res)
    {
        if (_uniqueObject != null && _uniqueObject.uniqueId == res.objectUniqueId)
        {
            autoTarget.RemoveResource(selectObject);
            ClearSelectObject();
        }
    }

    void ActionNewSkill(EventNewSkill res)
    {
        // A new skill clears the selection only while an altar is selected; other selections are
        // kept.
        if (altarController != null)
        {
            autoTarget.RemoveResource(selectObject);
            ClearSelectObject();
        }
    }

    void Update()
    {
        if (isBusy)
        {
            time = time + Time.deltaTime;
            // Fill runs from 1 down toward 0; with delay 0.8 s and 0.2 s elapsed it is 1 - 0.25 =
            // 0.75.
            imgActionCD.fillAmount = 1 - (time / delay);
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        RaycastHit hit = new RaycastHit();
        Ray ray = Camera.main.ScreenPointToRay(eventData.position);
        // A tap that hits no collider leaves the current selection unchanged.
        if (Physics.Raycast(ray, out hit) == false)
        {
            return;
        }
        // A hit beyond ATTACK_RANGE drops the current selection instead of ignoring the tap.
        if (InRange(hit.transform) == false)
        {
            ClearSelectObject();
            return;
        }

        // Tapping the already selected target acts the same as pressing the action button.
        if (selectObject != null && selectObject.Equals(hit.transform))
        {
            BtnActionClick();
        }
        else
        {
            ClearSelectObject();
            selectObject = hit.transform;
            CheckAll();
        }
    }

    private void CheckAll()
    {
        if (selectObject == null)
        {
            return;
        }

        // && short-circuits, so the first check that matches wins and the later ones don't run; if
        // none match, the selection is cleared and the button returns to the sword sprite.
        if (CheckResource() == false && CheckAnimal() == false && CheckInteractObject() == false && CheckDropboxObject() == false && CheckLootChest() == false && CheckSavePoint() == false && CheckPlayerChest() == false)
        {
            ClearSelectObject();
        }
    }

    private bool CheckResource()
    {
        // Resources are identified by tag; a tag with no template means the object is not a
        // resource.
        _selectResource = ParseObjects.instance.resources.GetResource(selectObject.tag);
        if (_selectResource == null)
        {
            return false;
        }
        _uniqueObject = selectObject.GetComponent<ResourceObject>();
        if (_uniqueObject == null)
        {
            return false;
        }
        if (_selectResource.Action.id == (byte)ResourceType.GATHER_RESOURCE)
        {
            SetActionImage(spHand);
            return true;
        }
        // Attack resources show spKirk for stone and spAxe for trees; an attack resource that is
        // neither returns false.
        if (_selectResource.Action.id == (byte)ResourceType.ATTACK_RESOURCE)
        {
            if (_selectResource.Action.is_stone)
            {
                SetActionImage(spKirk);
                return true;
            }
            if (_selectResource.Action.is_tree)
            {
                SetActionImage(spAxe);
                return true;
            }
        }
        return false;
    }

    private bool CheckAnimal()
    {
        // CompareTo returns 0 only for equal strings, so this is an exact tag match.
        if (selectObject.tag.CompareTo("Animals") != 0)
        {
            return false;
        }
        _uniqueObject = selectObject.GetComponent<AnimalObject>();
        if (_uniqueObject == null)
        {
            return false;
        }
        SetActionImage(spSwordAttack);
        return true;
    }

    private bool CheckInteractObject()
    {
        if (selectObject.tag.CompareTo("AltarController") != 0)
        {
            return false;
        }
        altarController = selectObject.GetComponent<AltarController>();
        if (altarController == null)
        {
            return false;
        }
        SetActionImage(spHand);
        return true;
    }
    private bool CheckDropboxObject()
    {
        if (selectObject.tag.CompareTo("DropboxController") != 0)
        {
            return false;
        }
        dropboxController = selectObject.GetComponent<DropboxController>();
        if (dropboxController == null)
        {
            return false;
        }
        SetActionImage(spHand);
        return true;
    }

    private bool CheckSavePoint()
    {
        if (selectObject.tag.CompareTo("SavePoint") != 0)
        {
            return false;
        }
        savePoint = selectObject.GetComponent<SavePoint>();
        if (savePoint == null)
        {
            return false;
        }
        SetActionImage(spHand);
        return true;
    }

    private bool CheckLootChest()
    {
        if (selectObject.tag.CompareTo("LootChest") != 0)
        {
            return false;
        }
        lootChest = selectObject.GetComponent<LootChest>();
        if (lootChest == null)
        {
            return false;
        }
        SetActionImage(spHand);
        return true;
    }

    private bool CheckPlayerChest()
    {
        if (selectObject.tag.CompareTo("House") != 0)
        {
            return false;
        }
        playerChest = selectObject.GetComponent<PlayerChest>();
        if (playerChest == null)
        {
            return false;
        }
        SetActionImage(spHand);
        return true;
    }

    public void BtnActionClick()
    {
        if (isBusy)
        {
            return;
        }
        // Order matters: both fields set means a resource, _uniqueObject alone means an animal,
        // and the interactables are checked only after those.
        if (_selectResource != null && _uniqueObject != null)
        {
            switch (_selectResource.Action.id)
            {
                case (byte)ResourceType.GATHER_RESOURCE:
                    PlayerSound.PlayerResourcesTake();
                    UserControlPerson.instance.ActionButtonClick();
                    break;
                case (byte)ResourceType.ATTACK_RESOURCE:
                    UserControlPerson.instance.AttackButtonClick();
                    break;
            }
            // Both resource kinds use RESOURCE_GATHER; ResourceGather branches on the action id
            // again at the halfway point.
            action = EnumAction.RESOURCE_GATHER;
            ActionStart();
        }
        else if (_uniqueObject != null)
        {
            PlayerSound.PlayerAttack();
            action = EnumAction.ATTACK_ANIMAL;
            ActionStart();
            UserControlPerson.instance.AttackButtonClick();
        }
        else if (altarController != null)
        {
            altarController.ActivateButton();
        }
        else if (dropboxController != null)
        {
            DropBox dropBox = MyPlayer.instance.dropBox.Get(dropboxController.id);
            WorldEvents.LootOpenBox(dropBox);
        }
        else if (lootChest != null)
        {
            lootChest.Open();
        }
        else if (playerChest != null)
        {
            playerChest.Open();
        }
        else
        {
            // With no typed reference set (a save point, or nothing selected) the button does a
            // plain swing. action stays NONE, so ActionEvent only ends the animation; a save point
            // also stores the bed position.
            if (savePoint != null)
            {
                WorldEvents.SaveBedPosition();
            }
            PlayerSound.PlayerAttack();
            ActionStart();
            UserControlPerson.instance.AttackButtonClick();
        }
    }

    private void ActionStart()
    {
        isBusy = true;
        time = 0f;
        imgActionCD.fillAmount = 1f;
        // ATTACK_SPEED is read as milliseconds; for example, 800 gives delay 0.8 s, ActionEvent at
        // 0.4 s and ActionEnd at 0.8 s.
        delay = MyPlayer.instance.stats.GetStatValue(StatEnum.ATTACK_SPEED) / 1000f;
        // These use the selection as it is when they fire, not as it was at the click.
        Invoke("ActionEnd", delay);
        Invoke("ActionEvent", delay / 2f);
    }

    private void ActionEvent()
    {
        // The attack animation is turned off before the effect is applied, whichever action was
        // chosen.
        UserControlPerson.instance.SetAttackAnimFalse();
        switch (action)
        {
            case EnumAction.RESOURCE_GATHER:
                ResourceGather();
                break;
            case EnumAction.ATTACK_ANIMAL:
                AttackAnimal();
                break;
        }
        action = EnumAction.NONE;
    }

    private void ActionEnd()
    {
        isBusy = false;
        imgActionCD.fillAmount = 0f;
    }

    private void ResourceGather()
    {
        // The target may have been cleared by a despawn or the range check during the first half
        // of the delay.
        if (_uniqueObject == null || _selectResource == null)
        {
            return;
        }
        switch (_selectResource.Action.id)
        {
            case (byte)ResourceType.GATHER_RESOURCE:
                break;
            case (byte)ResourceType.ATTACK_RESOURCE:
                // Only attack-type resources play an action sound here; gathering already played
                // its sound on click.
                PlayerSound.PlayerResourcesAction(_selectResource.Action);
                break;
        }

        MyPlayer.instance.ResourceGather(_uniqueObject, _selectResource.Action.id);
    }

    private void AttackAnimal()
    {
        MyPlayer.instance.PlayerAttackAnimals(_uniqueObject);
    }

    private void SetActionImage(Sprite sp)
    {
        if (imgAction == null)
        {
            // Looks up the button's Image once and keeps it for later calls.
            imgAction = btnAction.GetComponent<Image>();
        }
        if (imgAction != null)
        {
            imgAction.sprite = sp;
        }
    }

    private void ClearSelectObject()
    {
        selectObject = null;
        _selectResource = null;
        _uniqueObject = null;
        altarController = null;
        dropboxController = null;
        lootChest = null;
        savePoint = null;
        playerChest = null;
        // The sword sprite is the button's look when nothing is selected.
        SetActionImage(spSword);
    }

    IEnumerator CheckDistance()
    {
        while (true)
        {
            if (selectObject != null && player != null)
            {
                // The selection is dropped as soon as the player moves out of ATTACK_RANGE,
                // checked every WAIT_TIME seconds.
                if (InRange(selectObject) == false)
                {
                    ClearSelectObject();
                }
            }
            yield return new WaitForSeconds(WAIT_TIME);
        }
    }

    private bool InRange(Transform selectTransform)
    {
        if (selectTransform == null || player == null)
        {
            return false;
        }

        float distance = Vector3.Distance(selectTransform.transform.position, player.transform.position);
        if (distance > MyPlayer.instance.stats.GetStatValue(StatEnum.ATTACK_RANGE))
        {
            return false;
        }
        return true;
    }

    IEnumerator AutoTarget()
    {
        while (true)
        {
            // Auto-targeting only fills an empty selection and never replaces a target the player
            // chose; a null result fails InRange and is skipped.
            if (MyGameManager.autoTarget && selectObject == null)
            {
                Transform autoSelectObject = autoTarget.GetResource();
                if (InRange(autoSelectObject))
                {
                    selectObject = autoSelectObject;
                    CheckAll();
                }
            }
            yield return new WaitForSeconds(WAIT_TIME);
        }
    }

    private enum EnumAction
    {
        NONE = 0,
        ATTACK_ANIMAL = 1,
        RESOURCE_GATHER = 2,
    }
}
