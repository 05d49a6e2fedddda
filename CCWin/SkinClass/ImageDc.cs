/*
 * Wraps a memory device context that is compatible with the display and has a bitmap selected into
 * it. Both constructors go through InternalCreate, which uses a temporary display DC as a
 * template, selects either the caller's bitmap or a newly made one, and keeps the bitmap it
 * displaced. Free releases everything in reverse order.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using CCWin.Win32;

namespace CCWin.SkinClass
{
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    public class ImageDc : IDisposable
    {
        private int _height;
        private int _width;
        private IntPtr _hdc = IntPtr.Zero;
        private IntPtr _hBmp = IntPtr.Zero;
        /// <summary>
        /// Holds the bitmap the new DC started with, so it can be selected back before the DC is
        /// deleted.
        /// </summary>
        private IntPtr _oldBmp = IntPtr.Zero;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ImageDc(int width, int height, IntPtr hBmp)
        {
            InternalCreate(width, height, hBmp);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ImageDc(int width, int height)
        {
            InternalCreate(width, height, IntPtr.Zero);
        }

        public IntPtr Hdc
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _hdc; }
        }

        public IntPtr HBmp
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _hBmp; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InternalCreate(int width, int height, IntPtr hBmp)
        {
            IntPtr screenDc = IntPtr.Zero;
            screenDc = NativeMethods.CreateDCA("DISPLAY", "", "", 0);
            _hdc = NativeMethods.CreateCompatibleDC(screenDc);
            // A caller-supplied bitmap is used as is, but Free deletes it later, so this object
            // takes ownership of it.
            if (hBmp != IntPtr.Zero)
            {
                _hBmp = hBmp;
            }
            else
            {
                _hBmp = NativeMethods.CreateCompatibleBitmap(screenDc, width, height);
            }
            _oldBmp = NativeMethods.SelectObject(_hdc, _hBmp);
            // A zero result means the select failed. Free then releases everything, leaving Hdc
            // and HBmp at zero.
            if (_oldBmp == IntPtr.Zero)
            {
                Free();
            }
            else
            {
                _width = width;
                _height = height;
            }
            // The display DC only serves as a template for compatibility, so it is released once
            // the memory DC and bitmap exist.
            NativeMethods.DeleteDC(screenDc);
            screenDc = IntPtr.Zero;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Free()
        {
            if (_oldBmp != IntPtr.Zero)
            {
                // Puts the original bitmap back so _hBmp is no longer selected when it is deleted
                // below.
                NativeMethods.SelectObject(_hdc, _oldBmp);
                _oldBmp = IntPtr.Zero;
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

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            // Calling this more than once is harmless, because Free zeroes each handle after
            // releasing it.
            Free();
        }
    }
}
