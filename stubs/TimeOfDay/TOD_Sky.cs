// Stand-in for the Time of Day asset: TOD_Sky singleton whose cycle advances with game time.
using System;
using UnityEngine;

public class TOD_CycleParameters
{
    public float Hour = 12f;
    public int Day = 1;
    public int Month = 1;
    public int Year = 2000;

    public DateTime DateTime
    {
        get { return new DateTime(Year, Month, Day).AddHours(Hour); }
        set
        {
            Year = value.Year;
            Month = value.Month;
            Day = value.Day;
            Hour = (float)value.TimeOfDay.TotalHours;
        }
    }
}

public class TOD_DayParameters
{
    public float ColorMultiplier = 1f;
    public float AmbientMultiplier = 1f;
}

public class TOD_NightParameters
{
    public float ColorMultiplier = 1f;
    public float AmbientMultiplier = 1f;
}

public class TOD_Sky : MonoBehaviour
{
    static TOD_Sky instance;

    const float DayLengthInMinutes = 30f;
    public TOD_CycleParameters Cycle = new TOD_CycleParameters();
    public TOD_DayParameters Day = new TOD_DayParameters();
    public TOD_NightParameters Night = new TOD_NightParameters();

    public static TOD_Sky Instance
    {
        get
        {
            if (instance == null)
                instance = FindObjectOfType<TOD_Sky>();
            return instance;
        }
    }

    /// <summary>
    /// Here TOD_Sky moves the clock itself, which the asset leaves to its TOD_Time component: 24
    /// game hours per 1800 real seconds, so one second adds 0.8 game minutes.
    /// </summary>
    void Update()
    {
        Cycle.DateTime = Cycle.DateTime.AddHours(Time.deltaTime * 24f / (DayLengthInMinutes * 60f));
    }
}
