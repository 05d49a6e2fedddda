/*
 * A skinned modal message box that shows a caption, an optional icon, wrapped text and a row of
 * standard buttons from a MessageBoxArgs. ShowMessageBoxDialog stores the arguments, then
 * ShowDialogInternal picks an owner and builds the buttons. It then computes the icon rectangle,
 * the text rectangle and the form size in that order, because each step reads fields set by the
 * one before. The Paint handler draws the background, the icon and the text into the stored
 * rectangles. Each button closes the form with its DialogResult, which DoShowDialog returns.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CCWin
{
	public class MessageBoxForm : TalteNiaMain
	{
		/// <summary>
		/// Set only by ShowMessageBoxDialog; the paint, key and layout code all read it through
		/// Message afterwards.
		/// </summary>
		private MessageBoxArgs _message;

		/// <summary>
		/// Form coordinates of the icon; it stays zero-sized when there is no icon, so the text
		/// layout still has a top and left anchor.
		/// </summary>
		private System.Drawing.Rectangle _iconRect;

		/// <summary>
		/// Computed by CalcMessageRect, then shifted by LayoutForm to center the text.
		/// </summary>
		private System.Drawing.Rectangle _messageRect;

		/// <summary>
		/// Refers to the same array as _skinButtons once CreateButtons finishes; the layout code
		/// reads buttons through it.
		/// </summary>
		private Button[] _buttons;

		private CCWin.SkinControl.SkinButton[] _skinButtons;

		public MessageBoxForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Returns the arguments given to ShowMessageBoxDialog, or null before that call.
		/// </summary>
		protected new MessageBoxArgs Message
		{
			get
			{
				return _message;
			}
		}

		protected System.Drawing.Rectangle MessageRect
		{
			get
			{
				return _messageRect;
			}
		}

		protected System.Drawing.Rectangle IconRect
		{
			get
			{
				return _iconRect;
			}
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
		}

		public DialogResult ShowMessageBoxDialog(MessageBoxArgs message)
		{
			_message = message;
			return ShowDialogInternal();
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			// Ctrl+C copies caption and text
			if (e.KeyChar == '\u0003')
			{
				e.Handled = true;
				// Puts the caption, a blank line and the text on the clipboard; passing true asks
				// the clipboard to keep the data after the application exits.
				Clipboard.SetDataObject(Message.Caption + Environment.NewLine + Environment.NewLine + Message.Text, true);
			}
			base.OnKeyPress(e);
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			// Activating the dialog when it appears without focus lets Enter, Escape and Ctrl+C
			// reach it at once.
			if (Visible && !ContainsFocus)
			{
				Activate();
			}
		}

		private void MessageBoxForm_Paint(object sender, PaintEventArgs e)
		{
			Graphics graphics = e.Graphics;
			// The background goes first so the icon and text are painted over it.
			DrawAlphaPart(this, graphics);
			if (Message.Icon != null)
			{
				graphics.DrawIcon(Message.Icon, _iconRect);
			}
			if (string.IsNullOrEmpty(Message.Text))
			{
				return;
			}
			// These are the same flags used to measure the text in CalcMessageRect, so the
			// wrapping matches the measured rectangle.
			TextFormatFlags textFormatFlags = TextFormatFlags.EndEllipsis | TextFormatFlags.ExternalLeading | TextFormatFlags.HidePrefix | TextFormatFlags.WordBreak;
			TextRenderer.DrawText(graphics, Message.Text, Font, _messageRect, ForeColor, textFormatFlags);
		}

		public void DrawAlphaPart(Form form, Graphics g)
		{
			// The fade runs from transparent at the top to alpha 225 (about 88%) at 38% of the
			// height, then to alpha 240 at the bottom.
			ColorBlend colorBlend = new ColorBlend(3);
			colorBlend.Colors = new Color[]
			{
				Color.FromArgb(0, Color.White),
				Color.FromArgb(225, Color.White),
				Color.FromArgb(240, Color.White)
			};
			colorBlend.Positions = new float[] { 0f, 0.38f, 1f };
			// The bottom 35 pixels hold the buttons: the gradient stops above them, a white line
			// marks the edge and a solid fill at alpha 205 covers the strip.
			int bottomHeight = 35;
			RectangleF rect = new RectangleF(0f, 0f, (float)form.Width, (float)(form.Height - bottomHeight));
			using (LinearGradientBrush linearGradientBrush = new LinearGradientBrush(rect, Color.White, Color.Black, LinearGradientMode.Vertical))
			{
				linearGradientBrush.InterpolationColors = colorBlend;
				g.FillRectangle(linearGradientBrush, rect);
			}
			using (Pen pen = new Pen(Color.FromArgb(255, Color.White), 0.1f))
			{
				g.DrawLine(pen, new Point(0, form.Height - bottomHeight), new Point(form.Width, form.Height - bottomHeight));
			}
			using (SolidBrush solidBrush = new SolidBrush(Color.FromArgb(205, Color.White)))
			{
				g.FillRectangle(solidBrush, new Rectangle(0, form.Height - bottomHeight + 1, form.Width, form.Height - bottomHeight + 1));
			}
		}

		/// <summary>
		/// Subclasses can override this to change how the dialog is shown; the result is read only
		/// after ShowDialog returns.
		/// </summary>
		protected virtual DialogResult DoShowDialog(IWin32Window owner)
		{
			ShowDialog(owner);
			return DialogResult;
		}

		private DialogResult ShowDialogInternal()
		{
			Text = Message.Caption;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MinimizeBox = false;
			MaximizeBox = false;
			IWin32Window owner = Message.Owner;
			if (owner == null)
			{
				// The active form is used only when it needs no Invoke, that is when it belongs to
				// the calling thread.
				Form activeForm = Form.ActiveForm;
				if (activeForm != null && !activeForm.InvokeRequired)
				{
					owner = activeForm;
				}
			}
			if (owner != null)
			{
				Control ownerControl = owner as Control;
				if (ownerControl != null)
				{
					if (ownerControl.Visible)
					{
						Form ownerForm = ownerControl.FindForm();
						// An owner that is hidden, minimized or entirely above or left of the
						// screen origin would center the dialog out of view, so the dialog falls
						// back to screen centering.
						if (ownerForm != null && (!ownerForm.Visible || ownerForm.WindowState == FormWindowState.Minimized || ownerForm.Right <= 0 || ownerForm.Bottom <= 0))
						{
							owner = null;
						}
					}
					else
					{
						owner = null;
					}
				}
			}
			// With an owner, the dialog centers over it and stays out of the taskbar; without one,
			// it gets its own taskbar entry.
			if (owner != null)
			{
				ShowInTaskbar = false;
				StartPosition = FormStartPosition.CenterParent;
			}
			else
			{
				ShowInTaskbar = true;
				StartPosition = FormStartPosition.CenterScreen;
			}
			// The order matters: CalcMessageRect reads _iconRect and the first button's height,
			// and LayoutForm reads both rectangles.
			CreateButtons();
			CalcIconRect();
			CalcMessageRect();
			LayoutForm();
			Form ownerAsForm = owner as Form;
			if (ownerAsForm != null && ownerAsForm.TopMost)
			{
				TopMost = true;
			}
			return DoShowDialog(owner);
		}

		private void CreateButtons()
		{
			MessageBoxButtons buttons = Message.Buttons;
			MessageBoxDefaultButton defaultButton = Message.DefaultButton;
			_skinButtons = null;
			switch (buttons)
			{
			case MessageBoxButtons.OKCancel:
				_skinButtons = new CCWin.SkinControl.SkinButton[]
				{
					CreateButton((string)Lookups.ResourceCache.CachedResource04, DialogResult.OK),
					CreateButton((string)Lookups.ResourceCache.CachedResource01, DialogResult.Cancel)
				};
				// Escape returns the last choice. For example, YesNo returns No, and
				// AbortRetryIgnore returns Ignore.
				CancelButton = _skinButtons[1];
				break;
			case MessageBoxButtons.YesNo:
				_skinButtons = new CCWin.SkinControl.SkinButton[]
				{
					CreateButton((string)Lookups.ResourceCache.CachedResource06, DialogResult.Yes),
					CreateButton((string)Lookups.ResourceCache.CachedResource03, DialogResult.No)
				};
				CancelButton = _skinButtons[1];
				break;
			case MessageBoxButtons.RetryCancel:
				_skinButtons = new CCWin.SkinControl.SkinButton[]
				{
					CreateButton((string)Lookups.ResourceCache.CachedResource05, DialogResult.Retry),
					CreateButton((string)Lookups.ResourceCache.CachedResource01, DialogResult.Cancel)
				};
				CancelButton = _skinButtons[1];
				break;
			case MessageBoxButtons.YesNoCancel:
				_skinButtons = new CCWin.SkinControl.SkinButton[]
				{
					CreateButton((string)Lookups.ResourceCache.CachedResource06, DialogResult.Yes),
					CreateButton((string)Lookups.ResourceCache.CachedResource03, DialogResult.No),
					CreateButton((string)Lookups.ResourceCache.CachedResource01, DialogResult.Cancel)
				};
				CancelButton = _skinButtons[2];
				break;
			case MessageBoxButtons.AbortRetryIgnore:
				_skinButtons = new CCWin.SkinControl.SkinButton[]
				{
					CreateButton((string)Lookups.ResourceCache.CachedResource07, DialogResult.Abort),
					CreateButton((string)Lookups.ResourceCache.CachedResource05, DialogResult.Retry),
					CreateButton((string)Lookups.ResourceCache.CachedResource02, DialogResult.Ignore)
				};
				CancelButton = _skinButtons[2];
				break;
			default:
				_skinButtons = new CCWin.SkinControl.SkinButton[]
				{
					CreateButton((string)Lookups.ResourceCache.CachedResource04, DialogResult.OK)
				};
				// The OK button, which is also used for any other Buttons value, serves as the
				// cancel button too, so Escape returns OK.
				CancelButton = _skinButtons[0];
				break;
			}
			// A default button beyond the number created is ignored; for example, Button3 with
			// OKCancel leaves AcceptButton unset.
			if (defaultButton == MessageBoxDefaultButton.Button1)
			{
				AcceptButton = _skinButtons[0];
			}
			else if (defaultButton == MessageBoxDefaultButton.Button2)
			{
				if (_skinButtons.Length > 1)
				{
					AcceptButton = _skinButtons[1];
				}
			}
			else if (defaultButton == MessageBoxDefaultButton.Button3)
			{
				if (_skinButtons.Length > 2)
				{
					AcceptButton = _skinButtons[2];
				}
			}
			_buttons = _skinButtons;
		}

		protected override void OnBackColorChanged(EventArgs e)
		{
			base.OnBackColorChanged(e);
			// BackColor is assigned in InitializeComponent before any buttons exist, so this
			// handler must tolerate a null array.
			if (_skinButtons == null)
			{
				return;
			}
			foreach (CCWin.SkinControl.SkinButton skinButton in _skinButtons)
			{
				// The tint is taken from BorderColor at alpha 200, not from the new BackColor.
				skinButton.BaseColor = Color.FromArgb(200, BorderColor);
			}
		}

		private CCWin.SkinControl.SkinButton CreateButton(string text, DialogResult result)
		{
			CCWin.SkinControl.SkinButton skinButton = new CCWin.SkinControl.SkinButton();
			// Every button is 60 by 26; LayoutForm adds 12-pixel gaps, so three buttons span
			// 60*3+24 = 204 pixels.
			skinButton.Size = new Size(60, 26);
			skinButton.UseVisualStyleBackColor = false;
			skinButton.RoundStyle = CCWin.SkinClass.RoundStyle.None;
			skinButton.InheritColor = false;
			skinButton.BaseColor = Color.FromArgb(100, 192, 192, 255);
			skinButton.ForeColorSuit = true;
			skinButton.Text = text;
			skinButton.DialogResult = result;
			skinButton.Click += new EventHandler(Button_Click);
			// The buttons are added to Controls here and only positioned later by LayoutForm.
			Controls.Add(skinButton);
			return skinButton;
		}

		private void Button_Click(object sender, EventArgs e)
		{
			// The cast works because SkinButton converts to Button, as the assignment of
			// _skinButtons to _buttons requires.
			DialogResult = ((Button)sender).DialogResult;
			Close();
		}

		private void CalcIconRect()
		{
			// The icon sits 12 pixels inside the border padding and 12 below the caption bar.
			int left = BorderPadding.Left + 12;
			int top = BorderPadding.Top + CaptionHeight + 12;
			if (Message.Icon == null)
			{
				_iconRect = new System.Drawing.Rectangle(left, top, 0, 0);
			}
			else
			{
				_iconRect = new System.Drawing.Rectangle(left, top, Message.Icon.Width, Message.Icon.Height);
			}
		}

		private void CalcMessageRect()
		{
			// The text top aligns with the icon top, and the text starts 12 pixels right of the
			// icon or at the icon's margin when there is no icon.
			int top = _iconRect.Y;
			int left;
			if (Message.Icon != null)
			{
				left = _iconRect.Right + 12;
			}
			else
			{
				left = BorderPadding.Left + 12;
			}
			System.Drawing.Rectangle workingArea = SystemInformation.WorkingArea;
			Size maxSize = MaximumSizeFromMaximinClientSize();
			Size proposedSize = maxSize;
			if (proposedSize.Width <= 0)
			{
				// With no maximum size, the width limit is two-thirds of the working area; for
				// example, a width of 1920 gives 1280.
				proposedSize.Width = workingArea.Width / 3 * 2;
			}
			// Removes the border padding, a 12-pixel right margin and the left offset from the
			// width limit.
			proposedSize.Width = proposedSize.Width - (BorderPadding.Horizontal + 12 + left);
			// An unbounded height makes the measurement report the full wrapped height; it is
			// clamped below.
			proposedSize.Height = int.MaxValue;
			if (proposedSize.Width < 10)
			{
				proposedSize.Width = 10;
			}
			TextFormatFlags textFormatFlags = TextFormatFlags.EndEllipsis | TextFormatFlags.ExternalLeading | TextFormatFlags.HidePrefix | TextFormatFlags.WordBreak;
			SizeF textSize;
			// The text is measured with a separate 9-point font rather than the form's Font.
			using (Font measureFont = new Font(GetResourceString(438), 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)134))
				textSize = TextRenderer.MeasureText(Message.Text, measureFont, proposedSize, textFormatFlags);
			// The rectangle takes the measured width, so short text gets a narrow rectangle that
			// LayoutForm can center.
			int width = (int)Math.Ceiling(textSize.Width);
			int maxHeight = maxSize.Height;
			if (maxHeight <= 0)
			{
				maxHeight = workingArea.Height;
			}
			// Reserves the room above the text (top holds the border, caption and icon offset) and
			// below it (the 12-pixel gap, one button row and the bottom border), as LayoutForm
			// sizes the form; if this leaves under 10 pixels, the text is still given 10 and gets
			// an ellipsis when cut.
			maxHeight -= top + 12 + _buttons[0].Height + BorderPadding.Bottom + 3;
			if (maxHeight < 10)
			{
				maxHeight = 10;
			}
			int height = (int)Math.Ceiling(textSize.Height);
			if (height > maxHeight)
			{
				height = maxHeight;
			}
			_messageRect = new System.Drawing.Rectangle(left, top, width, height);
		}

		private void LayoutForm()
		{
			int buttonsWidth = 0;
			// Sums the widths with 12-pixel gaps; two 60-pixel buttons give 60+12+60 = 132.
			foreach (CCWin.SkinControl.SkinButton skinButton in _buttons)
			{
				if (buttonsWidth != 0)
				{
					buttonsWidth += 12;
				}
				buttonsWidth += skinButton.Width;
			}
			// The buttons go 12 pixels below the lower of the text or the icon.
			int buttonTop = _messageRect.Bottom + 12;
			if (Message.Icon != null && _iconRect.Bottom + 12 > buttonTop)
			{
				buttonTop = _iconRect.Bottom + 12;
			}
			Size minSize = MinimumSizeFromMiniminClientSize();
			int width = minSize.Width;
			if (width == 0)
			{
				// A zero minimum width falls back to the system's minimum window width.
				width = SystemInformation.MinimumWindowSize.Width;
			}
			if (width < _messageRect.Right + 12)
			{
				width = _messageRect.Right + 12;
			}
			if (width < buttonsWidth + 12 + 12)
			{
				width = buttonsWidth + 12 + 12;
			}
			System.Drawing.Rectangle workingArea = SystemInformation.WorkingArea;
			int maxCaptionWidth = workingArea.Width / 3 * 2;
			Size captionSize = TextRenderer.MeasureText(Text, CaptionFont, new Size(maxCaptionWidth, CaptionHeight), TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine);
			// The measured caption plus AllButtonWidth(false), capped at two-thirds of the working
			// area, sets a lower bound on the form width.
			int captionWidth = captionSize.Width + AllButtonWidth(false);
			int minCaptionWidth = Math.Min(maxCaptionWidth, captionWidth);
			if (width < minCaptionWidth)
			{
				width = minCaptionWidth;
			}
			Width = width + BorderPadding.Right;
			Height = buttonTop + _buttons[0].Height + BorderPadding.Bottom + 3;
			if (Height < minSize.Height)
			{
				Height = minSize.Height;
				// When the minimum height makes the form taller, the buttons move down to stay in
				// the bottom strip.
				buttonTop = Height - _buttons[0].Height - BorderPadding.Bottom - 3;
			}
			// Centers the button row in DisplayRectangle; each button then sits 2 pixels below
			// buttonTop.
			int buttonLeft = BorderPadding.Left + (DisplayRectangle.Width - buttonsWidth) / 2;
			for (int i = 0; i < _buttons.Length; i++)
			{
				_buttons[i].Location = new Point(buttonLeft, buttonTop + 2);
				buttonLeft += _buttons[i].Width + 12;
			}
			if (Message.Icon == null)
			{
				// Without an icon, the text moves right by half the spare width; for example, a
				// width of 300 and a Right+12 of 200 give an offset of 50.
				_messageRect.Offset((width - (_messageRect.Right + 12)) / 2, 0);
			}
			else if (_messageRect.Height < _iconRect.Height)
			{
				// With an icon, text shorter than the icon is centered against it; for example, a
				// 32-pixel icon and 14-pixel text give an offset of 9.
				_messageRect.Offset(0, (_iconRect.Height - _messageRect.Height) / 2);
			}
		}

		private static string GetResourceString(int id)
		{
			return (string)ResourceAccess.ResourceLoader.GetString(id);
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(MessageBoxForm));
			SuspendLayout();
			Back = (Image)resources.GetObject(GetResourceString(3610));
			BackColor = Color.FromArgb(97, 159, 215);
			BackLayout = false;
			BorderPalace = (Image)resources.GetObject(GetResourceString(3634));
			CanResize = false;
			ClientSize = new Size(250, 158);
			CloseBoxSize = new Size(39, 20);
			CloseDownBack = (Image)resources.GetObject(GetResourceString(3260));
			CloseMouseBack = (Image)resources.GetObject(GetResourceString(3302));
			CloseNormlBack = (Image)resources.GetObject(GetResourceString(3346));
			ControlBoxOffset = new Point(0, -1);
			DropBack = false;
			ForeColor = Color.Black;
			InheritBack = true;
			InheritTheme = true;
			KeyPreview = true;
			MaxDownBack = (Image)resources.GetObject(GetResourceString(2452));
			MaxMouseBack = (Image)resources.GetObject(GetResourceString(2490));
			MaxNormlBack = (Image)resources.GetObject(GetResourceString(2530));
			MaxSize = new Size(28, 20);
			MiniDownBack = (Image)resources.GetObject(GetResourceString(3390));
			MiniMouseBack = (Image)resources.GetObject(GetResourceString(3430));
			MiniNormlBack = (Image)resources.GetObject(GetResourceString(3472));
			MiniSize = new Size(28, 20);
			Name = GetResourceString(3674);
			RestoreDownBack = (Image)resources.GetObject(GetResourceString(2602));
			RestoreMouseBack = (Image)resources.GetObject(GetResourceString(2648));
			RestoreNormlBack = (Image)resources.GetObject(GetResourceString(2696));
			ShowBorder = false;
			ShowDrawIcon = false;
			TitleSuitColor = true;
			TopMost = true;
			Paint += new PaintEventHandler(MessageBoxForm_Paint);
			ResumeLayout(false);
		}
	}
}
