/*
 * Bundles two chat list sub-items for a drag-list event so that a handler receives both in one
 * object. The constructor sets them once, and the two properties only read them back.
 */
namespace CCWin.SkinControl
 { 
    /// <summary>
	///DragList事件数据的参数
	/// </summary>
	public class DragListEventArgs
    {
        private ChatListSubItem _qSubItem;
        private ChatListSubItem _hSubItem;

        /// <summary>
        /// Both arguments are stored as passed, with no null check, so either property can return
        /// null.
        /// </summary>
        public DragListEventArgs(ChatListSubItem QSubItem,ChatListSubItem HSubItem)
        {
            this._qSubItem = QSubItem;
            this._hSubItem = HSubItem;
        }

		/// <summary>
		/// 移动得到的DragListSubItem
		/// </summary>
		public ChatListSubItem QSubItem
        {
            get
            {
                return this._qSubItem;
            }
        }
		/// <summary>
		/// 被替换的DragListSubItem
		/// </summary>
		public ChatListSubItem HSubItem
        {
            get
            {
                return this._hSubItem;
            }
        }

    }
}
