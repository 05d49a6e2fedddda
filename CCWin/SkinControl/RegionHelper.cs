/*
 * Gives a control a rounded-corner window region from a path built by
 * GraphicsPathHelper.CreatePath, or removes the region when RoundStyle.None is passed. The
 * two-argument overload uses radius 8 with every corner rounded.
 */
namespace CCWin.SkinControl
{
    using CCWin.SkinClass;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    public static class RegionHelper
    {
        public static void CreateRegion(Control control, System.Drawing.Rectangle bounds, int radius, CCWin.SkinClass.RoundStyle roundStyle)
        {
            GraphicsPath path;
            if (roundStyle != RoundStyle.None)
            {
                path = CCWin.SkinClass.GraphicsPathHelper.CreatePath(bounds, radius, roundStyle, true);
                try
                {
                    Region region = new Region(path);
                    // Widening with the one-pixel pen and then uniting adds the outline band
                    // itself to the region, so pixels drawn on the path's edge stay inside it.
                    path.Widen(Pens.White);
                    region.Union(path);
                    if (control.Region != null)
                    {
                        control.Region.Dispose();
                    }
                    control.Region = region;
                }
                finally
                {
                    if (path != null)
                    {
                        path.Dispose();
                    }
                }
            }
            else if (control.Region != null)
            {
                // With no rounding, the old region is freed and cleared so the control shows its
                // whole rectangle again.
                control.Region.Dispose();
                control.Region = null;
            }
        }

        public static void CreateRegion(Control control, System.Drawing.Rectangle bounds)
        {
            CreateRegion(control, bounds, 8, RoundStyle.All);
        }
    }
}
