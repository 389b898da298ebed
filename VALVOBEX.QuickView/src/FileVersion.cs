using System;
using System.Runtime.InteropServices;

namespace VALVOBEX.QuickView
{
	public partial class FileVersion
	{
		/// <summary>
		/// Returns the FileVersion text of the file's version resource (e.g. "2.0.4.14" or "2, 0, 4, 14"),
		/// or an empty string when the file has none.
		/// </summary>
		/// <param name="fileName">The full name and path of the file.</param>
		static public unsafe string GetVersion(string fileName)
		{
			int handle;
			int size = Win32Imports.GetFileVersionInfoSize(fileName, out handle);
			if (size == 0)
				return "";

			byte[] buffer = new byte[size];
			// The translation pointer points into buffer, so it stays pinned while it is read.
			GCHandle pin = GCHandle.Alloc(buffer, GCHandleType.Pinned);
			try
			{
				short* translation;
				uint len;
				IntPtr version;
				if (!Win32Imports.GetFileVersionInfo(fileName, handle, size, buffer))
					return "";
				if (!Win32Imports.VerQueryValue(buffer, @"\VarFileInfo\Translation", out translation, out len) || len < 4)
					return "";

				// The string table is named by language and code page, e.g. "040904B0".
				string subBlock = String.Format(@"\StringFileInfo\{0:X4}{1:X4}\FileVersion", (ushort)translation[0], (ushort)translation[1]);
				if (!Win32Imports.VerQueryValue(buffer, subBlock, out version, out len) || version == IntPtr.Zero)
					return "";
				return Marshal.PtrToStringAnsi(version);
			}
			finally
			{
				pin.Free();
			}
		}
	}
}
