using System;
using System.Windows.Forms;

namespace OskKeyboard
{
    static class Program
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread for clipboard and OLE
        /// features.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.Run(new OskKeyboardForm());
        }
    }
}
