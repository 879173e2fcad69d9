/*
 * Names the equipment slots an item can occupy.
 */
namespace Manager
{
    public enum ItemSlot
    {
        RightArm,
        LeftArm,
        Head,
        Body,
        HightLeg,
        BottomLeg
    }
}
