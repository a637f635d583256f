/*
 * Tests a recent-files list stored in the user's app-data registry: pinned entries kept on top,
 * duplicates and removals matched without regard to case, length limits, and state that survives
 * into a new manager on the same key. It also covers dropping a file that fails to open,
 * shortening display names in the middle, the split-button menu and the edit dialog, and a form
 * that reopens at its last bounds. Each test instance works under its own GUID key, which Dispose
 * deletes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;
using ZENVAREL.Persistence;

namespace TechWriterInstaller.Tests
{
	public class RecentFilesTests : IDisposable
	{
		private readonly string m_strKey = "Recent-" + Guid.NewGuid();
		private readonly List<string> m_lstOpened = new List<string>();

		public void Dispose()
		{
			using( RegistryKey rkApp = KnownLocations.UserAppDataRegistry( false ) )
				rkApp.DeleteSubKeyTree( m_strKey, false );
		}

		/// <summary>
		/// Every call builds a new manager on the same key, so a call with no files shows what
		/// earlier managers saved. The open callback throws FileNotFoundException for any path
		/// containing "missing" and records every other path.
		/// </summary>
		private RecentFilesManager Manager( params string[] astrFiles )
		{
			var rfm = new RecentFilesManager( strPath =>
			{
				if( strPath.Contains( "missing" ) )
					throw new FileNotFoundException( strPath );
				m_lstOpened.Add( strPath );
			}, m_strKey );
			foreach( string strFile in astrFiles )
				rfm.AddFilePath( strFile );
			return rfm;
		}

		/// <summary>
		/// A pinned entry is prefixed with "*", so pinned "a" reads "*a".
		/// </summary>
		private static string[] Order( RecentFilesManager rfm )
		{
			return rfm.Files.Select( x => ( x.Pinned ? "*" : "" ) + x.Path ).ToArray();
		}

		[Fact]
		public void NewOpenedAndPinnedFilesKeepPinnedOnesOnTop()
		{
			var rfm = Manager( "a", "b", "c" );
			Assert.Equal( new[] { "c", "b", "a" }, Order( rfm ) );

			rfm.PinFilePath( true, "a" );
			Assert.Equal( new[] { "*a", "c", "b" }, Order( rfm ) );
			rfm.AddFilePath( "d" );
			// "D" matches the existing "d", so no new entry appears and the stored spelling stays
			// lowercase.
			rfm.AddFilePath( "D" );
			Assert.Equal( new[] { "*a", "d", "c", "b" }, Order( rfm ) );

			// Opening "b" runs the callback and moves it to the top of the unpinned entries.
			// Opening the pinned "a" still runs the callback but leaves the order as it was.
			rfm.OpenRecentFile( "b" );
			Assert.Equal( new[] { "*a", "b", "d", "c" }, Order( rfm ) );
			rfm.OpenRecentFile( "a" );
			Assert.Equal( new[] { "*a", "b", "d", "c" }, Order( rfm ) );
			Assert.Equal( new[] { "b", "a" }, m_lstOpened );

			rfm.PinFilePath( true, "c" );
			Assert.Equal( new[] { "*a", "*c", "b", "d" }, Order( rfm ) );
			// An unpinned entry goes to the top of the unpinned group, below the remaining pinned
			// "c".
			rfm.PinFilePath( false, "a" );
			Assert.Equal( new[] { "*c", "a", "b", "d" }, Order( rfm ) );
		}

		[Fact]
		public void LimitsAndPersistence()
		{
			var rfm = Manager( "a", "b", "c", "d" );
			rfm.PinFilePath( true, "b" );
			// From "*b", "d", "c", "a", a limit of 3 drops the oldest unpinned entry, "a".
			rfm.MaxMRULength = 3;
			Assert.Equal( new[] { "*b", "d", "c" }, Order( rfm ) );
			rfm.MaxDisplayNameLength = 4;
			// A value below 10 is expected to be raised to 10.
			Assert.Equal( 10, rfm.MaxDisplayNameLength );

			var rfmNext = Manager();
			Assert.Equal( new[] { "*b", "d", "c" }, Order( rfmNext ) );
			// The lowercase "d" is removed, and a fresh manager confirms the removal was saved.
			rfmNext.RemoveFilePath( "D" );
			Assert.Equal( new[] { "*b", "c" }, Order( Manager() ) );

			rfmNext.MaxMRULength = 2;
			rfmNext.PinFilePath( true, "c" );
			// With the limit at 2 and both entries pinned, the new "e" is not kept.
			rfmNext.AddFilePath( "e" );
			Assert.Equal( new[] { "*b", "*c" }, Order( rfmNext ) );
		}

		[Fact]
		public void OpeningAMissingFileRemovesIt()
		{
			var rfm = Manager( "missing.txt", "present.txt" );
			// The exception reaches the caller, and the entry must also be gone from the saved
			// list.
			Assert.Throws<FileNotFoundException>( () => rfm.OpenRecentFile( "missing.txt" ) );
			Assert.Equal( new[] { "present.txt" }, Order( Manager() ) );
		}

		[Fact]
		public void DisplayNamesAreShortenedInTheMiddle()
		{
			var rf = new RecentFile( @"C:\Documents\Projects\Manual\chapter.docx" );
			Assert.Equal( rf.Path, rf.GetDisplayName( 100 ) );
			// The 41-character path at limit 26 keeps "C:\Documen" (10) + "..." (3) +
			// "\chapter.docx" (13). At 11 even the file name is too long, so only its last 8
			// characters follow "...".
			Assert.Equal( @"C:\Documen...\chapter.docx", rf.GetDisplayName( 26 ) );
			Assert.Equal( @"...ter.docx", rf.GetDisplayName( 11 ) );
			Assert.Equal( "/home/jane/notes.txt", new RecentFile( "/home/jane/notes.txt" ).GetDisplayName( 20 ) );
			// Forward slashes split the path too: "/hom" (4) + "..." (3) + "/notes.txt" (10) makes
			// 17.
			Assert.Equal( "/hom.../notes.txt", new RecentFile( "/home/jane/notes.txt" ).GetDisplayName( 17 ) );
		}

		[Fact]
		public void TheSplitButtonMenuListsTheFilesAndEdit()
		{
			var rfm = Manager( "a.txt", "b.txt" );
			using( var frm = new Form() )
			{
				var tsb = new ToolStripSplitButton();
				var tssEnd = new ToolStripSeparator();
				frm.Controls.Add( new ToolStrip( tsb ) );
				frm.Show();
				tsb.DropDownItems.Add( "stale" );
				tsb.DropDownItems.Add( tssEnd );
				rfm.AttachUI( tsb, tssEnd );

				// Opening the drop-down is expected to replace "stale" with the files, newest
				// first, followed by "Edit...".
				tsb.ShowDropDown();
				tsb.HideDropDown();
				Assert.Equal( new[] { "b.txt", "a.txt", "", "Edit...", "" }, tsb.DropDownItems.Cast<ToolStripItem>().Select( x => x.Text ?? "" ) );

				// Item 1 is "a.txt", and clicking it opens that file through the callback.
				tsb.DropDownItems[1].PerformClick();
				Assert.Equal( new[] { "a.txt" }, m_lstOpened );
			}
		}

		[Fact]
		public void TheEditDialogPinsAndRemoves()
		{
			var rfm = Manager( "a", "b", "c" );
			using( var frm = new frmEditMRU( rfm ) )
			{
				frm.Show();
				var lbFiles = (ListBox)frm.Controls["lbFiles"];
				Assert.Equal( new[] { "c", "b", "a" }, lbFiles.Items.Cast<string>() );

				// Index 2 is "a". Pinning it shows it first as "[Pinned] a", and the button now
				// offers "Unpin".
				lbFiles.SelectedIndex = 2;
				( (Button)frm.Controls["bttnPin"] ).PerformClick();
				Assert.Equal( new[] { "[Pinned] a", "c", "b" }, lbFiles.Items.Cast<string>() );
				Assert.Equal( "Unpin", frm.Controls["bttnPin"].Text );

				// Index 1 is "c". After it is removed, the selection moves to "b", which now sits
				// at that index.
				lbFiles.SelectedIndex = 1;
				( (Button)frm.Controls["bttnRemove"] ).PerformClick();
				Assert.Equal( new[] { "*a", "b" }, Order( rfm ) );
				Assert.Equal( "b", Assert.IsType<string>( lbFiles.SelectedItem ) );
			}
		}

		[Fact]
		public void AFormReopensWhereItWasClosed()
		{
			string strName = "Test-" + Guid.NewGuid();
			try
			{
				using( var frm = new Form { StartPosition = FormStartPosition.Manual } )
				{
					// Name selects the saved position under FormPositions. Manual start position
					// keeps Windows from placing the form itself.
					new RestoreFormLocation { Name = strName, Parent = frm };
					frm.Show();
					frm.Bounds = new Rectangle( 40, 50, 320, 240 );
					frm.Close();
				}

				using( var frm = new Form { StartPosition = FormStartPosition.Manual } )
				{
					new RestoreFormLocation { Name = strName, Parent = frm };
					frm.Show();
					Assert.Equal( new Rectangle( 40, 50, 320, 240 ), frm.Bounds );
					frm.Close();
				}
			}
			finally
			{
				// Deletes the position that RestoreFormLocation saved for this test's name.
				using( RegistryKey rkApp = KnownLocations.UserAppDataRegistry( false ) )
					rkApp.DeleteSubKeyTree( @"FormPositions\" + strName, false );
			}
		}
	}
}
