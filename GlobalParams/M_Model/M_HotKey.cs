using System.Windows.Forms;

namespace M_Model
{
    /// <summary>
    /// One hot key: a modifier and a key. Its text is "modifier,key" with both as integer Keys
    /// values, the form ConfigInfo.GetHotKeyFromChar reads back.
    /// </summary>
    public class M_HotKey
    {
        public Keys Key { get; set; }
        public Keys RealKeyModifier { get; set; }
        public KeyModifiers KeyModifier { get; set; }
        public EnumCommand Command { get; set; }
        public EnumCommand Cmd { get { return Command; } set { Command = value; } }
        public Keys KeyCode { get { return Key; } }
        public Keys VKeyCode { get { return RealKeyModifier; } }
        public string Tag { get; set; }

        public M_HotKey()
        {
        }

        /// <summary>A hot key of the given modifier (the first flag set of ctrl, shift, alt, win) and character code.</summary>
        public M_HotKey(bool ctrl, bool shift, bool alt, bool win, int keyChar)
        {
            Key = (Keys)keyChar;
            if (ctrl) { RealKeyModifier = Keys.ControlKey; KeyModifier = KeyModifiers.Ctrl; }
            else if (shift) { RealKeyModifier = Keys.ShiftKey; KeyModifier = KeyModifiers.Shift; }
            else if (alt) { RealKeyModifier = Keys.Alt; KeyModifier = KeyModifiers.Alt; }
            else if (win) { RealKeyModifier = Keys.LWin; }
        }

        public override string ToString()
        {
            return (int)RealKeyModifier + "," + (int)Key;
        }
    }

    public class M_HotKey_Map
    {
        public M_HotKey yuan;
        public M_HotKey to1;
        public M_HotKey to2;
    }

    /// <summary>The scanner's on and off keys.</summary>
    public class M_ScanCodeKey_Map
    {
        public M_HotKey ScanCodeEnable = new M_HotKey();
        public M_HotKey ScanCodeDisable = new M_HotKey();
        public M_HotKey enable { get { return ScanCodeEnable; } set { ScanCodeEnable = value; } }
        public M_HotKey disable { get { return ScanCodeDisable; } set { ScanCodeDisable = value; } }
    }
}
