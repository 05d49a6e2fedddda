using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using CCWin.SkinControl;
using CCWin.Win32.Struct;

namespace TabControlDesigners
{
    internal class SkinTabControlDesigner : ParentControlDesigner
    {
        public override SelectionRules SelectionRules
        {
            get
            {
                if (((Control)Control).Dock != DockStyle.Fill)
                {
                    return base.SelectionRules;
                }
                return SelectionRules.Visible;
            }
        }

        public override DesignerVerbCollection Verbs
        {
            get
            {
                if (verbs.Count == 2)
                {
                    SkinTabControl skinTabControl = (SkinTabControl)Control;
                    verbs[1].Enabled = skinTabControl.TabCount != 0;
                }
                return verbs;
            }
        }

        private readonly DesignerVerbCollection verbs;

        private IDesignerHost designerHost;

        private ISelectionService selectionService;

        public IDesignerHost DesignerHost()
        {
            if (designerHost == null)
            {
                designerHost = (IDesignerHost)GetService(typeof(IDesignerHost));
            }
            return designerHost;
        }

        public ISelectionService SelectionService()
        {
            if (selectionService == null)
            {
                selectionService = (ISelectionService)GetService(typeof(ISelectionService));
            }
            return selectionService;
        }

        public SkinTabControlDesigner()
        {
            verbs = new DesignerVerbCollection();
            DesignerVerb value = new DesignerVerb(StringResources.AddTabPage, OnAddTabPage);
            DesignerVerb value2 = new DesignerVerb(StringResources.DeleteTabPage, OnRemoveTabPage);
            verbs.AddRange(new DesignerVerb[2] { value, value2 });
        }

        private void OnAddTabPage(object sender, EventArgs e)
        {
            SkinTabControl skinTabControl = (SkinTabControl)Control;
            Control.ControlCollection oldControls = skinTabControl.Controls;
            RaiseComponentChanging(TypeDescriptor.GetProperties(skinTabControl)[StringResources.TabPages]);
            SkinTabPage skinTabPage = (SkinTabPage)DesignerHost().CreateComponent(typeof(SkinTabPage));
            skinTabPage.Text = skinTabPage.Name;
            skinTabControl.TabPages.Add(skinTabPage);
            RaiseComponentChanged(TypeDescriptor.GetProperties(skinTabControl)[StringResources.TabPages], oldControls, skinTabControl.TabPages);
            skinTabControl.SelectedTab = skinTabPage;
            UpdateVerbs();
        }

        private void OnRemoveTabPage(object sender, EventArgs e)
        {
            SkinTabControl skinTabControl = (SkinTabControl)Control;
            Control.ControlCollection oldControls = skinTabControl.Controls;
            if (skinTabControl.SelectedIndex >= 0)
            {
                RaiseComponentChanging(TypeDescriptor.GetProperties(skinTabControl)[StringResources.TabPages]);
                IDesignerHost host = DesignerHost();
                host.DestroyComponent(skinTabControl.TabPages[skinTabControl.SelectedIndex]);
                RaiseComponentChanged(TypeDescriptor.GetProperties(skinTabControl)[StringResources.TabPages], oldControls, skinTabControl.TabPages);
                ISelectionService service = SelectionService();
                service.SetSelectedComponents(new IComponent[1] { skinTabControl }, SelectionTypes.Auto);
                UpdateVerbs();
            }
        }

        private void UpdateVerbs()
        {
            SkinTabControl skinTabControl = (SkinTabControl)Control;
            int count = skinTabControl.TabPages.Count;
            Verbs[1].Enabled = count != 0;
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == 132)
            {
                IntPtr result = m.Result;
                if (result.ToInt32() == -1)
                {
                    m.Result = (IntPtr)1;
                }
            }
        }

        protected override bool GetHitTest(Point point)
        {
            if (SelectionService().PrimarySelection != Control)
            {
                return false;
            }
            TCHITTESTINFO hitTestInfo = default(TCHITTESTINFO);
            hitTestInfo.Point = ((Control)Control).PointToClient(point);
            hitTestInfo.Flags = 0;
            Message message = default(Message);
            message.HWnd = ((Control)Control).Handle;
            message.Msg = 4877;
            IntPtr intPtr = Marshal.AllocHGlobal(Marshal.SizeOf(hitTestInfo));
            Marshal.StructureToPtr(hitTestInfo, intPtr, fDeleteOld: false);
            message.LParam = intPtr;
            base.WndProc(ref message);
            Marshal.FreeHGlobal(intPtr);
            IntPtr result = message.Result;
            if (result.ToInt32() == -1)
            {
                return false;
            }
            return hitTestInfo.Flags != 1;
        }

        protected override void PreFilterProperties(IDictionary properties)
        {
            properties.Remove(StringResources.Text);
            base.PreFilterProperties(properties);
        }
    }
}
