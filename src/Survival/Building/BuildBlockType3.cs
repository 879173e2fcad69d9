/*
 * Piece placed one own-size step beside the clicked block, its centre half its own height below
 * the clicked block's top. Checks require no collision and nothing named Roof or Interior below;
 * unlike type 0, empty space below is accepted.
 */
namespace Survival.Building
{
    using UnityEngine;

    public class BuildBlockType3 : BuildBlock
    {
        private string[] NotBuildOn = new string[] { "Roof", "Interior" };

        protected override void DestroyObjectAction()
        {
            base.DestroyObjectAction();
        }

        public override Vector3 GetCellPos(Vector3 Pos)
        {
            if (clickObject)
            {
                Vector3 realPos = clickObject.GetRealPosition();
                // x and z start from GetPosition, so for a type-1 clicked block they come from the
                // block it hangs from, while y starts from the clicked block's real height.
                Vector3 newPos = clickObject.GetPosition();

                Vector3 diff = (Pos - realPos).normalized;
                // The base FindMaxValue may pick y, but y is replaced below, so only an x or z
                // step survives.
                diff = FindMaxValue(diff);

                diff.x *= blockSize.x;
                diff.z *= blockSize.z;
                diff.y = clickObject.blockSize.y - blockSize.y / 2;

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
