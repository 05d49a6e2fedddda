/*
 * Paints skinned control surfaces with GDI+. A call fills a plain rectangle or a rounded path, can
 * add a glass look (a banded gradient fill, a soft glow and a white top highlight), and can add a
 * two-pen border. Callers enter through DrawSkinDefault, which fixes radius 8 and reaches
 * DrawSkin; DrawSkin fixes rate 0.45 and passes through DrawSkinGradient to PaintSkinGradient. The
 * file also fills small arrow triangles and shifts colors by clamped channel offsets. Graphics,
 * brushes, pens and paths travel as object and are cast in one-line wrappers, and every GDI object
 * a call creates is disposed before that call returns.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using CCWin.SkinClass;
using CCWin.SkinControl;

namespace CCWin.GradientRendering
{
	/// <summary>
	/// Holds no state; every member is static, so calls are independent and can be made in any
	/// order.
	/// </summary>
	internal class SkinPainter
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DrawSkinDefault(object graphics, Rectangle rect, Color baseColor, Color rectangleTopLight, Color rectangleBottomDark, RoundStyle style, bool drawBorder, bool drawGlass, LinearGradientMode mode)
		{
			// Radius 8 is the only value this entry point adds; rate 0.45 is added further down
			// the chain.
			DrawSkinBase(graphics, rect, baseColor, rectangleTopLight, rectangleBottomDark, style, 8, drawBorder, drawGlass, mode);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DrawSkin(object graphics, Rectangle rect, Color baseColor, Color rectangleTopLight, Color rectangleBottomDark, RoundStyle style, int radius, bool drawBorder, bool drawGlass, LinearGradientMode mode)
		{
			// Rate 0.45 sets where the lighter upper band ends, as a fraction of the height or
			// width along the gradient direction.
			DrawSkinGradient(graphics, rect, baseColor, rectangleTopLight, rectangleBottomDark, style, radius, 0.45f, drawBorder, drawGlass, mode);
		}

		/// <summary>
		/// Fills first, then draws the glass layers over the fill, then the border, so the border
		/// pens are drawn over the fill and glass.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void PaintSkinGradient(object graphics, Rectangle rect, Color baseColor, Color rectangleTopLight, Color rectangleBottomDark, RoundStyle style, int radius, float rate, bool drawBorder, bool drawGlass, LinearGradientMode mode)
		{
			// Shrinks the area so the border stroke, drawn along the right and bottom edges of the
			// shortened rectangle, stays inside the caller's bounds; a 100x30 rectangle becomes
			// 99x29.
			if (drawBorder)
			{
				rect.Width--;
				rect.Height--;
			}
			// A rectangle of zero or negative size, possibly after the border shrink, draws
			// nothing; the gradient brush cannot be built on an empty rectangle.
			if (rect.Width < 1 || rect.Height < 1)
			{
				return;
			}
			// The two transparent end colors are placeholders; InterpolationColors set below
			// replaces them.
			LinearGradientBrush linearGradientBrush = new LinearGradientBrush(rect, TransparentColor(), TransparentColor(), mode);
			SolidBrush solidBrush = null;
			try
			{
				ColorBlend colorBlend = new ColorBlend();
				// The outer stops lighten the base by 35, 24 and 9 on red, green and blue, clamped
				// at 255; a base of (100,150,200) gives (135,174,209), and the second stop gives
				// (113,158,203).
				colorBlend.Colors = new Color[4]
				{
					ShadeColor(baseColor, 0, 35, 24, 9),
					ShadeColor(baseColor, 0, 13, 8, 3),
					baseColor,
					ShadeColor(baseColor, 0, 35, 24, 9)
				};
				// Positions must run from 0 to 1 and match Colors in count; index 0 stays 0 from
				// positions initialization. The base color starts just 0.05 past rate, which gives the
				// hard edge between the lighter upper band and the body.
				float[] positions = new float[4];
				positions[1] = rate;
				positions[2] = rate + 0.05f;
				positions[3] = 1f;
				colorBlend.Positions = positions;
				linearGradientBrush.InterpolationColors = colorBlend;
				solidBrush = new SolidBrush(baseColor);
				// Without glass the fill is the flat base color and the gradient brush is built
				// but not used for filling.
				Brush brush = ((!drawGlass) ? ((Brush)solidBrush) : ((Brush)linearGradientBrush));
				if (style != RoundStyle.None)
				{
					GraphicsPath path = GraphicsPathHelper.CreatePath(rect, radius, style, false);
					try
					{
						FillPathOn(graphics, brush, path);
					}
					finally
					{
						if (path != null)
						{
							DisposeObject(path);
						}
					}
					if (drawGlass)
					{
						// The glow area starts at the rate line and is twice as tall as the part
						// below it, so it runs past the rectangle; with Y 0, height 40 and rate
						// 0.45 it starts at 18 with height 44, ending at 62.
						RectangleF glassRect = ToRectangleF(rect);
						if (mode == LinearGradientMode.Vertical)
						{
							glassRect.Y = (float)rect.Y + (float)rect.Height * rate;
							glassRect.Height = ((float)rect.Height - (float)rect.Height * rate) * 2f;
						}
						else
						{
							glassRect.X = (float)rect.X + (float)rect.Width * rate;
							glassRect.Width = ((float)rect.Width - (float)rect.Width * rate) * 2f;
						}
						// Glow alpha 170 at the center fading to 0 at the edge; the square branch
						// uses 200.
						DrawGlassEffect(graphics, glassRect, 170, 0);
						// A fully transparent base gets no white highlight here; the square branch
						// needs alpha above 80.
						if (baseColor.A > 0)
						{
							Rectangle highlightRect = rect;
							if (mode == LinearGradientMode.Vertical)
							{
								// The highlight covers only the upper band, truncated to whole
								// pixels: height 40 at rate 0.45 gives 18.
								highlightRect.Height = (int)((float)highlightRect.Height * rate);
							}
							else
							{
								// This reads rect.Width rather than highlightRect.Width; both are equal at
								// this point because highlightRect was just copied from rect.
								highlightRect.Width = (int)((float)rect.Width * rate);
							}
							// RoundStyle.Top rounds only the top corners, since the highlight's
							// lower edge lies inside the shape.
							GraphicsPath highlightPath = GraphicsPathHelper.CreatePath(highlightRect, radius, RoundStyle.Top, false);
							try
							{
								// Half-transparent white (alpha 128) lightens whatever lies under
								// it.
								SolidBrush highlightBrush = new SolidBrush(MakeColor(128, 255, 255, 255));
								try
								{
									FillPathOn(graphics, highlightBrush, highlightPath);
								}
								finally
								{
									if (highlightBrush != null)
									{
										DisposeObject(highlightBrush);
									}
								}
							}
							finally
							{
								if (highlightPath != null)
								{
									DisposeObject(highlightPath);
								}
							}
						}
					}
					// The outer path reuses the fill's rectangle and style, so the light line
					// traces the filled edge exactly.
					if (drawBorder)
					{
						GraphicsPath outerPath = GraphicsPathHelper.CreatePath(rect, radius, style, false);
						try
						{
							Pen outerPen = new Pen(rectangleTopLight);
							try
							{
								DrawPathOn(graphics, outerPen, outerPath);
							}
							finally
							{
								if (outerPen != null)
								{
									DisposeObject(outerPen);
								}
							}
						}
						finally
						{
							if (outerPath != null)
							{
								DisposeObject(outerPath);
							}
						}
						// Shrinking by one on every side puts the dark line just inside the light
						// one; 99x29 at (0,0) becomes 97x27 at (1,1).
						rect.Inflate(-1, -1);
						GraphicsPath innerPath = GraphicsPathHelper.CreatePath(rect, radius, style, false);
						try
						{
							Pen innerPen = new Pen(rectangleBottomDark);
							try
							{
								DrawPathOn(graphics, innerPen, innerPath);
							}
							finally
							{
								if (innerPen != null)
								{
									DisposeObject(innerPen);
								}
							}
						}
						finally
						{
							if (innerPath != null)
							{
								DisposeObject(innerPath);
							}
						}
					}
				}
				else
				{
					// Square corners need no path, so the fill, highlight and border all use
					// rectangle calls directly.
					FillRectOn(graphics, brush, rect);
					if (drawGlass)
					{
						RectangleF glassRect = ToRectangleF(rect);
						if (mode == LinearGradientMode.Vertical)
						{
							glassRect.Y = (float)rect.Y + (float)rect.Height * rate;
							glassRect.Height = ((float)rect.Height - (float)rect.Height * rate) * 2f;
						}
						else
						{
							glassRect.X = (float)rect.X + (float)rect.Width * rate;
							glassRect.Width = ((float)rect.Width - (float)rect.Width * rate) * 2f;
						}
						DrawGlassEffect(graphics, glassRect, 200, 0);
						if (baseColor.A > 80)
						{
							Rectangle highlightRect = rect;
							if (mode == LinearGradientMode.Vertical)
							{
								highlightRect.Height = (int)((float)highlightRect.Height * rate);
							}
							else
							{
								// Same truncation as the rounded branch, but the highlight is a
								// plain rectangle.
								highlightRect.Width = (int)((float)rect.Width * rate);
							}
							SolidBrush highlightBrush = new SolidBrush(MakeColor(128, 255, 255, 255));
							try
							{
								FillRectOn(graphics, highlightBrush, highlightRect);
							}
							finally
							{
								if (highlightBrush != null)
								{
									DisposeObject(highlightBrush);
								}
							}
						}
					}
					if (drawBorder)
					{
						Pen outerPen = new Pen(rectangleTopLight);
						try
						{
							DrawRectOn(graphics, outerPen, rect);
						}
						finally
						{
							if (outerPen != null)
							{
								DisposeObject(outerPen);
							}
						}
						// Same one-pixel inset as the rounded border, pairing the light outer and
						// dark inner rectangles.
						rect.Inflate(-1, -1);
						Pen innerPen = new Pen(rectangleBottomDark);
						try
						{
							DrawRectOn(graphics, innerPen, rect);
						}
						finally
						{
							if (innerPen != null)
							{
								DisposeObject(innerPen);
							}
						}
					}
				}
			}
			finally
			{
				// Both brushes are released here whether drawing finished or threw, since both
				// were built before any branch ran.
				if (solidBrush != null)
				{
					DisposeObject(solidBrush);
				}
				if (linearGradientBrush != null)
				{
					DisposeObject(linearGradientBrush);
				}
			}
		}

		/// <summary>
		/// Fills a small triangle centered in the rectangle; integer halving places the center, so
		/// a 9x9 rectangle at (0,0) centers at (4,4).
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DrawArrow(object graphics, Rectangle rectangle, ArrowDirection direction, object brush)
		{
			// The triangle size is fixed and does not scale with the rectangle.
			Point point = new Point(rectangle.Left + rectangle.Width / 2, rectangle.Top + rectangle.Height / 2);
			Point[] points = null;
			switch (direction)
			{
			// Up: a 6-pixel-wide base two pixels below the center, tip two pixels above.
			case ArrowDirection.Up:
				points = new Point[3];
				points[0] = new Point(point.X - 3, point.Y + 2);
				points[1] = new Point(point.X + 3, point.Y + 2);
				points[2] = new Point(point.X, point.Y - 2);
				break;
			// Left: a 6-pixel-tall base two pixels right of the center, tip one pixel left.
			case ArrowDirection.Left:
				points = new Point[3];
				points[0] = new Point(point.X + 2, point.Y - 3);
				points[1] = new Point(point.X + 2, point.Y + 3);
				points[2] = new Point(point.X - 1, point.Y);
				break;
			case ArrowDirection.Right:
				points = new Point[3];
				points[0] = new Point(point.X - 2, point.Y - 3);
				points[1] = new Point(point.X - 2, point.Y + 3);
				points[2] = new Point(point.X + 1, point.Y);
				break;
			// Every direction not listed above, Down included, draws the downward triangle.
			default:
				points = new Point[3];
				points[0] = new Point(point.X - 3, point.Y - 1);
				points[1] = new Point(point.X + 3, point.Y - 1);
				points[2] = new Point(point.X, point.Y + 2);
				break;
			}
			FillPolygonOn(graphics, brush, points);
		}

		/// <summary>
		/// Adds a signed offset to each channel and clamps the sum to 0..255, so the result is
		/// always valid for Color.FromArgb.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Color AdjustColor(Color color, int alpha, int red, int green, int blue)
		{
			int a = color.A;
			int r = color.R;
			int g = color.G;
			int b = color.B;
			// Alpha 250 plus 10 gives 255; alpha 10 plus -20 gives max(0, -10), which is 0.
			if (alpha + a > 255)
			{
				alpha = 255;
			}
			else
			{
				alpha = MaxInt(0, alpha + a);
			}
			if (red + r > 255)
			{
				red = 255;
			}
			else
			{
				red = MaxInt(0, red + r);
			}
			if (green + g > 255)
			{
				green = 255;
			}
			else
			{
				green = MaxInt(0, green + g);
			}
			if (blue + b > 255)
			{
				blue = 255;
			}
			else
			{
				blue = MaxInt(0, blue + b);
			}
			return MakeColor(alpha, red, green, blue);
		}

		/// <summary>
		/// Passes every argument on unchanged to DrawSkin.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DrawSkinBase(object graphics, Rectangle rect, Color baseColor, Color rectangleTopLight, Color rectangleBottomDark, RoundStyle style, int radius, bool drawBorder, bool drawGlass, LinearGradientMode mode)
		{
			DrawSkin(graphics, rect, baseColor, rectangleTopLight, rectangleBottomDark, style, radius, drawBorder, drawGlass, mode);
		}

		/// <summary>
		/// Passes every argument on unchanged, rate included, to PaintSkinGradient.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DrawSkinGradient(object graphics, Rectangle rect, Color baseColor, Color rectangleTopLight, Color rectangleBottomDark, RoundStyle style, int radius, float rate, bool drawBorder, bool drawGlass, LinearGradientMode mode)
		{
			PaintSkinGradient(graphics, rect, baseColor, rectangleTopLight, rectangleBottomDark, style, radius, rate, drawBorder, drawGlass, mode);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Color TransparentColor()
		{
			return Color.Transparent;
		}

		/// <summary>
		/// Same clamped offsets as AdjustColor.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Color ShadeColor(Color color, int alpha, int red, int green, int blue)
		{
			return AdjustColor(color, alpha, red, green, blue);
		}

		/// <summary>
		/// Each setter casts its arguments; a value of the wrong type throws InvalidCastException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetBlendPositions(object blend, object value)
		{
			((ColorBlend)blend).Positions = (float[])value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetBlendColors(object blend, object value)
		{
			((ColorBlend)blend).Colors = (Color[])value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetInterpolationColors(object brush, object value)
		{
			((LinearGradientBrush)brush).InterpolationColors = (ColorBlend)value;
		}

		/// <summary>
		/// Unlike the direct calls above, this passes the caller's correction flag on to the
		/// helper.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CreateRoundPath(Rectangle rect, int radius, RoundStyle style, bool correction)
		{
			return GraphicsPathHelper.CreatePath(rect, radius, style, correction);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void FillPathOn(object graphics, object brush, object path)
		{
			((Graphics)graphics).FillPath((Brush)brush, (GraphicsPath)path);
		}

		/// <summary>
		/// Any non-disposable value throws InvalidCastException at the cast.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DisposeObject(object value)
		{
			((IDisposable)value).Dispose();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static RectangleF ToRectangleF(Rectangle value)
		{
			// Relies on the implicit widening conversion from Rectangle to RectangleF.
			return value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DrawGlassEffect(object graphics, RectangleF glassRect, int alphaCenter, int alphaSurround)
		{
			CCWin.SkinControl.ControlPaintEx.DrawGlass((Graphics)graphics, glassRect, alphaCenter, alphaSurround);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Color MakeColor(int alpha, int red, int green, int blue)
		{
			// Throws ArgumentException if any component is outside 0..255.
			return Color.FromArgb(alpha, red, green, blue);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DrawPathOn(object graphics, object pen, object path)
		{
			((Graphics)graphics).DrawPath((Pen)pen, (GraphicsPath)path);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void FillRectOn(object graphics, object brush, Rectangle rect)
		{
			((Graphics)graphics).FillRectangle((Brush)brush, rect);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DrawRectOn(object graphics, object pen, Rectangle rect)
		{
			((Graphics)graphics).DrawRectangle((Pen)pen, rect);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void FillPolygonOn(object graphics, object brush, object points)
		{
			((Graphics)graphics).FillPolygon((Brush)brush, (Point[])points);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int MaxInt(int val1, int val2)
		{
			return Math.Max(val1, val2);
		}
	}
}
