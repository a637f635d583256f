using System;

namespace ZENVAREL.Persistence
{
    /// <summary>
    /// Tells where a recent file was inserted, removed or pinned
    /// </summary>
    public class RecentFileManagerEventArg : EventArgs
    {
        public RecentFileManagerEventArg(int nPosition, RecentFile File)
        {
            Position = nPosition;
            this.File = File;
        }

        /// <summary>
        /// The index of the file in the list
        /// </summary>
        public int Position { get; }

        /// <summary>
        /// The file concerned
        /// </summary>
        public RecentFile File { get; }
    }
}
