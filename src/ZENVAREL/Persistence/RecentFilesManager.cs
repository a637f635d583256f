using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Security.Principal;

namespace ZENVAREL.Persistence
{
    /// <summary>
    /// This class will manage the display of files recently opened by the user.
    /// </summary>
    public class RecentFilesManager : IRecentFilesManager, IRecentFilesTracking
    {
        /// <summary>
        /// Kept in display order: every pinned entry comes before every unpinned one, and index 0
        /// is the top of the menu.
        /// </summary>
        private readonly List<RecentFile> m_RecentFiles;

        private int m_MaxDisplayLength;
        private int m_MaxNumberOfFiles;

        // Callback to actually do open of file
        private readonly Action<string> m_fnOpenFile;

        #region Win32 Data Entry Registry Keys

        private const string c_strRegistryPathEntry = @"MRUFile";
        private const string c_strRegistryPinnedEntry = @"MRUPinned";
        private const string c_strDefaultRegistryKey = @"Recent files";

        #endregion

        private readonly string m_strRegistryKey;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="Host">Who will host us - we will attach to them</param>
        /// <param name="strRegistryKey">Where we will use for both entries and locations</param>
        public RecentFilesManager(IRecentFilesHost Host, string strRegistryKey = null)
            : this(strPath=>Host.OpenRecentFile(strPath), strRegistryKey)
        {
        }
        public RecentFilesManager(Action<string> fnOpenFile, string strRegistryKey = null)
        {
            // Checked here so a missing callback fails at construction instead of on the first
            // menu click.
            m_fnOpenFile = fnOpenFile ?? throw new ArgumentNullException(nameof(fnOpenFile));
            m_RecentFiles = new List<RecentFile>();
            // The setter clamps to at least 10, but this field write bypasses it, so the starting
            // value must itself be valid.
            m_MaxDisplayLength = 40; // anything less than 10 is ignored
            m_MaxNumberOfFiles = 10;

            m_strRegistryKey = strRegistryKey ?? c_strDefaultRegistryKey;

            // Runs after the limits are set, because loading reads only the first
            // m_MaxNumberOfFiles slots.
            LoadRecentFilesList();
        }

        #region Host Action Events

        private void Host_Closing(object sender, EventArgs e)
        {
            SaveRecentFilesList();
        }

        #endregion

        /// <summary>
        /// Saves recent files in the registry
        /// </summary>
        internal void SaveRecentFilesList()
        {
            // Entry i goes to slot i, so the registry keeps the in-memory order, pinned entries
            // included.
            using (RegistryKey key = KnownLocations.UserAppDataRegistry(false).CreateSubKey(m_strRegistryKey) )
            {
              
              int i = 0;
              foreach(RecentFile RecentFile in m_RecentFiles)
              {
                string strEntryName = string.Format(CultureInfo.CurrentCulture, @"{0}{1}", c_strRegistryPathEntry, i); // MRUFile#
                key.SetValue(strEntryName, RecentFile.Path);
                strEntryName = string.Format(CultureInfo.CurrentCulture, @"{0}{1}", c_strRegistryPinnedEntry, i); // MRUPinned#
                // Pinned is written as "y" and unpinned as an empty string; loading accepts "y" in
                // either case.
                key.SetValue(strEntryName, RecentFile.Pinned ? @"y" : string.Empty);
                i++;
              }

              // Blank the rest of the registry entries, including a tail that a smaller limit trimmed
              while(key.GetValue(string.Format(CultureInfo.CurrentCulture, @"{0}{1}", c_strRegistryPathEntry, i)) != null)
              {
                string strEntryName = string.Format(CultureInfo.CurrentCulture, @"{0}{1}", c_strRegistryPathEntry, i); // MRUFile#
                key.DeleteValue(strEntryName, false);
                i++;
              }
            }
        }

