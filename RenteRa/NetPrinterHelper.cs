using LogFileHelper;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace RenteRa
{
    /// <summary>
    /// 网口打印机
    /// </summary>
    public class NetPrinterHelper : IPrinterHelper
    {
        public NetPrinterHelper()
        {
        }

        /// <summary>
        /// Created on first use by GetSocket and kept open across prints. Close and the retry in
        /// Print release it and set it to null.
        /// </summary>
        private Socket printer;
        M_NetPrinter model;
        /// <summary>
        /// 打开端口
        /// </summary>
        /// <returns></returns>
        public bool Open()
        {
            // Without a model GetSocket would return null, so this returns false here instead of
            // throwing on Connected.
            if (model == null)
            {
                return false;
            }
            return GetSocket().Connected;
        }

        /// <summary>
        /// 获取端口
        /// </summary>
        /// <returns></returns>
        private Socket GetSocket()
        {
            // Returns null while no model is set. Connect throws if the IP cannot be parsed or the
            // printer does not answer; the unconnected socket is not kept, so the next call connects
            // again.
            if (printer == null)
            {
                if (model != null)
                {
                    printer = new System.Net.Sockets.Socket(AddressFamily.InterNetwork,
                                                                SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp);
                    try
                    {
                        printer.Connect(IPAddress.Parse(model.IP), model.RemotePort);
                    }
                    catch
                    {
                        printer.Dispose();
                        printer = null;
                        throw;
                    }
                }
            }
            return printer;
        }

        /// <summary>
        /// 获取打印机列表-网口不支持返回空list
        /// </summary>
        /// <returns></returns>
        public List<string> GetPrinterList()
        {
            // Network printers are addressed by IP, so there is nothing to list and the list is
            // always empty.
            return new List<string>();
        }
        /// <summary>
        /// 打印字符串方式
        /// </summary>
        /// <param name="data"></param>
        /// <param name="_Encode"></param>
        /// <returns></returns>
        public bool Print(string data, Encoding _Encode)
        {
            var temp = PrinterContent.GetByte(data, _Encode);
            return this.Print(temp);
        }

        /// <summary>
        /// 打印二进制数据
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool Print(byte[] data)
        {
            try
            {
                //重新连接一次原来的；连接有可能失效。
                if (PrintNew(data))
                {
                    return true;
                }
                // Closes the old socket so the reconnect does not leave it open.
                if (printer != null)
                {
                    printer.Close();
                    printer.Dispose();
                }
                printer = null;
                printer = GetSocket();//此方法返回的printer可能为null；
                // The send is tried once more on the new connection, and that result is returned.
                return PrintNew(data);//应对打印机重新连接
            }
            catch (Exception ex)
            {
                LoggerManagerHelp.AddFatal("打印失败:", ex);
                return false;
            }
        }

        /// <summary>
        /// 兼容老版本
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool PrintNew(byte[] data)
        {
            try
            {
                // Opens the connection on first use. Send exceptions are logged and reported as
                // false, which lets Print retry.
                if (printer == null)
                {
                    printer = GetSocket();
                }
                if (printer != null)
                {
                    printer.Send(data);
                }
                else
                {
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                LoggerManagerHelp.AddFatal("打印失败:", ex);
                return false;
            }
        }
        /// <summary>
        /// 关闭端口
        /// </summary>
        /// <returns></returns>
        public bool Close()
        {
            try
            {
                if (printer != null)
                {
                    // Disconnect(true) marks the socket as reusable, but it is disposed and
                    // cleared right after. Any exception makes this return false.
                    printer.Disconnect(true);
                    printer.Close();
                    printer.Dispose();
                    printer = null;
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// M_NetPrinter
        /// </summary>
        public object Model
        {
            get
            {
                return this.model;
            }
            set
            {
                // Only M_NetPrinter is accepted, and null also throws. This keeps model either
                // null or a network printer model.
                if (value is M_NetPrinter)
                {
                    this.model = value as M_NetPrinter;
                }
                else
                {
                    throw new Exception("打印机模型错误");
                }
            }
        }
    }
}
