/*
 * Holds a color as hue degrees plus saturation and luminance fractions, normalizing each value on
 * assignment.
 */
using System;

namespace CCWin.Imaging
{
	public class HSL
	{
		private int hue;
		private double saturation;
		private double luminance;

		public int Hue
		{
			get
			{
				return this.hue;
			}
			set
			{
				// Negatives become 0; values above 360 wrap, so 370 gives 10, yet 360 itself is
				// kept.
				if (value < 0)
				{
					this.hue = 0;
				}
				else if (value > 360)
				{
					this.hue = value % 360;
				}
				else
				{
					this.hue = value;
				}
			}
		}

		public double Saturation
		{
			get
			{
				return this.saturation;
			}
			set
			{
				// Clamped to 0 to 1, so 1.5 stores 1.0.
				if (value < 0.0)
				{
					this.saturation = 0.0;
				}
				else
				{
					this.saturation = Math.Min(value, 1.0);
				}
			}
		}

		public double Luminance
		{
			get
			{
				return this.luminance;
			}
			set
			{
				if (value < 0.0)
				{
					this.luminance = 0.0;
				}
				else
				{
					this.luminance = Math.Min(value, 1.0);
				}
			}
		}

		public HSL()
		{
		}

		public HSL(int hue, double saturation, double luminance)
		{
			// Going through the properties applies the same clamping.
			this.Hue = hue;
			this.Saturation = saturation;
			this.Luminance = luminance;
		}

		public override string ToString()
		{
			// The format text comes from the resource loader and is passed hue, saturation and
			// luminance as arguments.
			return string.Format((string)ResourceAccess.ResourceLoader.GetString(2758), this.hue, this.saturation, this.luminance);
		}
	}
}
