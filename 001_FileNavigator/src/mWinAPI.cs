/*
 * Declares the Windows entry points and structs used to walk folders, classify files and drives,
 * read shell icon and type information, and start files. A handle from FindFirstFile is passed to
 * FindNextFile until that returns zero, and then to FindClose. Every struct and string keeps the
 * ANSI layout the "A" entry points expect.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.VisualBasic.CompilerServices;

namespace FileNavigator
{
	/// <summary>
	/// Windows API declarations, in the form that VB's Declare statements compile to: ANSI entry
	/// points, and strings passed by reference marshalled as VBByRefStr.
	/// </summary>
	[StandardModule]
	internal sealed class mWinAPI
	{
		/// <summary>
		/// Sequential ANSI layout makes the field order and sizes match the native record, and each
		/// ByValTStr string becomes a fixed inline char buffer.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		public struct WIN32_FIND_DATA
		{
			public int dwFileAttributes;
			public System.Runtime.InteropServices.ComTypes.FILETIME ftCreationTime;
			public System.Runtime.InteropServices.ComTypes.FILETIME ftLastAccessTime;
			public System.Runtime.InteropServices.ComTypes.FILETIME ftLastWriteTime;
			/// <summary>
			/// The size comes in two 32-bit halves, high times 2^32 plus low: 5,000,000,000 bytes
			/// arrives as high 1 and low 705,032,704, and the low half must be read as unsigned.
			/// </summary>
			public int nFileSizeHigh;
			public int nFileSizeLow;
			public int dwReserved0;
			public int dwReserved1;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
			public string cFileName;
			/// <summary>
			/// Holds the 8.3 short name, 14 chars with its null.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
			public string cAlternate;
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		public struct SHFILEINFO
		{
			public IntPtr hIcon;
			/// <summary>
			/// With the SYSICONINDEX flag, this receives the file's index in the system image list.
			/// </summary>
			public int iIcon;
			public int dwAttributes;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
			public string szDisplayName;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
			public string szTypeName;
		}

		public enum SHGFI
		{
			SYSICONINDEX = 0x4000
		}

		/// <summary>
		/// VBByRefStr passes the pattern as a writable ANSI buffer. The returned search handle must
		/// reach FindClose.
		/// </summary>
		[DllImport("kernel32", CharSet = CharSet.Ansi, EntryPoint = "FindFirstFileA", ExactSpelling = true, SetLastError = true)]
		public static extern int FindFirstFile([MarshalAs(UnmanagedType.VBByRefStr)] ref string lpFileName, ref WIN32_FIND_DATA lpFindFileData);

		/// <summary>
		/// Returns nonzero for each further entry and zero when the search is done.
		/// </summary>
		[DllImport("kernel32", CharSet = CharSet.Ansi, EntryPoint = "FindNextFileA", ExactSpelling = true, SetLastError = true)]
		public static extern int FindNextFile(int hFindFile, ref WIN32_FIND_DATA lpFindFileData);

		[DllImport("kernel32", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
		public static extern int FindClose(int hFindFile);

		[DllImport("kernel32", CharSet = CharSet.Ansi, EntryPoint = "GetFileAttributesA", ExactSpelling = true, SetLastError = true)]
		public static extern int GetFileAttributes([MarshalAs(UnmanagedType.VBByRefStr)] ref string lpFileName);

		[DllImport("kernel32", CharSet = CharSet.Ansi, EntryPoint = "GetDriveTypeA", ExactSpelling = true, SetLastError = true)]
		public static extern int GetDriveType([MarshalAs(UnmanagedType.VBByRefStr)] ref string nDrive);

		/// <summary>
		/// cbFileInfo must be the marshalled size of SHFILEINFO, and uFlags takes SHGFI values.
		/// </summary>
		[DllImport("shell32", CharSet = CharSet.Ansi, EntryPoint = "SHGetFileInfoA", ExactSpelling = true, SetLastError = true)]
		public static extern IntPtr SHGetFileInfo([MarshalAs(UnmanagedType.VBByRefStr)] ref string pszPath, int dwFileAttributes, ref SHFILEINFO psfi, int cbFileInfo, int uFlags);

		/// <summary>
		/// Private, so it is reached through the ShellExecute wrapper below.
		/// </summary>
		[DllImport("shell32", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
		private static extern int ShellExecuteA(int hwnd, string lpOperation, string lpFile, string lpParameters, string lpDirectory, int nShowCmd);

		/// <summary>
		/// Callers pass null strings, which VBByRefStr can't marshal under Mono, so the strings go
		/// to ShellExecuteA by value: a null passes NULL.
		/// </summary>
		public static int ShellExecute(int hwnd, ref string lpOperation, ref string lpFile, ref string lpParameters, ref string lpDirectory, int nShowCmd)
		{
			// The ref strings are only read: nothing ShellExecuteA does is written back to the
			// caller.
			return ShellExecuteA(hwnd, lpOperation, lpFile, lpParameters, lpDirectory, nShowCmd);
		}

		[DllImport("user32", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
		public static extern int DestroyIcon(int hIcon);
	}
}
