using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CCWin.Imaging;
using CCWin.SkinClass;

namespace CCWin.SkinControl
{
    public enum HSLTrackBarStyle
    {
        Saturation,
        Opacity,
        Img,
    }

    public partial class SkinTrackBar
    {
        public SkinTrackBar()
        {
            this._backRectangle = new Rectangle(5, 5, 5, 5);
            this._hsl = ColorConverterEx.ColorToHSL(this._baseColor);
            this.ResetColorBlend();
        }

        /// <summary>
        /// Draws the colour thumb: a rounded block filled from the tinted colour to the white
        /// highlight across the thumb, with an inner light border and a base-colour outline.
        /// </summary>
        private void DrawColorBar(Graphics g, Rectangle rect, Color fillColor, Color innerColor, Color baseColor, float angle, Orientation orientation, TickStyle tick)
        {
            if (rect.Width <= 2 || rect.Height <= 2) return;
            using (GraphicsPath path = GraphicsPathHelper.CreatePath(rect, 4, RoundStyle.All, true))
            {
                using (LinearGradientBrush brush = new LinearGradientBrush(rect, innerColor, fillColor, angle))
                {
                    g.FillPath(brush, path);
                }
                using (Pen pen = new Pen(baseColor))
                {
                    g.DrawPath(pen, path);
                }
            }
            rect.Inflate(-1, -1);
            using (GraphicsPath inner = GraphicsPathHelper.CreatePath(rect, 4, RoundStyle.All, true))
            using (Pen pen = new Pen(InnerBorderColor))
            {
                g.DrawPath(pen, inner);
            }
        }
    }
}
