using System.Windows.Forms.Design;

namespace PushPanelDesign
{
    /// <summary>Design-time base of the CCWin control designers.</summary>
    internal class ControlDesignerBase : ControlDesigner
    {
    }
}
