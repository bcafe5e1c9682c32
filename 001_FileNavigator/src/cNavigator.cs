/*
 * Fills a TreeView with drive and folder nodes. AddLogicalDrives turns the packed drive string
 * from mDrives.GetLogicalDrives into one labeled node per drive with its system icon, and
 * AddRootFolders lists a drive's top folders. When a node is about to expand, the BeforeExpand
 * handler resolves its path, and AddFolders fills the level under each child. Because of this,
 * children show an expand glyph before they are opened. Icons come from SHGetFileInfo, and the
 * icon handle is passed to DestroyIcon after each lookup.
 */
using System;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace FileNavigator
{
	public class cNavigator : System.Windows.Forms.TreeView
	{
		public cNavigator()
		{
			BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(cNavigator_BeforeExpand);
		}

		/// <summary>
		/// stLogicalDrives holds three-character roots back to back, such as "C:\D:\". The loop
		/// starts at 1 and steps by 3, so a length of 6 visits 1 and 4. The two-character "C:" goes
		/// to GetDriveType and the three-character "C:\" goes to SHGetFileInfo.
		/// </summary>
		public void AddLogicalDrives(System.Windows.Forms.TreeNode tnNode, string stLogicalDrives)
		{
			int driveType;
			mWinAPI.SHFILEINFO lpFileInfo = default(mWinAPI.SHFILEINFO);
			mWinAPI.SHGFI shGFI = mWinAPI.SHGFI.SYSICONINDEX;
			checked
			{
				short lastIndex = (short)(Strings.Len(stLogicalDrives) - 1);
				for (short i = (short)1; i <= lastIndex; i = (short)(i + 2 + 1))
				{
					string lpDrive = Strings.Mid(stLogicalDrives, (int)i, 2);
					driveType = mWinAPI.GetDriveType(ref lpDrive);
					lpDrive = Strings.Mid(stLogicalDrives, (int)i, 3);
					mWinAPI.SHGetFileInfo(ref lpDrive, 0, ref lpFileInfo, System.Runtime.InteropServices.Marshal.SizeOf(lpFileInfo), (int)shGFI);
					// The cases follow the Win32 GetDriveType values: 0 unknown, 2 removable, 3
					// fixed, 4 remote, 5 CD-ROM and 6 RAM disk. Any other value, such as 1, adds
					// no node but still reaches DestroyIcon.
					switch (driveType)
					{
					case 0:
						{
							System.Windows.Forms.TreeNode treeNode3 = tnNode.Nodes.Add("Unknown Disk (" + Strings.Mid(stLogicalDrives, (int)i, 2) + ")");
							treeNode3.ImageIndex = lpFileInfo.iIcon;
							treeNode3.SelectedImageIndex = lpFileInfo.iIcon;
							break;
						}
					case 3:
						{
							System.Windows.Forms.TreeNode treeNode4 = tnNode.Nodes.Add("Local Disk (" + Strings.Mid(stLogicalDrives, (int)i, 2) + ")");
							treeNode4.ImageIndex = lpFileInfo.iIcon;
							treeNode4.SelectedImageIndex = lpFileInfo.iIcon;
							break;
						}
					case 5:
						{
							System.Windows.Forms.TreeNode treeNode = tnNode.Nodes.Add("CD Drive (" + Strings.Mid(stLogicalDrives, (int)i, 2) + ")");
							treeNode.ImageIndex = lpFileInfo.iIcon;
							treeNode.SelectedImageIndex = lpFileInfo.iIcon;
							treeNode.Expand();
							break;
						}
					case 6:
						{
							System.Windows.Forms.TreeNode treeNode5 = tnNode.Nodes.Add("Ram Disk (" + Strings.Mid(stLogicalDrives, (int)i, 2) + ")");
							treeNode5.ImageIndex = lpFileInfo.iIcon;
							treeNode5.SelectedImageIndex = lpFileInfo.iIcon;
							break;
						}
					case 2:
						{
							System.Windows.Forms.TreeNode treeNode2 = tnNode.Nodes.Add("3.5 Floppy (" + Strings.Mid(stLogicalDrives, (int)i, 2) + ")");
							treeNode2.ImageIndex = lpFileInfo.iIcon;
							treeNode2.SelectedImageIndex = lpFileInfo.iIcon;
							break;
						}
					case 4:
						{
							System.Windows.Forms.TreeNode treeNode = tnNode.Nodes.Add("Remote Disk (" + Strings.Mid(stLogicalDrives, (int)i, 2) + ")");
							treeNode.ImageIndex = lpFileInfo.iIcon;
							treeNode.SelectedImageIndex = lpFileInfo.iIcon;
							// Each remote drive's letter is appended to
							// mVariables.NETWORK_OBJECTS; for example, drives G and H give "GH".
							mVariables.NETWORK_OBJECTS += Strings.Mid(stLogicalDrives, (int)i, 1);
                            break;
						}
					}
					mWinAPI.DestroyIcon(lpFileInfo.hIcon.ToInt32());
				}
				tnNode.Expand();
			}
		}

		/// <summary>
		/// Walks the same packed drive string as AddLogicalDrives but adds no nodes: for each
		/// remote drive it only writes the texts of tnNode's current children to the console.
		/// </summary>
		public void AddNetworkDrives(System.Windows.Forms.TreeNode tnNode, string stLogicalDrives)
		{
			int driveType;
			mWinAPI.SHFILEINFO lpFileInfo = default(mWinAPI.SHFILEINFO);
			mWinAPI.SHGFI shGFI = mWinAPI.SHGFI.SYSICONINDEX;
			checked
			{
				for (short j = (short)1; j <= Strings.Len(stLogicalDrives) - 1; j = (short)(j + 2 + 1))
				{
					string lpDrive = Strings.Mid(stLogicalDrives, (int)j, 2);
					driveType = mWinAPI.GetDriveType(ref lpDrive);
					lpDrive = Strings.Mid(stLogicalDrives, (int)j, 3);
					mWinAPI.SHGetFileInfo(ref lpDrive, 0, ref lpFileInfo, System.Runtime.InteropServices.Marshal.SizeOf(lpFileInfo), (int)shGFI);
					if (driveType == 4)
					{
						foreach (System.Windows.Forms.TreeNode treeNode in tnNode.Nodes)
						{
							System.Console.WriteLine(treeNode.Text);
						}
					}
					mWinAPI.DestroyIcon(lpFileInfo.hIcon.ToInt32());
				}
				tnNode.Expand();
			}
		}

		/// <summary>
		/// Adds one node per top-level folder of stDrivePath, sorted by full path and named by the
		/// text after the last backslash. Removable drives (type 2) and paths that don't exist add
		/// nothing.
		/// </summary>
		public void AddRootFolders(System.Windows.Forms.TreeNode tnNode, string stDrivePath)
		{
			Microsoft.VisualBasic.FileAttribute fileAttribute;
			bool bExists;
			int driveType;
			mWinAPI.SHFILEINFO lpFileInfo = default(mWinAPI.SHFILEINFO);
			int uFlags = 17408;
			string lpDrive = Strings.Mid(stDrivePath, 1, 2);
			driveType = mWinAPI.GetDriveType(ref lpDrive);
			if (driveType != 2)
			{
				bExists = System.IO.Directory.Exists(stDrivePath);
				if (bExists)
				{
					String[] folderArray = System.IO.Directory.GetDirectories(stDrivePath);
					Array.Sort(folderArray);
					if (folderArray.Length > 0)
					{
					    checked
					    {
						    for (int i = Information.LBound(folderArray, 1); i <= Information.UBound(folderArray, 1); i++)
						    {
							    // InStrRev gives the 1-based position of the last backslash, so
							    // "C:\Windows" yields 3 and Mid from 4 gives "Windows".
							    int slashPos = Strings.InStrRev(folderArray[i], "\\", -1, Microsoft.VisualBasic.CompareMethod.Text);
							    fileAttribute = FileSystem.GetAttr(folderArray[i]);
							    mWinAPI.SHGetFileInfo(ref folderArray[i], 0, ref lpFileInfo, System.Runtime.InteropServices.Marshal.SizeOf(lpFileInfo), uFlags);
							    // GetAttr equals Directory only when no other attribute bit is
							    // set, so folders that also carry hidden, system or read-only bits
							    // are drawn in a lighter color.
							    if (fileAttribute != Microsoft.VisualBasic.FileAttribute.Directory)
							    {
								    System.Windows.Forms.TreeNode treeNode = tnNode.Nodes.Add(Strings.Mid(folderArray[i], slashPos + 1, Strings.Len(folderArray[i])));
								    treeNode.ImageIndex = lpFileInfo.iIcon;
								    treeNode.SelectedImageIndex = lpFileInfo.iIcon;
								    treeNode.ForeColor = System.Drawing.Color.LightSteelBlue;
							    }
							    else
							    {
								    System.Windows.Forms.TreeNode treeNode = tnNode.Nodes.Add(Strings.Mid(folderArray[i], slashPos + 1, Strings.Len(folderArray[i])));
								    treeNode.ImageIndex = lpFileInfo.iIcon;
								    treeNode.SelectedImageIndex = lpFileInfo.iIcon;
							    }
							    mWinAPI.DestroyIcon(lpFileInfo.hIcon.ToInt32());
						    }
					    }
				    }
			    }
		    }
		}

		/// <summary>
		/// The node's tree path goes through mStrings.GetUNCExplorerPath to get a folder path.
		/// Children are added only when that folder exists, with a wait cursor shown during the
		/// work.
		/// </summary>
		private void cNavigator_BeforeExpand(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
		{
			bool bExists = false;
			string stPath = mStrings.GetUNCExplorerPath(e.Node.FullPath);
			bExists = System.IO.Directory.Exists(stPath);
			if (bExists)
			{
				BeginUpdate();
				Cursor = Cursors.WaitCursor;
				AddFolders(e.Node, stPath);
				EndUpdate();
				Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Fills the grandchildren of tnNode by enumerating the subfolders of each direct child.
		/// stPath is tnNode's folder and must end with a separator, because the child's text and
		/// "\" are appended to it. Sorted = true keeps the added nodes alphabetical.
		/// </summary>
		public void AddFolders(System.Windows.Forms.TreeNode tnNode, string stPath)
		{
		    int findHandle;
		    int result;
		    mWinAPI.SHFILEINFO lpFileInfo;
		    System.Windows.Forms.TreeNode tnTreeNode, tnFolderNode;
		    mWinAPI.WIN32_FIND_DATA lwfdData = new mWinAPI.WIN32_FIND_DATA();
		    lpFileInfo = new mWinAPI.SHFILEINFO();
		    int uFlags = 17408;
		    BeginUpdate();
		    Sorted = true;
		    foreach (System.Windows.Forms.TreeNode node in tnNode.Nodes)
		    {
		        tnTreeNode = node;
		        // The inner body runs only when a child already has nodes, and then LastNode.Index
		        // is at least 0. The method therefore ends at the first populated child, so
		        // repeated expansions don't add the same folders twice.
		        foreach (System.Windows.Forms.TreeNode subNode in tnTreeNode.Nodes)
		        {
		            if (tnTreeNode.LastNode.Index >= 0)
		            {
		                EndUpdate();
		                return;
		            }
		        }
		        string stFilePath = mStrings.GetUNCExplorerPath(tnTreeNode.FullPath) + "*.*";
		        findHandle = mWinAPI.FindFirstFile(ref stFilePath, ref lwfdData);
		        // A child whose folder can't be enumerated returns handle -1 and is skipped, while
		        // the remaining children are still scanned.
		        if (findHandle == -1)
		        {
		            continue;
		        }
		        do
		        {
		            if ((lwfdData.dwFileAttributes & 16) != 0 && !(Operators.CompareString(lwfdData.cFileName, ".", false) == 0) && !(Operators.CompareString(lwfdData.cFileName, "..", false) == 0))
		            {
		                checked
		                {
		                    // iIcon is preset to 4 before each lookup, and the same SHFILEINFO is
		                    // reused for every folder.
		                    lpFileInfo.iIcon = 4;
		                    stFilePath = stPath + tnTreeNode.Text + "\\" + lwfdData.cFileName;
		                    mWinAPI.SHGetFileInfo(ref stFilePath, 0, ref lpFileInfo, System.Runtime.InteropServices.Marshal.SizeOf(lpFileInfo), uFlags);
		                    tnFolderNode = tnNode.Nodes[tnTreeNode.Index].Nodes.Add(lwfdData.cFileName);
		                    // This follows the same rule as AddRootFolders: any attribute value
		                    // other than exactly 16 draws the folder lighter.
		                    if (lwfdData.dwFileAttributes != 16)
		                    {
		                        tnFolderNode.ImageIndex = lpFileInfo.iIcon;
		                        tnFolderNode.SelectedImageIndex = lpFileInfo.iIcon;
		                        tnFolderNode.ForeColor = System.Drawing.Color.LightSteelBlue;
		                    }
		                    else
		                    {
		                        tnFolderNode.ImageIndex = lpFileInfo.iIcon;
		                        tnFolderNode.SelectedImageIndex = lpFileInfo.iIcon;
		                    }
		                    mWinAPI.DestroyIcon(lpFileInfo.hIcon.ToInt32());
		                }
		            }
		            result = mWinAPI.FindNextFile(findHandle, ref lwfdData);
		        }
		        while (result != 0);
		        // Each child's search handle is closed before the next child is scanned.
		        result = mWinAPI.FindClose(findHandle);
		    }
		    EndUpdate();
		}
	}
}
