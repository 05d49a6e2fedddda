using System.Collections.Generic;

namespace M_Model
{
    /// <summary>The layout of a receipt header: shop name, closing text and which pay ways print.</summary>
    public class M_TicketSet
    {
        public string OverContent { get; set; }
        public string PrinterShopName { get; set; }
        /// <summary>
        /// Initialized, so a new instance never starts with a null list.
        /// </summary>
        public List<M_PayTicketSetItem> PayTicketSetArray { get; set; } = new List<M_PayTicketSetItem>();
    }

    public class M_PayTicketSetItem
    {
        public string Name { get; set; }
        public bool Checked { get; set; }
    }

    public class M_People
    {
        public string LoginName { get; set; }
        public string LoginPwd { get; set; }
        public string UserName { get; set; }
        public string Pwd { get; set; }
    }

    public class M_ClearTable
    {
    }

    public class M_GoodManage
    {
    }

    public class M_Goods
    {
    }

    public enum M_PrinterType
    {
        Lan,
        NetPrinter,
    }

    public enum M_RecoginzeMoneyType
    {
        OCR,
        newFixBug,
    }

    public enum M_KeyBoardType
    {
        QwertKeyBoard,
        Alt,
    }

    public enum DisturbImage
    {
        Gary,
    }

    /// <summary>
    /// The values are powers of two so they combine bitwise: Alt|Ctrl is 3 and Ctrl|Shift is 6.
    /// Because there is no [Flags] attribute, ToString of a combination prints the number.
    /// </summary>
    public enum KeyModifiers
    {
        Null = 0,
        Alt = 1,
        Ctrl = 2,
        Shift = 4,
    }

    public enum EnumCommand
    {
        HideSumPage,
        ViewOrderPage,
        LockPort,
        OpenTool,
        RefundPage,
        SumPage,
        CloseForm,
        OpenSetPage,
        DetailPort,
    }

    /// <summary>
    /// Members take implicit values from 0, so inserting or reordering one renumbers every member
    /// after it.
    /// </summary>
    public enum EnumSystemParamCode
    {
        EnableInspireScanCode,
        EnabelSerialPortScanCode,
        ScanCodePortName,
        ScanCodeAutoPay,
        KeysReceiveMoeny,
        KeysOrderDetails,
        KeyPrintJIaoBanPage,
        KeyHideShowKeyBoard,
        KeyLockPortPage,
        KeyOpenToolPage,
        KeyNumberOnePage,
        KeyNumberTwoPage,
        KeyRefundPage,
        KeySumPage,
        KeyCloseFormPage,
        KeyReceiveMoeny,
        KeyOpenSetPage,
        KeyDetailPort,
        IsAutoRun,
        IsProtectProcess,
        IsXuanfuSizeType,
    }
}
