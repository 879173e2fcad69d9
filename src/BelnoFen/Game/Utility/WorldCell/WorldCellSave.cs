/*
 * Editor context-menu tool that snapshots every active direct child of the static and unique group
 * markers in the scene. It packs them into a WorldToCellPointCollection and writes that with
 * BinaryFormatter to a bytes file under the project's Resources folder. Only the static list
 * decides the saved bounding box, through FindvPoint. WorldToCellLoad later reads this data back
 * and splits it into cells.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;

namespace BelnoFen.Game.Utility.WorldCell
{
    public class WorldCellSave : MonoBehaviour
    {
        [ContextMenu("Save World Item Position from Group")]
        public void SaveWorldPosition()
        {
            // In the editor, Application.dataPath is the project's Assets folder, so the file
            // lands inside a Resources folder.
            string path = Application.dataPath + "/Resources/Data/" + "system/ItemsPoint.bytes";
            Debug.Log("Save Start");

            WorldToCellPointCollection point = new WorldToCellPointCollection();

            List<WorldStaticObjectTemplate>  StaticObjects = GetStaticObjectTemplate();
            List<WorldUniqueObjectTemplate> UniqueObjects = GetUniqueObjectsTemplate();

            Debug.Log("StaticObjects " + StaticObjects.Count);
            Debug.Log("UniqueObjects " + UniqueObjects.Count);

            point.StaticObjects = StaticObjects.ToArray();
            point.UniqueObjects = UniqueObjects.ToArray();

            // Bounds must be computed before Save because vPointLD and vPointRU are serialized
            // with the collection and drive cell sizing at load time.
            point.FindvPoint();
            point.Save(path);

            Debug.Log("Save End");
        }

        private List<WorldStaticObjectTemplate> GetStaticObjectTemplate()
        {
            List<WorldStaticObjectTemplate> result = new  List<WorldStaticObjectTemplate>();

            // Every WorldGroupeStaticObject in the open scenes contributes, but only its direct
            // children are read, not deeper descendants.
            WorldGroupeStaticObject[] wGroup = FindObjectsOfType<WorldGroupeStaticObject>();

            foreach (var group in wGroup) {

                Transform groupTr = group.transform;

                int count = groupTr.childCount;
                for (int e = count - 1; e >= 0; e--)
                {
                    Transform resource = groupTr.GetChild(e);

                    // Children turned off with SetActive(false) are left out of the saved data.
                    if (!resource.gameObject.activeSelf)
                    {
                        continue;
                    }

                    // The child's name is saved as the pool key, so PullObjects later needs a
                    // prefab with exactly that name.
                    string name = resource.name;

                    Vector3 pos = resource.position;
                    Vector3 scale = resource.lossyScale;
                    Quaternion rot = resource.rotation;

                    result.Add(new WorldStaticObjectTemplate(name, pos, rot, scale));
                }
            }
            return result;
        }

        private List<WorldUniqueObjectTemplate> GetUniqueObjectsTemplate()
        {
            List<WorldUniqueObjectTemplate> result = new List<WorldUniqueObjectTemplate>();

            WorldGroupeUniqueObject[] wGroup = FindObjectsOfType<WorldGroupeUniqueObject>();

            foreach (var group in wGroup)
            {
                Transform groupTr = group.transform;

                int count = groupTr.childCount;
                for (int e = count - 1; e >= 0; e--)
                {
                    Transform resource = groupTr.GetChild(e);

                    if (!resource.gameObject.activeSelf)
                    {
                        continue;
                    }

                    // Children without a UniqueObject are skipped, since the template needs their
                    // typeId and uniqueId.
                    UniqueObject uniqueObject = resource.GetComponent<UniqueObject>();
                    if (uniqueObject == null)
                    {
                        continue;
                    }

                    // The tag is kept so that GetUniqueObject can later filter the loaded
                    // collection by it.
                    string tag = resource.tag;
                    string name = resource.name;

                    Vector3 pos = resource.position;
                    Vector3 scale = resource.lossyScale;
                    Quaternion rot = resource.rotation;

                    result.Add(new WorldUniqueObjectTemplate(uniqueObject.typeId, uniqueObject.uniqueId, name, tag, pos, rot, scale));
                }
            }

            return result;
        }
    }
}
