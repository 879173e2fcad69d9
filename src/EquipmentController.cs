/*
 * Shows and hides the character's equipment models. Each setter handles one body slot: it first
 * hides every model that slot owns, then shows the model or models matching the given name. An
 * empty or unknown name leaves the slot bare. Weapons, coats and the torch come in F and T pairs
 * switched together, while helmets, pants and shoes have only a T model.
 */
using UnityEngine;

//Контроль визуального представления одежды и вооружения
public class EquipmentController : MonoBehaviour
{
    /// <summary>
    /// Every field a setter touches must be assigned in the inspector, since SetActive is called on
    /// it without a null check.
    /// </summary>
    [Header("Weapons:")]
    public GameObject BoneAxeF;
    public GameObject BoneCircF;
    public GameObject BoneHammerF;
    public GameObject BoneSpearF;
    public GameObject BoneAxeT;
    public GameObject BoneCircT;
    public GameObject BoneHammerT;
    public GameObject BoneSpearT;

    public GameObject StoneAxeF;
    public GameObject StoneCircF;
    public GameObject StoneHammerF;
    public GameObject StoneSpearF;
    public GameObject StoneAxeT;
    public GameObject StoneCircT;
    public GameObject StoneHammerT;
    public GameObject StoneSpearT;

    public GameObject IronAxeF;
    public GameObject IronCircF;
    public GameObject IronHammerF;
    public GameObject IronSpearF;
    public GameObject IronAxeT;
    public GameObject IronCircT;
    public GameObject IronHammerT;
    public GameObject IronSpearT;

    public GameObject TorchF;
    public GameObject TorchT;

    [Header("Armors:")]
    public GameObject BoneCoatF;
    public GameObject IronCoatF;
    public GameObject LeatherCoatF;
    public GameObject BoneCoatT;
    public GameObject IronCoatT;
    public GameObject LeatherCoatT;

    public GameObject BoneHelmetT;
    public GameObject IronHelmetT;
    public GameObject LeatherHelmetT;

    public GameObject BonePantsT;
    public GameObject IronPantsT;
    public GameObject LeatherPantsT;

    public GameObject BoneShoesT;
    public GameObject IronShoesT;
    public GameObject LeatherShoesT;

    /// <summary>
    /// Fallback legwear shown whenever no known pants are equipped.
    /// </summary>
    [Header("Default:")]
    public GameObject defPants;

