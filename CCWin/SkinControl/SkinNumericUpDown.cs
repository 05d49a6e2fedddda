/*
 * Gives a NumericUpDown custom-painted spin buttons and a one-pixel coloured border. When the
 * control's handle is created, an UpDownButtonWindow subclasses the child spin-button control and
 * takes over its WM_PAINT. On each paint it samples the cursor position and mouse-button state and
 * calls OnPaintUpDownButton. That method picks per-button colours, draws two gradient buttons with
 * arrows, and then raises PaintUpDownButton. Separately, the control's own WndProc fills the
 * non-client frame with the background colour and draws the border after normal client painting.
 * The three colour fields feed both paint paths, and the subclass is released when the handle is
 * destroyed.
 */
namespace CCWin.SkinControl
{
  using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
  using CCWin.Win32;



  [ToolboxBitmap(typeof(System.Windows.Forms.NumericUpDown))]
  public class SkinNumericUpDown : NumericUpDown
  {
    public event UpDownButtonPaintEventHandler PaintUpDownButton
    {
      add
      {
        base.Events.AddHandler(eventPaintUpDownButton, value);
      }
      remove
      {
        base.Events.RemoveHandler(eventPaintUpDownButton, value);
      }
    }

    /// <summary>
    /// Shared key under which PaintUpDownButton handlers are stored in the base Events list.
    /// </summary>
    private static readonly object eventPaintUpDownButton = new object();
    /// <summary>
    /// Created in OnHandleCreated and disposed and nulled in OnHandleDestroyed, so it is non-null
    /// only while a handle exists.
    /// </summary>
    private UpDownButtonWindow hUpDown;
    private Color baseColor = Color.FromArgb(166, 222, 255);
    private Color borderColor = Color.FromArgb(23, 169, 254);
    private Color arrowColor = Color.FromArgb(0, 95, 152);

    public SkinNumericUpDown()
      : base()
    {
    }
    [DefaultValue(typeof(Color), "166, 222, 255"), Description("色调"), Category("Skin")]
    public Color BaseColor
    {
      get { return baseColor;  }
      set
      {
        baseColor = value;
        // Only the spin button uses this colour, so only that child is repainted; BorderColor and
        // BackColor invalidate the whole control and its children instead.
        UpDownButton.Invalidate();
      }
    }
    [DefaultValue(typeof(Color), "23, 169, 254"), Description("边框颜色"), Category("Skin")]
    public Color BorderColor
    {
      get { return borderColor; }
      set
      {
        borderColor = value;
        Invalidate(true);
      }
    }
    [DefaultValue(typeof(Color), "0, 95, 152"), Description("箭头颜色"), Category("Skin")]
    public Color ArrowColor
    {
      get { return arrowColor; }
      set
      {
        arrowColor = value;
        UpDownButton.Invalidate();
      }
    }

