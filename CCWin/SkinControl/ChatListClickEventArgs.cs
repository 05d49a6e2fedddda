/*
 * Holds one ChatListSubItem, set once in the constructor and exposed read-only.
 */
namespace CCWin.SkinControl
{
    public class ChatListClickEventArgs
    {
        public ChatListSubItem SelectSubItem { get; }

        public ChatListClickEventArgs(ChatListSubItem selectsubitem)
        { SelectSubItem = selectsubitem; }

    }
}
