using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace FileNavigator
{
	[StandardModule]
	internal sealed class mStrings
	{
		/// <summary>
		/// Turns a tree path into a folder path that ends with "\". The "(C:)" of a drive label
		/// gives the drive and drops what stands before it, so "My Computer\Local Disk (C:)\Windows"
		/// gives "C:\Windows\". A path with no drive label stays as it is.
		/// </summary>
		public static string GetUNCExplorerPath(string stPath)
		{
			int colonPos = Strings.InStr(stPath, ":)", CompareMethod.Binary);
			if (colonPos > 2 && Operators.CompareString(Strings.Mid(stPath, checked(colonPos - 2), 1), "(", false) == 0)
			{
				stPath = Strings.Mid(stPath, checked(colonPos - 1), 2) + Strings.Mid(stPath, checked(colonPos + 2));
			}
			return stPath + "\\";
		}
	}
}
