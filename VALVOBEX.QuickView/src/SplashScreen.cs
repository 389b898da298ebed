using System;
using System.Drawing;
using System.Windows.Forms;
using VALVOBEX.QuickView;

namespace SplashScreen
{
	/// <summary>
	/// The start window: shown by Main before the main window is made, closed when the main
	/// window is laid out. It runs on the program's thread, so Main's DoEvents paints it.
	/// </summary>
	public class SplashScreen : Form
	{
		static SplashScreen splashForm;

		public static Form SplashForm
		{
			get { return splashForm; }
		}

		public SplashScreen()
		{
			Label label = new Label();
			label.Dock = DockStyle.Fill;
			label.TextAlign = ContentAlignment.MiddleCenter;
			label.Font = new Font("Microsoft Sans Serif", 18F, FontStyle.Bold);
			label.ForeColor = Color.White;
			label.Text = ThermaResources.GetAppName() + "\n" + typeof(SplashScreen).Assembly.GetName().Version;
			this.Controls.Add(label);
			this.BackColor = Color.SteelBlue;
			this.ClientSize = new Size(400, 200);
			this.FormBorderStyle = FormBorderStyle.None;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
		}

		public static void ShowSplashScreen()
		{
			if (splashForm != null)
				return;
			splashForm = new SplashScreen();
			splashForm.Show();
		}

		public static void CloseForm()
		{
			if (splashForm == null)
				return;
			Form owner = splashForm.Owner;
			splashForm.Close();
			splashForm.Dispose();
			splashForm = null;
			if (owner != null)
				owner.Refresh();
		}
	}
}
