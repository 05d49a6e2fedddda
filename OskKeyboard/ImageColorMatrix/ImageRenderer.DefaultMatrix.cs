using System.Drawing.Imaging;

namespace ImageColorMatrix
{
    static partial class ImageRenderer
    {
        /// <summary>The default colour matrix is hidden data: placeholder, the identity matrix.</summary>
        static object LnPqHwSvZA()
        {
            return new ColorMatrix();
        }
    }
}
