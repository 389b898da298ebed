using System;
using System.Runtime.InteropServices;

namespace VALVOBEX.QuickView
{
	/// <summary>
	/// Host class for the necessary unmanage code imports.
	/// </summary>
	public class Win32Imports 
	{
		[DllImport("version.dll", EntryPoint="GetFileVersionInfo")]
		public static extern bool GetFileVersionInfo(string sFileName, 
													 int handle, 
													 int size, 
													 byte[] infoBuffer);

		/// <summary>
		/// The handle is returned through an out parameter, and the matching GetFileVersionInfo
		/// call takes it as its handle argument.
		/// </summary>
		[DllImport("version.dll", EntryPoint="GetFileVersionInfoSize")]
		public static extern int GetFileVersionInfoSize(string sFileName, out int handle);

		// The value points into pBlock, so it is read with Marshal.PtrToStringAnsi and never freed.
		[DllImport("version.dll", EntryPoint="VerQueryValue")]
		public static extern bool VerQueryValue(byte[] pBlock, 
												 string pSubBlock, 
												 out IntPtr pValue,
												 out uint len);

		// This version of version query is used when the block is not a string.
		[DllImport("version.dll", EntryPoint="VerQueryValue")]
		public static extern unsafe bool VerQueryValue(byte[] pBlock,
														 string pSubBlock,
														 out short *pValue,
														 out uint len);

	} //end Win32Import

	public partial class FileVersion
	{

		/// <summary>
		/// Specify a file and a minimal expected version for the file as 
		/// input and returns a boolean indicating whether the file specified is older than the expected.
		/// </summary>
		/// <param name="fileName">The full name and path of the file in which to see if it is older than the specified version.</param>
		/// <param name="minMajor">The minimum expected Major version number</param>
		/// <param name="minMinor">The minimum expected Minor version number</param>
		/// <param name="minRevision">The minimum expected Revision version number</param>
		/// <param name="minBuild">The minimum exptected Build version number</param>
		/// <returns>True if the version of the file is older than that specified, false otherwise.</returns>
		static public bool IsOldVersion(string fileName, int minMajor, int minMinor, int minRevision, int minBuild)
		{
			int major = 0;
			int minor = 0;
			int revision = 0;
			int build = 0;
			bool retVal = false;

			try
			{
				string version = GetVersion( fileName );
				if (version.Length > 0)
				{
					string[] versions = version.Split(',');
					if (versions.GetUpperBound(0) != 3)
					{
						versions = version.Split('.');
					}
					if (versions.GetUpperBound(0) == 3)
					{
						// Parts with spaces around them, such as "1, 2, 3, 4", still parse because
						// int.Parse allows leading and trailing white space; a part with any other
						// non-digit text throws.
						major = int.Parse( versions[0] );
						minor = int.Parse( versions[1] );
						revision = int.Parse( versions[2] );
						build = int.Parse( versions[3] );

						bool majorCheck = (major >= minMajor);
						bool minorCheck = (minor >= minMinor);
						bool revisionCheck = (revision >= minRevision);
						bool buildCheck = (build >= minBuild);

						if (major > minMajor)
						{
							minorCheck = true;
							revisionCheck = true;
							buildCheck = true;
						}

						if ( majorCheck )
						{
							if (minor > minMinor)
							{
								revisionCheck = true;
								buildCheck = true;
							}
							if ( minorCheck && (revision > minRevision))
							{
								buildCheck = true;
							}
						}
						// A part below its minimum marks the file as old unless a part before it is
						// above its minimum; a version string that is empty or does not have four
						// parts leaves retVal false.
						if ( (!majorCheck) || (!minorCheck) || (!revisionCheck) || (!buildCheck) )
						{
							retVal = true;
						}
					}
				}
			}
			catch
			{
				// Assume error. Return true (indicating that the version of the file could be out of date ).
				retVal = true;
			}
			return retVal;
		}
	} // end FileVersion
}
