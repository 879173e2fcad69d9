/*
 * Editor tool that scatters prefabs over a polygonal island. It splits the rectangle between
 * PointLD and PointRU into cellCount by cellCount cells. Inside cells whose centre lies in the
 * polygon traced by PoligonParent's children, it draws random points and samples the terrain
 * control texture under each. The strongest channel of that sample picks a weighted template list.
 * Copies go under newTestParent and are adjusted through a temporary SetOnTerrain component.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace WelneTo.Helper
{
    [Serializable]
    public class PutTemplate
    {
        public GameObject Object;
        /// <summary>
        /// Relative weight of Object within its list; see GetRandomObject.
        /// </summary>
        public int Count = 1;
    }

    [Serializable]
    public class PutTemplates
    {
        public List<PutTemplate> templates;
        /// <summary>
        /// Matched against R, G, B or A, whichever is the strongest channel that GetMaxChannel
        /// returns.
        /// </summary>
        public string Channel = string.Empty;
    }

    public class SwapPrefabOnIsland : MonoBehaviour
    {
        public Transform newTestParent;

        public Transform PoligonParent;
        public Transform PointLD;
        public Transform PointRU;

        public List<PutTemplates> Templates;

        public int cellCount = 3;
        /// <summary>
        /// Counts attempts per cell, not guaranteed placements: a rejected point still uses up an
        /// attempt.
        /// </summary>
        public int itemInCell = 3;

        [ContextMenu("SwapPrefabOnIsland")]
        public void SwapAround()
        {
            StartCoroutine(SetPrefab());
        }

        public IEnumerator SetPrefab()
        {
            Debug.Log("SwapPrefabOnIsland Start");

            Vector3 pointLD = PointLD.transform.position;
            Vector3 pointRU = PointRU.transform.position;

            float dX = (pointRU.x - pointLD.x) / cellCount;
            float dZ = (pointRU.z - pointLD.z) / cellCount;

            Vector3[] poligon = new Vector3[PoligonParent.childCount];
            for (int i = 0; i < poligon.Length; i++)
            {
                poligon[i] = PoligonParent.GetChild(i).position;
            }

            for (int i = 0; i < cellCount; i++)
            {
                for (int j = 0; j < cellCount; j++)
                {
                    Vector3 cellCenterPoint;
                    // Example: PointLD x 0, PointRU x 300 and cellCount 3 give dX 100 and centres
                    // at 50, 150 and 250. The y value is fixed at 0 for the polygon test.
                    cellCenterPoint.x = pointLD.x + dX * i + dX / 2;
                    cellCenterPoint.z = pointLD.z + dZ * j + dZ / 2;
                    cellCenterPoint.y = 0.0f;

                    if (!BelnoFen.Utility.MyUtils.PointInPoligon(cellCenterPoint, poligon))
                    {
                        continue;
                    }

                    int count = 0;
                    while (count < itemInCell)
                    {
                        count++;
                        Vector3 newPos = cellCenterPoint;
                        newPos.x += UnityEngine.Random.Range(-dX / 2, dX / 2);
                        // Offsets stay within half a cell, so each point stays inside this cell's
                        // rectangle.
                        newPos.z += UnityEngine.Random.Range(-dZ / 2, dZ / 2);

                        if (!BelnoFen.Utility.MyUtils.PointInPoligon(newPos, poligon))
                        {
                            continue;
                        }

                        Color color = GetTerrainColor(newPos);

                        // Clear means the raycast missed or hit something not tagged Map.
                        if (color == Color.clear)
                        {
                            continue;
                        }

                        GameObject Template = GetObject(color);
                        if (Template == null)
                        {
                            continue;
                        }

                        GameObject newObj = GameObject.Instantiate(Template);
                        newObj.name = Template.name;

                        newObj.transform.parent = newTestParent;
                        newObj.transform.localScale = Template.transform.localScale;
                        newObj.transform.position = newPos;

                        // SetOnTerrain is added only for its Set(false) call and removed straight
                        // away, so the placed object does not keep it.
                        SetOnTerrain SetOnTerrainScript = newObj.AddComponent<SetOnTerrain>();
                        SetOnTerrainScript.Set(false);
                        GameObject.DestroyImmediate(SetOnTerrainScript);

                        newObj.SetActive(true);
                    }
                }
            }

            Debug.Log("SwapPrefabOnIsland End");
            // All the work runs before this single yield, so the whole scatter completes in one
            // frame.
            yield return null; ;
        }

        private Color GetTerrainColor(Vector3 position)
        {
            RaycastHit hit;

            // The ray starts 1000 units above the point, and the first collider it hits must be
            // tagged Map. RaycastHit.textureCoord is only meaningful for a MeshCollider, and
            // GetPixel needs the _Control texture to be readable.
            if (Physics.Raycast(position + Vector3.up * 1000.0f, Vector3.down, out hit) && hit.collider.tag == "Map")
            {
                Renderer renderer = hit.transform.GetComponent<Renderer>();
                Material mat = renderer.sharedMaterial;
                Texture2D tex = mat.GetTexture("_Control") as Texture2D;

                // UV values in 0..1 are scaled to pixel indices; for example, u 0.5 on a 512-wide
                // texture reads column 256.
                int pixelX = (int)(tex.width * hit.textureCoord.x);
                int pixelY = (int)(tex.height * hit.textureCoord.y);

                return tex.GetPixel(pixelX, pixelY);
            }

            return Color.clear;
        }

        private GameObject GetObject(Color color)
        {
            string channel = GetMaxChannel(color);

            PutTemplates templates = Templates.Find((r) => r.Channel == channel);
            return templates != null ? GetRandomObject(templates) : null;
        }

        private string GetMaxChannel(Color color)
        {
            string channel = "R";

            // Ties go to the first channel checked, in R, G, B, A order.
            if (color.r >= color.g && color.r >= color.b && color.r >= color.a)
            {
                channel = "R";
            }
            else if (color.g >= color.r && color.g >= color.b && color.g >= color.a)
            {
                channel = "G";
            }
            else if (color.b >= color.r && color.b >= color.g && color.b >= color.a)
            {
                channel = "B";
            }
            else
            {
                channel = "A";
            }

            return channel;
        }
        
        private GameObject GetRandomObject(PutTemplates putTemplate)
        {
            int count = 0;
            putTemplate.templates.ForEach(r => { count += r.Count; });

             // Weighted pick: with counts 1 and 3 the total is 4, so index 0 picks the first
             // object and indexes 1 to 3 pick the second.
             int index = UnityEngine.Random.Range(0, count);

            foreach (var item in putTemplate.templates)
            {
                index -= item.Count;
                if (index < 0)
                {
                    return item.Object;
                }
            }

            // Reached when the list is empty or all weights are zero, since the index then never
            // drops below zero.
            return null;
        }
    }
}