    /// <summary>
    /// Only "Torch" has a model; any other name just hides both torch objects.
    /// </summary>
    public void SetLeftHand(string itemName = "")
    {
        TorchF.SetActive(false);
        TorchT.SetActive(false);

        // Case labels are exact, case-sensitive matches against the name passed in.
        switch (itemName)
        {
            case "Torch":
                TorchF.SetActive(true);
                TorchT.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Hides all twenty-four weapon objects before showing one pair, so at most one weapon is
    /// visible.
    /// </summary>
    public void SetRightHand(string itemName = "")
    {
        BoneAxeF.SetActive(false);
        BoneAxeT.SetActive(false);
        BoneCircF.SetActive(false);
        BoneCircT.SetActive(false);
        BoneHammerF.SetActive(false);
        BoneHammerT.SetActive(false);
        BoneSpearF.SetActive(false);
        BoneSpearT.SetActive(false);

        IronAxeF.SetActive(false);
        IronAxeT.SetActive(false);
        IronCircF.SetActive(false);
        IronCircT.SetActive(false);
        IronHammerF.SetActive(false);
        IronHammerT.SetActive(false);
        IronSpearF.SetActive(false);
        IronSpearT.SetActive(false);

        StoneAxeF.SetActive(false);
        StoneAxeT.SetActive(false);
        StoneCircF.SetActive(false);
        StoneCircT.SetActive(false);
        StoneHammerF.SetActive(false);
        StoneHammerT.SetActive(false);
        StoneSpearF.SetActive(false);
        StoneSpearT.SetActive(false);

        // EquipmentManager passes itemInfo.GetName() here, so item names must equal these labels;
        // the Pike names map to the Spear objects and the Kirk names to the Circ objects.
        switch (itemName)
        {
            case "StonePike":
                StoneSpearF.SetActive(true);
                StoneSpearT.SetActive(true);
                break;
            case "StoneHammer":
                StoneHammerF.SetActive(true);
                StoneHammerT.SetActive(true);
                break;
            case "StoneKirk":
                StoneCircF.SetActive(true);
                StoneCircT.SetActive(true);
                break;
            case "StoneAxe":
                StoneAxeF.SetActive(true);
                StoneAxeT.SetActive(true);
                break;

            case "BonePike":
                BoneSpearF.SetActive(true);
                BoneSpearT.SetActive(true);
                break;
            case "BoneHammer":
                BoneHammerF.SetActive(true);
                BoneHammerT.SetActive(true);
                break;
            case "BoneKirk":
                BoneCircF.SetActive(true);
                BoneCircT.SetActive(true);
                break;
            case "BoneAxe":
                BoneAxeF.SetActive(true);
                BoneAxeT.SetActive(true);
                break;

            case "IronPike":
                IronSpearF.SetActive(true);
                IronSpearT.SetActive(true);
                break;
            case "IronHammer":
                IronHammerF.SetActive(true);
                IronHammerT.SetActive(true);
                break;
            case "IronKirk":
                IronCircF.SetActive(true);
                IronCircT.SetActive(true);
                break;
            case "IronAxe":
                IronAxeF.SetActive(true);
                IronAxeT.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Handles the three coats, each an F and T pair.
    /// </summary>
    public void SetTorso(string itemName = "")
    {
        BoneCoatF.SetActive(false);
        BoneCoatT.SetActive(false);
        IronCoatF.SetActive(false);
        IronCoatT.SetActive(false);
        LeatherCoatF.SetActive(false);
        LeatherCoatT.SetActive(false);

        switch (itemName)
        {
            case "LeatherCoat":
                LeatherCoatF.SetActive(true);
                LeatherCoatT.SetActive(true);
                break;
            case "IronCoat":
                IronCoatF.SetActive(true);
                IronCoatT.SetActive(true);
                break;
            case "BoneCoat":
                BoneCoatF.SetActive(true);
                BoneCoatT.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Helmets exist only as T objects, so there is no F object to toggle.
    /// </summary>
    public void SetHead(string itemName = "")
    {
        BoneHelmetT.SetActive(false);
        IronHelmetT.SetActive(false);
        LeatherHelmetT.SetActive(false);

        switch (itemName)
        {
            case "LeatherHelmet":
                LeatherHelmetT.SetActive(true);
                break;
            case "IronHelmet":
                IronHelmetT.SetActive(true);
                break;
            case "BoneHelmet":
                BoneHelmetT.SetActive(true);
                break;
        }
    }

    public void SetLegs(string itemName = "")
    {
        // Default pants are shown first and hidden only when a known pants name matches, so the
        // legs always keep one model.
        defPants.SetActive(true);
        BonePantsT.SetActive(false);
        IronPantsT.SetActive(false);
        LeatherPantsT.SetActive(false);

        switch (itemName)
        {
            case "LeatherPants":
                defPants.SetActive(false);
                LeatherPantsT.SetActive(true);
                break;
            case "IronPants":
                defPants.SetActive(false);
                IronPantsT.SetActive(true);
                break;
            case "BonePants":
                defPants.SetActive(false);
                BonePantsT.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Same pattern as SetHead, for the three shoe objects.
    /// </summary>
    public void SetFoots(string itemName = "")
    {
        BoneShoesT.SetActive(false);
        IronShoesT.SetActive(false);
        LeatherShoesT.SetActive(false);

        switch (itemName)
        {
            case "LeatherShoes":
                LeatherShoesT.SetActive(true);
                break;
            case "IronShoes":
                IronShoesT.SetActive(true);
                break;
            case "BoneShoes":
                BoneShoesT.SetActive(true);
                break;
        }
    }
}
