namespace CCWin.SkinControl
{
    /// <summary>How a control is drawn: not at all, from images, or by drawing.</summary>
    public enum DrawStyle
    {
        None = 0,
        Img = 1,
        Draw = 2,
    }

    /// <summary>Which buttons a file-transfer item shows.</summary>
    public enum FileTransfersItemStyle
    {
        Send,
        Receive,
        ReadyReceive,
    }
}
