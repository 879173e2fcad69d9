/*
 * Switches the fire child object on or off.
 */
namespace Survival.Building
{
    using UnityEngine;

    public class FireObject : MonoBehaviour
    {
        public GameObject fire;

        public void SetFireActive(bool active)
        {
            fire.SetActive(active);
        }
    }
}
