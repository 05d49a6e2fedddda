/*
 * Sends raw byte jobs to a named Windows printer through the spooler API. Both RawPrint overloads
 * end in the byte[] version, which first expands textual \xHH escapes through Unescape. It then
 * opens the printer and runs the spooler's document, page and write calls in nested order.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Drawing.Printing;

namespace CommonHelper
{
	public class PrinterHookWinAPI
	{		
		public static int dwChange = 256;
		#region [COMMENT: Spooler API-related Imports]

		[DllImport("winspool.drv", EntryPoint = "OpenPrinter")]
		public static extern bool OpenPrinter(string szPrinter, out IntPtr hPrinter, IntPtr pd);
		[DllImport("winspool.drv", EntryPoint = "ClosePrinter")]
		public static extern bool ClosePrinter(IntPtr hPrinter);
		[DllImport("winspool.drv", EntryPoint = "StartDocPrinter")]
		public static extern bool StartDocPrinter(IntPtr hPrinter, Int32 level, [In, MarshalAs(UnmanagedType.LPStruct)] DOCINFOA di);
		[DllImport("winspool.drv", EntryPoint = "EndDocPrinter")]
		public static extern bool EndDocPrinter(IntPtr hPrinter);
		[DllImport("winspool.drv", EntryPoint = "StartPagePrinter")]
		public static extern bool StartPagePrinter(IntPtr hPrinter);
		[DllImport("winspool.drv", EntryPoint = "EndPagePrinter")]
		public static extern bool EndPagePrinter(IntPtr hPrinter);
		[DllImport("winspool.drv", EntryPoint = "WritePrinter")]
		public static extern bool WritePrinter(IntPtr hPrinter, Byte[] pBytes, Int32 dwCount, out Int32 dwWritten);

		[DllImport("winspool.drv", EntryPoint = "FindFirstPrinterChangeNotification", SetLastError = true)]
		public static extern IntPtr FindFirstPrinterChangeNotification(IntPtr hPrinter, Int32 fdwFlags, Int32 fdwOptions, IntPtr pPrinterNotifyOptions);
		[DllImport("winspool.drv", EntryPoint = "FindNextPrinterChangeNotification", SetLastError = true)]
		public static extern IntPtr FindNextPrinterChangeNotification(IntPtr hChange, ref Int32 pdwChange, IntPtr pPrinterNotifyOptions, IntPtr pPrinterNotifyInfo);

		#endregion

		#region [COMMENT: Native-code structures]

		/// <summary>
		/// Laid out in sequence with ANSI strings so it can be passed as the level-1 document info
		/// to StartDocPrinter.
		/// </summary>
		[StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		public class DOCINFOA
		{
			[MarshalAs(UnmanagedType.LPStr)]
			public string pDocName;
			[MarshalAs(UnmanagedType.LPStr)]
			public string pOutputFile = "";
			[MarshalAs(UnmanagedType.LPStr)]
			public string pDataType = "TEXT";
		}
		#endregion
		// === END STRUCT DEFINITIONS


		public static bool RawPrint(string printer, List<byte> buf, int offset, int count)
		{
			if (string.IsNullOrEmpty(printer))
			{
				return false;
			}

			// GetRange throws if offset and count do not describe a valid range of buf, so bad
			// bounds surface as an exception rather than a false return.
			byte[] bytes = buf.GetRange(offset, count).ToArray();

			return RawPrint(printer, bytes);
		}

		/// <summary>
		/// Sends a RAW print job to the specified printer.
		/// </summary>
		/// <param name="printer">A string that exactly matches the printer's name in the Control Panel.</param>
		/// <param name="buf">The byte array to send. Data must be Raw ASCII or Raw ESC/POS.</param>
		/// <returns>True if the data was written to the printer; otherwise false.</returns>
		public static bool RawPrint(string printer, byte[] buf)
		{
			if (string.IsNullOrEmpty(printer))
			{
				return false;
			}

			// Escapes are expanded before sending, so literal text such as \x1B in the data
			// becomes a single byte.
			byte[] bytes = Unescape(buf);
			int dwWritten = 0;
			IntPtr hPrinter = new IntPtr(0);

			DOCINFOA di;

			di = new DOCINFOA();
		
            bool success = false;
			try
			{
				di.pDocName = "MessagePOS";
				di.pDataType = "RAW";
				// Each later call runs only if the one before it succeeded, and each End or Close
				// call pairs only with a Start that returned true. The result reflects
				// WritePrinter alone, so failures in the closing calls are not reported.
				if (OpenPrinter(printer.Normalize(), out hPrinter, IntPtr.Zero))
				{
					if (StartDocPrinter(hPrinter, 1, di))
					{
						if (StartPagePrinter(hPrinter))
						{
							success = WritePrinter(hPrinter, bytes, bytes.Length, out dwWritten);
							EndPagePrinter(hPrinter);
						}
						EndDocPrinter(hPrinter);
					}
					ClosePrinter(hPrinter);
				}
				if (!success)
				{
					Marshal.GetLastWin32Error();
				}
			}
			catch (Exception ex)
			{
                throw ex;
			}

			return success;
		}

		/// <summary>
		/// Rewrites the list in place and returns that same list. Each backslash followed by x or X
		/// and two bytes found in the resource-derived character set is replaced by the byte those
		/// two characters parse to as hex. For example, the four bytes \x41 collapse to one byte
		/// 0x41 if 4 and 1 are in the set.
		/// </summary>
		public static List<byte> Unescape(List<byte> dat)
		{
			byte[] ichars = System.Text.Encoding.ASCII.GetBytes(Localization.ResourceStrings.ujyKrtMOih(3522));
			// The bound keeps i+3 inside the list, so an escape ending at the last byte is still
			// examined.
			for(int i = 0; i < dat.Count - 3; ++i)
			{
				if(dat[i] == '\\')
				{
					if(dat[i+1] == 'x' || dat[i+1] == 'X')
					{
						if (System.Array.IndexOf(ichars, dat[i + 2]) >= 0 && System.Array.IndexOf(ichars, dat[i + 3]) >= 0)
						{
							string hex = System.Text.Encoding.ASCII.GetString(dat.ToArray(), i + 2, 2);
							byte c;
							if (byte.TryParse(hex, System.Globalization.NumberStyles.HexNumber, null, out c))
							{
								// Removing three bytes shifts the hex pair's second character to
								// index i, which is then overwritten with the parsed value.
								dat.RemoveRange(i, 3);
								dat[i] = c;
							}
						}
					}
				}
			}
			return dat;
		}

		/// <summary>
		/// Copies the array into a new list first, so the caller's array is left unchanged.
		/// </summary>
		public static byte[] Unescape(byte[] dat)
		{
			List<byte> l = new List<byte>();
			l.AddRange(dat);
			return Unescape(l).ToArray();
		}
	}
}