        /// <summary>
        /// Loads MRU list from the registry
        /// </summary>
        private void LoadRecentFilesList()
        {
            using (RegistryKey keyRecent = KnownLocations.UserAppDataRegistry(false).OpenSubKey(m_strRegistryKey) )
            {
                if (keyRecent != null)
                {
                    // Slots past the limit are never read, so anything saved with a larger limit
                    // is ignored here.
                    for(int i = 0; i < m_MaxNumberOfFiles; i++)
                    {
                        string strEntryName = string.Format(CultureInfo.CurrentCulture, @"{0}{1}", c_strRegistryPathEntry, i);  // MRUFile#
                        string strFilename = keyRecent.GetValue(strEntryName, string.Empty).ToString();

                        strEntryName = string.Format(CultureInfo.CurrentCulture, @"{0}{1}", c_strRegistryPinnedEntry, i); // MRUPinned#
                        bool bPinned = string.Equals(keyRecent.GetValue(strEntryName, string.Empty).ToString(), "y", StringComparison.OrdinalIgnoreCase);

                        // Skips empty slots without shifting later ones, so a gap in the registry
                        // only shortens the list.
                        if (!string.IsNullOrEmpty(strFilename))
                        {
                            m_RecentFiles.Add(new RecentFile(strFilename, bPinned));
                        }
                    }
                }
            }
        }



        /// <summary>
        /// How long a filename can be before it is shortened
        /// </summary>
        public int MaxDisplayNameLength
        {
            get { return m_MaxDisplayLength; }
            // For example, a value of 4 is stored as 10.
            set { m_MaxDisplayLength = Math.Max(10, value);  }
        }


        /// <summary>
        /// How many files should be maintained as a "recent"
        /// </summary>
        /// <remarks>Will shrink the list to this size if need be</remarks>
        public int MaxMRULength
        {
            get { return m_MaxNumberOfFiles; }
            set
            {
                // Zero or negative values become 1, so the list can never be limited to nothing.
                m_MaxNumberOfFiles = Math.Max(1, value);
                if (m_RecentFiles.Count > m_MaxNumberOfFiles)
                {
                    // Trims from the end, so pinned entries at the front are the last ones
                    // dropped.
                    m_RecentFiles.RemoveRange(m_MaxNumberOfFiles, (m_RecentFiles.Count - m_MaxNumberOfFiles) ); // shrink the list
                    // RemoveRange raises no RemovedFile events; the list is saved because the
                    // trimmed tail is otherwise still in the registry.
                    SaveRecentFilesList();
                }
            }
        }

        public IEnumerable<RecentFile> Files
        {
            get
            {
                // Yields items one by one, so callers cannot cast the result back to the list and
                // change it.
                foreach(RecentFile entry in m_RecentFiles)
                {
                    yield return entry;
                }
            }
        }

        /// <summary>
        /// Attach this MRU to a Toolbar button
        /// </summary>
        /// <param name="MenuItemButton">the toolbar button for this MRU.  This function will handle all of the events for this list</param>
        public void AttachUI(ToolStripSplitButton MenuItemButton)
        {
          MenuItemButton.DropDownOpening += MenuItemButton_DropDownOpening;
        }

        public void AttachUI(ToolStripMenuItem DropDownMenu,ToolStripSeparator MRUOpeningBracket, ToolStripSeparator MRUClosingBracket)
        {
            DropDownMenu.DropDownOpening += delegate (object sender, EventArgs e)
            {
                bool bFound = false;
                int i = 0;
                for(; i < DropDownMenu.DropDownItems.Count; i++)
                {
                    // The opening separator is found by reference, not by text, so its caption can
                    // change freely.
                    if (ReferenceEquals(DropDownMenu.DropDownItems[i], MRUOpeningBracket))
                    {
                        bFound = true;
                        break;
                    }
                }

                // If the opening separator is not in this menu, the menu is left as it is.
                if (bFound)
                {
                    // Delete all existing previous entries
                    i++; // skip the header as well
                    // Stops at the closing separator even if nothing lies between the two, so that
                    // separator and anything after it stay.
                    while((i < DropDownMenu.DropDownItems.Count) && !ReferenceEquals(DropDownMenu.DropDownItems[i], MRUClosingBracket))
                    {
                        DropDownMenu.DropDownItems.RemoveAt(i);
                    }

                    bool bAddedEntries = false;

                    foreach (RecentFile Entry in m_RecentFiles)
                    {
                        ToolStripMenuItem DdbRecent = new ToolStripMenuItem { Text = Entry.GetDisplayName(m_MaxDisplayLength) };
                        DdbRecent.Click += RecentItem_Click;
                        DdbRecent.Width = 200;
                        DdbRecent.Tag = Entry.Path;
                        // The post-increment keeps entries in list order just below the opening
                        // separator.
                        DropDownMenu.DropDownItems.Insert(i++, DdbRecent);
                        bAddedEntries = true;
                    }

                    // With no entries the closing separator is hidden, so two separators never
                    // appear back to back.
                    MRUClosingBracket.Visible = bAddedEntries;
                }
            };
        }

