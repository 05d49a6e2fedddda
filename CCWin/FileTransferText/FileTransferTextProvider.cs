/*
 * Supplies the display text for a file-transfer item's save, save-to, refuse and cancel actions by
 * implementing IFileTransfersItemText; each getter fetches its text by integer key through
 * LookupResource. Static setup runs once before first use, and each construction runs component
 * setup before instance setup.
 */
using System.Runtime.CompilerServices;
using CCWin.SkinControl;

namespace FileTransferText
{
	internal partial class FileTransferTextProvider : IFileTransfersItemText
	{
		/// <summary>
		/// Text is looked up on every read, not stored in the instance.
		/// </summary>
		public string Save
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return (string)FileTransferTextProvider.LookupResource(6472);
			}
		}

		public string SaveTo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return (string)FileTransferTextProvider.LookupResource(6480);
			}
		}

		public string RefuseReceive
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return (string)FileTransferTextProvider.LookupResource(6496);
			}
		}

		public string CancelTransfers
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return (string)FileTransferTextProvider.LookupResource(3558);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public FileTransferTextProvider()
		{
			// Runs before InitializeInstance receives this.
			FileTransferTextProvider.InitializeComponents();
			InitializeInstance(this);
		}

		/// <summary>
		/// The runtime calls this once, before the first instance is created or any static member
		/// is used.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		static FileTransferTextProvider()
		{
			FileTransferTextProvider.InitializeStatics();
		}

		/// <summary>
		/// Getters cast the result to string; a non-string object throws InvalidCastException,
		/// while null passes through.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object LookupResource(int key)
		{
			return ResourceAccess.ResourceLoader.GetString(key);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void InitializeComponents()
		{
			Bootstrap2.StartupHelper.GFFAUm2zWPuME();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void InitializeStatics()
		{
			StaticBootstrap.StaticInitializer.kLjw4iIsCLsZtxc4lksN0j();
		}
	}
}
