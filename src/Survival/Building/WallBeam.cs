/*
 * Hides this beam when another beam stands within 0.1 units of it, since the square distance must
 * be under 0.01; otherwise the beam is shown.
 */
namespace Survival.Building
{
    using UnityEngine;

    public class WallBeam : MonoBehaviour
    {
        public void UpdateBeam()
        {
            // FindObjectsOfType skips inactive objects, so a beam that is already hidden no longer
            // hides the others.
            foreach (WallBeam beam in FindObjectsOfType<WallBeam>())
            {
                if (beam != this && (beam.transform.position - transform.position).sqrMagnitude < 0.01f)
                {
                    gameObject.SetActive(false);
                    return;
                }
            }
            gameObject.SetActive(true);
        }
    }
}
