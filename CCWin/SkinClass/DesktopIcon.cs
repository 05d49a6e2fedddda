/*
 * Reads the labels and positions of desktop icons from the list view found under the Progman
 * window, which belongs to another process. Each query finds that window and opens its owning
 * process. It reserves one 4096-byte block there, writes an item record into it, sends a message
 * that makes the list view fill the block, and reads the result back. The block and the handle are
 * released in a finally block. GetIcoPoint repeats the label scan of GetIcoName and also reads a
 * position for the label that matches.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
namespace CCWin.SkinClass
{
    public class DesktopIcon
    {
        /// <summary>
        /// Mirrors the item record that the list view reads from its own memory. Sequential layout
        /// keeps the field order, so the bytes copied across line up. TextAddress and BufferSize
        /// tell the list view where to put a label and how much room it has.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct ListViewItemInfo
        {
            public int Mask;
            public int ItemIndex;
            public int SubItemIndex;
            public int State;
            public int StateMask;
            public IntPtr TextAddress;
            public int BufferSize;
        }

        [DllImport("user32.DLL", EntryPoint = "SendMessage")]
        private static extern int SendMessage(IntPtr hWnd, uint msg, int wParam, int lParam);

        [DllImport("user32.DLL", EntryPoint = "FindWindow")]
        private static extern IntPtr FindWindow(string className, string windowName);

        [DllImport("user32.DLL", EntryPoint = "FindWindowEx")]
        private static extern IntPtr FindWindowEx(IntPtr parent, IntPtr childAfter, string className, string windowName);

        [DllImport("user32.DLL", EntryPoint = "GetWindowThreadProcessId")]
        private static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint processId);

        [DllImport("kernel32.dll", EntryPoint = "OpenProcess")]
        private static extern IntPtr OpenProcess(uint desiredAccess, bool inheritHandle, uint processId);

        [DllImport("kernel32.dll", EntryPoint = "VirtualAllocEx")]
        private static extern IntPtr VirtualAllocEx(IntPtr hProcess, IntPtr address, uint size, uint allocationType, uint protect);

        [DllImport("kernel32.dll", EntryPoint = "VirtualFreeEx")]
        private static extern bool VirtualFreeEx(IntPtr hProcess, IntPtr address, uint size, uint freeType);

        [DllImport("kernel32.dll", EntryPoint = "CloseHandle")]
        private static extern bool CloseHandle(IntPtr handle);

        [DllImport("kernel32.dll", EntryPoint = "WriteProcessMemory")]
        private static extern bool WriteProcessMemory(IntPtr hProcess, IntPtr address, IntPtr buffer, int size, ref uint written);

        [DllImport("kernel32.dll", EntryPoint = "ReadProcessMemory")]
        private static extern bool ReadProcessMemory(IntPtr hProcess, IntPtr address, IntPtr buffer, int size, ref uint read);

        /// <summary>
        /// Copied into Mask of every record that both scans send.
        /// </summary>
        private int itemMask;

        private int GetItemCount(IntPtr listView)
        {
            // The raw SendMessage result is used as the item count. It sizes the array in
            // GetIcoName and bounds both loops.
            return SendMessage(listView, 4100, 0, 0);
        }

        private bool GetItemPosition(IntPtr listView, int index, IntPtr address)
        {
            // The address must lie inside the list view's process, as with the remote block
            // GetIcoPoint passes. The result lands there, and any nonzero reply counts as true.
            return SendMessage(listView, 4112, index, address.ToInt32()) != 0;
        }

        public string GetSysVer()
        {
            // Version.ToString gives the dotted four-part form major.minor.build.revision.
            string sysVer = Environment.OSVersion.Version.ToString();
            return sysVer;
        }

        /// <summary>
        /// Returns the label of each desktop icon in list order. It finds the list view under
        /// Progman, reads the item count, then fetches each label through memory in the shell
        /// process.
        /// </summary>
        public string[] GetIcoName()
        {
            IntPtr wnd = IntPtr.Zero;
            wnd = FindWindow("Progman", null);
            wnd = FindWindowEx(wnd, IntPtr.Zero, "SHELLDLL_DefView", null);
            wnd = FindWindowEx(wnd, IntPtr.Zero, "SysListView32", null);
            // With zero icons the result array is empty and the loop is skipped. The block is
            // still allocated and then freed.
            int iconCount = GetItemCount(wnd);
            uint _id;
            GetWindowThreadProcessId(wnd, out _id);
            // The handle and the block below are both released in finally, however the loop ends.
            IntPtr hProcess = OpenProcess(0x38, false, _id);
            IntPtr baseAddress = VirtualAllocEx(hProcess, IntPtr.Zero, 4096, 0x3000, 4);
            string[] icons = new string[iconCount];
            try
            {
                for (int i = 0; i < iconCount; i++)
                {
                    // A fresh 256-byte buffer is made on each pass. BufferSize passes that byte
                    // count, so the remote text area after the record is 256 bytes, which fits in
                    // the 4096-byte block.
                    byte[] _buffer = new byte[256];
                    DesktopIcon.ListViewItemInfo[] vitem = new DesktopIcon.ListViewItemInfo[1];
                    vitem[0].Mask = itemMask;
                    vitem[0].ItemIndex = i;
                    vitem[0].SubItemIndex = 0;
                    vitem[0].BufferSize = _buffer.Length;
                    // The text area starts just past the record in the same block, so one
                    // allocation holds both the request and the reply.
                    vitem[0].TextAddress = (IntPtr)((int)baseAddress + Marshal.SizeOf(typeof(DesktopIcon.ListViewItemInfo)));
                    uint _l = 0;
                    // The record must be copied into the remote block before the message is sent,
                    // because the list view reads it from its own memory.
                    WriteProcessMemory(hProcess, baseAddress, Marshal.UnsafeAddrOfPinnedArrayElement(vitem, 0), Marshal.SizeOf(typeof(DesktopIcon.ListViewItemInfo)), ref _l);
                    SendMessage(wnd, 4171, i, (int)baseAddress);
                    ReadProcessMemory(hProcess, (IntPtr)((int)baseAddress + Marshal.SizeOf(typeof(DesktopIcon.ListViewItemInfo))), Marshal.UnsafeAddrOfPinnedArrayElement(_buffer, 0), _buffer.Length, ref _l);
                    // _l holds the number of bytes read, normally all 256, which UTF-16 decodes to
                    // 128 chars. Trailing nulls are then trimmed, so an 11-char label comes back
                    // as those 11 chars.
                    string _txt = System.Text.Encoding.Unicode.GetString(_buffer, 0, (int)_l);
                    icons[i] = _txt.TrimEnd(new char[] { '\0' });
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // A size of 0 with this free type releases the whole block.
                VirtualFreeEx(hProcess, baseAddress, 0, 0x8000);
                CloseHandle(hProcess);
            }
            return icons;
        }

        public System.Drawing.Point GetIcoPoint(string icoName)
        {
            IntPtr wnd = IntPtr.Zero;
            wnd = FindWindow("Progman", null);
            wnd = FindWindowEx(wnd, IntPtr.Zero, "SHELLDLL_DefView", null);
            wnd = FindWindowEx(wnd, IntPtr.Zero, "SysListView32", null);

            int iconCount = GetItemCount(wnd);
            uint _id;
            GetWindowThreadProcessId(wnd, out _id);
            IntPtr hProcess = OpenProcess(0x38, false, _id);
            IntPtr baseAddress = VirtualAllocEx(hProcess, IntPtr.Zero, 4096, 0x3000, 4);
            // This is a one-element array so that its element address can be given to
            // ReadProcessMemory. If no label matches, the default Point (0,0) is returned.
            System.Drawing.Point[] point = new System.Drawing.Point[1];
            try
            {
                // The loop does not stop on a match, so when several icons share the label, the
                // last one's position is returned.
                for (int i = 0; i < iconCount; i++)
                {
                    byte[] _buffer = new byte[256];
                    DesktopIcon.ListViewItemInfo[] vitem = new DesktopIcon.ListViewItemInfo[1];
                    vitem[0].Mask = itemMask;
                    vitem[0].ItemIndex = i;
                    vitem[0].SubItemIndex = 0;
                    vitem[0].BufferSize = _buffer.Length;
                    vitem[0].TextAddress = (IntPtr)((int)baseAddress + Marshal.SizeOf(typeof(DesktopIcon.ListViewItemInfo)));
                    uint _l = 0;
                    WriteProcessMemory(hProcess, baseAddress, Marshal.UnsafeAddrOfPinnedArrayElement(vitem, 0), Marshal.SizeOf(typeof(DesktopIcon.ListViewItemInfo)), ref _l);
                    SendMessage(wnd, 4171, i, (int)baseAddress);
                    ReadProcessMemory(hProcess, (IntPtr)((int)baseAddress + Marshal.SizeOf(typeof(DesktopIcon.ListViewItemInfo))), Marshal.UnsafeAddrOfPinnedArrayElement(_buffer, 0), _buffer.Length, ref _l);
                    string _txt = System.Text.Encoding.Unicode.GetString(_buffer, 0, (int)_l).TrimEnd(new char[] { '\0' });
                    if (_txt == icoName)
                    {
                        // The position is written over the start of the block, where the record
                        // was. This does no harm, because each pass rewrites the record before
                        // sending its message.
                        GetItemPosition(wnd, i, baseAddress);
                        // Reads 8 bytes, the size of Point, filling X and Y.
                        ReadProcessMemory(hProcess, baseAddress, Marshal.UnsafeAddrOfPinnedArrayElement(point, 0), Marshal.SizeOf(typeof(System.Drawing.Point)), ref _l);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                VirtualFreeEx(hProcess, baseAddress, 0, 0x8000);
                CloseHandle(hProcess);
            }
            return point[0];
        }

        public DesktopIcon()
        {
            // Every record the scans send carries this mask value.
            itemMask = 1;
        }
    }
}
