/*
 * Defines a horizontal variant of SkinScrollBarBase whose only behavior of its own is returning
 * Orientation.Horizontal from BarOrientation.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    /// <summary>
    /// ToolboxItem(true) lets the Windows Forms designer show this control in its Toolbox.
    /// </summary>
    [ToolboxItem(true)]
    public class SkinHScrollBar : SkinScrollBarBase
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SkinHScrollBar()
        {
        }

        protected override Orientation BarOrientation
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return Orientation.Horizontal; }
        }

    }
}
