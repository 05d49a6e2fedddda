using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace GradientControls
{
    /// <summary>
    /// A key button: carries its virtual-key code and a pressed (latched or lit) state, and paints
    /// its normal, hover and pressed gradients.
    /// </summary>
    public class GradientButton : Button
    {
        private bool pressed;
        private bool hover;

        /// <summary>The key's virtual-key code.</summary>
        public short Level { get; set; }
        /// <summary>
        /// Key reads Level, and IsPressed and Checked read and write Pressed, so all of them share
        /// one state.
        /// </summary>
        public short Key { get { return Level; } }

        /// <summary>Whether the key shows pressed.</summary>
        public bool Pressed
        {
            get { return pressed; }
            set
            {
                // Returning on an unchanged value avoids a repaint on every redundant set.
                if (pressed == value)
                    return;
                pressed = value;
                Invalidate();
            }
        }
        public bool IsPressed { get { return Pressed; } }
        public bool Checked { get { return Pressed; } set { Pressed = value; } }

        public bool SecondaryFlag { get; set; }
        public bool HideFocusRectangle { get; set; }
        public Color BorderColor { get; set; }
        public Color NormalGradientStart { get; set; }
        public Color NormalGradientEnd { get; set; }
        public Color PressedGradientStart { get; set; }
        public Color PressedGradientEnd { get; set; }
        public Color HoverBorderColor { get; set; }
        public Color HoverGradientStart { get; set; }
        public Color HoverGradientEnd { get; set; }

        protected override void OnMouseEnter(System.EventArgs e)
        {
            // The flag is set before Invalidate so the queued repaint uses the hover colors.
            hover = true;
            Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(System.EventArgs e)
        {
            hover = false;
            Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle bounds = ClientRectangle;
            // LinearGradientBrush throws on a zero-width or zero-height rectangle, so a collapsed
            // button paints nothing.
            if (bounds.Width <= 0 || bounds.Height <= 0)
                return;
            // For the fill, pressed takes priority over hover. The border follows hover alone, so
            // a hovered pressed key gets the hover border.
            Color start = Pressed ? PressedGradientStart : hover ? HoverGradientStart : NormalGradientStart;
            Color end = Pressed ? PressedGradientEnd : hover ? HoverGradientEnd : NormalGradientEnd;
            using (var brush = new LinearGradientBrush(bounds, start, end, LinearGradientMode.Vertical))
                e.Graphics.FillRectangle(brush, bounds);
            // Width and height are reduced by one because the pen draws on the right and bottom
            // edge coordinates, which would otherwise fall outside the client area.
            using (var pen = new Pen(hover ? HoverBorderColor : BorderColor))
                e.Graphics.DrawRectangle(pen, 0, 0, bounds.Width - 1, bounds.Height - 1);
            TextRenderer.DrawText(e.Graphics, Text, Font, bounds, ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            // The focus rectangle is inset 3 pixels so it sits inside the border.
            if (Focused && !HideFocusRectangle)
                ControlPaint.DrawFocusRectangle(e.Graphics, Rectangle.Inflate(bounds, -3, -3));
        }
    }
}
