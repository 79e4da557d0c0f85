/*
 * Nine tints; None is last (8), so default(DiceTintType) is Good, not None.
 */
namespace tabletop
{
    public enum DiceTintType
    {
        Good, Neutral, Bad, Judah, Garreth, Maria, Ailyyn, Edith, None
    }
}
