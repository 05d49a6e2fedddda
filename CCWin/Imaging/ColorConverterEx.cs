/*
 * Converts colors between RGB and HSL and reduces RGB colors to one gray level, all through static
 * methods. Most conversions come in pairs: one overload returns a new RGB or HSL object, and
 * another fills an object the caller passes in. The returning form creates the object and calls
 * the filling form, sometimes through internal object-typed forwarders that cast the arguments
 * back to RGB or HSL. Hue is kept as whole degrees, saturation and luminance as fractions from 0
 * to 1, and channels as bytes, so each conversion truncates rather than rounds. ColorToHSL and
 * HSLToColor use the same arithmetic on System.Drawing.Color. Grayscale conversion picks one of
 * three integer weight tables by style and writes the resulting level to all three channels.
 */
using System;
using System.Drawing;

namespace CCWin.Imaging
{
    /// <summary>
    /// Provides some static method to convert color between RGB and HSL.
    /// </summary>
    /// 
    public sealed class ColorConverterEx
    {
        /// <summary>
        /// Weight tables for CalculateGray. The first three entries multiply red, green and blue,
        /// and the fourth is the divisor. In each table the first three add up to the fourth
        /// (2125+7154+721=10000), so white (255,255,255) stays 255.
        /// </summary>
        private static readonly int[] Bt907Weights = { 2125, 7154, 721, 10000 };
        private static readonly int[] RmyWeights = { 5000, 4190, 810, 10000 };
        /// <summary>
        /// This table divides by 1000 rather than 10000, since 299+587+114=1000.
        /// </summary>
        private static readonly int[] YWeights = { 299, 587, 114, 1000 };

        /// <summary>
        /// Private constructor for prevent a instance of this class.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private ColorConverterEx()
        {
        }

        /// <summary>
        /// 将RGB对象转换成HSL对象
        /// </summary>
        /// <param name="rgb">RGB对象</param>
        /// <returns>HSL对象</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static HSL RgbToHsl(RGB rgb)
        {
            // Creates the result and lets the two-argument overload fill it in place.
            HSL hsl = new HSL();
            ColorConverterEx.RgbToHsl(rgb, hsl);
            return hsl;
        }

        /// <summary>
        /// 将RGB对象转换成HSL对象
        /// </summary>
        /// <param name="rgb">RGB对象</param>
        /// <param name="hsl">HSL对象</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void RgbToHsl(RGB rgb, HSL hsl)
        {
            // Channels are scaled from 0..255 down to 0..1, so lightness and saturation come out
            // as fractions.
            double red = (double)ColorConverterEx.GetRed(rgb) / 255.0;
            double green = (double)ColorConverterEx.GetGreen(rgb) / 255.0;
            double blue = (double)ColorConverterEx.GetBlue(rgb) / 255.0;
            // Nested two-value Minimum and Maximum calls give the smallest and largest of the
            // three channels.
            double min = ColorConverterEx.Minimum(ColorConverterEx.Minimum(red, green), blue);
            double max = ColorConverterEx.Maximum(ColorConverterEx.Maximum(red, green), blue);
            double delta = max - min;
            // Luminance is stored before the gray check and read back from hsl at the saturation
            // step, so this call must stay ahead of it. A gray input keeps its lightness.
            ColorConverterEx.SetLuminance(hsl, (max + min) / 2.0);
            // When max equals min the color is a pure gray. Hue is set to 0 and saturation to 0,
            // and the method returns early. This also keeps the later divisions by delta from
            // dividing by zero.
            if (delta == 0.0)
            {
                ColorConverterEx.SetHue(hsl, 0);
                ColorConverterEx.SetSaturation(hsl, 0.0);
                return;
            }
            // Saturation divides the range by max+min for dark colors and by 2-max-min for light
            // ones. Example: (255,0,0) gives max 1, min 0 and luminance 0.5, which takes the
            // second branch: 1/(2-1-0)=1.
            ColorConverterEx.SetSaturation(hsl, ColorConverterEx.GetLuminance(hsl) < 0.5 ? delta / (max + min) : delta / (2.0 - max - min));
            // Each delta value equals (max-channel)/(6*delta)+0.5. The 0.5 cancels in the
            // differences below, so when red is largest the hue is (G-B)/(6*delta).
            double deltaRed = ((max - red) / 6.0 + delta / 2.0) / delta;
            double deltaGreen = ((max - green) / 6.0 + delta / 2.0) / delta;
            double deltaBlue = ((max - blue) / 6.0 + delta / 2.0) / delta;
            double hue;
            // The largest channel picks the base: 0 for red, 1/3 for green, 2/3 for blue. Ties go
            // to red first, then green. Example: (0,255,0) gives deltaRed = deltaBlue = 2/3, so
            // hue = 1/3, which is 120 degrees.
            if (red == max)
                hue = deltaBlue - deltaGreen;
            else if (green == max)
                hue = 1.0 / 3.0 + deltaRed - deltaBlue;
            else
                hue = 2.0 / 3.0 + deltaGreen - deltaRed;
            // A red-led hue with blue above green comes out negative, so one turn is added.
            // Example: (255,0,128) gives about -0.0837, which wraps to 0.9163.
            if (hue < 0.0)
                ++hue;
            if (hue > 1.0)
                --hue;
            // Converting to whole degrees truncates, so 0.9163*360 = 329.9 is stored as 329.
            ColorConverterEx.SetHue(hsl, (int)(hue * 360.0));
        }

