using Microsoft.Win32.SafeHandles;
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace USBPrint
{
    /// <summary>
    /// From SetupAPI (WinDDK)
    /// </summary>
    public struct SP_DEVINFO_DATA
    {
        /// <summary>
        /// Предоставленное значение как пустое
        /// </summary>
        public static readonly SP_DEVINFO_DATA Empty;
        /// <summary>
        /// Размер структуры
        /// </summary>
        public UInt32 cbSize;
        /// <summary>
        /// GUID класса устройства
        /// </summary>
        public Guid ClassGuid;
        /// <summary>
        /// Внутренний дескриптор устройства
        /// </summary>
        public UInt32 DevInst;
        /// <summary>
        /// Зарезервировано
        /// </summary>
        public IntPtr Reserved;

        private SP_DEVINFO_DATA(int size)
        {
            // cbSize must equal the unmanaged size of the whole struct, which differs between
            // 32-bit and 64-bit processes because Reserved is pointer-sized.
            cbSize = (UInt32)size;
            DevInst = 0;
            Reserved = IntPtr.Zero;
            ClassGuid = Guid.Empty;
        }
        /// <summary>
        /// Empty is built once here so its cbSize already holds the marshalled size of the struct;
        /// SetupAPI calls expect cbSize set before the struct is passed in, so copies of Empty can
        /// be handed over as they are.
        /// </summary>
        static SP_DEVINFO_DATA()
        {
            Empty = new SP_DEVINFO_DATA(Marshal.SizeOf(typeof(SP_DEVINFO_DATA)));
        }
    }

    /// <summary>
    /// Owns one raw device handle and the FileStream wrapped around it; Open, Write and Close must
    /// run in that order, and Dispose releases the handle when the object is dropped.
    /// </summary>
    public class USBDevice : IDisposable
    {
        #region Private fields
        // Invalid WinAPI handle value.
        protected static IntPtr InvalidHandleValue = new IntPtr(-1);

        /// <summary>
        /// Физический файл ассоциированный с подключенным USB принтером
        /// </summary>
        private FileStream fWriter;
        /// <summary>
        /// Zero means no handle is held; Dispose only calls CloseHandle when this is nonzero, and
        /// OpenDevice resets it to zero after a failed open.
        /// </summary>
        private IntPtr hDevice = default(IntPtr);
        private string vendorID;
        private string productID;
        private string service;
        private string description;
        private string devicePath;
        private DeviceStatus status;
        #endregion Private Fields

        #region Public Fields
        /// <summary>
        /// Виндорайт устройства
        /// </summary>
        public string VendorID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.vendorID;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.vendorID = value;
            }
        }
        /// <summary>
        /// Проудукт ИД устройства
        /// </summary>
        public string ProductID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.productID;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.productID = value;
            }
        }
        /// <summary>
        /// Сервис
        /// </summary>
        public string Service
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.service;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.service = value;
            }
        }
        /// <summary>
        /// Полное описание USB устройства
        /// </summary>
        public string Description
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.description;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.description = value;
            }
        }
        /// <summary>
        /// Логический путь к устройству
        /// </summary>
        public string DevicePath
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.devicePath;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.devicePath = value;
            }
        }
        /// <summary>
        /// Статус устройства
        /// </summary>
        public DeviceStatus Status
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.status;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.status = value;
            }
        }
        #endregion Public Fields

        #region Methods
        /// <summary>
        /// Метод БАГО-тестирования класса
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return string.Format(@"{0},{1},{2},{3},{4},{5}", this.VendorID, this.ProductID, this.Service,
                this.Description, this.DevicePath, this.Status);
        }
        /// <summary>
        /// Filter the device on BUSY
        /// </summary>
        /// <param name="devicePath">the path that device must have</param>
        /// <returns>If true device available for work with.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool GetPathToDevice(string devicePath)
        {
            // Opens the path with the same exclusive, no-sharing access as OpenDevice, so success
            // means no other process holds the device; the handle is kept in hDevice and is not
            // wrapped in a stream.
            bool result = false;
            try
            {
                // Open the physical file (usb device for example)
                this.hDevice = NativeFileApi.NativeMethods.CreateFile(devicePath,
                    NativeFileAccess.FILE_APPEND_DATA |
                    NativeFileAccess.FILE_READ_DATA |
                    NativeFileAccess.FILE_WRITE_DATA |
                    NativeFileAccess.FILE_READ_EA |
                    NativeFileAccess.FILE_WRITE_EA |
                    NativeFileAccess.FILE_READ_ATTRIBUTES |
                    NativeFileAccess.FILE_WRITE_ATTRIBUTES |
                    NativeFileAccess.READ_CONTROL |
                    NativeFileAccess.SYNCHRONIZE,
                    NativeFileShare.NONE,
                    IntPtr.Zero,
                    NativeFileMode.OPEN_EXISTING,
                    NativeFileFlag.FILE_FLAG_OVERLAPPED,
                    IntPtr.Zero);
                // If we get the handle
                result = hDevice != InvalidHandleValue;
            }
            catch (Exception exception)
            {
                // Rethrowing the caught variable resets the exception's stack trace to this
                // method.
                throw exception;
            }
            return result;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OpenDevice(string devicePath)
        {
            try
            {
                // Open the physical file (usb device for example)
                this.hDevice = NativeFileApi.NativeMethods.CreateFile(devicePath,
                    NativeFileAccess.FILE_APPEND_DATA |
                    NativeFileAccess.FILE_READ_DATA |
                    NativeFileAccess.FILE_WRITE_DATA |
                    NativeFileAccess.FILE_READ_EA |
                    NativeFileAccess.FILE_WRITE_EA |
                    NativeFileAccess.FILE_READ_ATTRIBUTES |
                    NativeFileAccess.FILE_WRITE_ATTRIBUTES |
                    NativeFileAccess.READ_CONTROL |
                    NativeFileAccess.SYNCHRONIZE,
                    NativeFileShare.NONE,
                    IntPtr.Zero,
                    NativeFileMode.OPEN_EXISTING,
                    NativeFileFlag.FILE_FLAG_OVERLAPPED,
                    IntPtr.Zero);

                // CreateFile reports failure with the value -1, not zero, so the check is against
                // InvalidHandleValue.
                if (hDevice != InvalidHandleValue)
                {
                    // Wrap the device handle in a stream with a 1KB buffer.
                    this.fWriter = new FileStream(new SafeFileHandle(this.hDevice, true), FileAccess.ReadWrite, 1024, true);
                }
                else
                {
                    // Drop the invalid handle.
                    hDevice = IntPtr.Zero;

                    // This is an ApplicationException, not an IOException, so Open does not
                    // translate it and it reaches the caller as is.
                    throw new ApplicationException("sorry but internal logic error");
                }

                // Change the status.
                this.Status = DeviceStatus.Open;
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        /// <summary>
        /// Запись массива в устройство
        /// </summary>
        /// <param name="toPrintContent"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Write(byte[] toPrintContent)
        {
            // IO Result
            bool result = false;

            try
            {
                // Writing is refused unless Open has succeeded; on a closed device this throws
                // rather than returning false.
                if (this.Status == DeviceStatus.Open)
                {
                    if (hDevice != InvalidHandleValue)
                    {
                        // If we get the handle
                        // Write to the usb device.
                        this.fWriter.Write(toPrintContent, 0, toPrintContent.Length);
                    }
                }
                else
                {
                    throw new IOException("Something unexpexted");
                }
            }
            catch (IOException ioe)
            {
                throw ioe;
            }

            // The result is never set to true, so callers cannot use it to detect success;
            // failures arrive as exceptions.
            return result;
        }

        /// <summary>
        /// Подключение USB устройства
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Open()
        {
            try
            {
                // Open the device
                this.OpenDevice(this.DevicePath);
            }
            catch (IOException)
            {
                // Only IOException is converted; other exceptions from OpenDevice, such as the
                // invalid-handle ApplicationException, pass through unchanged.
                throw new ApplicationException("Неизвестная ошибка. Обратитесь к разработчикам системы.");
            }
        }

        /// <summary>
        /// Корректное закрытие USB устройства
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Close()
        {
            try
            {
                // Skipping the close when already closed makes repeated Close calls harmless.
                if (this.Status != DeviceStatus.Close)
                {
                    // Close the opened stream
                    if (this.fWriter != null)
                    {
                        this.fWriter.Close();
                        // Clearing the fields stops Dispose from closing the same stream, and the
                        // handle the stream owned, a second time.
                        this.fWriter = null;
                        this.hDevice = IntPtr.Zero;
                    }
                }
            }
            catch (IOException)
            {
                throw new ApplicationException("Неизвестная ошибка. Обратитесь к разработчикам системы.");
            }
            finally
            {
                // Set in finally so the object counts as closed even when closing the stream
                // throws.
                this.Status = DeviceStatus.Close;
            }
        }

        /// <summary>
        /// Потокобезопасное Win32 освобождение ресурсов
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            // Dispose of the resources (needed for win32 handle) and SupressFinalize()
            this.Dispose(true);
            // The class has no finalizer shown, so this call has no finalizer to suppress here.
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Логика корректного освобождения ресурсов
        /// </summary>
        /// <param name="isDisposing"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Dispose(bool isDisposing)
        {
            // Managed objects such as the FileStream are touched only when called from Dispose(),
            // not during finalization.
            if (isDisposing)
            {
                if (this.fWriter != null)
                {
                    this.fWriter.Close();
                    this.fWriter = null;
                    this.hDevice = IntPtr.Zero;
                }
            }
            // A handle that a stream owned was closed with it; only one never wrapped is closed here.
            if (this.hDevice != IntPtr.Zero)
            {
                // Release the Win32 unmanaged objects as LPVOID aka IntPtr or HANDLE
                NativeFileApi.NativeMethods.CloseHandle(this.hDevice);
            }
            this.Status = DeviceStatus.Close;
        }
        #endregion Methods
    }
}
