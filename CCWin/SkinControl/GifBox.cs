/*
 * Shows one image in a WinForms control and animates it when ImageAnimator reports it can animate.
 * The image is either shrunk to fit while keeping its aspect ratio or drawn at its own size and
 * centered. The Image setter stops the old animation, clears the cached drawing rectangle and,
 * outside design mode, starts the new one; handle creation and destruction start and stop it the
 * same way. On each new frame, OnFrameChanged invalidates the image area, and OnPaint advances the
 * frame before drawing the image and a border in BorderColor.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel.Design;

namespace CCWin.SkinControl
{
    public class GifBox : Control
    {
        public GifBox()
        {
            // All painting happens in OnPaint with double buffering, and a resize triggers a full
            // repaint.
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw
                   | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint
                    | ControlStyles.CacheText | ControlStyles.OptimizedDoubleBuffer, true);
            // Opaque is off so the background is still painted under and around the image.
            SetStyle(ControlStyles.Opaque, false);
            Cursor = Cursors.Arrow;
        }
        private Image m_image;
        public Image Image
        {
            get { return m_image; }
            set
            {
                // This must run before the fields change, because it stops animation on the
                // current m_image using the current m_canAnimate flag.
                UnWireAnimationHandler();
                m_image = value;
                // An empty rectangle marks the cache as stale, so RecImage recomputes it for the
                // new image.
                _RecImage = Rectangle.Empty;
                if (value != null)
                {
                    m_canAnimate = ImageAnimator.CanAnimate(m_image);
                }
                else
                {
                    m_canAnimate = false;
                }
                // The whole control is invalidated, so the old image's area is repainted too.
                Invalidate();
                if (DesignMode)
                {
                    return;
                }
                WireAnimationHandler();
            }
        }

        private Rectangle _RecImage;
        private Rectangle RecImage
        {
            get
            {
                int WidthForHeight;
                int HeightForWidth;

                // If the image exceeds the control in either dimension, it is scaled down and
                // drawn at the top-left corner.
                if (_RecImage == Rectangle.Empty && m_image != null)
                {
                    if (m_image.Width > this.Width || m_image.Height > this.Height)
                    {
                        // The cross-multiplication compares aspect ratios without dividing. For
                        // example, a 200x100 image in a 100x100 control gives 20000 <= 10000,
                        // which is false, so the height becomes 100*100/200 = 50 and the rectangle
                        // is 100x50.
                        if (m_image.Width * this.Height <= m_image.Height * this.Width)
                        {
                            WidthForHeight = (this.Height * m_image.Width) / m_image.Height;
                            _RecImage = new Rectangle(0, 0, WidthForHeight, this.Height);
                        }
                        else
                        {
                            HeightForWidth = (this.Width * m_image.Height) / m_image.Width;
                            _RecImage = new Rectangle(0, 0, this.Width, HeightForWidth);
                        }
                    }
                    else
                    {
                        // An image that fits is centered at its own size; for example, a 40x20
                        // image in a 100x100 control gets X=30 and Y=40.
                        _RecImage.X = (this.Width - m_image.Width) / 2;
                        _RecImage.Y = (this.Height - m_image.Height) / 2;
                        _RecImage.Width = m_image.Width;
                        _RecImage.Height = m_image.Height;
                    }
                }
                return _RecImage;
            }
        }
        private bool m_canAnimate;
        private bool CanAnimate
        {
            get { return m_canAnimate; }
        }
        private EventHandler m_onFrameChangedHandler
            ;
        private EventHandler OnFrameChangedHandler
        {
            get
            {
                // The delegate is created once, so Animate and StopAnimate receive the same
                // handler.
                if (m_onFrameChangedHandler == null)
                {
                    m_onFrameChangedHandler = new System.EventHandler(OnFrameChanged);

                }
                return m_onFrameChangedHandler;
            }
        }
        protected override void OnSizeChanged(EventArgs e)
        {
            // The control size feeds RecImage, so the cached rectangle must be recomputed after a
            // resize.
            _RecImage = Rectangle.Empty;
            base.OnSizeChanged(e);
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            if (m_image != null)
            {
                // Moves the image to the frame ImageAnimator has reached before it is drawn.
                UpdateFrames();
                e.Graphics.DrawImage(m_image, RecImage, 0, 0, m_image.Width, m_image.Height, GraphicsUnit.Pixel);
            }
            //绘制边框
            ControlPaint.DrawBorder(e.Graphics, this.ClientRectangle, borderColor, ButtonBorderStyle.Solid);

        }
        private Color borderColor = Color.Transparent;
        /// <summary>
        /// 获取或设置控件边框颜色
        /// </summary>
        public Color BorderColor
        {
            get { return borderColor; }
            set { borderColor = value; Invalidate(); }
        }
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Dispose only drops the references here; it does not dispose the Image.
            if (disposing)
            {
                m_onFrameChangedHandler = null;
                m_canAnimate = false;
                if (m_image != null)
                {
                    m_image = null;
                }
            }
        }
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // A recreated handle animates again what its destroy stopped.
            UnWireAnimationHandler();
            if (!DesignMode)
            {
                WireAnimationHandler();
            }
        }
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            // Stops frame callbacks once the window handle is gone.
            UnWireAnimationHandler();
        }
        #region GIF 动画处理
        #region Animation Functions

        private void WireAnimationHandler()
        {

            if (CanAnimate)
            {
                ImageAnimator.Animate(m_image, OnFrameChangedHandler);
            }



        }
        private void UnWireAnimationHandler()
        {
            if (CanAnimate)
            {
                ImageAnimator.StopAnimate(m_image, OnFrameChangedHandler);
            }
        }
        private void UpdateFrames()
        {
            if (CanAnimate)
            {
                ImageAnimator.UpdateFrames(m_image);
            }
        }
        private void LayoutImage()
        {
            this.SuspendLayout();
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Runs when ImageAnimator reports a new frame, and repaints only the image area.
        /// </summary>
        private void OnFrameChanged(object sender, EventArgs e)
        {
            Invalidate(RecImage);
        }

        #endregion
    }
}
