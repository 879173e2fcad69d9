/*
 * Piece attached to a clicked block with beams on either side. On a block of type 1 it stacks on
 * top with the same rotation; on anything else it moves to the clicked block's edge nearest the
 * pointer and faces outward. Checks reject a clicked block of type 4 or one named Interior, and a
 * collision. When placed, both beams refresh.
 */
namespace Survival.Building
{
    using UnityEngine;

    public class BuildBlockType1 : BuildBlock
    {
        public WallBeam LeftBeam;
        public WallBeam RightBeam;

        /// <summary>
        /// Last non-zero z sign, used when the direction has no z part.
        /// </summary>
        private float oldPossZ = 1;

        protected override void DestroyObjectAction()
        {
            base.DestroyObjectAction();

            if (LeftBeam)
                LeftBeam.UpdateBeam();
            if (RightBeam)
                RightBeam.UpdateBeam();
        }

        public override Vector3 GetCellPos(Vector3 Pos)
        {
            if (clickObject)
            {
                Vector3 newPos = (Pos - clickObject.GetRealPosition()).normalized;

                if (clickObject.buildType == 1)
                {
                    if (autorotat)
                        transform.rotation = clickObject.GetRotation();

                    newPos = clickObject.GetRealPosition();
                    newPos.y += clickObject.blockSize.y;
                }
                else
                {
                    newPos = FindMaxValue(newPos);

                    if (autorotat)
                    {
                        // z=1 gives yaw 90 and z=-1 yaw -90; x=1 gives 180 and x=-1 gives 0.
                        if (newPos.z != 0)
                            transform.rotation = Quaternion.Euler(0, 90 * newPos.z, 0);
                        else if (newPos.x != 0)
                            transform.rotation = Quaternion.Euler(0, 90 + 90 * newPos.x, 0);
                    }

                    // The unit direction times half the clicked size puts the piece on that edge,
                    // e.g. x=1 with size x 4 gives +2.
                    newPos.x *= clickObject.blockSize.x / 2;
                    newPos.y = clickObject.blockSize.y;
                    newPos.z *= clickObject.blockSize.z / 2;

                    // Stairs put the piece at their base height and Floor lowers it half a floor
                    // height; both adjust y after it is set to the clicked top.
                    if (clickObject.name.Contains("Stairs"))
                        newPos.y = 0;

                    if (clickObject.name.Contains("Floor"))
                    {
                        newPos.y -= clickObject.blockSize.y / 2;
                    }

                    newPos += clickObject.GetRealPosition();
                }

                isInvalidPos = false;
                return newPos;
            }

            isInvalidPos = true;
            return Pos;
        }

        public override Vector3 FindMaxValue(Vector3 newPos)
        {
            // Clearing y limits the choice to x or z. Direction (0.6,0.8,-0.1) gives (1,0,0), and
            // a pure y direction gives (0,0,oldPossZ).
            newPos.y = 0;
            if (Mathf.Abs(newPos.x) > Mathf.Abs(newPos.y) && Mathf.Abs(newPos.x) > Mathf.Abs(newPos.z))
            {
                newPos.x = newPos.x / Mathf.Abs(newPos.x);
                newPos.y = newPos.z = 0;
            }
            else
            {
                if (newPos.z != 0)
                {
                    newPos.z = newPos.z / Mathf.Abs(newPos.z);
                    oldPossZ = newPos.z;
                }
                else
                    newPos.z = oldPossZ;

                newPos.x = newPos.y = 0;
            }
            return newPos;
        }

        protected override bool Checks()
        {
            bool flag = CheckCollision() == false;

            if (clickObject)
            {
                if (clickObject.buildType == 4 || clickObject.name.Contains("Interior"))
                {
                    flag = false;
                }
            }

            return flag;
        }
    }
}
