using System.Windows.Forms;

namespace CCWin.SkinControl
{
    public class PushPanelItemCaptionClickEventArgs : System.EventArgs
    {
        private PushPanelItem item;

        public PushPanelItemCaptionClickEventArgs(PushPanelItem item)
        {
            this.item = item;
        }

        public PushPanelItem Item
        {
            get { return this.item; }
            set { this.item = value; }
        }
    }
}
