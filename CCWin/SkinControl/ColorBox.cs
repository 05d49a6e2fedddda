/*
 * A fixed 165×35 color picker that draws a palette bitmap, highlights the swatch under the mouse
 * and takes a clicked pixel's color as the selection. OnMouseMove records the cursor in MousePoint
 * and moves the DsPickPoint highlight. OnClick reads the bitmap pixel at that recorded point,
 * stores it as the selected color and raises ColorChanged. OnPaint draws the bitmap, a border, the
 * selected-color square and the highlight. Pixels matching three fixed ARGB values are never
 * treated as swatches.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
namespace CCWin.SkinControl
{
    [Designer(typeof(ColorBoxDesginer))]
    public partial class ColorBox : Control
    {
        private Color _SelectedColor;
        /// <summary>
        /// Updated only by OnMouseMove; OnClick samples the bitmap here, so a click uses the
        /// position from the latest move event.
        /// </summary>
        private Point MousePoint;


        /// <summary>
        /// The 14×14 swatch highlight; parking it at (-100,-100) draws it outside the control,
        /// which hides it.
        /// </summary>
        private Rectangle DsPickPoint;
        private Bitmap BackGroundImage = Properties.Resources.colorbox;
        /// <summary>
        /// Color under the cursor at the previous move, so a repaint happens only when the hovered
        /// color changes.
        /// </summary>
        private Color _MoveToColor;
        public ColorBox()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);//禁止擦除背景.
            SetStyle(ControlStyles.UserPaint, true);

            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);//双缓冲
            SetStyle(ControlStyles.ResizeRedraw, true);//调整窗口大小时重绘
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            _SelectedColor = Color.Red;
            DsPickPoint = new Rectangle(-100, -100, 14, 14);

            InitializeComponent();
        }

        public Color SelectedColor
        {
            get { return _SelectedColor; }
        }

        public event ColorChangedHandler ColorChanged;

        protected virtual void OnColorChanged(ColorChangedEventArgs e)
        {
            if (ColorChanged != null)
                ColorChanged(this, e);
        }

        protected override void OnClick(EventArgs e)
        {
            Color MouseColor = BackGroundImage.GetPixel(MousePoint.X, MousePoint.Y);
            // Pixels of these three colors are not swatches; a click on one keeps the current
            // selection and raises no ColorChanged.
            if (MouseColor.ToArgb() == Color.FromArgb(255, 110, 126, 149).ToArgb() ||
                MouseColor.ToArgb() == Color.FromArgb(255, 254, 254, 254).ToArgb() ||
                MouseColor.ToArgb() == Color.FromArgb(255, 133, 141, 151).ToArgb())
            {
                base.OnClick(e);
                return;
            }

            if (MouseColor != _SelectedColor)
            {
                _SelectedColor = MouseColor;
            }

            this.Invalidate();
            // Raised for every click on a swatch, even when it matches the color already selected.
            OnColorChanged(new ColorChangedEventArgs(MouseColor));
            base.OnClick(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            MousePoint = e.Location;
            try
            {
                if (this.ClientRectangle.Contains(MousePoint))
                {
                    Color MouseColor = BackGroundImage.GetPixel(MousePoint.X, MousePoint.Y);
                    if (MouseColor != _MoveToColor)
                    {
                        // Besides the three non-swatch colors, columns at X 39 or less show the
                        // selected-color preview, so no highlight is placed there.
                        if (MouseColor.ToArgb() == Color.FromArgb(255, 110, 126, 149).ToArgb() ||
                            MouseColor.ToArgb() == Color.FromArgb(255, 254, 254, 254).ToArgb() ||
                            MouseColor.ToArgb() == Color.FromArgb(255, 133, 141, 151).ToArgb() ||
                            e.X <= 39)
                        {
                            DsPickPoint.X = DsPickPoint.Y = -100;
                        }
                        else
                        {
                            // Snaps to one of two swatch rows: Y above 17 uses the lower row at
                            // 17, otherwise the upper row at 2.
                            DsPickPoint.Y = e.Y > 17 ? 17 : 2;
                            // Snaps X to a 15-pixel column grid by integer division. For example,
                            // e.X = 60 gives (60−39)/15 = 1, so X = 1·15 + 38 = 53.
                            DsPickPoint.X = ((e.X - 39) / 15) * 15 + 38;
                        }

                        this.Invalidate();
                    }

                    _MoveToColor = MouseColor;
                }
            }
            finally
            {
                base.OnMouseMove(e);
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            // Hides the highlight once the cursor leaves.
            DsPickPoint.X = DsPickPoint.Y = -100;
            this.Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            //绘制背景
            g.DrawImage(BackGroundImage, new Rectangle(0, 0, 165, 35));

            //绘制选色框
            g.DrawRectangle(Pens.SteelBlue, 0, 0, 164, 34);

            //绘制选中颜色
            SolidBrush sb = new SolidBrush(_SelectedColor);
            // The selected-color preview sits in the left area that OnMouseMove excludes from
            // highlighting.
            g.FillRectangle(sb, 9, 5, 24, 24);
            sb.Dispose();

            //绘制移动选取点
            g.DrawRectangle(Pens.DarkCyan, DsPickPoint);

            base.OnPaint(e);
        }

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            // Drops the requested width and height, so the control always stays 165×35 to match
            // the painted area, overriding the Size set in InitializeComponent.
            base.SetBoundsCore(x, y, 165, 35, specified);
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        //窗体初始化
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Name = "ConnameBox";
            this.Size = new Size(203, 50);
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components;
    }
}
