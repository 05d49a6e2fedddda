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
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitializeBackend()
        {
            NativeHost.Current.Initialize();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBoxedValue(int e)
        {
            // This returns the table entry for index e as an object, and callers cast it.
            return RuntimeStrings.StringTable.GetString(e);
        }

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

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTopMost(object e, bool m)
        {
            ((Form)e).TopMost = m;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetControls(object e)
        {
            return ((Control)e).Controls;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLayoutEnumerator(object e)
        {
            // This cast accepts a Control.ControlCollection, since that class derives from
            // ArrangedElementCollection.
            return ((System.Windows.Forms.Layout.ArrangedElementCollection)e).GetEnumerator();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCurrentItem(object e)
        {
            // Read this only after MoveNextItem has returned true, because before the first
            // MoveNext or after it returns false the current item is undefined.
            return ((System.Collections.IEnumerator)e).Current;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetControlName(object e)
        {
            return ((Control)e).Name;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static char GetCharAt(object e, int m)
        {
            // This throws IndexOutOfRangeException when m is negative or not less than the string
            // length.
            return ((String)e)[m];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetKeyCode(object e, short m)
        {
            ((GradientButton)e).Level = m;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddClickHandler(object e, object m)
        {
            ((Control)e).Click += (EventHandler)m;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool MoveNextItem(object e)
        {
            return ((System.Collections.IEnumerator)e).MoveNext();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeObject2(object e)
        {
            ((IDisposable)e).Dispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Rectangle GetScreenWorkingArea(object e)
        {
            // The working area excludes taskbars and docked bars on the screen that holds the
            // largest part of the control.
            return Screen.GetWorkingArea((Control)e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetControlWidth(object e)
        {
            return ((Control)e).Width;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetControlHeight(object e)
        {
            return ((Control)e).Height;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFormLocation(object e, Point m)
        {
            ((Form)e).Location = m;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetFlagState(object e)
        {
            return ((GradientButton)e).Checked;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RaiseClosing(object e, object m)
        {
            ((OskKeyboardForm)e).OnClosing((System.ComponentModel.CancelEventArgs)m);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void StopHook(object e)
        {
            ((OskHook.UserActivityHook)e).Stop();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static short GetKeyCode(object e)
        {
            // This reads the button's Level property, and the setter above writes the same
            // property.
            return ((GradientButton)e).Level;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Pause(int e)
        {
            // Sleep blocks the calling thread, and on the UI thread the window neither repaints
            // nor handles input meanwhile. Sleep(0) only yields, and a negative value other than
            // -1 throws.
            System.Threading.Thread.Sleep(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetMarshalSize(object e)
        {
            // This is the unmanaged size of the instance, as used for size fields in native
            // structures. It throws ArgumentNullException on null and ArgumentException for a type
            // with no layout.
            return Marshal.SizeOf(e);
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
        internal static object ConcatValues(object e, object m)
        {
            // String.Concat treats a null argument as an empty string.
            return String.Concat(e, m);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LogMessage(object e)
        {
            Log.LogInfo((String)e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Point GetMouseLocation(object e)
        {
            // This location is in client coordinates of the control that raised the event, not
            // screen coordinates.
            return ((MouseEventArgs)e).Location;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static MouseButtons GetMouseButton(object e)
        {
            return ((MouseEventArgs)e).Button;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Point GetFormLocation(object e)
        {
            return ((Form)e).Location;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetCaptionHeight()
        {
            return SystemInformation.CaptionHeight;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static IntPtr GetControlHandle(object e)
        {
            return ((Control)e).Handle;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int HandleToInt(IntPtr e)
        {
            // The explicit IntPtr-to-int conversion throws OverflowException when the handle value
            // does not fit in 32 bits, which can happen in a 64-bit process.
            return (int)e;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetCollectionCount(object e)
        {
            // Any argument that is not an ICollection<GradientButton> throws InvalidCastException.
            return ((System.Collections.Generic.ICollection<GradientButton>)e).Count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetKeyValue(object e)
        {
            // KeyValue is KeyCode as an int, with no modifier bits.
            return ((KeyEventArgs)e).KeyValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFlagState(object e, bool m)
        {
            ((GradientButton)e).Checked = m;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetStringLength(object e)
        {
            return ((String)e).Length;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsDigitChar(char e)
        {
            // Char.IsDigit is true for any Unicode decimal digit, not only the characters '0' to
            // '9'.
            return Char.IsDigit(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlText(object e, object m)
        {
            ((Control)e).Text = (String)m;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ToLowerText(object e)
        {
            // ToLower uses the current culture, so the result can differ by locale, for example
            // for 'I' under Turkish rules.
            return ((String)e).ToLower();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeForm(object e, bool m)
        {
            ((OskKeyboardForm)e).Dispose(m);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static RuntimeTypeHandle GetTypeHandle(int token)
        {
            return RuntimeSupport.TypeHandleResolver.Resolve(token);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Type TypeFromHandle(RuntimeTypeHandle e)
        {
            return Type.GetTypeFromHandle(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SuspendControlLayout(object e)
        {
            ((Control)e).SuspendLayout();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSecondaryFlag(object e, bool m)
        {
            ((GradientButton)e).SecondaryFlag = m;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color GetControlColor()
        {
            return SystemColors.Control;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetBackColor(object e, Color m)
        {
            ((Control)e).BackColor = m;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetResourceObject(object e, object m)
        {
            // GetObject returns null when no resource has the given name.
            return ((System.Resources.ResourceManager)e).GetObject((String)m);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetBackgroundImage(object e, object m)
        {
            ((Control)e).BackgroundImage = (Image)m;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetBackgroundImageLayout(object e, ImageLayout m)
        {
            ((Control)e).BackgroundImageLayout = m;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color MakeColor(int e, int m, int o)
        {
            // Each argument must be between 0 and 255, or Color.FromArgb throws ArgumentException,
            // and alpha is always 255, so (0, 0, 255) gives opaque blue.
            return Color.FromArgb(e, m, o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPrimaryColor(object e, Color m)
        {
            ((GradientButton)e).BorderColor = m;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAccentColor(object e, Color m)
        {
            ((GradientButton)e).NormalGradientStart = m;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetBorderColor(object e, Color m)
        {
            ((GradientButton)e).NormalGradientEnd = m;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlFont(object e, object m)
        {
            ((Control)e).Font = (Font)m;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlLocation(object e, Point m)
        {
            ((Control)e).Location = m;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetHoverColor(object e, Color m)
        {
            ((GradientButton)e).PressedGradientEnd = m;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPressedColor(object e, Color m)
        {
            ((GradientButton)e).PressedGradientStart = m;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDisabledColor(object e, Color m)
        {
            ((GradientButton)e).HoverBorderColor = m;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTextColor(object e, Color m)
        {
            ((GradientButton)e).HoverGradientEnd = m;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetOutlineColor(object e, Color m)
        {
            ((GradientButton)e).HoverGradientStart = m;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlName(object e, object m)
        {
            ((Control)e).Name = (String)m;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetEnabledFlag(object e, bool m)
        {
            ((GradientButton)e).HideFocusRectangle = m;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlSize(object e, Size m)
        {
            ((Control)e).Size = m;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTabIndex(object e, int m)
        {
            ((Control)e).TabIndex = m;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTabStop(object e, bool m)
        {
            ((Control)e).TabStop = m;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCompatibleTextRendering(object e, bool m)
        {
            ((ButtonBase)e).UseCompatibleTextRendering = m;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetUseMnemonic(object e, bool m)
        {
            ((ButtonBase)e).UseMnemonic = m;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetUseVisualStyleBackColor(object e, bool m)
        {
            ((ButtonBase)e).UseVisualStyleBackColor = m;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetForeColor(object e, Color m)
        {
            ((Control)e).ForeColor = m;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color GetWhiteColor()
        {
            return Color.White;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAutoScaleMode(object e, AutoScaleMode m)
        {
            ((ContainerControl)e).AutoScaleMode = m;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetClientSize(object e, Size m)
        {
            ((Form)e).ClientSize = m;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddControl(object e, object m)
        {
            ((Control.ControlCollection)e).Add((Control)m);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDoubleBuffered(object e, bool m)
        {
            ((OskKeyboardForm)e).DoubleBuffered = m;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFormBorderStyle(object e, FormBorderStyle m)
        {
            ((Form)e).FormBorderStyle = m;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetIcon(object e, object m)
        {
            ((Form)e).Icon = (Icon)m;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMaximizeBox(object e, bool m)
        {
            ((Form)e).MaximizeBox = m;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMinimizeBox(object e, bool m)
        {
            ((Form)e).MinimizeBox = m;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFormName(object e, object m)
        {
            ((Control)e).Name = (String)m;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetStartPosition(object e, FormStartPosition m)
        {
            ((Form)e).StartPosition = m;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddLoadHandler(object e, object m)
        {
            ((Form)e).Load += (EventHandler)m;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddShownHandler(object e, object m)
        {
            ((Form)e).Shown += (EventHandler)m;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResumeControlLayout(object e, bool m)
        {
            ((Control)e).ResumeLayout(m);
        }
    }
}
