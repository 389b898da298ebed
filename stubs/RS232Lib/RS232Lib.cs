// Stand-in for the serial camera link control (RS232Lib). The serial camera is a folder of images
// on a port, both named in the registry: HKEY_CURRENT_USER\Software\RS232Lib, values "Port"
// (e.g. "COM1") and "Camera" (the folder). The transfer dialog copies its images into DefaultDestination.
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Forms;
using Microsoft.Win32;

namespace RS232Lib
{
	public interface _DRS232
	{
		string DefaultDestination { get; set; }
		string HostApplication { get; set; }
		void SetString(string key, string value);
		int GetConnectionType();
		void ShowTransferDlg();
		void AboutBox();
	}

	public interface _DRS232Events
	{
	}

	[Guid("5341b74b-b1fb-46d9-a646-80e47e71caba")]
	public class RS232 : Control, _DRS232, IConnectionPointContainer, IConnectionPoint
	{
		string defaultDestination = "";
		string hostApplication = "";
		Hashtable texts = new Hashtable();
		int lastCookie;

		public string DefaultDestination
		{
			get { return defaultDestination; }
			set { defaultDestination = value; }
		}

		public string HostApplication
		{
			get { return hostApplication; }
			set { hostApplication = value; }
		}

		/// <summary>Sets a text of the dialog (Title, Port, Transfer, Cancel, Connecting, Progress, Done, NoCamera, NoPort).</summary>
		public void SetString(string key, string value)
		{
			texts[key] = value;
		}

		internal string GetString(string key)
		{
			string text = texts[key] as string;
			return text != null ? text : key;
		}

		internal static string Setting(string name)
		{
			RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\RS232Lib");
			if (key == null)
				return null;
			string value = key.GetValue(name) as string;
			key.Close();
			return value != null && value.Length > 0 ? value : null;
		}

		/// <summary>1 when a serial camera answers on the port, 0 when none does.</summary>
		public int GetConnectionType()
		{
			string camera = Setting("Camera");
			return Setting("Port") != null && camera != null && Directory.Exists(camera) ? 1 : 0;
		}

		public void ShowTransferDlg()
		{
			using (TransferDialog dialog = new TransferDialog(this))
				dialog.ShowDialog(FindForm());
		}

		public void AboutBox()
		{
			MessageBox.Show("Serial camera link", GetString("Title"));
		}

		/// <summary>
		/// This stub throws, where a COM connection point container hands back an enumerator of its
		/// connection points.
		/// </summary>
		public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
		{
			throw new NotImplementedException();
		}

		public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
		{
			if (riid != typeof(_DRS232Events).GUID)
				throw new COMException("No such connection point", unchecked((int)0x80040200));
			ppCP = this;
		}

		// The connection point of the control's events (it has none): advising only hands out a cookie.
		void IConnectionPoint.GetConnectionInterface(out Guid pIID) { pIID = typeof(_DRS232Events).GUID; }
		void IConnectionPoint.GetConnectionPointContainer(out IConnectionPointContainer ppCPC) { ppCPC = this; }
		/// <summary>
		/// This stub throws, where a COM connection point hands back an enumerator of its current
		/// connections. Unadvise below also ignores its cookie, even one that Advise never handed
		/// out.
		/// </summary>
		void IConnectionPoint.EnumConnections(out IEnumConnections ppEnum) { throw new NotImplementedException(); }
		void IConnectionPoint.Advise(object pUnkSink, out int pdwCookie) { pdwCookie = ++lastCookie; }
		void IConnectionPoint.Unadvise(int dwCookie) { }
	}

	// The transfer dialog: connects to the camera on the port and copies its images.
	class TransferDialog : Form
	{
		RS232 control;
		Label labelPort = new Label();
		Label labelStatus = new Label();
		ProgressBar progress = new ProgressBar();
		Button buttonTransfer = new Button();
		Button buttonCancel = new Button();
		bool copying;
		bool cancelled;

		public TransferDialog(RS232 control)
		{
			this.control = control;
			string port = RS232.Setting("Port");
			Text = control.GetString("Title");
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(360, 130);
			labelPort.SetBounds(12, 12, 336, 20);
			labelPort.Text = port != null ? control.GetString("Port") + " " + port : control.GetString("NoPort");
			labelStatus.SetBounds(12, 36, 336, 20);
			progress.SetBounds(12, 60, 336, 18);
			buttonTransfer.SetBounds(192, 94, 75, 24);
			buttonTransfer.Text = control.GetString("Transfer");
			buttonTransfer.Enabled = port != null;
			buttonTransfer.Click += new EventHandler(Transfer);
			buttonCancel.SetBounds(273, 94, 75, 24);
			buttonCancel.Text = control.GetString("Cancel");
			buttonCancel.Click += new EventHandler(Cancel);
			Controls.AddRange(new Control[] { labelPort, labelStatus, progress, buttonTransfer, buttonCancel });
			AcceptButton = buttonTransfer;
		}

		void Transfer(object sender, EventArgs e)
		{
			buttonTransfer.Enabled = false;
			labelStatus.Text = control.GetString("Connecting");
			Application.DoEvents();
			if (control.GetConnectionType() == 0)
			{
				labelStatus.Text = control.GetString("NoCamera");
				buttonTransfer.Enabled = true;
				return;
			}
			try
			{
				string[] files = Directory.GetFiles(RS232.Setting("Camera"));
				Directory.CreateDirectory(control.DefaultDestination);
				progress.Maximum = Math.Max(files.Length, 1);
				copying = true;
				for (int i = 0; i < files.Length && !cancelled; i++)
				{
					labelStatus.Text = control.GetString("Progress") + " " + (i + 1) + "/" + files.Length;
					string dest = Path.Combine(control.DefaultDestination, Path.GetFileName(files[i]));
					// An image already in the destination is kept.
					if (!File.Exists(dest))
						File.Copy(files[i], dest);
					progress.Value = i + 1;
					Application.DoEvents();
				}
				labelStatus.Text = control.GetString("Done");
				if (cancelled)
					Close();
			}
			catch (Exception ex)
			{
				labelStatus.Text = ex.Message;
			}
			copying = false;
		}

		void Cancel(object sender, EventArgs e)
		{
			if (copying)
				cancelled = true;
			else
				Close();
		}
	}
}
