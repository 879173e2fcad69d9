/*
 * Drives an altar that grants one skill. On start, altars other than the map one keep their
 * trigger colliders and particle spiral running only while the player still lacks that skill.
 * ActivateButton unlocks the skill, posts messages and events, then shuts the altar down through
 * the same SetActive switch.
 */
using UnityEngine;

public class AltarController : MonoBehaviour
{
    public SkillsEnum skill;
    public ParticleSystem spiral;
    
    void Start()
    {
        Load();
    }

    public void Load()
    {
        // The OpenMap altar keeps its scene state on load; other altars are live only while their
        // skill is still inactive for the player.
        if (skill != SkillsEnum.OpenMap)
        {
            SetActive(!MyPlayer.instance.skills.GetSkillActive(skill));
        }
    }


    public void ActivateButton()
    {
        WorldEvents.ShowRateUs();
        
        if (skill == SkillsEnum.OpenMap)
        {
            WorldEvents.SystemMsg(Localization.GetText("#MapPartOpen"));
        }
        else
        {
            // Only skill altars mark the skill active and count toward the "altar" quest; the map
            // altar just shows its message.
            MyPlayer.instance.skills.SetSkillActive(skill, true);
            WorldEvents.SystemMsg(Localization.GetText("#NewSkillUnlock"));
            MyPlayer.instance.quests.AddProgress("altar", 0, 1);
        }

        // Raised in both branches, so listeners also hear about the OpenMap altar.
        WorldEvents.NewSkill(skill);
        spiral.Stop();
        SetActive(false);
    }

    /// <summary>
    /// Toggles only trigger colliders, leaving solid ones alone, plus the spiral and this
    /// component's enabled flag.
    /// </summary>
    void SetActive(bool value)
    {
        Collider[] cols = this.GetComponents<Collider>();
        foreach (Collider col in cols)
        {
            if (col.isTrigger) col.enabled = value;
        }

        cols = this.GetComponentsInChildren<Collider>();
        foreach (Collider col in cols)
        {
            if (col.isTrigger) col.enabled = value;
        }

        if (value)
            this.spiral.Play();
        else this.spiral.Stop();

        this.enabled = value;
    }

}
