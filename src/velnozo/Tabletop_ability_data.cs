/*
 * A Unity asset holding arrays of abilities and character loadouts.
 */
using UnityEngine;

namespace velnozo
{
    public class Tabletop_ability_data : ScriptableObject
    {
        public AbilityData[] abilitiesList;
        public CharacterLoadout[] characterLoadouts;
    }
}
