/*
 * Fills each derived form's client area with a vertical gradient from black to near-black, then
 * calls the base paint so that Paint handlers draw on top of it.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace OskKeyboard
{
	public class FormBase : Form
	{
		private class GradientColors
		{
			internal Color StartColor;

			internal Color EndColor;

			public GradientColors()
			{
				StartColor = FromRgb(0, 0, 0);
				EndColor = FromRgb(17, 17, 17);
			}

			internal static Color FromRgb(int red, int green, int blue)
			{
				return Color.FromArgb(red, green, blue);
			}
		}

		private GradientColors gradientColors;

		public FormBase()
		{
			gradientColors = new GradientColors();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Rectangle rectangle = ClientRectangle;
			// An all-zero client rectangle, as on a minimized form, returns before a gradient
			// brush is built from it.
			if (rectangle.IsEmpty)
			{
				return;
			}
			using (Brush brush = new LinearGradientBrush(ClientRectangle, gradientColors.StartColor, gradientColors.EndColor, LinearGradientMode.Vertical))
			{
				e.Graphics.FillRectangle(brush, ClientRectangle);
			}
			base.OnPaint(e);
		}
	}
}
