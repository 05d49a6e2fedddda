/*
 * Extends the rich-text box into a chat box that holds pictures and emotion images as embedded OLE
 * objects alongside text, and can turn its content into a ChatBoxContent and rebuild it from one.
 * Objects are added through a RichObjectHost, which is created on first use once the window handle
 * exists. Each object carries a user value: an emotion id from the table given to Initialize, or
 * 10000 for any other picture. GetContent, Clear and AppendChatBoxContent all rely on that split.
 * Mouse handlers find the embedded control under a point with HitControl and record it in the
 * Select... properties, while right presses pick one of four context menus by ContextMenuMode.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Text;
using System.ComponentModel;
using System.Collections.Generic;
using System.Diagnostics;
using CCWin.Win32;
using CCWin.SkinControl.Internals;
namespace CCWin.SkinControl
{
    [ToolboxBitmap(typeof(RichTextBox))]
    public partial class SkinChatRichTextBox : RichTextBox
    {
        /// <summary>
        /// 当文件（夹）拖放到控件内时，触发此事件。
        /// </summary>
        [Category("Skin")]
        [Description("当文件（夹）拖放到控件内时，触发此事件。")]
        public event CbGeneric<string[]> FileOrFolderDragDrop;

        /// <summary>
        /// Rich-edit messages that set or read character formatting; with wParam set to
        /// SCF_SELECTION they act on the current selection only.
        /// </summary>
        private const int EM_SETCHARFORMAT = 0x444;
        private const int EM_GETCHARFORMAT = 0x43A;
        /// <summary>
        /// CFM_LINK is the mask bit naming the link attribute and CFE_LINK the matching effect bit;
        /// both are 0x20, and the mask decides whether the effect bit is applied or read at all.
        /// </summary>
        private const uint CFM_LINK = 0x20;
        private const uint CFE_LINK = 0x20;
        private const int SCF_SELECTION = 1;

        /// <summary>
        /// Maps an emotion id to its image; InsertDefaultEmotion looks ids up here, and the id is
        /// stored with the embedded object so GetContent can report it back.
        /// </summary>
        private Dictionary<uint, Image> _defaultEmotions;

        private IContainer components;
        private ContextMenuStrip contextMenuStripInput;
        private ToolStripMenuItem menuItemCopy;
        private ToolStripMenuItem menuItemPaste;
        private ToolStripMenuItem menuItemInsertImage;
        private ContextMenuStrip contextMenuStripImage;
        private ToolStripMenuItem menuItemCopyImg;
        private ToolStripMenuItem menuItemSave;
        private ToolStripMenuItem menuItemViewImage;
        private ToolStripMenuItem menuItemEmptyAll;
        private ContextMenuStrip contextMenuStripOutput;
        private ToolStripMenuItem menuItemClearOutput;
        private ContextMenuStrip contextMenuStripOutputText;
        private ToolStripMenuItem menuItemCopyText;

        /// <summary>
        /// Picture that was under the last right press, or null when text was the target; the copy,
        /// save and view menu handlers read it.
        /// </summary>
        private Image _selectImage;

        private ChatBoxContextMenuMode _contextMenuMode;

        /// <summary>
        /// Reused by ListControl, which clears and refills it on every read.
        /// </summary>
        private List<Control> _controlList;

        /// <summary>
        /// Stays null until GetIRichEditOle is called after the window handle exists.
        /// </summary>
        private RichObjectHost _richEditOle;

        /// <summary>
        /// 当控件在接受文件（夹）时，将触发此事件。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void SkinChatRichTextBox_DragDrop(object sender, DragEventArgs e)
        {
            // Only file drops are handled, and a null or empty file list raises nothing; these
            // handlers run only once a caller sets AllowDrop to true, since the constructor turns
            // it off.
            if (!e.Data.GetDataPresent(DataFormats.FileDrop))
                return;
            string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
            if (files == null)
                return;
            if (files.Length == 0)
                return;
            if (FileOrFolderDragDrop != null)
            {
                FileOrFolderDragDrop(files);
            }
        }

        /// <summary>
        /// 当控件检查被拖拽区域时，将触发此事件。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void SkinChatRichTextBox_DragEnter(object sender, DragEventArgs e)
        {
            // The copy cursor is shown only for file lists, so no other data can be dropped.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// 快捷菜单的模式。
        /// </summary>
        [Category("Skin")]
        [Description("快捷菜单的模式。")]
        [DefaultValue(typeof(ChatBoxContextMenuMode), "ForInput")]
        public ChatBoxContextMenuMode ContextMenuMode
        {
            get { return _contextMenuMode; }
            set { _contextMenuMode = value; }
        }

        /// <summary>
        /// 双击图片时，是否弹出图片预览窗。
        /// </summary>
        [Category("Skin")]
        [Description("双击图片时，是否弹出图片预览窗。")]
        [DefaultValue(typeof(bool), "true")]
        public bool PopoutImageWhenDoubleClick { get; set; }

        /// <summary>
        /// 背景是否透明。
        /// </summary>
        bool isTrank = false;
        /// <summary>
        /// Read only by CreateParams when the window is created.
        /// </summary>
        [Category("Skin")]
        [Description("背景是否透明。")]
        [DefaultValue(typeof(bool), "false")]
        public bool IsTrank
        {
            get
            {
                return isTrank;
            }
            set
            {
                isTrank = value;
            }
        }
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // CreateParams is read when the window is created, so changing IsTrank later takes
                // effect only after the handle is recreated. The extra style and class name are
                // applied only when LoadLibrary succeeds; otherwise the default window class
                // stays.
                if (IsTrank)
                {
                    if (LoadLibrary(ResourceAccess.ResourceLoader.GetString(3974)) != IntPtr.Zero)
                    {
                        cp.ExStyle |= 0x20;
                        cp.ClassName = ResourceAccess.ResourceLoader.GetString(4002);
                    }
                }
                return cp;
            }
        }
        [System.Runtime.InteropServices.DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr LoadLibrary(string lpLibFileName);
        protected override void OnCreateControl()
        {
            // Hands the new window handle and the scroll-bar images to ScrollBarHelper before the
            // base method runs; the helper object is not kept in a field.
            new ScrollBarHelper(Handle,
               CCWin.Properties.Resources.VscrollUpNormal,
                   CCWin.Properties.Resources.VscrollDownNormal,
                   CCWin.Properties.Resources.VscrollThumbNormal,
                   CCWin.Properties.Resources.VscrollThumbMouseOver,
                   CCWin.Properties.Resources.VscrollThumbMouseDown,
                   CCWin.Properties.Resources.VscrollBack,
                   CCWin.Properties.Resources.VscrollDownNormal);
            base.OnCreateControl();
        }

        public void InsertLink(string text)
        {
            // Inserts at the caret; the overload below does the work.
            InsertLink(text, SelectionStart);
        }

        public void InsertLink(string text, int position)
        {
            // Sanity check on input
            if (position < 0 || position > this.Text.Length)
                throw new ArgumentOutOfRangeException(ResourceAccess.ResourceLoader.GetString(4028));

            // Position caret at specified insertion point
            this.SelectionStart = position;
            // Replaces the empty selection at position with the text, selects exactly those
            // characters to set the link effect, then puts the caret right after them. Example:
            // position 5 and a text of length 4 select characters 5 to 8 and leave the caret at 9.
            this.SelectedText = text;
            this.Select(position, text.Length);
            this.SetSelectionLink(true);
            this.Select(position + text.Length, 0);
        }

        public void InsertLink(string text, string hyperlink)
        {
            InsertLink(text, hyperlink, SelectionStart);
        }

        public void InsertLink(string text, string hyperlink, int position)
        {
            // Position may equal Text.Length, which appends at the end.
            if (position < 0 || position > this.Text.Length)
                throw new ArgumentOutOfRangeException(ResourceAccess.ResourceLoader.GetString(4028));

            // Position caret at specified insertion point
            this.SelectionStart = position;

            // Replace current selection with RTF
            this.SelectedRtf = ResourceAccess.ResourceLoader.GetString(4048) + text +
                                    ResourceAccess.ResourceLoader.GetString(4076) + hyperlink +
                                    ResourceAccess.ResourceLoader.GetString(4088);

            // The selection covers text.Length + hyperlink.Length + 1 characters from position,
            // and the caret ends right after that span. Example: text of length 4 and hyperlink of
            // length 10 at position 0 select 15 characters and leave the caret at 15.
            this.Select(position, text.Length + hyperlink.Length + 1);
            this.SetSelectionLink(true);

            // Deselect
            this.Select(position + text.Length + hyperlink.Length + 1, 0);
        }

        [DllImport("user32.DLL", CharSet = CharSet.Auto)]
        static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        public void SetSelectionLink(bool link)
        {
            // Clearing sends an effect of 0 with the link mask still set, which tells the control
            // to remove the attribute instead of leaving it unchanged.
            this.SetSelectionStyle(CFM_LINK, link ? CFE_LINK : 0);
        }

        public int GetSelectionLink()
        {
            // Returns -1, 0 or 1 as worked out in GetSelectionStyle.
            return this.GetSelectionStyle(CFM_LINK, CFE_LINK);
        }

        private void SetSelectionStyle(uint mask, uint effect)
        {
            // Builds a format structure in unmanaged memory with only the given mask and effect
            // bits, sends it for the selection and frees the buffer; attributes outside the mask
            // keep their current values.
            CharFormat2 charFormat = new CharFormat2();
            IntPtr wParam = new IntPtr(SCF_SELECTION);
            IntPtr lParam = Marshal.AllocCoTaskMem(Marshal.SizeOf(charFormat));
            // CbSize must hold the real marshaled size, because the control uses it to tell which
            // format structure it was given.
            charFormat.CbSize = (uint)Marshal.SizeOf(charFormat);
            charFormat.Mask = mask;
            charFormat.Effects = effect;
            Marshal.StructureToPtr(charFormat, lParam, false);
            SendMessage(Handle, EM_SETCHARFORMAT, wParam, lParam);
            Marshal.FreeCoTaskMem(lParam);
        }
        private int GetSelectionStyle(uint mask, uint effect)
        {
             // Reads the selection's format. It returns -1 when the control clears the mask bit
             // because the attribute is mixed across the selection, 0 when the attribute is off
             // throughout, and 1 when it is on throughout.
             CharFormat2 charFormat = default(CharFormat2);
             charFormat.CbSize = (uint)Marshal.SizeOf(charFormat);
             charFormat.FaceName = new char[32];
             IntPtr wParam = new IntPtr(SCF_SELECTION);
             IntPtr lParam = Marshal.AllocCoTaskMem(Marshal.SizeOf(charFormat));
             Marshal.StructureToPtr(charFormat, lParam, false);
             SendMessage(Handle, EM_GETCHARFORMAT, wParam, lParam);
             // The control fills the buffer in place, so the structure is read back from the same
             // pointer before the buffer is freed.
             charFormat = (CharFormat2)Marshal.PtrToStructure(lParam, typeof(CharFormat2));
             int result;
             if ((charFormat.Mask & mask) != mask)
             {
                 result = -1;
             }
             else if ((charFormat.Effects & effect) != effect)
             {
                 result = 0;
             }
             else
             {
                 result = 1;
             }
             Marshal.FreeCoTaskMem(lParam);
             return result;
        }

        public SkinChatRichTextBox()
        {
            // Defaults: an empty emotion table until Initialize is called, the input-style menu,
            // and picture preview on double-click.
            _defaultEmotions = new Dictionary<uint, Image>();
            _contextMenuMode = ChatBoxContextMenuMode.ForInput;
            this.PopoutImageWhenDoubleClick = true;
            _controlList = new List<Control>();
            InitializeChatBox(this);
            this.RegisterContextMenu(); //注册菜单

            this.SetStyle(ControlStyles.DoubleBuffer
                       | ControlStyles.AllPaintingInWmPaint
                       | ControlStyles.OptimizedDoubleBuffer
                       | ControlStyles.EnableNotifyMessage
                       | ControlStyles.ResizeRedraw, true);
            // Drag handlers are attached below, but drops stay off until a caller sets AllowDrop
            // to true.
            this.AllowDrop = false;

            this.DragDrop += this.SkinChatRichTextBox_DragDrop;
            this.DragEnter += this.SkinChatRichTextBox_DragEnter;
            //接收ctrl+v事件
            this.KeyDown += this.SkinChatRichTextBox_KeyDown;
            this.MouseDown += this.SkinChatRichTextBox_MouseDown;
            this.MouseMove += this.SkinChatRichTextBox_MouseMove;
            this.SizeChanged += this.SkinChatRichTextBox_SizeChanged;
            //双击事件
            this.DoubleClick += this.SkinChatRichTextBox_DoubleClick;
            //超链接的点击事件
            this.LinkClicked += this.SkinChatRichTextBox_LinkClicked;
        }

        /// <summary>
        /// 鼠标当前位置的控件
        /// </summary>
        public Control SelectControl { get; set; }
        /// <summary>
        /// 鼠标位置控件的左上角坐标
        /// </summary>
        public Point SelectControlPoint { get; set; }

        /// <summary>
        /// 鼠标位置控件对应的字符索引
        /// </summary>
        public int SelectControlIndex { get; set; }
        /// <summary>
        /// 获取富文本中的所有表情。
        /// </summary>
        public List<Control> ListControl
        {
            get
            {
                // Each read rebuilds the shared list from the objects embedded at that moment, so
                // a list returned earlier changes as well. The window handle must exist, since
                // GetIRichEditOle returns null before that.
                _controlList.Clear();
                List<REOBJECT> list = GetIRichEditOle().GetObjectList();
                for (int i = 0; i < list.Count; i++)
                {
                    Control _oCtrl = (Control)Marshal.GetObjectForIUnknown(list[i].poleobj);
                    _controlList.Add(_oCtrl);
                }
                return _controlList;
            }
        }
        /// <summary>
        /// 鼠标位置的控件
        /// </summary>
        /// <param name="location"></param>
        /// <returns></returns>
        private Control HitControl(Point location, bool selectControl)
        {
            // Takes the character index nearest the point and turns it back into a screen
            // position. That index is matched against the object list, and the control is kept
            // only if its rectangle at that position contains the point. With selectControl set,
            // the object's single character is also selected.
            int index = GetCharIndexFromPosition(location);

            Point start = GetPositionFromCharIndex(index);
            Control result = null;
            bool previous = false;
            Rectangle r;

            //
            // Look at all the object positions in the document and see if one matches.
            //
            List<REOBJECT> l = GetIRichEditOle().GetObjectList();

            for (int i = 0; i < l.Count; i++)
            {
                // An embedded object takes exactly one character. GetCharIndexFromPosition can
                // return either the object's own index or the index just after it, depending on
                // which half of the object the point falls in, so both are accepted; the index just
                // after an object counts only when the next object does not start there.
                if (l[i].posistion == index || l[i].posistion + 1 == index && (i + 1 == l.Count || l[i + 1].posistion != index))
                {
                    // SelectControl, SelectControlIndex and SelectControlPoint are set as soon as
                    // an object matches, even when the rectangle test below then returns null.
                    SelectControl = result = (Control)Marshal.GetObjectForIUnknown(l[i].poleobj);
                    if (l[i].posistion + 1 == index)
                    {
                        // When the index is the one after the object, the position found is that
                        // of the next character, so the object's left edge lies one control width
                        // earlier. Example: an object 24 wide whose next character is at x = 130
                        // starts at x = 106.
                        start = new Point(start.X - result.Width, start.Y);
                        previous = true;
                    }
                    SelectControlIndex = previous ? index - 1 : index;
                    SelectControlPoint = start;
                    break;
                }
            }

            if (result == null)
                return null;

            r = new Rectangle(start.X, start.Y, result.Width, result.Height);

            // Rejects points that map to an object's index but lie outside its box, such as empty
            // space past the end of a line.
            if (!r.Contains(location))
            {
                return null;
            }

            if (selectControl)
            {
                // Selects the one character that stands for the object.
                Select(previous ? index - 1 : index, 1);
            }

            return result;
        }

        private void SkinChatRichTextBox_MouseMove(object sender, MouseEventArgs e)
        {
            // Only moves with a button held are forwarded, with the point given relative to the
            // control's top-left corner.
            if (e.Button == MouseButtons.None)
                return;

            Control control = HitControl(e.Location, false);

            if (control == null)
                return;

            Point start = SelectControlPoint;
            Point m = new Point(e.Location.X - start.X, e.Location.Y - start.Y);

            if (control is RichTxtControl)
            {
                ((RichTxtControl)control).CtrlMouseMove(this, m, e);
            }
        }

        private void SkinChatRichTextBox_MouseDown(object sender, MouseEventArgs e)
        {
            // Selects the hit object, and a RichTxtControl gets the press at coordinates relative
            // to its own top-left corner.
            Control hitControl = HitControl(e.Location, true);

            if (hitControl != null)
            {
                Point start = SelectControlPoint;
                Point m = new Point(e.Location.X - start.X, e.Location.Y - start.Y);

                if (hitControl is RichTxtControl)
                {
                    ((RichTxtControl)hitControl).CtrlMouseDown(this, m, e);
                }
            }

            // Everything below is for the right button only; a menu is picked on each press so it
            // matches what was under the pointer.
            if (e.Button != MouseButtons.Right)
                return;

            if (ContextMenuMode == ChatBoxContextMenuMode.None)
            {
                // None also removes any menu set by an earlier press.
                this.ContextMenuStrip = null;
                return;
            }

            // The menu follows what this click hit: a picture, or else text.
            var selectControl = hitControl as GifBox;

            if (ContextMenuMode == ChatBoxContextMenuMode.ForInput)
            {
                // In input mode a picture counts as the target only when the selection holds no
                // visible text. Copy is shown only while text is selected, and Insert Image is
                // hidden for a read-only box.
                if (selectControl != null && string.IsNullOrEmpty(this.SelectedText.Trim()))
                {
                    _selectImage = selectControl.Image;
                }
                else
                {
                    _selectImage = null;
                }

                menuItemCopy.Visible = !string.IsNullOrEmpty(this.SelectedText);
                menuItemInsertImage.Visible = !this.ReadOnly;
                this.ContextMenuStrip = contextMenuStripInput;
            }
            else if (ContextMenuMode == ChatBoxContextMenuMode.ForOutput)
            {
                // Output mode picks the image menu for a picture, the clear menu when nothing is
                // selected, and the copy-text menu when text is selected.
                if (selectControl != null)
                {
                    _selectImage = selectControl.Image;
                    this.ContextMenuStrip = contextMenuStripImage;
                }
                else if (string.IsNullOrEmpty(this.SelectedText))
                {
                    _selectImage = null;
                    this.ContextMenuStrip = contextMenuStripOutput;
                }
                else
                {
                    _selectImage = null;
                    this.ContextMenuStrip = contextMenuStripOutputText;
                }
            }
        }

        private void SkinChatRichTextBox_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            // Only links that begin with one of the two configured prefixes are opened with
            // Process.Start; any other link is ignored.
            if (e.LinkText.StartsWith(ResourceAccess.ResourceLoader.GetString(4100))
                || e.LinkText.StartsWith(ResourceAccess.ResourceLoader.GetString(4112)))
            {
                Process.Start(e.LinkText);
            }
        }

        private void SkinChatRichTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Only a clipboard image is taken over, and only by a box that is not read-only; plain
            // text falls through to the default Ctrl+V.
            if (e.Control && e.KeyCode == Keys.V && !this.ReadOnly && Clipboard.ContainsImage())
            {
                Image img = Clipboard.GetImage();
                if (img != null)
                {
                    InsertImage(img);
                }
                e.Handled = true;
            }
        }

        private void SkinChatRichTextBox_SizeChanged(object sender, EventArgs e)
        {
            // Returns early before the handle exists, since there is no object host yet. Otherwise
            // each picture is resized from its image's own size against the new width. Pictures
            // therefore shrink when the box narrows and grow back, up to full size, when it
            // widens.
            if (GetIRichEditOle() == null)
                return;

            var _oCtrlList = GetIRichEditOle().GetObjectList();

            for (int i = 0; i < _oCtrlList.Count; i++)
            {
                Control _oCtrl = (Control)Marshal.GetObjectForIUnknown(_oCtrlList[i].poleobj);

                if (_oCtrl is GifBox)
                {
                    GifBox g = (GifBox)_oCtrl;
                    g.Size = GetImageDisplaySize(g.Image.Size);
                }
            }

        }
        private void SkinChatRichTextBox_DoubleClick(object sender, EventArgs b)
        {
            try
            {
                if (!PopoutImageWhenDoubleClick)
                {
                    return;
                }

                // The arguments are used as mouse arguments for the hit test; when they are not,
                // nothing happens.
                var e = b as MouseEventArgs;

                if (e == null)
                {
                    return;
                }

                var c = HitControl(e.Location, true);

                if (c is GifBox)
                {
                    var selectControl = c == null ? null : (GifBox)c;

                    if (selectControl == null)
                        return;

                    // A Tag marks a picture added through InsertImage; emotions have none and open
                    // on their own in ImageForm.
                    if (selectControl.Tag != null)
                    {
                        // Lists every foreign image in the order GetContent yields them.
                        // customIndex becomes the slot of the entry whose key equals the clicked
                        // object's character index, and stays 0 if no key matches. Example: keys
                        // 3, 9 and 15 with a click at index 9 give customIndex 1.
                        int customIndex = 0;
                        List<Image> list = new List<Image>();
 
                        foreach (KeyValuePair<uint, Image> item in GetContent().ForeignImageDictionary)
                        {
                            if ((uint)SelectControlIndex == item.Key)
                            {
                                customIndex = list.Count;
                            }

                            list.Add(item.Value);
                        }

                        // A viewer window with the configured title is reused, given the new list
                        // and index and activated; otherwise a new one is shown, owned by this
                        // box.
                        IntPtr ptrWnd = NativeMethods.FindWindow(null, ResourceAccess.ResourceLoader.GetString(2744));
                        if (ptrWnd != IntPtr.Zero)
                        {                        
                            FrmPrintscreen frmPrintscreen = (FrmPrintscreen)Control.FromHandle(ptrWnd);
                            frmPrintscreen.ListImg = list;
                            frmPrintscreen.Index = customIndex;
                            frmPrintscreen.Activate();
                        }
                        else
                        {
                            FrmPrintscreen frmPrintscreen = new FrmPrintscreen(list, customIndex);
                            frmPrintscreen.Show(this);
                        }
                    }
                    else
                    {
                        ImageForm imgPortraitFrm = new ImageForm(selectControl.Image);
                        imgPortraitFrm.Show();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in the preview path is shown in a message box and goes no further.
                MessageBox.Show(ex.Message);
                return;
            }
        }

        private string GetSaveFilePath(string title, string fileName, string initialDirectory)
        {
            // Shows a save dialog filtered to the file name's extension and returns the chosen
            // path, or null when cancelled. Overwrite prompting is off, so an existing file can be
            // picked without a warning.
            string extension = Path.GetExtension(fileName);
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = string.Format(ResourceAccess.ResourceLoader.GetString(4124), extension);
            saveFileDialog.FileName = fileName;
            saveFileDialog.InitialDirectory = initialDirectory;
            saveFileDialog.OverwritePrompt = false;
            if (title != null)
            {
                saveFileDialog.Title = title;
            }
            DialogResult dialogResult = saveFileDialog.ShowDialog();
            if (dialogResult == DialogResult.OK)
            {
                return saveFileDialog.FileName;
            }
            return null;
        }

        private string GetOpenFilePath(string title, string initialDirectory, params string[] extendNames)
        {
            // Builds the filter from resource strings in two parts. The first loop writes every
            // extension into the description part, with a separator between entries and a closing
            // string after the last. The second loop repeats them as the pattern part, with
            // separators only between entries. With no extensions, only the opening and middle
            // strings are used.
            StringBuilder filter = new StringBuilder(ResourceAccess.ResourceLoader.GetString(4856));
            for (int i = 0; i < extendNames.Length; i++)
            {
                filter.Append(ResourceAccess.ResourceLoader.GetString(4862));
                filter.Append(extendNames[i]);
                if (i < extendNames.Length - 1)
                {
                    filter.Append(ResourceAccess.ResourceLoader.GetString(4868));
                }
                else
                {
                    filter.Append(ResourceAccess.ResourceLoader.GetString(4874));
                }
            }
            filter.Append(ResourceAccess.ResourceLoader.GetString(4880));
            for (int i = 0; i < extendNames.Length; i++)
            {
                filter.Append(ResourceAccess.ResourceLoader.GetString(4862));
                filter.Append(extendNames[i]);
                if (i < extendNames.Length - 1)
                {
                    filter.Append(ResourceAccess.ResourceLoader.GetString(4868));
                }
            }

            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = filter.ToString();
            openFileDialog.FileName = "";
            openFileDialog.InitialDirectory = initialDirectory;
            if (title != null)
            {
                openFileDialog.Title = title;
            }
            // Returns the chosen file, which must exist, or null when cancelled.
            openFileDialog.CheckFileExists = true;
            openFileDialog.CheckPathExists = true;
            DialogResult dialogResult = openFileDialog.ShowDialog();
            if (dialogResult == DialogResult.OK)
            {
                return openFileDialog.FileName;
            }
            return null;
        }

        private RichObjectHost GetIRichEditOle(){
            // Created on first use because the host needs a live window; until the handle exists
            // this returns null.
            if (this._richEditOle == null&&base.IsHandleCreated) {
                this._richEditOle = new RichObjectHost(this);
            }
            return this._richEditOle;
        }

        public void Initialize(Dictionary<uint, Image> defaultEmotions)
        {
            // A null table is replaced by an empty one, so a later lookup fails with a missing key
            // rather than a null reference.
            _defaultEmotions = defaultEmotions ?? new Dictionary<uint, Image>();
        }

        /// <summary>
        /// 添加控件。
        /// </summary>
        /// <param name="_oCtrl"></param>
        public void InsertControl(Control _oCtrl)
        {
            GetIRichEditOle().ForInsertControl(_oCtrl);
        }

        public void InsertControl(Control _oCtrl, int _nPostion, uint dwUser)
        {
            GetIRichEditOle().InsertControl(_oCtrl, _nPostion, dwUser);
        }

        public void InsertDefaultEmotion(uint emotionID)
        {
            // Appends at the end of the text, not at the caret.
            InsertDefaultEmotion(emotionID, TextLength);
        }

        public void InsertDefaultEmotion(uint emotionID, int position)
        {
            try
            {
                // An id missing from the table throws here and ends in a message box, with nothing
                // inserted.
                var defaultEmotion = _defaultEmotions[emotionID];

                GifBox pictureBox = new GifBox();
                pictureBox.Cursor = Cursors.Hand;
                pictureBox.BackColor = BackColor;
                pictureBox.Size = GetImageDisplaySize(defaultEmotion.Size);
                pictureBox.Image = defaultEmotion;
                
                // The emotion id is stored as the object's user value; GetContent reads it back to
                // tell emotions from other pictures.
                GetIRichEditOle().InsertControl(pictureBox, position, emotionID);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return;
            }
        }

        public GifBox InsertImage(Image image)
        {
            // Appends at the end of the text, not at the caret.
            return InsertImage(image, TextLength);
        }

        public GifBox InsertImage(Image image, int position)
        {
            var pictureBox = new GifBox();

            try
            {
                pictureBox.Cursor = Cursors.Hand;
                pictureBox.BackColor = BackColor;
                pictureBox.Size = GetImageDisplaySize(image.Size); //调整为适合当前显示的大小
                pictureBox.Image = image;
                // The Tag holds the insert position; a Tag marks a picture for the double-click
                // handler, which finds it among all the pictures by its current position.
                pictureBox.Tag = position;
                // 10000 is the user value that GetContent and Clear use to recognise pictures
                // added here.
                GetIRichEditOle().InsertControl(pictureBox, position, 10000);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            // The box is returned even when insertion failed and a message was shown.
            return pictureBox;
        }

        /// <summary>
        /// 按照设置的最大宽高,获取最合适的图片长款
        /// </summary>
        /// <returns></returns>
        private Size GetImageDisplaySize(Size size)
        {
            // Only the width is limited, to the control's width less 20. Wider images are scaled
            // down keeping their aspect ratio, using integer division, and narrower ones are
            // returned unchanged. Example: in a box 420 wide, maxWidth is 400, so 800×600 becomes
            // 400×300 while 300×200 stays as it is.
            int maxWidth = Width - 20, maxHeight = 0;
            if (size.Width > maxWidth)
            {
                maxHeight = size.Height * maxWidth / size.Width;
                return new Size(maxWidth, maxHeight);
            }
            return size;
        }

        /// <summary>
        /// 插入富文本
        /// </summary>
        /// <param name="_rtf"></param>
        /// <returns></returns>
        public void AppendRtf(string _rtf)
        {
            try
            {
                // Setting SelectedRtf on the empty range at the end appends the RTF there; Update
                // repaints before the caret is moved.
                Select(TextLength, 0);
                this.SelectedRtf = _rtf;
                Update();
                Select(Rtf.Length, 0);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return;
            }
        }
        public ChatBoxContent GetContent()
        {
            // Text comes from Text, where each embedded object takes one character at its
            // position. Every object's position goes into PicturePositions. Objects with a user
            // value other than 10000 are recorded as emotion ids, and the rest are read back as
            // GifBox so their images can be recorded.
            var chatBoxContent = new ChatBoxContent(Text, Font, ForeColor);

            var _oCtrlList = GetIRichEditOle().GetObjectList();

            for (int i = 0; i < _oCtrlList.Count; i++)
            {
                uint pos = (uint)_oCtrlList[i].posistion;
                chatBoxContent.PicturePositions.Add(pos);

                if (_oCtrlList[i].dwUser != 10000)  //这是默认表情
                {
                    chatBoxContent.AddEmotion(pos, _oCtrlList[i].dwUser);
                    continue;
                }
                else
                {
                    GifBox gif = (GifBox)Marshal.GetObjectForIUnknown(_oCtrlList[i].poleobj);
                    chatBoxContent.AddForeignImage(pos, gif.Image);
                }
            }

            return chatBoxContent;
        }
        
        public void AppendRichText(string textContent, Font font, Color color)
        {
            try
            {
                // The length before appending marks where the new text starts. Only that text gets
                // the colour, and the font too when font is not null.
                int len = Text.Length;
                this.AppendText(textContent);
                Select(len, textContent.Length);
                SelectionColor = color;
                if (font != null)
                {
                    SelectionFont = font;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return;
            }
        }

        public void AppendChatBoxContent(ChatBoxContent content)
        {
            try
            {
                // Nothing is appended for null content or null text.
                if ((content == null) || (content.Text == null)) { return; }
                int len = Text.Length;

                if (content.EmotionDictionary != null)
                {
                    string _text = content.Text;
                    // Gathers emotion and image positions into one sorted list; each position is a
                    // character in Text that stood for an object.
                    List<uint> _list = new List<uint>((IEnumerable<uint>)content.EmotionDictionary.Keys);
                    List<uint> _listPositions = new List<uint>();
                    _listPositions.AddRange(_list);
                    foreach (uint key in content.ForeignImageDictionary.Keys)
                    {
                        _listPositions.Add(key); 
                    }

                    _listPositions.Sort();

                    //先将替换的文字移开
                    for (int i = _listPositions.Count - 1; i >= 0; i--)
                    {
                        // Removing from the highest position down keeps lower positions valid, and
                        // objects are then inserted in ascending order at len + pos, so each lands
                        // back at its offset. Example: "ab#c#" with objects at 2 and 4 becomes
                        // "abc"; inserting at 2 gives "ab#c", and then at 4 gives "ab#c#".
                        _text = _text.Remove((int)_listPositions[i], 1);
                    }
                    this.AppendText(_text);//添加文本内容
                    for (int i = 0; i < _listPositions.Count; i++)
                    {
                        uint pos = _listPositions[i];

                        // A position found among the emotion keys becomes a default emotion; any
                        // other position is looked up in ForeignImageDictionary.
                        if (_list.Contains(pos))
                        {
                            //插入默认表情
                            InsertDefaultEmotion(content.EmotionDictionary[pos], (int)(len + pos));
                        }
                        else
                        {
                            //只有图片
                            InsertImage(content.ForeignImageDictionary[pos], (int)(len + pos));
                        }
                    }
                }
                else
                {
                    this.AppendText(content.Text);//直接添加文本内容
                }

                // Colour and font are applied over content.Text.Length characters from len, which
                // span the appended text and objects together.
                Select(len, content.Text.Length);
                SelectionColor = content.Color;

                if (content.Font != null)
                    SelectionFont = content.Font;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return;
            }

        }

        public new void Clear()
        {
            try
            {
                // Disposes each picture added through InsertImage (user value 10000) before
                // clearing, and skips emotion objects. Because this hides the base method rather
                // than overriding it, a call made through a base-class reference runs only the
                // base Clear.
                var _oCtrlList = GetIRichEditOle().GetObjectList();

                for (int i = 0; i < _oCtrlList.Count; i++)
                {
                    if (_oCtrlList[i].dwUser != 10000)
                        continue;

                    GifBox gif = (GifBox)Marshal.GetObjectForIUnknown(_oCtrlList[i].poleobj);
                    gif.Dispose();
                }

                base.Clear();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return;
            }
        }

        private void RegisterContextMenu()
        {
            // Builds four context menus under one components container: input (copy, paste, insert
            // image), image (copy, save, view, clear all), output (clear) and output text (copy).
            // Layout is suspended while items are added and resumed at the end.
            this.components = new Container();
            this.contextMenuStripInput = new ContextMenuStrip(this.components);
            this.menuItemCopy = new ToolStripMenuItem();
            this.menuItemPaste = new ToolStripMenuItem();
            this.menuItemInsertImage = new ToolStripMenuItem();
            this.contextMenuStripImage = new ContextMenuStrip(this.components);
            this.menuItemCopyImg = new ToolStripMenuItem();
            this.menuItemSave = new ToolStripMenuItem();
            this.menuItemViewImage = new ToolStripMenuItem();
            this.menuItemEmptyAll = new ToolStripMenuItem();
            this.contextMenuStripOutput = new ContextMenuStrip(this.components);
            this.menuItemClearOutput = new ToolStripMenuItem();
            this.contextMenuStripOutputText = new ContextMenuStrip(this.components);
            this.menuItemCopyText = new ToolStripMenuItem();
            this.contextMenuStripInput.SuspendLayout();
            this.contextMenuStripImage.SuspendLayout();
            this.contextMenuStripOutput.SuspendLayout();
            this.contextMenuStripOutputText.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStripInput
            // 
            this.contextMenuStripInput.Items.AddRange(new ToolStripItem[] {
            this.menuItemCopy,
            this.menuItemPaste,
            this.menuItemInsertImage});
            this.contextMenuStripInput.Name = ResourceAccess.ResourceLoader.GetString(4170);
            this.contextMenuStripInput.Size = new System.Drawing.Size(125, 70);
            // 
            // menuItemCopy
            // 
            this.menuItemCopy.Name = ResourceAccess.ResourceLoader.GetString(4208);
            this.menuItemCopy.Size = new System.Drawing.Size(124, 22);
            this.menuItemCopy.Text = ResourceAccess.ResourceLoader.GetString(4248);
            this.menuItemCopy.Click += new System.EventHandler(this.menuItemCopy_Click);
            // 
            // menuItemPaste
            // 
            this.menuItemPaste.Name = ResourceAccess.ResourceLoader.GetString(4256);
            this.menuItemPaste.Size = new System.Drawing.Size(124, 22);
            this.menuItemPaste.Text = ResourceAccess.ResourceLoader.GetString(4296);
            this.menuItemPaste.Click += new System.EventHandler(this.menuItemPaste_Click);
            // 
            // menuItemInsertImage
            // 
            this.menuItemInsertImage.Name = ResourceAccess.ResourceLoader.GetString(4304);
            this.menuItemInsertImage.Size = new System.Drawing.Size(124, 22);
            this.menuItemInsertImage.Text = ResourceAccess.ResourceLoader.GetString(4344);
            this.menuItemInsertImage.Click += new System.EventHandler(this.menuItemInsertImage_Click);
            // 
            // contextMenuStripImage
            // 
            this.contextMenuStripImage.Items.AddRange(new ToolStripItem[] {
            this.menuItemCopyImg,
            this.menuItemSave,
            this.menuItemViewImage,
            this.menuItemEmptyAll});
            this.contextMenuStripImage.Name = ResourceAccess.ResourceLoader.GetString(4356);
            this.contextMenuStripImage.Size = new System.Drawing.Size(137, 92);
            // 
            // menuItemCopyImg
            // 
            this.menuItemCopyImg.Name = ResourceAccess.ResourceLoader.GetString(4394);
            this.menuItemCopyImg.Size = new System.Drawing.Size(136, 22);
            this.menuItemCopyImg.Text = ResourceAccess.ResourceLoader.GetString(4248);
            this.menuItemCopyImg.Click += new System.EventHandler(this.menuItemCopyImg_Click);
            // 
            // menuItemSave
            // 
            this.menuItemSave.Name = ResourceAccess.ResourceLoader.GetString(4434);
            this.menuItemSave.Size = new System.Drawing.Size(136, 22);
            this.menuItemSave.Text = ResourceAccess.ResourceLoader.GetString(4474);
            this.menuItemSave.Click += new System.EventHandler(this.menuItemSave_Click);
            // 
            // menuItemViewImage
            // 
            this.menuItemViewImage.Name = ResourceAccess.ResourceLoader.GetString(4484);
            this.menuItemViewImage.Size = new System.Drawing.Size(136, 22);
            this.menuItemViewImage.Text = ResourceAccess.ResourceLoader.GetString(4524);
            this.menuItemViewImage.Click += new System.EventHandler(this.menuItemViewImage_Click);
            // 
            // menuItemEmptyAll
            // 
            this.menuItemEmptyAll.Name = ResourceAccess.ResourceLoader.GetString(4538);
            this.menuItemEmptyAll.Size = new System.Drawing.Size(136, 22);
            this.menuItemEmptyAll.Text = ResourceAccess.ResourceLoader.GetString(4578);
            this.menuItemEmptyAll.Click += new System.EventHandler(this.menuItemEmptyAll_Click);
            // 
            // contextMenuStripOutput
            // 
            this.contextMenuStripOutput.Items.AddRange(new ToolStripItem[] {
            this.menuItemClearOutput});
            this.contextMenuStripOutput.Name = ResourceAccess.ResourceLoader.GetString(4586);
            this.contextMenuStripOutput.Size = new System.Drawing.Size(101, 26);
            // 
            // menuItemClearOutput
            // 
            this.menuItemClearOutput.Name = ResourceAccess.ResourceLoader.GetString(4624);
            this.menuItemClearOutput.Size = new System.Drawing.Size(100, 22);
            this.menuItemClearOutput.Text = ResourceAccess.ResourceLoader.GetString(4578);
            this.menuItemClearOutput.Click += new System.EventHandler(this.menuItemClearOutput_Click);
            // 
            // contextMenuStripOutputText
            // 
            this.contextMenuStripOutputText.Items.AddRange(new ToolStripItem[] {
            this.menuItemCopyText});
            this.contextMenuStripOutputText.Name = ResourceAccess.ResourceLoader.GetString(4664);
            this.contextMenuStripOutputText.Size = new System.Drawing.Size(101, 26);
            // 
            // menuItemCopyText
            // 
            this.menuItemCopyText.Name = ResourceAccess.ResourceLoader.GetString(4702);
            this.menuItemCopyText.Size = new System.Drawing.Size(100, 22);
            this.menuItemCopyText.Text = ResourceAccess.ResourceLoader.GetString(4248);
            this.menuItemCopyText.Click += new System.EventHandler(this.menuItemCopyText_Click);
            this.contextMenuStripInput.ResumeLayout(false);
            this.contextMenuStripImage.ResumeLayout(false);
            this.contextMenuStripOutput.ResumeLayout(false);
            this.contextMenuStripOutputText.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private void menuItemCopy_Click(object sender, EventArgs e)
        {
            // Copies the picture picked on the right press when there was one, otherwise the
            // selected text.
            if (_selectImage != null)
            {
                Clipboard.SetImage(_selectImage);
            }
            else
            {
                Clipboard.SetText(this.SelectedText);
            }
        }

        private void menuItemCopyText_Click(object sender, EventArgs e)
        {
            Clipboard.SetText(this.SelectedText);
        }

        private void menuItemClearOutput_Click(object sender, EventArgs e)
        {
            Clear();
        }

        //清除所有聊天区内容
        private void menuItemEmptyAll_Click(object sender, EventArgs e)
        {
            // Both clear items call this class's Clear, so inserted pictures are disposed first.
            Clear();
        }

        private void menuItemViewImage_Click(object sender, EventArgs e)
        {
            try
            {
                // _selectImage is the picture remembered from the right press that opened the
                // image menu.
                ImageForm imageForm = new ImageForm(_selectImage);
                imageForm.Show();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void menuItemSave_Click(object sender, EventArgs e)
        {
            try
            {
                // GIF images keep their format and extension, and every other image is saved as
                // JPEG; a cancelled dialog returns before anything is written.
                bool isGif = ImageHelper.IsGif(_selectImage);
                string extension = isGif ? ResourceAccess.ResourceLoader.GetString(126) : ResourceAccess.ResourceLoader.GetString(104);
                string fileName = GetSaveFilePath(ResourceAccess.ResourceLoader.GetString(4742), ResourceAccess.ResourceLoader.GetString(4760) + extension, null);
                if (fileName == null)
                {
                    return;
                }
                ImageFormat format = isGif ? ImageFormat.Gif : ImageFormat.Jpeg;
                ImageHelper.Save(_selectImage, fileName, format);
                MessageBox.Show(ResourceAccess.ResourceLoader.GetString(4776));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void menuItemCopyImg_Click(object sender, EventArgs e)
        {
            try
            {
                // Copies the picture remembered from the right press.
                Clipboard.SetImage(_selectImage);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void menuItemPaste_Click(object sender, EventArgs e)
        {
            // A read-only box ignores the paste item.
            if (!this.ReadOnly)
            {
                try
                {
                    // A clipboard image is appended at the end of the text, as with Ctrl+V; any
                    // other content goes to the base Paste at the caret.
                    if (Clipboard.ContainsImage())
                    {
                        Image img = Clipboard.GetImage();
                        if (img != null)
                        {
                            InsertImage(img);
                        }
                        return;
                    }
                    this.Paste();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        private void menuItemInsertImage_Click(object sender, EventArgs e)
        {
            // A read-only box ignores the insert-image item.
            if (!this.ReadOnly)
            {
                try
                {
                    string file = GetOpenFilePath(ResourceAccess.ResourceLoader.GetString(4794), null,
                        ResourceAccess.ResourceLoader.GetString(4808),
                        ResourceAccess.ResourceLoader.GetString(4820),
                        ResourceAccess.ResourceLoader.GetString(4832),
                        ResourceAccess.ResourceLoader.GetString(4844));
                    if (file == null)
                    {
                        return;
                    }
                    // The chosen file is loaded and appended at the end of the text.
                    Image img = Image.FromFile(file);
                    InsertImage(img);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        /// <summary>
        /// Managed layout of the rich-edit CHARFORMAT2 structure, passed through unmanaged memory.
        /// Field order and sizes must match it, with FaceName marshaled as 32 inline characters.
        /// </summary>
        private struct CharFormat2
        {
            public uint CbSize;
            public uint Mask;
            public uint Effects;
            public int HeightTwips;
            public int Spacing;
            public int Weight;
            public byte CharSet;
            public byte PitchAndFamily;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
            public char[] FaceName;
            public ushort Style;
            public ushort Kerning;
            public int Color;
            public int Reserved;
            public int Offset;
            public short Underline;
            public short Animation;
            public byte RevAuthor;
            public byte Spare1;
            public byte Spare2;
            public byte Spare3;
        }
    }
}
