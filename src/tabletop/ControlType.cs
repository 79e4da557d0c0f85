/*
 * Three control schemes numbered 0 to 2, with KBM as default.
 */
namespace tabletop
{
    public enum ControlType
    {
        KBM, Xbox, PS4
    }
}
