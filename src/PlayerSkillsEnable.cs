/*
 * Plays particle effects for skill events. A new-skill event starts the charge effect at the
 * skill's index when that skill is active, with OpenMap excluded. A use event plays the matching
 * effect only when the index lies within the particles array. Listeners are added in Start and
 * removed in OnDestroy.
 */
using UnityEngine;

public class PlayerSkillsEnable : MonoBehaviour
{
    public ParticleSystem[] charge;
    public ParticleSystem[] particles;

    void Start()
    {
        Events.instance.AddListener<EventNewSkill>(ActionNewSkill);
        Events.instance.AddListener<EventUseSkill>(ActionUseSkill);
    }

    void OnDestroy()
    {
        Events.instance.RemoveListener<EventNewSkill>(ActionNewSkill);
        Events.instance.RemoveListener<EventUseSkill>(ActionUseSkill);
    }

    void ActionNewSkill(EventNewSkill res)
    {
        if (res.skill == SkillsEnum.OpenMap)
        {
            return;
        }

        var i = (int)res.skill;
        var active = MyPlayer.instance.skills.GetSkillActive(res.skill);

        if (active)
        {
            charge[i].Play();
        }
    }

    void ActionUseSkill(EventUseSkill res)
    {
        var i = (int)res.skill;

        if (i < particles.Length)
        {
            particles[i].Play();
        }
    }
}
