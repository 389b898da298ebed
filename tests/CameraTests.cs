using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Windows.Forms;
using Microsoft.Win32;
using Infragistics.Win.UltraWinTree;
using Xunit;
using VALVOBEX.QuickView;

namespace Tests
{
	public class CameraTests
	{
		const string CAMERAKEY = @"SOFTWARE\VALVOBEX Systems\TeldaVo Connect\Map\Camera";

		/// <summary>The camera stand-in (bin/Camera.exe) on a folder of the samples; it enters itself in the camera map.</summary>
		class Camera : IDisposable
		{
			/// <summary>
			/// This field initializer runs before the constructor body, so the folder and its
			/// sample copies exist before Camera.exe starts.
			/// </summary>
			public readonly string Folder = App.NewFolder();
			readonly Process process;

			public Camera()
			{
				string bin = Path.Combine(Path.GetDirectoryName(typeof(App).Assembly.Location), "..", "..", "bin");
				ProcessStartInfo psi = new ProcessStartInfo("mono", string.Format("\"{0}\" \"{1}\" \"{2}\"",
					Path.Combine(bin, "Camera.exe"), Folder, Path.Combine(Folder, "Motor.img")));
				psi.UseShellExecute = false;
				psi.RedirectStandardOutput = true;
				process = Process.Start(psi);
				process.StandardOutput.ReadLine();		// "Camera on ...": mapped and listening
			}

			public void Dispose()
			{
				// A killed process cannot remove its own map entry, so NoCamera deletes the key
				// after the process has exited.
				process.Kill();
				process.WaitForExit();
				NoCamera();
			}
		}

		static void NoCamera()
		{
			// With false, a missing key is not an error, so tests also call this to start with no
			// camera in the map.
			Registry.CurrentUser.DeleteSubKeyTree(CAMERAKEY, false);
		}

		/// <summary>
		/// Only the root's direct children are checked. The camera node is recognised by its image,
		/// compared as int with ThermaTreeImages.Camera; returns null when the tree shows no
		/// camera.
		/// </summary>
		static UltraTreeNode CameraNode(App app)
		{
			foreach (UltraTreeNode node in app.Tree.Nodes[0].Nodes)
				if ((int)node.Override.NodeAppearance.Image == (int)ThermaTreeImages.Camera)
					return node;
			return null;
		}

		/// <summary>
		/// Polls done between 100 ms pumps until it holds or ms runs out, and never fails by
		/// itself; the Assert after it reports a timeout. For example, 3000 ms allows about 30
		/// rounds.
		/// </summary>
		static void WaitFor(Func<bool> done, int ms)
		{
			for (DateTime end = DateTime.Now.AddMilliseconds(ms); !done() && DateTime.Now < end; )
				App.Pump(100);
		}

		/// <summary>
		/// Builds a message with FormMain's registered ID, cast from uint to int, and the given
		/// wParam. It calls WndProc by reflection instead of posting. In these tests wParam 1 adds
		/// the camera node and 0 removes it.
		/// </summary>
		static void T3ToolMessage(App app, int wParam)
		{
			app.Call("WndProc", Message.Create(app.Form.Handle, (int)app.Get<uint>("wmT3ToolMessage"), (IntPtr)wParam, IntPtr.Zero));
			App.Pump(500);
		}

		[Fact]
		public void CameraOfTheMapIsInTheTreeAndItsNoticeRefreshesTheList()
		{
			using (Camera camera = new Camera())
			{
				// The camera manager may map the camera to any drive letter
				RegistryKey map = Registry.CurrentUser.OpenSubKey(CAMERAKEY, true);
				// The value is renamed before the App starts, so the tree has to find the camera
				// under a letter other than "Z:".
				map.SetValue("X:", map.GetValue("Z:"));
				map.DeleteValue("Z:");
				map.Close();
				using (App app = new App())
				{
					UltraTreeNode node = CameraNode(app);
					Assert.Equal("IR Camera", node.Text);
					Assert.Equal(camera.Folder, node.Tag);
					// Capture stays disabled until the camera node is selected; the same check at
					// the end of this block expects it enabled.
					Assert.False(app.Toolbars.Tools["Capture"].SharedProps.Enabled);

					app.Tree.SelectCameraNode();
					App.Pump(800);
					Assert.Equal(camera.Folder, app.List.ImageFolder);
					Assert.Equal(4, app.List.Items.Count);
					Assert.True(app.Toolbars.Tools["Capture"].SharedProps.Enabled);
					Assert.Equal("28.0/images", app.Get<string>("cameraFolder"));

					// A new file shows after the camera's folder-changed notice on UDP port 6666
					File.Copy(Path.Combine(camera.Folder, "FuseBox.img"), Path.Combine(camera.Folder, "IR_0100.img"));
					using (UdpClient udp = new UdpClient())
						udp.Send(new byte[] {1}, 1, "127.0.0.1", 6666);
					WaitFor(() => app.List.Items.Count == 5, 3000);
					Assert.Equal(5, app.List.Items.Count);
				}
			}
		}

		[Fact]
		public void NoticeOfTheCameraLeavesAnotherFolderAlone()
		{
			using (Camera camera = new Camera())
			using (App app = new App())
			{
				// The notice concerns the camera's folder, so the App's own folder must keep its
				// four listed images. The fixed pump gives a refresh time to happen if it wrongly
				// would.
				File.Copy(Path.Combine(app.Folder, "FuseBox.img"), Path.Combine(app.Folder, "New.img"));
				using (UdpClient udp = new UdpClient())
					udp.Send(new byte[] {1}, 1, "127.0.0.1", 6666);
				App.Pump(1000);
				Assert.Equal(app.Folder, app.List.ImageFolder);
				Assert.Equal(4, app.List.Items.Count);
			}
		}