        /// <summary>
        /// 将Windows 系统颜色对象转换成HSL对象
        /// </summary>
        /// <param name="color">Windows 系统颜色对象</param>
        /// <returns>HSL对象</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static HSL ColorToHSL(Color color)
        {
            // Uses the same arithmetic as RgbToHsl but reads a Color's channels and keeps results
            // in locals. Alpha is ignored.
            double r = color.R / 255.0;
            double g = color.G / 255.0;
            double b = color.B / 255.0;
            double min = ColorConverterEx.Minimum(ColorConverterEx.Minimum(r, g), b);
            double max = ColorConverterEx.Maximum(ColorConverterEx.Maximum(r, g), b);
            double delta = max - min;
            double luminance = (max + min) / 2.0;
            int hue;
            double saturation;
            // A gray input gets hue 0 and saturation 0 here and skips every division by delta.
            if (delta == 0.0)
            {
                hue = 0;
                saturation = 0.0;
            }
            else
            {
                saturation = luminance < 0.5 ? delta / (max + min) : delta / (2.0 - max - min);
                double deltaRed = ((max - r) / 6.0 + delta / 2.0) / delta;
                double deltaGreen = ((max - g) / 6.0 + delta / 2.0) / delta;
                double deltaBlue = ((max - b) / 6.0 + delta / 2.0) / delta;
                double hueFraction;
                if (r == max)
                    hueFraction = deltaBlue - deltaGreen;
                else if (g == max)
                    hueFraction = 1.0 / 3.0 + deltaRed - deltaBlue;
                else
                    hueFraction = 2.0 / 3.0 + deltaGreen - deltaRed;
                if (hueFraction < 0.0)
                    ++hueFraction;
                if (hueFraction > 1.0)
                    --hueFraction;
                hue = (int)(hueFraction * 360.0);
            }
            // The result is built through the HSL constructor taking hue, saturation and luminance
            // in that order.
            return new HSL(hue, saturation, luminance);
        }

