/*
 * Drives the main form through the App helper and checks that settings reach the running program
 * and survive a restart. The tests cover the temperature unit, the language switch and the message
 * it sends to another window, matching keys in the language resource files, Help and About, and
 * what Exit saves. Settings live in ThermaRegistry and outlast each test, so tests that change one
 * set it back in a finally block. Each dialog handler goes to App.OnDialog before the Click that
 * opens the dialog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using Infragistics.Win.UltraWinStatusBar;
using Xunit;
using VALVOBEX.QuickView;

namespace Tests
{
	/// <summary>
	/// Each test builds its own App and tears it down at the end, so no window carries over from
	/// one test to the next.
	/// </summary>
	public class SettingsTests
	{
		/// <summary>A top-level window standing for the camera monitor: keeps the wParam of each message with this id.</summary>
		class Monitor : Form
		{
			public uint Id;
			public List<int> Received = new List<int>();
			protected override void WndProc(ref Message m)
			{
				// While Id is 0 nothing is recorded, so messages that arrive before the test sets
				// Id are ignored. wParam is kept as an int so it can be compared with a culture's
				// LCID.
				if (Id != 0 && (uint)m.Msg == Id)
					Received.Add((int)m.WParam);
				// Every message still reaches the base handler, so the window keeps behaving as a
				// normal form.
				base.WndProc(ref m);
			}
		}

		[Fact]
		public void OptionsUnitsReachTheOpenImages()
		{
			// Starting from Celsius makes the °C check hold whatever unit an earlier run left in
			// the registry.
			ThermaRegistry.SetTemperatureUnit(ThermaRegistry.TUNIT_CELSIUS);
			using (App app = new App((int)ThumbnailView.VIEW_SINGLEIMAGE))
			{
				try
				{
					app.Select("FuseBox.img");
					ThermaResultPanel panel = app.Get<ThermaResultPanel>("panelOutput");
					Assert.Contains("°C", panel.labelAnalysisValues.Text);
					// Index 1 of comboBoxTunit is expected to be Fahrenheit, which the next
					// assertions check.
					App.OnDialog(f => { ((ComboBox)App.Find(f, c => c.Name == "comboBoxTunit")).SelectedIndex = 1; App.Press(f, "OK"); });
					app.Click("Options");
					Assert.Equal(ThermaRegistry.TUNIT_FAHRENHEIT, ThermaRegistry.GetTemperatureUnit());
					// Both the main image and the thumbnail image must take the new unit, not only
					// the stored setting.
					Assert.Equal(ThermaRegistry.TUNIT_FAHRENHEIT, app.IRImage.TemperatureUnit);
					Assert.Equal(ThermaRegistry.TUNIT_FAHRENHEIT, app.Get<ThermaIRImage>("thumbnailIrImage").TemperatureUnit);
					Assert.Contains("°F", panel.labelAnalysisValues.Text);
				}
				finally
				{
					// Puts the stored unit back even when an assertion fails, because other tests
					// expect Celsius.
					ThermaRegistry.SetTemperatureUnit(ThermaRegistry.TUNIT_CELSIUS);
				}
			}
		}

		[Fact]
		public void LanguageGermanReloadsEveryCaptionAndTellsTheMonitor()
		{
			using (App app = new App())
			using (Monitor monitor = new Monitor())
			{
				monitor.Show();
				// Reads the app's private message id, so the window listens for the same id the
				// app sends.
				monitor.Id = app.Get<uint>("wmQVLangMessage");
				List<string> languages = new List<string>();
				App.OnDialog(f =>
				{
					ListBox list = (ListBox)App.Find(f, c => c is ListBox);
					foreach (object item in list.Items)
						languages.Add(item.ToString().Trim());
					// If "Deutsch" is missing, IndexOf gives -1 and the assertion below reports
					// the full list.
					list.SelectedIndex = languages.IndexOf("Deutsch");
					App.Press(f, "OK");
				});
				app.Click("Language");
				// Pumping gives messages sent to the monitor time to be delivered before Received
				// is checked.
				App.Pump(500);
				// Sorting makes the check independent of the order the dialog lists the languages
				// in.
				Assert.Equal(new[] { "Deutsch", "English" }, languages.OrderBy(s => s));
				Assert.Equal("de-DE", ThermaRegistry.GetCulture());
				Assert.Equal("Datei", app.Toolbars.Tools["File"].SharedProps.Caption.Replace("&", ""));
				Assert.Equal("Beschreibung", app.Get<ThermaResultPanel>("panelOutput").labelDescription.Text);
				// Panels[1] shows the position of the selected image, here the first of the
				// folder's four.
				Assert.Equal("Bild 1 von 4", app.Get<UltraStatusBar>("ultraStatusBar").Panels[1].Text);
				Assert.Contains(new System.Globalization.CultureInfo("de-DE").LCID, monitor.Received);
			}
		}

		[Fact]
		public void LanguageFilesHaveTheSameKeys()
		{
			Dictionary<string, HashSet<string>> keys = new Dictionary<string, HashSet<string>>();
			foreach (string file in Directory.GetFiles(Path.Combine(Application.StartupPath, "Resources"), "*.resources"))
				using (ResourceReader reader = new ResourceReader(file))
				{
					HashSet<string> set = new HashSet<string>();
					// Entries with an empty value are skipped, so a key with a blank translation
					// counts as missing from that file.
					foreach (DictionaryEntry e in reader)
						if (((string)e.Value).Length > 0)
							set.Add((string)e.Key);
					keys[Path.GetFileName(file)] = set;
				}
			// The indexer throws if either file was not found, which fails the test.
			HashSet<string> en = keys["QuickView.en-US.resources"], de = keys["QuickView.de-DE.resources"];
			// Checking both directions catches extra keys on either side.
			Assert.Empty(en.Except(de));
			Assert.Empty(de.Except(en));
			// A sample of the keys FormMain asks ThermaResources for
			Assert.Subset(en, new HashSet<string> { "appName", "menuFile", "menuFileExit", "menuToolsOptions", "menuToolsLanguage", "menuHelpAbout",
				"menuRegister", "errMtxSDKRemoved", "errMtxSDKReplaced", "errMtxReinstall", "msgCopySampleFiles", "sbImageOf", "resultPanelDescription" });
		}

		[Fact]
		public void HelpOpensTheHelpPageAndAboutShowsTheVersion()
		{
			using (App app = new App())
			{
				string about = null;
				// The text is captured before OK closes the message box.
				App.OnDialog(f => { about = App.MessageText(f); App.Press(f, "OK"); });
				app.Click("About");
				Assert.StartsWith(ThermaResources.GetAppName(), about);
				// The version Application.ProductVersion shows for QuickView.exe
				Assert.Equal("2.1.0.0", ((System.Reflection.AssemblyInformationalVersionAttribute)Attribute.GetCustomAttribute(typeof(FormMain).Assembly,
					typeof(System.Reflection.AssemblyInformationalVersionAttribute))).InformationalVersion);

				app.Click("QuickViewHelp");
				string page = Path.Combine(Application.StartupPath, "QuickView.html");
				Assert.Equal(page, App.Opened());
				Assert.Contains("<h1>TeldaVo QuickView Help</h1>", File.ReadAllText(page));
			}
		}

		[Fact]
		public void ExitSavesTheSettingsAndTheImageForTheNextStart()
		{
			// No using block here: Dispose has to come after Exit and before the second FormMain
			// reads the saved settings.
			App app = new App();
			app.Click("SingleImage");
			app.Click("Size");
			app.Select("FuseBox.img");
			ObjectParameters p = new ObjectParameters();
			app.IRImage.GetObjectParameters(p);
			// A non-default emissivity, so finding 0.55 after the restart shows it was saved.
			p.Emis = 0.55;
			app.IRImage.SetObjectParameters(p);
			// Placed further right than it is wide
			app.Form.Location = new System.Drawing.Point(app.Form.Width + 10, 90);
			// Captured after the move, so the restored form must come back at the same off-screen
			// position.
			System.Drawing.Rectangle bounds = app.Form.Bounds;
			app.Click("Exit");
			Assert.False(app.Form.Visible);
			app.Dispose();
			Assert.Equal((int)ThumbnailView.VIEW_SINGLEIMAGE, ThermaRegistry.GetViewType());

			// The next start as Main does it, on what the last one saved
			FormMain form = new FormMain();
			try
			{
				// Runs PreLoad through reflection, as Main would before Show, so the form reads
				// the saved settings.
				typeof(FormMain).GetMethod("PreLoad", App.Any).Invoke(form, null);
				form.Show();
				App.Pump(1000);
				Assert.Equal(bounds, form.Bounds);
				ThermaListView list = (ThermaListView)typeof(FormMain).GetField("listViewImages", App.Any).GetValue(form);
				Assert.Equal(app.Folder, list.ImageFolder);
				Assert.Equal(ThumbnailView.VIEW_SINGLEIMAGE, list.ViewType);
				// Column 1 is the sort order expected after the earlier Size click.
				Assert.Equal(1, list.SortColumn);
				foreach (ListViewItem item in list.Items)
					item.Selected = Path.GetFileName(((ThermaListViewItem)item).FileName) == "FuseBox.img";
				App.Pump(800);
				ObjectParameters saved = new ObjectParameters();
				((ThermaIRImage)typeof(FormMain).GetField("irImage", App.Any).GetValue(form)).GetObjectParameters(saved);
				// Compared to two decimal places.
				Assert.Equal(0.55, saved.Emis, 2);
			}
			finally
			{
				// Closing in finally means a failed assertion does not leave a second main window
				// open.
				form.Close();
				form.Dispose();
			}
		}
	}
}
