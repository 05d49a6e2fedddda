using System;
using System.Drawing;
using System.Windows.Forms.Design;

namespace CCWin.SkinControl
{
    public partial class ColorBox
    {
        public delegate void ColorChangedHandler(object sender, ColorChangedEventArgs e);
    }

    public class ColorChangedEventArgs : EventArgs
    {
        public ColorChangedEventArgs(Color color)
        {
            Color = color;
        }

        public Color Color { get; private set; }
    }

    /// <summary>The colour box's designer (design time only).</summary>
    public class ColorBoxDesginer : ControlDesigner
    {
    }
}
