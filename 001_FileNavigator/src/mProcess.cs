/*
 * Opens a file with its associated program through ShellExecute's "open" verb and reports known
 * failure codes in message boxes. When the file type has no association, it starts the shell's
 * Open With dialog instead.
 */
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;

namespace FileNavigator
{
	/// <summary>
	/// This is a standard module, so its members are used without an instance, like a VB module.
	/// </summary>
	[StandardModule]
	internal sealed class mProcess
	{
		/// <summary>
		/// ShellExecute's error codes. ERROR_FILE_NOT_FOUND and SE_ERR_FNF share 2, and
		/// ERROR_PATH_NOT_FOUND and SE_ERR_PNF share 3; the switch below uses the ERROR_ names.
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
		/// inHandle is passed to ShellExecute as the owner window and stFolderPath as the working
		/// directory. The result is matched against the constants above. Any value not listed,
		/// including the values above 32 that signal success, shows no message.
		/// </summary>
		public static void ExecuteApplication(int inHandle, string stFilePath, string stFolderPath)
		{
			string stOperation = "open";
			string stParameters = null;
			long result = mWinAPI.ShellExecute(inHandle, ref stOperation, ref stFilePath, ref stParameters, ref stFolderPath, 1);
			switch (result)
			{
			case ERROR_BAD_FORMAT:
				MessageBox.Show("The .exe file is invalid (non-Microsoft Win32® .exe or error in .exe image).", "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				break;
			case ERROR_FILE_NOT_FOUND:
				MessageBox.Show("The specified file was not found.", "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				break;
			case ERROR_PATH_NOT_FOUND:
				MessageBox.Show("The specified path was not found.", "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				break;
			case SE_ERR_ACCESSDENIED:
				MessageBox.Show("The operating system denied access to the specified file.", "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				break;
			case SE_ERR_ASSOCINCOMPLETE:
				MessageBox.Show("The file name association is incomplete or invalid.", "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				break;
			case SE_ERR_DDEBUSY:
				MessageBox.Show("The Dynamic Data Exchange (DDE) transaction could not be completed because other DDE transactions were being processed.", "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				break;
			case SE_ERR_DDEFAIL:
				MessageBox.Show("The DDE transaction failed.", "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				break;
			case SE_ERR_DDETIMEOUT:
				MessageBox.Show("The DDE transaction could not be completed because the request timed out.", "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				break;
			case SE_ERR_DLLNOTFOUND:
				MessageBox.Show("The specified dynamic-link library (DLL) was not found.", "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				break;
			// With no association, RUNDLL32 runs shell32.dll's OpenAs_RunDLL entry with the file
			// path, which shows the Open With dialog. The null operation makes ShellExecute use
			// the default verb.
			case SE_ERR_NOASSOC:
			{
				string lpOperation = null;
				string lpFile = "RUNDLL32.exe";
				string lpParameters = "shell32.dll, OpenAs_RunDLL " + stFilePath;
				// The retry's result is stored but not checked against the error cases, so a
				// failure here shows no message.
				result = mWinAPI.ShellExecute(inHandle, ref lpOperation, ref lpFile, ref lpParameters, ref stFolderPath, 1);
				break;
			}
			case SE_ERR_OOM:
				MessageBox.Show("There was not enough memory to complete the operation.", "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				break;
			case SE_ERR_SHARE:
				MessageBox.Show("A sharing violation occurred.", "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				break;
			}
		}
	}
}
