/*
 * Serializable store of the saved static and unique templates plus their bounding box, with grid
 * math that maps world positions to cell indices and back. The editor side fills the arrays, then
 * calls FindvPoint and Save. The runtime side loads it from a Resources TextAsset and calls
 * InitSize to rebuild the per-axis cell size. After that it uses GetCell and GetPosition.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;


namespace BelnoFen.Game.Utility.WorldCell
{
    [Serializable]
    public class WorldToCellPointCollection
    {
        public WorldStaticObjectTemplate[] StaticObjects;
        public WorldUniqueObjectTemplate[] UniqueObjects;
        
        /// <summary>
        /// Minimum and maximum corners of the static objects' positions, stored so that cell sizing
        /// survives serialization.
        /// </summary>
        SerializableVector3 vPointLD;
        SerializableVector3 vPointRU;

        /// <summary>
        /// NonSerialized applies only to vDelta; cellCount is still serialized, but InitSize
        /// recomputes both.
        /// </summary>
        [NonSerialized]
        Vector3 vDelta;
        int cellCount;

        public void Save(string path)
        {
            BinaryFormatter formatter = new BinaryFormatter();
            using (var fs = new FileStream(path, FileMode.Create))
            {
                formatter.Serialize(fs, this);
            }
        }

        public static WorldToCellPointCollection LoadFromBytes(byte[] bytes)
        {
            BinaryFormatter binFormatter = new BinaryFormatter();
            return binFormatter.Deserialize(new MemoryStream(bytes)) as WorldToCellPointCollection;
        }

        /// <summary>
        /// The resource must exist and hold bytes written by Save; Resources.Load returns null for
        /// a missing path.
        /// </summary>
        public static WorldToCellPointCollection LoadFromBinTextAsset(string path)
        {
            TextAsset bytes = Resources.Load<TextAsset>(path);
            return LoadFromBytes(bytes.bytes);
        }

        public  void InitSize()
        {
            // Takes the truncated average of the x and z extents; dividing it by 250 gives the
            // number of cells per axis, at least 1. For example, x 0..2000 and z 0..1000 give
            // 1500, so 6 cells per axis, each 333.3 by 166.7 units.
            int val = (int)(vPointRU.x - vPointLD.x + (vPointRU.z - vPointLD.z)) / 2 ;
            cellCount    = Mathf.Max(1, val / 250);// размер ячейки
                      
            vDelta.x = (vPointRU.x - vPointLD.x) / cellCount;
            vDelta.y = (vPointRU.y - vPointLD.y) / cellCount;
            vDelta.z = (vPointRU.z - vPointLD.z) / cellCount;
        }

        public Vector3 GetCell(Vector3 targetPosition)
        {
             // Adding 0.5 before the int cast rounds to the nearest grid node for positions at or
             // above vPointLD. In the example above, x 500 maps to 1.5 + 0.5, which is cell 2.
             int P_x = (int)(( targetPosition.x - vPointLD.x) / vDelta.x + 0.5f );
             int P_y = (int)(( targetPosition.y - vPointLD.y) / vDelta.y + 0.5f );
             int P_z = (int)(( targetPosition.z - vPointLD.z) / vDelta.z + 0.5f );

            return new Vector3(P_x, P_y, P_z);
        }

        public Vector3 GetPosition(Vector3 targetCell)
        {
            Vector3 result;
            // Inverse of GetCell for whole indices: in that example cell 2 sits at x 666.7.
            result.x = vPointLD.x + vDelta.x * targetCell.x;
            result.y = vPointLD.y + vDelta.y * targetCell.y;
            result.z = vPointLD.z + vDelta.z * targetCell.z;

            return result;
        }

        public void FindvPoint()
        {
            // Starting from opposite extremes lets the first object set both corners. With no
            // static objects the corners stay at these extremes.
            vPointLD = new Vector3(  float.MaxValue, float.MaxValue, float.MaxValue); 
            vPointRU = new Vector3(  float.MinValue, float.MinValue, float.MinValue); 

            foreach (var item in StaticObjects)
            {
                if (item.position.x < vPointLD.x)
                {
                    vPointLD.x = item.position.x;
                }
                if (item.position.y < vPointLD.y)
                {
                    vPointLD.y = item.position.y;
                }
                if (item.position.z < vPointLD.z)
                {
                    vPointLD.z = item.position.z;
                }

                if (item.position.x > vPointRU.x)
                {
                    vPointRU.x = item.position.x;
                }
                if (item.position.y > vPointRU.y)
                {
                    vPointRU.y = item.position.y;
                }
                if (item.position.z > vPointRU.z)
                {
                    vPointRU.z = item.position.z;
                }
            }
        }

        public List<WorldUniqueObjectTemplate> GetUniqueObject(string tag)
        {
            List<WorldUniqueObjectTemplate> res = new List<WorldUniqueObjectTemplate>();

            for (int i = 0; i < UniqueObjects.Length; i++)
            {
                // A CompareTo result of 0 selects the templates whose tag equals the argument;
                // their order in UniqueObjects is kept.
                if (UniqueObjects[i].tag.CompareTo(tag)==0)
                {
                    res.Add(UniqueObjects[i]);
                }
            }
            return res;
        }
    }
}
