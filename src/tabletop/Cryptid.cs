/*
 * Nine members numbered 0 to 8 in order; Aaaa is default.
 */
namespace tabletop
{
    public enum Cryptid
    {
        Aaaa, Bee, Creta, Dee, Eye, Feffer, Gull, Iyu, Jetyr
    }
}
