namespace CCWin.SkinControl
{
    /// <summary>The captions of a file-transfer item's buttons.</summary>
    public interface IFileTransfersItemText
    {
        string Save { get; }
        string SaveTo { get; }
        string RefuseReceive { get; }
        string CancelTransfers { get; }
    }
}
