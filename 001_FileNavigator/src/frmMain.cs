using System;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace FileNavigator
{
	/// <summary>
	/// The main form: the drive and folder tree on the left, the selected folder's listing on the
	/// right.
	/// </summary>
	public class frmMain : System.Windows.Forms.Form
	{
		private cNavigator tvwNavigator = new cNavigator();
		private cFileList lvwFiles = new cFileList();
		// The listed folder, ending with "\".
		private string stCurrentPath = "";

		public frmMain()
		{
			Text = "File Navigator";
			Width = 800;
			Height = 500;
			tvwNavigator.Dock = DockStyle.Left;
			tvwNavigator.Width = 250;
			tvwNavigator.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(tvwNavigator_AfterSelect);
			lvwFiles.Dock = DockStyle.Fill;
			lvwFiles.View = View.Details;
			lvwFiles.Columns.Add("Name", 200);
			lvwFiles.Columns.Add("Type", 120);
			lvwFiles.Columns.Add("Size", 100, HorizontalAlignment.Right);
			lvwFiles.Columns.Add("Modified", 130);
			lvwFiles.ItemActivate += new EventHandler(lvwFiles_ItemActivate);
			// The list is added first, so the tree docks first and the list fills what is left.
			Controls.Add(lvwFiles);
			Controls.Add(tvwNavigator);
			System.Windows.Forms.TreeNode tnRoot = tvwNavigator.Nodes.Add("My Computer");
			string stLogicalDrives = mDrives.GetLogicalDrives();
			tvwNavigator.AddLogicalDrives(tnRoot, stLogicalDrives);
			tvwNavigator.AddNetworkDrives(tnRoot, stLogicalDrives);
		}

		[STAThread]
		public static void Main()
		{
			Application.Run(new frmMain());
		}

		private void tvwNavigator_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			string stPath = mStrings.GetUNCExplorerPath(e.Node.FullPath);
			// A drive node gets its root folders the first time it is selected, once it is ready.
			if (e.Node.Level == 1 && e.Node.Nodes.Count == 0 && Operators.CompareString(mDrives.IsDriveReady(stPath), "R", false) == 0)
			{
				tvwNavigator.AddRootFolders(e.Node, stPath);
			}
			if (System.IO.Directory.Exists(stPath))
			{
				ListFolder(stPath);
			}
		}

		private void ListFolder(string stPath)
		{
			stCurrentPath = stPath;
			lvwFiles.ListFiles(stPath, "*.*");
			Text = stPath + " - " + Conversions.ToString(mVariables.FOLDER_COUNT) + " folders, " + Conversions.ToString(mVariables.FILE_COUNT) + " files";
		}

		private void lvwFiles_ItemActivate(object sender, EventArgs e)
		{
			ListViewItem item = lvwFiles.SelectedItems[0];
			if (item.Index == 0)
			{
				// "Root Folder.." stands at a root, which has no parent to go up to.
				if (Operators.CompareString(item.Text, "Up Dir..", false) == 0)
				{
					string stParent = System.IO.Directory.GetParent(Strings.Left(stCurrentPath, checked(Strings.Len(stCurrentPath) - 1))).FullName;
					ListFolder(stParent.EndsWith("\\") ? stParent : stParent + "\\");
				}
			}
			else if (Operators.CompareString(item.SubItems[1].Text, "File Folder", false) == 0)
			{
				ListFolder(stCurrentPath + item.Text + "\\");
			}
			else
			{
				mProcess.ExecuteApplication(Handle.ToInt32(), stCurrentPath + item.Text, stCurrentPath);
			}
		}
	}
}
