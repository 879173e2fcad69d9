namespace Survival.Building
{
    using UnityEngine;

    public class FireObject : MonoBehaviour
    {
        public void SetFireActive(bool active)
        {
        }
    }
}
