/*
 * Cell subclass that fills its Content child with pooled copies of static-object templates on
 * load. On unload it hands them back to the pool. It calls WorldEvents.UpdateWorldCell with true
 * after filling and with false before emptying.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace BelnoFen.Game.Utility.WorldCell
{
    public class WorldCellListStaticObject : WorldCell
    {
        public List<WorldStaticObjectTemplate> listTemplate = new List<WorldStaticObjectTemplate>();

        private List<GameObject> child = new List<GameObject>();

        public override IEnumerator LoadPrefab()
        {
            // A non-empty child list means the content is already present, so a repeated load adds
            // nothing. Templates whose prefab can't be found are skipped.
            if (child.Count == 0)
            {
                CreateContent();

                foreach (var tmp in listTemplate)
                {
                    GameObject newObj = PullObjects.Get(tmp.name);
                    if (newObj == null)
                    {
                        continue;
                    }

                    newObj.transform.position   = tmp.position;
                    newObj.transform.rotation   = tmp.rotation;
                    newObj.transform.localScale = tmp.scale;
                    // World position, rotation and scale are set before parenting. Setting
                    // transform.parent keeps world values, so the saved world scale stays intact.
                    newObj.transform.parent     = goContent.transform;

                    newObj.SetActive(true);
                    child.Add(newObj);
                }
                WorldEvents.UpdateWorldCell(transform, true);
            }
            yield return null;
        }

        public override void DestroyPrefab()
        {
            WorldEvents.UpdateWorldCell(transform, false);

            int count = child.Count;
            for (int i = count; i > 0; i--)
            {
                // Return moves each object under the pool before base.DestroyPrefab destroys
                // Content, so pooled objects are not destroyed along with it.
                PullObjects.Return(child[i - 1]);
                child.RemoveAt(i - 1);
            }

            child.Clear();

            base.DestroyPrefab();
        }
    }
}
