/*
 * Component holding a single integer Type that is set in the inspector.
 */
using UnityEngine;

namespace SurvivalClient.EditorHelper
{
    public class UniqueIdGroupResources : MonoBehaviour
    {
        public int Type;
    }
}
