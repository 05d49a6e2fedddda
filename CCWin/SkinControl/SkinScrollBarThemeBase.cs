using System.Drawing;
using System.Drawing.Drawing2D;

namespace CCWin.SkinControl
{
    /// <summary>Geometry and colours of a WLScrollBar; a new instance holds the defaults.</summary>
    public class SkinScrollBarThemeBase
    {
        public SkinScrollBarThemeBase()
        {
            ShowSideButtons = true;
            DrawBackground = true;
            DrawLinesInMiddleButton = true;
            SideButtonLength = 16;
            MiddleButtonOutterSpace1 = 1;
            MiddleButtonOutterSpace2 = 1;
            ExtraMiddleLineLength = 1;
            MiddleBtnLineOutterSpace1 = 4;
            MiddleBtnLineOutterSpace2 = 4;
            BackColor = Color.FromArgb(240, 240, 240);
            BorderColor = Color.FromArgb(178, 183, 189);
            ExtraMiddleLineColor = Color.FromArgb(200, 200, 200);
            MiddleButtonLine1Color = Color.White;
            MiddleButtonLine2Color = Color.FromArgb(150, 150, 150);
            SideButtonTheme = new SkinButtonThemeBase();
            MdlButtonTheme = new SkinButtonThemeBase();
            SideButtonForePathGetter = UpArrow;
            SideButtonForePathSize = new Size(7, 4);
            HowSideButtonForePathDraw = ForePathRenderMode.Fill;
            SideButtonBorderType = ButtonBorderType.Rectangle;
        }

        public bool ShowSideButtons { get; set; }
        public bool DrawBackground { get; set; }
        public bool DrawExtraMiddleLine { get; set; }
        public bool DrawBorder { get; set; }
        public bool DrawLinesInMiddleButton { get; set; }
        public int SideButtonLength { get; set; }
        public int InnerPaddingWidth { get; set; }
        public int MiddleButtonOutterSpace1 { get; set; }
        public int MiddleButtonOutterSpace2 { get; set; }
        public int ExtraMiddleLineLength { get; set; }
        public int BackgroundRadius { get; set; }
        public int MiddleBtnLineOutterSpace1 { get; set; }
        public int MiddleBtnLineOutterSpace2 { get; set; }
        public Color BackColor { get; set; }
        public Color BorderColor { get; set; }
        public Color ExtraMiddleLineColor { get; set; }
        public Color MiddleButtonLine1Color { get; set; }
        public Color MiddleButtonLine2Color { get; set; }
        public SkinButtonThemeBase SideButtonTheme { get; set; }
        public SkinButtonThemeBase MdlButtonTheme { get; set; }
        public ButtonForePathGetter SideButtonForePathGetter { get; set; }
        public Size SideButtonForePathSize { get; set; }
        public ForePathRenderMode HowSideButtonForePathDraw { get; set; }
        public ButtonBorderType SideButtonBorderType { get; set; }

        private static GraphicsPath UpArrow(Rectangle rect)
        {
            GraphicsPath path = new GraphicsPath();
            path.AddPolygon(new Point[] { new Point(rect.Left, rect.Bottom), new Point(rect.Right, rect.Bottom), new Point(rect.Left + rect.Width / 2, rect.Top) });
            return path;
        }
    }
}
