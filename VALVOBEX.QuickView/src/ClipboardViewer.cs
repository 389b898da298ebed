using System;
using System.Windows.Forms;

namespace VALVOBEX.QuickView
{
	/// <summary>
	/// Represents an event with no arguments
	/// </summary>
	public delegate void VoidEventHandler();

	/// <summary>
	/// Raises ClipboardChanged whenever the content of the clipboard changes, and once when it is
	/// enabled. The clipboard is looked at twice a second on the UI thread.
	/// </summary>
	public class ClipboardViewer
	{
		public event VoidEventHandler ClipboardChanged;

		private Timer timer = new Timer();
		private string lastContent = null;

		public ClipboardViewer()
		{
			timer.Interval = 500;
			timer.Tick += new EventHandler(timer_Tick);
		}

		public bool Enabled
		{
			get
			{
				return timer.Enabled;
			}
			set
			{
				if (value && !timer.Enabled)
				{
					lastContent = null;
					CheckClipboard();
				}
				timer.Enabled = value;
			}
		}

		private void timer_Tick(object sender, EventArgs e)
		{
			CheckClipboard();
		}

		/// <summary>
		/// Compares the clipboard's formats and file list with those seen last time.
		/// </summary>
		private void CheckClipboard()
		{
			string content = string.Empty;
			try
			{
				IDataObject data = Clipboard.GetDataObject();
				if (data != null)
				{
					content = string.Join("|", data.GetFormats());
					if (data.GetDataPresent(DataFormats.FileDrop))
					{
						foreach (string file in Clipboard.GetFileDropList())
							content += "|" + file;
					}
				}
			}
			catch
			{
			}
			if (content == lastContent)
				return;
			lastContent = content;
			if (ClipboardChanged != null)
				ClipboardChanged();
		}
	}
}
