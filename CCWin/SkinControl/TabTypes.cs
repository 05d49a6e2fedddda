using System.Drawing;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    /// <summary>Where a tab's icon stands beside its text; Overlay draws the text over the icon.</summary>
    public enum ePageImagePosition
    {
        Overlay = 0,
        Left,
        Right,
        Top,
        Bottom,
    }

    /// <summary>How the page area changes when another tab is selected.</summary>
    public enum AnimationType
    {
        HorizSlide,
        VertSlide,
    }

    public delegate void ClosingTabePageHandler(object sender, TabPageEventArgs e);

    public delegate void ClosedTabePageHandler(object sender, TabPageEventArgs e);

    public delegate void UpDownButtonPaintEventHandler(object sender, UpDownButtonPaintEventArgs e);

    /// <summary>Paints an up-down (spin) button: where the mouse is and whether it is pressed.</summary>
    public class UpDownButtonPaintEventArgs : PaintEventArgs
    {
        public UpDownButtonPaintEventArgs(Graphics graphics, Rectangle clipRect, bool mouseOver, bool mousePress, bool mouseInUpButton)
            : base(graphics, clipRect)
        {
            MouseOver = mouseOver;
            MousePress = mousePress;
            MouseInUpButton = mouseInUpButton;
        }

        public bool MouseOver { get; private set; }
        public bool MousePress { get; private set; }
        public bool MouseInUpButton { get; private set; }
    }

    /// <summary>A tab page with a header image of its own, which can be made unselectable.</summary>
    public class SkinTabPage : TabPage
    {
        public SkinTabPage()
        {
            CanSelect = true;
        }

        /// <summary>The image drawn in the tab header, before the tab control's image list.</summary>
        public Image TabItemImage { get; set; }

        /// <summary>Whether the page may be selected; true unless set.</summary>
        public new bool CanSelect { get; set; }
    }
}
