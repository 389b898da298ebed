/*
 * Tests of the image list, its views and sort order, stepping through single image view, the
 * result panel and the file tools, run on the same four test images. Most tests start the
 * application, click toolbar tools by key and read back the list, the status bar text or the
 * registry. Send imitates the message loop by handing a Windows message straight to a control's
 * WndProc, so key and wheel input follow the same path as real input. Registry checks come after
 * the using block, once closing the application has saved the settings.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinStatusBar;
using MTXSDKLib;
using Xunit;
using VALVOBEX.QuickView;

namespace Tests
{
	/// <summary>The image list, its views and sorting, single image view, result panel, file tools.</summary>
	public class ListTests
	{
		/// <summary>
		/// The list item at index i, in the list's current order.
		/// </summary>
		static ThermaListViewItem Item(App app, int i) { return (ThermaListViewItem)app.List.Items[i]; }
		/// <summary>
		/// File names without folders, in the list's current order.
		/// </summary>
		static string[] Names(App app) { return app.List.Items.Cast<ThermaListViewItem>().Select(i => Path.GetFileName(i.FileName)).ToArray(); }
		/// <summary>
		/// Status bar panel 1, which reads "Image n of m".
		/// </summary>
		static string Status(App app) { return app.Get<UltraStatusBar>("ultraStatusBar").Panels[1].Text; }

		/// <summary>A message handed to the control's window procedure, as the message loop does.</summary>
		static void Send(Control c, int msg, int wParam)
		{
			// The message goes to the control's own handle; lParam stays zero.
			Message m = Message.Create(c.Handle, msg, (IntPtr)wParam, IntPtr.Zero);
			// WndProc is protected, so it is invoked through reflection; the pump then lets any
			// follow-up work finish.
			typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { m });
			App.Pump(500);
		}

		[Fact]
		public void ViewToolsMakeThumbnailsAndTheViewIsSavedAtClose()
		{
			using (App app = new App())
			{
				app.Click("LargeThumbnails");
				Assert.Equal(ThumbnailView.VIEW_LARGE, app.List.ViewType);
				// Large thumbnails are 160x140, small ones 80x64.
				Assert.Equal(new System.Drawing.Size(160, 140), app.List.LargeImageList.ImageSize);
				// Gives the thumbnail work 1.5 s before every item is expected to be NORMAL with
				// an image.
				App.Pump(1500);
				foreach (ThermaListViewItem item in app.List.Items)
				{
					// IR images through the thumbnail viewer, the visual one as a bitmap
					Assert.Equal(ThumbnailType.NORMAL, item.thumbType);
					Assert.NotNull(item.thumbnailImage);
					Assert.Equal(item.FileName.EndsWith(".img"), item.IsIrImage);
				}
				app.Click("SmallThumbnails");
				Assert.Equal(new System.Drawing.Size(80, 64), app.List.LargeImageList.ImageSize);
				app.Click("SingleImage");
			}
			// Disposing the application saved the last view chosen, which was single image.
			Assert.Equal((int)ThumbnailView.VIEW_SINGLEIMAGE, ThermaRegistry.GetViewType());
		}

		[Fact]
		public void SavedSingleImageViewIsShownAtStart()
		{
			// PreLoad only checks the saved view's tool; the tool's click applies it
			using (App app = new App((int)ThumbnailView.VIEW_SINGLEIMAGE))
			{
				Assert.Equal(ThumbnailView.VIEW_SINGLEIMAGE, app.List.ViewType);
				// The list is hidden and the IR viewer shows the first image.
				Assert.False(app.List.Visible);
				Assert.True(app.IRImage.Visible);
				Assert.Equal("Image 1 of 4", Status(app));
			}
		}

		[Fact]
		public void SortToolsOrderTheImagesAndTheSortIsSaved()
		{
			using (App app = new App())
			{
				app.Select("MotorVisual.jpg");
				app.Click("Size");
				// The expected order comes straight from the file lengths in the folder.
				string[] bySize = Directory.GetFiles(app.Folder).OrderBy(f => new FileInfo(f).Length).Select(Path.GetFileName).ToArray();
				Assert.Equal(bySize, Names(app));
				// The status bar gives the selected image's new place
				Assert.Equal("Image " + (Array.IndexOf(bySize, "MotorVisual.jpg") + 1) + " of 4", Status(app));
				app.Click("Type");
				// Sorting by type puts the only JPEG last, at index 3.
				Assert.Equal("MotorVisual.jpg", Names(app)[3]);
				app.Click("Name");
				Assert.Equal(new[] { "FuseBox.img", "HouseWall.img", "Motor.img", "MotorVisual.jpg" }, Names(app));
				app.Click("Date");
			}
			// Date was the last sort clicked, and 2 is the value it leaves in the registry.
			Assert.Equal(2, ThermaRegistry.GetSortBy());
		}

		[Fact]
		public void SingleImageStepsOneImageATimeByToolKeyAndWheel()
		{
			using (App app = new App())
			{
				app.Click("Name");
				app.Click("SingleImage");
				Assert.Equal("Image 1 of 4", Status(app));
				// On the first image Previous is disabled, and on the last Next is disabled.
				Assert.False(app.Toolbars.Tools["Previous"].SharedProps.Enabled);
				app.Click("Next");
				Assert.Equal("Image 2 of 4", Status(app));
				Assert.True(app.Toolbars.Tools["Previous"].SharedProps.Enabled);

				// PageDown while the IR viewer has the focus reaches the form (KeyPreview)
				Control viewer = app.Get<Control>("axCNexIRViewer");
				Control canvas = App.Find(viewer, c => c.GetType().Name == "Canvas");
				canvas.Focus();
				// 0x0100 is WM_KEYDOWN. The canvas gets the key, yet the form steps to the next
				// image.
				Send(canvas, 0x0100, (int)Keys.PageDown);
				Assert.Equal("Image 3 of 4", Status(app));
				Assert.True(app.IRImage.Visible);

				// One wheel notch on the viewer, then on the visual image, is one step
				canvas.Focus();
				// 0x020A is WM_MOUSEWHEEL; the delta sits in the high word of wParam. -120 is one
				// notch toward the user and steps forward; +120 steps back.
				Send(canvas, 0x020A, -120 << 16);
				Assert.Equal("Image 4 of 4", Status(app));
				ThermaVisualImage visual = app.Get<ThermaVisualImage>("visualImage");
				Assert.True(visual.Visible);
				// The fourth image is the JPEG, so the visual image control replaces the IR
				// viewer.
				Assert.False(app.IRImage.Visible);
				Assert.Equal(app.List.Items[3].Text, Path.GetFileName(visual.FileName));
				Assert.False(app.Toolbars.Tools["Next"].SharedProps.Enabled);
				visual.Focus();
				Send(visual, 0x020A, 120 << 16);
				Assert.Equal("Image 3 of 4", Status(app));
				app.Click("Previous");
				Assert.Equal("Image 2 of 4", Status(app));
			}
		}

		[Fact]
		public void ResultPanelShowsTheImageAndFollowsItsAnalysis()
		{
			// Set before start so readings are formatted in °C.
			ThermaRegistry.SetTemperatureUnit(ThermaRegistry.TUNIT_CELSIUS);
			using (App app = new App())
			{
				UltraLabel description = app.Get<UltraLabel>("ultraLabelDescription");
				UltraLabel analysis = app.Get<UltraLabel>("ultraLabelAnalysis");
				UltraLabel comments = app.Get<UltraLabel>("ultraLabelTextComments");
				app.Select("Motor.img");
				Assert.StartsWith("Pump motor M2", description.Text);
				Assert.Equal(app.IRImage.GetImageComment(), description.Text);
				Assert.Contains("Plant: Hall 3", comments.Text);
				string[] lines = analysis.Text.Split('\n');
				// The analysis label has one line for each analysis in the image.
				Assert.Equal(app.IRImage.Analysis.Count, lines.Length);
				Assert.Contains("ar1:  Min 38.1 °C   Max 48.4 °C   Average 42.0 °C", lines);
				Assert.Contains("sp1:  70.2 °C", lines);

				// A spot added in the viewer is listed at once
				((MtxIRSDK)app.Get<AxAlroTec.AxCNexIRViewer>("axCNexIRViewer").IMtxIRSDK).AddAnalysis(AnalysisType.anaPoint, 5, 5, 5, 5);
				App.Pump(300);
				Assert.Equal(lines.Length + 1, analysis.Text.Split('\n').Length);
				Assert.True(app.IRImage.Modified);

				app.Select("MotorVisual.jpg");
				Assert.Equal("", analysis.Text);
				Assert.Equal("", comments.Text);
				Assert.False(app.Get<Label>("labelAnalysis").Visible);

				// A JPEG's EXIF ImageDescription (an APP1 segment put after the start mark of a copy)
				byte[] jpg = File.ReadAllBytes(Path.Combine(app.Folder, "MotorVisual.jpg"));
				// Builds an APP1 segment of 46 bytes after its marker: the 2-byte length, 10 bytes
				// of "Exif\0\0" and the "II*\0" header, 22 bytes of TIFF offset, IFD and next-IFD
				// link, and the 12-byte text.
				MemoryStream exif = new MemoryStream();
				BinaryWriter w = new BinaryWriter(exif);
				w.Write(new byte[] { 0xFF, 0xE1, 0, 46 });
				w.Write(Encoding.ASCII.GetBytes("Exif\0\0II*\0"));
				// One IFD entry: tag 0x010e, ASCII, 12 bytes at offset 26
				w.Write(8); w.Write((short)1); w.Write((short)ExifExtractor.PropertyTagImageDescription); w.Write((short)ExifExtractor.PropertyTagTypeASCII); w.Write(12); w.Write(26); w.Write(0);
				w.Write(Encoding.ASCII.GetBytes("Pump motor\0\0"));
				// The segment goes right after the file's first two bytes, the JPEG start marker.
				File.WriteAllBytes(Path.Combine(app.Folder, "Photo.jpg"), jpg.Take(2).Concat(exif.ToArray()).Concat(jpg.Skip(2)).ToArray());
				app.Click("Refresh");
				app.Select("Photo.jpg");
				Assert.Equal("Pump motor", description.Text);
			}
		}

		[Fact]
		public void StateMarksLeadTheReadings()
		{
			AnalyzeSymbol s = new AnalyzeSymbol("sp1", (int)AnalysisType.anaPoint, ThermaRegistry.TUNIT_CELSIUS);
			s.Temp = 36.46;
			s.TempState = (short)AnalysisResult.arAboveRange;
			// 36.46 shows as 36.5. Above and below range add ">" and "<", invalid replaces the
			// number, and a reading within limits starts with the number followed by a space.
			Assert.StartsWith(">36.5", s.TempAsString);
			s.TempState = (short)AnalysisResult.arBelowRange;
			Assert.StartsWith("<36.5", s.TempAsString);
			s.TempState = (short)AnalysisResult.arInvalid;
			Assert.Equal("INVALID", s.TempAsString);
			s.TempState = (short)AnalysisResult.arWithinLimits;
			Assert.StartsWith("36.5 ", s.TempAsString);
		}

		[Fact]
		public void EditToolsCopyMoveDeleteRenameAndSelect()
		{
			using (App app = new App())
			{
				string other = App.NewFolder();
				// Empties the new folder, so the counts below see only pasted files.
				foreach (string f in Directory.GetFiles(other))
					File.Delete(f);
				app.Click("SelectAll");
				Assert.Equal(4, app.List.SelectedItems.Count);
				app.Select("Motor.img");
				app.Click("InvertSelection");
				// Inverting a selection of one image out of four leaves the other 3 selected.
				Assert.Equal(3, app.List.SelectedItems.Count);

				app.Select("Motor.img");
				app.Click("Copy");
				Assert.True(Clipboard.ContainsFileDropList());
				Assert.True(app.Toolbars.Tools["Paste"].SharedProps.Enabled);
				app.List.ImageFolder = other;
				app.Click("Paste");
				Assert.True(File.Exists(Path.Combine(other, "Motor.img")));
				Assert.True(File.Exists(Path.Combine(app.Folder, "Motor.img")));

				// A paste over another file of the same name asks: No keeps that file, Yes replaces it (and shows it)
				File.Copy(Path.Combine(app.Folder, "FuseBox.img"), Path.Combine(other, "Motor.img"), true);
				foreach (string answer in new[] { "No", "Yes" })
				{
					App.OnDialog(f => App.Press(f, answer));
					app.Click("Paste");
					Assert.Equal(File.ReadAllBytes(Path.Combine(app.Folder, answer == "No" ? "FuseBox.img" : "Motor.img")),
						File.ReadAllBytes(Path.Combine(other, "Motor.img")));
					// The description shown is the one read from whichever file is in
					// other\Motor.img: FuseBox's starts "Cabinet", Motor's starts "Pump motor".
					Assert.StartsWith(answer == "No" ? "Cabinet" : "Pump motor", app.Get<UltraLabel>("ultraLabelDescription").Text);
				}

				app.List.ImageFolder = app.Folder;
				app.Select("FuseBox.img");
				app.Click("Cut");
				app.List.ImageFolder = other;
				app.Click("Paste");
				Assert.True(File.Exists(Path.Combine(other, "FuseBox.img")));
				Assert.False(File.Exists(Path.Combine(app.Folder, "FuseBox.img")));
				// Cut and paste moves FuseBox.img, so the other folder now lists 2 images.
				Assert.Equal(2, app.List.Items.Count);

				// Renamed in place, Del is the text box's; the Delete tool then asks
				string asked = null;
				App.OnDialog(f => { asked = App.MessageText(f); App.Press(f, "Yes"); });
				app.Select("Motor.img");
				app.Click("Rename");
				// During the in-place rename, the Delete key goes to the edit box, and no
				// confirmation appears.
				Send(app.Form.ActiveControl, 0x0100, (int)Keys.Delete);
				Assert.Null(asked);
				// Escape ends the edit before the Delete tool is used.
				Send(app.Form.ActiveControl, 0x0100, (int)Keys.Escape);
				app.Click("Delete");
				Assert.NotNull(asked);
				Assert.False(File.Exists(Path.Combine(other, "Motor.img")));
				Assert.Equal(1, app.List.Items.Count);

				// Several images: FormRenameImages gives the new names, and stays open after a wrong one
				app.List.ImageFolder = app.Folder;
				app.Click("SelectAll");
				bool openAfterError = false;
				// With all three remaining images selected, the rename form is first given a name
				// with '?', which must be refused, then "Plant".
				App.OnDialog(f =>
				{
					// Mono decides to close as the form's DialogResult is set (FormClosing)
					bool closing = false;
					f.FormClosing += delegate { closing = true; };
					((RadioButton)App.Find(f, c => c.Name == "radioButtonReplaceName")).Checked = true;
					App.Find(f, c => c.Name == "textFileName").Text = "pump?";
					// Handles the message box for the refused name so it does not block.
					App.OnMessageBox();
					App.Press(f, "OK");
					openAfterError = !closing;
					App.Find(f, c => c.Name == "textFileName").Text = "Plant";
					App.Press(f, "OK");
				});
				app.Click("Rename");
				Assert.True(openAfterError);
				// All three files now have names beginning "Plant".
				Assert.Equal(3, Directory.GetFiles(app.Folder, "Plant*").Length);
				Assert.Equal(3, app.List.Items.Count);
			}
		}
	}
}
