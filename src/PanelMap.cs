using UnityEngine;

public class PanelMap : MonoBehaviour
{
    public Transform MapPlayer;
    public Transform RealPlayer;

    private Texture2D fog;

    public void Load()
    {
        fog = SaveLoad.LoadMapFog();
    }

    public void Save()
    {
        SaveLoad.SaveMapFog(fog);
    }

    public void AltarActivation()
    {
    }

    public void SetBedOn(Vector3 position)
    {
    }

    public void SetBedOff()
    {
    }

    public void SetGraveOn(Vector3 position)
    {
    }

    public void SetGraveOff()
    {
    }
}
