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
        /// Each weight array holds three channel multipliers followed by a divisor; CalculateGray
        /// reads them in that order.
        /// </summary>
        private static readonly int[] Bt907Weights = { 2125, 7154, 721, 10000 };
        private static readonly int[] RmyWeights = { 5000, 4190, 810, 10000 };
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
            // This allocates a fresh HSL and delegates to the overload that fills an existing
            // instance.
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
            double num8 = (double)ColorConverterEx.GetRed(rgb) / 255.0;
            double num7 = (double)ColorConverterEx.GetGreen(rgb) / 255.0;
            double num9 = (double)ColorConverterEx.GetBlue(rgb) / 255.0;
            double num10 = ColorConverterEx.Minimum(ColorConverterEx.Minimum(num8, num7), num9);
            double num11 = ColorConverterEx.Maximum(ColorConverterEx.Maximum(num8, num7), num9);
            double num12 = num11 - num10;
            ColorConverterEx.SetLuminance(hsl, (num11 + num10) / 2.0);
            // When max equals min the color is a pure gray. Hue is set to 0 and saturation to 0,
            // and the method returns early. This also keeps the later divisions by num12 from
            // dividing by zero.
            if (num12 == 0.0)
            {
                ColorConverterEx.SetHue(hsl, 0);
                ColorConverterEx.SetSaturation(hsl, 0.0);
                return;
            }
            // The saturation formula depends on which half of the lightness range the color is in.
            // Below 0.5 the spread is divided by max+min; otherwise it is divided by 2-max-min.
            // Either way the result stays within 0..1.
            ColorConverterEx.SetSaturation(hsl, ColorConverterEx.GetLuminance(hsl) < 0.5 ? num12 / (num11 + num10) : num12 / (2.0 - num11 - num10));
            // Each of these three values measures how far one channel sits below the maximum,
            // scaled by the spread and centred on 0.5. For pure red (1,0,0) they come to 0.5 for
            // red, 0.667 for green and 0.667 for blue.
            double num13 = ((num11 - num8) / 6.0 + num12 / 2.0) / num12;
            double num14 = ((num11 - num7) / 6.0 + num12 / 2.0) / num12;
            double num15 = ((num11 - num9) / 6.0 + num12 / 2.0) / num12;
            double num16;
            // The hue sector is picked by whichever channel is the maximum. Red is tested first,
            // so a tie between red and another channel is treated as red. Pure red gives 0.667 -
            // 0.667 = 0, which is a hue of 0.
            if (num8 == num11)
                num16 = num15 - num14;
            else if (num7 == num11)
                num16 = 1.0 / 3.0 + num13 - num15;
            else
                num16 = 2.0 / 3.0 + num14 - num13;
            // This wraps the hue fraction back into 0..1. For example, -0.1 becomes 0.9, which is
            // 324 degrees.
            if (num16 < 0.0)
                ++num16;
            if (num16 > 1.0)
                --num16;
            // The cast truncates rather than rounds. A fraction of 0.9999 becomes 359, not 360.
            ColorConverterEx.SetHue(hsl, (int)(num16 * 360.0));
        }

        /// <summary>
        /// 将Windows 系统颜色对象转换成HSL对象
        /// </summary>
        /// <param name="color">Windows 系统颜色对象</param>
        /// <returns>HSL对象</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static HSL ColorToHSL(Color color)
        {
            // This repeats the math of RgbToHsl but reads a System.Drawing.Color and returns a new
            // HSL instead of filling one in.
            double r = color.R / 255.0;
            double g = color.G / 255.0;
            double b = color.B / 255.0;
            double num1 = ColorConverterEx.Minimum(ColorConverterEx.Minimum(r, g), b);
            double val1 = ColorConverterEx.Maximum(ColorConverterEx.Maximum(r, g), b);
            double num3 = val1 - num1;
            double num4 = (val1 + num1) / 2.0;
            int hue;
            double saturation;
            if (num3 == 0.0)
            {
                hue = 0;
                saturation = 0.0;
            }
            else
            {
                // This uses the same lightness-dependent saturation rule as RgbToHsl. Lightness
                // here is the plain average of max and min.
                saturation = num4 < 0.5 ? num3 / (val1 + num1) : num3 / (2.0 - val1 - num1);
                // These are the same per-channel distances used in RgbToHsl. Keep both copies in
                // step if either formula changes.
                double num6 = ((val1 - r) / 6.0 + num3 / 2.0) / num3;
                double num7 = ((val1 - g) / 6.0 + num3 / 2.0) / num3;
                double num8 = ((val1 - b) / 6.0 + num3 / 2.0) / num3;
                double num2;
                if (r == val1)
                    num2 = num8 - num7;
                else if (g == val1)
                    num2 = 1.0 / 3.0 + num6 - num8;
                else
                    num2 = 2.0 / 3.0 + num7 - num6;
                if (num2 < 0.0)
                    ++num2;
                if (num2 > 1.0)
                    --num2;
                hue = (int)(num2 * 360.0);
            }
            return new HSL(hue, saturation, num4);
        }

        /// <summary>
        /// 将HSL对象转换成Windows 系统颜色对象
        /// </summary>
        /// <param name="hsl">HSL对象</param>
        /// <returns>Windows 系统颜色对象</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Color HSLToColor(HSL hsl)
        {
            byte num1;
            byte num2;
            byte num3;
            // Zero saturation is compared exactly. It yields a gray where all three channels are
            // set to lightness times 255, truncated, so 0.5 gives 127.
            if (ColorConverterEx.GetSaturation(hsl) == 0.0)
            {
                num3 = (byte)(ColorConverterEx.GetLuminance(hsl) * (double)byte.MaxValue);
                num2 = (byte)(ColorConverterEx.GetLuminance(hsl) * (double)byte.MaxValue);
                num1 = (byte)(ColorConverterEx.GetLuminance(hsl) * (double)byte.MaxValue);
            }
            else
            {
                double g = (double)ColorConverterEx.GetHue(hsl) / 360.0;
                // When lightness is below 0.5, num4 is L*(1+S); otherwise it is L+S-L*S. It is the
                // upper bound that channels reach at their peak.
                double num4 = ColorConverterEx.GetLuminance(hsl) < 0.5 ? ColorConverterEx.GetLuminance(hsl) * (1.0 + ColorConverterEx.GetSaturation(hsl)) : ColorConverterEx.GetLuminance(hsl) + ColorConverterEx.GetSaturation(hsl) - ColorConverterEx.GetLuminance(hsl) * ColorConverterEx.GetSaturation(hsl);
                // q is the lower bound, chosen so that the two bounds average to the lightness.
                double q = 2.0 * ColorConverterEx.GetLuminance(hsl) - num4;
                // Red is sampled 1/3 turn (120 degrees) ahead of the hue and blue 1/3 behind,
                // while green uses the hue itself. HueToChannel brings the shifted value back into
                // 0..1.
                num3 = (byte)((double)byte.MaxValue * ColorConverterEx.ChannelFromHue(q, num4, g + 1.0 / 3.0));
                num2 = (byte)((double)byte.MaxValue * ColorConverterEx.ChannelFromHue(q, num4, g));
                num1 = (byte)((double)byte.MaxValue * ColorConverterEx.ChannelFromHue(q, num4, g - 1.0 / 3.0));
            }
            // The arguments go in red, green, blue order. Color.FromArgb with three arguments
            // produces an opaque color.
            return ColorConverterEx.MakeColor((int)num3, (int)num2, (int)num1);
        }

        /// <summary>
        /// 将HSL对象转换成RGB对象
        /// </summary>
        /// <param name="hsl">HSL对象</param>
        /// <returns>RGB对象</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static RGB HslToRgb(HSL hsl)
        {
            // This allocates a fresh RGB and fills it through the same conversion as the
            // two-argument overload.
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
            if (ColorConverterEx.GetSaturation(hsl) == 0.0)
            {
                // This is the same gray shortcut as in HSLToColor. All three channels receive the
                // same truncated value.
                rgb.R = rgb.G = rgb.B = (byte)(ColorConverterEx.GetLuminance(hsl) * (double)byte.MaxValue);
            }
            else
            {
                // This duplicates the math of HSLToColor but writes into an existing RGB instead
                // of creating a Color.
                double g = (double)ColorConverterEx.GetHue(hsl) / 360.0;
                double num1 = ColorConverterEx.GetLuminance(hsl) < 0.5 ? ColorConverterEx.GetLuminance(hsl) * (1.0 + ColorConverterEx.GetSaturation(hsl)) : ColorConverterEx.GetLuminance(hsl) + ColorConverterEx.GetSaturation(hsl) - ColorConverterEx.GetLuminance(hsl) * ColorConverterEx.GetSaturation(hsl);
                double num2 = 2.0 * ColorConverterEx.GetLuminance(hsl) - num1;
                ColorConverterEx.SetRed(rgb, (byte)((double)byte.MaxValue * ColorConverterEx.ChannelFromHue(num2, num1, g + 1.0 / 3.0)));
                ColorConverterEx.SetGreen(rgb, (byte)((double)byte.MaxValue * ColorConverterEx.ChannelFromHue(num2, num1, g)));
                ColorConverterEx.SetBlue(rgb, (byte)((double)byte.MaxValue * ColorConverterEx.ChannelFromHue(num2, num1, g - 1.0 / 3.0)));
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
            // This uses the default weighting through the overload that writes into a destination
            // RGB.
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
            // Without an explicit style, the BT907 weighting is used.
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
            // A style that none of the cases match leaves the mid gray 127.
            byte num = (byte)127;
            switch (style)
            {
                case GrayscaleStyle.BT907:
                    num = ColorConverterEx.ComputeWeightedGray(source, ColorConverterEx.Bt907Weights);
                    break;
                case GrayscaleStyle.RMY:
                    num = ColorConverterEx.ComputeWeightedGray(source, ColorConverterEx.RmyWeights);
                    break;
                case GrayscaleStyle.Y:
                    num = ColorConverterEx.ComputeWeightedGray(source, ColorConverterEx.YWeights);
                    break;
            }
            // Writing one value to all three channels is what makes the result a gray.
            ColorConverterEx.SetBlue(dest, num);
            ColorConverterEx.SetGreen(dest, num);
            ColorConverterEx.SetRed(dest, num);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static double HueToChannel(double a, double b, double c)
        {
            // The shifted hue can be up to 1/3 outside 0..1. For hues within 0..360, a single add
            // or subtract is enough to bring it back into range.
            if (c < 0.0)
                ++c;
            if (c > 1.0)
                --c;
            // This is a piecewise channel curve. It ramps from a to b over the first sixth, holds
            // at b until one half, ramps back down to a by two thirds, and then stays at a.
            if (6.0 * c < 1.0)
                return a + (b - a) * 6.0 * c;
            if (2.0 * c < 1.0)
                return b;
            if (3.0 * c < 2.0)
                return a + (b - a) * (2.0 / 3.0 - c) * 6.0;
            return a;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static byte CalculateGray(object a, object b)
        {
            // The weighted sum uses integers, and the division truncates. For instance, weights
            // {1,1,1,3} would turn (30,60,90) into 60. The result is cast to a byte, so a weight
            // set whose sum can exceed 255 times the divisor would wrap.
            return (byte)(((int)ColorConverterEx.GetRed(a) * ((int[])b)[0] + (int)ColorConverterEx.GetGreen(a) * ((int[])b)[1] + (int)ColorConverterEx.GetBlue(a) * ((int[])b)[2]) / ((int[])b)[3]);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void RgbToHslBoxed(object a, object b)
        {
            ColorConverterEx.RgbToHsl((RGB)a, (HSL)b);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static byte GetRed(object a)
        {
            return ((RGB)a).R;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static byte GetGreen(object a)
        {
            return ((RGB)a).G;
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

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetLuminance(object a, double value)
        {
            ((HSL)a).Luminance = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetHue(object a, int value)
        {
            ((HSL)a).Hue = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetSaturation(object a, double value)
        {
            ((HSL)a).Saturation = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double GetLuminance(object a)
        {
            return ((HSL)a).Luminance;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double GetSaturation(object a)
        {
            return ((HSL)a).Saturation;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetHue(object a)
        {
            return ((HSL)a).Hue;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double ChannelFromHue(double a, double b, double c)
        {
            return ColorConverterEx.HueToChannel(a, b, c);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Color MakeColor(int a, int b, int c)
        {
            return Color.FromArgb(a, b, c);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void HslToRgbBoxed(object a, object b)
        {
            ColorConverterEx.HslToRgb((HSL)a, (RGB)b);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetBlue(object a, byte value)
        {
            ((RGB)a).B = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetGreen(object a, byte value)
        {
            ((RGB)a).G = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetRed(object a, byte value)
        {
            ((RGB)a).R = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void RgbToGrayBoxed(object a, object b)
        {
            ColorConverterEx.RgbToGray((RGB)a, (RGB)b);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void RgbToGrayStyled(object a, object b, GrayscaleStyle style)
        {
            ColorConverterEx.RgbToGray((RGB)a, (RGB)b, style);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static byte ComputeWeightedGray(object a, object b)
        {
            return ColorConverterEx.CalculateGray(a, b);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static byte GetBlue(object a)
        {
            return ((RGB)a).B;
        }
    }
}
