/*
 * Places and selects building blocks by aiming from the screen centre. SetBuildType pulls a pooled
 * BuildBlock for the named item as a ghost; each Update moves the ghost to the cell under the aim
 * and marks it invalid when nothing was hit. BtnBuildClick either commits the ghost and asks
 * MyPlayer to spawn the building, or, with no ghost, selects the block being aimed at.
 * BtnCancelClick drops both ghost and selection, and BuildingSpawn rebuilds a saved building from
 * its template.
 */
using Survival.Building;
using UnityEngine;

public class BuildScript : MonoBehaviour
{
    /// <summary>
    /// Ray length, and also how far ahead the ghost floats when the ray hits nothing.
    /// </summary>
    public float distance = 10f;

    /// <summary>
    /// Template of the ghost, read when the build is committed.
    /// </summary>
    private ItemTemplate item;
    /// <summary>
    /// The ghost being placed; null means clicks select instead of build.
    /// </summary>
    private BuildBlock block;
    /// <summary>
    /// The block last selected by clicking while no ghost is out.
    /// </summary>
    private BuildBlock select;

    public void SetBuildType(string itemName)
    {
        // Cancelling first returns any earlier ghost to the pool before a new one is pulled.
        BtnCancelClick();
        // Find gives null for an unknown name, and then no ghost is pulled.
        item = ParseObjects.instance.items.Items.Find(i => i.GetName() == itemName);
        block = item == null ? null : Pull(itemName);
        if (block != null)
        {
            block.MyInit(block.buildType, itemName, -1);
        }
    }

    void Update()
    {
        if (block == null)
        {
            return;
        }
        Vector3 point;
        BuildBlock target;
        // Invalid only when the ray found no solid, non-player collider within distance.
        block.isInvalidPos = !Aim(out point, out target);
        // SetClickObj is only called when the hit object has a BuildBlock, so a miss leaves the
        // last target set.
        if (target != null)
        {
            block.SetClickObj(target);
        }
        // On a miss, point is the ray's end, distance units ahead of the camera.
        block.transform.position = block.GetCellPos(point);
    }

    public void BtnBuildClick()
    {
        Vector3 point;
        BuildBlock target;
        if (block == null)
        {
            Aim(out point, out target);
            if (target == null)
            {
                return;
            }
            // A different target deselects the old one first.
            if (select != null && select != target)
            {
                select.Select(false);
            }
            // select records the target unless it was already the recorded one, in which case it
            // is cleared.
            select = select == target ? null : target;
            target.Select(true);
            return;
        }
        target = block;
        // block is cleared before BuildObject, so Update stops moving this object.
        block = null;
        target.BuildObject();
        // When BuildObject leaves canBuild false, nothing is spawned and the method returns.
        if (!target.canBuild)
        {
            return;
        }
        PullObjects.Return(target.gameObject);
        // Yaw is rounded to whole degrees, e.g. 89.6 becomes 90.
        MyPlayer.instance.BuildingSpawn(item.itemId, target.GetClickObjectId(), target.transform.position, Mathf.RoundToInt(target.transform.eulerAngles.y));
    }

    public void BtnCancelClick()
    {
        if (block != null)
        {
            PullObjects.Return(block.gameObject);
        }
        if (select != null)
        {
            select.Select(false);
        }
        block = select = null;
    }

    /// <summary>
    /// Returns null when the template id is unknown or the pool yields no object for its name.
    /// </summary>
    public BuildBlock BuildingSpawn(BuildingTemplate building, Transform parent)
    {
        ItemTemplate template = ParseObjects.instance.items.GetTemplateById(building.buildingId);
        BuildBlock spawned = template == null ? null : Pull(template.GetName());
        if (spawned == null)
        {
            return null;
        }
        spawned.transform.SetParent(parent);
        spawned.transform.position = building.pos;
        // Only the heading about the vertical axis is restored.
        spawned.transform.rotation = Quaternion.Euler(0f, building.heading, 0f);
        spawned.LoadObject(spawned.buildType, template.GetName(), building);
        return spawned;
    }

    /// <summary>
    /// Activates a pooled block and clears clickObject so a reused block keeps no target from its
    /// last use; the object must carry a BuildBlock.
    /// </summary>
    private BuildBlock Pull(string itemName)
    {
        GameObject obj = PullObjects.Get(itemName);
        if (obj == null)
        {
            return null;
        }
        obj.SetActive(true);
        BuildBlock pulled = obj.GetComponent<BuildBlock>();
        pulled.clickObject = null;
        return pulled;
    }

    private bool Aim(out Vector3 point, out BuildBlock target)
    {
        // The ray passes through the centre of the screen.
        Ray ray = Camera.main.ScreenPointToRay(new Vector3(Screen.width / 2f, Screen.height / 2f, 0f));
        target = null;
        foreach (RaycastHit hit in Physics.RaycastAll(ray, distance))
        {
            // Triggers and Player-tagged colliders are skipped; the first hit that passes gives
            // the point, and target is null when that collider has no BuildBlock.
            if (!hit.collider.isTrigger && hit.collider.tag != "Player")
            {
                target = hit.collider.GetComponent<BuildBlock>();
                point = hit.point;
                return true;
            }
        }
        point = ray.origin + ray.direction * distance;
        return false;
    }
}
