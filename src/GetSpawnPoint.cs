/*
 * Supplies the player's spawn position and facing as fixed vectors; both getters return the first
 * entry of their arrays.
 */
using UnityEngine;

public class GetSpawnPoint
{
    static Vector3[] points = new Vector3[]{
        new Vector3(-5118.307f,39.46101f,3376.986f),  
    };

    static Vector3[] rotations = new Vector3[]{
        new Vector3(0, 350, 0),  
    };


    public static Vector3 GetPoint()
    {
        return GetSpawnPoint.points[0];
    }

    public static Vector3 GetRotation()
    {
        return GetSpawnPoint.rotations[0];
    }


}
