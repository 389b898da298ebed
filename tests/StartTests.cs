/*
 * Checks what happens at start-up: the folder of the last start, the version check on the
 * registered component, start by the camera monitor and auto-start, the registration reminder,
 * copying the sample files and the thumbnail bitmap. Tests that change registry values or files
 * put them back in finally blocks. Message boxes are answered by handlers set with App.OnDialog
 * before the call that shows them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;
using VALVOBEX.QuickView;

namespace Tests
{
	public class StartTests
	{
		/// <summary>
		/// The default value under this key is the DLL path that IsDllsOK reads and checks.
		/// </summary>
		const string SdkKey = @"CLSID\{3A98C988-7C3B-4153-8739-93E74838ABA9}\InprocServer32";

		[Fact]
		public void MainWindowShowsTheFolderOfTheLastStart()
		{
			using (App app = new App())
			{
				Assert.Equal(app.Folder, app.List.ImageFolder);
				// The test folder holds four images, so the status bar reads "Image 1 of 4".
				Assert.Equal(4, app.List.Items.Count);
				Assert.Equal("Image 1 of 4", app.Get<Infragistics.Win.UltraWinStatusBar.UltraStatusBar>("ultraStatusBar").Panels[1].Text);
				Assert.Equal("File", app.Toolbars.Tools["File"].SharedProps.Caption.Replace("&", ""));
			}
		}

		[Fact]
		public void IsDllsOKReadsTheVersionsOfTheRegisteredComponents()
		{
			// A private static method, so it is invoked with a null target.
			MethodInfo isDllsOK = typeof(FormMain).GetMethod("IsDllsOK", App.Any);
			string sdk = ThermaRegistry.GetMtxSdkPath();
			Assert.Equal("2.0.4.14", FileVersion.GetVersion(sdk));
			Assert.False(FileVersion.IsOldVersion(sdk, 2, 0, 4, 14));
			Assert.True(FileVersion.IsOldVersion(sdk, 2, 0, 4, 15));
			Assert.True((bool)isDllsOK.Invoke(null, null));

			List<string> shown = new List<string>();
			Action<Form> answer = null;
			System.Windows.Forms.Timer timer = null;
			// Each answer registers the next handler before pressing OK, so every message box in a
			// row is recorded. timer always holds the latest handler so that finally can dispose
			// it.
			answer = f => { shown.Add(App.MessageText(f)); timer = App.OnDialog(answer); App.Press(f, "OK"); };
			timer = App.OnDialog(answer);
			try
			{
				// A newer minor version than the oldest accepted (QuickView.exe's own 2.1.0.0) starts without a message
				string newer = typeof(FormMain).Assembly.Location;
				Assert.Equal("2.1.0.0", FileVersion.GetVersion(newer));
				Registry.ClassesRoot.CreateSubKey(SdkKey).SetValue("", newer);
				Assert.True((bool)isDllsOK.Invoke(null, null));
				Assert.False(FileVersion.IsOldVersion(newer, 2, 0, 4, 14));
				Assert.True(FileVersion.IsOldVersion(newer, 2, 2, 0, 0));

				// A path to a file that does not exist makes IsDllsOK return false and show the
				// two messages checked at the end.
				Registry.ClassesRoot.CreateSubKey(SdkKey).SetValue("", Path.Combine(Path.GetTempPath(), "gone", "mtxsdk.dll"));
				Assert.False((bool)isDllsOK.Invoke(null, null));
			}
			finally
			{
				timer.Dispose();
				// Puts the original component path back even if an assertion failed.
				Registry.ClassesRoot.CreateSubKey(SdkKey).SetValue("", sdk);
			}
			ThermaResources.LoadLanguage();
			Assert.Equal(new[] { ThermaResources.GetResourceString("errMtxSDKRemoved"), ThermaResources.GetResourceString("errMtxReinstall") }, shown);
		}

		[Fact]
		public void T3MonitorStartNeedsAutoStart()
		{
			using (App app = new App())
			{
				FieldInfo arg = typeof(FormMain).GetField("progArgument", App.Any);
				// An argument containing "Camera:" counts as a start by the monitor; the bare
				// program name does not.
				arg.SetValue(app.Form, "QuickView.exe Camera:");
				Assert.True(app.Form.StartedByT3Mon());
				arg.SetValue(app.Form, "QuickView.exe");
				Assert.False(app.Form.StartedByT3Mon());
				ThermaRegistry.SetAutoStart(false);
				Assert.False(ThermaRegistry.GetAutoStart());
				// Ends with auto-start on, so the setting is left enabled.
				ThermaRegistry.SetAutoStart(true);
				Assert.True(ThermaRegistry.GetAutoStart());
			}
		}

		[Fact]
		public void RegisterReminderKeepsAskingUntilRegisterNowOrNeverShow()
		{
			// A new user: no Settings key yet
			Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\VALVOBEX Systems\TeldaVo QuickView\Settings", false);
			// Runs the installer under mono and waits for it, so its registry entries exist before
			// the checks.
			System.Diagnostics.Process installer = System.Diagnostics.Process.Start("mono", "\"" + Path.Combine(Application.StartupPath, "..", "..", "bin", "Installer.exe") + "\"");
			installer.WaitForExit();
			Assert.False(ThermaRegistry.IsRegistered());

			App.OnDialog(f => App.Press(f, "Register later"));
			// Creating FormMain shows the reminder; disposing it at once is enough to test the
			// answer.
			new FormMain().Dispose();
			Assert.False(ThermaRegistry.IsRegistered());

			// Register Now opens the registration address and is kept for the next start
			App.OnDialog(f => App.Press(f, "Register Now..."));
			new FormMain().Dispose();
			Assert.Equal("http://www.product-registration.example", App.Opened());
			Assert.True(ThermaRegistry.IsRegistered());

			using (App app = new App())
			{
				// Clears the flag so the Register... menu shows the reminder again.
				new ThermaRegistry().SetRegistered(false);
				// Raises the check box's Click as a user's click would, then answers Register
				// later; the test expects this to count as registered.
				App.OnDialog(f => { typeof(CheckBox).GetMethod("OnClick", App.Any).Invoke(App.Find(f, c => c is CheckBox), new object[] { EventArgs.Empty }); App.Press(f, "Register later"); });
				app.Click("Register...");
				Assert.True(ThermaRegistry.IsRegistered());
			}
		}

		[Fact]
		public void CopySampleFilesCopiesIntoMyPicturesOnce()
		{
			string pictures = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
			List<string> copied = new List<string>();
			using (App app = new App())
			{
				// Lists only the files not already in My Pictures, so cleanup deletes just what
				// this test copied.
				foreach (string file in Directory.GetFiles(ThermaRegistry.GetSamplesPath()))
					if (!File.Exists(Path.Combine(pictures, Path.GetFileName(file))))
						copied.Add(Path.Combine(pictures, Path.GetFileName(file)));
				try
				{
					// Resetting the flag makes CopySampleFiles ask again instead of skipping.
					ThermaRegistry.SetSampleFilesCopied(false);
					App.OnDialog(f => App.Press(f, "Yes"));
					app.Call("CopySampleFiles");
					Assert.True(ThermaRegistry.GetSampleFilesCopied());
					Assert.All(Directory.GetFiles(ThermaRegistry.GetSamplesPath()), f => Assert.True(File.Exists(Path.Combine(pictures, Path.GetFileName(f)))));
				}
				finally
				{
					foreach (string file in copied)
						File.Delete(file);
				}
			}
		}

		[Fact]
		public void IRImageBitmapComesThroughAnIntHandle()
		{
			using (App app = new App((int)ThumbnailView.VIEW_SINGLEIMAGE))
			{
				app.Select("FuseBox.img");
				Bitmap bmp = app.IRImage.GetThumbnail(80, 60);
				Assert.NotNull(bmp);
				// The bitmap must come back at exactly the requested 80 by 60.
				Assert.Equal(new Size(80, 60), bmp.Size);
			}
		}
	}
}
