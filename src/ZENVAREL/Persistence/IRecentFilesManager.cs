using System;

namespace ZENVAREL.Persistence
{
    /// <summary>
    /// Opens a file chosen from the recent files list
    /// </summary>
    public interface IRecentFilesHost
    {
        void OpenRecentFile(string strPath);
    }

    /// <summary>
    /// The file operations of a recent files list
    /// </summary>
    public interface IRecentFilesManager
    {
        void AddFilePath(string strFilename);
        void PinFilePath(bool bPin, string strFilename);
        void RemoveFilePath(string strFilename);
        void OpenRecentFile(string strFilename);
    }

    /// <summary>
    /// Notifications of the changes to a recent files list
    /// </summary>
    public interface IRecentFilesTracking
    {
        event EventHandler<RecentFileManagerEventArg> RemovedFile;
        event EventHandler<RecentFileManagerEventArg> InsertedFile;
        event EventHandler<RecentFileManagerEventArg> PinnedChanged;
    }
}
