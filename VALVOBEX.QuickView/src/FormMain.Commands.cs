using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.Misc;
using VALVOBEX.Labs;

namespace VALVOBEX.QuickView
{
	/// <summary>
	/// The main form's commands: the tools of the menus, toolbar and context menus, and the
	/// handlers of its controls.
	/// </summary>
	public partial class FormMain : System.Windows.Forms.Form
	{
		private PrintDocument printDocument;
		private int printIndex;
		private bool updatingMenu = false;

		#region Toolbars manager
		/// <summary>
		/// Every tool of the menus, the toolbar and the context menus lands here by its key.
		/// </summary>
		private void ultraToolbarsManager_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
		{
			// Checked states set by EnableDisableMenuItems are no user commands.
			if (updatingMenu)
				return;

			switch (e.Tool.Key)
			{
				//File
				case "AddImageShortcut":	treeFolders.AddImageShortCut();		break;
				case "RemoveImageShortcut":	treeFolders.RemoveImageShortCut();	break;
				case "TransferImages":
				{
					// A network camera has its drive; otherwise the serial camera's transfer dialog
					string destFolder = ThermaRegistry.GetDefaultImageFolder();
					if (treeFolders.GetCameraDriveLetter().Length > 0)
						ShowCameraConnectedForm(true);
					else if (serialCom.Transfer(destFolder))
						SelectNewFolder(destFolder);
					break;
				}
				case "Save":				irImage.Save();						break;
				case "SaveAs":				SaveAs();							break;
				case "SaveAsPDF":			SaveAsPDF();						break;
				case "PageSetup":
				{
					PageSetupDialog dlg = new PageSetupDialog();
					dlg.Document = GetPrintDocument();
					dlg.ShowDialog(this);
					break;
				}
				case "PrintPreview":
				{
					PrintPreviewDialog dlg = new PrintPreviewDialog();
					dlg.Document = GetPrintDocument();
					dlg.ShowDialog(this);
					break;
				}
				case "Print":
				{
					PrintDialog dlg = new PrintDialog();
					dlg.Document = GetPrintDocument();
					if (dlg.ShowDialog(this) == DialogResult.OK)
						dlg.Document.Print();
					break;
				}
				case "MailRecipient":		SendToMailRecipient();				break;
				case "TeldaVoReporter":		SendToReporter();					break;
				case "Exit":				Close();							return;
				//Edit
				case "Cut":					listViewImages.CutSelected();		break;
				case "Copy":				listViewImages.CopySelected();		break;
				case "Paste":				listViewImages.Paste();				break;
				case "CopyToFolder":		listViewImages.CopyToFolder();		break;
				case "MoveToFolder":		listViewImages.MoveToFolder();		break;
				case "Delete":
					// In the IR viewer Delete removes the selected analysis, elsewhere the images
					if (IsIRImageShown() && axCNexIRViewer.ContainsFocus)
						axCNexIRViewer.DeleteSelectedAnalysis(0);
					else
						listViewImages.DeleteSelected();
					break;
				case "Rename":				listViewImages.RenameSelected();	break;
				case "SelectAll":			listViewImages.SelectAll();			break;
				case "InvertSelection":		listViewImages.InvertSelection();	break;
				//View
				case "SmallThumbnails":		listViewImages.ViewType = ThumbnailView.VIEW_SMALL;			break;
				case "MediumThumbnails":	listViewImages.ViewType = ThumbnailView.VIEW_MEDIUM;		break;
				case "LargeThumbnails":		listViewImages.ViewType = ThumbnailView.VIEW_LARGE;			break;
				case "SingleImage":			listViewImages.ViewType = ThumbnailView.VIEW_SINGLEIMAGE;	break;
				case "Previous":			listViewImages.PrevImage();			break;
				case "Next":				listViewImages.NextImage();			break;
				case "Name":				listViewImages.SortColumn = 0;		SetStatusBarText();	break;
				case "Size":				listViewImages.SortColumn = 1;		SetStatusBarText();	break;
				case "Date":				listViewImages.SortColumn = 2;		SetStatusBarText();	break;
				case "Type":				listViewImages.SortColumn = 3;		SetStatusBarText();	break;
				case "Refresh":
					treeFolders.RefreshTree();
					listViewImages.RefreshImages();
					break;
				//Image
				case "AutoAdjust":			irImage.AutoAdjust();				break;
				case "ImageDescription":	EditImageDescription();				break;
				case "ObjectParameters":	EditObjectParameters();				break;
				case "FlyingSpot":
					irImage.ShowFlyingSpot = ((StateButtonTool)ultraToolbarsManager.Tools["FlyingSpot"]).Checked;
					break;
				case "PaletteFromImage":	irImage.ChangePalette();			break;
				case "RotateLeft":			irImage.RotateLeft();				break;
				case "RotateRight":			irImage.RotateRight();				break;
				case "1x":					irImage.Zoom(1);					break;
				case "2x":					irImage.Zoom(2);					break;
				case "4x":					irImage.Zoom(4);					break;
				case "8x":					irImage.Zoom(8);					break;
				case "Capture":				treeFolders.StoreAnImage();			break;
				//Tools
				case "Options":				ShowOptions();						break;
				case "Language":			SelectLanguage();					break;
				//Help
				case "QuickViewHelp":
				{
					ShellExecute shExec = new ShellExecute();
					shExec.Path = Path.Combine(Application.StartupPath, "QuickView.html");
					try { shExec.Execute(); } catch {}
					break;
				}
				case "Register...":			new FormRegister().ShowDialog(this);	break;
				case "About":				ShowAbout();						break;
				//Folder context menus
				case "NewFolder":			NewFolder();						break;
				case "DeleteFolder":		treeFolders.DeleteFolder();			break;
				case "RenameFolder":		RenameFolder(treeFolders.SelectedFolder());	break;
				default:
					// The palette tools of CreatePaletteMenu have their palette file as key
					if (e.Tool.Key.ToLower().EndsWith(".pal"))
						irImage.ChangePalette(e.Tool.Key);
					break;
			}
			EnableDisableMenuItems();
		}

