/*
 * Lets the user pin, unpin and remove recent files. m_Shown copies the manager's Files in the same
 * order as the list box rows, so a selected row maps to its RecentFile. After each change goes to
 * the manager, FillList rebuilds both lists, restores a selection and updates the buttons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ZENVAREL.Persistence
{
    /// <summary>
    /// Lets the user remove, pin and unpin the entries of a recent files list
    /// </summary>
    public partial class frmEditMRU : Form
    {
        private readonly RecentFilesManager m_Manager;
        private readonly List<RecentFile> m_Shown = new List<RecentFile>();

        public frmEditMRU(RecentFilesManager Manager)
        {
            m_Manager = Manager ?? throw new ArgumentNullException(nameof(Manager));
            InitializeComponent();
            FillList(null);
        }

        private RecentFile Selected => lbFiles.SelectedIndex >= 0 ? m_Shown[lbFiles.SelectedIndex] : null;

        private void FillList(RecentFile Select)
        {
            m_Shown.Clear();
            m_Shown.AddRange(m_Manager.Files);

            lbFiles.BeginUpdate();
            lbFiles.Items.Clear();
            foreach (RecentFile File in m_Shown)
                lbFiles.Items.Add((File.Pinned ? @"[Pinned] " : string.Empty) + File.Path);
            // IndexOf matches by reference, since RecentFile does not override Equals, so a null
            // or missing file gives -1 and leaves no row selected.
            lbFiles.SelectedIndex = m_Shown.IndexOf(Select);
            lbFiles.EndUpdate();

            UpdateButtons();
        }

        private void UpdateButtons()
        {
            RecentFile File = Selected;
            bttnRemove.Enabled = bttnPin.Enabled = (File != null);
            bttnPin.Text = (File != null) && File.Pinned ? @"Unpin" : @"Pin";
        }

        private void lbFiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateButtons();
        }

        private void bttnRemove_Click(object sender, EventArgs e)
        {
            RecentFile File = Selected;
            if (File != null)
            {
                m_Manager.Remove(File);
                // m_Shown still holds the old list here, so this picks the file after the removed
                // one; for example, removing row 2 selects old row 3. After the last row it gives
                // null.
                FillList(m_Shown.ElementAtOrDefault(lbFiles.SelectedIndex + 1));
            }
        }

        private void bttnPin_Click(object sender, EventArgs e)
        {
            RecentFile File = Selected;
            if (File != null)
            {
                m_Manager.PinFilePath(!File.Pinned, File.Path);
                FillList(File);
            }
        }
    }
}
