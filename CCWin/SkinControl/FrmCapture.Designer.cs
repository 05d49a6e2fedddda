using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Drawing.Imaging;

namespace CCWin.SkinControl
{
    public partial class FrmCapture : Form
    {
        private IContainer components;
        private Panel mainPanel;
        private PictureBox previewPictureBox;
        private PictureBox screenPictureBox;
        private Panel colorPanel;
        private TextBox inputTextBox;
        private System.Windows.Forms.Timer cursorTimer;
        private ToolButton zoomInButton;
        private ToolButton btnBrush;
        private ToolButton btnLine;
        private ColorBox colorBox;
        private ToolButton rotateButton;
        private ToolButton textButton;
        private ToolButton copyButton;
        private ToolButton cancelButton;
        private ToolButton pinButton;
        private ToolButton printButton;
        private ToolButton arrowButton;
        private ToolButton btnArrow;
        private ToolButton btnRectangle;
        private ToolButton btnEllipse;
        private ImageProcessBox imageProcessBox;

        /// <summary>
        /// Designer layout: adds inputTextBox, colorPanel and mainPanel before imageProcessBox, so
        /// they sit above the Fill-docked canvas in z-order. The handlers wired here (paint, mouse,
        /// text validation, timer tick) carry the capture behaviour; renaming one breaks this
        /// wiring.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.mainPanel = new Panel();
            this.previewPictureBox = new PictureBox();
            this.screenPictureBox = new PictureBox();
            this.colorPanel = new Panel();
            this.inputTextBox = new TextBox();
            this.cursorTimer = new System.Windows.Forms.Timer(this.components);
            this.zoomInButton = new ToolButton();
            this.btnBrush = new ToolButton();
            this.btnLine = new ToolButton();
            this.colorBox = new ColorBox();
            this.rotateButton = new ToolButton();
            this.textButton = new ToolButton();
            this.copyButton = new ToolButton();
            this.cancelButton = new ToolButton();
            this.pinButton = new ToolButton();
            this.printButton = new ToolButton();
            this.arrowButton = new ToolButton();
            this.btnArrow = new ToolButton();
            this.btnRectangle = new ToolButton();
            this.btnEllipse = new ToolButton();
            this.imageProcessBox = new ImageProcessBox();
            this.mainPanel.SuspendLayout();
            ((ISupportInitialize)this.previewPictureBox).BeginInit();
            ((ISupportInitialize)this.screenPictureBox).BeginInit();
            this.colorPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainPanel
            // 
            this.mainPanel.Controls.Add(this.rotateButton);
            this.mainPanel.Controls.Add(this.previewPictureBox);
            this.mainPanel.Controls.Add(this.screenPictureBox);
            this.mainPanel.Controls.Add(this.textButton);
            this.mainPanel.Controls.Add(this.copyButton);
            this.mainPanel.Controls.Add(this.cancelButton);
            this.mainPanel.Controls.Add(this.pinButton);
            this.mainPanel.Controls.Add(this.printButton);
            this.mainPanel.Controls.Add(this.arrowButton);
            this.mainPanel.Controls.Add(this.btnArrow);
            this.mainPanel.Controls.Add(this.btnRectangle);
            this.mainPanel.Controls.Add(this.btnEllipse);
            this.mainPanel.Location = new Point(12, 83);
            this.mainPanel.Name = "mainPanel";
            this.mainPanel.Size = new Size(321, 25);
            this.mainPanel.TabIndex = 1;
            // 
            // previewPictureBox
            // 
            this.previewPictureBox.Image = global::CCWin.Properties.Resources.separator;
            this.previewPictureBox.Location = new Point(226, 5);
            this.previewPictureBox.Name = "previewPictureBox";
            this.previewPictureBox.Size = new Size(1, 17);
            this.previewPictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
            this.previewPictureBox.TabIndex = 10;
            this.previewPictureBox.TabStop = false;
            // 
            // screenPictureBox
            // 
            this.screenPictureBox.Image = global::CCWin.Properties.Resources.separator;
            this.screenPictureBox.Location = new Point(138, 6);
            this.screenPictureBox.Name = "screenPictureBox";
            this.screenPictureBox.Size = new Size(1, 17);
            this.screenPictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
            this.screenPictureBox.TabIndex = 9;
            this.screenPictureBox.TabStop = false;
            // 
            // colorPanel
            // 
            this.colorPanel.Controls.Add(this.zoomInButton);
            this.colorPanel.Controls.Add(this.btnBrush);
            this.colorPanel.Controls.Add(this.btnLine);
            this.colorPanel.Controls.Add(this.colorBox);
            this.colorPanel.Location = new Point(12, 114);
            this.colorPanel.Name = "colorPanel";
            this.colorPanel.Size = new Size(250, 32);
            this.colorPanel.TabIndex = 2;
            // 
            // inputTextBox
            // 
            this.inputTextBox.Location = new Point(12, 24);
            this.inputTextBox.Multiline = true;
            this.inputTextBox.Name = "inputTextBox";
            this.inputTextBox.Size = new Size(100, 19);
            this.inputTextBox.TabIndex = 3;
            this.inputTextBox.TextChanged += new EventHandler(this.ResizeTextInput);
            this.inputTextBox.FontChanged += new EventHandler(this.UpdateFontSize);
            this.inputTextBox.Validating += new CancelEventHandler(this.ValidateTextInput);
            // 
            // cursorTimer
            // 
            this.cursorTimer.Tick += new EventHandler(this.PositionPreviewAtCursor);
            // 
            // zoomInButton
            // 
            this.zoomInButton.BtnImage = global::CCWin.Properties.Resources.zoomInButton;
            this.zoomInButton.IsSelected = true;
            this.zoomInButton.IsSelectedBtn = true;
            this.zoomInButton.IsSingleSelectedBtn = true;
            this.zoomInButton.Location = new Point(3, 6);
            this.zoomInButton.Name = "zoomInButton";
            this.zoomInButton.Size = new Size(21, 21);
            this.zoomInButton.TabIndex = 4;
            // 
            // btnBrush
            // 
            this.btnBrush.BtnImage = global::CCWin.Properties.Resources.btnBrush;
            this.btnBrush.IsSelected = false;
            this.btnBrush.IsSelectedBtn = true;
            this.btnBrush.IsSingleSelectedBtn = true;
            this.btnBrush.Location = new Point(57, 6);
            this.btnBrush.Name = "btnBrush";
            this.btnBrush.Size = new Size(21, 21);
            this.btnBrush.TabIndex = 3;
            // 
            // btnLine
            // 
            this.btnLine.BtnImage = global::CCWin.Properties.Resources.btnLine;
            this.btnLine.IsSelected = false;
            this.btnLine.IsSelectedBtn = true;
            this.btnLine.IsSingleSelectedBtn = true;
            this.btnLine.Location = new Point(30, 6);
            this.btnLine.Name = "btnLine";
            this.btnLine.Size = new Size(21, 21);
            this.btnLine.TabIndex = 2;
            // 
            // colorBox
            // 
            this.colorBox.Location = new Point(85, 0);
            this.colorBox.Name = "colorBox";
            this.colorBox.Size = new Size(165, 35);
            this.colorBox.TabIndex = 0;
            this.colorBox.Text = "colorBox";
            // 
            // rotateButton
            // 
            this.rotateButton.BtnImage = global::CCWin.Properties.Resources.rotateButton;
            this.rotateButton.IsSelected = false;
            this.rotateButton.IsSelectedBtn = false;
            this.rotateButton.IsSingleSelectedBtn = false;
            this.rotateButton.Location = new Point(172, 3);
            this.rotateButton.Name = "rotateButton";
            this.rotateButton.Size = new Size(21, 21);
            this.rotateButton.TabIndex = 11;
            this.rotateButton.Click += new EventHandler(this.OnEditClick);
            // 
            // textButton
            // 
            this.textButton.BtnImage = global::CCWin.Properties.Resources.textButton;
            this.textButton.IsSelected = false;
            this.textButton.IsSelectedBtn = false;
            this.textButton.IsSingleSelectedBtn = false;
            this.textButton.Location = new Point(260, 3);
            this.textButton.Name = "textButton";
            this.textButton.Size = new Size(68, 21);
            this.textButton.TabIndex = 8;
            this.textButton.Text = "Finish";
            this.textButton.Click += new EventHandler(this.OnCloseClick);
            // 
            // copyButton
            // 
            this.copyButton.BtnImage = global::CCWin.Properties.Resources.copyButton;
            this.copyButton.IsSelected = false;
            this.copyButton.IsSelectedBtn = false;
            this.copyButton.IsSingleSelectedBtn = false;
            this.copyButton.Location = new Point(233, 3);
            this.copyButton.Name = "copyButton";
            this.copyButton.Size = new Size(21, 21);
            this.copyButton.TabIndex = 7;
            // 
            // cancelButton
            // 
            this.cancelButton.BtnImage = global::CCWin.Properties.Resources.cancelButton;
            this.cancelButton.IsSelected = false;
            this.cancelButton.IsSelectedBtn = false;
            this.cancelButton.IsSingleSelectedBtn = false;
            this.cancelButton.Location = new Point(199, 3);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(21, 21);
            this.cancelButton.TabIndex = 6;
            this.cancelButton.Click += new EventHandler(this.OnSaveClick);
            // 
            // pinButton
            // 
            this.pinButton.BtnImage = global::CCWin.Properties.Resources.pinButton;
            this.pinButton.IsSelected = false;
            this.pinButton.IsSelectedBtn = false;
            this.pinButton.IsSingleSelectedBtn = false;
            this.pinButton.Location = new Point(145, 3);
            this.pinButton.Name = "pinButton";
            this.pinButton.Size = new Size(21, 21);
            this.pinButton.TabIndex = 5;
            this.pinButton.Click += new EventHandler(this.UndoLastStep);
            // 
            // printButton
            // 
            this.printButton.BtnImage = global::CCWin.Properties.Resources.printButton;
            this.printButton.IsSelected = false;
            this.printButton.IsSelectedBtn = true;
            this.printButton.IsSingleSelectedBtn = false;
            this.printButton.Location = new Point(111, 3);
            this.printButton.Name = "printButton";
            this.printButton.Size = new Size(21, 21);
            this.printButton.TabIndex = 4;
            // 
            // arrowButton
            // 
            this.arrowButton.BtnImage = global::CCWin.Properties.Resources.arrowButton;
            this.arrowButton.IsSelected = false;
            this.arrowButton.IsSelectedBtn = true;
            this.arrowButton.IsSingleSelectedBtn = false;
            this.arrowButton.Location = new Point(84, 3);
            this.arrowButton.Name = "arrowButton";
            this.arrowButton.Size = new Size(21, 21);
            this.arrowButton.TabIndex = 3;
            // 
            // btnArrow
            // 
            this.btnArrow.BtnImage = global::CCWin.Properties.Resources.btnArrow;
            this.btnArrow.IsSelected = false;
            this.btnArrow.IsSelectedBtn = true;
            this.btnArrow.IsSingleSelectedBtn = false;
            this.btnArrow.Location = new Point(57, 3);
            this.btnArrow.Name = "btnArrow";
            this.btnArrow.Size = new Size(21, 21);
            this.btnArrow.TabIndex = 2;
            // 
            // btnRectangle
            // 
            this.btnRectangle.BtnImage = global::CCWin.Properties.Resources.btnRectangle;
            this.btnRectangle.IsSelected = false;
            this.btnRectangle.IsSelectedBtn = true;
            this.btnRectangle.IsSingleSelectedBtn = false;
            this.btnRectangle.Location = new Point(30, 3);
            this.btnRectangle.Name = "btnRectangle";
            this.btnRectangle.Size = new Size(21, 21);
            this.btnRectangle.TabIndex = 1;
            // 
            // btnEllipse
            // 
            this.btnEllipse.BtnImage = global::CCWin.Properties.Resources.btnEllipse;
            this.btnEllipse.IsSelected = false;
            this.btnEllipse.IsSelectedBtn = true;
            this.btnEllipse.IsSingleSelectedBtn = false;
            this.btnEllipse.Location = new Point(3, 3);
            this.btnEllipse.Name = "btnEllipse";
            this.btnEllipse.Size = new Size(21, 21);
            this.btnEllipse.TabIndex = 0;
            // 
            // imageProcessBox
            // 
            this.imageProcessBox.BackColor = Color.Black;
            this.imageProcessBox.BaseImage = null;
            this.imageProcessBox.Cursor = Cursors.Default;
            this.imageProcessBox.Dock = DockStyle.Fill;
            this.imageProcessBox.DotColor = Color.Yellow;
            this.imageProcessBox.Location = new Point(0, 0);
            this.imageProcessBox.Name = "imageProcessBox";
            this.imageProcessBox.Size = new Size(363, 247);
            this.imageProcessBox.TabIndex = 0;
            this.imageProcessBox.Text = "imageProcessBox";
            this.imageProcessBox.Paint += new PaintEventHandler(this.OnPaintCanvas);
            this.imageProcessBox.DoubleClick += new EventHandler(this.OnConfirmClick);
            this.imageProcessBox.MouseDown += new MouseEventHandler(this.OnImageMouse);
            this.imageProcessBox.MouseMove += new MouseEventHandler(this.CanvasMouseDown);
            this.imageProcessBox.MouseUp += new MouseEventHandler(this.CanvasMouseUp);
            // 
            // FrmCapture
            // 
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(363, 247);
            this.Controls.Add(this.inputTextBox);
            this.Controls.Add(this.colorPanel);
            this.Controls.Add(this.mainPanel);
            this.Controls.Add(this.imageProcessBox);
            this.Name = "FrmCapture";
            this.Text = "FrmCapture";
            this.Load += new EventHandler(this.HandleLoad);
            this.mainPanel.ResumeLayout(false);
            this.mainPanel.PerformLayout();
            ((ISupportInitialize)this.previewPictureBox).EndInit();
            ((ISupportInitialize)this.screenPictureBox).EndInit();
            this.colorPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
