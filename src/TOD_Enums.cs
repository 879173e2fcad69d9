/// <summary>
/// Option sets for sky, cloud, fog, light and weather rendering, covering color space and range,
/// sky, mesh and cloud quality, cloud cover, reflection, ambient light, star and moon placement,
/// and weather kind.
/// </summary>
public enum TOD_ColorSpaceType
{
	Auto,
	Linear,
	Gamma
}
public enum TOD_ColorRangeType
{
	Auto,
	HDR,
	LDR
}
public enum TOD_SkyQualityType
{
	PerVertex,
	PerPixel
}
public enum TOD_MeshQualityType
{
	Low,
	Medium,
	High
}
public enum TOD_CloudQualityType
{
	Fastest,
	Density,
	Bumped
}
/// <summary>
/// WeatherUpdateer stores a value of this type in its Clouds field.
/// </summary>
public enum TOD_CloudType
{
	Custom,
	None,
	Few,
	Scattered,
	Broken,
	Overcast
}

public enum TOD_FogType
{
	None,
	Color,
	Directional
}
public enum TOD_ReflectionType
{
	None,
	Cubemap
}
public enum TOD_AmbientType
{
	None,
	Color,
	Gradient,
	Spherical
}
public enum TOD_StarsPositionType
{
	Static,
	Rotating
}
public enum TOD_MoonPositionType
{
	OppositeToSun,
	Realistic
}
/// <summary>
/// WeatherUpdateer stores a value of this type in its Weather field.
/// </summary>
public enum TOD_WeatherType
{
	Custom,
	Clear,
	Storm,
	Dust,
	Fog
}
