/*
 * Free-placed, unsnapped piece needing clear space and something solid below that isn't Roof,
 * Stairs, Wall or Interior.
 */
namespace Survival.Building
{
    using UnityEngine;

    public class BuildBlockType6 : BuildBlock
    {
        private string[] NotBuildOn = new string[] { "Roof", "Stairs", "Wall", "Interior" };

        protected override void DestroyObjectAction()
        {
            base.DestroyObjectAction();
        }

        public override Vector3 GetCellPos(Vector3 Pos)
        {
            return Pos;
        }

        protected override bool Checks()
        {
            bool flag = CheckCollision() == false;

            int check = CheckDown(NotBuildOn);

            flag = flag && check > 0;

            return flag;
        }
    }
}
