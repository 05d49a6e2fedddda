/*
 * Holds program-wide settings for barcode scanning, hot keys, auto start, process protection and
 * floating window size as static properties of the shared GlobalStatic class, each backed by a
 * private static field. Every setter except M_HotKey_Maps compares the new value with the current
 * one. Only when the two differ does it update the field and pass the value to
 * ConfigInfo.SetSystemParam under a matching EnumSystemParamCode. Booleans go out as "启用" for true
 * and "停用" for false, hot keys as their ToString text, and the size type as decimal text. Several
 * hot key getters write a fixed EnumCommand onto the stored object before returning it.
 */
using System;
using System.Collections.Generic;
using M_Model;

using System.Windows.Forms;
using LogFileHelper;
using System.Runtime.CompilerServices;
namespace GlobalParams
{
     public partial class GlobalStatic
    {
        #region 属性
        /// <summary>
        /// 默认使用串口当做扫描枪
        /// </summary>
        public static bool EnableInspireScanCode
        {
            // Every accessor in this file carries NoInlining, so the JIT keeps each get and set as
            // its own call rather than folding it into the caller.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _EnableInspireScanCode; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // The equality check means assigning the current value again makes no ConfigInfo
                // call, so repeated writes of the same flag cost nothing.
                if (_EnableInspireScanCode != value)
                {
                    _EnableInspireScanCode = value;
                    // The field is assigned before the call. If SetSystemParam throws, the
                    // in-memory flag already holds the new value. For example, going from false to
                    // true passes "启用".
                    ConfigInfo.SetSystemParam(EnumSystemParamCode.EnableInspireScanCode, value == true ? "启用" : "停用");
                }
            }
        }

