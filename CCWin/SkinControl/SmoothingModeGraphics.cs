/*
 * Switches a Graphics object's smoothing mode for the span of a using block and puts the previous
 * mode back on Dispose. The one-argument constructor switches to anti-aliasing.
 */
namespace CCWin.SkinControl
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;

    public class SmoothingModeGraphics : IDisposable
    {
        private SmoothingMode oldMode;
        private Graphics graphics;

        public SmoothingModeGraphics(Graphics graphics, SmoothingMode newMode)
        {
            this.graphics = graphics;
            // The mode is saved before it is changed so that Dispose can restore it.
            this.oldMode = graphics.SmoothingMode;
            graphics.SmoothingMode = newMode;
        }

        public SmoothingModeGraphics(Graphics graphics) : this(graphics, SmoothingMode.AntiAlias)
        {
        }

        public void Dispose()
        {
            this.graphics.SmoothingMode = this.oldMode;
        }
    }
}
