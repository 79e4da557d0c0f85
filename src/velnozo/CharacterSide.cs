/*
 * Three sides numbered 0 to 2, so default(CharacterSide) is Player.
 */
namespace velnozo
{
    public enum CharacterSide
    {
        Player, Friend, Foe
    }
}
