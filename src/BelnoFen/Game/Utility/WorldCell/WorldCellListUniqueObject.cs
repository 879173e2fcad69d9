/*
 * Cell subclass like the static-object cell, but for templates that carry a type id and a unique
 * id. Each pooled object gets both ids written into its UniqueObject component and is then shown.
 * On unload it is hidden before it goes back to the pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace BelnoFen.Game.Utility.WorldCell
{
    public class WorldCellListUniqueObject : WorldCell
    {
        public List<WorldUniqueObjectTemplate> listTemplate = new List<WorldUniqueObjectTemplate>();

        private List<UniqueObject> child = new List<UniqueObject>();

        public override IEnumerator LoadPrefab()
        {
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
                    newObj.transform.parent     = goContent.transform;

                    // The pooled prefab must carry a UniqueObject component. The ids are written
                    // on every load because pooled instances of the same name are reused for
                    // different templates.
                    UniqueObject uniqueObject = newObj.GetComponent<UniqueObject>();
                    uniqueObject.typeId  = tmp.typeId;
                    uniqueObject.uniqueId= tmp.uniqueId;

                    uniqueObject.Show();
                    child.Add(uniqueObject);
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
                // Hide runs while the object is still under Content. Return then moves it to the
                // pool holder and deactivates it, so the removal of Content in base.DestroyPrefab
                // leaves it alive.
                child[i - 1].Hide();
                PullObjects.Return(child[i - 1].gameObject);
                child.RemoveAt(i - 1);
            }

            child.Clear(); ;
            base.DestroyPrefab();
        }
    }
}
