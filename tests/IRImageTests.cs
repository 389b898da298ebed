/*
 * Tests for the single image view's IR image operations, driven through the running application on
 * the Motor.img test folder. Motor() starts each test in single image view with Motor.img shown,
 * and the helpers reach into the viewer's canvas, its tool strip and the result panel. Dialog and
 * message box handlers are set up before the click that opens them, and App.Pump gives queued
 * events time to run before each assertion. Several tests check whether a change leaves the image
 * Modified or writes it straight to the file.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using Xunit;
using VALVOBEX.QuickView;

namespace Tests
{
	/// <summary>The IR image operations of the single image view on Motor.img.</summary>
	public class IRImageTests
	{
		/// <summary>
		/// Starts the application in single image view, with Motor.img shown in the IR viewer and
		/// the list on the test folder.
		/// </summary>
		static App Motor()
		{
			App app = new App((int)ThumbnailView.VIEW_SINGLEIMAGE);
			// The registry is shared with other runs: the view is chosen here again
			app.Click("SingleImage");
			app.Select("Motor.img");
			Assert.Equal(app.Folder, app.List.ImageFolder);
			Assert.True(app.IRImage.Visible);
			return app;
		}

		/// <summary>
		/// Finds the viewer's inner control whose type is named Canvas; mouse and key input for
		/// drawing goes to it.
		/// </summary>
		static Control Canvas(App app) { return App.Find(app.Get<Control>("axCNexIRViewer"), c => c.GetType().Name == "Canvas"); }

		/// <summary>
		/// Calls the protected Control.OnMouseMove, OnMouseDown or OnMouseUp through reflection,
		/// with one click and no wheel delta, as if the mouse acted at x,y. The pump then lets the
		/// viewer handle it.
		/// </summary>
		static void Mouse(Control canvas, string what, MouseButtons button, int x, int y)
		{
			typeof(Control).GetMethod("OnMouse" + what, App.Any).Invoke(canvas, new object[] { new MouseEventArgs(button, 1, x, y, 0) });
			App.Pump(100);
		}

		/// <summary>
		/// The viewer's ToolStrip holds Select, Spot and Area at indexes 0, 1 and 2. Any other text
		/// gives FindIndex -1, and the Items indexer throws.
		/// </summary>
		static void ViewerTool(App app, string text)
		{
			ToolStrip tools = (ToolStrip)App.Find(app.Get<Control>("axCNexIRViewer"), c => c is ToolStrip);
			tools.Items[Array.FindIndex(new string[] { "Select", "Spot", "Area" }, s => s == text)].PerformClick();
			App.Pump(100);
		}

		static string Results(App app) { return app.Get<ThermaResultPanel>("panelOutput").labelAnalysisValues.Text; }

		static bool Checked(App app, string key) { return ((StateButtonTool)app.Toolbars.Tools[key]).Checked; }

		/// <summary>
		/// Reads one pixel from a fresh bitmap of the shown image; the bitmap is disposed after
		/// each read.
		/// </summary>
		static Color Pixel(App app, int x, int y)
		{
			using (Bitmap bmp = app.IRImage.GetBitmap((int)ThermaIRImage.DIBFLAGS.DIB_IMAGE, 1))
				return bmp.GetPixel(x, y);
		}

		[Fact]
		public void SaveAsWritesTheImageInEachOfTheFourFormats()
		{
			// Each pass sets up a handler for the Save As dialog, then clicks SaveAs: the handler
			// picks one of the four file types and types a full path.
			using (App app = Motor())
			{
				string[] names = { "Copy.img", "Plain.bmp", "Plain.jpg", "Analysis.bmp" };
				for (int i = 0; i < 4; i++)
				{
					string name = Path.Combine(app.Folder, names[i]);
					// The lambda runs later, inside the click, so it takes a copy of the loop
					// variable rather than i itself.
					int index = i;
					App.OnDialog(f =>
					{
						ComboBox type = (ComboBox)App.Find(f, c => c is ComboBox && ((ComboBox)c).Items.Count == 4);
						Assert.Equal(new string[] { "IR image (*.img)", "Bitmap (*.bmp)", "JPEG (*.jpg)", "Bitmap with analysis (*.bmp)" },
							new System.Collections.ArrayList(type.Items).ToArray(typeof(string)));
						type.SelectedIndex = index;
						App.Find(f, c => c is ComboBox && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown).Text = name;
						// The dialog's own thumbnail thread must finish before it closes (Mono)
						App.Pump(400);
						App.Press(f, "Save");
					});
					app.Click("SaveAs");
				}
				// Each file is checked by its start: the IR format's text mark, the JPEG start
				// marker FF D8, or "BM" for the two bitmaps.
				Assert.StartsWith("THERMAIMG", File.ReadAllText(Path.Combine(app.Folder, "Copy.img")));
				Assert.Equal(new byte[] { 0xFF, 0xD8 }, Head(app, "Plain.jpg"));
				Assert.Equal(new byte[] { (byte)'B', (byte)'M' }, Head(app, "Plain.bmp"));
				Assert.Equal(new byte[] { (byte)'B', (byte)'M' }, Head(app, "Analysis.bmp"));
				// The two bitmaps differ only because one has the analysis drawn on it.
				Assert.NotEqual(File.ReadAllBytes(Path.Combine(app.Folder, "Plain.bmp")), File.ReadAllBytes(Path.Combine(app.Folder, "Analysis.bmp")));
				// The copies are in the list; the shown image stays unchanged
				Assert.Equal(8, app.List.Items.Count);
				Assert.False(app.IRImage.Modified);

				// A save that fails is shown
				string[] shown = App.OnMessageBox();
				// The folder "gone" does not exist, so the save cannot succeed and a message must
				// appear.
				app.IRImage.SaveAs(Path.Combine(app.Folder, "gone", "Copy.img"), ThermaIRImage.ImageFormat.OriginalFormat);
				Assert.NotNull(shown[0]);
				string motor = Path.Combine(app.Folder, "Motor.img");
				// A directory now stands where Motor.img was, so the Save tool also fails on the
				// shown image.
				File.Delete(motor);
				Directory.CreateDirectory(motor);
				shown = App.OnMessageBox();
				app.Click("Save");
				Assert.NotNull(shown[0]);
			}
		}

		static byte[] Head(App app, string name)
		{
			byte[] b = File.ReadAllBytes(Path.Combine(app.Folder, name));
			return new byte[] { b[0], b[1] };
		}

		[Fact]
		public void ZoomRotateAndAutoAdjustChangeTheShownImage()
		{
			using (App app = Motor())
			{
				// The zoom tools behave as one group: checking 4x unchecks 1x. Zooming does not
				// mark the image Modified.
				app.Click("4x");
				Assert.Equal(4f, app.IRImage.GetZoomFactor());
				Assert.False(app.IRImage.Modified);
				Assert.True(Checked(app, "4x"));
				Assert.False(Checked(app, "1x"));
				app.Click("1x");
				Assert.True(Checked(app, "1x"));

				// A turn is saved to the file at once and the thumbnail is made anew
				ThermaListViewItem item = (ThermaListViewItem)app.List.SelectedItems[0];
				string file = File.ReadAllText(item.FileName);
				app.Click("RotateRight");
				// A right turn swaps the 160x120 image to 120x160.
				Assert.Equal(new Size(120, 160), app.IRImage.GetBitmap((int)ThermaIRImage.DIBFLAGS.DIB_IMAGE, 1).Size);
				Assert.False(app.IRImage.Modified);
				Assert.NotEqual(file, File.ReadAllText(item.FileName));
				// Waits at most 50 x 100 ms for the list's thumbnail to leave the WAIT state
				// before checking that it turned too.
				for (int i = 0; i < 50 && item.thumbType == ThumbnailType.WAIT; i++)
					App.Pump(100);
				Assert.True(item.thumbnailImage.Height > item.thumbnailImage.Width);
				app.Click("RotateLeft");
				Assert.Equal(new Size(160, 120), app.IRImage.GetBitmap((int)ThermaIRImage.DIBFLAGS.DIB_IMAGE, 1).Size);

				// HouseWall keeps a fixed scale; AutoAdjust spreads the palette over its temperatures
				app.Select("HouseWall.img");
				// Three pixels spread over the image; AutoAdjust must change at least one of them,
				// and it leaves the image Modified instead of saved.
				Color[] before = { Pixel(app, 5, 5), Pixel(app, 30, 100), Pixel(app, 110, 80) };
				app.Click("AutoAdjust");
				Assert.NotEqual(before, new Color[] { Pixel(app, 5, 5), Pixel(app, 30, 100), Pixel(app, 110, 80) });
				Assert.True(app.IRImage.Modified);
			}
		}

		[Fact]
		public void PaletteMenuChangesThePaletteAndPaletteFromImageGoesBack()
		{
			using (App app = Motor())
			{
				PopupMenuTool menu = (PopupMenuTool)app.Toolbars.Tools["Palette"];
				string[] files = Directory.GetFiles(ThermaRegistry.GetPalettePath(), "*.pal");
				// The menu has one tool for each .pal file in the palette folder plus one more
				// tool.
				Assert.Equal(files.Length + 1, menu.Tools.Count);
				string rainbow = Array.Find(files, f => f.EndsWith("Rainbow.pal"));
				// A palette tool's key is the file's full path, and its caption is the file name
				// without its extension.
				Assert.Equal("Rainbow", app.Toolbars.Tools[rainbow].SharedProps.Caption);

				Color iron = Pixel(app, 5, 5);
				app.Click(rainbow);
				Assert.Equal(rainbow, app.IRImage.Palette);
				Assert.NotEqual(iron, Pixel(app, 5, 5));
				// The palette stays for the next image
				app.Select("FuseBox.img");
				// Going to FuseBox.img and back shows the chosen palette is still used for
				// Motor.img.
				app.Select("Motor.img");
				Assert.NotEqual(iron, Pixel(app, 5, 5));
				// PaletteFromImage returns the pixel to the colour it had before any palette was
				// chosen.
				app.Click("PaletteFromImage");
				Assert.Equal(iron, Pixel(app, 5, 5));
			}
		}

		[Fact]
		public void FlyingSpotShowsTheTemperatureUnderTheMouse()
		{
			using (App app = Motor())
			{
				Infragistics.Win.UltraWinStatusBar.UltraStatusBar bar = app.Get<Infragistics.Win.UltraWinStatusBar.UltraStatusBar>("ultraStatusBar");
				// The status bar panel "flying" is shown only while the FlyingSpot tool is
				// checked.
				Assert.False(bar.Panels["flying"].Visible);
				((StateButtonTool)app.Toolbars.Tools["FlyingSpot"]).Checked = true;
				// The checked state is set first, so the click is handled with the new state.
				app.Click("FlyingSpot");
				Assert.True(bar.Panels["flying"].Visible);
				// Moving the mouse to where sp1 sits should show sp1's own reading; the result
				// line has two spaces after "sp1:".
				Mouse(Canvas(app), "Move", MouseButtons.None, 128, 65);
				// sp1 sits at 128,65
				Assert.Contains("sp1:  " + bar.Panels["flying"].Text, Results(app));
				((StateButtonTool)app.Toolbars.Tools["FlyingSpot"]).Checked = false;
				app.Click("FlyingSpot");
				Assert.False(bar.Panels["flying"].Visible);
			}
		}

		[Fact]
		public void ObjectParametersAreCheckedAndChangeTheReadings()
		{
			using (App app = Motor())
			{
				string readings = Results(app);
				string[] messages = new string[2];
				bool openAfterErrors = false;
				// The handler enters two emissivity values that must be refused, one out of range
				// and one not a number, then 0.5, which is accepted.
				App.OnDialog(f =>
				{
					bool closing = false;
					// FormClosing shows whether either refused value let the dialog begin to
					// close.
					f.FormClosing += delegate { closing = true; };
					TextBox emis = (TextBox)App.Find(f, c => c.Name == "textBoxEmis");
					Assert.Equal("0.95", emis.Text);
					emis.Text = "2";
					string[] first = App.OnMessageBox();
					App.Press(f, "OK");
					messages[0] = first[0];
					emis.Text = "abc";
					string[] second = App.OnMessageBox();
					App.Press(f, "OK");
					messages[1] = second[0];
					openAfterErrors = !closing;
					emis.Text = "0.5";
					App.Press(f, "OK");
				});
				app.Click("ObjectParameters");
				Assert.Equal("The emissivity must be between 0.10 and 1.00.", messages[0]);
				Assert.Equal(messages[0], messages[1]);
				Assert.True(openAfterErrors);
				Assert.NotEqual(readings, Results(app));
				Assert.True(app.IRImage.Modified);
				// Reads the parameters back from the image; 0.5 must match to 3 decimal places.
				ObjectParameters p = new ObjectParameters();
				app.IRImage.GetObjectParameters(p);
				Assert.Equal(0.5, p.Emis, 3);
			}
		}

		[Fact]
		public void DescriptionIsEditedSavedAndShown()
		{
			using (App app = Motor())
			{
				App.OnDialog(f =>
				{
					TextBox box = (TextBox)App.Find(f, c => c is TextBox);
					Assert.Equal("Pump motor M2, drive end bearing\r\nwarmer than the motor body", box.Text);
					box.Text = "Bearing replaced";
					App.Press(f, "OK");
				});
				// Clicking the description label opens the same editor as the ImageDescription
				// tool.
				app.Call("ultraLabelDescription_Click", null, EventArgs.Empty);
				Assert.Equal("Bearing replaced", app.Get<ThermaResultPanel>("panelOutput").labelDescriptionValue.Text);
				// The new description is written to the file at once, so the image is not left
				// Modified.
				Assert.False(app.IRImage.Modified);
				Assert.Contains("Description Bearing replaced\n", File.ReadAllText(Path.Combine(app.Folder, "Motor.img")));

				// Cancel keeps the description
				App.OnDialog(f => { App.Find(f, c => c is TextBox).Text = "x"; App.Press(f, "Cancel"); });
				app.Click("ImageDescription");
				Assert.Equal("Bearing replaced", app.IRImage.GetImageComment());
			}
		}

		[Fact]
		public void AnalysisDrawnInTheViewerUpdatesTheResultsAndIsSavedOnLeaving()
		{
			// Declared outside the using block so the file can still be read after the application
			// is disposed.
			string motor;
			using (App app = Motor())
			{
				motor = Path.Combine(app.Folder, "Motor.img");
				Control canvas = Canvas(app);
				ViewerTool(app, "Spot");
				// A left press and release at 20,100 with the Spot tool adds a spot named sp3.
				Mouse(canvas, "Down", MouseButtons.Left, 20, 100);
				Mouse(canvas, "Up", MouseButtons.Left, 20, 100);
				Assert.Contains("sp3:", Results(app));
				Assert.True(app.IRImage.Modified);

				// Selected and deleted with the Delete tool while the viewer has the focus
				ViewerTool(app, "Select");
				Mouse(canvas, "Down", MouseButtons.Left, 20, 100);
				Mouse(canvas, "Up", MouseButtons.Left, 20, 100);
				canvas.Focus();
				// With the canvas focused, the Delete tool removes the selected spot, not the
				// image file: the list keeps all 4 images.
				app.Click("Delete");
				Assert.DoesNotContain("sp3:", Results(app));
				Assert.Equal(4, app.List.Items.Count);

				// An area, then another image: the changed image is saved
				ViewerTool(app, "Area");
				// Dragging from 10,10 to 30,25 draws area ar2; the file records it as those four
				// numbers.
				Mouse(canvas, "Down", MouseButtons.Left, 10, 10);
				Mouse(canvas, "Up", MouseButtons.Left, 30, 25);
				Assert.Contains("ar2:", Results(app));
				// Leaving a Modified image saves it; coming back loads ar2 from the file, and the
				// image is no longer Modified.
				app.Select("FuseBox.img");
				Assert.Contains("Area ar2 10 10 30 25\n", File.ReadAllText(motor));
				app.Select("Motor.img");
				Assert.Contains("ar2:", Results(app));
				Assert.False(app.IRImage.Modified);

				// A change at the end of the program is saved too
				ViewerTool(app, "Spot");
				// This spot is added just before the application is disposed; the check after the
				// using block shows it was saved, named sp3 again.
				Mouse(canvas, "Down", MouseButtons.Left, 20, 100);
				Mouse(canvas, "Up", MouseButtons.Left, 20, 100);
			}
			Assert.Contains("Spot sp3 20 100\n", File.ReadAllText(motor));
		}
	}
}
