/*
 * Three clothing kinds numbered 0 to 2; TShirt is the default.
 */
namespace tabletop
{
    public enum ExClothType
    {         
        TShirt, Dress, Sweater
    }
}
