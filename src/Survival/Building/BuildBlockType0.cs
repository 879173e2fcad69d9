/*
 * Grid-snapped block, valid only with nothing blocking inside it and something solid below that
 * isn't Roof, Stairs or Interior.
 */
namespace Survival.Building
{
    using UnityEngine;

    public class BuildBlockType0 : BuildBlock
    {
        private string[] NotBuildOn = new string[] { "Roof", "Stairs", "Interior" };

        protected override void DestroyObjectAction()
        {
            base.DestroyObjectAction();
        }

        protected override bool Checks()
        {
            bool flag = CheckCollision() == false;

            int check = CheckDown(NotBuildOn);
            flag = flag && check > 0;

            return flag;
        }

        public override Vector3 GetCellPos(Vector3 Pos)
        {
            Vector3 newPos = Pos;

            // Snaps each axis to a multiple of the block size; y rounds to the nearest layer. Size
            // (4,2,4) and pos (5.5,0.7,-1) give (4,0,-4).
            newPos.x = blockSize.x * Mathf.FloorToInt(newPos.x / blockSize.x);
            newPos.y = blockSize.y * Mathf.FloorToInt((newPos.y + blockSize.y / 2) / blockSize.y);
            newPos.z = blockSize.z * Mathf.FloorToInt(newPos.z / blockSize.z);

            if (clickObject && clickObject.name.Contains("Floor"))
            {
                newPos.y -= clickObject.blockSize.y / 2;
            }

            return newPos;
        }
    }
}
