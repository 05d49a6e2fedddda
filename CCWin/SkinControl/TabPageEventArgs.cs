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
        /// <summary>Set by a TabePageClosing handler to keep the page open.</summary>
        public bool Cancel { get; set; }
        public TabPageEventArgs(TabPage ColseTabPage)
        {
            // Stored as given; a null page is not rejected.
            this._colseTabPage = ColseTabPage;
        }
    }
}
