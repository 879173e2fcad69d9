/*
 * Door or window fitted into a clicked wall: it takes the clicked block's exact position and
 * rotation. It is valid only if a Window-named block is on a WallWindow or a Door-named block is
 * on a WallDoor; without a clicked block, or with any other name, it fails.
 */
namespace Survival.Building
{
    using UnityEngine;

    public class BuildBlockType2 : BuildBlock
    {
        protected override void DestroyObjectAction()
        {
            base.DestroyObjectAction();
        }

        /// <summary>
        /// Left empty so placing this block does not switch its triggers off.
        /// </summary>
        public override void SetTriggerEnable(bool flag)
        { }

        public override Vector3 GetCellPos(Vector3 Pos)
        {
            if (clickObject)
            {
                transform.rotation = clickObject.GetRotation();

                isInvalidPos = false;
                return clickObject.GetRealPosition();
            }

            isInvalidPos = true;
            return Pos;
        }

        protected override bool Checks()
        {
            if (clickObject)
            {
                if (name.Contains("Window"))
                {
                    return clickObject.name.Contains("WallWindow");
                }
                else if (name.Contains("Door"))
                {
                    return clickObject.name.Contains("WallDoor");
                }
            }

            return false;
        }
    }
}
