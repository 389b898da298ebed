using System;
using System.Diagnostics;

namespace VALVOBEX.QuickView
{
	/// <summary>
	/// Opens a file or an internet address with the desktop's program for it
	/// </summary>
	public class ShellExecute
	{
		private string path = string.Empty;

		public string Path {get{return path;}
							set{path = value;}}

		/// <summary>
		/// Throws when the path cannot be opened
		/// </summary>
		public void Execute()
		{
			// The shell takes "www." names as web addresses
			string target = path.StartsWith("www.") ? "http://" + path : path;
			if (Environment.OSVersion.Platform == PlatformID.Unix)
			{
				ProcessStartInfo psi = new ProcessStartInfo("xdg-open", "\"" + target + "\"");
				psi.UseShellExecute = false;
				Process.Start(psi).Dispose();
			}
			else
			{
				Process.Start(target).Dispose();
			}
		}
	}
}