    public override Color BackColor
    {
      get { return base.BackColor; }
      set
      {
        base.BackColor = value;
        this.Invalidate(true);
      }
    }
    public Control UpDownButton
    {
      // Relies on the spin-button child being the first entry in Controls; the subclass captures
      // this control's handle.
      get { return this.Controls[0]; }
    }
    protected virtual void OnPaintUpDownButton(UpDownButtonPaintEventArgs e)
    {
      Graphics g = e.Graphics;
      Rectangle rect = e.ClipRectangle;

      Color upBaseColor = this.baseColor;
      Color upBorderColor = this.borderColor;
      Color upArrowColor = this.arrowColor;
      Color downBaseColor = this.baseColor;
      Color downBorderColor = this.borderColor;
      Color downArrowColor = this.arrowColor;

      // Splits the client area with 2-pixel gaps: for height 20 at Y 0, the up button spans Y 1 to
      // 9 (height 20/2-2 = 8), the down button starts at 11 with height 20-9-4 = 7, and both lose
      // 2 pixels of width.
      Rectangle upButtonRect = rect;
      upButtonRect.Y += 1;
      upButtonRect.Width -= 2;
      upButtonRect.Height = rect.Height / 2 - 2;

      Rectangle downButtonRect = rect;
      downButtonRect.Y = upButtonRect.Bottom + 2;
      downButtonRect.Height = rect.Height - upButtonRect.Bottom - 4;
      downButtonRect.Width -= 2;

      // Only the half under the cursor changes. Pressing darkens it and hovering lightens it: base
      // 166,222,255 becomes 131,198,246 when pressed, or 201,246,255 on hover because blue clamps
      // at 255.
      if (this.Enabled)
      {
        if (e.MouseOver)
        {
          if (e.MousePress)
          {
            if (e.MouseInUpButton)
            {
              upBaseColor = RGBABlend(this.baseColor, 0, -35, -24, -9);
            }
            else
            {
              downBaseColor = RGBABlend(this.baseColor, 0, -35, -24, -9);
            }
          }
          else
          {
            if (e.MouseInUpButton)
            {
              upBaseColor = RGBABlend(this.baseColor, 0, 35, 24, 9);
            }
            else
            {
              downBaseColor = RGBABlend(this.baseColor, 0, 35, 24, 9);
            }
          }
        }
      }
      else
      {
        upBaseColor = SystemColors.Control;
        upBorderColor = SystemColors.ControlDark;
        upArrowColor = SystemColors.ControlDark;
        downBaseColor = SystemColors.Control;
        downBorderColor = SystemColors.ControlDark;
        downArrowColor = SystemColors.ControlDark;
      }

      g.SmoothingMode = SmoothingMode.AntiAlias;
      // The rectangle is inflated by one pixel and filled first, so earlier button drawing and its
      // margins are cleared before both buttons are rendered.
      using (Brush br = new SolidBrush(this.Enabled ? BackColor : SystemColors.Control))
      {
        rect.Inflate(1, 1);
        g.FillRectangle(br, rect);
      }
      RenderButton(g, upButtonRect, upBaseColor, upBorderColor, upArrowColor, ArrowDirection.Up);
      RenderButton(g, downButtonRect, downBaseColor, downBorderColor, downArrowColor, ArrowDirection.Down);

      // Handlers run after the default drawing, so anything they draw lands on top of the buttons.
      UpDownButtonPaintEventHandler handler = base.Events[eventPaintUpDownButton] as UpDownButtonPaintEventHandler;
      if (handler != null)
      {
        handler(this, e);
      }
    }
    protected override void OnHandleCreated(EventArgs e)
    {

      base.OnHandleCreated(e);
      // Prevents attaching a second subclass to the same spin-button handle.
      if (this.hUpDown == null)
      {
        this.hUpDown = new UpDownButtonWindow(this);
      }

    }
    protected override void OnHandleDestroyed(EventArgs e)
    {
      base.OnHandleDestroyed(e);
      if (this.hUpDown != null)
      {
        // Detaches the subclass and drops its references before the field is cleared, so a later
        // handle creation builds a fresh one.
        this.hUpDown.Dispose();
        this.hUpDown = null;
      }
    }
    protected override void WndProc(ref System.Windows.Forms.Message m)
    {
      const int WM_PAINT = 0x000F;
      const int WM_NCPAINT = 0x0085;

      // Lets the base paint the text first, then draws the border over the client rectangle so it
      // is not overwritten.
      if (m.Msg == WM_PAINT)
      {
        base.WndProc(ref m);
        if (this.BorderStyle != BorderStyle.None)
        {
          Color borderColr = this.Enabled ? this.borderColor : SystemColors.ControlDark;//边框颜色
          Graphics g = Graphics.FromHwnd(m.HWnd);
          try
          {
            ControlPaint.DrawBorder(g, this.ClientRectangle, borderColr, ButtonBorderStyle.Solid);
          }
          finally
          {
            g.Dispose();
          }
        }
        return;
      }

      if (m.Msg != WM_NCPAINT)
      {
        base.WndProc(ref m);
        return;
      }

      // For WM_NCPAINT, base.WndProc is never called, so the default frame is not drawn; with a
      // border style set, the whole window DC is filled with the background colour instead.
      if (this.BorderStyle != BorderStyle.None)
      {
        Color bgColor = this.Enabled ? this.BackColor : SystemColors.Control;
        Rectangle clip = new Rectangle(0, 0, this.Width, this.Height);
        IntPtr hdc = CCWin.Win32.NativeMethods.GetWindowDC(m.HWnd);
        if (hdc == IntPtr.Zero)
        {
          // Win32Exception with no arguments reports the last Win32 error set by GetWindowDC.
          throw new Win32Exception();
        }
        try
        {
          using (Graphics g = Graphics.FromHdc(hdc))
          using (Brush backBrush = new SolidBrush(bgColor))//清除边框颜色设置给上显示边框
            g.FillRectangle(backBrush, clip);

        }
        finally
        {
          // Every DC obtained from GetWindowDC is released here, even if drawing throws.
          CCWin.Win32.NativeMethods.ReleaseDC(m.HWnd, hdc);
        }
      }
      m.Result = IntPtr.Zero;
    }
    public void RenderArrowInternal(Graphics g, Rectangle dropDownRect, ArrowDirection direction, Brush brush)
    {

      // The arrow is a small triangle around the rectangle's centre: for rect X 0, Y 1, 14 by 8,
      // the centre is (7,5) and the up arrow is (4,6), (10,6), (7,4).
      Point arrowPoint = new Point(dropDownRect.Left + dropDownRect.Width / 2, dropDownRect.Top + dropDownRect.Height / 2);

      Point[] arrows = null;

      switch (direction)
      {
        case System.Windows.Forms.ArrowDirection.Left:
          arrows = new Point[3];
          arrows[0] = new Point(arrowPoint.X + 2, arrowPoint.Y - 3);
          arrows[1] = new Point(arrowPoint.X + 2, arrowPoint.Y + 3);
          arrows[2] = new Point(arrowPoint.X - 1, arrowPoint.Y);
          break;
        case System.Windows.Forms.ArrowDirection.Right:
          arrows = new Point[3];
          arrows[0] = new Point(arrowPoint.X - 2, arrowPoint.Y - 3);
          arrows[1] = new Point(arrowPoint.X - 2, arrowPoint.Y + 3);
          arrows[2] = new Point(arrowPoint.X + 1, arrowPoint.Y);
          break;
        case System.Windows.Forms.ArrowDirection.Up:
          arrows = new Point[3];
          arrows[0] = new Point(arrowPoint.X - 3, arrowPoint.Y + 1);
          arrows[1] = new Point(arrowPoint.X + 3, arrowPoint.Y + 1);
          arrows[2] = new Point(arrowPoint.X, arrowPoint.Y - 1);
          break;
        // Any direction other than Left, Right or Up is drawn as a down arrow.
        default:
          //System.Windows.Forms.ArrowDirection.Down
          arrows = new Point[3];
          arrows[0] = new Point(arrowPoint.X - 3, arrowPoint.Y - 1);
          arrows[1] = new Point(arrowPoint.X + 3, arrowPoint.Y - 1);
          arrows[2] = new Point(arrowPoint.X, arrowPoint.Y + 1);
          break;
      }
      g.FillPolygon(brush, arrows);

    }
    /// <summary>
    /// The background is drawn before the arrow, so the arrow stays visible on top of the gradient
    /// and border.
    /// </summary>
    public void RenderButton(Graphics g, Rectangle rect, Color baseColor, Color borderColor, Color arrowColor, ArrowDirection direction)
    {
      //渲染背景.
      RenderBackgroundInternal(g, rect, baseColor, borderColor, 0.45f, true, LinearGradientMode.Vertical);
      //渲染箭头.
      using (SolidBrush brush = new SolidBrush(arrowColor))
        RenderArrowInternal(g, rect, direction, brush);
    }
    /// <summary>
    /// 渲染item背景.
    /// </summary>
    /// <param name="g"></param>
    /// <param name="rect"></param>
    /// <param name="baseColor"></param>
    /// <param name="borderColor"></param>
    /// <param name="basePosition"></param>
    /// <param name="drawBorder"></param>
    /// <param name="mode"></param>
    public void RenderBackgroundInternal(Graphics g, Rectangle rect, Color baseColor, Color borderColor, float basePosition, bool drawBorder, LinearGradientMode mode)
    {
      // The transparent end colours are placeholders; the gradient actually comes from
      // InterpolationColors set below.
      using (LinearGradientBrush brush = new LinearGradientBrush(rect, Color.Transparent, Color.Transparent, mode))
      {
        // Four stops: lighter at 0, slightly lighter at basePosition, the base colour just after
        // it, and much lighter at 1. pos[0] stays 0, so 0.45 yields stops 0, 0.45, 0.5 and 1.
        Color[] colors = new Color[4];
        colors[0] = RGBABlend(baseColor, 0, 35, 24, 9);
        colors[1] = RGBABlend(baseColor, 0, 13, 8, 3);
        colors[2] = baseColor;
        colors[3] = RGBABlend(baseColor, 0, 68, 69, 54);
        ColorBlend cb = new ColorBlend();
        float[] pos = new float[4];
        pos[1] = basePosition;
        pos[2] = basePosition + 0.05f;
        pos[3] = 1.0f;
        cb.Positions = pos;
        cb.Colors = colors;
        brush.InterpolationColors = cb;
        g.FillRectangle(brush, rect);
      }

      // Only fairly opaque base colours get a translucent white highlight over the leading
      // basePosition fraction: a height of 8 at 0.45 gives a 3-pixel band.
      if (baseColor.A > 80)
      {
        Rectangle rectTop = rect;
        switch (mode)
        {
          case LinearGradientMode.Vertical:
            rectTop.Height = (int)(rectTop.Height * basePosition);
            break;
          default:
            rectTop.Width = (int)(rect.Width * basePosition);
            break;
        }
        using (SolidBrush sb = new SolidBrush(Color.FromArgb(80, 255, 255, 255)))
          g.FillRectangle(sb, rectTop);
      }

      if (drawBorder)
        using (Pen borderPen = new Pen(borderColor))
          g.DrawRectangle(borderPen, rect);
    }

