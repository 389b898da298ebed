/*
 * Tests of the folder tree beside the image list and of the toolbar commands that act on folders.
 * Folders are changed on disk and then either Refresh is clicked or ThermaTree's watcher and drag
 * handlers are invoked by reflection, and nodes are looked up by path. Each dialog or message box
 * is answered by a timer queued before the click that opens it. One test drives the real pointer
 * through xdotool, so it needs an X server.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinTree;
using Xunit;
using VALVOBEX.QuickView;

namespace Tests
{
	public class FolderTests
	{
		/// <summary>
		/// Depth-first search below parent, not comparing parent itself. Tags are trimmed of a
		/// trailing '/' first, so a tag ".../Shots/" matches the path ".../Shots". Returns null
		/// when no node has the path.
		/// </summary>
		static UltraTreeNode Node(UltraTreeNode parent, string path)
		{
			foreach (UltraTreeNode node in parent.Nodes)
			{
				if (((string)node.Tag).TrimEnd('/') == path)
					return node;
				UltraTreeNode found = Node(node, path);
				if (found != null)
					return found;
			}
			return null;
		}

		static UltraTreeNode Node(App app, string path) { return Node(app.Tree.Nodes[0], path); }

		/// <summary>
		/// Panel 0 shows the listed folder and panel 1 the image position, such as "Image 1 of 3"
		/// or "No images".
		/// </summary>
		static string Status(App app, int panel) { return app.Get<UltraStatusBar>("ultraStatusBar").Panels[panel].Text; }

		static void Select(UltraTreeNode node)
		{
			// The pump lets the list load the folder before the caller checks it.
			node.Selected = true;
			App.Pump(800);
		}

		/// <summary>Answers the next folder browser with this folder.</summary>
		static void OnFolderBrowser(string folder, Action<Form> then)
		{
			// The dialog form's tree view keeps its FolderBrowserDialog in the private field
			// parentDialog; setting SelectedPath there chooses the folder. The callback then runs
			// before OK, so it can queue an answer for a message box that OK opens.
			App.OnDialog(f =>
			{
				Control tree = App.Find(f, c => c is TreeView);
				((FolderBrowserDialog)tree.GetType().GetField("parentDialog", App.Any).GetValue(tree)).SelectedPath = folder;
				then(f);
				App.Press(f, "OK");
			});
		}

		/// <summary>
		/// Unlike App.Call, an exception thrown by the handler surfaces here wrapped in a
		/// TargetInvocationException.
		/// </summary>
		static object Raise(App app, string method, params object[] args)
		{
			return typeof(ThermaTree).GetMethod(method, App.Any).Invoke(app.Tree, args);
		}

		[Fact]
		public void TreeHoldsMyPicturesAndTheShortcutsAndSelectingAFolderFillsTheList()
		{
			// This path is never created, so its shortcut must stay out of the tree.
			string missing = Path.Combine(App.NewFolder(), "Gone");
			string myPictures = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
			Directory.CreateDirectory(myPictures);
			// With no camera node, the root has just two children: My Pictures, then the Tests
			// shortcut.
			Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\VALVOBEX Systems\TeldaVo Connect\Map\Camera", false);
			using (App app = new App())
			{
				string empty = Path.Combine(app.Folder, "Hall.A");
				Directory.CreateDirectory(empty);
				Directory.CreateDirectory(Path.Combine(app.Folder, "Hall.B"));
				// Of the four sample images three remain, giving "Image 1 of 3" below.
				File.Delete(Path.Combine(app.Folder, "Motor.img"));
				new ThermaRegistry().SetShortcut("Gone", missing);	// left out while missing
				// The tree is rebuilt so that it reads the shortcut list again, including the
				// added "Gone" one.
				app.Tree.Initialize();
				UltraTreeNode root = app.Tree.Nodes[0];
				Assert.Equal("My image shortcuts", root.Text);
				Assert.Equal(2, root.Nodes.Count);
				Assert.Equal(myPictures, root.Nodes[0].Tag);
				Assert.Equal("Tests", root.Nodes[1].Text);

				Select(root.Nodes[1]);
				Assert.Equal(app.Folder, Status(app, 0));
				Assert.Equal(3, app.List.Items.Count);
				Assert.Equal("Image 1 of 3", Status(app, 1));

				// A folder shows its whole name, dots and all
				Assert.Equal("Hall.A", Node(app, empty).Text);
				Assert.Equal("Hall.B", Node(app, Path.Combine(app.Folder, "Hall.B")).Text);
				Select(Node(app, empty));
				Assert.Equal(empty, app.List.ImageFolder);
				Assert.Equal(empty, Status(app, 0));
				Assert.Equal("No images", Status(app, 1));

				// The root stands for no folder, so the list's folder and the status path both
				// become "".
				Select(root);
				Assert.Equal("", app.List.ImageFolder);
				Assert.Equal("", Status(app, 0));
				Assert.Equal("No images", Status(app, 1));
			}
		}

		[Fact]
		public void RenamingTheSelectedFolderKeepsTheListOnIt()
		{
			using (App app = new App())
			{
				string sub = Path.Combine(app.Folder, "Old");
				Directory.CreateDirectory(sub);
				// Old gets one image, and Refresh adds its node before it is selected.
				File.Move(Path.Combine(app.Folder, "Motor.img"), Path.Combine(sub, "Motor.img"));
				app.Click("Refresh");
				Select(Node(app, sub));
				Assert.Equal("Image 1 of 1", Status(app, 1));

				// As the folder watcher reports a rename done outside the program
				string renamed = Path.Combine(app.Folder, "New");
				Directory.Move(sub, renamed);
				// RenamedEventArgs takes the directory, the new name and the old name, which gives
				// full paths app.Folder/New and app.Folder/Old. The sender is null, and the folder
				// is moved first so the handler finds it on disk.
				Raise(app, "OnFolderRenamed", null, new RenamedEventArgs(WatcherChangeTypes.Renamed, app.Folder, "New", "Old"));
				App.Pump(800);
				Assert.Equal(renamed, app.List.ImageFolder);
				Assert.Equal(renamed, Status(app, 0));
				Assert.Equal(1, app.List.Items.Count);
				Assert.Equal(renamed, app.Tree.SelectedFolder());

				// As the watcher reports a folder made inside a shown but closed folder that has subfolders
				Node(app, app.Folder).Expanded = false;
				string made = Path.Combine(app.Folder, "Made");
				Directory.CreateDirectory(made);
				// No pump follows, so the test expects the node to exist as soon as
				// OnFolderCreated returns, even though its parent is collapsed.
				Raise(app, "OnFolderCreated", null, new FileSystemEventArgs(WatcherChangeTypes.Created, app.Folder, "Made"));
				Assert.NotNull(Node(app, made));
			}
		}

		[Fact]
		public void ImageShortcutsAreAddedAndRemovedAndKeptForTheNextStart()
		{
			string shots = Path.Combine(App.NewFolder(), "Shots");
			Directory.CreateDirectory(shots);
			File.Copy(Path.Combine(ThermaRegistry.GetSamplesPath(), "Motor.img"), Path.Combine(shots, "Motor.img"));
			string folder;
			using (App app = new App())
			{
				folder = app.Folder;
				// Both answers are queued before the click that opens the folder browser.
				OnFolderBrowser(shots, f => { });
				app.Click("AddImageShortcut");
				UltraTreeNode node = Node(app, shots);
				Assert.Equal("Shots", node.Text);
				Assert.True(node.Selected);
				Assert.Equal(1, app.List.Items.Count);

				// The same folder again is refused with a message
				string[] message = null;
				// The message-box answer is queued before the browser's OK, because the refusal
				// box appears while that OK click is still running.
				OnFolderBrowser(shots, f => message = App.OnMessageBox());
				app.Click("AddImageShortcut");
				Assert.Contains(shots, message[0]);
				// Counts the root's children with the Shots path: a refused duplicate leaves
				// exactly one.
				int count = 0;
				foreach (UltraTreeNode n in app.Tree.Nodes[0].Nodes)
					count += ((string)n.Tag).TrimEnd('/') == shots ? 1 : 0;
				Assert.Equal(1, count);

				Select(Node(app, folder));
				app.Click("RemoveImageShortcut");
				Assert.Null(Node(app, folder));
				Assert.True(app.Tree.Nodes[0].Selected);
			}
			// After the window closes, a new ThermaRegistry reads the saved list. The App
			// constructor cleared it and added Tests, and this test removed Tests, leaving only
			// Shots.
			ThermaRegistry reg = new ThermaRegistry();
			Assert.Equal(1, reg.CountShortcuts());
			Assert.Equal("Shots", reg.GetShortcut(0).DisplayName);
			Assert.Equal(shots, reg.GetShortcut(0).Path.TrimEnd('/'));
		}

		[Fact]
		public void NewFolderIsNamedAndRenamedWithNameChecksThenDeletedAfterAsking()
		{
			using (App app = new App())
			{
				string site = Path.Combine(app.Folder, "SiteB");
				Directory.CreateDirectory(Path.Combine(site, "Existing"));
				app.Click("Refresh");
				Select(Node(app, site));
				App.OnDialog(f =>
				{
					// Controls["textBoxFolder"] finds the dialog's direct child by its Name.
					f.Controls["textBoxFolder"].Text = "Inspections";
					App.Press(f, "OK");
				});
				app.Click("NewFolder");
				string inspections = Path.Combine(site, "Inspections");
				Assert.True(Directory.Exists(inspections));
				Assert.True(Node(app, inspections).Selected);
				Assert.Equal(inspections, app.List.ImageFolder);

				// Invalid and existing names show the error and keep the dialog open
				bool[] open = new bool[2];
				string[][] messages = new string[2][];
				App.OnDialog(f =>
				{
					f.Controls["textBoxFolder"].Text = "a:b";
					messages[0] = App.OnMessageBox();
					App.Press(f, "OK");
					App.OnDialog(g =>
					{
						open[0] = g == f;
						g.Controls["textBoxFolder"].Text = "Existing";
						messages[1] = App.OnMessageBox();
						App.Press(g, "OK");
						App.OnDialog(h =>
						{
							open[1] = h == f;
							h.Controls["textBoxFolder"].Text = "2024";
							App.Press(h, "OK");
						});
					});
				});
				app.Click("RenameFolder");
				Assert.Equal(new[] { true, true }, open);
				Assert.StartsWith("A folder name cannot contain", messages[0][0]);
				Assert.Contains("Inspections", messages[1][0]);
				string renamed = Path.Combine(site, "2024");
				Assert.False(Directory.Exists(inspections));
				Assert.True(Node(app, renamed).Selected);
				Assert.Equal(renamed, app.List.ImageFolder);

				// OK on the same name keeps the folder selected
				App.OnDialog(f => App.Press(f, "OK"));
				app.Click("RenameFolder");
				Assert.True(Node(app, renamed).Selected);

				// Delete Folder asks first: No keeps the folder, Yes deletes it
				string[] asked = new string[1];
				// The delete question is itself a modal message box, so OnDialog catches it and
				// MessageText reads the folder path it names.
				App.OnDialog(f => { asked[0] = App.MessageText(f); App.Press(f, "No"); });
				app.Click("DeleteFolder");
				Assert.Contains(renamed, asked[0]);
				Assert.True(Directory.Exists(renamed));
				Assert.True(Node(app, renamed).Selected);
				App.OnDialog(f => App.Press(f, "Yes"));
				app.Click("DeleteFolder");
				Assert.False(Directory.Exists(renamed));
				Assert.Null(Node(app, renamed));
				// Once the folder is deleted, the list moves to its parent.
				Assert.Equal(site, app.List.ImageFolder);

				// A folder made outside the program appears after Refresh without taking the
				// selection away from site.
				string outside = Path.Combine(site, "Outside");
				Directory.CreateDirectory(outside);
				app.Click("Refresh");
				Assert.NotNull(Node(app, outside));
				Assert.Equal(site, app.Tree.SelectedFolder());
			}
		}

		[Fact]
		public void SelectedThumbnailsDraggedOntoAFolderMoveThereAndLeaveTheList()
		{
			using (App app = new App())
			{
				string site = Path.Combine(app.Folder, "SiteB");
				Directory.CreateDirectory(site);
				app.Click("Refresh");
				// The folder's node is expanded so that SiteB has bounds to aim at.
				app.Select("Motor.img", "FuseBox.img");
				Node(app, app.Folder).Expanded = true;
				UltraTreeNode node = Node(app, site);
				Point from = app.List.PointToScreen(app.List.SelectedItems[0].Bounds.Location + new Size(20, 20));
				// The drag starts 20 px inside the first selected thumbnail and ends 10 px into
				// the node at half its height, in screen coordinates. xdotool presses the button,
				// moves in steps with pauses to the node, and releases there.
				Point to = app.Tree.PointToScreen(new Point(node.Bounds.X + 10, node.Bounds.Y + node.Bounds.Height / 2));
				// The user's mouse, through the X server
				System.Diagnostics.Process mouse = System.Diagnostics.Process.Start("xdotool", string.Format(
					"mousemove {0} {1} mousedown 1 sleep 0.3 mousemove {2} {1} sleep 0.3 mousemove {3} {4} sleep 0.3 mousemove {5} {4} sleep 0.5 mouseup 1",
					from.X, from.Y, from.X - 20, to.X + 10, to.Y, to.X));
				// Pumping while xdotool runs lets the form handle the mouse events as they come,
				// since the drag runs on this thread.
				while (!mouse.HasExited)
					App.Pump(100);
				App.Pump(1000);
				Assert.True(File.Exists(Path.Combine(site, "Motor.img")));
				Assert.False(File.Exists(Path.Combine(app.Folder, "Motor.img")));
				Assert.True(File.Exists(Path.Combine(site, "FuseBox.img")));
				// Two of the four images moved away, so two remain listed.
				Assert.Equal(2, app.List.Items.Count);
			}
		}

		[Fact]
		public void DroppedFilesAreMovedOrWithCtrlCopiedIntoTheFolder()
		{
			// The dropped files get new names because app.Folder already holds same-named copies
			// of the samples.
			string source = App.NewFolder();
			using (App app = new App())
			{
				UltraTreeNode node = Node(app, app.Folder);
				Point point = app.Tree.PointToScreen(new Point(node.Bounds.X + 5, node.Bounds.Y + node.Bounds.Height / 2));
				string[] samples = { "Motor.img", "FuseBox.img" };
				// Left button alone should give Move and with Ctrl Copy; only the Copy leaves the
				// source file in place.
				KeyState[] states = { KeyState.LeftMouse, KeyState.LeftMouse | KeyState.CtrlKey };
				for (int i = 0; i < 2; i++)
				{
					string file = Path.Combine(source, "Drop" + i + ".img");
					File.Move(Path.Combine(source, samples[i]), file);
					DataObject data = new DataObject(DataFormats.FileDrop, new string[] { file });
					// The effect starts as None; OnDragOver sets it on this same object, and
					// OnDragDrop then acts on it.
					DragEventArgs e = new DragEventArgs(data, (int)states[i], point.X, point.Y, DragDropEffects.Copy | DragDropEffects.Move, DragDropEffects.None);
					Raise(app, "OnDragOver", e);
					Raise(app, "OnDragDrop", e);
					App.Pump(500);
					Assert.Equal(i == 0 ? DragDropEffects.Move : DragDropEffects.Copy, e.Effect);
					Assert.Equal(i == 1, File.Exists(file));
					Assert.True(File.Exists(Path.Combine(app.Folder, "Drop" + i + ".img")));
				}

				// A drag held a second over a folder with subfolders opens it, on the tree's thread
				Directory.CreateDirectory(Path.Combine(app.Folder, "Sub"));
				app.Click("Refresh");
				node = Node(app, app.Folder);
				node.Expanded = false;
				int thread = 0;
				// If BeforeExpand never fires, thread stays 0 and the assert below fails.
				app.Tree.BeforeExpand += delegate { thread = System.Threading.Thread.CurrentThread.ManagedThreadId; };
				DataObject drag = new DataObject(DataFormats.FileDrop, new string[] { Path.Combine(app.Folder, "Drop0.img") });
				// Only one DragOver is raised. Holding for 1.5 s must expand the collapsed node,
				// and on the test's own thread, which runs the message loop.
				Raise(app, "OnDragOver", new DragEventArgs(drag, (int)KeyState.LeftMouse, point.X, point.Y, DragDropEffects.Move, DragDropEffects.None));
				App.Pump(1500);
				Assert.True(node.Expanded);
				Assert.Equal(System.Threading.Thread.CurrentThread.ManagedThreadId, thread);
			}
		}
	}
}
