/*
 * Design-time behaviour for a push panel item. It locks the item's placement, turns a left click
 * on the caption into the owner's caption-click handling plus selecting the item alone, and
 * removes from the property list a fixed set of properties whose names are looked up by numeric
 * id.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Drawing;
using System.Windows.Forms.Design;
using System.Collections;
using CCWin;
using CCWin.SkinControl;

namespace PushPanelDesign
{
    internal class PushPanelDesigner : ControlDesignerBase
    {
        /// <summary>
        /// Each id is resolved to a property name through LookupString when properties are
        /// filtered.
        /// </summary>
        private static readonly int[] HiddenPropertyIds = new int[]
        {
            6922, 6948, 6504, 6546, 6618, 6664, 6696, 6964, 6728, 6756,
            6780, 6816, 6980, 7014, 7060, 7096, 7108, 7140, 7158, 7184,
            7210, 7244, 7290, 7306, 7326, 7344, 7362, 7380, 7400
        };

        // Properties
        public override SelectionRules SelectionRules
        {
            // Locked gives no move or resize handles, so the item can't be dragged or sized in the
            // designer.
            get { return SelectionRules.Locked; }
        }

        // Methods
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void WndProc(ref Message m)
        {
            // 0x201 is the Win32 left-button-down message.
            if (m.Msg == 0x201)
            {
                // The current cursor position is converted to control coordinates so it can be
                // compared with CaptionRect.
                Point point = this.Control.PointToClient(Cursor.Position);
                PushPanelItem item = this.Control as PushPanelItem;
                if ((item != null) && item.CaptionRect.Contains(point))
                {
                    SkinPushPanel owner = item.GetOwnerPushPanel();
                    if (owner != null)
                    {
                        // The owner handles the caption click before the selection changes.
                        owner.OnItemCaptionClick(new PushPanelItemCaptionClickEventArgs(item));
                    }
                    ISelectionService service = (ISelectionService)base.GetService(typeof(ISelectionService));
                    ArrayList collection = new ArrayList();
                    collection.Add(item);
                    // Replace makes the item the only selected component.
                    service.SetSelectedComponents(collection, SelectionTypes.Replace);
                }
            }
            // The message always reaches the base designer, including after a caption click.
            base.WndProc(ref m);
        }

        protected override void PostFilterProperties(IDictionary properties)
        {
            base.PostFilterProperties(properties);
            // Removal happens after the base filtering, so these names are dropped from the final
            // property set.
            foreach (int id in HiddenPropertyIds)
            {
                properties.Remove(LookupString(id));
            }
        }

        private static object LookupString(int id)
        {
            return ResourceAccess.ResourceLoader.GetString(id);
        }
    }
}