    /// <summary>
    /// Adds each offset to its channel and clamps the result to 0..255. Every caller passes 0 for
    /// alpha, so transparency is kept.
    /// </summary>
    private Color RGBABlend(Color color, int a, int r, int g, int b)
    {
      int a1 = color.A;
      int r1 = color.R;
      int g1 = color.G;
      int b1 = color.B;
      if (a + a1 > 255)
        a = 255;
      else
        a = Math.Max(a + a1, 0);
      if (r + r1 > 255)
        r = 255;
      else
        r = Math.Max(r + r1, 0);
      if (g + g1 > 255)
        g = 255;
      else
        g = Math.Max(g + g1, 0);
      if (b + b1 > 255)
        b = 255;
      else
        b = Math.Max(b + b1, 0);
      return Color.FromArgb(a, r, g, b);
    }

    /// <summary>
    /// Subclasses the spin-button child through NativeWindow so its painting goes through the
    /// owner's OnPaintUpDownButton.
    /// </summary>
    private class UpDownButtonWindow : NativeWindow, IDisposable
    {
      static readonly IntPtr TRUE = new IntPtr(1);
      private SkinNumericUpDown owner;
      private Control upDownButton;
      private IntPtr upDownButtonHWnd;
      /// <summary>
      /// Re-entrancy guard: a WM_PAINT arriving while a paint is in progress goes to default
      /// handling instead of recursing.
      /// </summary>
      private bool painting;

