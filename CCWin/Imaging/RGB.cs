namespace CCWin.Imaging
{
    /// <summary>A colour as red, green and blue bytes.</summary>
    public class RGB
    {
        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }
    }

    /// <summary>The luma weights used for grayscale.</summary>
    public enum GrayscaleStyle
    {
        BT907,
        RMY,
        Y,
    }
}
