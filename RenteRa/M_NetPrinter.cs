namespace RenteRa
{
    /// <summary>
    /// 网口打印机(可选的)
    /// </summary>
    public class M_NetPrinter
    {
        /// <summary>
        /// Starts with an empty IP, which IPAddress.Parse rejects, so Open fails until a real
        /// address is set.
        /// </summary>
        public M_NetPrinter()
        {
            IP = "";
            RemotePort = 9000;
        }
        /// <summary>
        /// 网口打印机IP地址
        /// </summary>
        public string IP { get; set; }
        /// <summary>
        /// 网口打印机端口
        /// </summary>
        public int RemotePort { get; set; }
            
    }
}
