/*
 * Places the player, bed and grave markers on a map panel and clears a saved fog texture around
 * the player each frame and around OpenMap altars whose component is disabled. ToMap turns a world
 * point's x and z into a 0 to 1 fraction of the World rectangle. Place scales that fraction about
 * the panel centre by MapSize, and Clear scales it by the fog texture's pixel size. Until Load
 * fills fog, Update does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelMap : MonoBehaviour
{
    public Transform MapPlayer;
    public Transform RealPlayer;
    public Transform Bed;
    public Transform Grave;
    public Image Fog;

    // The world's x/z area that the map shows, the map's size on screen, and the world radii the fog clears.
    public Rect World = new Rect(-5500, 3000, 800, 800);
    public float MapSize = 512;
    public float ViewRadius = 30;
    public float AltarRadius = 150;

    private Texture2D fog;

    public void Load()
    {
        fog = SaveLoad.LoadMapFog();
        Fog.sprite = Sprite.Create(fog, new Rect(0, 0, fog.width, fog.height), new Vector2(0.5f, 0.5f));
    }

    public void Save()
    {
        SaveLoad.SaveMapFog(fog);
    }

    void Update()
    {
        if (fog == null)
            return;
        Place(MapPlayer, RealPlayer.position);
        Clear(RealPlayer.position, ViewRadius);
    }

    public void AltarActivation()
    {
        foreach (AltarController altar in FindObjectsOfType<AltarController>())
        {
            if (altar.skill == SkillsEnum.OpenMap && !altar.enabled)
                Clear(altar.transform.position, AltarRadius);
        }
    }

    public void SetBedOn(Vector3 position)
    {
        Place(Bed, position);
    }

    public void SetBedOff()
    {
        Bed.gameObject.SetActive(false);
    }

    public void SetGraveOn(Vector3 position)
    {
        Place(Grave, position);
    }

    public void SetGraveOff()
    {
        Grave.gameObject.SetActive(false);
    }

    Vector2 ToMap(Vector3 position)
    {
        // With the default World, x = -5100 gives (-5100 + 5500) / 800 = 0.5, the map's middle,
        // and points outside the rectangle give values below 0 or above 1.
        return new Vector2((position.x - World.x) / World.width, (position.z - World.y) / World.height);
    }

    void Place(Transform marker, Vector3 position)
    {
        marker.gameObject.SetActive(true);
        // Subtracting 0.5 makes the fraction 0.5 land on the panel's local origin.
        marker.localPosition = (ToMap(position) - new Vector2(0.5f, 0.5f)) * MapSize;
    }

    void Clear(Vector3 position, float radius)
    {
        Vector2 c = Vector2.Scale(ToMap(position), new Vector2(fog.width, fog.height));
        float r = radius / World.width * fog.width;
        bool changed = false;
        for (int x = Mathf.Max(0, (int)(c.x - r)); x <= Mathf.Min(fog.width - 1, c.x + r); x++)
        {
            for (int y = Mathf.Max(0, (int)(c.y - r)); y <= Mathf.Min(fog.height - 1, c.y + r); y++)
            {
                // Pixels that are already transparent are skipped, so Apply, which uploads the
                // texture, runs only on calls that cleared at least one new pixel.
                if ((new Vector2(x, y) - c).sqrMagnitude <= r * r && fog.GetPixel(x, y).a > 0)
                {
                    fog.SetPixel(x, y, Color.clear);
                    changed = true;
                }
            }
        }
        if (changed)
            fog.Apply();
    }
}