      public UpDownButtonWindow(SkinNumericUpDown owner)
      {
        this.owner = owner;
        this.upDownButton = owner.UpDownButton;
        this.upDownButtonHWnd = this.upDownButton.Handle;
        // SetWindowTheme is applied to the spin button only on OS major versions above 5 with an
        // active theme, and before AssignHandle starts intercepting its messages.
        if (Environment.OSVersion.Version.Major > 5)
        {
          if (CCWin.Win32.NativeMethods.IsAppThemed())
          {
            CCWin.Win32.NativeMethods.SetWindowTheme(this.upDownButtonHWnd, "", "");
          }
        }
        this.AssignHandle(this.upDownButtonHWnd);
      }

      /// <summary>
      /// GetKeyState returns a negative value when the key is down. When the buttons are swapped,
      /// the physical primary button reports as virtual key 2 instead of 1.
      /// </summary>
      private bool IsMouseButtonPressed()
      {
        if (SystemInformation.MouseButtonsSwapped)
        {
          return CCWin.Win32.NativeMethods.GetKeyState(2) < 0;
        }
        return CCWin.Win32.NativeMethods.GetKeyState(1) < 0;
      }

      private void DrawUpDownButton()
      {
        bool mousePress = this.IsMouseButtonPressed();
        Rectangle clipRect = this.upDownButton.ClientRectangle;//按钮客户端区域
        CCWin.Win32.Struct.RECT lpRect = new CCWin.Win32.Struct.RECT();
        CCWin.Win32.NativeMethods.Point lpPoint = new CCWin.Win32.NativeMethods.Point();

        CCWin.Win32.NativeMethods.GetCursorPos(ref lpPoint);//获取鼠标位置
        CCWin.Win32.NativeMethods.GetWindowRect(this.upDownButtonHWnd, ref lpRect);//获取屏幕区域
        // Hit-tests in screen coordinates against the button's window rectangle.
        bool mouseOver = CCWin.Win32.NativeMethods.PtInRect(ref lpRect, lpPoint);//鼠标是否在按钮区域
        // Converts the cursor to window-relative coordinates. With a client height of 20, y values
        // 0 to 9 count as the up button and 10 or more as the down button.
        lpPoint.x -= lpRect.Left;
        lpPoint.y -= lpRect.Top;
        bool mouseInUpButton = lpPoint.y < clipRect.Height / 2;

        // Drawing uses its own Graphics on the window handle, not the DC returned by BeginPaint.
        Graphics g = Graphics.FromHwnd(this.upDownButtonHWnd);
        try
        {
          UpDownButtonPaintEventArgs e = new UpDownButtonPaintEventArgs(g, clipRect, mouseOver, mousePress, mouseInUpButton);
          this.owner.OnPaintUpDownButton(e);
        }
        finally
        {
          g.Dispose();
        }
      }

      protected override void WndProc(ref Message m)
      {
        const int WM_PAINT = 15;

        if (m.Msg == WM_PAINT && !this.painting)
        {
          this.painting = true;
          CCWin.Win32.Struct.PAINTSTRUCT paintStruct = new CCWin.Win32.Struct.PAINTSTRUCT();
          // The BeginPaint/EndPaint pair validates the update region, so the same WM_PAINT is not
          // re-sent after the custom drawing.
          CCWin.Win32.NativeMethods.BeginPaint(m.HWnd, ref paintStruct);
          DrawUpDownButton();
          CCWin.Win32.NativeMethods.EndPaint(m.HWnd, ref paintStruct);
          this.painting = false;
          m.Result = TRUE;
          return;
        }
        base.WndProc(ref m);
      }

      public void Dispose()
      {
        this.owner = null;		//解决循环引用问题.
        this.upDownButton = null;
        // Restores the original window procedure of the spin button.
        this.ReleaseHandle();
      }
    }
  }
}
