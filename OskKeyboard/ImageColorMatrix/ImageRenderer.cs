/*
 * Renders an image into a new bitmap of the same size with a color matrix applied through
 * ImageAttributes, and can multiply two 5x5 matrices held as jagged float arrays.
 * RenderWithColorMatrix drives the work: it fills an ImageAttributes with the matrix from
 * GetDefaultColorMatrix, sizes the target from the source, then draws through small wrapper
 * methods that take object arguments and cast them to the GDI+ types. The wrappers hold no state;
 * each render creates its own attributes and graphics.
 */
using System;
using System.Runtime.CompilerServices;
using System.Drawing.Imaging;
using System.Drawing;
namespace ImageColorMatrix
{
    static partial class ImageRenderer
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        static public System.Drawing.Image RenderWithColorMatrix(object image)
        {
            // The color key is cleared and the matrix set before drawing, because DrawImage
            // applies whatever the attributes hold when it runs.
            ImageAttributes attributes = new ImageAttributes();
            ClearColorKey(attributes);
            SetImageColorMatrix(attributes, GetDefaultColorMatrix());
            Size size = GetImageSize(image);
            // The target matches the source's pixel size, so the source and destination rectangles
            // are equal and no scaling takes place.
            Bitmap result = new Bitmap(size.Width, size.Height);
            Graphics graphics = (Graphics)CreateGraphicsFromImage(result);
            DrawImageWithAttributes(graphics, image, new Rectangle(0, 0, size.Width, size.Height), 0, 0, size.Width, size.Height, GraphicsUnit.Pixel, attributes);
            // Disposing the graphics releases its hold on the bitmap before the bitmap goes to the
            // caller, who then owns it.
            DisposeGraphics(graphics);
            attributes.Dispose();
            return result;
        }
        /// <summary>
        /// Returns left times right, so with left as identity the result equals right. Both
        /// arguments must be arrays of at least five float arrays of at least five values each, or
        /// the casts or indexing throw.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ColorMatrix MultiplyColorMatrices(object right, object left)
        {
            int size = 5;
            float[][] result = new float[size][];
            for (int row = 0; row < size; row++)
            {
                result[row] = new float[size];
            }
            float[] column = new float[size];
            for (int col = 0; col < size; col++)
            {
                for (int k = 0; k < size; k++)
                {
                    // One column of right is copied into a buffer that every row of left then
                    // reuses; for col 1 the buffer holds right[0][1] through right[4][1].
                    column[k] = ((float[])((object[])right)[k])[col];
                }
                for (int row = 0; row < size; row++)
                {
                    float[] line = (float[])((object[])left)[row];
                    float sum = 0f;
                    for (int k = 0; k < size; k++)
                    {
                        sum += line[k] * column[k];
                    }
                    // For example, result[0][1] = left[0][0]*right[0][1] + ... +
                    // left[0][4]*right[4][1].
                    result[row][col] = sum;
                }
            }
            return new ColorMatrix(result);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearColorKey(object attributes)
        {
            ((ImageAttributes)attributes).ClearColorKey();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDefaultColorMatrix()
        {
            return LnPqHwSvZA();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetImageColorMatrix(object attributes, object matrix)
        {
            ((ImageAttributes)attributes).SetColorMatrix((ColorMatrix)matrix);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Size GetImageSize(object image)
        {
            return ((System.Drawing.Image)image).Size;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateGraphicsFromImage(object image)
        {
            return Graphics.FromImage((System.Drawing.Image)image);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DrawImageWithAttributes(object graphics, object image, Rectangle destination, int srcX, int srcY, int srcWidth, int srcHeight, GraphicsUnit unit, object attributes)
        {
            ((Graphics)graphics).DrawImage((System.Drawing.Image)image, destination, srcX, srcY, srcWidth, srcHeight, unit, (ImageAttributes)attributes);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeGraphics(object graphics)
        {
            ((Graphics)graphics).Dispose();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitializeArrayFromHandle(object array, RuntimeFieldHandle handle)
        {
            // The array's element type and length must fit the data behind the handle, or
            // InitializeArray throws.
            RuntimeHelpers.InitializeArray((Array)array, handle);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CombineColorMatrices(object right, object left)
        {
            // The argument order is passed on unchanged, so CombineColorMatrices(a, b) yields b
            // times a.
            return MultiplyColorMatrices(right, left);
        }
    }
}
