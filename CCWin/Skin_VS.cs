/*
 * Configures a skinned window with a dark body, light caption band, caption button images from the
 * project resources and a centred start position, applied once by the constructor.
 */
using System.Drawing;
using System.Windows.Forms;

using CCWin.SkinClass;
using CCWin.SkinControl;

namespace CCWin
{
    public class Skin_VS : CCWin.TalteNiaMain
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The constructor applies the theme settings of InitializeComponent below.
        /// </summary>
        public Skin_VS()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is suspended around the property assignments so caption and size changes don't
        /// each trigger a relayout.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(0x2a, 0x3a, 0x56);
            this.BorderColor = Color.Black;
            this.CaptionBackColorBottom = Color.FromArgb(0xd6, 0xdb, 0xe9);
            this.CaptionBackColorTop = Color.FromArgb(0xd6, 0xdb, 0xe9);
            this.CaptionFont = new Font("微软雅黑", 11.25f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.CaptionHeight = 0x23;
            this.ClientSize = new System.Drawing.Size(292, 263);
            this.CloseBoxSize = new Size(0x2d, 20);
            this.CloseDownBack = CCWin.Properties.Resources.VsCloseDown;
            this.CloseMouseBack = CCWin.Properties.Resources.VsCloseMouse;
            this.CloseNormlBack = CCWin.Properties.Resources.VsCloseNormal;
            this.ControlBoxOffset = new Point(8, 8);
            this.ControlBoxSpace = 2;
            this.EffectCaption = TitleType.Title;
            this.ICoOffset = new Point(3, 0);
            this.MaxDownBack = CCWin.Properties.Resources.VsMaxDown;
            this.MaxMouseBack = CCWin.Properties.Resources.VsMaxMouse;
            this.MaxNormlBack = CCWin.Properties.Resources.VsMaxNormal;
            this.MaxSize = new Size(0x19, 20);
            this.MiniDownBack = CCWin.Properties.Resources.VsMiniDown;
            this.MiniMouseBack = CCWin.Properties.Resources.VsMiniMouse;
            this.MiniNormlBack = CCWin.Properties.Resources.VsMiniNormal;
            this.MiniSize = new Size(0x1a, 20);
            this.Name = "MainWindow";
            this.Padding = new Padding(4, 0, 4, 4);
            this.RestoreDownBack = CCWin.Properties.Resources.VsRestoreDown;
            this.RestoreMouseBack = CCWin.Properties.Resources.VsRestoreMouse;
            this.RestoreNormlBack = CCWin.Properties.Resources.VsRestoreNormal;
            this.RoundStyle = CCWin.SkinClass.RoundStyle.None;
            this.ShowSystemMenu = true;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.TitleColor = Color.FromArgb(40, 40, 40);
            this.ResumeLayout(false);
        }
    }
}
