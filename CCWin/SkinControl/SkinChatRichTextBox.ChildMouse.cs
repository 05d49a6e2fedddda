using System.Drawing;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    public partial class SkinChatRichTextBox
    {
        /// <summary>
        /// Embedded objects are child controls here (RichObjectHost): their mouse presses, moves and double clicks
        /// go on to the box, at the box's coordinates, as a rich edit takes its objects' clicks.
        /// </summary>
        private static void InitializeChatBox(SkinChatRichTextBox box)
        {
            box.ControlAdded += (s, e) =>
            {
                Control control = e.Control;
                control.MouseDown += (o, m) => box.OnMouseDown(Translate(box, control, m));
                control.MouseMove += (o, m) => box.OnMouseMove(Translate(box, control, m));
                control.MouseDoubleClick += (o, m) => box.OnDoubleClick(Translate(box, control, m));
            };
        }

        private static MouseEventArgs Translate(SkinChatRichTextBox box, Control control, MouseEventArgs e)
        {
            return new MouseEventArgs(e.Button, e.Clicks, control.Left + e.X, control.Top + e.Y, e.Delta);
        }
    }
}