        /// <summary>
        /// 将HSL对象转换成Windows 系统颜色对象
        /// </summary>
        /// <param name="hsl">HSL对象</param>
        /// <returns>Windows 系统颜色对象</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Color HSLToColor(HSL hsl)
        {
            byte blue;
            byte green;
            byte red;
            // Zero saturation means gray. Every channel is luminance times 255, truncated, so
            // luminance 0.5 gives 127 rather than 128.
            if (ColorConverterEx.GetSaturation(hsl) == 0.0)
            {
                red = (byte)(ColorConverterEx.GetLuminance(hsl) * (double)byte.MaxValue);
                green = (byte)(ColorConverterEx.GetLuminance(hsl) * (double)byte.MaxValue);
                blue = (byte)(ColorConverterEx.GetLuminance(hsl) * (double)byte.MaxValue);
            }
            else
            {
                // Hue is turned from whole degrees into a fraction of the wheel, the form
                // HueToChannel expects.
                double hue = (double)ColorConverterEx.GetHue(hsl) / 360.0;
                // When lightness is below 0.5, upper is L*(1+S); otherwise it is L+S-L*S. It is the
                // upper bound that channels reach at their peak.
                double upper = ColorConverterEx.GetLuminance(hsl) < 0.5 ? ColorConverterEx.GetLuminance(hsl) * (1.0 + ColorConverterEx.GetSaturation(hsl)) : ColorConverterEx.GetLuminance(hsl) + ColorConverterEx.GetSaturation(hsl) - ColorConverterEx.GetLuminance(hsl) * ColorConverterEx.GetSaturation(hsl);
                // q is the lower level a channel falls to. It mirrors upper around luminance, so
                // (upper+q)/2 equals luminance.
                double q = 2.0 * ColorConverterEx.GetLuminance(hsl) - upper;
                // Red, green and blue sample the same curve one third of a turn apart. Example:
                // hue 0, saturation 1, luminance 0.5 gives upper 1 and q 0. Red samples 1/3 and
                // gets 1. Green samples 0 and gets 0. Blue samples -1/3, which wraps to 2/3 and
                // gets 0. The result is (255,0,0).
                red = (byte)((double)byte.MaxValue * ColorConverterEx.ChannelFromHue(q, upper, hue + 1.0 / 3.0));
                green = (byte)((double)byte.MaxValue * ColorConverterEx.ChannelFromHue(q, upper, hue));
                blue = (byte)((double)byte.MaxValue * ColorConverterEx.ChannelFromHue(q, upper, hue - 1.0 / 3.0));
            }
            // MakeColor calls the three-argument Color.FromArgb, so the result is fully opaque.
            return ColorConverterEx.MakeColor((int)red, (int)green, (int)blue);
        }

        /// <summary>
        /// 将HSL对象转换成RGB对象
        /// </summary>
        /// <param name="hsl">HSL对象</param>
        /// <returns>RGB对象</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static RGB HslToRgb(HSL hsl)
        {
            // Reaches the two-argument overload through HslToRgbBoxed, which casts both arguments
            // back.
            RGB rgb = new RGB();
            ColorConverterEx.HslToRgbBoxed(hsl, rgb);
            return rgb;
        }

        /// <summary>
        /// 将HSL对象转换成RGB对象
        /// </summary>
        /// <param name="hsl">HSL对象</param>
        /// <param name="rgb">RGB对象</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void HslToRgb(HSL hsl, RGB rgb)
        {
            // Uses the same math as HSLToColor but writes into the caller's RGB, which is changed
            // in place.
            if (ColorConverterEx.GetSaturation(hsl) == 0.0)
            {
                // The chained assignment gives all three channels the same truncated gray.
                rgb.R = rgb.G = rgb.B = (byte)(ColorConverterEx.GetLuminance(hsl) * (double)byte.MaxValue);
            }
            else
            {
                double hue = (double)ColorConverterEx.GetHue(hsl) / 360.0;
                double upper = ColorConverterEx.GetLuminance(hsl) < 0.5 ? ColorConverterEx.GetLuminance(hsl) * (1.0 + ColorConverterEx.GetSaturation(hsl)) : ColorConverterEx.GetLuminance(hsl) + ColorConverterEx.GetSaturation(hsl) - ColorConverterEx.GetLuminance(hsl) * ColorConverterEx.GetSaturation(hsl);
                double q = 2.0 * ColorConverterEx.GetLuminance(hsl) - upper;
                ColorConverterEx.SetRed(rgb, (byte)((double)byte.MaxValue * ColorConverterEx.ChannelFromHue(q, upper, hue + 1.0 / 3.0)));
                ColorConverterEx.SetGreen(rgb, (byte)((double)byte.MaxValue * ColorConverterEx.ChannelFromHue(q, upper, hue)));
                ColorConverterEx.SetBlue(rgb, (byte)((double)byte.MaxValue * ColorConverterEx.ChannelFromHue(q, upper, hue - 1.0 / 3.0)));
            }
        }

