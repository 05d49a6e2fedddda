using System.Runtime.CompilerServices;

namespace FileTransferText
{
    internal partial class FileTransferTextProvider
    {
        /// <summary>Per-instance set-up: the captions are looked up when read, so there is nothing to set.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitializeInstance(FileTransferTextProvider instance)
        {
        }
    }
}
