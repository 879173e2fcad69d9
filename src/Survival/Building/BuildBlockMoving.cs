/*
 * Re-checks its block's placement on every physics step while attached.
 */
namespace Survival.Building
{
    using UnityEngine;

    public class BuildBlockMoving : MonoBehaviour
    {
        public BuildBlock buildBlock;

        void FixedUpdate()
        {
            buildBlock.ChecksCanBuild();
        }
    }
}
