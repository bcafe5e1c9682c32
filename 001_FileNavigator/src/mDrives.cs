/*
 * Drive helpers: one packs all logical drive roots into a single string, and the other asks the
 * COM Scripting.FileSystemObject whether a drive is ready.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace FileNavigator
{
	internal static class mDrives
	{
		/// <summary>
		/// Roots are joined without separators, so "C:\" and "D:\" give "C:\D:\", the
		/// three-character layout that cNavigator steps through.
		/// </summary>
		public static string GetLogicalDrives()
		{
			string[] driveArray = System.IO.Directory.GetLogicalDrives();
			string stLogicalDrives = "";
			for (int i = 0; i < driveArray.Length; i = checked(i + 1))
			{
				stLogicalDrives += driveArray[i];
			}
			return stLogicalDrives;
		}

		/// <summary>
		/// Uses late binding to call GetDrive and then IsReady. Returns "R" when IsReady is true
		/// and "N" otherwise, including when any late-bound call throws.
		/// </summary>
		public static string IsDriveReady(string stDrivePath)
		{
			object obj = RuntimeHelpers.GetObjectValue(Interaction.CreateObject("Scripting.FileSystemObject", ""));
			try
			{
				object[] array = new object[1] { stDrivePath };
				object[] array2 = array;
				bool[] array3 = new bool[1] { true };
				object objectValue = RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(obj, null, "GetDrive", array, null, null, array3));
				// The copy-back flag lets late binding write a changed argument back into
				// stDrivePath.
				if (array3[0])
				{
					stDrivePath = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(array2[0]), typeof(string));
				}
				object objectValue2 = RuntimeHelpers.GetObjectValue(objectValue);
				if (Conversions.ToBoolean(NewLateBinding.LateGet(objectValue2, null, "IsReady", new object[0], null, null, null)))
				{
					return "R";
				}
				return "N";
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				ProjectData.ClearProjectError();
			}
			{
				return "N";
			}
		}
	}
}
