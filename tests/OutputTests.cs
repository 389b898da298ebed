using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;
using VALVOBEX.QuickView;

namespace Tests
{
	public class OutputTests
	{
		const string ReporterKey = @"Software\TeldaVo\Reporter 8.0";

		/// <summary>What a tool (pdfinfo, pdftotext) writes about a PDF file.</summary>
		static string Run(string tool, string args)
		{
			Process p = Process.Start(new ProcessStartInfo(tool, args) { UseShellExecute = false, RedirectStandardOutput = true });
			string output = p.StandardOutput.ReadToEnd();
			p.WaitForExit();
			return output;
		}

		/// <summary>The number of pages of a PDF file (pdfinfo).</summary>
		static int Pages(string pdf)
		{
			return int.Parse(Regex.Match(Run("pdfinfo", "\"" + pdf + "\""), @"Pages:\s+(\d+)").Groups[1].Value);
		}

		/// <summary>Waits until the file exists and its size stays put.</summary>
		static void WaitFor(string file)
		{
			long size = -1;
			for (int i = 0; i < 50; i++, Thread.Sleep(200))
			{
				if (File.Exists(file) && new FileInfo(file).Length == size && size > 0)
					return;
				size = File.Exists(file) ? new FileInfo(file).Length : -1;
			}
		}

		static App AllSelected()
		{
			App app = new App();
			app.List.SelectAll();
			App.Pump(500);
			return app;
		}

