// Stand-in for the RootMotion (Final IK) camera, demo character, grounder and solver components: the camera turns with
// the look axes, the character walks and jumps by its UserControlPerson's state; the rest hold values.
using UnityEngine;

namespace RootMotion
{
    public class CameraController : MonoBehaviour
    {
        public bool RotateNow;
        public float x;
        public float y;

        public void UpdateValue()
        {
        }

        // The device's look axes turn the camera, a degree a unit: yaw about the world up, pitch about its own right.
        private void Update()
        {
            float dx = Input.GetAxis("Mouse X"), dy = Input.GetAxis("Mouse Y");
            RotateNow = dx != 0f || dy != 0f;
            if (RotateNow)
            {
                transform.rotation = Quaternion.AngleAxis(dx, Vector3.up) * transform.rotation * Quaternion.AngleAxis(-dy, Vector3.right);
            }
        }
    }

    public class SolverManager : MonoBehaviour
    {
    }
}

namespace RootMotion.FinalIK
{
    public class Grounder : MonoBehaviour
    {
    }
}

namespace RootMotion.Demos
{
    public abstract class CharacterBase : MonoBehaviour
    {
    }

    public class CharacterThirdPerson : CharacterBase
    {
        public enum MoveMode { Directional, Strafe }

        public struct AnimState
        {
            public bool onGround;
        }

        public bool MoveNow;
        public AnimState animState = new AnimState { onGround = true };
        public MoveMode moveMode;
        private UserControlPerson user;
        private float air;

        // Walks by state.move at a tenth of the user control's speed a second, times the player's walk/run multiplier;
        // a jump leaves the ground for half a second. The player's PlayerMoveSound hears each start, stop, take-off and landing.
        private void FixedUpdate()
        {
            user = user ?? GetComponent<UserControlPerson>();
            transform.position += user.state.move * (user.speed * 0.1f * MyPlayer.instance.SpeedMultiplier * Time.deltaTime);
            if (MoveNow != (user.state.move != Vector3.zero))
            {
                MoveNow = !MoveNow;
                user.snd.SetIsMove(MoveNow);
            }
            if (!animState.onGround && (air -= Time.deltaTime) <= 0f)
            {
                animState.onGround = true;
                user.snd.PlayIsGrounded(true);
            }
            else if (user.state.jump && animState.onGround)
            {
                user.state.jump = false;
                animState.onGround = false;
                air = 0.5f;
                user.snd.PlayIsGrounded(false);
            }
        }
    }
}
