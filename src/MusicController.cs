/*
 * Each physics step sets the volume of every configured clip from the sky's current hour. The
 * hours past the clip's start, wrapped past midnight, are divided by its interval. Results outside
 * (0,1) become zero before the curve maps them to volume.
 */
using System.Collections.Generic;
using UnityEngine;

public class MusicController : MonoBehaviour
{
    public List<MusicEnterval> musics;
    public AnimationCurve TimeCurve = AnimationCurve.Linear(0, 0, 24, 24);

    void FixedUpdate()
    {
        float hour = TOD_Sky.Instance.Cycle.Hour;

        foreach (var item in musics)
        {
            float x = hour - item.start;
            // Example: start 22, interval 4, hour 1 gives x = 3 and e = 0.75, which the default
            // linear curve passes through as 0.75.
            if (x < 0) x += 24;

            float e = x / item.interval;
            e = e > 0 && e < 1 ? e : 0;

            float t = TimeCurve.Evaluate(e);
            var clip = item.clip;
            clip.localVolume = t;
            clip.audio.volume = MyMusic.volume * clip.localVolume;
        }
    }
}

[System.Serializable]
public class MusicEnterval
{
    public MyMusic clip;
    public int start;
    public int interval;
}
