/*
 * Six body kinds numbered 0 to 5, with FemmeA as default.
 */
namespace tabletop
{
    public enum ExBodyType
    {        
        FemmeA, FemmeB, NeutralA, NeutralB, MascA, MascB
    }
}
