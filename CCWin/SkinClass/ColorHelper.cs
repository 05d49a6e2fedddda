using System.Drawing;

namespace CCWin.SkinClass
{
    public static class ColorHelper
    {
        /// <summary>The colour moved the given percentage of the way towards white.</summary>
        public static Color GetLighterColor(Color color, int percent)
        {
            return Color.FromArgb(color.A, color.R + (255 - color.R) * percent / 100,
                color.G + (255 - color.G) * percent / 100, color.B + (255 - color.B) * percent / 100);
        }

        /// <summary>The colour moved the given percentage of the way towards black.</summary>
        public static Color GetDarkerColor(Color color, int percent)
        {
            return Color.FromArgb(color.A, color.R * (100 - percent) / 100,
                color.G * (100 - percent) / 100, color.B * (100 - percent) / 100);
        }
    }
}