		[Fact]
		public void CameraConnectedMessageMovesItsImagesIntoTheImageFolder()
		{
			// The map is cleared and the Camera is only started after the App, so the camera node
			// can appear only through the connected message.
			NoCamera();
			ThermaRegistry.SetShowCameraConnected(true);
			// Without the date folder, transferred images land directly in dest; the next test
			// turns it on and expects a dated subfolder.
			ThermaRegistry.SetAppendDate(false);
			string defaultFolder = ThermaRegistry.GetDefaultImageFolder();
			try
			{
				using (App app = new App())
				using (Camera camera = new Camera())
				{
					Assert.Null(CameraNode(app));
					string dest = Path.Combine(app.Folder, "Camera");
					ThermaRegistry.SetDefaultImageFolder(dest);
					// The answer is queued before the message, because the dialog opens modally
					// inside the WndProc call. The timer fires within that modal loop, picks Move
					// and "never show", and presses OK.
					App.OnDialog(f =>
					{
						((RadioButton)App.Find(f, c => c.Name == "radioButtonMove")).Checked = true;
						((CheckBox)App.Find(f, c => c.Name == "checkBoxNeverShow")).Checked = true;
						App.Press(f, "OK");
					});
					T3ToolMessage(app, 1);

					Assert.NotNull(CameraNode(app));
					Assert.Empty(Directory.GetFiles(camera.Folder));
					Assert.Equal(4, Directory.GetFiles(dest).Length);
					Assert.Equal(dest, app.Tree.SelectedFolder());
					Assert.Equal(dest, app.List.ImageFolder);
					Assert.Equal(4, app.List.Items.Count);
					Assert.False(ThermaRegistry.GetShowCameraConnected());

					// wParam 0 removes the node and leaves no camera drive letter.
					T3ToolMessage(app, 0);
					Assert.Null(CameraNode(app));
					Assert.Equal("", app.Tree.GetCameraDriveLetter());
				}
			}
			finally
			{
				// These settings persist in the registry, so they are set back even when an
				// assertion fails.
				ThermaRegistry.SetShowCameraConnected(true);
				ThermaRegistry.SetDefaultImageFolder(defaultFolder);
			}
		}

		[Fact]
		public void TransferImagesCopiesTheCameraImagesAndSelectsTheNewFolder()
		{
			ThermaRegistry.SetAppendDate(true);
			string defaultFolder = ThermaRegistry.GetDefaultImageFolder();
			try
			{
				using (Camera camera = new Camera())
				using (App app = new App())
				{
					ThermaRegistry.SetDefaultImageFolder(app.Folder);
					// The dated folder is named after the current day in yyyy-MM-dd form, beneath
					// the default image folder.
					string dest = Path.Combine(app.Folder, DateTime.Now.ToString("yyyy-MM-dd"));
					App.OnDialog(f => App.Press(f, "OK"));
					app.Click("TransferImages");

					// Transfer copies rather than moves, so the camera keeps its four images.
					Assert.Equal(4, Directory.GetFiles(camera.Folder).Length);
					Assert.Equal(4, Directory.GetFiles(dest).Length);
					Assert.Equal(dest, app.Tree.SelectedFolder());
					Assert.Equal(4, app.List.Items.Count);
				}
			}
			finally
			{
				ThermaRegistry.SetAppendDate(false);
				ThermaRegistry.SetDefaultImageFolder(defaultFolder);
			}
		}

		[Fact]
		public void CaptureStoresAnImageThatTheListShows()
		{
			using (Camera camera = new Camera())
			using (App app = new App())
			{
				app.Tree.SelectCameraNode();
				App.Pump(500);
				app.Click("Capture");
				// Capture writes IR_0001.img into the camera folder; the wait allows up to 8
				// seconds for the list to reach five items.
				WaitFor(() => app.List.Items.Count == 5, 8000);
				Assert.True(File.Exists(Path.Combine(camera.Folder, "IR_0001.img")));
				Assert.Equal(5, app.List.Items.Count);
			}
		}

		[Fact]
		public void TransferImagesWithoutNetworkCameraCopiesTheSerialCameraImages()
		{
			NoCamera();
			string serial = App.NewFolder();
			string defaultFolder = ThermaRegistry.GetDefaultImageFolder();
			// With no camera in the map, TransferImages uses this serial setup. The Camera value
			// names the folder whose four images must reach dest.
			RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\RS232Lib");
			key.SetValue("Port", "COM1");
			key.SetValue("Camera", serial);
			try
			{
				using (App app = new App())
				{
					string dest = Path.Combine(app.Folder, "Serial");
					ThermaRegistry.SetDefaultImageFolder(dest);
					App.OnDialog(f =>
					{
						// Transfer runs inside PerformClick, and Cancel then closes the dialog
						// once that click has returned.
						App.Press(f, "Transfer");
						App.Press(f, "Cancel");
					});
					app.Click("TransferImages");

					Assert.Equal(4, Directory.GetFiles(dest).Length);
					Assert.Equal(dest, app.Tree.SelectedFolder());
					Assert.Equal(4, app.List.Items.Count);
				}
			}
			finally
			{
				// The serial settings are removed so later tests see no serial camera.
				Registry.CurrentUser.DeleteSubKeyTree(@"Software\RS232Lib", false);
				ThermaRegistry.SetDefaultImageFolder(defaultFolder);
			}
		}
	}
}
