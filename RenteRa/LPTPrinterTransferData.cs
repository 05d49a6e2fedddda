/*
 * Relays bytes arriving on a serial port to a printer helper. Start builds the printer helper and
 * opens the port from global settings, then runs th on a task. th polls about once a second: it
 * reopens the port if it is closed, drains the waiting bytes and offers them to ReceiveByteEvent
 * subscribers. Unless a subscriber sets the out flag to false, it then sends them to the printer
 * through WriteByte. Stop cancels the shared token, waits briefly for the task, then closes the
 * port and drops the printer helper, so WriteByte returns false once Stop has run.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using LogFileHelper;
using CommonHelper;
using GlobalParams;

namespace RenteRa
{
public partial class LPTPrinterTransferData : ITransDataPrinter      
    {
        /// <summary>
        /// Milliseconds, used both as the serial read timeout in Read and as the pause between
        /// polls in th.
        /// </summary>
        private int sleepTime = 1000;
        private LPTPrinterHelper _print;
        private SerialPort serialPort;
        private Task task;
        private CancellationTokenSource cts;
        /// <summary>
        /// Backing delegate for ReceiveByteEvent; th reads it once per batch, and the accessors
        /// replace it by compare-and-swap.
        /// </summary>
        private ReceiveByteHandle _event;
        public LPTPrinterTransferData()
            : base()
        {
            // A Stop before any Start has a source to cancel; each Start makes a new one.
            cts = new CancellationTokenSource();
        }
        /// <summary>
        /// 获取读取指定串口的字节
        /// </summary>
        /// <param name="serialPort">指定的串口</param>
        /// <returns></returns>
        private byte[] Read(SerialPort serialPort)
        {
            List<byte> totalBytes = new List<byte>();
            // A snapshot of the bytes waiting now; if it is zero the loop never runs and an empty
            // array is returned.
            int receiveCount = serialPort.BytesToRead;//先获得要读取的字节数
            serialPort.ReadTimeout = sleepTime;//设置读取时超时为1s
            // 当接收计数小于接收缓存数，则循环
            int totalLength = 0;
            int readCount;
            // Each pass asks for up to receiveCount bytes, so the total can pass the snapshot:
            // with 10 waiting, reads of 6 then 7 give 13 bytes. A timeout exception ends the loop,
            // and the bytes already gathered are still returned.
            while (totalLength < receiveCount)
            {
                try
                {
                    // 设置接收缓存数据
                    byte[] tempbuffer = new byte[receiveCount];
                    byte[] buffer = null; //用于接收缓存数据
                    // 读串口，当前从 <0> 位置开始，读 <iRecLen> 位
                    readCount = serialPort.Read(tempbuffer, 0, tempbuffer.Length);
                    totalLength += readCount;//总的长度加上
                    if (readCount > 0)
                    {
                        buffer = new byte[readCount];
                        // Only the filled prefix of tempbuffer is kept.
                        Array.Copy(tempbuffer, buffer, readCount);
                        totalBytes.AddRange(buffer);
                    }
                }
                catch //抛出异常
                {
                    break;
                }
            }
            return totalBytes.ToArray();
        }
        /// <summary>
        /// 打开端口
        /// </summary>
        /// <returns></returns>
        public bool Start()
        {
            try
            {
                _print = new LPTPrinterHelper();
                _print.Model = GlobalStatic.LPTNumber;
                var portName = GlobalStatic.TransPrinterIPOrCom;
                var baudRate = GlobalStatic.TransBaurateOrPort;
                // A blank port name fails before any port or task exists, though the printer
                // helper has already been replaced.
                if (string.IsNullOrWhiteSpace(portName))
                {
                    return false;
                }
                serialPort = new SerialPort();
                serialPort.BaudRate = baudRate;
                serialPort.PortName = portName;
                serialPort.Open();
                // A fresh source per Start, since one cancelled by an earlier Stop cannot be
                // reused.
                cts = new CancellationTokenSource();
                // The token is passed into th, which polls it to close the port and leave its
                // loop.
                task = new Task(() => { th(serialPort, cts.Token); }, cts.Token);
                task.Start();
                return true;
            }
            catch (Exception er)
            {
                LoggerManagerHelp.AddFatal("开启条码Server失败", er);
                return false;
            }
        }

        #region 内部方法
        /// <summary>
        /// 打开指定串口（若未打开）
        /// </summary>
        /// <param name="serialPort">串口实例</param>
        /// <returns>布尔值</returns>
        private bool Clear(SerialPort serialPort)
        {
            try
            {
                // Only a closed port is reopened; an open one is left as is. A failure to open is
                // logged and reported as false.
                if (!serialPort.IsOpen)
                {
                    serialPort.Open();
                    if (serialPort.IsOpen)
                    {
                        return true;
                    }
                    var portName = serialPort.PortName;
                    var baudRate = serialPort.BaudRate;
                    serialPort.Dispose();
                    serialPort = new SerialPort();
                    serialPort.PortName = portName;
                    serialPort.BaudRate = baudRate;
                    serialPort.Open();
                }
                return true;
            }
            catch (Exception er)
            {
                LoggerManagerHelp.AddFatal("初始化打印机清空串口错误", er);
                return false;
            }
        }
        private void th(SerialPort serialPort, CancellationToken cts)
        {
            while (true)
            {
                try
                {
                    if (cts.IsCancellationRequested)
                    {
                        // On cancellation the worker closes and disposes its port before exiting.
                        serialPort.Close();
                        serialPort.Dispose();
                        break;
                    }
                    Clear(serialPort);
                    byte[] buffer = Read(serialPort);
                    if (buffer.Length > 0)
                    {
                        // Defaults to forwarding, so with no subscribers the bytes always go to
                        // the printer; with several subscribers, the out value set by the last one
                        // invoked decides.
                        bool isClose = true;
                        if (this._event != null)
                        {
                            this._event(buffer, out isClose);
                        }
                        if (isClose)
                        {
                            WriteByte(buffer);
                        }
                    }
                }
                catch (Exception er)
                {
                    // Errors are logged and the loop carries on, so one bad batch does not end the
                    // worker.
                    LoggerManagerHelp.AddFatal("读取串口数据错误", er);
                }
                // Waits up to sleepTime but wakes as soon as the token is cancelled, so Stop is
                // noticed without a full second's delay.
                cts.WaitHandle.WaitOne(sleepTime);
            }
        }
        public event ReceiveByteHandle ReceiveByteEvent
        {
            add
            {
                var beginEvent = _event;
                ReceiveByteHandle compareEvent;
                // Lock-free add: retry until no other thread has replaced _event between the read
                // and the swap.
                do
                {
                    compareEvent = beginEvent;
                    var finalEvent = compareEvent + value;
                    beginEvent = Interlocked.CompareExchange(ref _event, finalEvent, compareEvent);
                }
                while (!ReferenceEquals(beginEvent, compareEvent));
            }
            remove
            {
                var beginEvent = _event;
                ReceiveByteHandle compareEvent;
                do
                {
                    compareEvent = beginEvent;
                    // Removing a delegate that is not subscribed leaves the chain unchanged;
                    // removing the last one gives null, which th treats as no subscribers.
                    var finalEvent = compareEvent - value;
                    beginEvent = Interlocked.CompareExchange(ref _event, finalEvent, compareEvent);
                }
                while (!ReferenceEquals(beginEvent, compareEvent));
            }
        }
        public bool WriteByte(byte[] bs, bool isCloseStream = true)
        {
            try
            {
                // Print's result is returned; if _print is null, as before Start or after Stop,
                // the thrown exception is logged and false is returned.
                return _print.Print(bs);
            }
            catch (Exception er)
            {
                LoggerManagerHelp.AddFatal("向打印机写数据错误", er);
                return false;
            }
        }
        public bool WriteByte(string content, Encoding _encode)
        {
            // PrinterContent.GetByte turns the content into bytes with the given encoding, and
            // they are sent through the byte overload.
            var bs = PrinterContent.GetByte(content, _encode);
            return WriteByte(bs);
        }

        /// <summary>
        /// 停止读取
        /// </summary>
        /// <returns></returns>
        public bool Stop()
        {
            bool result = false;
            try
            {
                if (cts != null)
                {
                    cts.Cancel();
                    // Polls the task at most six times with 10 ms pauses, about 60 ms in all; a
                    // cancelled, completed or faulted task counts as stopped, while one still
                    // running leaves result false.
                    int i = 0;
                    while (true)
                    {
                        if (i > 5)
                        {
                            break;
                        }
                        i++;
                        if (task == null)
                        {
                            result = true;
                            break;
                        }
                        if (task.Status == TaskStatus.Canceled || task.Status == TaskStatus.RanToCompletion)
                        {
                            result = true;
                            break;
                        }
                        if (task.Status == TaskStatus.Faulted)
                        {
                            result = true;
                            break;
                        }
                        Thread.Sleep(10);
                    }
                }
                // Clearing the task means a second Stop finds no task and returns true.
                task = null;
            }
            catch (Exception er)
            {
                LoggerManagerHelp.AddFatal("停止打印机服务错误", er);
            }
            try
            {
                // The port is closed here as well, whether or not the task finished within the
                // wait.
                if (serialPort != null)
                {
                    serialPort.Close();
                    serialPort.Dispose();
                }
                // Dropping the helper makes later WriteByte calls fail until the next Start.
                _print = null;
            }
            catch { }
            return result;
        }
        #endregion
    }
}
