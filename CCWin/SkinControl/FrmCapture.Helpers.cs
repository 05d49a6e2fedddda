using System.Drawing;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    public partial class FrmCapture
    {
        private static Color GetChangedColor(ColorChangedEventArgs e) { return e.Color; }
        private static int GetControlWidth(Control control) { return control.Width; }
        private static object GetSteelBluePen() { return Pens.SteelBlue; }
        private static void UnloadMouseHook(MouseHook hook) { hook.UnHook(); }
    }
}
