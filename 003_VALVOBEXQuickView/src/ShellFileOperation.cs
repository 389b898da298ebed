using System;
using System.IO;

namespace VALVOBEX.QuickView
{
	/// <summary>
	/// Copies, moves or deletes files and folders, one destination per source. The work is done
	/// with System.IO and no dialog is shown: an existing destination file is replaced, a copy onto
	/// itself gets a "Copy of" name, and a failed item does not stop the others.
	/// </summary>
	public class ShellFileOperation
	{
		public enum FileOperations
		{
			FO_MOVE   = 1,
			FO_COPY   = 2,
			FO_DELETE = 3
		}

		public FileOperations Operation = FileOperations.FO_COPY;
		public IntPtr OwnerWindow = IntPtr.Zero;
		public string[] SourceFiles = null;
		public string[] DestFiles = null;

		/// <summary>
		/// Does the operation; returns true when every source was done.
		/// </summary>
		public bool DoOperation()
		{
			bool done = true;
			for (int i = 0; i < SourceFiles.Length; i++)
			{
				string source = SourceFiles[i].TrimEnd('\\', '/');
				try
				{
					if (Operation == FileOperations.FO_DELETE)
					{
						if (Directory.Exists(source))
							Directory.Delete(source, true);
						else
							File.Delete(source);
						continue;
					}
					string dest = DestFiles[i];
					if (Path.GetFullPath(dest) == Path.GetFullPath(source))
					{
						if (Operation == FileOperations.FO_MOVE)
							continue;
						dest = CopyName(dest);
					}
					if (Operation == FileOperations.FO_COPY)
						Copy(source, dest);
					else if (Directory.Exists(source))
					{
						Copy(source, dest);
						Directory.Delete(source, true);
					}
					else
					{
						if (File.Exists(dest))
							File.Delete(dest);
						File.Move(source, dest);
					}
				}
				catch
				{
					done = false;
				}
			}
			return done;
		}

		/// <summary>
		/// Copies a file, or a folder with all it holds.
		/// </summary>
		private static void Copy(string source, string dest)
		{
			if (!Directory.Exists(source))
			{
				File.Copy(source, dest, true);
				return;
			}
			Directory.CreateDirectory(dest);
			foreach (string entry in Directory.GetFileSystemEntries(source))
				Copy(entry, Path.Combine(dest, Path.GetFileName(entry)));
		}

		/// <summary>
		/// Returns a free name "Copy of name", "Copy (2) of name", ... in the folder of path.
		/// </summary>
		private static string CopyName(string path)
		{
			string folder = Path.GetDirectoryName(path);
			string name = Path.GetFileName(path);
			string newPath = Path.Combine(folder, "Copy of " + name);
			for (int n = 2; File.Exists(newPath) || Directory.Exists(newPath); n++)
				newPath = Path.Combine(folder, "Copy (" + n + ") of " + name);
			return newPath;
		}
	}
}
