/*
 * Four ability kinds numbered 0 to 3; Damage is the default.
 */
namespace velnozo
{
    public enum AbilityBaseType
    {
        Damage, Heal, Effector, DmgLimitedUse
    }
}
