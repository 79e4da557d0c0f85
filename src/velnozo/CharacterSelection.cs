/*
 * Thirty-six characters numbered 0 to 35 in declaration order, so inserting or reordering members
 * shifts every later stored value.
 */
namespace velnozo
{
    public enum CharacterSelection
    {
        PlayerRanger,
        PlayerFighter,
        PlayerDruid,
        /// <summary>
        /// FriendCleric through FoeSpider keep values 3 to 9, equal to their AbilityTargetType
        /// namesakes, so casts between them keep names.
        /// </summary>
        FriendCleric,
        FriendRogue,
        FriendBard,
        FriendBarbarian,
        FoeGoblin,
        FoeOgre,
        FoeSpider,
        FoeWizard,
        FoeUnkB,
        FoeUnkC,
        FoeUnkD,
        FoeBanditOne,
        FoeBanditTwo,
        FoeBanditThree,
        FoeKnightCaptain,
        FoeGuard1,
        FoeGuard2,
        FriendMaowee,
        FriendJamie,
        FriendOleeva,
        FriendMyyq,
        FriendBanditOne,
        FriendBanditTwo,
        FriendBanditThree,
        FoeEmpress,
        FoeEmpressDragon,
        FoeCleric,
        FoeRogue,
        FoeBard,
        FoeBarbarian,
        FriendWizard,
        FoeOleeva,
        FoeMyyq
    }
}
