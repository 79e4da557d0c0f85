/// <summary>
/// The input device used last; keyboard is zero and so is the default.
/// </summary>
public enum eInputLastUsed
{
    keyboard, controller
}
