namespace Survival.Building
{
    using UnityEngine;

    public class WallBeam : MonoBehaviour
    {
        public void UpdateBeam()
        {
        }
    }
}
