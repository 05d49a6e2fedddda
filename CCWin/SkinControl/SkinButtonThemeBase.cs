/*
 * Holds the default look for a skinned button: inner padding, corner rounding, a color table for
 * the disabled, pressed, hover and normal states, and the text font. The constructor sets every
 * property, and Dispose releases the font.
 */
using CCWin.SkinClass;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    public class SkinButtonThemeBase : IDisposable
    {
        public Padding InnerPadding { get; set; }

        public RoundStyle RoundedStyle { get; set; }

        public int RoundedRadius { get; set; }

        public ButtonColorTable ColorTable { get; set; }

        public Font TextFont { get; set; }

        public SkinButtonThemeBase()
        {
            RoundedStyle = RoundStyle.All;
            // Padding takes left, top, right, bottom, giving 16 pixels on each side and 6 above
            // and below.
            InnerPadding = new Padding(16, 6, 16, 6);
            ColorTable = GetColorTable();
            RoundedRadius = 4;
            TextFont = new Font("微软雅黑", 9F);
        }

        /// <summary>
        /// All enabled states derive from one pale base color: pressed is darker, hover is lighter,
        /// and normal is the base itself. All four states share the same gray border.
        /// </summary>
        private ButtonColorTable GetColorTable()
        {
            ButtonColorTable tbl = new ButtonColorTable();

            Color bordercol = Color.FromArgb(231, 236, 242);

            tbl.ForeColorDisabled = Color.Gray;

            tbl.BackColorDisabled = ColorHelper.GetLighterColor(Color.Gray, 90);

            Color temp = Color.FromArgb(178, 183, 189);

            tbl.BorderColorDisabled = temp;

            tbl.ForeColorPressed = Color.Black;

            tbl.BackColorPressed = ColorHelper.GetDarkerColor(bordercol, 10);

            tbl.BorderColorPressed = temp;

            tbl.ForeColorHover = Color.Black;

            tbl.BackColorHover = ColorHelper.GetLighterColor(bordercol, 40);

            tbl.BorderColorHover = temp;

            tbl.ForeColorNormal = Color.Black;

            tbl.BackColorNormal = bordercol;

            tbl.BorderColorNormal = temp;

            return tbl;
        }

        public void Dispose()
        {
            // System fonts are skipped. Any other font in TextFont is disposed, including one
            // assigned by a caller.
            if (TextFont != null && !TextFont.IsSystemFont)
            {
                TextFont.Dispose();
            }
        }
    }
}
