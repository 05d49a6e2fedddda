/*
 * Shows one image in a window centred on the screen that the user can drag around. The constructor
 * sizes the window to a square based on the image's larger side, or maximizes it when that square
 * would not fit the primary screen. It then passes the image to the GifBox and attaches the same
 * mouse and key handlers to both the form and the picture. A left press stores the grab point,
 * each move shifts the form by the cursor's offset from that point, and releasing the button ends
 * the drag. Escape or a click on the small corner panel closes the window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
	/// <summary>
	/// 图片查看窗体
	/// </summary>
	public class ImageForm : Form
	{
		/// <summary>
		/// This field hides the inherited Form.ControlBox property, so InitializeComponent must
		/// write base.ControlBox to turn off the system buttons.
		/// </summary>
		private System.Windows.Forms.Panel ControlBox;

		#region 窗体资源定义区

		private System.ComponentModel.IContainer components;
        private GifBox MPic;


        private bool IsMouseDown = false;
		/// <summary>
		/// This point is relative to whichever control received the press, and later moves measure
		/// against it.
		/// </summary>
		private Point MouseOffset;//鼠标实际移动相对窗体变化量
		#endregion

		public ImageForm(Image img)
		{
            InitializeComponent();

            if (img != null)
            {
                int imgControlHeight = img.Height;//图片宽度杨度  
                if (img.Width > img.Height)
                    imgControlHeight = img.Width;
                else
                    imgControlHeight = img.Height;
                // Example: for a 300×500 image the larger side is 500, plus a 40 margin, giving a
                // 540×540 window.
                imgControlHeight = imgControlHeight + 40;
                // The form is maximized if the square is wider or taller than the primary screen.
                if (imgControlHeight > Screen.PrimaryScreen.Bounds.Width)
                {
                    this.WindowState = FormWindowState.Maximized;
                }
                else if (imgControlHeight > Screen.PrimaryScreen.Bounds.Height)
                {
                    this.WindowState = FormWindowState.Maximized;
                }
                else
                {
                    this.Size = new Size(imgControlHeight, imgControlHeight);
                }

                MPic.Image = img;

                // These handlers are only attached when an image is given.
                this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MoveFrom_MouseDown);
                this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MoveForm_MouseUp);
                this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MoveForm_MouseMove);
                this.KeyUp += new KeyEventHandler(this.MoveForm_KeyDown);//键盘快捷键

                // The picture covers most of the form, so it needs its own copies of the handlers
                // for drags and Escape to work over it.
                this.MPic.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MoveFrom_MouseDown);
                this.MPic.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MoveForm_MouseUp);
                this.MPic.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MoveForm_MouseMove);
                this.MPic.KeyUp += new KeyEventHandler(this.MoveForm_KeyDown);
            }
        }



        #region 窗体方法定义区

        private void MoveForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                this.Close();
        }

		/// <summary>
		/// //窗体活动处理函数2：鼠标移动窗体
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void MoveForm_MouseMove(object sender, MouseEventArgs e)
		{ 

            if (IsMouseDown)
			{

				Point pointXY = e.Location;//获取鼠标当前移动目标

				// Example: grab at (10,10) and move to (12,11) gives 3, which is ignored. A move
				// to (20,15) gives 15, so a form at (100,100) moves to (110,105).
				int mouseOffsetAbs = Math.Abs(pointXY.X - MouseOffset.X) + Math.Abs(e.Location.Y - MouseOffset.Y);//计算绝对位移

				if (mouseOffsetAbs < 4)//绝对位移小于4，避免双击正常操作被误判为微量移动
					return;

				//窗体当前目标绝对坐标 = 窗体当前绝对坐标 + 鼠标实际移动目标 - 鼠标按下时的相对坐标
				this.Location = new Point(
					this.Location.X + e.Location.X - MouseOffset.X,
					this.Location.Y + e.Location.Y - MouseOffset.Y);
		
			}
		}


        private void MoveFrom_MouseDown(object sender, MouseEventArgs e)
		{
            if (e.Button == System.Windows.Forms.MouseButtons.Left)//如果是左键按下
			{
                // A maximized window is never dragged.
                if (this.WindowState == FormWindowState.Maximized)
                    return;
                IsMouseDown = true;
                MouseOffset = e.Location;//鼠标按下时窗体的相对坐标
                this.Cursor = Cursors.Hand;
            }
        }
        private void MoveForm_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                IsMouseDown = false;
                this.Cursor = Cursors.Default;
            }
        }
		#endregion


		#region 内部控件方法


		/// <summary>
		/// 关闭窗体
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ControlBox_Click(object sender, System.EventArgs e)
		{
            this.Close();
		}
		#endregion

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(ImageForm));
            this.ControlBox = new System.Windows.Forms.Panel();
            this.MPic = new GifBox();
            this.SuspendLayout();
            // 
            // ControlBox
            //
            this.ControlBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ControlBox.BackgroundImage =
                (System.Drawing.Image)resources.GetObject("btnMainMenu.BackgroundImage");
            this.ControlBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ControlBox.Location = new System.Drawing.Point(379, 2);
            this.ControlBox.Name = "ControlBox";
            this.ControlBox.Size = new System.Drawing.Size(12, 12);
            this.ControlBox.TabIndex = 1;
            this.ControlBox.Click +=
                new System.EventHandler(this.ControlBox_Click);
            // 
            // Mpic
            //
            this.MPic.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
            this.MPic.BorderColor = System.Drawing.Color.Transparent;
            this.MPic.Image = null;
            this.MPic.Location = new System.Drawing.Point(12, 12);
            this.MPic.Name = "MPic";
            this.MPic.Size = new System.Drawing.Size(369, 317);
            this.MPic.TabIndex = 2;
            this.MPic.Text = "MPic";
            // 
            // ImageForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(393, 341);
            base.ControlBox = false;
            this.Controls.Add(this.ControlBox);
            this.Controls.Add(this.MPic);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ImagePexForm";
            this.Opacity = 0.95;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }

        #endregion
	}
}
