using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CCWin.SkinClass;

namespace CCWin.SkinControl
{
    public enum SkinButtonState
    {
        Normal,
        Hover,
        Pressed,
        PressLeave,
    }

    /// <summary>Which way the fore path, drawn pointing up, is turned.</summary>
    public enum ForePathRatoteDirection
    {
        Up,
        Down,
        Left,
        Right,
    }

    public enum ForePathRenderMode
    {
        Draw,
        Fill,
    }

    /// <summary>Builds a button's fore path (an arrow pointing up) inside the given rectangle.</summary>
    public delegate GraphicsPath ButtonForePathGetter(Rectangle rect);

    /// <summary>
    /// A windowless button painted from a SkinButtonThemeBase colour table per state, with an
    /// optional fore path centred in it.
    /// </summary>
    public class WLButton : WLButtonBase
    {
        private SkinButtonThemeBase theme = new SkinButtonThemeBase();

        public WLButton(Control owner) : base(owner)
        {
        }

        public bool PressedLeaveDrawAsPressed { get; set; }

        public bool IsDrawBorder { get; set; }

        public ForePathRatoteDirection RotateDirection { get; set; }

        public ButtonForePathGetter ForePathGetter { get; set; }

        public Size ForePathSize { get; set; }

        public ForePathRenderMode HowForePathRender { get; set; }

        public ButtonBorderType BorderType { get; set; }

        public void SetNewTheme(SkinButtonThemeBase theme)
        {
            this.theme = theme;
            Invalidate();
        }

        protected override void OnPaintBackground(Graphics g, Rectangle clipRect)
        {
            ButtonColorTable table = theme.ColorTable;
            Color back = table.BackColorNormal, border = table.BorderColorNormal;
            if (!Enabled)
            {
                back = table.BackColorDisabled;
                border = table.BorderColorDisabled;
            }
            else if (State == SkinButtonState.Pressed || (State == SkinButtonState.PressLeave && PressedLeaveDrawAsPressed))
            {
                back = table.BackColorPressed;
                border = table.BorderColorPressed;
            }
            else if (State == SkinButtonState.Hover)
            {
                back = table.BackColorHover;
                border = table.BorderColorHover;
            }
            BasicBlockPainter.RenderFlatBackground(g, Bounds, back, BorderType, theme.RoundedRadius, theme.RoundedStyle);
            if (IsDrawBorder)
            {
                BasicBlockPainter.RenderBorder(g, Bounds, border, BorderType, theme.RoundedRadius, theme.RoundedStyle);
            }
        }

        protected override void OnPaintContent(Graphics g, Rectangle clipRect)
        {
            if (ForePathGetter == null || ForePathSize.IsEmpty) return;
            Rectangle bounds = Bounds;
            Rectangle rect = new Rectangle(bounds.X + (bounds.Width - ForePathSize.Width) / 2,
                bounds.Y + (bounds.Height - ForePathSize.Height) / 2, ForePathSize.Width, ForePathSize.Height);
            float angle = RotateDirection == ForePathRatoteDirection.Right ? 90f
                : RotateDirection == ForePathRatoteDirection.Down ? 180f
                : RotateDirection == ForePathRatoteDirection.Left ? 270f : 0f;
            Color fore = Enabled ? theme.ColorTable.ForeColorNormal : theme.ColorTable.ForeColorDisabled;
            using (GraphicsPath path = ForePathGetter(rect))
            using (Matrix matrix = new Matrix())
            using (new SmoothingModeGraphics(g))
            {
                matrix.RotateAt(angle, new PointF(rect.X + rect.Width / 2f, rect.Y + rect.Height / 2f));
                path.Transform(matrix);
                if (HowForePathRender == ForePathRenderMode.Fill)
                {
                    using (Brush brush = new SolidBrush(fore)) g.FillPath(brush, path);
                }
                else
                {
                    using (Pen pen = new Pen(fore)) g.DrawPath(pen, path);
                }
            }
        }
    }
}
