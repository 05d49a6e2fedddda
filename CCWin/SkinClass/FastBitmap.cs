/*
 * Wraps a System.Drawing Bitmap and reads or writes its pixels through unsafe pointers into memory
 * pinned by LockBits. Call Lock before GetPixel, SetPixel or GetIntensity, because they read the
 * format, Scan0 and Stride of the locked data, then Unlock to hand the bits back. Only 32bpp ARGB
 * and 24bpp RGB layouts are handled: other formats read as Color.Empty and ignore writes. Dispose
 * releases any lock and then the wrapped bitmap.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;

namespace CCWin.SkinClass
{
    public class FastBitmap : ICloneable, IDisposable
    {
        private Bitmap _bitmap;
        /// <summary>
        /// Null while unlocked; Unlock tests this to know whether there is anything to release.
        /// </summary>
        internal BitmapData lockedData;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private FastBitmap()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FastBitmap(Bitmap bitmap)
        {
            _bitmap = bitmap;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FastBitmap(int width, int height, PixelFormat format)
        {
            _bitmap = new Bitmap(width, height, format);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object Clone()
        {
            // The clone copies only the bitmap, so it starts unlocked even if this instance is
            // locked.
            return new FastBitmap { _bitmap = (Bitmap)_bitmap.Clone() };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            GC.SuppressFinalize(this);
            Dispose(true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void Dispose(bool disposing)
        {
            Unlock();
            if (disposing)
            {
                _bitmap.Dispose();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte GetIntensity(int x, int y)
        {
            Color c = GetPixel(x, y);
            // Weighted luminance with 0.5 added so the truncating cast rounds to nearest; pure red
            // gives 255*0.3+0.5 = 77.0, so 77, and white gives 255.5, so 255.
            return (byte)((((double)c.R) * 0.3) + (((double)c.G) * 0.59) + (((double)c.B) * 0.11) + 0.5);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public unsafe Color GetPixel(int x, int y)
        {
            byte* ptr;
            if (lockedData.PixelFormat == PixelFormat.Format32bppArgb)
            {
                ptr = (byte*)((uint*)lockedData.Scan0);
                // Stride is the padded row length in bytes, so the offset is y*Stride + x*4; with
                // Stride 40, pixel (2,1) starts at byte 48.
                ptr += (y * lockedData.Stride) + (x * 4);
                // Pixels sit in memory as B, G, R, A, so alpha is the fourth byte.
                return Color.FromArgb(ptr[3], ptr[2], ptr[1], ptr[0]);
            }
            if (lockedData.PixelFormat == PixelFormat.Format24bppRgb)
            {
                ptr = ((byte*)lockedData.Scan0) + ((y * lockedData.Stride) + (x * 3));
                // 24bpp has no alpha byte, so the three-argument FromArgb yields an opaque colour.
                return Color.FromArgb(ptr[2], ptr[1], ptr[0]);
            }
            return Color.Empty;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Lock()
        {
            // Locks the whole image in its own pixel format, so the byte layout seen by GetPixel
            // and SetPixel matches the stored data.
            lockedData = _bitmap.LockBits(new Rectangle(0, 0, _bitmap.Width, _bitmap.Height),
                                    ImageLockMode.ReadWrite,
                                    _bitmap.PixelFormat);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Save(string filename)
        {
            _bitmap.Save(filename);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Save(string filename, ImageFormat format)
        {
            _bitmap.Save(filename, format);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public unsafe void SetPixel(int x, int y, Color c)
        {
            byte* ptr;
            if (lockedData.PixelFormat == PixelFormat.Format32bppArgb)
            {
                // Writes in the same B, G, R, A byte order that GetPixel reads.
                ptr = (byte*)((uint*)lockedData.Scan0) + ((y * lockedData.Stride) + (x * 4));
                ptr[0] = c.B;
                ptr[1] = c.G;
                ptr[2] = c.R;
                ptr[3] = c.A;
            }
            else if (lockedData.PixelFormat == PixelFormat.Format24bppRgb)
            {
                ptr = ((byte*)lockedData.Scan0) + ((y * lockedData.Stride) + (x * 3));
                ptr[0] = c.B;
                ptr[1] = c.G;
                // The colour's alpha is dropped because this format has no place for it.
                ptr[2] = c.R;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Unlock()
        {
            if (lockedData != null)
            {
                _bitmap.UnlockBits(lockedData);
                // Clearing the field makes a second Unlock, including the one inside Dispose, do
                // nothing.
                lockedData = null;
            }
        }

        public Bitmap Bitmap
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _bitmap;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // A null value is ignored and the current bitmap is kept.
                if (value != null)
                {
                    _bitmap = value;
                }
            }
        }

        public int Height
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _bitmap.Height;
            }
        }

        public int Width
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _bitmap.Width;
            }
        }
    }
}
