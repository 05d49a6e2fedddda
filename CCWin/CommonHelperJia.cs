/*
 * Converts Bitmaps to GDI bitmap handles, records each handle in a caller-owned list, and later
 * deletes every recorded handle, emptying that list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using CCWin.SkinClass;

namespace CCWin
{
	public class CommonHelperJia
	{
		public static IntPtr GetBitMapInptr(Bitmap _bitmap, Color _color, List<IntPtr> listHbitmap)
		{
			// The color is used as the background for transparent pixels.
			IntPtr hbitmap = _bitmap.GetHbitmap(_color);
			// Skips a handle that is already listed, so it is deleted once.
			if (!listHbitmap.Contains(hbitmap))
			{
				listHbitmap.Add(hbitmap);
			}
			return hbitmap;
		}
		public static IntPtr GetBitMapInptr(Bitmap _bitmap, List<IntPtr> listHbitmap)
		{
			IntPtr hbitmap = _bitmap.GetHbitmap();
			if (!listHbitmap.Contains(hbitmap))
			{
				listHbitmap.Add(hbitmap);
			}
			return hbitmap;
		}
		public static void DisposeObject(List<IntPtr> listHbitmap)
		{
			// Any exception is swallowed, which can leave some handles still in the list.
			try
			{
				int count;
				// Each pass deletes and removes the first entry, then re-reads the count.
				for (int i = listHbitmap.Count; i > 0; i = count)
				{
					IntPtr intPtr = listHbitmap[0];
					CCWin.Win32.NativeMethods.DeleteObject(intPtr);
					intPtr = IntPtr.Zero;
					listHbitmap.RemoveAt(0);
					count = listHbitmap.Count;
				}
			}
			catch
			{
			}
		}
	}
}
