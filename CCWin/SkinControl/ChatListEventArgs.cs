/*
 * Carries two chat list sub-items, the one under the mouse and the selected one, as read-only
 * values set once by the constructor.
 */
namespace CCWin.SkinControl
{
    public class ChatListEventArgs
    {

        private ChatListSubItem _MouseOnSubItem;
        public ChatListSubItem MouseOnSubItem
        {
            get { return _MouseOnSubItem; }
        }

        private ChatListSubItem _SelectSubItem;
        public ChatListSubItem SelectSubItem
        {
            get { return _SelectSubItem; }
        }

        /// <summary>
        /// Stores both arguments as given, without null checks, so either property can return null.
        /// </summary>
        public ChatListEventArgs(ChatListSubItem mouseonsubitem, ChatListSubItem selectsubitem)
        {

            this._MouseOnSubItem = mouseonsubitem;

            this._SelectSubItem = selectsubitem;
        }
    }
}
