using UnityEngine;

namespace tabletop
{
    /// <summary>
    /// Asset holding the dice setups that DiceInfo.currentDiceDataIndex picks from.
    /// </summary>
    public class DiceRoll_SOClass : ScriptableObject
    {
    }
}
