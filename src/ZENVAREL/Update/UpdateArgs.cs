using System;

namespace ZENVAREL.Update
{
	/// <summary>
	/// Raised when an update check has completed
	/// </summary>
	public class UpdateCheckCompleteEventArgs : EventArgs
	{
	}

	/// <summary>
	/// Describes an update that is ready to download or to apply
	/// </summary>
	public class UpdateArgs : EventArgs
	{
	}

	/// <summary>
	/// Describes the progress of an update download
	/// </summary>
	public class DownloadArgs : EventArgs
	{
	}

	/// <summary>
	/// Describes a failed update download
	/// </summary>
	public class UpdateErrorArgs : EventArgs
	{
	}

	/// <summary>
	/// A snapshot of the update state
	/// </summary>
	public class UpdateData
	{
		/// <summary>
		/// The states of an update
		/// </summary>
		public enum EState
		{
		}
	}
}
