using System.ComponentModel;

namespace CCWin.SkinControl
{
    /// <summary>An entry of a buddy list, as the chat-list event data carries it.</summary>
    [TypeConverter(typeof(ChatListSubItemConverter))]
    public class ChatListSubItem
    {
    }
}
