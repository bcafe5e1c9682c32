using Microsoft.VisualBasic.CompilerServices;

namespace FileNavigator
{
	[StandardModule]
	internal sealed class mVariables
	{
		/// <summary>
		/// Written by cFileList.ListFiles: all folders of the listed folder, and the file rows.
		/// </summary>
		public static int FOLDER_COUNT;

		public static int FILE_COUNT;

		/// <summary>
		/// The letters of the remote drives that cNavigator.AddLogicalDrives found, e.g. "YZ".
		/// </summary>
		public static string NETWORK_OBJECTS = "";
	}
}
