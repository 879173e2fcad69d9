using global::System;
using UnityEngine;


/// <summary>
/// Mirrors the inspector fields on this component into the TOD_Weather component on the same
/// GameObject each frame. A refresh runs only when a value differs, and that GameObject must carry
/// a TOD_Weather component.
/// </summary>
public class WeatherUpdateer : MonoBehaviour
{
	private TOD_Weather weather;
	public bool isRainNow;
	public TOD_CloudType Clouds;
	public TOD_WeatherType Weather;

	private void Start()
	{
		this.weather = base.gameObject.GetComponent<TOD_Weather>();
	}

	private void Update()
	{
		if (this.weather.isRainNow != this.isRainNow)
		{
			// A rain change refreshes both the clouds and the weather. A change to Clouds
			// refreshes only the clouds, and a change to Weather refreshes only the weather.
			this.weather.isRainNow = this.isRainNow;
			this.weather.UpdateClouds();
			this.weather.UpdateWeather();
		}
		if (this.weather.Clouds != this.Clouds)
		{
			this.weather.Clouds = this.Clouds;
			this.weather.UpdateClouds();
		}
		if (this.weather.Weather != this.Weather)
		{
			this.weather.Weather = this.Weather;
			this.weather.UpdateWeather();
		}
	}
}
