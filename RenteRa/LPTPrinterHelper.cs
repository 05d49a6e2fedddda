/*
 * Writes raw bytes straight to a parallel-port device by opening its name as a file, writing once
 * and closing the handle in each Print call. The device name comes from the Model setter, and Open
 * and Close do no work.
 */
using CommonHelper;
using System;
using System.Collections.Generic;
using System.Text;
namespace RenteRa
{
    /// <summary>
    /// LTP端口打印机
    /// </summary>
    public class LPTPrinterHelper :IPrinterHelper
    {
        private string _Printer = "";
        private object _Model;
        #region IPrinterHelper 成员
        /// <summary>
        /// 打印信息
        /// </summary>
        /// <param name="data">信息数据</param>
        /// <param name="_Encode">编码方式</param>
        /// <returns></returns>
        public bool Print(string data, Encoding _Encode)
        {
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
            var device = this._Printer;
            //Open the printer for printing
            var handle = LPTWinAPI.CreateFile(device, 0x40000000u, 0, IntPtr.Zero, 3u, 0, IntPtr.Zero);
            if (handle == -1)
            {
                return false;
            }
            uint bytesWritten = 0;
            LPTWinAPI.WriteFile(handle, data, data.Length, ref bytesWritten, IntPtr.Zero);
            //Close the handle
            LPTWinAPI.CloseHandle(handle);
            // Success is judged by the byte count alone. A partial write returns false, and empty
            // data returns true once the device opens.
            return data.Length == bytesWritten;
        }

        public List<string> GetPrinterList()
        {
            // A fixed list of three port names. Whether each port exists is not checked.
            return new List<string>() { "LPT1","LPT2", "LPT3" };
        }

        /// <summary>
        /// 打开
        /// </summary>
        /// <returns></returns>
        public bool Open()
        {
            return true;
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
                // Only a string device name is accepted, and anything else throws. Before any set,
                // Model returns null.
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