        /// <summary>
        /// 获取RGB对象的灰色等效值
        /// </summary>
        /// <param name="source">RGB对象</param>
        /// <returns>RGB对象</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static RGB RgbToGray(RGB source)
        {
            // Goes through RgbToGrayBoxed and then the two-argument overload, so the style used is
            // BT907.
            RGB rgb = new RGB();
            ColorConverterEx.RgbToGrayBoxed(source, rgb);
            return rgb;
        }

        /// <summary>
        /// 获取RGB对象的灰色等效值
        /// </summary>
        /// <param name="source">RGB对象</param>
        /// <param name="style">灰色等效方式</param>
        /// <returns>RGB对象</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static RGB RgbToGray(RGB source, GrayscaleStyle style)
        {
            // Fills a new RGB using the chosen style.
            RGB rgb = new RGB();
            ColorConverterEx.RgbToGrayStyled(source, rgb, style);
            return rgb;
        }

        /// <summary>
        /// 获取RGB对象的灰色等效值
        /// </summary>
        /// <param name="source">RGB对象</param>
        /// <param name="dest">RGB对象</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void RgbToGray(RGB source, RGB dest)
        {
            // BT907 is the style used by the overloads that take no style.
            ColorConverterEx.RgbToGrayStyled(source, dest, GrayscaleStyle.BT907);
        }

        /// <summary>
        /// 获取RGB对象的灰色等效值
        /// </summary>
        /// <param name="source">RGB对象</param>
        /// <param name="dest">RGB对象</param>
        /// <param name="style">灰色等效方式</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void RgbToGray(RGB source, RGB dest, GrayscaleStyle style)
        {
            // 127 remains only when style matches none of the three cases, and dest then becomes
            // mid gray.
            byte gray = 127;
            switch (style)
            {
                case GrayscaleStyle.BT907:
                    gray = ColorConverterEx.ComputeWeightedGray(source, ColorConverterEx.Bt907Weights);
                    break;
                case GrayscaleStyle.RMY:
                    gray = ColorConverterEx.ComputeWeightedGray(source, ColorConverterEx.RmyWeights);
                    break;
                case GrayscaleStyle.Y:
                    gray = ColorConverterEx.ComputeWeightedGray(source, ColorConverterEx.YWeights);
                    break;
            }
            // The gray level is fully computed before any write, so source and dest may be the
            // same object.
            ColorConverterEx.SetBlue(dest, gray);
            ColorConverterEx.SetGreen(dest, gray);
            ColorConverterEx.SetRed(dest, gray);
        }

        /// <summary>
        /// Wraps hue into one turn and maps it to a level between lower and upper. Only one turn is
        /// added or removed. That covers the callers' inputs from -1/3 to 4/3 when Hue runs from 0
        /// to 360 degrees.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static double HueToChannel(double lower, double upper, double hue)
        {
            if (hue < 0.0)
                ++hue;
            if (hue > 1.0)
                --hue;
            // This is a piecewise channel curve. It ramps from lower to upper over the first sixth, holds
            // at upper until one half, ramps back down to lower by two thirds, and then stays at lower.
            if (6.0 * hue < 1.0)
                return lower + (upper - lower) * 6.0 * hue;
            if (2.0 * hue < 1.0)
                return upper;
            // The falling ramp mirrors the rising one: at 1/2 it gives upper, and at 2/3 it
            // reaches lower. Example: lower 0, upper 1 and hue 0.6 give (2/3-0.6)*6 = 0.4.
            if (3.0 * hue < 2.0)
                return lower + (upper - lower) * (2.0 / 3.0 - hue) * 6.0;
            return lower;
        }

