/*
 * Empty marker whose direct children WorldCellSave collects as static objects.
 */
using UnityEngine;

namespace BelnoFen.Game.Utility.WorldCell
{
    public class WorldGroupeStaticObject : MonoBehaviour
    {
    }
}
