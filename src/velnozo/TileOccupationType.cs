/*
 * Empty is 0, so Player, Friend and Foe sit one above CharacterSide's values.
 */
namespace velnozo
{
    public enum TileOccupationType
    {
        Empty, Player, Friend, Foe
    }
}
