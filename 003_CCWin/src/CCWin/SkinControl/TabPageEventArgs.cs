using System.Windows.Forms;
namespace CCWin.SkinControl
{
    /// <summary>
    /// Carries the tab page being closed; it does not derive from EventArgs.
    /// </summary>
    public class TabPageEventArgs
    {
        private TabPage _colseTabPage;
        public TabPage ColseTabPage
        {
            get { return this._colseTabPage; }
        }
        public TabPageEventArgs(TabPage ColseTabPage)
        {
            // Stored as given; a null page is not rejected.
            this._colseTabPage = ColseTabPage;
        }
    }
}
