using System.Windows.Forms;

namespace CommonHelper
{
    public static class KeysHelp
    {
        /// <summary>The name a hot key is shown with: Ctrl, Shift and Alt for the modifier keys, the digit for D0-D9, else the key's name.</summary>
        public static string KeyToString(Keys key)
        {
            switch (key)
            {
                case Keys.ControlKey:
                case Keys.LControlKey:
                case Keys.RControlKey:
                case Keys.Control:
                    return "Ctrl";
                case Keys.ShiftKey:
                case Keys.LShiftKey:
                case Keys.RShiftKey:
                case Keys.Shift:
                    return "Shift";
                case Keys.Menu:
                case Keys.LMenu:
                case Keys.RMenu:
                case Keys.Alt:
                    return "Alt";
            }
            if (key >= Keys.D0 && key <= Keys.D9)
                return ((int)(key - Keys.D0)).ToString();
            return key.ToString();
        }
    }
}
