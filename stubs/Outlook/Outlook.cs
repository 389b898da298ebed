// Stand-in for the mail program's interop assembly (Microsoft.Office.Interop.Outlook): the members
// Emailer calls. Explorer.Display shows the program's inbox window (one per process); MailItem.Display
// opens a new-mail window that lists its attachments. When the environment variable
// QUICKVIEW_MAIL_LOG names a file, each opened mail and each attachment is appended to it as a line.
using System;
using System.IO;
using System.Windows.Forms;

namespace Microsoft.Office.Interop.Outlook
{
	public enum OlDefaultFolders { olFolderDeletedItems = 3, olFolderOutbox = 4, olFolderSentMail = 5, olFolderInbox = 6 }
	public enum OlItemType { olMailItem = 0 }
	public enum OlAttachmentType { olByValue = 1, olByReference = 4, olEmbeddeditem = 5 }

	public interface Application
	{
		NameSpace GetNamespace(string Type);
		/// <summary>
		/// CreateItem ignores ItemType and always returns a new MailItem, whereas Outlook creates
		/// an item of the kind that is asked for.
		/// </summary>
		object CreateItem(OlItemType ItemType);
	}

	public class ApplicationClass : Application
	{
		public NameSpace GetNamespace(string Type)
		{
			if (Type != "MAPI") throw new ArgumentException(Type);
			return new NameSpace();
		}

		public object CreateItem(OlItemType ItemType)
		{
			return new MailItem();
		}
	}

	public class NameSpace
	{
		public MAPIFolder GetDefaultFolder(OlDefaultFolders FolderType)
		{
			return new MAPIFolder(FolderType.ToString().Substring(8));
		}
	}

	public class MAPIFolder
	{
		private string name;

		internal MAPIFolder(string name)
		{
			this.name = name;
		}

		public Explorer GetExplorer(object DisplayMode)
		{
			return new Explorer(name);
		}
	}

	public class Explorer
	{
		private static Form window;
		private string folder;

		internal Explorer(string folder)
		{
			this.folder = folder;
		}

		public void Display()
		{
			if (window == null || window.IsDisposed)
			{
				window = new Form();
				window.Size = new System.Drawing.Size(400, 300);
				window.Show();
			}
			window.Text = folder + " - Mail";
			window.Activate();
		}
	}

	public class MailItem
	{
		private Form window;
		private ListBox list = new ListBox();
		private Attachments attachments;

		internal MailItem()
		{
			attachments = new Attachments(this);
		}

		public Attachments Attachments
		{
			get { return attachments; }
		}

		/// <summary>
		/// Modal is ignored here and the window always opens modeless, so Display returns at once;
		/// in Outlook a true Modal makes Display wait until the item is closed.
		/// </summary>
		public void Display(object Modal)
		{
			window = new Form();
			window.Text = "Untitled - Message";
			window.Size = new System.Drawing.Size(420, 260);
			Label label = new Label();
			label.Text = "Attachments:";
			label.Dock = DockStyle.Top;
			list.Dock = DockStyle.Fill;
			window.Controls.Add(list);
			window.Controls.Add(label);
			foreach (string name in attachments.Names)
				list.Items.Add(name);
			Log("Mail opened");
			window.Show();
		}

		internal void Attached(string path, string name)
		{
			list.Items.Add(name);
			Log("Attachment: " + name + " (" + path + ")");
		}

		private static void Log(string line)
		{
			string log = Environment.GetEnvironmentVariable("QUICKVIEW_MAIL_LOG");
			if (log != null && log.Length > 0)
				File.AppendAllText(log, line + Environment.NewLine);
		}
	}

	public class Attachments
	{
		private MailItem mail;
		internal System.Collections.ArrayList Names = new System.Collections.ArrayList();

		internal Attachments(MailItem mail)
		{
			this.mail = mail;
		}

		public void Add(object Source, object Type, object Position, object DisplayName)
		{
			string path = (string)Source;
			if (!File.Exists(path)) throw new FileNotFoundException(path);
			string name = DisplayName as string;
			if (name == null || name.Length == 0) name = Path.GetFileName(path);
			Names.Add(name);
			mail.Attached(path, name);
		}
	}
}
