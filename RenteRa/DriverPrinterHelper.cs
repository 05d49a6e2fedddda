/*
 * Sends raw byte jobs to a Windows printer queue chosen by name, and lists and checks queues
 * through WMI's Win32_Printer class. The Model setter must run first, since it stores the queue
 * name that Print and Open read. Each Print call checks the queue, opens the printer, a document
 * and a page, writes once and closes them all again, so no handle outlives a call and Close has
 * nothing to release.
 */
using CommonHelper;
using LogFileHelper;
using System;
using System.Collections.Generic;
using System.Management;
using System.Runtime.InteropServices;
using System.Text;                                                           
namespace RenteRa               
{
    public class DriverPrinterHelper :IPrinterHelper
    {
        /// <summary>
        /// Queue name read by Print and Open; it is set only through Model.
        /// </summary>
        private string _Printer = "";
        private object _Model = "";
        #region IPrinterHelper 成员
        /// <summary>
        /// 打印信息
        /// </summary>
        /// <param name="data">信息数据</param>
        /// <param name="_Encode">编码方式</param>
        /// <returns></returns>
        public bool Print(string data, Encoding _Encode)
        {
            // The string becomes bytes in the given encoding, and the byte overload does the rest.
            byte[] datas = (byte[])PrinterContent.GetByte(data, _Encode);
            return this.Print(datas);
        }
        /// <summary>
        /// 打印信息
        /// </summary>
        /// <param name="data">信息数据</param>
        /// <returns></returns>
        public bool Print(byte[] data)
        {
            IntPtr printerHandle = IntPtr.Zero;
            bool bStatus = false;
            //得到的打印机的名字  
            string printerName = this._Printer;
            if (string.IsNullOrWhiteSpace(printerName))
            {
                LoggerManagerHelp.AddFatal("未设置打印机名称！");
                return false;
            }
            // An offline queue is refused here, but a name that WMI does not list still passes,
            // because GetPrinterOnlineState reports such names as online.
            if (!this.GetPrinterOnlineState(printerName))
            {
                LoggerManagerHelp.AddFatal("查询打印机状态失败！");
                return false;
            }
            int val = 0;
            if (!PrinterHookWinAPI.OpenPrinter(printerName.Normalize(), out printerHandle, IntPtr.Zero))
            {
                int lastWin32Lrror = Marshal.GetLastWin32Error();
                return bStatus;
            }
            // The RAW data type makes the spooler pass the bytes to the printer unchanged, so
            // control codes in data reach the device as written.
            PrinterHookWinAPI.DOCINFOA pDocInfo = new PrinterHookWinAPI.DOCINFOA();
            pDocInfo.pDataType = "RAW";
            pDocInfo.pDocName = "RenteRa";
            // Each failure path releases what is already open, in reverse order: the handle after
            // StartDocPrinter fails, or the document and then the handle after StartPagePrinter
            // fails.
            if (!PrinterHookWinAPI.StartDocPrinter(printerHandle, 1, pDocInfo))
            {
                PrinterHookWinAPI.ClosePrinter(printerHandle);
                int lastWin32Lrror = Marshal.GetLastWin32Error();
                return bStatus;
            }
            if (!PrinterHookWinAPI.StartPagePrinter(printerHandle))
            {
                PrinterHookWinAPI.EndDocPrinter(printerHandle);
                PrinterHookWinAPI.ClosePrinter(printerHandle);
                int lastWin32Lrror = Marshal.GetLastWin32Error();
                return bStatus;
            }
            // The page, document and handle are ended whether or not the write succeeded. The
            // result is WritePrinter's success flag, and the count in val is not compared with
            // data.Length.
            bStatus = PrinterHookWinAPI.WritePrinter(printerHandle, data, data.Length, out val);
            PrinterHookWinAPI.EndPagePrinter(printerHandle);
            PrinterHookWinAPI.EndDocPrinter(printerHandle);
            PrinterHookWinAPI.ClosePrinter(printerHandle);
            if (!bStatus)
            {
                int lastWin32Lrror = Marshal.GetLastWin32Error();
            }
            return bStatus;
        }
        /// <summary>
        /// 判断打印机是否在线
        /// </summary>
        /// <param name="printerName">打印机名称</param>
        /// <returns></returns>
        public bool GetPrinterOnlineState(string printerName)
        {
            // Starts as online, so the result stays true when no queue matches the name.
            var isOnline = true;
            try
            {
                var status = string.Empty;
                var scope = new ManagementScope($@"\\localhost");
                scope.Connect();
                using (ManagementObjectSearcher mos = new ManagementObjectSearcher($"SELECT * FROM Win32_Printer"))
                {
                    foreach (ManagementObject mo in mos.Get())
                    {
                        // Names match ignoring case and surrounding spaces, so " hp 1 " matches
                        // "HP 1". The first match ends the loop.
                        if (printerName.ToUpper().Trim() != mo["Name"].ToStringNew().ToUpper().Trim()) continue;
                        status = mo["WorkOffline"].ToString().ToLower();
                        break;
                    }
                }
                if (!string.IsNullOrWhiteSpace(status))
                {
                    // WorkOffline is read as text, so "True", lowered to "true", means offline,
                    // and any other value means online.
                    isOnline = !status.Equals("true");
                }
            }
            catch (Exception ex)
            {
                LoggerManagerHelp.AddInfo("查询打印机状态失败！", ex);
                isOnline = false;
            }
            return isOnline;
        }
        /// <summary>
        /// 所有本地打印机队列
        /// </summary>
        /// <returns></returns>
        public List<string> GetPrinterList()
        {
            List<string> printList = new List<string>();
            using (ManagementObjectSearcher mos = new ManagementObjectSearcher("SELECT * FROM Win32_Printer"))
            {
                foreach (ManagementObject mo in mos.Get())
                {
                    // Entries without a Name are skipped, so the list holds only named queues, in
                    // WMI's order.
                    if (null != mo && null != mo["Name"]) 
                    {
                        printList.Add((string)mo["Name"].ToString());
                    }
                }
            }
            return printList;
        }
        /// <summary>
        /// 打开
        /// </summary>
        /// <returns></returns>
        public bool Open()
        {
            if (string.IsNullOrWhiteSpace(this._Printer))
                return false;
            // Opening holds no handle. It only reports whether a name is set and the queue is
            // online.
            return GetPrinterOnlineState(this._Printer);
        }
        /// <summary>
        /// 关闭
        /// </summary>
        /// <returns></returns>
        public bool Close()
        {
            return true;
        }
        /// <summary>
        /// 打印机类
        /// </summary>
        public object Model
        {
            get
            {
                return this._Model;
            }
            set
            {
                // Only a string is accepted, and it becomes the queue name. Any other value throws
                // and leaves the earlier name in place.
                if (value is string)
                {
                    this._Printer = (string)value;
                    this._Model = value;
                    return;
                }
                throw new Exception("应该类型为DriverInfo");
            }
        }
        #endregion
    }
}
