/*
 * A two-value state, Loadind (0) or Unload (1), for a world cell.
 */
namespace BelnoFen.Game.Utility.WorldCell
{
    public enum Status
    {
        Loadind,
        Unload
    }
}
