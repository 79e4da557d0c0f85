/*
 * Ten target kinds; FriendCleric through FoeSpider hold values 3 to 9, matching
 * CharacterSelection's same-named members.
 */
namespace velnozo
{
    public enum AbilityTargetType
    {
        Player,
        AllFriends,
        AllFoes,
        FriendCleric,
        FriendRogue,
        FriendBard,
        FriendBarbarian,
        FoeGoblin,
        FoeOgre,
        FoeSpider
    }
}
