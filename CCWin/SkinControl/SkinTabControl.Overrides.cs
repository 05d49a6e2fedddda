/*
 * Partial SkinTabControl that handles painting, native-handle lifecycle and disposal. OnPaint can
 * first resize top or bottom tabs to equal widths, then paints through PaintSmoothed, which fills
 * the background with FillTabArea before PaintSkinTab draws the tabs. A DisposableHolder is kept
 * in scrollController and created lazily once a native handle exists. That creation is retried on
 * control creation, on size changes and when pages are added, and the holder is disposed and
 * cleared when the handle is destroyed. Dispose releases the animator and the page images only
 * when disposing is true.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CCWin.Win32;


namespace CCWin.SkinControl
{
    public partial class SkinTabControl : TabControl
    {
        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.Paint"/> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Windows.Forms.PaintEventArgs"/> that contains the event data.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            Int32 width, height;
            Size sz;

            base.OnPaint(e);

            // The TabCount check prevents a division by zero in the width calculation below.
            if ((this.Alignment == TabAlignment.Top || this.Alignment == TabAlignment.Bottom) && ItemStretch && this.TabCount != 0)
            {
                base.Multiline = false;
                base.SizeMode = TabSizeMode.Fixed;
                // Integer division drops any remainder. For example, a Width of 303 with 3 tabs
                // gives (303-3)/3 = 100 pixels per tab.
                width = (this.Width - 3) / this.TabCount;
                height = this.ItemSize.Height;
                sz = new Size(width, height);
                // ItemSize is assigned only when it differs, so a paint pass does not reset the
                // tab size when nothing has changed.
                if (this.ItemSize != sz)
                {
                    base.ItemSize = sz;
                }
            }
            else if (this.Alignment == TabAlignment.Left || this.Alignment == TabAlignment.Right)
            {
                if (ItemStretch)
                {
                    // Left or right alignment turns ItemStretch off, so stretching only ever
                    // applies to horizontal tab strips.
                    ItemStretch = false;
                }
            }

            PaintSmoothed(e);

            if (!this.DesignMode)
            {
                // At run time a full garbage collection runs after every paint; the designer skips
                // it.
                GC.Collect();
            }
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.HandleCreated"/> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"/> that contains the event data.</param>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // The holder needs a live native handle, and the null check keeps it to one instance.
            if (GetNativeHandle() != IntPtr.Zero)
            {
                if (scrollController == null)
                {
                    scrollController = new DisposableHolder(this);
                }
            }
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.CreateControl"/> event.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            if (GetNativeHandle() != IntPtr.Zero && scrollController == null)
            {
                scrollController = new DisposableHolder(this);
            }
            // These subscriptions let later resizes and added pages create the holder if the
            // handle was not ready yet.
            base.SizeChanged += new EventHandler(this.HandleTabLayout);
            base.ControlAdded += new ControlEventHandler(this.HandleControlAdded);
        }

        private void HandleControlAdded(object sender, ControlEventArgs e)
        {
            if (GetNativeHandle() != IntPtr.Zero)
            {
                if (scrollController == null)
                {
                    scrollController = new DisposableHolder(this);
                }
            }
        }

        private void HandleTabLayout(object sender, EventArgs e)
        {
            if (GetNativeHandle() != IntPtr.Zero)
            {
                if (scrollController == null)
                {
                    scrollController = new DisposableHolder(this);
                }
            }
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.HandleDestroyed"/> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"/> that contains the event data.</param>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            if (scrollController != null)
            {
                // The field is cleared after disposal so that a recreated handle gets a fresh
                // holder through the handlers above.
                scrollController.Dispose();
                scrollController = null;
            }
        }

		private void ConfigureControlStyles()
		{
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.OptimizedDoubleBuffer, true);
			UpdateStyles();
		}
		/// <summary>
		/// Releases the unmanaged resources used by the <see cref="T:System.Windows.Forms.TabControl"></see> and optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
		protected override void Dispose(bool disposing)
        {
            // The base control is disposed first. The finalizer path (disposing false) returns
            // before any managed objects are touched.
            base.Dispose(disposing);

            if (!disposing)
            {
                return;
            }

            if (GetAnimator() != null)
            {
                GetAnimator().Dispose();
                // Clearing the animator prevents a second Dispose call from disposing it again.
                SetAnimator(null);
            }

            if (PageNorml != null)
            {
                PageNorml.Dispose();
            }

            if (PageHover != null)
            {
                PageHover.Dispose();
            }

            if (PageDown != null)
            {
                PageDown.Dispose();
            }

            if (PageCloseHover != null)
            {
                PageCloseHover.Dispose();
            }

            if (PageCloseNormal != null)
            {
                PageCloseNormal.Dispose();
            }
        }


        private IntPtr FindUpDownHandle()
        {
            // This searches the control's child windows for the common-controls up-down button
            // class and returns IntPtr.Zero when none is found.
            return NativeMethods.FindWindowEx(base.Handle, IntPtr.Zero, "msctls_updown32", null);
        }

        private void PaintSmoothed(PaintEventArgs e)
        {
            Graphics graphics = e.Graphics;
            // Both quality settings are applied before the background fill and the skin painting,
            // so both of them use these settings.
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            graphics.InterpolationMode = InterpolationMode.HighQualityBilinear;
            FillTabArea(graphics);
            PaintSkinTab(e);
        }

        private void FillTabArea(Graphics graphics)
        {
            int x = 0;
            int y = 0;
            int w = 0;
            int h = 0;
            // The tab strip lies outside DisplayRectangle. For example, with Top alignment, a
            // client height of 200 and a display height of 170, the strip is 30 high at y 0.
            switch (this.Alignment)
            {
                case TabAlignment.Top:
                    w = ClientRectangle.Width;
                    h = ClientRectangle.Height - DisplayRectangle.Height;
                    break;
                case TabAlignment.Bottom:
                    y = DisplayRectangle.Height;
                    w = ClientRectangle.Width;
                    h = ClientRectangle.Height - DisplayRectangle.Height;
                    break;
                case TabAlignment.Left:
                    w = ClientRectangle.Width - DisplayRectangle.Width;
                    h = ClientRectangle.Height;
                    break;
                case TabAlignment.Right:
                    x = DisplayRectangle.Width;
                    w = ClientRectangle.Width - DisplayRectangle.Width;
                    h = ClientRectangle.Height;
                    break;
            }
            Rectangle aRect = new Rectangle(x, y, w, h);

            Color clr;
            if (this.Enabled)
            {
                clr = backColor;
            }
            else
            {
                // A disabled control is filled with the colour from GetControlColor instead of
                // backColor.
                clr = GetControlColor();
            }

            SolidBrush aBrush = new SolidBrush(clr);
            try
            {
                // The whole client area is filled first, then the tab strip is filled again with
                // the same brush.
                graphics.FillRectangle(aBrush, ClientRectangle);
                graphics.FillRectangle(aBrush, aRect);
            }
            finally
            {
                // The finally block disposes the brush even if a fill throws.
                if (aBrush != null)
                {
                    aBrush.Dispose();
                }
            }
        }
    }
}
