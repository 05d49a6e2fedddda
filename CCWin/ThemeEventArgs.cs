/*
 * Wraps the TalteNiaMain value given at construction so event handlers can read it through
 * AfterTheme.
 */
using CCWin;

namespace CCWin
{
    public class ThemeEventArgs
    {
        private TalteNiaMain afterTheme;
        public TalteNiaMain AfterTheme
        {
            get { return this.afterTheme; }
        }

        public ThemeEventArgs(TalteNiaMain afterTheme)
        {
            this.afterTheme = afterTheme;
        }
    }
}
