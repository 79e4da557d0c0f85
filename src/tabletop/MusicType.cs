/*
 * Four music kinds numbered 0 to 3, with Normal as default.
 */
namespace tabletop
{
    public enum MusicType
    {
        Normal, Campaign, Battle, Character
    }
}
