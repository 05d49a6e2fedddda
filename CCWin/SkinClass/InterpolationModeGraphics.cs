using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace CCWin.SkinClass
{
    /// <summary>High-quality image interpolation for the life of the object; Dispose restores the old mode.</summary>
    public class InterpolationModeGraphics : IDisposable
    {
        private readonly Graphics graphics;
        private readonly InterpolationMode oldMode;

        public InterpolationModeGraphics(Graphics graphics)
        {
            this.graphics = graphics;
            oldMode = graphics.InterpolationMode;
            graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
        }

        public void Dispose()
        {
            graphics.InterpolationMode = oldMode;
        }
    }
}
