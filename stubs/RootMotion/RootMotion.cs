// Stand-in for the RootMotion (Final IK) camera, demo character, grounder and solver components: the camera turns its
// pivot by a touch drag (the game's ToucheInputDelta) at the settings' sensitivity, the character walks and jumps by its
// UserControlPerson's state; the rest hold values.
using UnityEngine;

namespace RootMotion
{
    public class CameraController : MonoBehaviour
    {
        public ToucheInputDelta touchInput = new ToucheInputDelta();
        public bool RotateNow;
        public float x;
        public float y;
        private float sensitivity;

        // Takes yaw and pitch from the pivot, where the menu's tween left it.
        public void UpdateValue()
        {
            Vector3 angles = transform.parent.eulerAngles;
            x = angles.y;
            y = angles.x;
        }

        private void Start()
        {
            touchInput.Init();
            sensitivity = MyGameManager.cameraSesitivity;
            Events.instance.AddListener<EventCameraSesitivity>(ListenerCameraSesitivity);
        }

        private void OnDestroy()
        {
            Events.instance.RemoveListener<EventCameraSesitivity>(ListenerCameraSesitivity);
        }

        private void ListenerCameraSesitivity(EventCameraSesitivity e)
        {
            sensitivity = e.sesitivity;
        }

        // A drag on the screen turns yaw x and pitch y by its delta times the camera sensitivity. Outside the menu the
        // pivot at the player's head (the parent) takes its world rotation from them, so the camera circles the head.
        private void Update()
        {
            Vector2 delta = touchInput.GetTouchDelta() * sensitivity;
            RotateNow = delta != Vector2.zero;
            x += delta.x;
            y -= delta.y;
            if (!MyPlayer.instance.inMenu)
            {
                transform.parent.rotation = Quaternion.Euler(y, x, 0f);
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
