using System.IO;
using System.Runtime.InteropServices;

namespace Stubs
{
	/// <summary>
	/// Stand-in for the COM class Scripting.FileSystemObject, which Windows alone has. VB's
	/// CreateObject finds it by its ProgId. A drive is ready when its root folder is there.
	/// </summary>
	[ComVisible(true), ProgId("Scripting.FileSystemObject")]
	public class FileSystemObject
	{
		public Drive GetDrive(string DriveSpec)
		{
			return new Drive(DriveSpec);
		}
	}

	public class Drive
	{
		private readonly string stRootPath;

		public Drive(string stDriveSpec)
		{
			stRootPath = stDriveSpec.Replace('\\', '/');
		}

		public bool IsReady
		{
			get { return Directory.Exists(stRootPath); }
		}
	}
}
