namespace OskKeyboard
{
    using GradientControls;
    using System;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    public partial class OskKeyboardForm : FormBase
    {
        /// <summary>
        /// NoInlining, here and on every helper below, keeps each helper a real call, so the JIT
        /// never merges a helper's body into its caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitializeBackend()
        {
            NativeHost.Current.Initialize();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBoxedValue(int id)
        {
            // This returns the table entry for index id as an object, and callers cast it.
            return RuntimeStrings.StringTable.GetString(id);
        }

        /// <summary>
        /// Because inlining is disabled, a branch on this result is still decided at run time
        /// rather than folded away.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AlwaysTrue()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AlwaysFalse()
        {
            return false;
        }

        /// <summary>
        /// TopMost keeps the form above all non-topmost windows, even while another application is
        /// active.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTopMost(object form, bool value)
        {
            ((Form)form).TopMost = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetControls(object control)
        {
            // The collection is live. Adding or removing child controls changes it and invalidates
            // any enumerator already walking it.
            return ((Control)control).Controls;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLayoutEnumerator(object collection)
        {
            // This cast accepts a Control.ControlCollection, since that class derives from
            // ArrangedElementCollection.
            return ((System.Windows.Forms.Layout.ArrangedElementCollection)collection).GetEnumerator();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCurrentItem(object enumerator)
        {
            // Read this only after MoveNextItem has returned true, because before the first
            // MoveNext or after it returns false the current item is undefined.
            return ((System.Collections.IEnumerator)enumerator).Current;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetControlName(object control)
        {
            return ((Control)control).Name;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static char GetCharAt(object text, int index)
        {
            // This throws IndexOutOfRangeException when index is negative or not less than the string
            // length.
            return ((String)text)[index];
        }

        /// <summary>
        /// Level holds the key's virtual-key code, which GetKeyCode and the grouping in
        /// InitializeComponent read back. Every code in keyLayout fits in a short.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetKeyCode(object button, short value)
        {
            ((GradientButton)button).Level = value;
        }

        /// <summary>
        /// Each call adds another subscription, so adding the same handler twice runs it twice per
        /// click.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddClickHandler(object control, object handler)
        {
            ((Control)control).Click += (EventHandler)handler;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool MoveNextItem(object enumerator)
        {
            // Once past the last item this returns false and keeps returning false. Changing the
            // collection during the walk invalidates the enumerator.
            return ((System.Collections.IEnumerator)enumerator).MoveNext();
        }

        /// <summary>
        /// A null argument throws NullReferenceException, and an object that is not IDisposable
        /// throws InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeObject(object disposable)
        {
            ((IDisposable)disposable).Dispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Rectangle GetScreenWorkingArea(object control)
        {
            // The working area excludes taskbars and docked bars on the screen that holds the
            // largest part of the control.
            return Screen.GetWorkingArea((Control)control);
        }

        /// <summary>
        /// Width and Height are the outer size including any border and caption, not ClientSize.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetControlWidth(object control)
        {
            return ((Control)control).Width;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetControlHeight(object control)
        {
            return ((Control)control).Height;
        }

        /// <summary>
        /// For a top-level form, Location is the outer top-left corner in screen coordinates.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFormLocation(object form, Point value)
        {
            ((Form)form).Location = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetChecked(object button)
        {
            return ((GradientButton)button).Checked;
        }

        /// <summary>
        /// OnClosing is protected, so the cast must be to OskKeyboardForm rather than Form.
        /// Handlers receive the same args object, so a Cancel they set is visible to the caller
        /// afterwards.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RaiseClosing(object form, object args)
        {
            ((OskKeyboardForm)form).OnClosing((System.ComponentModel.CancelEventArgs)args);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void StopHook(object hook)
        {
            ((OskHook.UserActivityHook)hook).Stop();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static short GetKeyCode(object button)
        {
            // This reads the button's Level property, and the setter above writes the same
            // property.
            return ((GradientButton)button).Level;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Pause(int milliseconds)
        {
            // Sleep blocks the calling thread, and on the UI thread the window neither repaints
            // nor handles input meanwhile. Sleep(0) only yields, and a negative value other than
            // -1 throws.
            System.Threading.Thread.Sleep(milliseconds);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetMarshalSize(object structure)
        {
            // This is the unmanaged size of the instance, as used for size fields in native
            // structures. It throws ArgumentNullException on null and ArgumentException for a type
            // with no layout.
            return Marshal.SizeOf(structure);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetLastError()
        {
            // This returns the code left by the most recent P/Invoke declared with
            // SetLastError=true, so it must be called straight after that call, before any other
            // native call can overwrite it.
            return Marshal.GetLastWin32Error();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatValues(object first, object second)
        {
            // String.Concat treats a null argument as an empty string.
            return String.Concat(first, second);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LogMessage(object message)
        {
            // A non-string argument throws InvalidCastException, while null passes the cast.
            Log.LogInfo((String)message);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Point GetMouseLocation(object args)
        {
            // This location is in client coordinates of the control that raised the event, not
            // screen coordinates.
            return ((MouseEventArgs)args).Location;
        }

        /// <summary>
        /// Button is a flags value and is None for events raised with no button down, such as a
        /// plain move.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static MouseButtons GetMouseButton(object args)
        {
            return ((MouseEventArgs)args).Button;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Point GetFormLocation(object form)
        {
            return ((Form)form).Location;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetCaptionHeight()
        {
            // This is the standard title bar height from system metrics, so it changes with DPI
            // and theme.
            return SystemInformation.CaptionHeight;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static IntPtr GetControlHandle(object control)
        {
            // Reading Handle creates the native window if it does not exist yet, so it must run on
            // the thread that owns the control.
            return ((Control)control).Handle;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int HandleToInt(IntPtr handle)
        {
            // The explicit IntPtr-to-int conversion throws OverflowException when the handle value
            // does not fit in 32 bits, which can happen in a 64-bit process.
            return (int)handle;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetCollectionCount(object buttons)
        {
            // Any argument that is not an ICollection<GradientButton> throws InvalidCastException.
            return ((System.Collections.Generic.ICollection<GradientButton>)buttons).Count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetKeyValue(object args)
        {
            // KeyValue is KeyCode as an int, with no modifier bits.
            return ((KeyEventArgs)args).KeyValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetChecked(object button, bool value)
        {
            ((GradientButton)button).Checked = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetStringLength(object text)
        {
            // A null string throws NullReferenceException.
            return ((String)text).Length;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsDigitChar(char c)
        {
            // Char.IsDigit is true for any Unicode decimal digit, not only the characters '0' to
            // '9'.
            return Char.IsDigit(c);
        }

        /// <summary>
        /// Control.Text stores null as an empty string, and a non-string value throws
        /// InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlText(object control, object value)
        {
            ((Control)control).Text = (String)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ToLowerText(object text)
        {
            // ToLower uses the current culture, so the result can differ by locale, for example
            // for 'I' under Turkish rules.
            return ((String)text).ToLower();
        }

        /// <summary>
        /// Dispose(bool) is protected, hence the cast to OskKeyboardForm instead of Form.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeForm(object form, bool disposing)
        {
            ((OskKeyboardForm)form).Dispose(disposing);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static RuntimeTypeHandle GetTypeHandle(int token)
        {
            return RuntimeSupport.TypeHandleResolver.Resolve(token);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Type TypeFromHandle(RuntimeTypeHandle handle)
        {
            return Type.GetTypeFromHandle(handle);
        }

        /// <summary>
        /// Every SuspendLayout needs a matching ResumeLayout. The calls nest, and layout stays held
        /// until the count returns to zero.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SuspendControlLayout(object control)
        {
            ((Control)control).SuspendLayout();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSecondaryFlag(object button, bool value)
        {
            ((GradientButton)button).SecondaryFlag = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color GetControlColor()
        {
            return SystemColors.Control;
        }

        /// <summary>
        /// Color.Transparent throws ArgumentException here unless the control enables
        /// SupportsTransparentBackColor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetBackColor(object control, Color value)
        {
            ((Control)control).BackColor = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetResourceObject(object resources, object name)
        {
            // GetObject returns null when no resource has the given name.
            return ((System.Resources.ResourceManager)resources).GetObject((String)name);
        }

        /// <summary>
        /// A null value removes the background image.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetBackgroundImage(object control, object value)
        {
            ((Control)control).BackgroundImage = (Image)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetBackgroundImageLayout(object control, ImageLayout value)
        {
            ((Control)control).BackgroundImageLayout = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color MakeColor(int red, int green, int blue)
        {
            // Each argument must be between 0 and 255, or Color.FromArgb throws ArgumentException,
            // and alpha is always 255, so (0, 0, 255) gives opaque blue.
            return Color.FromArgb(red, green, blue);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetBorderColor(object button, Color value)
        {
            ((GradientButton)button).BorderColor = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetNormalGradientStart(object button, Color value)
        {
            ((GradientButton)button).NormalGradientStart = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetNormalGradientEnd(object button, Color value)
        {
            ((GradientButton)button).NormalGradientEnd = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlFont(object control, object value)
        {
            ((Control)control).Font = (Font)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlLocation(object control, Point value)
        {
            ((Control)control).Location = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPressedGradientEnd(object button, Color value)
        {
            ((GradientButton)button).PressedGradientEnd = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPressedGradientStart(object button, Color value)
        {
            ((GradientButton)button).PressedGradientStart = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetHoverBorderColor(object button, Color value)
        {
            ((GradientButton)button).HoverBorderColor = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetHoverGradientEnd(object button, Color value)
        {
            ((GradientButton)button).HoverGradientEnd = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetHoverGradientStart(object button, Color value)
        {
            ((GradientButton)button).HoverGradientStart = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlName(object control, object value)
        {
            ((Control)control).Name = (String)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetHideFocusRectangle(object button, bool value)
        {
            ((GradientButton)button).HideFocusRectangle = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlSize(object control, Size value)
        {
            ((Control)control).Size = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTabIndex(object control, int value)
        {
            ((Control)control).TabIndex = value;
        }

        /// <summary>
        /// With false, Tab skips the control, so the keys never take focus through the keyboard.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTabStop(object control, bool value)
        {
            ((Control)control).TabStop = value;
        }

        /// <summary>
        /// True draws text with GDI+ Graphics and false with GDI TextRenderer, which changes glyph
        /// widths and spacing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCompatibleTextRendering(object button, bool value)
        {
            ((ButtonBase)button).UseCompatibleTextRendering = value;
        }

        /// <summary>
        /// With false, an ampersand in Text is drawn as-is instead of underlining the next
        /// character.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetUseMnemonic(object button, bool value)
        {
            ((ButtonBase)button).UseMnemonic = value;
        }

        /// <summary>
        /// When true and visual styles are on, the button paints the themed background instead of
        /// BackColor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetUseVisualStyleBackColor(object button, bool value)
        {
            ((ButtonBase)button).UseVisualStyleBackColor = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetForeColor(object control, Color value)
        {
            ((Control)control).ForeColor = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color GetWhiteColor()
        {
            return Color.White;
        }

        /// <summary>
        /// None turns off DPI and font scaling, so the pixel positions computed from keyLayout are
        /// used unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAutoScaleMode(object control, AutoScaleMode value)
        {
            ((ContainerControl)control).AutoScaleMode = value;
        }

        /// <summary>
        /// ClientSize excludes the border and caption, so the outer size is larger by the
        /// non-client area.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetClientSize(object form, Size value)
        {
            ((Form)form).ClientSize = value;
        }

        /// <summary>
        /// Adding a control that already has a parent moves it out of that parent's collection.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddControl(object controls, object control)
        {
            ((Control.ControlCollection)controls).Add((Control)control);
        }

        /// <summary>
        /// DoubleBuffered is protected, hence the cast to OskKeyboardForm. It paints through an
        /// offscreen buffer to reduce flicker.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDoubleBuffered(object form, bool value)
        {
            ((OskKeyboardForm)form).DoubleBuffered = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFormBorderStyle(object form, FormBorderStyle value)
        {
            ((Form)form).FormBorderStyle = value;
        }

        /// <summary>
        /// A null icon makes the form fall back to the default Windows Forms icon.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetIcon(object form, object value)
        {
            ((Form)form).Icon = (Icon)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMaximizeBox(object form, bool value)
        {
            ((Form)form).MaximizeBox = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMinimizeBox(object form, bool value)
        {
            ((Form)form).MinimizeBox = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFormName(object control, object value)
        {
            ((Control)control).Name = (String)value;
        }

        /// <summary>
        /// Manual makes the form keep the Location it is given instead of choosing its own
        /// position.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetStartPosition(object form, FormStartPosition value)
        {
            ((Form)form).StartPosition = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddLoadHandler(object form, object handler)
        {
            ((Form)form).Load += (EventHandler)handler;
        }

        /// <summary>
        /// Shown fires only once, after the first display, while Load fires earlier, before the
        /// form becomes visible.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddShownHandler(object form, object handler)
        {
            ((Form)form).Shown += (EventHandler)handler;
        }

        /// <summary>
        /// With false, pending layout requests are not run now, so positions set while suspended
        /// stay as set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResumeControlLayout(object control, bool performLayout)
        {
            ((Control)control).ResumeLayout(performLayout);
        }
    }
}
