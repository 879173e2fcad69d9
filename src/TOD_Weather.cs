/*
 * Rolls random weather and passes it to a RainController, where the cloud type sets the fog range
 * and rain sets the intensity. Init resets to few clouds, clear weather and a 30-second first
 * wait. After that, Update rolls new weather each time the timer runs out, for as long as
 * changeWeather is true.
 */
using UnityEngine;

public class TOD_Weather : MonoBehaviour
{
    public TOD_CloudType Clouds;
    public TOD_WeatherType Weather;
    public float timer = 30f;
    public bool isRainNow;
    public bool changeWeather;
    public int countWeather;
    public RainController rainController;
    public float FadeTime = 0.1f;

    public void Init()
    {
        Clouds = TOD_CloudType.Few;
        Weather = TOD_WeatherType.Clear;
        timer = 30f;
        isRainNow = false;
        changeWeather = true;
        countWeather = 0;
        UpdateClouds();
        UpdateWeather();
    }

    void Update()
    {
        if (!changeWeather)
            return;

        timer -= Time.deltaTime;
        if (timer > 0)
            return;

        // A new weather every 2 to 10 minutes: rain one time in three, fog one time in four.
        timer = Random.Range(120f, 600f);
        countWeather++;
        isRainNow = Random.Range(0, 3) == 0;
        // The int form of Random.Range excludes its top, so without rain the cloud type is one of
        // the values 1 to 4 cast to TOD_CloudType.
        Clouds = isRainNow ? TOD_CloudType.Overcast : (TOD_CloudType)Random.Range(1, 5);
        Weather = Random.Range(0, 4) == 0 ? TOD_WeatherType.Fog : TOD_WeatherType.Clear;
        UpdateClouds();
        UpdateWeather();
    }

    public void UpdateClouds()
    {
        // None gives the full fog range, Overcast 0.6 of it.
        rainController.FogRange = 1f - 0.08f * (int)Clouds;
    }

    public void UpdateWeather()
    {
        rainController.Intensity = isRainNow ? 2000f : 0f;
    }
}
