using UnityEngine;

namespace BelnoFen.Game.Controllers
{
    public class DropItems : MonoBehaviour
    {
    }
}
