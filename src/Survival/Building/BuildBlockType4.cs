/*
 * Like type 3 it steps one own size beside the clicked block, but its base sits at the clicked
 * top, or at the same level when the clicked block is a Roof. Rejects a collision or Roof/Stairs
 * below; empty space below is allowed.
 */
namespace Survival.Building
{
    using UnityEngine;

    public class BuildBlockType4 : BuildBlock
    {
        private string[] NotBuildOn = new string[] { "Roof", "Stairs" };

        protected override void DestroyObjectAction()
        {
            base.DestroyObjectAction();
        }

        public override Vector3 GetCellPos(Vector3 Pos)
        {
            if (clickObject)
            {
                Vector3 realPos = clickObject.GetRealPosition();
                Vector3 newPos = clickObject.GetPosition();

                Vector3 diff = (Pos - realPos).normalized;
                diff = FindMaxValue(diff);

                diff.x *= blockSize.x;
                diff.z *= blockSize.z;
                // Beside a Roof the piece keeps the roof's height; otherwise it is raised by the
                // clicked block's height.
                diff.y = clickObject.name.Contains("Roof") ? 0 : clickObject.blockSize.y;

                if (clickObject.name.Contains("Floor"))
                {
                    diff.y -= clickObject.blockSize.y / 2;
                }

                diff.x += newPos.x;
                diff.z += newPos.z;
                diff.y += realPos.y;
                isInvalidPos = false;
                return diff;
            }

            isInvalidPos = true;
            return Pos;
        }

        protected override bool Checks()
        {
            bool flag = CheckCollision() == false;

            int check = CheckDown(NotBuildOn);

            flag = flag && check >= 0;

            return flag;
        }
    }
}
