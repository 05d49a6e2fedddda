/*
 * Wraps an off-screen GDI memory device context that has a bitmap selected into it, sized to the
 * given width and height. Construction makes a memory DC compatible with the display and selects
 * either a new compatible bitmap or one supplied by the caller. It keeps the bitmap that was
 * selected before, so release can restore it before deleting anything. Dispose calls release,
 * which undoes these steps in reverse order and zeroes each handle, so later calls do nothing
 * more.
 */
using System;
using CCWin.Win32;
using CCWin.Win32.Const;
using CCWin.Win32.Struct;

namespace CCWin.SkinControl
{
    [System.Security.Permissions.PermissionSetAttribute(System.Security.Permissions.SecurityAction.Demand, Name = "FullTrust")]
    public class ImageDc : IDisposable
    {
        /// <summary>
        /// Set only when the select succeeds, so these stay zero after a failed init.
        /// </summary>
        private int Width;
        private int Height;
        private IntPtr _hdc ;
        private IntPtr _hBmp;
        /// <summary>
        /// Bitmap that SelectObject pushed out of the new DC; it must be selected back before the
        /// DC and our bitmap are deleted.
        /// </summary>
        private IntPtr _holdbmp ;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ImageDc(int width, int height, IntPtr hBmp)
        {
            _hdc = IntPtr.Zero;
            _hBmp = IntPtr.Zero;
            _holdbmp = IntPtr.Zero;
            init(width, height, hBmp);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ImageDc(int width, int height)
        {
            _hdc = IntPtr.Zero;
            _hBmp = IntPtr.Zero;
            _holdbmp = IntPtr.Zero;
            init(width, height, IntPtr.Zero);
        }
        public IntPtr Hdc
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return this._hdc; }
        }

        public IntPtr HBmp
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return this._hBmp; }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void init(int width, int height, IntPtr hBmp)
        {
            // A DC for the whole display supplies the pixel format that the memory DC and the
            // bitmap take on.
            IntPtr hDC = NativeMethods.CreateDCA("DISPLAY", "", "", 0);
            this._hdc = NativeMethods.CreateCompatibleDC(hDC);
            if (hBmp == IntPtr.Zero)
            {
                // Made compatible with the display DC rather than the memory DC, because a fresh
                // memory DC holds only a one-pixel monochrome bitmap.
                this._hBmp = NativeMethods.CreateCompatibleBitmap(hDC, width, height);
            }
            else
            {
                // A bitmap passed in by the caller becomes owned by this object, and release
                // deletes it along with the DC.
                this._hBmp = hBmp;
            }
            // SelectObject returns zero on failure, for example when bitmap creation above
            // returned zero.
            this._holdbmp = NativeMethods.SelectObject(_hdc, _hBmp);
            if (_holdbmp == IntPtr.Zero)
            {
                // Handles are zero after this, so callers can check Hdc for failure.
                release();
            }
            else
            {
                this.Width = width;
                this.Height = height;
            }
            // The display DC is needed only to create compatible objects, so it is deleted on both
            // paths.
            NativeMethods.DeleteDC(hDC);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void release()
        {
            if (_holdbmp != IntPtr.Zero)
            {
                // Putting the original bitmap back first takes _hBmp out of the DC, because GDI
                // does not delete a bitmap while it is still selected into a DC.
                NativeMethods.SelectObject(_hdc, _holdbmp);
                _holdbmp = IntPtr.Zero;
            }
            if (_hBmp != IntPtr.Zero)
            {
                NativeMethods.DeleteObject(_hBmp);
                _hBmp = IntPtr.Zero;
            }
            if (_hdc != IntPtr.Zero)
            {
                NativeMethods.DeleteDC(_hdc);
                _hdc = IntPtr.Zero;
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            release();
        }
    }
}