		[Fact]
		public void PrintSendsEachSelectedImageToThePrinter()
		{
			// The default printer is CUPS's PDF printer: each job lands in ~/PDF
			DirectoryInfo pdfs = new DirectoryInfo(Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF"));
			// An earlier test's jobs finish first; only a PDF not there before is this test's
			for (int i = 0; i < 100 && Run("lpstat", "-o") != ""; i++)
				Thread.Sleep(200);
			string before = pdfs.Exists ? string.Join("\n", Array.ConvertAll(pdfs.GetFiles("*.pdf"), f => f.Name + " " + f.LastWriteTime.Ticks)) : "";
			using (App app = AllSelected())
			{
				// Print still prints after a Print Preview
				App.OnDialog(f => f.Close());
				app.Click("PrintPreview");
				App.OnDialog(f => App.Press(f, "OK"));
				app.Click("Print");
			}
			FileInfo pdf = null;
			for (int i = 0; i < 50 && pdf == null; i++, Thread.Sleep(200))
				if (pdfs.Exists)
					foreach (FileInfo file in pdfs.GetFiles("*.pdf"))
						if (!before.Contains(file.Name + " " + file.LastWriteTime.Ticks))
							pdf = file;
			Assert.NotNull(pdf);
			WaitFor(pdf.FullName);
			// Four images, a page each, as the preview shows them
			Assert.Equal(4, Pages(pdf.FullName));
			// The image fills the top of its page's frame
			string png = Path.Combine(App.NewFolder(), "page");
			Process.Start(new ProcessStartInfo("pdftoppm", "-r 20 -f 1 -l 1 -singlefile -png \"" + pdf.FullName + "\" \"" + png + "\"") { UseShellExecute = false }).WaitForExit();
			using (System.Drawing.Bitmap page = new System.Drawing.Bitmap(png + ".png"))
				Assert.True(page.GetPixel(page.Width * 3 / 10, page.Height / 4).GetBrightness() < 0.5);
		}

		[Fact]
		public void SaveAsPdfWritesThePagesIntoTheNamedFile()
		{
			string pdf = Path.Combine(App.NewFolder(), "Report.pdf");
			using (App app = new App())
			{
				app.Select("FuseBox.img", "Motor.img");
				Assert.True(app.Toolbars.Tools["SaveAsPDF"].SharedProps.Enabled);
				// After a Print the file name is the only question (a further "Save As" gets Cancel: no file)
				App.OnDialog(f => App.Press(f, "OK"));
				app.Click("Print");
				SaveAsPdf(app, pdf);
			}
			Assert.True(File.Exists(pdf));
			// The pages as the preview shows them: each image's file name and date within its page's frame (A4, 72 pt margins)
			Assert.Equal(2, Pages(pdf));
			string[] names = { "FuseBox.img", "Motor.img" };
			for (int page = 1; page <= 2; page++)
				foreach (string word in new string[] { names[page - 1], "Date:" })
				{
					Match box = Regex.Match(Run("pdftotext", "-bbox -f " + page + " -l " + page + " \"" + pdf + "\" -"),
						"xMin=\"(\\d+)\\S*\" yMin=\"(\\d+)\\S*\" xMax=\"(\\d+)\\S*\" yMax=\"(\\d+)\\S*\">[^<]*" + Regex.Escape(word) + "<");
					Assert.True(box.Success, word + " on page " + page);
					Assert.True(int.Parse(box.Groups[1].Value) >= 72 && int.Parse(box.Groups[2].Value) >= 72 &&
						int.Parse(box.Groups[3].Value) < 523 && int.Parse(box.Groups[4].Value) < 770, box.Value);
				}
		}

		/// <summary>Save As PDF into this file; a further "Save As" gets Cancel (no file).</summary>
		static void SaveAsPdf(App app, string pdf)
		{
			System.Windows.Forms.Timer further = null;
			App.OnDialog(f =>
			{
				App.Find(f, c => c is ComboBox && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown).Text = pdf;
				App.Press(f, "Save");
				further = App.OnDialog(g => App.Press(g, "Cancel"));
			});
			app.Click("SaveAsPDF");
			further.Dispose();
		}

		[Fact]
		public void LongTextsWrapWithinTheirRowsAndPages()
		{
			string pdf = Path.Combine(App.NewFolder(), "Long.pdf");
			using (App app = new App())
			{
				// FuseBox's description takes some twenty lines, that of a copy of Motor with a long file name four
				Encoding latin = Encoding.GetEncoding("ISO-8859-1");
				string fuse = Path.Combine(app.Folder, "FuseBox.img"), motor = Path.Combine(app.Folder, "Pump_motor_M2_drive_end_bearing_Hall3.img");
				File.WriteAllText(fuse, latin.GetString(File.ReadAllBytes(fuse)).Replace("hot under load",
					new StringBuilder().Insert(0, "runs hot under load, ", 40) + "end"), latin);
				File.WriteAllText(motor, latin.GetString(File.ReadAllBytes(Path.Combine(app.Folder, "Motor.img"))).Replace("\\nwarmer than the motor body",
					" is much warmer than the motor body and the non drive end; check the grease and the coupling before the next start"), latin);
				app.Click("Refresh");
				app.Select("FuseBox.img", Path.GetFileName(motor));
				SaveAsPdf(app, pdf);
			}
			// FuseBox's two pages, its description in lines as wide as the first, then one for the copy: its
			// date below both lines of its file name
			Assert.Equal(3, Pages(pdf));
			string text = Run("pdftotext", "-f 1 -l 2 \"" + pdf + "\" -");
			Assert.Contains("load, end", text);
			foreach (string line in text.Split('\n'))
				Assert.True(line.Length <= text.IndexOf('\n') + 5, line);
			string words = Run("pdftotext", "-bbox -f 3 -l 3 \"" + pdf + "\" -");
			Func<string, int> top = word => int.Parse(Regex.Match(words, "yMin=\"(\\d+)[^>]*>[^<]*" + Regex.Escape(word) + "<").Groups[1].Value);
			Assert.True(top(".img") + 8 < top("Date:"));
		}

		[Fact]
		public void MailOpensWithTheSelectedImagesAttached()
		{
			string log = Path.Combine(App.NewFolder(), "mail.log");
			Environment.SetEnvironmentVariable("QUICKVIEW_MAIL_LOG", log);
			try
			{
				using (App app = new App())
				{
					app.Select("Motor.img");
					app.Click("MailRecipient");
					Assert.Equal(new string[] { "Mail opened", "Attachment: Motor.img (" + Path.Combine(app.Folder, "Motor.img") + ")" },
						File.ReadAllLines(log));
					foreach (Form f in new System.Collections.ArrayList(Application.OpenForms))
						if (f != app.Form)
							f.Close();
				}
			}
			finally
			{
				Environment.SetEnvironmentVariable("QUICKVIEW_MAIL_LOG", null);
			}
		}

		[Fact]
		public void ReporterGetsTheChosenTemplateAndTheSelectedImages()
		{
			string log = Path.Combine(App.NewFolder(), "report.log");
			Environment.SetEnvironmentVariable("QUICKVIEW_REPORT_LOG", log);
			try
			{
				using (App app = AllSelected())
				{
					bool openAfterError = false;
					App.OnDialog(f =>
					{
						// A template that is not there leaves the dialog open (Mono decides to close as DialogResult is set)
						bool closing = false;
						f.FormClosing += delegate { closing = true; };
						((TabControl)App.Find(f, c => c is TabControl)).SelectedIndex = 1;
						App.Find(f, c => c.Name == "textBoxTemplate").Text = "/tmp/nope.dot";
						App.OnMessageBox();
						App.Press(f, "OK");
						openAfterError = !closing;
						((TabControl)App.Find(f, c => c is TabControl)).SelectedIndex = 0;
						ListBox templates = (ListBox)App.Find(f, c => c is ListBox);
						templates.SelectedIndex = templates.FindStringExact("IR Report with Photo");
						App.Press(f, "OK");
					});
					app.Click("TeldaVoReporter");
					Assert.True(openAfterError);
					WaitFor(log);
					string[] lines = File.ReadAllLines(log);
					Assert.Equal(5, lines.Length);
					Assert.EndsWith("IR Report with Photo.dot - IR Report with Photo", lines[0]);
					Assert.Equal("Image: " + Path.Combine(app.Folder, "FuseBox.img"), lines[1]);
					Assert.Equal("Image: " + Path.Combine(app.Folder, "MotorVisual.jpg"), lines[4]);
					// The report program stays open: end the one this test started
					foreach (Process p in Process.GetProcesses())
						if (File.Exists("/proc/" + p.Id + "/cmdline") && File.ReadAllText("/proc/" + p.Id + "/cmdline").Contains("Reporter.exe\0/t\0") &&
							File.ReadAllText("/proc/" + p.Id + "/cmdline").Contains(app.Folder))
							p.Kill();
				}
			}
			finally
			{
				Environment.SetEnvironmentVariable("QUICKVIEW_REPORT_LOG", null);
			}
		}

		[Fact]
		public void ReporterToolFollowsWhatIsInstalled()
		{
			string path, templates;
			using (RegistryKey key = Registry.LocalMachine.OpenSubKey(ReporterKey))
			{
				path = (string)key.GetValue("Path");
				templates = (string)key.GetValue("Templates");
			}
			try
			{
				// Without the Office part the tool stays, its caption loses the "..." (no dialog follows)
				using (RegistryKey key = Registry.LocalMachine.CreateSubKey(ReporterKey))
					key.SetValue("VersionType", "STD");
				using (App app = AllSelected())
				{
					Assert.Equal("TeldaVo Reporter", app.Toolbars.Tools["TeldaVoReporter"].SharedProps.Caption);
					Assert.True(app.Toolbars.Tools["TeldaVoReporter"].SharedProps.Enabled);
					// No reporter (only versions below 7.0): disabled even with images selected
					Registry.LocalMachine.DeleteSubKeyTree(ReporterKey);
					Registry.LocalMachine.CreateSubKey(@"Software\TeldaVo\Reporter 6.5").Close();
					app.Call("EnableDisableMenuItems");
					Assert.False(app.Toolbars.Tools["TeldaVoReporter"].SharedProps.Enabled);
				}
			}
			finally
			{
				// As the installer left it
				Registry.LocalMachine.DeleteSubKeyTree(@"Software\TeldaVo\Reporter 6.5", false);
				using (RegistryKey key = Registry.LocalMachine.CreateSubKey(ReporterKey))
				{
					key.SetValue("Path", path);
					key.SetValue("Templates", templates);
					key.SetValue("VersionType", "PRO");
				}
			}
		}
	}
}