        public void AttachUI(ToolStripSplitButton tsb, ToolStripSeparator End)
        {
            tsb.DropDownOpening += delegate (object sender, EventArgs e)
            {
                // delete everything before "End"
                while ((tsb.DropDownItems.Count > 0) && (!ReferenceEquals(tsb.DropDownItems[0], End)))
                {
                    tsb.DropDownItems.RemoveAt(0);
                }

                bool bAddedEntries = false;
                int nIdx = 0;
                foreach (RecentFile Entry in m_RecentFiles)
                {
                    ToolStripMenuItem DdbRecent = new ToolStripMenuItem {Text = Entry.GetDisplayName(m_MaxDisplayLength) };
                    DdbRecent.Click += RecentItem_Click;
                    DdbRecent.Width = 200;
                    DdbRecent.Tag = Entry.Path;
                    tsb.DropDownItems.Insert(nIdx++,DdbRecent);
                    bAddedEntries = true;
                }

                if (bAddedEntries)
                {
                    // nIdx is the slot just after the last entry, so the separator and "Edit..."
                    // go in before End.
                    AddEditItem(tsb, nIdx);
                }

                End.Visible = bAddedEntries;

            };
        }

        /// <summary>
        /// Detach the MRU from its UI
        /// </summary>
        /// <param name="MenuItemButton">Remove all dependancies on this button</param>
        public void DettachUI(ToolStripSplitButton MenuItemButton)
        {
            // Only undoes the single-argument AttachUI; the anonymous handlers of the other
            // overloads cannot be removed this way.
            MenuItemButton.DropDownOpening -= MenuItemButton_DropDownOpening;
        }

        public event EventHandler<RecentFileManagerEventArg> RemovedFile;
        public event EventHandler<RecentFileManagerEventArg> InsertedFile;
        public event EventHandler<RecentFileManagerEventArg> PinnedChanged;

        private void OnRemovedFile(int nPosition, RecentFile FileInfo)
        {
            RemovedFile?.Invoke(this, new RecentFileManagerEventArg(nPosition, FileInfo));
        }

        private void OnInsertedFile(int nPosition, RecentFile FileInfo)
        {
            InsertedFile?.Invoke(this, new RecentFileManagerEventArg(nPosition, FileInfo));
        }

        private void OnPinnedChanged(int nPosition, RecentFile FileInfo)
        {
            PinnedChanged?.Invoke(this, new RecentFileManagerEventArg(nPosition, FileInfo));
        }

        #region UI Event Handlers

        private void MenuItemButton_DropDownOpening(object sender, EventArgs e)
        {
            ToolStripSplitButton SplitBtn = sender as ToolStripSplitButton;
            if (SplitBtn == null)
            {
                throw new System.ArgumentOutOfRangeException(nameof(sender));
            }

            // Clears the whole drop-down, so this overload owns every item in it.
            SplitBtn.DropDownItems.Clear();

            foreach (RecentFile Entry in m_RecentFiles)
            {
                ToolStripButton DdbRecent = new ToolStripButton {Text = Entry.GetDisplayName(m_MaxDisplayLength) };
                DdbRecent.Click += RecentItem_Click;
                DdbRecent.Width = 200;
                DdbRecent.Tag = Entry.Path;
                SplitBtn.DropDownItems.Add(DdbRecent);
            }

            // With no index, the separator and edit item are added at the end.
            AddEditItem(SplitBtn);
        }

        private ToolStripButton AddEditItem(ToolStripSplitButton MenuItemButton,int nLocation = -1)
        {
            ToolStripButton DdbEdit = new ToolStripButton("Edit...");

            DdbEdit.Click += OnEditMenuItems;

            if (nLocation < 0)
            {
                MenuItemButton.DropDownItems.Add(new ToolStripSeparator());
                MenuItemButton.DropDownItems.Add(DdbEdit);
            }
            else
            {
                // Inserts in sequence, so the separator sits directly above "Edit...".
                MenuItemButton.DropDownItems.Insert(nLocation++, new ToolStripSeparator());
                MenuItemButton.DropDownItems.Insert(nLocation++, DdbEdit);
            }

            return DdbEdit;
        }

