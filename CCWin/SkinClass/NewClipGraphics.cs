/*
 * Swaps a Graphics object's clip region for the lifetime of an instance. The constructor saves the
 * current clip and applies the new one, and Dispose puts the saved clip back. Wrapped in a using
 * block, the restore also runs when drawing throws.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;


namespace CCWin.SkinClass
{
    /// <summary>
    /// Provides scoped Clip Property replacement
    /// </summary>
    public class NewClipGraphics:IDisposable
    {
		private Region oldClip;
        private Region newClip;
		private Graphics graphics;
		private bool disposeNewClip;
		public NewClipGraphics(Graphics g, Region newClip, bool disposeNewClip)
		{
			oldClip = (Region) GetClip(g);
			graphics = g;
			this.disposeNewClip = disposeNewClip;
			this.newClip = newClip;
			SetClip(g, newClip);
		}
		public void Dispose()
		{
			SetClip(graphics, oldClip);
			// The new region is disposed only when the caller passed true; otherwise the caller
			// still owns it.
			if(disposeNewClip)
			{
				DisposeRegion(newClip);
			}
		}
        internal static object GetClip(object graphics)
        {
            return ((System.Drawing.Graphics)graphics).Clip;
        }

        internal static void SetClip(object graphics, object region)
        {
            ((System.Drawing.Graphics)graphics).Clip = (System.Drawing.Region)region;
        }

        internal static void DisposeRegion(object region)
        {
            ((System.Drawing.Region)region).Dispose();
        }
    }
}
