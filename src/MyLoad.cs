/*
 * Loads a sprite from Resources, null when none is at the path.
 */
using UnityEngine;

public static class MyLoad
{
    public static Sprite sprite(string resourcesPath)
    {
        return Resources.Load<Sprite>(resourcesPath);
    }
}