        private void RecentItem_Click(object sender, EventArgs e)
        {
            ToolStripItem Item = sender as ToolStripItem;
            if (Item == null)
            {
                throw new ArgumentOutOfRangeException(nameof(sender));
            }

            if (Item.Tag == null)
            {
                // The Tag carries the full path set when the menu was built; the visible text may
                // be shortened.
                throw new ArgumentOutOfRangeException(@"Item.tag");
            }

            string strFilename = Item.Tag.ToString();
            OpenRecentFile(strFilename);
        }

        private void OnEditMenuItems(object sender, EventArgs e)
        {
            ToolStripItem Host = sender as ToolStripItem;
            if (Host == null)
            {
                throw new ArgumentOutOfRangeException(nameof(sender));
            }
            using (frmEditMRU frm = new frmEditMRU(this))
            {
                // The owner is the control that holds the drop-down's parent strip, so the dialog
                // opens over that window.
                frm.ShowDialog(Host.GetCurrentParent().Parent);
            }
            // always save after the user edits
            SaveRecentFilesList();
        }
        #endregion

        public void OpenRecentFile(string strFilename)
        {
            if (!string.IsNullOrEmpty(strFilename))
            {
                // Opens before reordering, so a path removed by OpenFile after a failed open never
                // gets reordered.
                OpenFile(strFilename);

                // find this file in MRU and move it to top of not PINNED list
                int nFileLocation = m_RecentFiles.FindIndex(x => string.Equals(x.Path, strFilename, StringComparison.OrdinalIgnoreCase));

                // Find the top of the unpinned list
                int nTopOfUnpinned = m_RecentFiles.FindIndex(x=> !x.Pinned);

                // Only unpinned entries below the top unpinned slot move; pinned entries and a
                // file not in the list keep their place. Example: with [P, A, B] and B opened, the
                // list becomes [P, B, A].
                if ((nTopOfUnpinned >= 0) && (nFileLocation > nTopOfUnpinned) && (nFileLocation > 0) )  // move unpinned files to top of us-pinned
                {
                    RecentFile FileInfo = m_RecentFiles[nFileLocation];
                    m_RecentFiles.RemoveAt(nFileLocation);
                    OnRemovedFile(nFileLocation, FileInfo);

                    // Removing at a higher index does not shift nTopOfUnpinned, so this index is
                    // still valid.
                    m_RecentFiles.Insert(nTopOfUnpinned, FileInfo);
                    OnInsertedFile(nTopOfUnpinned, FileInfo );

                    // Update in the registry
                    SaveRecentFilesList();
                }
            }
        }

        private void OpenFile(string strFilename)
        {
            try
            {
                m_fnOpenFile(strFilename);
            }
            catch (FileNotFoundException)
            {
                RemoveFilePath(strFilename);
                throw;
            }
            catch (DirectoryNotFoundException)
            {
                RemoveFilePath(strFilename);
                throw;
            }
        }

        /// <summary>
        /// Add a filename to the appropriate recently opened location
        /// </summary>
        /// <param name="strFilename">The file to add</param>
        public void AddFilePath(string strFilename)
        {
            // Paths are compared ignoring case, so the same path in different casing is not added
            // twice.
            if (m_RecentFiles.Any(x => string.Equals(x.Path, strFilename, StringComparison.OrdinalIgnoreCase)))
            {
                // file already exists somewhere in list, NO-OP
                return;
            }

            // Find the insertion point for this file
            int nInsertionPoint = m_RecentFiles.FindIndex(x => !x.Pinned);
            // No unpinned entry means all entries are pinned or the list is empty; the new file
            // then goes to the end, below the pinned ones.
            if (nInsertionPoint < 0)
            {
                nInsertionPoint = m_RecentFiles.Count;
            }

            RecentFile NewFile = new RecentFile(strFilename);

            m_RecentFiles.Insert(nInsertionPoint, NewFile); // add at the beginning of the list
            OnInsertedFile(nInsertionPoint, NewFile);

            // Only one entry is trimmed per call; that is enough because a single add can only go
            // one over the limit.
            if (m_RecentFiles.Count > m_MaxNumberOfFiles)
            {
                int nLastIndex = m_RecentFiles.Count - 1;

                RecentFile FileRemoved = m_RecentFiles[nLastIndex];
                m_RecentFiles.RemoveAt(nLastIndex);
                OnRemovedFile(nLastIndex, FileRemoved);
            }
            SaveRecentFilesList();
        }