        /// <summary>
        /// Takes a weighted sum of the channels in integer arithmetic, divides by weights[3] and
        /// truncates. Example with Bt907Weights on (255,0,0): 255*2125=541875, and divided by 10000
        /// that gives 54. The largest possible sum, 255*10000, stays well inside int range.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static byte CalculateGray(object rgb, object weights)
        {
            return (byte)(((int)ColorConverterEx.GetRed(rgb) * ((int[])weights)[0] + (int)ColorConverterEx.GetGreen(rgb) * ((int[])weights)[1] + (int)ColorConverterEx.GetBlue(rgb) * ((int[])weights)[2]) / ((int[])weights)[3]);
        }

        /// <summary>
        /// Object-typed forwarder. An argument of another type fails the cast with
        /// InvalidCastException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void RgbToHslBoxed(object rgb, object hsl)
        {
            ColorConverterEx.RgbToHsl((RGB)rgb, (HSL)hsl);
        }

        /// <summary>
        /// GetRed, GetGreen and GetBlue take object and cast it back to RGB. Every channel read in
        /// the conversions goes through them.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static byte GetRed(object rgb)
        {
            return ((RGB)rgb).R;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static byte GetGreen(object rgb)
        {
            return ((RGB)rgb).G;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double Minimum(double a, double b)
        {
            return Math.Min(a, b);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double Maximum(double a, double b)
        {
            return Math.Max(a, b);
        }

        /// <summary>
        /// The HSL setters and getters work on the HSL object itself, which lets RgbToHsl read back
        /// the luminance it has just stored.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetLuminance(object hsl, double value)
        {
            ((HSL)hsl).Luminance = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetHue(object hsl, int value)
        {
            ((HSL)hsl).Hue = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetSaturation(object hsl, double value)
        {
            ((HSL)hsl).Saturation = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double GetLuminance(object hsl)
        {
            return ((HSL)hsl).Luminance;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double GetSaturation(object hsl)
        {
            return ((HSL)hsl).Saturation;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetHue(object hsl)
        {
            return ((HSL)hsl).Hue;
        }

        /// <summary>
        /// Passes its arguments to HueToChannel unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double ChannelFromHue(double lower, double upper, double hue)
        {
            return ColorConverterEx.HueToChannel(lower, upper, hue);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Color MakeColor(int red, int green, int blue)
        {
            return Color.FromArgb(red, green, blue);
        }

        /// <summary>
        /// Casts both arguments back and calls the two-argument HslToRgb. HslToRgb(HSL) depends on
        /// this path.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void HslToRgbBoxed(object hsl, object rgb)
        {
            ColorConverterEx.HslToRgb((HSL)hsl, (RGB)rgb);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetBlue(object rgb, byte value)
        {
            ((RGB)rgb).B = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetGreen(object rgb, byte value)
        {
            ((RGB)rgb).G = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetRed(object rgb, byte value)
        {
            ((RGB)rgb).R = value;
        }

        /// <summary>
        /// Ends in the two-argument RgbToGray, which applies BT907.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void RgbToGrayBoxed(object source, object dest)
        {
            ColorConverterEx.RgbToGray((RGB)source, (RGB)dest);
        }

        /// <summary>
        /// Casts both objects back to RGB and passes the style through.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void RgbToGrayStyled(object source, object dest, GrayscaleStyle style)
        {
            ColorConverterEx.RgbToGray((RGB)source, (RGB)dest, style);
        }

        /// <summary>
        /// Forwards to CalculateGray. weights must be an int[] with at least four entries and a
        /// nonzero fourth entry.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static byte ComputeWeightedGray(object rgb, object weights)
        {
            return ColorConverterEx.CalculateGray(rgb, weights);
        }

        /// <summary>
        /// Blue accessor, matching GetRed and GetGreen.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static byte GetBlue(object rgb)
        {
            return ((RGB)rgb).B;
        }
    }
}
