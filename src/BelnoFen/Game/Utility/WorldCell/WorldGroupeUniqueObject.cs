/*
 * Empty marker whose direct children WorldCellSave collects as unique objects.
 */
using UnityEngine;

namespace BelnoFen.Game.Utility.WorldCell
{
    public class WorldGroupeUniqueObject : MonoBehaviour
    {

    }
}
