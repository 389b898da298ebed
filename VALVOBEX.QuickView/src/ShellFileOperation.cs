using System;
using System.IO;
using System.Windows.Forms;

namespace VALVOBEX.QuickView
{
	/// <summary>
	/// Copies, moves or deletes files and folders, one destination per source. The work is done
	/// with System.IO. With an owner window it asks there, as the shell does, once before deleting
	/// and before replacing each existing file (No skips that file); a copy onto itself gets a
	/// "Copy of" name, and a failed item does not stop the others.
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
			if (Operation == FileOperations.FO_DELETE && !Ask("msgDeleteFiles", String.Join(", ", SourceFiles)))
				return false;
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
						done &= Copy(source, dest);
					else if (Directory.Exists(source))
					{
						// A folder with a skipped file stays where it was
						if (Copy(source, dest))
							Directory.Delete(source, true);
						else
							done = false;
					}
					else if (!File.Exists(dest) || Ask("msgReplaceFile", dest))
					{
						if (File.Exists(dest))
							File.Delete(dest);
						File.Move(source, dest);
					}
					else
						done = false;
				}
				catch
				{
					done = false;
				}
			}
			return done;
		}

		/// <summary>
		/// Copies a file, or a folder with all it holds; returns false when a file was skipped.
		/// </summary>
		private bool Copy(string source, string dest)
		{
			if (!Directory.Exists(source))
			{
				if (File.Exists(dest) && !Ask("msgReplaceFile", dest))
					return false;
				File.Copy(source, dest, true);
				return true;
			}
			Directory.CreateDirectory(dest);
			bool copied = true;
			foreach (string entry in Directory.GetFileSystemEntries(source))
				copied &= Copy(entry, Path.Combine(dest, Path.GetFileName(entry)));
			return copied;
		}

		/// <summary>
		/// Asks the question of the language file on the owner window; without one it answers yes.
		/// </summary>
		private bool Ask(string key, string name)
		{
			return OwnerWindow == IntPtr.Zero || MessageBox.Show(Control.FromHandle(OwnerWindow),
				String.Format(ThermaResources.GetResourceString(key), name), ThermaResources.GetAppName(),
				MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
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
