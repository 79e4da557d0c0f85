/*
 * Four cover levels numbered 0 to 3, with None as default.
 */
namespace velnozo
{
    public enum TileCoverType
    {
        None, Partial, Full, Obstacle
    }
}
