/*
 * Eleven senders numbered in order; GroupChatB is 10, placed after ResetIdDontUse (9).
 */
namespace tabletop
{
    public enum MsgSenderID
    {
        Protag, Edith, Judah, Ailyyn, Maria, Garreth, Olivia,  Mike, GroupChat, ResetIdDontUse,
        GroupChatB
    }
}