		/// <summary>
		/// The toolbars stay where the window's style has them: the menu bar at the top, the
		/// toolbar in the style panel at the bottom dock area.
		/// </summary>
		private void ultraToolbarsManager_ToolbarModified(object sender, Infragistics.Win.UltraWinToolbars.ToolbarModifiedEventArgs e)
		{
			KeepToolbarsDocked();
		}

		private void ultraToolbarsManager_PropertyChanged(object sender, Infragistics.Win.PropertyChangedEventArgs e)
		{
			KeepToolbarsDocked();
		}

		private void KeepToolbarsDocked()
		{
			// Moving a toolbar back changes its properties again, which must not land here twice.
			if (m_bMovingToolbars)
				return;
			m_bMovingToolbars = true;
			try
			{
				if (ultraToolbarsManager.Toolbars["MainMenubar"].DockedPosition != DockedPosition.Top)
					ultraToolbarsManager.Toolbars["MainMenubar"].DockedPosition = DockedPosition.Top;
				if (ultraToolbarsManager.Toolbars["MainToolbar"].DockedPosition != DockedPosition.Bottom)
					ultraToolbarsManager.Toolbars["MainToolbar"].DockedPosition = DockedPosition.Bottom;
			}
			finally
			{
				m_bMovingToolbars = false;
			}
		}

		/// <summary>
		/// A menu shows the tools' states of this moment.
		/// </summary>
		private void ultraToolbarsManager_BeforeToolDropdown(object sender, Infragistics.Win.UltraWinToolbars.BeforeToolDropdownEventArgs e)
		{
			EnableDisableMenuItems();
		}

		/// <summary>
		/// The toolbars are not customizable (AllowCustomize is False).
		/// </summary>
		private void ultraToolbarsManager_BeforeDisplayCustomizeDialog(object sender, Infragistics.Win.UltraWinToolbars.BeforeDisplayCustomizeDialogEventArgs e)
		{
			e.Cancel = true;
		}
		#endregion

