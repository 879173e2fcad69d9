/*
 * Keeps a rain particle emitter above and behind the player and eases its emission toward
 * Intensity. Emission drops to zero under a roof, which an upward raycast checks every second. The
 * rain sound volume follows intensity / IntensityMax, and the fog range eases toward FogRange
 * while fog is on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RainController : MonoBehaviour
{
    [Range(0, IntensityMax)]
    public float Intensity;
    public Transform Player;
    public AverageFPS AFPS;
    public MySound sndRain;
    const float IntensityMax = 2000f;

    private ParticleSystem ps;
    [HideInInspector]
    public float intensity;
    public float FogRange;
    private bool roof;

    void Start()
    {
        ps = transform.GetChild(0).GetComponent<ParticleSystem>();
        FogRange = 1f;
        AFPS.RangeFog = 1f;
        StartCoroutine(RoofCheck());
    }

    void FixedUpdate()
    {
        if (!roof)
        {
            // Lerp by deltaTime / 5 eases toward the target instead of jumping, while under a roof
            // intensity drops to zero at once.
            intensity = Mathf.Lerp(intensity, Intensity, Time.deltaTime / 5f);
        }
        else
        {
            intensity = 0;
        }
        if (MyGameManager.fog)
        {
            AFPS.RangeFog = Mathf.Lerp(AFPS.RangeFog, FogRange, Time.deltaTime / 5f);
        }
        transform.position = Player.position + Vector3.up * 10 + Player.forward * -5f;
        transform.rotation = Quaternion.Euler(0, Player.eulerAngles.y, 0);
        var emis = ps.emission;
        // At 10 or below the rain counts as stopped. Above that, intensity 1000, for example,
        // gives localVolume 0.5, which is then scaled by the global MySound.volume.
        if (intensity > 10)
        {
            sndRain.localVolume = 1f * (intensity / IntensityMax);
            sndRain.audio.volume = MySound.volume * sndRain.localVolume;
            emis.rate = intensity;
            if (!sndRain.isPlaying)
                sndRain.play(0f);
        }
        else
        {
            if (sndRain.isPlaying)
            {
                sndRain.localVolume = 0;
                sndRain.stop();
            }
            
            emis.rate = 0;
        }
    }

    IEnumerator RoofCheck()
    {
        while (true)
        {
            if (Physics.Raycast(Player.position, Vector3.up, 20f))
                roof = true;
            else
                roof = false;
            yield return new WaitForSeconds(1f);
        }
    }
}