        /// <summary>
        /// Set a file as pinned
        /// </summary>
        /// <param name="bPin">True to pin to the top, false to unpin</param>
        /// <param name="strFilename">Filename to match</param>
        public void PinFilePath(bool bPin, string strFilename)
        {
            // find this file in MRU
            int nFileLocation = m_RecentFiles.FindIndex(x => string.Equals(x.Path, strFilename, StringComparison.OrdinalIgnoreCase));
            // Taken before the flag changes, so it is the unpinned boundary from before this call.
            int nUnpinnedStart = m_RecentFiles.FindIndex(x => !x.Pinned);

            if (nFileLocation != -1)
            {
                RecentFile FileInfo = m_RecentFiles[nFileLocation];

                if (FileInfo.Pinned != bPin)
                {
                    FileInfo.Pinned = bPin;
                    OnPinnedChanged(nFileLocation, FileInfo);

                    if (bPin)
                    {
                        // A file already inside the pinned block stays where it is. With [P, A, B]
                        // and B pinned, B is moved to index 1, giving [P, B, A].
                        if (nFileLocation > nUnpinnedStart) // need to Pin it
                        {
                            m_RecentFiles.RemoveAt(nFileLocation);
                            OnRemovedFile(nFileLocation, FileInfo);
                            nUnpinnedStart = m_RecentFiles.FindIndex(x => !x.Pinned);
                            if (nUnpinnedStart == -1) // If all are pinned -- throw it to the very bottom
                            {
                                nUnpinnedStart = m_RecentFiles.Count;
                            }
                            m_RecentFiles.Insert(nUnpinnedStart, FileInfo);
                            OnInsertedFile(nUnpinnedStart, FileInfo);
                        }
                    }
                    else // unpin it
                    {
                        // Moves the file out unless it is already the last pinned entry, which
                        // becomes the first unpinned one anyway. With no unpinned entries at all,
                        // it goes to the end.
                        if ((nFileLocation < (nUnpinnedStart - 1)) || (nUnpinnedStart == -1))
                        {
                            m_RecentFiles.RemoveAt(nFileLocation);
                            OnRemovedFile(nFileLocation, FileInfo);

                            nUnpinnedStart = m_RecentFiles.FindIndex(x => !x.Pinned);
                            if (nUnpinnedStart == -1) // If all are pinned -- throw it to the very bottom
                            {
                                nUnpinnedStart = m_RecentFiles.Count;
                            }
                            m_RecentFiles.Insert(nUnpinnedStart, FileInfo);
                            OnInsertedFile(nUnpinnedStart, FileInfo);
                        }
                    }
                }
                // Update in the registry
                SaveRecentFilesList();
            }
        }

        /// <summary>
        /// Remove a filename from the recently opened locations
        /// </summary>
        /// <param name="strFilename">the file to remove</param>
        public void RemoveFilePath(string strFilename)
        {
            int nIdx;
            // Repeats until no match is left, so duplicates that differ only in case all go.
            while ((nIdx = m_RecentFiles.FindIndex(x => string.Equals(x.Path, strFilename, StringComparison.OrdinalIgnoreCase))) != -1)
            {
                RecentFile FileInfo = m_RecentFiles[nIdx];
                m_RecentFiles.RemoveAt(nIdx);
                OnRemovedFile(nIdx, FileInfo);
            }
            // Saves even when nothing matched.
            SaveRecentFilesList();
        }

        /// <summary>
        /// Remove an entry from the list
        /// </summary>
        /// <param name="ToRemove">The Item to remove</param>
        internal void Remove(RecentFile ToRemove)
        {
            // Matches by the list's equality test and raises no save; callers such as the edit
            // dialog persist afterward.
            int nIndex = m_RecentFiles.IndexOf(ToRemove);
            if (nIndex >= 0)
            {
                m_RecentFiles.RemoveAt(nIndex);
                OnRemovedFile(nIndex, ToRemove);
            }
        }
    }
}
