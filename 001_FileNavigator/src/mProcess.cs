using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;

namespace FileNavigator
{
	[StandardModule]
	internal sealed class mProcess
	{
		/// <summary>
		/// Some names share a value (2 and 3), so the switch below matches on numbers, not on these
		/// names.
		/// </summary>
		private const long ERROR_BAD_FORMAT = 11L;

		private const long ERROR_FILE_NOT_FOUND = 2L;

		private const long ERROR_PATH_NOT_FOUND = 3L;

		private const long SE_ERR_ACCESSDENIED = 5L;

		private const long SE_ERR_ASSOCINCOMPLETE = 27L;

		private const long SE_ERR_DDEBUSY = 30L;

		private const long SE_ERR_DDEFAIL = 29L;

		private const long SE_ERR_DDETIMEOUT = 28L;

		private const long SE_ERR_DLLNOTFOUND = 32L;

		private const long SE_ERR_FNF = 2L;

		private const long SE_ERR_NOASSOC = 31L;

		private const long SE_ERR_OOM = 8L;

		private const long SE_ERR_PNF = 3L;

		private const long SE_ERR_SHARE = 26L;

		/// <summary>
		/// Opens the file with its associated program, using stFolderPath as the working directory
		/// and a normal window (1). ShellExecute returns a value above 32 on success; any code not
		/// listed below shows no message.
		/// </summary>
		public static void ExecuteApplication(int inHandle, string stFilePath, string stFolderPath)
		{
			int handle = inHandle;
			string stOperation = "open";
			string stParameters = null;
			int num = mWinAPI.ShellExecute(handle, ref stOperation, ref stFilePath, ref stParameters, ref stFolderPath, 1);
			switch (num)
			{
			case 11:
				MessageBox.Show("The .exe file is invalid (non-Microsoft Win32® .exe or error in .exe image).", "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				break;
			case 2:
				MessageBox.Show("The specified file was not found.", "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				break;
			case 3:
				MessageBox.Show("The specified path was not found.", "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				break;
			case 5:
				MessageBox.Show("The operating system denied access to the specified file.", "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				break;
			case 27:
				MessageBox.Show("The file name association is incomplete or invalid.", "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				break;
			case 30:
				MessageBox.Show("The Dynamic Data Exchange (DDE) transaction could not be completed because other DDE transactions were being processed.", "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				break;
			case 29:
				MessageBox.Show("The DDE transaction failed.", "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				break;
			case 28:
				MessageBox.Show("The DDE transaction could not be completed because the request timed out.", "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				break;
			case 32:
				MessageBox.Show("The specified dynamic-link library (DLL) was not found.", "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				break;
			// 31 means no program is associated with the file type, so rundll32 shows the system
			// "Open With" dialog for the file instead of an error message.
			case 31:
			{
				int handle2 = inHandle;
				string lpOperation = null;
				string lpFile = "RUNDLL32.exe";
				string lpParameters = "shell32.dll, OpenAs_RunDLL " + stFilePath;
				num = mWinAPI.ShellExecute(handle2, ref lpOperation, ref lpFile, ref lpParameters, ref stFolderPath, 1);
				break;
			}
			case 8:
				MessageBox.Show("There was not enough memory to complete the operation.", "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				break;
			case 26:
				MessageBox.Show("A sharing violation occurred.", "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				break;
			}
		}
	}
}
