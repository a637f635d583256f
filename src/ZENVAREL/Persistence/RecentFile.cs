using System;

namespace ZENVAREL.Persistence
{
    /// <summary>
    /// An entry of the recent files list
    /// </summary>
    public class RecentFile
    {
        private const string c_strEllipsis = @"...";

        public RecentFile(string strPath, bool bPinned = false)
        {
            Path = strPath ?? throw new ArgumentNullException(nameof(strPath));
            Pinned = bPinned;
        }

        /// <summary>
        /// The full path of the file
        /// </summary>
        public string Path { get; }

        /// <summary>
        /// Pinned files stay at the top of the list
        /// </summary>
        public bool Pinned { get; set; }

        /// <summary>
        /// The path as shown in a menu: shortened in the middle when it is longer than the maximum,
        /// keeping the file name
        /// </summary>
        /// <param name="nMaxLength">The longest text to return</param>
        public string GetDisplayName(int nMaxLength)
        {
            if (Path.Length <= nMaxLength)
                return Path;

            // The file name with the separator before it
            string strTail = Path.Substring(Math.Max(0, Path.LastIndexOfAny(new[] { '\\', '/' })));
            int nHead = nMaxLength - c_strEllipsis.Length - strTail.Length;
            if (nHead >= 0)
                return Path.Substring(0, nHead) + c_strEllipsis + strTail;

            // Even the file name is too long: keep its end
            if (nMaxLength <= c_strEllipsis.Length)
                return Path.Substring(Path.Length - Math.Max(0, nMaxLength));
            return c_strEllipsis + Path.Substring(Path.Length - (nMaxLength - c_strEllipsis.Length));
        }
    }
}