        /// <summary>
        /// 使用串口做为扫描枪
        /// </summary>
        public static bool EnabelSerialPortScanCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _EnabelSerialPortScanCode; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Same pattern as the flag above: the write happens only on a real change, and the
                // field is updated first.
                if (_EnabelSerialPortScanCode != value)
                {
                    _EnabelSerialPortScanCode = value;
                    ConfigInfo.SetSystemParam(EnumSystemParamCode.EnabelSerialPortScanCode, value == true ? "启用" : "停用");
                }
            }
        }

        /// <summary>
        /// 串口作为扫描枪名称
        /// </summary>
        public static string SerialPortScanCodeName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _SerialPortScanCodeName; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // String != compares contents, so an equal name built elsewhere makes no call. A
                // change from a name to null counts as a change, and the null is passed on
                // unchanged.
                if (_SerialPortScanCodeName != value)
                {
                    _SerialPortScanCodeName = value;
                    // The port name goes to ConfigInfo as the raw string, with no 启用/停用 mapping.
                    ConfigInfo.SetSystemParam(EnumSystemParamCode.ScanCodePortName, value);
                }
            }
        }

        /// <summary>
        /// 扫描条码后是否自动支付
        /// </summary>
        public static bool ScanCodeAutoPay
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _ScanCodeAutoPay; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (_ScanCodeAutoPay != value)
                {
                    _ScanCodeAutoPay = value;
                    // The field is assigned before the call here as well. A flip from true to
                    // false sends "停用".
                    ConfigInfo.SetSystemParam(EnumSystemParamCode.ScanCodeAutoPay, value == true ? "启用" : "停用");
                }
            }
        }

        /// <summary>
        /// 快捷键编码字符串
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetHotKeyCode(M_HotKey _hotKey)
        {
            // Both key values are cast to int and joined with "&". For example, a KeyCode that
            // casts to 2 and a VKeyCode that casts to 65 give "2&65". A null _hotKey raises
            // NullReferenceException when its members are read.
            return ((int)_hotKey.KeyCode).ToString() + "&" + ((int)_hotKey.VKeyCode).ToString();
        }
        /// <summary>
        /// 求和隐藏快捷键
        /// </summary>
        public static M_HotKey KeysReceiveMoeny
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // A null field raises a plain Exception that names the field instead of returning
                // null, so callers of this getter never receive null.
                if (_KeysReceiveMoeny == null) throw new Exception("_KeysReceiveMoeny is null");
                // The returned reference is the stored object itself. Each read therefore resets
                // its Command to HideSumPage, replacing whatever a caller or the setter's value
                // carried.
                _KeysReceiveMoeny.Command = EnumCommand.HideSumPage;
                return _KeysReceiveMoeny;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Hot keys count as equal when their ToString text matches, even if other members
                // differ. The incoming value must not be null, because its ToString is called
                // first.
                if (value.ToString() != _KeysReceiveMoeny.ToString())
                {
                    _KeysReceiveMoeny = value;
                    // The same ToString text used for the change test is what goes to ConfigInfo,
                    // so the stored text and the comparison agree.
                    ConfigInfo.SetSystemParam(EnumSystemParamCode.KeysReceiveMoeny, value.ToString());
                }
            }
        }

        /// <summary>
        /// 订单明细快捷键
        /// </summary>
        public static M_HotKey KeysOrderDetail
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (_KeysOrderDetail == null) throw new Exception("_KeysOrderDetail is null");
                // Each read stamps ViewOrderPage onto the shared object before returning it.
                _KeysOrderDetail.Command = EnumCommand.ViewOrderPage;
                return _KeysOrderDetail;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value.ToString() != _KeysOrderDetail.ToString())
                {
                    _KeysOrderDetail = value;
                    ConfigInfo.SetSystemParam(EnumSystemParamCode.KeysOrderDetails, value.ToString());

                }
            }
        }

        /// <summary>
        /// 交接班打印快捷键
        /// </summary>
        public static M_HotKey KeyJiaojieban
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Unlike the getters that stamp a command, this one returns the object with
                // whatever Command it already holds.
                if (_KeyJiaojieban == null) throw new Exception("_KeyJiaojieban is null");
                return _KeyJiaojieban;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value.ToString() != _KeyJiaojieban.ToString())
                {
                    _KeyJiaojieban = value;
                    // The text is stored under the KeyPrintJIaoBanPage code.
                    ConfigInfo.SetSystemParam(EnumSystemParamCode.KeyPrintJIaoBanPage, value.ToString());
                }
            }
        }

        /// <summary>
        /// 键盘隐藏快捷键
        /// </summary>
        public static M_HotKey KeyHideShowKeyBoard
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // This getter sets no command either. The Command on the stored object is left as
                // the setter's value supplied it.
                if (_KeyHideShowKeyBoard == null) throw new Exception("_KeyHideShowKeyBoard is null");
                return _KeyHideShowKeyBoard;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value.ToString() != _KeyHideShowKeyBoard.ToString())
                {
                    _KeyHideShowKeyBoard = value;
                    ConfigInfo.SetSystemParam(EnumSystemParamCode.KeyHideShowKeyBoard, value.ToString());
                }
            }
        }


        /// <summary>
        /// 支付锁端口快捷键
        /// </summary>
        public static M_HotKey KeyLockPort
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (_KeyLockPort == null) throw new Exception("_KeyLockPort is null");
                // Each read stamps LockPort onto the stored object.
                _KeyLockPort.Command = EnumCommand.LockPort;
                return _KeyLockPort;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value.ToString() != _KeyLockPort.ToString())
                {
                    _KeyLockPort = value;
                    ConfigInfo.SetSystemParam(EnumSystemParamCode.KeyLockPortPage, value.ToString());
                }
            }
        }


        /// <summary>
        /// 打开工具快捷键
        /// </summary>
        public static M_HotKey KeyOpenTool
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (_KeyOpenTool == null) throw new Exception("_KeyOpenTool is null");
                // Each read stamps OpenTool onto the stored object.
                _KeyOpenTool.Command = EnumCommand.OpenTool;
                return _KeyOpenTool;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value.ToString() != _KeyOpenTool.ToString())
                {
                    _KeyOpenTool = value;
                    ConfigInfo.SetSystemParam(EnumSystemParamCode.KeyOpenToolPage, value.ToString());
                }
            }
        }

        /// <summary>
        /// 托盘快捷菜单：功能一
        /// </summary>
        public static M_HotKey KeyNumberOne
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // This getter sets no command. KeyNumberOne and KeyNumberTwo keep separate fields
                // and codes, so changing one leaves the other untouched.
                if (_KeyNumberOne == null) throw new Exception("_KeyNumberOne is null");
                return _KeyNumberOne;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value.ToString() != _KeyNumberOne.ToString())
                {
                    _KeyNumberOne = value;
                    ConfigInfo.SetSystemParam(EnumSystemParamCode.KeyNumberOnePage, value.ToString());
                }
            }
        }


        /// <summary>
        /// 托盘快捷菜单：功能二
        /// </summary>
        public static M_HotKey KeyNumberTwo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // This getter sets no command, the same as KeyNumberOne.
                if (_KeyNumberTwo == null) throw new Exception("_KeyNumberTwo is null");
                return _KeyNumberTwo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value.ToString() != _KeyNumberTwo.ToString())
                {
                    _KeyNumberTwo = value;
                    ConfigInfo.SetSystemParam(EnumSystemParamCode.KeyNumberTwoPage, value.ToString());
                }
            }
        }


        /// <summary>
        /// 退款快捷键
        /// </summary>
        public static M_HotKey KeyReFundPage
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (_KeyReFundPage == null) throw new Exception("_KeyReFundPage is null");
                // Each read stamps RefundPage onto the stored object.
                _KeyReFundPage.Command = EnumCommand.RefundPage;
                return _KeyReFundPage;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value.ToString() != _KeyReFundPage.ToString())
                {
                    _KeyReFundPage = value;
                    ConfigInfo.SetSystemParam(EnumSystemParamCode.KeyRefundPage, value.ToString());
                }
            }
        }

        /// <summary>
        /// 求和快捷键
        /// </summary>
        public static M_HotKey KeySumPage
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (_KeySumPage == null) throw new Exception("_KeySumPage is null");
                // Each read stamps SumPage onto the stored object. KeysReceiveMoeny stamps
                // HideSumPage, so these two properties carry different commands.
                _KeySumPage.Command = EnumCommand.SumPage;
                return _KeySumPage;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value.ToString() != _KeySumPage.ToString())
                {
                    _KeySumPage = value;
                    ConfigInfo.SetSystemParam(EnumSystemParamCode.KeySumPage, value.ToString());
                }
            }
        }

        /// <summary>
        /// 退出程序快捷键
        /// </summary>
        public static M_HotKey KeyCloseForm
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (_KeyCloseForm == null) throw new Exception("_KeyCloseForm is null");
                // Each read stamps CloseForm onto the stored object.
                _KeyCloseForm.Command = EnumCommand.CloseForm;
                return _KeyCloseForm;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value.ToString() != _KeyCloseForm.ToString())
                {
                    _KeyCloseForm = value;
                    ConfigInfo.SetSystemParam(EnumSystemParamCode.KeyCloseFormPage, value.ToString());
                }
            }
        }

        /// <summary>
        /// 收银快捷菜单：红色按钮
        /// </summary>
        public static M_HotKey KeyReceiveMoeny
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // This uses _KeyReceiveMoeny and the KeyReceiveMoeny code, which are separate from
                // _KeysReceiveMoeny. This getter sets no command, while the other one stamps
                // HideSumPage.
                if (_KeyReceiveMoeny == null) throw new Exception("_KeyReceiveMoeny is null");
                return _KeyReceiveMoeny;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value.ToString() != _KeyReceiveMoeny.ToString())
                {
                    _KeyReceiveMoeny = value;
                    ConfigInfo.SetSystemParam(EnumSystemParamCode.KeyReceiveMoeny, value.ToString());
                }
            }
        }


        /// <summary>
        /// 前台设置快捷键
        /// </summary>
        public static M_HotKey KeyOpenSet
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (_KeyOpenSet == null) throw new Exception("_KeyOpenSet is null");
                // Each read stamps OpenSetPage onto the stored object.
                _KeyOpenSet.Command = EnumCommand.OpenSetPage;
                return _KeyOpenSet;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value.ToString() != _KeyOpenSet.ToString())
                {
                    _KeyOpenSet = value;
                    ConfigInfo.SetSystemParam(EnumSystemParamCode.KeyOpenSetPage, value.ToString());
                }
            }
        }


        /// <summary>
        /// 订单明细端口锁
        /// </summary>
        public static M_HotKey KeyDetailPort
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (_KeyDetailPort == null) throw new Exception("_KeyDetailPort is null");
                // Each read stamps DetailPort onto the stored object.
                _KeyDetailPort.Command = EnumCommand.DetailPort;
                return _KeyDetailPort;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value.ToString() != _KeyDetailPort.ToString())
                {
                    _KeyDetailPort = value;
                    ConfigInfo.SetSystemParam(EnumSystemParamCode.KeyDetailPort, value.ToString());
                }
            }
        }

        /// <summary>
        /// 全部HotKey配置信息
        /// </summary>
        public static List<M_HotKey_Map> M_HotKey_Maps
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _M_HotKey_Maps; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // There is no equality check, so every assignment calls SetM_HotKey_Maps, even
                // with the same list. ConfigInfo is called before the field is set, so if it
                // throws, the old list stays in place.
                ConfigInfo.SetM_HotKey_Maps(value);
                _M_HotKey_Maps = value;
            }
        }


        /// <summary>
        /// 开机自动启动
        /// </summary>
        public static bool IsAutoRun
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _IsAutoRun; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != _IsAutoRun)
                {
                    // Here ConfigInfo is called before the field changes, unlike the scanner flags
                    // above. If SetSystemParam throws, _IsAutoRun keeps its old value.
                    ConfigInfo.SetSystemParam(EnumSystemParamCode.IsAutoRun, value == true ? "启用" : "停用");
                    _IsAutoRun = value;
                }
            }
        }


        /// <summary>
        /// 保护进程
        /// </summary>
        public static bool IsProtectProcess
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _IsProtectProcess; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (_IsProtectProcess != value)
                {
                    // ConfigInfo is called first, as with IsAutoRun, so a failed write leaves the
                    // field unchanged.
                    ConfigInfo.SetSystemParam(EnumSystemParamCode.IsProtectProcess, value == true ? "启用" : "停用");
                    _IsProtectProcess = value;
                }
            }
        }



        /// <summary>
        /// 浮动窗口Size类型
        /// </summary>
        public static int IsXuanfuSizeType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _IsXuanfuSizeType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (_IsXuanfuSizeType != value)
                {
                    // The size type is written as decimal text. For example, setting 2 from any
                    // other value sends "2", and only then is the field updated.
                    ConfigInfo.SetSystemParam(EnumSystemParamCode.IsXuanfuSizeType, ((int)value).ToString());
                    _IsXuanfuSizeType = value;
                }
            }
        }

        #endregion
    }


}
