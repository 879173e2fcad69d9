/*
 * On each physics step outside menus, HP regenerates while food is above zero and drains by
 * HungryPerSec otherwise, energy is added, and food drains 1.5 times faster only when running and
 * moving.
 */
using UnityEngine;

public class StatsCounter : MonoBehaviour
{
    public float HealthPerSec;
    public float EnergyPerSec = 0.33f;
    public float FoodPerSec = -0.33f;
    public float HungryPerSec = -1f;
    
    void FixedUpdate()
    {
        if (MyPlayer.instance.inMenu)
            return;
        
        // Inside FixedUpdate, Time.deltaTime returns the fixed step, so both branches apply
        // per-second rates.
        if (MyPlayer.instance.stats.GetStatValue(StatEnum.FOOD) > 0)
            MyPlayer.instance.AddHP(HealthPerSec*Time.fixedDeltaTime);
        else
            MyPlayer.instance.AddHP(HungryPerSec*Time.deltaTime);

        MyPlayer.instance.AddEnergy(EnergyPerSec*Time.fixedDeltaTime);
        var drainMultiplier = UserControlPerson.instance.isRunning ? 1.5f : 1;
        drainMultiplier = UserControlPerson.instance.isMovig ? drainMultiplier : 1; 
        MyPlayer.instance.AddFood(FoodPerSec*Time.fixedDeltaTime * drainMultiplier);
    }
}
