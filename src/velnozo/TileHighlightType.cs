/*
 * Six highlight states numbered 0 to 5; None is the default.
 */
namespace velnozo
{
    public enum TileHighlightType
    {
        None, Selected, MoveRange, OccupiedPlayer, OccupiedFriend, OccupiedFoe
    }
}
