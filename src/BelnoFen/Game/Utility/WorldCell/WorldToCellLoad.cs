/*
 * Builds the runtime cell grid and loads cells one at a time. On Start it reads the saved point
 * collection and sorts each template into a cell GameObject, named by its grid x and z, under the
 * static or unique root. Each new cell gets its distance settings and this loader. Cells call Load
 * when the target comes within range. A single coroutine then loads queued cells one at a time,
 * nearest first, waiting one physics step between them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace BelnoFen.Game.Utility.WorldCell
{
    public class WorldToCellLoad : MonoBehaviour
    {
        public Transform WorldStaticObject;
        public Transform WorldUniqueObject;

        private float cameraDistance;

        public WorldToCellPointCollection worldPoint;

        public  Transform _TargetPoint;

        public Transform TargetPoint
        {
            get
            {
                if (_TargetPoint == null)
                {
                    // Falls back to the first object tagged Player when no target is set. While
                    // none exists the getter returns null, and cells skip their checks.
                    GameObject _target = GameObject.FindGameObjectWithTag("Player");

                    if (_target)
                    {
                        _TargetPoint = _target.transform;
                    }
                }
                return _TargetPoint;
            }

            set
            {
                _TargetPoint = value;
            }
            
        }

        private List<WorldCell> cells = new List<WorldCell>();
        public List<WorldCell> cellToLoad = new List<WorldCell>();

        private void Start()
        {
            cameraDistance = MyGameManager.cameraDistance;
            WorldCellLoad();
        }

        private void OnDestroy()
        {

        }

        /// <summary>
        /// Call this after MyGameManager.cameraDistance changes so that every registered cell
        /// recomputes its load and destroy ranges.
        /// </summary>
        public void UpdateCameraDistance()
        {
            cameraDistance = MyGameManager.cameraDistance;
            if (cells != null)
            {
                cells.ForEach(item => { item.SetDistance(cameraDistance);  });
            }
        }

        private void WorldCellLoad()
        {
            worldPoint = WorldToCellPointCollection.LoadFromBinTextAsset("data/system/ItemsPoint");
            // InitSize must follow loading because vDelta is not serialized, and both GetCell and
            // GetPosition need it.
            worldPoint.InitSize();

            PointLoadStaticObjects();
            PointLoadUniqueObject();
        }

        private void PointLoadStaticObjects()
        {
            int count = worldPoint.StaticObjects.Length;
            for (int i = 0; i < count; i++)
            {
                Vector3 wCell = worldPoint.GetCell(   worldPoint.StaticObjects[i].position);
                // Only x and z form the key, so templates at any height share a cell. For example,
                // cell (2, 0, 3) gives the key 2_3.
                string key = wCell.x + "_" +   wCell.z;

                Transform child = WorldStaticObject.FindChild(key);
                WorldCellListStaticObject cell;

                // The first template in a grid cell creates the cell's GameObject at the grid node
                // position. Later templates find it by name through FindChild.
                if (child == null)
                {
                    GameObject o = new GameObject();
                    o.transform.parent = WorldStaticObject;
                    o.name = key;


                    o.transform.position = worldPoint.GetPosition(wCell);

                    child = o.transform;
                    cell = o.AddComponent<WorldCellListStaticObject>();
                    cell.SetDistance(cameraDistance);
                    cell.loader = this;

                    cells.Add(cell);
                }

                // The cell is fetched here in both branches, so a new cell and an existing one
                // take the same path to add the template.
                cell = child.GetComponent<WorldCellListStaticObject>();
                cell.listTemplate.Add(worldPoint.StaticObjects[i]);
            }
        }

        private void PointLoadUniqueObject()
        {
            int count = worldPoint.UniqueObjects.Length;
            for (int i = 0; i < count; i++)
            {
                Vector3 wCell   = worldPoint.GetCell(worldPoint.UniqueObjects[i].position);
                string  key     = wCell.x + "_" + wCell.z;

                Transform child = WorldUniqueObject.FindChild(key);
                WorldCellListUniqueObject cell;

                if (child == null)
                {
                    GameObject o = new GameObject();
                    o.transform.parent = WorldUniqueObject;
                    o.name = key;

                    o.transform.position = worldPoint.GetPosition(wCell);

                    child = o.transform;
                    cell = o.AddComponent<WorldCellListUniqueObject>();
                    cell.SetDistance(cameraDistance);
                    cell.loader = this;

                    cells.Add(cell);
                }

                cell = child.GetComponent<WorldCellListUniqueObject>();
                cell.listTemplate.Add(worldPoint.UniqueObjects[i]);
            }
        }

        public void UpdateCells()
        {
            foreach (var item in cells)
            {
                item.ChechDistUpdate();
            }
        }

        /// <summary>
        /// Only the call that makes the queue non-empty starts the coroutine. Later calls just add
        /// to the queue, and the running loop picks them up.
        /// </summary>
        public void Load(WorldCell cell)
        {
            cellToLoad.Add(cell);

            if (cellToLoad.Count == 1)
            {
                StartCoroutine(LoadPrefab());
            }
        }

        private IEnumerator LoadPrefab()
        {
            while (cellToLoad.Count > 0)
            {
                // Sorting descending by distCur makes the last element the nearest cell. The list
                // is sorted again on each pass to account for cells added or moved in the
                // meantime.
                cellToLoad.Sort((v1, v2) => v2.distCur.CompareTo(v1.distCur));

                int id = cellToLoad.Count - 1;
                WorldCell wCell = cellToLoad[id];

                // Yielding the cell's enumerator makes Unity wait until its LoadPrefab finishes
                // before the cell is removed.
                yield return wCell.LoadPrefab();
                cellToLoad.Remove(wCell);

                // Without this break the loop would wait a fixed update with an empty queue. A
                // Load in that gap would start a second coroutine alongside this one.
                if (cellToLoad.Count == 0)
                {
                    break;
                }

                yield return new WaitForFixedUpdate();
            }
        }
    }
}
