using System.Drawing;

namespace CCWin.Properties
{
    /// <summary>
    /// The library's images are hidden resources: each is a blank (transparent) placeholder of the
    /// size the code needs.
    /// </summary>
    internal static class Resources
    {
        private static Bitmap Blank(int width, int height)
        {
            return new Bitmap(width, height);
        }

        internal static Bitmap colorbox { get { return Blank(165, 35); } }
    }
}
