/*
 * Part of the main form that sets the captions of the toolbar tools and result panel labels from
 * resource strings, enables Paste from the clipboard contents, and keeps the Previous/Next buttons
 * and status bar in step with the thumbnail list. When a folder node is selected in the tree, any
 * modified image is saved, the list is pointed at the path held in the node's Tag, and the first
 * thumbnail is selected. The status bar is then rewritten. SetStatusBarText reads the list's
 * folder, item count and selection, so it must run after the list has been loaded. The
 * cameraFolder field is shared with the rest of the form and is set here from the tree's camera
 * state.
 */
using System;
using System.Drawing;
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
	/// This is the main form of the application.
	/// </summary>
	public partial class FormMain : System.Windows.Forms.Form
	{
		#region Private methods		
		/// <summary>
		/// This method loads the form windows in the selected language
		/// </summary>
		private void LoadResourceStrings()
		{
			// Any exception from a tool lookup or resource call ends the whole block and is
			// swallowed. Captions set before the failing line keep their new text, and those after
			// it keep whatever text they had before.
			try
			{
				// The window title comes from the application name rather than from a resource
				// key.
				this.Text = ThermaResources.GetAppName();
				//Load File toolmenu items;
				ultraToolbarsManager.Tools["File"].SharedProps.Caption = ThermaResources.GetResourceString("menuFile");
				// Each tool key must match a key in the toolbars manager's Tools collection. The
				// caption is set on SharedProps, so every instance of that tool on any toolbar or
				// menu shows the same text.
				ultraToolbarsManager.Tools["AddImageShortcut"].SharedProps.Caption =  ThermaResources.GetResourceString("menuFileAddImageShortcut");
				ultraToolbarsManager.Tools["RemoveImageShortcut"].SharedProps.Caption = ThermaResources.GetResourceString("menuFileRemoveImageShortcut");
				ultraToolbarsManager.Tools["TransferImages"].SharedProps.Caption = ThermaResources.GetResourceString("menuFileTransferImages");
				ultraToolbarsManager.Tools["SaveAsPDF"].SharedProps.Caption = ThermaResources.GetResourceString("menuFileSaveAsPDF");
				ultraToolbarsManager.Tools["Save"].SharedProps.Caption=ThermaResources.GetResourceString("menuFileSave");
				ultraToolbarsManager.Tools["SaveAs"].SharedProps.Caption = ThermaResources.GetResourceString("menuFileSaveAs");
				ultraToolbarsManager.Tools["PageSetup"].SharedProps.Caption = ThermaResources.GetResourceString("menuFilePageSetup");
				ultraToolbarsManager.Tools["PrintPreview"].SharedProps.Caption = ThermaResources.GetResourceString("menuFilePrintPreview");
				ultraToolbarsManager.Tools["Print"].SharedProps.Caption = ThermaResources.GetResourceString("menuFilePrint");
				ultraToolbarsManager.Tools["SendTo"].SharedProps.Caption = ThermaResources.GetResourceString("menuFileSendTo");
				ultraToolbarsManager.Tools["MailRecipient"].SharedProps.Caption = ThermaResources.GetResourceString("menuFileSendToMailRecipient");
				ultraToolbarsManager.Tools["Exit"].SharedProps.Caption = ThermaResources.GetResourceString("menuFileExit");
				//Load Edit tool menu items;
				ultraToolbarsManager.Tools["Edit"].SharedProps.Caption = ThermaResources.GetResourceString("menuEdit");
				ultraToolbarsManager.Tools["Cut"].SharedProps.Caption = ThermaResources.GetResourceString("menuEditCut");
				ultraToolbarsManager.Tools["Copy"].SharedProps.Caption = ThermaResources.GetResourceString("menuEditCopy");
				ultraToolbarsManager.Tools["Paste"].SharedProps.Caption = ThermaResources.GetResourceString("menuEditPaste");
				ultraToolbarsManager.Tools["CopyToFolder"].SharedProps.Caption = ThermaResources.GetResourceString("menuEditCopyToFolder");
				ultraToolbarsManager.Tools["MoveToFolder"].SharedProps.Caption = ThermaResources.GetResourceString("menuEditMoveToFolder");
				ultraToolbarsManager.Tools["Delete"].SharedProps.Caption = ThermaResources.GetResourceString("menuEditDelete");
				ultraToolbarsManager.Tools["Rename"].SharedProps.Caption = ThermaResources.GetResourceString("menuEditRename");
				ultraToolbarsManager.Tools["SelectAll"].SharedProps.Caption = ThermaResources.GetResourceString("menuEditSelectAll");
				ultraToolbarsManager.Tools["InvertSelection"].SharedProps.Caption = ThermaResources.GetResourceString("menuEditInvertSelection");
				//Load View tool menu items;
				ultraToolbarsManager.Tools["View"].SharedProps.Caption = ThermaResources.GetResourceString("menuView");
				ultraToolbarsManager.Tools["SmallThumbnails"].SharedProps.Caption = ThermaResources.GetResourceString("menuViewSmallThumbnails");
				ultraToolbarsManager.Tools["MediumThumbnails"].SharedProps.Caption = ThermaResources.GetResourceString("menuViewMediumThumbnails");
				ultraToolbarsManager.Tools["LargeThumbnails"].SharedProps.Caption = ThermaResources.GetResourceString("menuViewLargeThumbnails");
				ultraToolbarsManager.Tools["SingleImage"].SharedProps.Caption = ThermaResources.GetResourceString("menuViewSingleImage");
				ultraToolbarsManager.Tools["Previous"].SharedProps.Caption = ThermaResources.GetResourceString("menuViewPrevious");
				ultraToolbarsManager.Tools["Next"].SharedProps.Caption = ThermaResources.GetResourceString("menuViewNext");
				ultraToolbarsManager.Tools["SortBy"].SharedProps.Caption = ThermaResources.GetResourceString("menuViewSortBy");
				// The sort tools are keyed by bare words such as Name and Date, while their
				// resource keys carry the full menuViewSortBy prefix.
				ultraToolbarsManager.Tools["Name"].SharedProps.Caption = ThermaResources.GetResourceString("menuViewSortByName");
				ultraToolbarsManager.Tools["Date"].SharedProps.Caption = ThermaResources.GetResourceString("menuViewSortByDate");
				ultraToolbarsManager.Tools["Type"].SharedProps.Caption = ThermaResources.GetResourceString("menuViewSortByType");
				ultraToolbarsManager.Tools["Size"].SharedProps.Caption = ThermaResources.GetResourceString("menuViewSortBySize");
				ultraToolbarsManager.Tools["Refresh"].SharedProps.Caption = ThermaResources.GetResourceString("menuViewRefresh");
				//Load Image tool menu items;
				ultraToolbarsManager.Tools["Image"].SharedProps.Caption = ThermaResources.GetResourceString("menuImage");
				ultraToolbarsManager.Tools["AutoAdjust"].SharedProps.Caption = ThermaResources.GetResourceString("menuImageAutoAdjust");
				ultraToolbarsManager.Tools["ImageDescription"].SharedProps.Caption = ThermaResources.GetResourceString("menuImageImageDescription");
				ultraToolbarsManager.Tools["FlyingSpot"].SharedProps.Caption = ThermaResources.GetResourceString("menuImageFlyingSpot");
				ultraToolbarsManager.Tools["Palette"].SharedProps.Caption = ThermaResources.GetResourceString("menuImagePalette");
				ultraToolbarsManager.Tools["PaletteFromImage"].SharedProps.Caption = ThermaResources.GetResourceString("menuImagePaletteFromImage");
				ultraToolbarsManager.Tools["Capture"].SharedProps.Caption = ThermaResources.GetResourceString("menuImageCaptureImage");
				ultraToolbarsManager.Tools["ObjectParameters"].SharedProps.Caption = ThermaResources.GetResourceString("menuImageObjectParams");
				ultraToolbarsManager.Tools["RotateLeft"].SharedProps.Caption = ThermaResources.GetResourceString("menuImageRotateLeft");
				ultraToolbarsManager.Tools["RotateRight"].SharedProps.Caption = ThermaResources.GetResourceString("menuImageRotateRight");
				//Load Zoom menu items;
				ultraToolbarsManager.Tools["Zoom"].SharedProps.Caption = ThermaResources.GetResourceString("menuZoom");
				// The zoom tools are keyed by their factor strings, such as 1x and 2x.
				ultraToolbarsManager.Tools["1x"].SharedProps.Caption = ThermaResources.GetResourceString("menu1x");
				ultraToolbarsManager.Tools["2x"].SharedProps.Caption = ThermaResources.GetResourceString("menu2x");
				ultraToolbarsManager.Tools["4x"].SharedProps.Caption = ThermaResources.GetResourceString("menu4x");
				ultraToolbarsManager.Tools["8x"].SharedProps.Caption = ThermaResources.GetResourceString("menu8x");
				//Load Tools	
				ultraToolbarsManager.Tools["Tools"].SharedProps.Caption = ThermaResources.GetResourceString("menuTools");
				ultraToolbarsManager.Tools["Options"].SharedProps.Caption = ThermaResources.GetResourceString("menuToolsOptions");
				ultraToolbarsManager.Tools["Language"].SharedProps.Caption = ThermaResources.GetResourceString("menuToolsLanguage");
				//Load Help menu items;
				ultraToolbarsManager.Tools["Help"].SharedProps.Caption = ThermaResources.GetResourceString("menuHelp");
				ultraToolbarsManager.Tools["About"].SharedProps.Caption = ThermaResources.GetResourceString("menuHelpAbout");
				ultraToolbarsManager.Tools["QuickViewHelp"].SharedProps.Caption = ThermaResources.GetResourceString("menuHelpHelp");
				// The tool key includes the trailing dots, so it must be written exactly as
				// Register... to be found.
				ultraToolbarsManager.Tools["Register..."].SharedProps.Caption = ThermaResources.GetResourceString("menuRegister");
				//Load popup menutexts
				ultraToolbarsManager.Tools["NewFolder"].SharedProps.Caption = ThermaResources.GetResourceString("popumenuNewFolder");
				ultraToolbarsManager.Tools["DeleteFolder"].SharedProps.Caption = ThermaResources.GetResourceString("popumenuDeleteFolder");
				ultraToolbarsManager.Tools["RenameFolder"].SharedProps.Caption = ThermaResources.GetResourceString("popumenuRename");
				//Load Result Panel Texts
				labelDescriptionHeader.Text = ThermaResources.GetResourceString("resultPanelDescription");
				labelAnalysis.Text = ThermaResources.GetResourceString("resultPanelAnalysis");
				labelTextComments.Text = ThermaResources.GetResourceString("resultPanelTextComments");
			}
			catch
			{
			}
		}
		
		/// <summary>
		/// This method in invoked when window contents are changed.
		/// </summary>
		private void ClipboardViewer_ClipboardChanged()
		{
			bool imageToPaste;
			
			//Check if the clipboard contains an image.
			imageToPaste = Clipboard.ContainsFileDropList();
			ultraToolbarsManager.Tools["Paste"].SharedProps.Enabled = imageToPaste;
		}		
		
		/// <summary>
		/// This method is invoked when the view of the list view is changed
		/// </summary>
		private void listViewImages_ViewChanged(object sender, System.EventArgs e)
		{
			// In single-image view the SingleImage state button is checked, and Previous/Next
			// follow whether the list can step in each direction. In every other view both buttons
			// are disabled. The SingleImage button is not unchecked in that branch.
			if (listViewImages.ViewType == ThumbnailView.VIEW_SINGLEIMAGE)
			{
				((StateButtonTool)(ultraToolbarsManager.Tools["SingleImage"])).Checked = true;
				((ButtonTool)(ultraToolbarsManager.Tools["Previous"])).SharedProps.Enabled = listViewImages.CanMovePrevious();
				((ButtonTool)(ultraToolbarsManager.Tools["Next"])).SharedProps.Enabled = listViewImages.CanMoveNext();
			}
			else
			{
				((ButtonTool)(ultraToolbarsManager.Tools["Previous"])).SharedProps.Enabled = false;
				((ButtonTool)(ultraToolbarsManager.Tools["Next"])).SharedProps.Enabled = false;
			}
		}

		/// <summary>
		/// This method selects the first item of the list view and updates the status bar.
		/// </summary>
		private void treeFolders_AfterSelect(object sender, Infragistics.Win.UltraWinTree.SelectEventArgs e)
		{
         // An empty NewSelections means the selection was cleared, so the list and status bar are
         // left as they are.
         if (e.NewSelections.Count == 0)
			{
				return;
			}
			
         //Save current image, if modified.
			if (irImage.Modified)
			{
				irImage.Save();
			}
			
			// The node's Tag is expected to hold the folder path as a string.
			string imageFolder = e.NewSelections[0].Tag.ToString();
			// If the path does not exist, the list is emptied and the status bar is redrawn with
			// panels 2 and 3 blanked. Menu state is then refreshed and the method returns early.
			// On this path cameraFolder is left unchanged.
			if (!Directory.Exists(imageFolder))
			{
				listViewImages.ImageFolder = "";
				//Index Changed cause an error : This fixes the issue
				SetStatusBarText();
				ultraStatusBar.Panels[2].Text = "";
                ultraStatusBar.Panels[3].Text = "";
				EnableDisableMenuItems();
				return;
			}
			// The camera flag is set before ImageFolder, so the flag is already in place when the
			// new folder is loaded.
			listViewImages.IsCameraFolder = treeFolders.IsCameraSelected();
			
			// The wait cursor covers the folder load done by the ImageFolder setter below.
			this.Cursor = Cursors.WaitCursor;
			listViewImages.ImageFolder = imageFolder;
			if (listViewImages.Items.Count > 0)
			{
				// The first thumbnail is both selected and focused, so keyboard navigation starts
				// from it.
				listViewImages.Items[0].Selected = true;
				listViewImages.Items[0].Focused = true;
			}
			else
			{
				// With an empty folder, panels 2 and 3 are blanked so they no longer describe the
				// previous folder's image.
				ultraStatusBar.Panels[2].Text = "";
				ultraStatusBar.Panels[3].Text = "";
			}
			this.Cursor = Cursors.Default;
			
			//Index Changed cause an error : This fixes the issue
			SetStatusBarText();
			
				
			
         // cameraFolder is taken from the tree when a camera node is selected, and set to an empty
         // string otherwise.
         if (treeFolders.IsCameraSelected())
			{
				//Selected folder is a camera. Initialize data.
				cameraFolder = treeFolders.GetCameraFolder();
			}
			else
			{
				//Selected folder is not a camera, so set this to unknown.
				cameraFolder = "";
			}
			
			// Menu items are refreshed here only in single-image view.
			if (listViewImages.ViewType == ThumbnailView.VIEW_SINGLEIMAGE)
			{
				EnableDisableMenuItems();
			}
		}

		/// <summary>
		/// This method updates the status bar.
		/// </summary>
		private void SetStatusBarText()
		{
			// Panel 0 always shows the list's current folder, even when it is empty.
			ultraStatusBar.Panels[0].Text = listViewImages.ImageFolder;
			int imageCount = listViewImages.Items.Count;
			// With no items, panel 1 gets the no-image text and the selection is not read.
			if (imageCount == 0)
			{
				ultraStatusBar.Panels[1].Text = ThermaResources.GetResourceString("sbNoImage");
				return;
			}
			int imageIndex;
			string message;
			if (listViewImages.SelectedItems.Count > 0)
			{
				// Index is zero-based, so one is added. For example, with the third of 10 items
				// selected, the strings 3 and 10 are passed as the first and second format
				// arguments of the sbImageOf text.
				imageIndex = listViewImages.SelectedItems[0].Index + 1;
				message = ThermaResources.GetResourceString("sbImageOf");
				ultraStatusBar.Panels[1].Text = String.Format(message, imageIndex.ToString(), imageCount.ToString());
			}
			else if (imageCount == 1)
			{
				// With nothing selected and exactly one item, a fixed one-image text is used
				// instead of a count.
				ultraStatusBar.Panels[1].Text = ThermaResources.GetResourceString("sbOneImage");
			}
			else
			{
				// For two or more items with no selection, the count is the only format argument
				// of the sbImages text.
				message = ThermaResources.GetResourceString("sbImages");
				ultraStatusBar.Panels[1].Text = String.Format(message, imageCount.ToString());
			}
		}
		#endregion
	}
}
