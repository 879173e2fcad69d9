/*
 * Drives three player skills (fireball, heal and speed) from on-screen buttons and shows their
 * cooldowns as icon fill. A click checks that the skill is enabled and that energy suffices; the
 * Use method then applies the effect, resets the skill time to zero and disables the skill. Heal
 * and speed spend energy at once, while fireball spends it at launch. Update advances each
 * disabled skill's time by deltaTime and re-enables the skill when the time reaches the cooldown.
 * On the way, it removes the speed bonus at half the cooldown and launches a cast fireball once
 * its time reaches 1.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class SkillsController : MonoBehaviour {
    
    public GameObject[] ButtonSkill;
    public GameObject goAim;
    /// <summary>
    /// For each button, child 0's Image shows the cooldown fill, and child 1 is the overlay shown
    /// while the skill is not active.
    /// </summary>
    private Image[] imgSkill;
    private Transform[] imgSkillActive;
    /// <summary>
    /// True while the speed bonus from UseSpeed is still added to the walk speed.
    /// </summary>
    private Boolean speedUp;
    public GameObject FirebollObject;
    private Fireboll fb;
    /// <summary>
    /// True between UseFireboll and the launch in Update, while the aim marker is shown.
    /// </summary>
    private Boolean castFB;
    public Material handsF;

    // Use this for initialization
    void Start () {
        goAim.SetActive(false);
        handsF.color = Color.white;
        this.fb = FirebollObject.GetComponent<Fireboll>();
        this.SetImgSkill();
        Events.instance.AddListener<EventNewSkill>(ActionNewSkill);
    }

    private void SetImgSkill()
    {
        // Start and Load both call this, and the null check builds the arrays only once.
        if (this.imgSkill != null)
            return;
        
        this.imgSkill = new Image[this.ButtonSkill.Length];
        this.imgSkillActive = new Transform[this.ButtonSkill.Length];
        for (int i = 0; i < this.ButtonSkill.Length ; i++)
        {
            var skillIcon =this.ButtonSkill[i].transform.GetChild(0);
            if (skillIcon != null)
                this.imgSkill[i] = skillIcon.GetComponent<Image>();
            
            this.imgSkillActive[i] = ButtonSkill[i].transform.GetChild(1);
        }
    }

    private void OnDestroy()
    {
        Events.instance.RemoveListener<EventNewSkill>(ActionNewSkill);
    }

    private void ActionNewSkill(EventNewSkill res)
    {
        if (res.skill == SkillsEnum.OpenMap)
            return;
        
        // The enum value doubles as the button index, so ButtonSkill must follow the SkillsEnum
        // order.
        var num = (int)res.skill;
        var active = MyPlayer.instance.skills.GetSkillActive(res.skill);
        this.imgSkillActive[num].gameObject.SetActive(!active);
    }

    public void Load()
    {
        this.SetImgSkill();
        for (int i = 0; i < this.ButtonSkill.Length; i++) {
            var active = MyPlayer.instance.skills.GetSkillActive((SkillsEnum)i);
            this.imgSkillActive[i].gameObject.SetActive(!active);
            if (active) {
                this.imgSkill[i].fillAmount = 0f;
            } else {
                var time = MyPlayer.instance.skills.skills[i].time;
                var cool = MyPlayer.instance.skills.skills[i].coolDown;
                // Fill shows the remaining cooldown, for example time 3 of cooldown 12 gives 0.75.
                this.imgSkill[i].fillAmount = 1- time / cool;
            }
        }
    }

    void Update () {
        if (!MyPlayer.instance.skills.GetSkillEnabled(SkillsEnum.Heal))
        {
            var time = MyPlayer.instance.skills.GetSkillTime(SkillsEnum.Heal);
            var cool = MyPlayer.instance.skills.GetSkillCoolDown(SkillsEnum.Heal);
            var img = GetImgSkill(SkillsEnum.Heal);
            
            // Fill shrinks from 1 toward 0 as time nears cool, and once time reaches cool the
            // skill is enabled again.
            if (time < cool)
            {
                img.fillAmount = 1- time / cool;
                time += Time.deltaTime;
                MyPlayer.instance.skills.SetSkillTime(SkillsEnum.Heal, time);
            }
            else
            {
                MyPlayer.instance.skills.SetSkillEnabled(SkillsEnum.Heal, true);
                img.fillAmount = 0;
            }
        }
        
        if (!MyPlayer.instance.skills.GetSkillEnabled(SkillsEnum.Speed))
        {
            var time = MyPlayer.instance.skills.GetSkillTime(SkillsEnum.Speed);
            var cool = MyPlayer.instance.skills.GetSkillCoolDown(SkillsEnum.Speed);
            var img = GetImgSkill(SkillsEnum.Speed);
            
            if (time < cool)
            {
                img.fillAmount = 1- time / cool;
                time += Time.deltaTime;
                MyPlayer.instance.skills.SetSkillTime(SkillsEnum.Speed, time);
                
                // Once time passes half the cooldown, the bonus added in UseSpeed is subtracted,
                // using the current walk stat and skill power.
                if (time > cool/2 && this.speedUp) {
                    this.speedUp = false;
                    UserControlPerson.instance.speed -= MyPlayer.instance.stats.GetStatValue(StatEnum.SPEED_WALK) * (MyPlayer.instance.skills.GetSkillPower(SkillsEnum.Speed) / 100f);
                }
            }
            else
            {
                MyPlayer.instance.skills.SetSkillEnabled(SkillsEnum.Speed, true);
                img.fillAmount = 0;
            }
        }

        if (!MyPlayer.instance.skills.GetSkillEnabled(SkillsEnum.Fireboll)) {
            var time = MyPlayer.instance.skills.GetSkillTime(SkillsEnum.Fireboll);
            var cool = MyPlayer.instance.skills.GetSkillCoolDown(SkillsEnum.Fireboll);
            var img = GetImgSkill(SkillsEnum.Fireboll);
            
            if (time < cool)
            {
                img.fillAmount = 1- time / cool;
                time += Time.deltaTime;
                MyPlayer.instance.skills.SetSkillTime(SkillsEnum.Fireboll, time);
                
                // The hand material reddens while the fireball charges up to time 1.
                if (this.castFB)
                    this.handsF.color = Color.Lerp(this.handsF.color, Color.red, Time.deltaTime* 0.5f);

                // At launch the energy is taken, the fireball faces the camera's direction, and
                // its power is twice the skill power.
                if (this.castFB && time >= 1)
                {
                    this.castFB = false;
                    goAim.SetActive(false);
                    FirebollObject.transform.position = UserControlPerson.instance.GetFireBallPos();
                    FirebollObject.transform.rotation = Camera.main.transform.rotation;
                    FirebollObject.SetActive(true);
                    MyPlayer.instance.AddEnergy(-MyPlayer.instance.skills.GetSkillEnergy(SkillsEnum.Fireboll));
                    this.fb.power = MyPlayer.instance.skills.GetSkillPower(SkillsEnum.Fireboll)*2;
                    UserControlPerson.instance.SetCraft(false);
                    this.handsF.color = Color.white;
                }
            }
            else
            {
                MyPlayer.instance.skills.SetSkillEnabled(SkillsEnum.Fireboll, true);     
                img.fillAmount = 0;
            }            
        }
    }

    public void SkillButtonClick(int num) {
        // A charging fireball has not yet spent its energy, so its cost is reserved here before
        // comparing. For example, energy 30 with a pending cost of 20 leaves 10 for heal or speed.
        var energy = MyPlayer.instance.stats.GetStatValue(StatEnum.ENERGY) - (this.castFB ? MyPlayer.instance.skills.GetSkillEnergy(SkillsEnum.Fireboll) : 0);
        // Button 0 is fireball, 1 is heal and 2 is speed; any other number does nothing.
        switch (num) {
            case 0: if (MyPlayer.instance.skills.GetSkillEnabled(SkillsEnum.Fireboll) && energy >= MyPlayer.instance.skills.GetSkillEnergy(SkillsEnum.Fireboll))
                UseFireboll();
                break;
            
            case 1: if (MyPlayer.instance.skills.GetSkillEnabled(SkillsEnum.Heal) && energy >= MyPlayer.instance.skills.GetSkillEnergy(SkillsEnum.Heal))
                UseHeal();
                break;
            
            case 2: if (MyPlayer.instance.skills.GetSkillEnabled(SkillsEnum.Speed) && energy >= MyPlayer.instance.skills.GetSkillEnergy(SkillsEnum.Speed))
                UseSpeed();
                break;
        }
    }

    private void UseHeal()
    {
        WorldEvents.UseSkill(SkillsEnum.Heal);
        var skill = MyPlayer.instance.skills.GetSkill(SkillsEnum.Heal);        
        MyPlayer.instance.AddEnergy(-skill.energy);
        MyPlayer.instance.AddHP(skill.power);
        MyPlayer.instance.skills.SetSkillTime(SkillsEnum.Heal, 0);
        skill.enabled = false;
    }
    private void UseFireboll()
    {
        WorldEvents.UseSkill(SkillsEnum.Fireboll);
        var skill = MyPlayer.instance.skills.GetSkill(SkillsEnum.Fireboll);
        this.castFB = true;
        UserControlPerson.instance.SetCraft(true);
        MyPlayer.instance.skills.SetSkillTime(SkillsEnum.Fireboll, 0);
        skill.enabled = false;
        goAim.SetActive(true);
    }
    private void UseSpeed()
    {
        WorldEvents.UseSkill(SkillsEnum.Speed);
        var skill = MyPlayer.instance.skills.GetSkill(SkillsEnum.Speed);        
        MyPlayer.instance.AddEnergy(-skill.energy);
        // The bonus is a percentage of the walk-speed stat, for example stat 4 and power 50 add 2.
        UserControlPerson.instance.speed += MyPlayer.instance.stats.GetStatValue(StatEnum.SPEED_WALK) * (skill.power / 100f);
        MyPlayer.instance.skills.SetSkillTime(SkillsEnum.Speed, 0);
        this.speedUp = true;
        skill.enabled = false;
    }

    private Image GetImgSkill(SkillsEnum skill)
    {
        var num = (int) skill;
        return this.imgSkill[num];
    }
}
