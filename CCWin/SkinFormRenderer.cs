using System;
using System.Drawing;
using System.Windows.Forms;
using CCWin.SkinClass;

namespace CCWin
{
    /// <summary>Paints a skinned form's caption, border and caption buttons, and gives its window shape.</summary>
    public abstract class SkinFormRenderer
    {
        public abstract Region CreateRegion(TalteNiaMain form);

        public abstract void InitSkinForm(TalteNiaMain form);

        public void DrawSkinFormCaption(SkinFormCaptionRenderEventArgs e)
        {
            OnRenderSkinFormCaption(e);
        }

        public void DrawSkinFormBorder(SkinFormBorderRenderEventArgs e)
        {
            OnRenderSkinFormBorder(e);
        }

        public void DrawSkinFormControlBox(SkinFormControlBoxRenderEventArgs e)
        {
            OnRenderSkinFormControlBox(e);
        }

        protected abstract void OnRenderSkinFormCaption(SkinFormCaptionRenderEventArgs e);

        protected abstract void OnRenderSkinFormBorder(SkinFormBorderRenderEventArgs e);

        protected abstract void OnRenderSkinFormControlBox(SkinFormControlBoxRenderEventArgs e);
    }

    public class SkinFormCaptionRenderEventArgs : PaintEventArgs
    {
        public SkinFormCaptionRenderEventArgs(TalteNiaMain skinForm, Graphics g, Rectangle captionRect, bool active)
            : base(g, captionRect)
        {
            SkinForm = skinForm;
            Active = active;
        }

        public TalteNiaMain SkinForm { get; private set; }
        public bool Active { get; private set; }
    }

    public class SkinFormBorderRenderEventArgs : PaintEventArgs
    {
        public SkinFormBorderRenderEventArgs(TalteNiaMain skinForm, Graphics g, Rectangle borderRect)
            : base(g, borderRect)
        {
            SkinForm = skinForm;
        }

        public TalteNiaMain SkinForm { get; private set; }
    }

    public class SkinFormControlBoxRenderEventArgs : PaintEventArgs
    {
        public SkinFormControlBoxRenderEventArgs(TalteNiaMain form, Graphics g, Rectangle controlBoxRect, bool active,
            ControlBoxStyle controlBoxStyle, ControlBoxState controlBoxState, CmSysButton cmSysButton = null)
            : base(g, controlBoxRect)
        {
            Form = form;
            Active = active;
            ControlBoxStyle = controlBoxStyle;
            ControlBoxtate = controlBoxState;
            CmSysButton = cmSysButton;
        }

        public TalteNiaMain Form { get; private set; }
        public bool Active { get; private set; }
        public ControlBoxStyle ControlBoxStyle { get; private set; }
        public ControlBoxState ControlBoxtate { get; private set; }
        public CmSysButton CmSysButton { get; private set; }
    }

    /// <summary>A caption button of the form's own, painted from its three images.</summary>
    public class CmSysButton
    {
        public ControlBoxState BoxState { get; set; }
        public Image SysButtonDown { get; set; }
        public Image SysButtonMouse { get; set; }
        public Image SysButtonNorml { get; set; }
    }

    /// <summary>The professional renderer's colours.</summary>
    public class SkinFormColorTable
    {
        public Color Back { get; set; } = Color.FromArgb(128, 208, 255);
        public Color CaptionActive { get; set; } = Color.FromArgb(63, 162, 218);
        public Color CaptionDeactive { get; set; } = Color.FromArgb(140, 190, 220);
        public Color ControlBoxActive { get; set; } = Color.FromArgb(51, 153, 204);
        public Color ControlBoxDeactive { get; set; } = Color.FromArgb(88, 172, 218);
        public Color ControlBoxHover { get; set; } = Color.FromArgb(105, 200, 244);
        public Color ControlBoxPressed { get; set; } = Color.FromArgb(30, 120, 180);
        public Color ControlCloseBoxHover { get; set; } = Color.FromArgb(213, 66, 22);
        public Color ControlCloseBoxPressed { get; set; } = Color.FromArgb(171, 53, 17);
        public Color ControlBoxInnerBorder { get; set; } = Color.FromArgb(128, 250, 250, 250);
    }

    /// <summary>What a message box shows.</summary>
    public class MessageBoxArgs
    {
        public string Caption { get; set; }
        public string Text { get; set; }
        public Icon Icon { get; set; }
        public MessageBoxButtons Buttons { get; set; }
        public MessageBoxDefaultButton DefaultButton { get; set; }
        public IWin32Window Owner { get; set; }
    }
}
