/*
 * Carries two images, one before and one after a background change, and exposes both read-only to
 * event handlers.
 */
using System.Drawing;

namespace CCWin
{
    public class BackEventArgs
    {
        private Image beforeBack;

        private Image afterBack;

        public Image BeforeBack
        {
            get { return this.beforeBack; }
        }
        public Image AfterBack
        {
            get { return this.afterBack; }
        }

        /// <summary>
        /// Stores both references as given, without any null check.
        /// </summary>
        public BackEventArgs(Image beforeBack, Image afterBack)
        {
            this.beforeBack = beforeBack;
            this.afterBack = afterBack;
        }
    }
}
