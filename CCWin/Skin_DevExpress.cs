/*
 * Form subclass whose constructor sets caption layout, border colours and the normal, hover and
 * pressed images for the close, maximize, minimize and restore buttons through inherited
 * properties.
 */
using CCWin.SkinClass;
using System.Drawing;
using System.Windows.Forms;

namespace CCWin {
    /// <summary>
    /// Flat window skin over TalteNiaMain; the constructor applies InitializeComponent's settings.
    /// </summary>
    public class Skin_DevExpress : TalteNiaMain {
        private System.ComponentModel.IContainer components = null;

        public Skin_DevExpress() {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing) {
            // The null check lets disposal skip the container when none was created.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// SuspendLayout/ResumeLayout(false) batch these property sets without forcing an immediate
        /// layout pass.
        /// </summary>
        private void InitializeComponent() {
            SuspendLayout();
            Radius = 1;
            BorderColor = Color.FromArgb(0, 144, 198);
            InnerBorderColor = Color.White;

            Shadow = false;
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;


            ClientSize = new Size(284, 262);
            Name = "MdiChildFrmBase";
            Text = "MdiChildFrmBase";


            //title 
            CaptionHeight = 30;
            ControlBoxOffset = new Point(8, 8);
            ControlBoxSpace = 2;
            EffectCaption = TitleType.Title;
            TitleCenter = true;
            ICoOffset = new Point(1, 0);
            this.RoundStyle = RoundStyle.None;
            //control size
            CloseBoxSize = new System.Drawing.Size(45, 20);
            MaxSize = new System.Drawing.Size(25, 20);
            MiniSize = new System.Drawing.Size(26, 20);
            //close button image
            CloseNormlBack = CCWin.Properties.Resources.RIVplTevk6;
            CloseMouseBack = CCWin.Properties.Resources.Kbfp3JxwB3;
            CloseDownBack = CCWin.Properties.Resources.ANXpQywV7f;
            //max button image
            MaxNormlBack = CCWin.Properties.Resources.KTAtlgPxvb;
            MaxMouseBack = CCWin.Properties.Resources.tjqt363MAv;
            MaxDownBack = CCWin.Properties.Resources.kNstQvW4sI;
            //mini button image
            MiniNormlBack = CCWin.Properties.Resources.x3Ft2Dtd49;
            MiniMouseBack = CCWin.Properties.Resources.wYUtqs4o44;
            MiniDownBack = CCWin.Properties.Resources.pAQtyhUTkG;
            //restore button image
            RestoreNormlBack = CCWin.Properties.Resources.uI2oqfhkjZ;
            RestoreMouseBack = CCWin.Properties.Resources.ddXoyOkdrK;
            RestoreDownBack = CCWin.Properties.Resources.XcWoMFpH80;
            ResumeLayout(false);
        }
    }
}
