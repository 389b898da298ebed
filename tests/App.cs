using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using VALVOBEX.QuickView;

namespace Tests
{
	/// <summary>
	/// QuickView's main window as FormMain.Main starts it (PreLoad, then shown), after the user's choices of an
	/// earlier start (registered, samples answered), on a new folder of the sample images that is an image shortcut.
	/// </summary>
	public class App : IDisposable
	{
		public const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
		public readonly FormMain Form;
		public readonly string Folder;

		static readonly string OpenedFile = Path.Combine(Path.GetTempPath(), "qvtests", "opened");

		/// <summary>The desktop's browser, which xdg-open runs as $BROWSER, only notes what it was to open.</summary>
		static App()
		{
			string browser = Path.Combine(Path.GetTempPath(), "qvtests", "browser");
			Directory.CreateDirectory(Path.GetDirectoryName(browser));
			File.WriteAllText(browser, "#!/bin/sh\necho \"$1\" > \"" + OpenedFile + "\"\n");
			System.Diagnostics.Process.Start("chmod", "+x " + browser).WaitForExit();
			Environment.SetEnvironmentVariable("BROWSER", browser);
		}

		/// <summary>What the browser was last given to open, waiting for it a while.</summary>
		public static string Opened()
		{
			for (int i = 0; i < 50 && !File.Exists(OpenedFile); i++)
				Pump(100);
			string opened = File.Exists(OpenedFile) ? File.ReadAllText(OpenedFile).Trim() : null;
			File.Delete(OpenedFile);
			return opened;
		}

		public App(int view = (int)ThumbnailView.VIEW_MEDIUM, string culture = "en-US")
		{
			Folder = NewFolder();
			ThermaRegistry reg = new ThermaRegistry();
			reg.ClearShortcuts();
			reg.SetShortcut("Tests", Folder);
			ThermaRegistry.SetSampleFilesCopied(true);
			reg.SetRegistered(true);
			ThermaRegistry.SetCulture(culture);
			ThermaRegistry.SetFolder(Folder);
			ThermaRegistry.SetViewType(view);
			ThermaRegistry.SetSortBy(0);
			ThermaRegistry.SetWindowState(FormWindowState.Normal);
			ThermaRegistry.SetWindowRect(new System.Drawing.Rectangle(10, 10, 1000, 700));
			ThermaRegistry.SetSplitterPos(180);
			Form = new FormMain();
			Call("PreLoad");
			Form.Show();
			Pump(2000);
		}

		/// <summary>A new folder holding a copy of the sample images.</summary>
		public static string NewFolder()
		{
			string folder = Path.Combine(Path.GetTempPath(), "qvtests", Guid.NewGuid().ToString("N").Substring(0, 8));
			Directory.CreateDirectory(folder);
			foreach (string file in Directory.GetFiles(ThermaRegistry.GetSamplesPath()))
				File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
			return folder;
		}

		public T Get<T>(string field) { return (T)typeof(FormMain).GetField(field, Any).GetValue(Form); }

		public object Call(string method, params object[] args)
		{
			try { return typeof(FormMain).GetMethod(method, Any).Invoke(Form, args); }
			catch (TargetInvocationException e) { throw e.InnerException; }
		}

		public UltraToolbarsManager Toolbars { get { return Get<UltraToolbarsManager>("ultraToolbarsManager"); } }
		public ThermaListView List { get { return Get<ThermaListView>("listViewImages"); } }
		public ThermaTree Tree { get { return Get<ThermaTree>("treeFolders"); } }
		public ThermaIRImage IRImage { get { return Get<ThermaIRImage>("irImage"); } }

		/// <summary>A click on the tool with this key, as the toolbars manager hands it to FormMain.</summary>
		public void Click(string key)
		{
			Call("ultraToolbarsManager_ToolClick", Toolbars, new ToolClickEventArgs(Toolbars.Tools[key]));
			Pump(500);
		}

		/// <summary>Selects the list's items with these file names.</summary>
		public void Select(params string[] fileNames)
		{
			foreach (ListViewItem item in List.Items)
				item.Selected = Array.IndexOf(fileNames, Path.GetFileName(((ThermaListViewItem)item).FileName)) >= 0;
			Pump(800);
		}

		public static void Pump(int ms)
		{
			DateTime end = DateTime.Now.AddMilliseconds(ms);
			while (DateTime.Now < end)
			{
				Application.DoEvents();
				Thread.Sleep(10);
			}
		}

		/// <summary>Answers the next modal dialog (a form or a message box) that opens; dispose the timer to stop waiting.</summary>
		public static System.Windows.Forms.Timer OnDialog(Action<Form> answer)
		{
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				foreach (Form f in Application.OpenForms)
				{
					if (f.Modal && f.Visible)
					{
						timer.Stop();
						timer.Dispose();
						answer(f);
						return;
					}
				}
			};
			timer.Start();
			return timer;
		}

		/// <summary>Clicks the dialog's button with this text (mnemonic marks ignored).</summary>
		public static void Press(Form dialog, string text)
		{
			Control button = Find(dialog, c => c is Button && c.Text.Replace("&", "") == text);
			((Button)button).PerformClick();
		}

		/// <summary>The text a message box shows (Mono keeps it in a field of the box's form).</summary>
		public static string MessageText(Form box)
		{
			return (string)box.GetType().GetField("msgbox_text", Any).GetValue(box);
		}

		/// <summary>Answers the next message box with OK (also over another dialog); its text lands in the array.</summary>
		public static string[] OnMessageBox()
		{
			string[] text = new string[1];
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				foreach (Form f in Application.OpenForms)
				{
					if (f.GetType().Name == "MessageBoxForm" && f.Visible)
					{
						timer.Dispose();
						text[0] = MessageText(f);
						Press(f, "OK");
						return;
					}
				}
			};
			timer.Start();
			return text;
		}

		public static Control Find(Control parent, Predicate<Control> match)
		{
			foreach (Control c in parent.Controls)
			{
				if (match(c))
					return c;
				Control found = Find(c, match);
				if (found != null)
					return found;
			}
			return null;
		}

		public void Dispose()
		{
			Form.Close();
			Form.Dispose();
			Pump(200);
		}
	}
}
