using Survival.Building;
using UnityEngine;

public class BuildScript : MonoBehaviour
{
    public void SetBuildType(string itemName)
    {
    }

    public BuildBlock BuildingSpawn(BuildingTemplate building, Transform parent)
    {
        return null;
    }
}
