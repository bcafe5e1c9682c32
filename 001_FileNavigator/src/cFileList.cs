/*
 * Fills a ListView with one folder's contents: a first row marking a root or parent entry, then
 * sorted subfolder rows, then sorted file rows with a formatted size column.
 * Directory.GetDirectories and GetFiles size two arrays, and Win32 FindFirstFile/FindNextFile
 * passes write plain names into them. After sorting, each array becomes rows, and the folder and
 * listed-file counts go to the shared mVariables fields.
 */
using System;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace FileNavigator
{
	public class cFileList : System.Windows.Forms.ListView
	{
		/// <summary>
		/// stPath is joined directly to "*.*" and to stPattern, so it must end with a separator;
		/// for example "C:\Data\" gives "C:\Data\*.*". cntArray[0] counts folders written and
		/// cntArray[1] counts files.
		/// </summary>
		public void ListFiles(string stPath, string stPattern)
		{
		    ListViewItem item;
		    int fileIndex;
		    int findHandle, result;
            String[] folderArray, fileArray;
		    short[] cntArray = new short[3];
            folderArray = System.IO.Directory.GetDirectories(stPath);
            fileArray = System.IO.Directory.GetFiles(stPath);
            short[] indexArray = new short[3];
            // BeginUpdate pairs with the EndUpdate at the end, so the clear and all the adds
            // repaint once.
            BeginUpdate();
            Items.Clear();
            System.IO.DirectoryInfo parentDirectoryInfo = System.IO.Directory.GetParent(stPath);
            // GetParent returns null for a root such as "C:\", which gets its own first row and
            // colors.
            if (parentDirectoryInfo == null)
            {
                item = Items.Add("Root Folder..");
                item.ForeColor = System.Drawing.Color.WhiteSmoke;
                item.BackColor = System.Drawing.Color.SteelBlue;
            }
            else
            {
                item = Items.Add("Up Dir..");
                item.BackColor = System.Drawing.Color.LightBlue;
            }


			mWinAPI.WIN32_FIND_DATA lwfdData = new mWinAPI.WIN32_FIND_DATA();
			string stFilePath = stPath + "*.*";
			findHandle = mWinAPI.FindFirstFile(ref stFilePath, ref lwfdData);
			if (findHandle != -1)
			{
				do
				{
					// Bit 16 of dwFileAttributes marks a directory, and "." and ".." are skipped,
					// so only real subfolder names are stored.
					if (!(Operators.CompareString(lwfdData.cFileName, ".", false) == 0) && !(Operators.CompareString(lwfdData.cFileName, "..", false) == 0) && (lwfdData.dwFileAttributes & 16) != 0)
					{
						folderArray[cntArray[0]] = lwfdData.cFileName;
						cntArray[0] = checked((short)(cntArray[0] + 1));
					}
					result = mWinAPI.FindNextFile(findHandle, ref lwfdData);
				}
				while (result != 0);
				result = mWinAPI.FindClose(findHandle);
			}
			stFilePath = stPath + stPattern;
			findHandle = mWinAPI.FindFirstFile(ref stFilePath, ref lwfdData);
			if (findHandle != -1)
			{
				do
				{
					if (!(Operators.CompareString(lwfdData.cFileName, ".", false) == 0) && !(Operators.CompareString(lwfdData.cFileName, "..", false) == 0) && (lwfdData.dwFileAttributes & 16) == 0)
					{
						if (lwfdData.cFileName.Length > 0)
						{
							// Each entry becomes the name, "¬", then the 64-bit size built from
							// the high and low halves; high 1 and low 0 give 4294967296, written
							// "4,294,967,296".
							fileArray[cntArray[1]] = lwfdData.cFileName + "¬" + Strings.Format(((long)(uint)lwfdData.nFileSizeHigh << 32) | (uint)lwfdData.nFileSizeLow, "#,0");
						}
						cntArray[1] = checked((short)(cntArray[1] + 1));
					}
					result = mWinAPI.FindNextFile(findHandle, ref lwfdData);
				}
				while (result != 0);
				result = mWinAPI.FindClose(findHandle);
			}

			Array.Sort(folderArray);
			Array.Sort(fileArray);
            mVariables.FOLDER_COUNT = folderArray.Length;
            fileIndex = 0;
            cntArray[0] = 0;
            for (short lastFolder = checked((short)Information.UBound(folderArray, 1)); cntArray[0] <= lastFolder; cntArray[0] = checked((short)(cntArray[0] + 1)))
            {
                item = Items.Add(folderArray[cntArray[0]], 4);
                stFilePath = stPath + folderArray[cntArray[0]];
                // Any attribute besides plain directory (16), such as hidden or read-only added to
                // it, draws the folder in a lighter color.
                if (mWinAPI.GetFileAttributes(ref stFilePath) != 16)
                {
                    item.ForeColor = System.Drawing.Color.LightSteelBlue;
                }
                System.Windows.Forms.ListViewItem.ListViewSubItemCollection subItems = item.SubItems;
                subItems.Add("File Folder");
                subItems.Add("");
                subItems.Add("00/00/0000 00:00:00");
            }
            cntArray[0] = 0;
            for (short lastFile = checked((short)Information.UBound(fileArray, 1)); cntArray[0] <= lastFile; cntArray[0] = checked((short)(cntArray[0] + 1)))
            {
                // InStr is 1-based and returns 0 when "¬" is missing, so only entries with a name
                // before the separator become rows; "a.txt¬1,024" gives 6, so the name is "a.txt"
                // and the size is "1,024".
                indexArray[0] = checked((short)Strings.InStr(fileArray[cntArray[0]], "¬", Microsoft.VisualBasic.CompareMethod.Binary));
                if (indexArray[0] > 1)
                {
                    fileIndex = checked(fileIndex + 1);
                    item = Items.Add(Strings.Mid(fileArray[cntArray[0]], 1, checked(indexArray[0] - 1)), 3);
                    System.Windows.Forms.ListViewItem.ListViewSubItemCollection subItems2 = item.SubItems;
                    subItems2.Add("Aplication Type");
                    subItems2.Add(Strings.Mid(fileArray[cntArray[0]], checked(indexArray[0] + 1), Strings.Len(fileArray[cntArray[0]])));
                    subItems2.Add("00/00/0000 00:00:00");
                }
            }
            // FILE_COUNT counts only the rows added here, while FOLDER_COUNT is the array length.
            mVariables.FILE_COUNT = fileIndex;
            EndUpdate();
		}
	}
}
