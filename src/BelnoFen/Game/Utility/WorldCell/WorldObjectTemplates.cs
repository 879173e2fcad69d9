/*
 * Serializable records that hold world objects for saving. One record describes a static object by
 * its name and transform. The other describes a unique object and also carries a type id, a unique
 * id and a tag. Transforms are stored in the Serializable vector and quaternion types rather than
 * Unity's own.
 */
using System;
using UnityEngine;

namespace BelnoFen.Game.Utility.WorldCell
{
    /// <summary>
    /// Шаблон сериализул€ции данных cтатических объектов.
    /// </summary>
    [Serializable]
    public class WorldStaticObjectTemplate
    {
        public string name;
        public SerializableVector3 position;
        public SerializableQuaternion rotation;
        public SerializableVector3 scale;

        /// <summary>
        /// Keeps the name together with position, rotation and scale, so the object's full
        /// placement can be rebuilt from this record.
        /// </summary>
        public WorldStaticObjectTemplate(string name, SerializableVector3 pos, SerializableQuaternion rotat, SerializableVector3 scale)
        {
            this.name = name;
            this.position = pos;
            this.rotation = rotat;
            this.scale = scale;
        }
    }

    /// <summary>
    /// Шаблон сериализул€ции данных динамических (уникальных) объектов.
    /// </summary>
    [Serializable]
    public class WorldUniqueObjectTemplate
    {
        public int typeId;
        public int uniqueId;
        public string name;
        public string tag;
        public SerializableVector3 position;
        public SerializableQuaternion rotation;
        public SerializableVector3 scale;

        /// <summary>
        /// Copies every argument into its field unchanged, with no validation of the ids, name or
        /// tag.
        /// </summary>
        public WorldUniqueObjectTemplate(int typeId, int uniqueId, string name, string tag, 
                                         SerializableVector3 pos, SerializableQuaternion rotat, SerializableVector3 scale)
        {
            this.typeId = typeId;
            this.uniqueId = uniqueId;
            this.name = name;
            this.tag = tag;
            this.position = pos;
            this.rotation = rotat;
            this.scale = scale;
        }
    }
}