		#region Control events
		/// <summary>
		/// The status bar and the tools follow the selected image.
		/// </summary>
		private void listViewImages_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SetStatusBarText();
			if (listViewImages.SelectedItems.Count > 0)
			{
				ThermaListViewItem item = (ThermaListViewItem)listViewImages.SelectedItems[0];
				ultraStatusBar.Panels[2].Text = item.FileDate.ToString();
				ultraStatusBar.Panels[3].Text = String.Format("{0:N0} KB", (item.FileSize + 1023) / 1024);
			}
			else
			{
				ultraStatusBar.Panels[2].Text = "";
				ultraStatusBar.Panels[3].Text = "";
			}
			EnableDisableMenuItems();
		}

		/// <summary>
		/// In the single image view the wheel steps through the folder: forward to the previous
		/// image, backward to the next.
		/// </summary>
		private void FormMain_MouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (listViewImages.ViewType != ThumbnailView.VIEW_SINGLEIMAGE)
				return;
			// Under Mono a child's wheel reaches the form as well; the visual image and the viewer step by themselves.
			if (sender == this && (visualImage.ContainsFocus || axCNexIRViewer.ContainsFocus))
				return;
			if (e.Delta > 0)
				listViewImages.PrevImage();
			else if (e.Delta < 0)
				listViewImages.NextImage();
		}

		private void visualImage_MouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			FormMain_MouseWheel(sender, e);
		}

		private void axCNexIRViewer_MouseWheelEvent(object sender, AxAlroTec._INexIRViewerEvents_MouseWheelEvent e)
		{
			if (e.nForward != 0)
				listViewImages.PrevImage();
			else
				listViewImages.NextImage();
		}

		/// <summary>
		/// The IR viewer shows the image list's context menu.
		/// </summary>
		private void axCNexIRViewer_RightClick(object sender, System.EventArgs e)
		{
			EnableDisableMenuItems();
			((PopupMenuTool)ultraToolbarsManager.Tools["ListviewPop"]).ShowPopup(Cursor.Position, axCNexIRViewer);
		}

		/// <summary>
		/// Analysis drawn or removed in the viewer: the result panel shows the new values.
		/// </summary>
		private void axCNexIRViewer_DrawToolChanged(object sender, AxAlroTec._INexIRViewerEvents_DrawToolChangedEvent e)
		{
			panelOutput.UpdateResults();
			EnableDisableMenuItems();
		}

		private void ultraLabelDescription_Click(object sender, System.EventArgs e)
		{
			EditImageDescription();
		}

		private void labelDescriptionHeader_DoubleClick(object sender, System.EventArgs e)
		{
			EditImageDescription();
		}

		/// <summary>
		/// The folder watcher reports from its own thread; the list moves to the new path.
		/// </summary>
		private void treeFolders_SelectedFolderRenamed(object sender, RenamedEventArgs e)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new ThermaTree.SelectedFolderRenamedEventHandler(treeFolders_SelectedFolderRenamed), new object[] {sender, e});
				return;
			}
			listViewImages.ImageFolder = e.FullPath;
			SetStatusBarText();
		}

		/// <summary>
		/// The camera's notice comes from its listening thread; the list reloads the camera folder.
		/// </summary>
		private void treeFolders_CameraFolderModified(object sender, EventArgs e)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new ThermaTree.CameraFolderModifiedEventHandler(treeFolders_CameraFolderModified), new object[] {sender, e});
				return;
			}
			listViewImages.RefreshImages();
			SetStatusBarText();
		}

		/// <summary>
		/// Keys and the mouse wheel go back to the images after the splitter had the mouse.
		/// </summary>
		private void splitterVert_SplitterMoved(object sender, System.Windows.Forms.SplitterEventArgs e)
		{
			if (IsIRImageShown())
				irImage.SetFocus();
			else if (visualImage.Visible)
				visualImage.Focus();
			else
				listViewImages.Focus();
		}

		/// <summary>
		/// The logo in the size that fits the panel: the large one once large fonts make the
		/// panel taller than its designed 30 pixels.
		/// </summary>
		private void styleParentPanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Image logo = (styleParentPanel.Height > 30) ? styleLogoRefLarge.Image : styleLogoRefSmall.Image;
			if (styleLogo.Image != logo)
				styleLogo.Image = logo;
		}

		/// <summary>
		/// The background of the toolbar's panel is stretched over the whole panel.
		/// </summary>
		private void styleDockPanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			if (styleDockPanel.BackgroundImage != null)
				e.Graphics.DrawImage(styleDockPanel.BackgroundImage, styleDockPanel.ClientRectangle);
		}

		private void styleLogo_Click(object sender, System.EventArgs e)
		{
			ShowAbout();
		}

		/// <summary>
		/// At the first activation the tools get their states, and a start by the camera monitor
		/// (a camera was connected) offers the transfer of its images.
		/// </summary>
		private void FormMain_Activated(object sender, System.EventArgs e)
		{
			if (!firstActivate)
				return;
			firstActivate = false;
			EnableDisableMenuItems();
			if (StartedByT3Mon())
				ShowCameraConnectedForm(false);
		}
		#endregion

		#region Start and settings
		/// <summary>
		/// At the first start the user may copy the sample images into My Pictures; the question
		/// is asked once.
		/// </summary>
		private void CopySampleFiles()
		{
			if (ThermaRegistry.GetSampleFilesCopied())
				return;
			string samplesPath = ThermaRegistry.GetSamplesPath();
			if (!Directory.Exists(samplesPath))
				return;

			if (MessageBox.Show(ThermaResources.GetResourceString("msgCopySampleFiles"), ThermaResources.GetAppName(), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				string myPictures = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
				try
				{
					Directory.CreateDirectory(myPictures);
					foreach (string file in Directory.GetFiles(samplesPath))
					{
						string destFile = Path.Combine(myPictures, Path.GetFileName(file));
						if (!File.Exists(destFile))
							File.Copy(file, destFile);
					}
				}
				catch
				{
				}
			}
			ThermaRegistry.SetSampleFilesCopied(true);
		}

		/// <summary>
		/// Tells the camera monitor the language chosen: the registered QVLangMessage goes to all
		/// top-level windows with the culture's id in wParam.
		/// </summary>
		private void LanguageToT3Mon()
		{
			try
			{
				int lcid = new System.Globalization.CultureInfo(ThermaRegistry.GetCulture()).LCID;
				PostMessage((IntPtr)0xffff, wmQVLangMessage, (uint)lcid, 0);		// HWND_BROADCAST
			}
			catch
			{
			}
		}

		/// <summary>
		/// New units reach the open IR images, the list and the result panel; the default folder
		/// reaches the serial camera's transfer.
		/// </summary>
		private void ShowOptions()
		{
			FormOptions frm = new FormOptions();
			if (frm.ShowDialog(this) != DialogResult.OK)
				return;

			irImage.TemperatureUnit = (short)ThermaRegistry.GetTemperatureUnit();
			irImage.DistanceUnit    = (short)ThermaRegistry.GetDistanceUnit();
			thumbnailIrImage.TemperatureUnit = (short)ThermaRegistry.GetTemperatureUnit();
			thumbnailIrImage.DistanceUnit    = (short)ThermaRegistry.GetDistanceUnit();
			listViewImages.LoadResourceStrings();
			listViewImages.Invalidate();
			panelOutput.UpdateResults();
			ThermaResources.InitializeRS232Control(axRS2321);
		}

		/// <summary>
		/// The language chosen is stored, every text reloads in it and the camera monitor is told.
		/// </summary>
		private void SelectLanguage()
		{
			FormSelectLanguage frm = new FormSelectLanguage(ThermaRegistry.GetCulture());
			if (frm.ShowDialog(this) != DialogResult.OK)
				return;

			ThermaRegistry.SetCulture(frm.Culture);
			ThermaResources.LoadLanguage();
			LoadResourceStrings();
			listViewImages.LoadResourceStrings();
			listViewImages.Invalidate();
			panelOutput.LoadResourceStrings();
			treeFolders.LoadResourceStrings();
			ThermaResources.InitializeRS232Control(axRS2321);
			SetStatusBarText();
			LanguageToT3Mon();
		}

		private void ShowAbout()
		{
			MessageBox.Show(this, ThermaResources.GetAppName() + "\r\n" + Application.ProductVersion, ToolText("About"), MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
		#endregion

		#region Menus
		/// <summary>
		/// One entry per palette file in the Palette menu, in the option set of "Palette From Image".
		/// </summary>
		private void CreatePaletteMenu()
		{
			PopupMenuTool paletteMenu = (PopupMenuTool)ultraToolbarsManager.Tools["Palette"];
			foreach (ThermaPalette palette in new ThermaPalettes())
			{
				StateButtonTool tool = new StateButtonTool(palette.PaletteFile, "Palettes");
				tool.SharedProps.Caption = palette.PaletteName;
				tool.MenuDisplayStyle = StateButtonMenuDisplayStyle.DisplayCheckmark;
				ultraToolbarsManager.Tools.AddRange(new ToolBase[] {tool});
				paletteMenu.Tools.AddRange(new ToolBase[] {tool});
			}
		}

		/// <summary>
		/// Enables the tools that apply to the selection, the view and the shown image.
		/// </summary>
		private void EnableDisableMenuItems()
		{
			if (updatingMenu)
				return;
			updatingMenu = true;
			try
			{
				int selected = listViewImages.SelectedItems.Count;
				bool single = (listViewImages.ViewType == ThumbnailView.VIEW_SINGLEIMAGE);
				bool irShown = IsIRImageShown();
				bool hasOfficeReporter = false;
				string pdfConverter = ThermaRegistry.GetNeeviaPath();

				SetToolsEnabled(selected > 0, "Print", "PrintPreview", "MailRecipient", "Cut", "Copy", "CopyToFolder", "MoveToFolder", "Rename");
				SetToolsEnabled(selected > 0 || irShown, "Delete");
				SetToolsEnabled(selected > 0 && pdfConverter != null && pdfConverter.Length > 0, "SaveAsPDF");
				SetToolsEnabled(selected > 0 && ThermaRegistry.IsOfficeReporterInstalled(ref hasOfficeReporter), "TeldaVoReporter");
				SetToolsEnabled(listViewImages.Items.Count > 0, "SelectAll", "InvertSelection");
				SetToolsEnabled(irShown, "Save", "SaveAs", "AutoAdjust", "ImageDescription", "ObjectParameters", "FlyingSpot",
					"Palette", "PaletteFromImage", "RotateLeft", "RotateRight", "Zoom", "1x", "2x", "4x", "8x");
				SetToolsEnabled(treeFolders.IsCameraSelected(), "Capture");
				SetToolsEnabled(treeFolders.IsShortcutSelected(), "RemoveImageShortcut");
				ultraToolbarsManager.Tools["Previous"].SharedProps.Enabled = single && listViewImages.CanMovePrevious();
				ultraToolbarsManager.Tools["Next"].SharedProps.Enabled = single && listViewImages.CanMoveNext();

				if (irShown)
				{
					// The checked zoom follows the viewer's zoom factor
					float zoom = irImage.GetZoomFactor();
					string zoomKey = (zoom == 1) ? "1x" : (zoom == 2) ? "2x" : (zoom == 4) ? "4x" : (zoom == 8) ? "8x" : null;
					if (zoomKey != null)
						((StateButtonTool)ultraToolbarsManager.Tools[zoomKey]).Checked = true;
				}
				ultraStatusBar.Panels["flying"].Visible = irShown && ((StateButtonTool)ultraToolbarsManager.Tools["FlyingSpot"]).Checked;
			}
			finally
			{
				updatingMenu = false;
			}
		}

		private void SetToolsEnabled(bool enabled, params string[] keys)
		{
			foreach (string key in keys)
				ultraToolbarsManager.Tools[key].SharedProps.Enabled = enabled;
		}

		/// <summary>
		/// A tool's caption without its mnemonic and trailing dots, as a dialog title.
		/// </summary>
		private string ToolText(string key)
		{
			return ultraToolbarsManager.Tools[key].SharedProps.Caption.Replace("&", "").Replace("...", "");
		}

		/// <summary>
		/// True while the single image view shows an IR image in the viewer.
		/// </summary>
		private bool IsIRImageShown()
		{
			return listViewImages.ViewType == ThumbnailView.VIEW_SINGLEIMAGE && irImage.Visible;
		}
		#endregion

		#region Folders
		/// <summary>
		/// A new folder in the selected one, named by the user at once.
		/// </summary>
		private void NewFolder()
		{
			string parent = treeFolders.SelectedFolder();
			if (!Directory.Exists(parent))
				return;
			string name = ToolText("NewFolder");
			string folder = Path.Combine(parent, name);
			for (int i = 2; Directory.Exists(folder); i++)
				folder = Path.Combine(parent, name + " (" + i + ")");
			try
			{
				Directory.CreateDirectory(folder);
			}
			catch
			{
				string msg = ThermaResources.GetResourceString("errCreateFolderUnknown");
				MessageBox.Show(String.Format(msg, Path.GetFileName(folder)), ThermaResources.GetAppName(), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			SelectNewFolder(folder);
			RenameFolder(folder);
		}

		/// <summary>
		/// As after a camera transfer: only the folder watcher of NT updates the tree by itself.
		/// </summary>
		private void SelectNewFolder(string folder)
		{
			if (Environment.OSVersion.Platform != PlatformID.Win32NT)
				treeFolders.RefreshTree();
			treeFolders.SelectFolderExpand(folder);
		}

		private void RenameFolder(string folder)
		{
			folder = folder.TrimEnd(Path.DirectorySeparatorChar);
			if (!Directory.Exists(folder))
				return;
			string parent = Path.GetDirectoryName(folder);
			string[] before = Directory.GetDirectories(parent);
			FormRenameFolder frm = new FormRenameFolder(folder);
			if (frm.ShowDialog(this) != DialogResult.OK)
				return;
			if (Environment.OSVersion.Platform == PlatformID.Win32NT)
				return;

			// Without the folder watcher the tree is rebuilt and the renamed (or unchanged) folder selected
			string renamed = folder;
			foreach (string dir in Directory.GetDirectories(parent))
				if (Array.IndexOf(before, dir) < 0)
					renamed = dir;
			treeFolders.RefreshTree();
			treeFolders.SelectFolderExpand(renamed);
		}
		#endregion

		#region Image
		/// <summary>
		/// Saves the shown IR image in one of the four formats (the filter's index is the format).
		/// </summary>
		private void SaveAs()
		{
			if (listViewImages.SelectedItems.Count == 0)
				return;
			string fileName = ((ThermaListViewItem)listViewImages.SelectedItems[0]).FileName;
			SaveFileDialog dlg = new SaveFileDialog();
			dlg.Filter = String.Format(ThermaResources.GetResourceString("saveAsFilter"), Path.GetExtension(fileName));
			dlg.InitialDirectory = Path.GetDirectoryName(fileName);
			dlg.FileName = Path.GetFileNameWithoutExtension(fileName);
			if (dlg.ShowDialog(this) != DialogResult.OK)
				return;
			irImage.SaveAs(dlg.FileName, (ThermaIRImage.ImageFormat)dlg.FilterIndex);
			listViewImages.RefreshImages();
		}

		/// <summary>
		/// Edits the description of the shown IR image; it is saved with the image at once.
		/// </summary>
		private void EditImageDescription()
		{
			if (!IsIRImageShown())
				return;
			Form dlg = new Form();
			TextBox textBox = new TextBox();
			Button buttonOK = new Button();
			Button buttonCancel = new Button();
			textBox.Multiline = true;
			textBox.AcceptsReturn = true;
			textBox.ScrollBars = ScrollBars.Vertical;
			textBox.SetBounds(8, 8, 344, 112);
			textBox.Text = irImage.GetImageComment();
			buttonOK.Text = ThermaResources.GetResourceString("buttonOK");
			buttonOK.DialogResult = DialogResult.OK;
			buttonOK.SetBounds(192, 128, 75, 24);
			buttonCancel.Text = ThermaResources.GetResourceString("buttonCancel");
			buttonCancel.DialogResult = DialogResult.Cancel;
			buttonCancel.SetBounds(277, 128, 75, 24);
			dlg.Text = ToolText("ImageDescription");
			dlg.ClientSize = new Size(360, 160);
			dlg.FormBorderStyle = FormBorderStyle.FixedDialog;
			dlg.MaximizeBox = false;
			dlg.MinimizeBox = false;
			dlg.ShowInTaskbar = false;
			dlg.StartPosition = FormStartPosition.CenterParent;
			dlg.Controls.AddRange(new Control[] {textBox, buttonOK, buttonCancel});
			dlg.CancelButton = buttonCancel;
			if (dlg.ShowDialog(this) == DialogResult.OK)
			{
				irImage.SetImageComment(textBox.Text);
				irImage.Save();
				if (listViewImages.SelectedItems.Count > 0)
					((ThermaListViewItem)listViewImages.SelectedItems[0]).ImageDescription = textBox.Text;
			}
			dlg.Dispose();
		}

		private void EditObjectParameters()
		{
			ObjectParameters objParams = new ObjectParameters();
			irImage.GetObjectParameters(objParams);
			FormObjectParameters frm = new FormObjectParameters(objParams);
			if (frm.ShowDialog(this) != DialogResult.OK)
				return;
			irImage.SetObjectParameters(objParams);
		}
		#endregion

		#region Output
		/// <summary>
		/// A new document for each print, preview, page setup and PDF (the print dialogs keep their
		/// print controllers on it) with the settings of the last one: each selected image on its pages.
		/// </summary>
		private PrintDocument GetPrintDocument()
		{
			PrintDocument lastDocument = printDocument;
			printDocument = new PrintDocument();
			printDocument.BeginPrint += new PrintEventHandler(printDocument_BeginPrint);
			printDocument.PrintPage += new PrintPageEventHandler(printDocument_PrintPage);
			if (lastDocument != null)
			{
				printDocument.PrinterSettings = lastDocument.PrinterSettings;
				printDocument.DefaultPageSettings = lastDocument.DefaultPageSettings;
			}
			// Prints show the images as saved
			if (irImage.Modified)
				irImage.Save();
			printDocument.DocumentName = ThermaResources.GetAppName();
			return printDocument;
		}

		private void printDocument_BeginPrint(object sender, PrintEventArgs e)
		{
			printIndex = 0;
			// Mono makes its printer graphics with this dpi: 72, that of PostScript's points (see PrintPage)
			if (Type.GetType("Mono.Runtime") != null)
				printDocument.DefaultPageSettings.PrinterResolution.X = printDocument.DefaultPageSettings.PrinterResolution.Y = 72;
		}

		private void printDocument_PrintPage(object sender, PrintPageEventArgs e)
		{
			// Mono's printer graphics (no visible area) has its origin at the page corner, as a preview's.
			// It converts lines and images from 1/100 inch to points but draws text at its units taken as
			// points (100/72 too far and too big). In pixels of 72 dpi both are points and the text
			// measures are the preview's: pixels, scaled to 1/100 inch.
			bool monoPrinter = e.Graphics.VisibleClipBounds.IsEmpty;
			if (monoPrinter)
			{
				e.Graphics.PageUnit = GraphicsUnit.Pixel;
				e.Graphics.Transform = new System.Drawing.Drawing2D.Matrix(72F / 100F, 0F, 0F, 72F / 100F, 0F, 0F);
			}
			if (printIndex < listViewImages.SelectedItems.Count)
			{
				ThermaListViewItem item = (ThermaListViewItem)listViewImages.SelectedItems[printIndex];
				item.PrintImage(e, printDocument.PrintController.IsPreview || monoPrinter);
			}
			printIndex++;
			e.HasMorePages = printIndex < listViewImages.SelectedItems.Count;
		}

		/// <summary>
		/// The pages of Print into a PDF file named by the user: printed to a file that the
		/// registered converter turns into the PDF file (converter INPUT OUTPUT.pdf).
		/// </summary>
		private void SaveAsPDF()
		{
			string pdfConverter = ThermaRegistry.GetNeeviaPath();
			if (pdfConverter == null || pdfConverter.Length == 0)
				return;
			SaveFileDialog dlg = new SaveFileDialog();
			dlg.Filter = "PDF (*.pdf)|*.pdf";
			dlg.DefaultExt = "pdf";
			if (dlg.ShowDialog(this) != DialogResult.OK)
				return;

			string printFile = Path.GetTempFileName();
			PrintDocument doc = GetPrintDocument();
			doc.PrinterSettings.PrintToFile = true;
			doc.PrinterSettings.PrintFileName = printFile;
			try
			{
				this.Cursor = Cursors.WaitCursor;
				doc.Print();
				Process p = new Process();
				p.StartInfo.UseShellExecute = false;
				p.StartInfo.CreateNoWindow = true;
				p.StartInfo.FileName = pdfConverter;
				p.StartInfo.Arguments = "\"" + printFile + "\" \"" + dlg.FileName + "\"";
				p.Start();
				p.WaitForExit();
			}
			catch
			{
			}
			finally
			{
				doc.PrinterSettings.PrintToFile = false;
				File.Delete(printFile);
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// A new mail with the selected images attached.
		/// </summary>
		private void SendToMailRecipient()
		{
			if (irImage.Modified)
				irImage.Save();
			Emailer emailer = new Emailer();
			if (!emailer.StartOutlook() || !emailer.CreateMail())
				return;
			foreach (ThermaListViewItem item in listViewImages.SelectedItems)
				emailer.AddAttachment(item.FileName);
		}

		/// <summary>
		/// The report program gets the selected images; the Office version first a template
		/// chosen in FormSendToReporter: /t "template" "image" "image" ...
		/// </summary>
		private void SendToReporter()
		{
			bool hasOfficeReporter = false;
			if (!ThermaRegistry.IsOfficeReporterInstalled(ref hasOfficeReporter))
				return;
			if (irImage.Modified)
				irImage.Save();

			string arguments = "";
			if (hasOfficeReporter)
			{
				FormSendToReporter frm = new FormSendToReporter(listViewImages.SelectedItems.Count);
				string templates = GetReporterValue("Templates");
				if (Directory.Exists(templates))
					foreach (string template in Directory.GetFiles(templates, "*.dot"))
						frm.AddTemplate(template);
				if (frm.ShowDialog(this) != DialogResult.OK)
					return;
				arguments = "/t \"" + frm.GetTemplate() + "\"";
			}
			foreach (ThermaListViewItem item in listViewImages.SelectedItems)
				arguments += " \"" + item.FileName + "\"";

			try
			{
				Process p = new Process();
				p.StartInfo.UseShellExecute = false;
				p.StartInfo.FileName = GetReporterValue("Path");
				p.StartInfo.Arguments = arguments;
				p.Start();
			}
			catch
			{
			}
		}

		/// <summary>
		/// A value of the report program's key (HKLM Software\TeldaVo\Reporter x.y):
		/// "Path" its program, "Templates" the folder of its templates.
		/// </summary>
		private static string GetReporterValue(string name)
		{
			string value = string.Empty;
			try
			{
				RegistryKey key = Registry.LocalMachine.OpenSubKey(@"Software\TeldaVo", false);
				foreach (string subKeyName in key.GetSubKeyNames())
				{
					if (subKeyName.ToLower().StartsWith("reporter"))
					{
						RegistryKey subKey = key.OpenSubKey(subKeyName, false);
						value = (string)subKey.GetValue(name, string.Empty);
						subKey.Close();
						break;
					}
				}
				key.Close();
			}
			catch
			{
			}
			return value;
		}
		#endregion
	}
}
