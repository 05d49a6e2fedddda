namespace CCWin.Win32.Const
{
    /// <summary>BLENDFUNCTION.BlendOp values.</summary>
    public static class BLENDOP
    {
        public const byte AC_SRC_OVER = 0x00;
    }

    /// <summary>BLENDFUNCTION.AlphaFormat values.</summary>
    public static class AlphaFormat
    {
        public const byte AC_SRC_ALPHA = 0x01;
    }
}
