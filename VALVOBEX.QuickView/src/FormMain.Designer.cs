namespace VALVOBEX.QuickView
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Resources;
    using Infragistics.Win;
    using Infragistics.Win.UltraWinStatusBar;
    using Infragistics.Win.UltraWinToolbars;
    using Infragistics.Win.UltraWinTree;
    using Infragistics.Win.Misc;
    using System.Windows.Forms;
    using VALVOBEX.GlobalUtils;

    public partial class FormMain : Form
    {
        /// <summary>
        /// Method for creating all tools used in the main menu and toolbars.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinToolbars.OptionSet optionSetThumbnailView = new Infragistics.Win.UltraWinToolbars.OptionSet("ThumbnailView");
            Infragistics.Win.UltraWinToolbars.OptionSet optionSetSortBy = new Infragistics.Win.UltraWinToolbars.OptionSet("SortBy");
            Infragistics.Win.UltraWinToolbars.OptionSet optionSetPalettes = new Infragistics.Win.UltraWinToolbars.OptionSet("Palettes");
            Infragistics.Win.UltraWinToolbars.OptionSet optionSetZooms = new Infragistics.Win.UltraWinToolbars.OptionSet("Zooms");
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbarMenuBar = new Infragistics.Win.UltraWinToolbars.UltraToolbar("MainMenubar");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolFileMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("File");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolEditMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Edit");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolViewMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("View");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolImageMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Image");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolToolsMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Tools");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolHelpMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Help");
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbarMainToolbar = new Infragistics.Win.UltraWinToolbars.UltraToolbar("MainToolbar");
            Infragistics.Win.Appearance appearanceMainToolBar = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolPrintToolbar = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolMailRecipientToolbar = new Infragistics.Win.UltraWinToolbars.ButtonTool("MailRecipient");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolCutToolbar = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolCopyToolbar = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolPasteToolbar = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolDeleteToolbar = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonToolSmallThumbnailsToolbar = new Infragistics.Win.UltraWinToolbars.StateButtonTool("SmallThumbnails", "ThumbnailView");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonToolMediumThumbnailsToolbar = new Infragistics.Win.UltraWinToolbars.StateButtonTool("MediumThumbnails", "ThumbnailView");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonToolLargeThumbnailsToolbar = new Infragistics.Win.UltraWinToolbars.StateButtonTool("LargeThumbnails", "ThumbnailView");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonToolSingleImageToolbar = new Infragistics.Win.UltraWinToolbars.StateButtonTool("SingleImage", "ThumbnailView");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolPreviousToolbar = new Infragistics.Win.UltraWinToolbars.ButtonTool("Previous");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolNextToolbar = new Infragistics.Win.UltraWinToolbars.ButtonTool("Next");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonToolFlyingSpotToolbar = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FlyingSpot", "");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolFileMenuContent = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("File");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolAddImageShortcutFileMenuContent = new Infragistics.Win.UltraWinToolbars.ButtonTool("AddImageShortcut");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolRemoveImageShortcutFileMenuContent = new Infragistics.Win.UltraWinToolbars.ButtonTool("RemoveImageShortcut");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolTransferImagesFileMenuContent = new Infragistics.Win.UltraWinToolbars.ButtonTool("TransferImages");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolSaveAsPDFFileMenuContent = new Infragistics.Win.UltraWinToolbars.ButtonTool("SaveAsPDF");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolPageSetupFileMenuContent = new Infragistics.Win.UltraWinToolbars.ButtonTool("PageSetup");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolPrintPreviewFileMenuContent = new Infragistics.Win.UltraWinToolbars.ButtonTool("PrintPreview");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolPrintFileMenuContent = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolSendToFileMenuContent = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SendTo");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolExitFileMenuContent = new Infragistics.Win.UltraWinToolbars.ButtonTool("Exit");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolEditMenuContent = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Edit");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolCutEditMenuContent = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolCopyEditMenuContent = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolPasteEditMenuContent = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolCopyToFolderEditMenuContent = new Infragistics.Win.UltraWinToolbars.ButtonTool("CopyToFolder");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolMoveToFolderEditMenuContent = new Infragistics.Win.UltraWinToolbars.ButtonTool("MoveToFolder");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolDeleteEditMenuContent = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolRenameEditMenuContent = new Infragistics.Win.UltraWinToolbars.ButtonTool("Rename");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolSelectAllEditMenuContent = new Infragistics.Win.UltraWinToolbars.ButtonTool("SelectAll");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolInvertSelectionEditMenuContent = new Infragistics.Win.UltraWinToolbars.ButtonTool("InvertSelection");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolViewMenuContent = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("View");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonToolSmallThumbnailsViewMenuContent = new Infragistics.Win.UltraWinToolbars.StateButtonTool("SmallThumbnails", "ThumbnailView");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonToolMediumThumbnailsViewMenuContent = new Infragistics.Win.UltraWinToolbars.StateButtonTool("MediumThumbnails", "ThumbnailView");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonToolLargeThumbnailsViewMenuContent = new Infragistics.Win.UltraWinToolbars.StateButtonTool("LargeThumbnails", "ThumbnailView");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonToolSingleImageViewMenuContent = new Infragistics.Win.UltraWinToolbars.StateButtonTool("SingleImage", "ThumbnailView");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolPreviousViewMenuContent = new Infragistics.Win.UltraWinToolbars.ButtonTool("Previous");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolNextViewMenuContent = new Infragistics.Win.UltraWinToolbars.ButtonTool("Next");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolSortByViewMenuContent = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SortBy");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolRefreshViewMenuContent = new Infragistics.Win.UltraWinToolbars.ButtonTool("Refresh");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolImageMenuContent = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Image");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolSaveAsImageMenuContent = new Infragistics.Win.UltraWinToolbars.ButtonTool("SaveAs");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolAutoAdjustImageMenuContent = new Infragistics.Win.UltraWinToolbars.ButtonTool("AutoAdjust");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolImageDescriptionImageMenuContent = new Infragistics.Win.UltraWinToolbars.ButtonTool("ImageDescription");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolObjectParametersImageMenuContent = new Infragistics.Win.UltraWinToolbars.ButtonTool("ObjectParameters");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonToolFlyingSpotImageMenuContent = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FlyingSpot", "");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolPaletteImageMenuContent = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Palette");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolRotateLeftImageMenuContent = new Infragistics.Win.UltraWinToolbars.ButtonTool("RotateLeft");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolRotateRightImageMenuContent = new Infragistics.Win.UltraWinToolbars.ButtonTool("RotateRight");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolZoomImageMenuContent = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Zoom");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolCaptureImageMenuContent = new Infragistics.Win.UltraWinToolbars.ButtonTool("Capture");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolToolsMenuContent = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Tools");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolOptionsToolsMenuContent = new Infragistics.Win.UltraWinToolbars.ButtonTool("Options");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolLanguageToolsMenuContent = new Infragistics.Win.UltraWinToolbars.ButtonTool("Language");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolHelpMenuContent = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Help");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolQuickViewHelpHelpMenuContent = new Infragistics.Win.UltraWinToolbars.ButtonTool("QuickViewHelp");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolRegisterHelpMenuContent = new Infragistics.Win.UltraWinToolbars.ButtonTool("Register...");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolAboutHelpMenuContent = new Infragistics.Win.UltraWinToolbars.ButtonTool("About");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolSendTo = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SendTo");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolMailRecipientToolbarMenuContent = new Infragistics.Win.UltraWinToolbars.ButtonTool("MailRecipient");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolTeldaVoReporterToolbarMenuContent = new Infragistics.Win.UltraWinToolbars.ButtonTool("TeldaVoReporter");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolSortBy = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SortBy");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonToolNameMenuContent = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Name", "SortBy");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonToolDateMenuContent = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Date", "SortBy");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonToolTypeMenuContent = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Type", "SortBy");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonToolSizeMenuContent = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Size", "SortBy");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolEditPalette = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Palette");
            Infragistics.Win.Appearance buttonToolPaletteAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonToolPaletteFromImageEditPalette = new Infragistics.Win.UltraWinToolbars.StateButtonTool("PaletteFromImage", "Palettes");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolAddImageShortcutPaletteMenuContent = new Infragistics.Win.UltraWinToolbars.ButtonTool("AddImageShortcut");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolSaveAsPDFMenuContent = new Infragistics.Win.UltraWinToolbars.ButtonTool("SaveAsPDF");
            Infragistics.Win.Appearance buttonToolSaveAsPDFMenuContentAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolSaveFileContextMenuContent = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save");
            Infragistics.Win.Appearance imageListToolMenuContentSaveAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolSaveAsFileContextMenuContent = new Infragistics.Win.UltraWinToolbars.ButtonTool("SaveAs");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolPageSetupFileContextMenuContent = new Infragistics.Win.UltraWinToolbars.ButtonTool("PageSetup");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolPrintPreviewFileContextMenuContent = new Infragistics.Win.UltraWinToolbars.ButtonTool("PrintPreview");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolPrintFileContextMenuContent = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print");
            Infragistics.Win.Appearance imageListToolMenuContentPrintAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolMailRecipientFileContextMenuContent = new Infragistics.Win.UltraWinToolbars.ButtonTool("MailRecipient");
            Infragistics.Win.Appearance imageListToolMenuContentMailRecipientAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolExitFileContextMenuContent = new Infragistics.Win.UltraWinToolbars.ButtonTool("Exit");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolUndoEditContextMenuContent = new Infragistics.Win.UltraWinToolbars.ButtonTool("Undo");
            Infragistics.Win.Appearance imageListToolMenuContentUndoAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolRedoEditContextMenuContent = new Infragistics.Win.UltraWinToolbars.ButtonTool("Redo");
            Infragistics.Win.Appearance imageListToolMenuContentRedoAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolCutEditContextMenuContent = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
            Infragistics.Win.Appearance imageListToolMenuContentCutAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolCopyEditContextMenuContent = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
            Infragistics.Win.Appearance imageListToolMenuContentCopyAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolPasteEditContextMenuContent = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste");
            Infragistics.Win.Appearance imageListToolMenuContentPasteAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolCopyToFolderEditContextMenuContent = new Infragistics.Win.UltraWinToolbars.ButtonTool("CopyToFolder");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolMoveToFolderEditContextMenuContent = new Infragistics.Win.UltraWinToolbars.ButtonTool("MoveToFolder");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolDeleteEditContextMenuContent = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
            Infragistics.Win.Appearance imageListToolMenuContentDeleteAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolRenameEditContextMenuContent = new Infragistics.Win.UltraWinToolbars.ButtonTool("Rename");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolSelectAllEditContextMenuContent = new Infragistics.Win.UltraWinToolbars.ButtonTool("SelectAll");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolInvertSelectionEditContextMenuContent = new Infragistics.Win.UltraWinToolbars.ButtonTool("InvertSelection");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonToolSmallThumbnailsViewContent = new Infragistics.Win.UltraWinToolbars.StateButtonTool("SmallThumbnails", "ThumbnailView");
            Infragistics.Win.Appearance imageListToolMenuContentSmallThumbnailsAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonToolMediumThumbnailsViewContent = new Infragistics.Win.UltraWinToolbars.StateButtonTool("MediumThumbnails", "ThumbnailView");
            Infragistics.Win.Appearance imageListToolMenuContentMediumThumbnailsAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonToolLargeThumbnailsViewContent = new Infragistics.Win.UltraWinToolbars.StateButtonTool("LargeThumbnails", "ThumbnailView");
            Infragistics.Win.Appearance imageListToolMenuContentLargeThumbnailsAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonToolSingleImageViewContent = new Infragistics.Win.UltraWinToolbars.StateButtonTool("SingleImage", "ThumbnailView");
            Infragistics.Win.Appearance imageListToolMenuContentSingleImageAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolPreviousViewContent = new Infragistics.Win.UltraWinToolbars.ButtonTool("Previous");
            Infragistics.Win.Appearance imageListToolMenuContentPreviousAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolNextViewContent = new Infragistics.Win.UltraWinToolbars.ButtonTool("Next");
            Infragistics.Win.Appearance imageListToolMenuContentNextAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonToolNameViewContent = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Name", "SortBy");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonToolDateViewContent = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Date", "SortBy");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonToolTypeViewContent = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Type", "SortBy");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonToolSizeViewContent = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Size", "SortBy");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolRefreshViewContent = new Infragistics.Win.UltraWinToolbars.ButtonTool("Refresh");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolAutoAdjustImageContextMenuContent = new Infragistics.Win.UltraWinToolbars.ButtonTool("AutoAdjust");
            Infragistics.Win.Appearance imageListToolMenuContentAutoAdjustAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolCaptureImageContextMenuContent = new Infragistics.Win.UltraWinToolbars.ButtonTool("Capture");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolOptionsToolsContextMenuContent = new Infragistics.Win.UltraWinToolbars.ButtonTool("Options");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolAboutHelpContextMenuContent = new Infragistics.Win.UltraWinToolbars.ButtonTool("About");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonToolPaletteFromImageEditContextMenu = new Infragistics.Win.UltraWinToolbars.StateButtonTool("PaletteFromImage", "Palettes");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolNewFolderPopupMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewFolder");
            Infragistics.Win.Appearance imageListToolMenuContentNewFolderAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolDeleteFolderPopupMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("DeleteFolder");
            Infragistics.Win.Appearance imageListToolMenuContentDeleteFolderAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolRemoveImageShortcutShortcutNodeContextMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("RemoveImageShortcut");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolRenameFolderPopupMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("RenameFolder");
            Infragistics.Win.Appearance imageListToolMenuContentRenameFolderAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolShortcutNodeContextMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ShortcutNode");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolRemoveImageShortcutPopupMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("RemoveImageShortcut");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolNewFolderFolderNodeContextMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewFolder");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolPasteFolderNodeContextMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolRefreshShortcutNodeContextMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("Refresh");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolCameraNodeContextMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("CameraNode");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolRefreshCameraNodeContextMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("Refresh");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolRootNodeContextMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("RootNode");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolAddImageShortcutRootNodeContextMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("AddImageShortcut");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolRefreshRootNodeContextMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("Refresh");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolFolderNodeContextMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FolderNode");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolNewFolderFolderContextMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("NewFolder");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolDeleteFolderFolderContextMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("DeleteFolder");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolPasteFolderContextMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolRenameFolderFolderContextMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("RenameFolder");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolRefreshFolderContextMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("Refresh");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolListviewPop = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ListviewPop");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolPrintListViewContextMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolSendToListviewContextMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SendTo");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolSaveAsListviewContextMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("SaveAs");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolSaveAsPDFListviewContextMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("SaveAsPDF");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolZoomListView = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Zoom");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolCutListViewContextMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolCopyListViewContextMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolPasteListViewContextMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolDeleteListViewContextMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolRenameListViewContextMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("Rename");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonToolFlyingSpotListView = new Infragistics.Win.UltraWinToolbars.StateButtonTool("FlyingSpot", "");
            Infragistics.Win.Appearance buttonToolFlyingSpotListViewAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolTransferImagesListView = new Infragistics.Win.UltraWinToolbars.ButtonTool("TransferImages");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolQuickViewHelpListViewContextMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("QuickViewHelp");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolImageDescriptionListViewContextMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("ImageDescription");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolTeldaVoReporterListViewContextMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("TeldaVoReporter");
            Infragistics.Win.Appearance imageListToolMenuContentTeldaVoReporterAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolRotateLeftListViewContextMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("RotateLeft");
            Infragistics.Win.Appearance imageListToolMenuContentRotateLeftAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolRotateRightListViewContextMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("RotateRight");
            Infragistics.Win.Appearance imageListToolMenuContentRotateRightAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolLanguageListViewContextMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("Language");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolObjectParametersListViewContextMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("ObjectParameters");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuToolZoomListViewContextMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Zoom");
            Infragistics.Win.Appearance imageListToolMenuContentZoomAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonToolZoom1Zoom = new Infragistics.Win.UltraWinToolbars.StateButtonTool("1x", "Zooms");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonToolZoom2Zoom = new Infragistics.Win.UltraWinToolbars.StateButtonTool("2x", "Zooms");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonToolZoom4Zoom = new Infragistics.Win.UltraWinToolbars.StateButtonTool("4x", "Zooms");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonToolZoom8Zoom = new Infragistics.Win.UltraWinToolbars.StateButtonTool("8x", "Zooms");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonToolZoom1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("1x", "Zooms");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonToolZoom2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("2x", "Zooms");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonToolZoom4 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("4x", "Zooms");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonToolZoom8 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("8x", "Zooms");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonToolRegisterListViewContextMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("Register...");
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormMain));
            Infragistics.Win.Appearance appearanceStatusFlying = new Infragistics.Win.Appearance("flying", 22986864);
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel1 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel2 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel3 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel4 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanelFlying = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.Appearance appearanceFlyingPanel = new Infragistics.Win.Appearance();

            // controls
            this.ultraToolbarsManager = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this.imageListTools = new System.Windows.Forms.ImageList(this.components);
            this.listViewImages = new ThermaListView();
            this.visualImage = new ThermaVisualImage();
            this.FormMain_Fill_Panel = new System.Windows.Forms.Panel();
            this.axCNexIRViewer = new AxAlroTec.AxCNexIRViewer();
            this.panelOutput = new ThermaResultPanel();
            this.panelTextComments = new System.Windows.Forms.Panel();
            this.ultraLabelTextComments = new Infragistics.Win.Misc.UltraLabel();
            this.panelAnalysis = new System.Windows.Forms.Panel();
            this.ultraLabelAnalysis = new Infragistics.Win.Misc.UltraLabel();
            this.panelDescription = new System.Windows.Forms.Panel();
            this.ultraLabelDescription = new Infragistics.Win.Misc.UltraLabel();
            this.labelDescriptionHeader = new System.Windows.Forms.Label();
            this.labelAnalysis = new System.Windows.Forms.Label();
            this.labelTextComments = new System.Windows.Forms.Label();
            this.groupBoxHeader = new System.Windows.Forms.GroupBox();
            this.splitterVert = new System.Windows.Forms.Splitter();
            this.treeFolders = new ThermaTree();
            this.imageListTree = new System.Windows.Forms.ImageList(this.components);
            this.axRS2321 = new AxRS232Lib.AxRS232();
            this.axCNexIRViewerThumbnails = new AxAlroTec.AxCNexIRViewer();
            this._FormMain_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._FormMain_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._FormMain_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._FormMain_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.imageListListview = new System.Windows.Forms.ImageList(this.components);
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.ultraStatusBar = new Infragistics.Win.UltraWinStatusBar.UltraStatusBar();
            this.styleListBottom = new System.Windows.Forms.PictureBox();
            this.styleParentPanel = new System.Windows.Forms.Panel();
            this.styleLogoRefSmall = new System.Windows.Forms.PictureBox();
            this.styleLogoRefLarge = new System.Windows.Forms.PictureBox();
            this.styleDockPanel = new System.Windows.Forms.Panel();
            this.styleListTop = new System.Windows.Forms.PictureBox();
            this.styleLogo = new System.Windows.Forms.PictureBox();
            this.styleTempBarLeft = new System.Windows.Forms.PictureBox();
            this.styleTempBarRight = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager)).BeginInit();
            this.FormMain_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.axCNexIRViewer)).BeginInit();
            this.panelOutput.SuspendLayout();
            this.panelTextComments.SuspendLayout();
            this.panelAnalysis.SuspendLayout();
            this.panelDescription.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeFolders)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.axRS2321)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.axCNexIRViewerThumbnails)).BeginInit();
            this.styleParentPanel.SuspendLayout();
            this.styleDockPanel.SuspendLayout();
            this.SuspendLayout();

            // this.ultraToolbarsManager
            this.ultraToolbarsManager.DockWithinContainer = this;
            this.ultraToolbarsManager.ImageListSmall = this.imageListTools;
            optionSetThumbnailView.AllowAllUp = false;
            optionSetSortBy.AllowAllUp = false;
            optionSetPalettes.AllowAllUp = false;
            optionSetZooms.AllowAllUp = false;
            this.ultraToolbarsManager.OptionSets.Add(optionSetThumbnailView);
            this.ultraToolbarsManager.OptionSets.Add(optionSetSortBy);
            this.ultraToolbarsManager.OptionSets.Add(optionSetPalettes);
            this.ultraToolbarsManager.OptionSets.Add(optionSetZooms);
            this.ultraToolbarsManager.ShowFullMenusDelay = 500;
            ultraToolbarMenuBar.DockedColumn = 0;
            ultraToolbarMenuBar.DockedRow = 0;
            ultraToolbarMenuBar.IsMainMenuBar = true;
            ultraToolbarMenuBar.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbarMenuBar.Settings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbarMenuBar.Settings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbarMenuBar.Settings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbarMenuBar.Settings.AllowDockTop = Infragistics.Win.DefaultableBoolean.True;
            ultraToolbarMenuBar.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbarMenuBar.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbarMenuBar.Settings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
            ultraToolbarMenuBar.Settings.GrabHandleStyle = Infragistics.Win.UltraWinToolbars.GrabHandleStyle.Hidden;
            ultraToolbarMenuBar.ShowInToolbarList = false;
            ultraToolbarMenuBar.Text = "MainMenubar";
            ultraToolbarMenuBar.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
                    popupMenuToolFileMenu,
                    popupMenuToolEditMenu,
                    popupMenuToolViewMenu,
                    popupMenuToolImageMenu,
                    popupMenuToolToolsMenu,
                    popupMenuToolHelpMenu});
            ultraToolbarMainToolbar.DockedColumn = 0;
            ultraToolbarMainToolbar.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            ultraToolbarMainToolbar.DockedRow = 0;
            ultraToolbarMainToolbar.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbarMainToolbar.Settings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbarMainToolbar.Settings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbarMainToolbar.Settings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbarMainToolbar.Settings.AllowDockTop = Infragistics.Win.DefaultableBoolean.True;
            ultraToolbarMainToolbar.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbarMainToolbar.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
            appearanceMainToolBar.BackColor = System.Drawing.Color.Transparent;
            appearanceMainToolBar.BackGradientAlignment = 
            Infragistics.Win.GradientAlignment.Element;
            ultraToolbarMainToolbar.Settings.DockedAppearance=
                appearanceMainToolBar;
            ultraToolbarMainToolbar.Settings.FillEntireRow = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbarMainToolbar.Settings.GrabHandleStyle = Infragistics.Win.UltraWinToolbars.GrabHandleStyle.Hidden;
            ultraToolbarMainToolbar.ShowInToolbarList = false;
            ultraToolbarMainToolbar.Text = "MainToolbar";
            stateButtonToolFlyingSpotToolbar.InstanceProps.IsFirstInGroup = true;
            buttonToolCutToolbar.InstanceProps.IsFirstInGroup = true;
            stateButtonToolSmallThumbnailsToolbar.InstanceProps.IsFirstInGroup = true;
            stateButtonToolMediumThumbnailsToolbar.Checked = true;
            buttonToolPreviousToolbar.InstanceProps.IsFirstInGroup = true;
            ultraToolbarMainToolbar.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
                buttonToolPrintToolbar,
                buttonToolMailRecipientToolbar,
                buttonToolCutToolbar,
                buttonToolCopyToolbar,
                buttonToolPasteToolbar,
                buttonToolDeleteToolbar,
                stateButtonToolSmallThumbnailsToolbar,
                stateButtonToolMediumThumbnailsToolbar,
                stateButtonToolLargeThumbnailsToolbar,
                stateButtonToolSingleImageToolbar,
                buttonToolPreviousToolbar,
                buttonToolNextToolbar,
                stateButtonToolFlyingSpotToolbar});
            this.ultraToolbarsManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
                    ultraToolbarMenuBar,
                    ultraToolbarMainToolbar});
            popupMenuToolFileMenuContent.SharedProps.Caption = "File";
            buttonToolTransferImagesFileMenuContent.InstanceProps.IsFirstInGroup = true;
            buttonToolSaveAsPDFFileMenuContent.InstanceProps.IsFirstInGroup = true;
            buttonToolPageSetupFileMenuContent.InstanceProps.IsFirstInGroup = true;
            popupMenuToolSendToFileMenuContent.InstanceProps.IsFirstInGroup = true;
            buttonToolExitFileMenuContent.InstanceProps.IsFirstInGroup = true;
            popupMenuToolFileMenuContent.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
                buttonToolAddImageShortcutFileMenuContent,
                buttonToolRemoveImageShortcutFileMenuContent,
                buttonToolTransferImagesFileMenuContent,
                buttonToolSaveAsPDFFileMenuContent,
                buttonToolPageSetupFileMenuContent,
                buttonToolPrintPreviewFileMenuContent,
                buttonToolPrintFileMenuContent,
                popupMenuToolSendToFileMenuContent,
                buttonToolExitFileMenuContent});
            popupMenuToolEditMenuContent.SharedProps.Caption = "Edit";
            buttonToolCopyToFolderEditMenuContent.InstanceProps.IsFirstInGroup = true;
            buttonToolDeleteEditMenuContent.InstanceProps.IsFirstInGroup = true;
            buttonToolSelectAllEditMenuContent.InstanceProps.IsFirstInGroup = true;
            popupMenuToolEditMenuContent.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
                buttonToolCutEditMenuContent,
                buttonToolCopyEditMenuContent,
                buttonToolPasteEditMenuContent,
                buttonToolCopyToFolderEditMenuContent,
                buttonToolMoveToFolderEditMenuContent,
                buttonToolDeleteEditMenuContent,
                buttonToolRenameEditMenuContent,
                buttonToolSelectAllEditMenuContent,
                buttonToolInvertSelectionEditMenuContent});
            popupMenuToolViewMenuContent.SharedProps.Caption = "View";
            stateButtonToolMediumThumbnailsViewMenuContent.Checked = true;
            buttonToolPreviousViewMenuContent.InstanceProps.IsFirstInGroup = true;
            popupMenuToolSortByViewMenuContent.InstanceProps.IsFirstInGroup = true;
            buttonToolRefreshViewMenuContent.InstanceProps.IsFirstInGroup = true;
            popupMenuToolViewMenuContent.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
                stateButtonToolSmallThumbnailsViewMenuContent,
                stateButtonToolMediumThumbnailsViewMenuContent,
                stateButtonToolLargeThumbnailsViewMenuContent,
                stateButtonToolSingleImageViewMenuContent,
                buttonToolPreviousViewMenuContent,
                buttonToolNextViewMenuContent,
                popupMenuToolSortByViewMenuContent,
                buttonToolRefreshViewMenuContent});
            popupMenuToolImageMenuContent.SharedProps.Caption = "Image";
            buttonToolRotateLeftImageMenuContent.InstanceProps.IsFirstInGroup = true;
            buttonToolCaptureImageMenuContent.InstanceProps.IsFirstInGroup = true;
            popupMenuToolImageMenuContent.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
                buttonToolSaveAsImageMenuContent,
                buttonToolAutoAdjustImageMenuContent,
                buttonToolImageDescriptionImageMenuContent,
                buttonToolObjectParametersImageMenuContent,
                stateButtonToolFlyingSpotImageMenuContent,
                popupMenuToolPaletteImageMenuContent,
                buttonToolRotateLeftImageMenuContent,
                buttonToolRotateRightImageMenuContent,
                popupMenuToolZoomImageMenuContent,
                buttonToolCaptureImageMenuContent});
            popupMenuToolToolsMenuContent.SharedProps.Caption = "Tools";
            buttonToolLanguageToolsMenuContent.InstanceProps.IsFirstInGroup = true;
            popupMenuToolToolsMenuContent.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
                buttonToolOptionsToolsMenuContent,
                buttonToolLanguageToolsMenuContent});
            popupMenuToolHelpMenuContent.SharedProps.Caption = "Help";
            buttonToolRegisterHelpMenuContent.InstanceProps.IsFirstInGroup = true;
            buttonToolAboutHelpMenuContent.InstanceProps.IsFirstInGroup = true;
            popupMenuToolHelpMenuContent.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
                buttonToolQuickViewHelpHelpMenuContent,
                buttonToolRegisterHelpMenuContent,
                buttonToolAboutHelpMenuContent});
            popupMenuToolSendTo.SharedProps.Caption = "Send To";
            popupMenuToolSendTo.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
                buttonToolMailRecipientToolbarMenuContent,
                buttonToolTeldaVoReporterToolbarMenuContent});
            popupMenuToolSortBy.SharedProps.Caption = "Sort By";
            stateButtonToolNameMenuContent.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
            stateButtonToolDateMenuContent.Checked = true;
            stateButtonToolDateMenuContent.MenuDisplayStyle = 
            Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
            stateButtonToolTypeMenuContent.MenuDisplayStyle = 
            Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
            stateButtonToolSizeMenuContent.MenuDisplayStyle = 
            Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
            popupMenuToolSortBy.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
                stateButtonToolNameMenuContent,
                stateButtonToolDateMenuContent,
                stateButtonToolTypeMenuContent,
                stateButtonToolSizeMenuContent});
            buttonToolPaletteAppearance.Image = 10;
            popupMenuToolEditPalette.SharedProps.AppearancesSmall.Appearance=
                buttonToolPaletteAppearance;
            popupMenuToolEditPalette.SharedProps.Caption = "Palette";
            stateButtonToolPaletteFromImageEditPalette.Checked = true;
            stateButtonToolPaletteFromImageEditPalette.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
            popupMenuToolEditPalette.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
                stateButtonToolPaletteFromImageEditPalette});
            buttonToolAddImageShortcutPaletteMenuContent.SharedProps.Caption = "Add Image Shortcut";
            buttonToolSaveAsPDFMenuContentAppearance.Image = 13;
            buttonToolSaveAsPDFMenuContent.SharedProps.AppearancesSmall.Appearance=
                buttonToolSaveAsPDFMenuContentAppearance;
            buttonToolSaveAsPDFMenuContent.SharedProps.Caption = "Save As PDF";
            imageListToolMenuContentSaveAppearance.Image = 18;
            buttonToolSaveFileContextMenuContent.SharedProps.AppearancesSmall.Appearance=
                imageListToolMenuContentSaveAppearance;
            buttonToolSaveFileContextMenuContent.SharedProps.Caption = "Save";
            buttonToolSaveFileContextMenuContent.SharedProps.Shortcut = 
            System.Windows.Forms.Shortcut.CtrlS;
            buttonToolSaveAsFileContextMenuContent.SharedProps.Caption = "Save As";
            buttonToolPageSetupFileContextMenuContent.SharedProps.Caption = "Page Setup";
            buttonToolPrintPreviewFileContextMenuContent.SharedProps.Caption = "Print Preview";
            imageListToolMenuContentPrintAppearance.Image = 15;
            buttonToolPrintFileContextMenuContent.SharedProps.AppearancesSmall.Appearance=
                imageListToolMenuContentPrintAppearance;
            buttonToolPrintFileContextMenuContent.SharedProps.Caption = "Print";
            buttonToolPrintFileContextMenuContent.SharedProps.Shortcut =
                System.Windows.Forms.Shortcut.CtrlP;
            imageListToolMenuContentMailRecipientAppearance.Image = 6;
            buttonToolMailRecipientFileContextMenuContent.SharedProps.AppearancesSmall.Appearance=
                imageListToolMenuContentMailRecipientAppearance;
            buttonToolMailRecipientFileContextMenuContent.SharedProps.Caption = 
            "Mail Recipient";
            buttonToolExitFileContextMenuContent.SharedProps.Caption = "Exit";
            imageListToolMenuContentUndoAppearance.Image = 19;
            buttonToolUndoEditContextMenuContent.SharedProps.AppearancesSmall.Appearance=
                imageListToolMenuContentUndoAppearance;
            buttonToolUndoEditContextMenuContent.SharedProps.Caption = "Undo";
            buttonToolUndoEditContextMenuContent.SharedProps.Shortcut = 
            System.Windows.Forms.Shortcut.CtrlZ;
            imageListToolMenuContentRedoAppearance.Image = 16;
            buttonToolRedoEditContextMenuContent.SharedProps.AppearancesSmall.Appearance=
                imageListToolMenuContentRedoAppearance;
            buttonToolRedoEditContextMenuContent.SharedProps.Caption = "Redo";
            buttonToolRedoEditContextMenuContent.SharedProps.Shortcut = 
            System.Windows.Forms.Shortcut.CtrlY;
            imageListToolMenuContentCutAppearance.Image = 3;
            buttonToolCutEditContextMenuContent.SharedProps.AppearancesSmall.Appearance=
                imageListToolMenuContentCutAppearance;
            buttonToolCutEditContextMenuContent.SharedProps.Caption = "Cut";
            buttonToolCutEditContextMenuContent.SharedProps.Shortcut = 
            System.Windows.Forms.Shortcut.CtrlX;
            imageListToolMenuContentCopyAppearance.Image = 2;
            buttonToolCopyEditContextMenuContent.SharedProps.AppearancesSmall.Appearance=
                imageListToolMenuContentCopyAppearance;
            buttonToolCopyEditContextMenuContent.SharedProps.Caption = "Copy";
            buttonToolCopyEditContextMenuContent.SharedProps.Shortcut = 
            System.Windows.Forms.Shortcut.CtrlC;
            imageListToolMenuContentPasteAppearance.Image = 11;
            buttonToolPasteEditContextMenuContent.SharedProps.AppearancesSmall.Appearance=
                imageListToolMenuContentPasteAppearance;
            buttonToolPasteEditContextMenuContent.SharedProps.Caption = "Paste";
            buttonToolPasteEditContextMenuContent.SharedProps.Shortcut = 
            System.Windows.Forms.Shortcut.CtrlV;
            buttonToolCopyToFolderEditContextMenuContent.SharedProps.Caption = "Copy To Folder";
            buttonToolMoveToFolderEditContextMenuContent.SharedProps.Caption = "Move To Folder";
            imageListToolMenuContentDeleteAppearance.Image = 4;
            buttonToolDeleteEditContextMenuContent.SharedProps.AppearancesSmall.Appearance=
                imageListToolMenuContentDeleteAppearance;
            buttonToolDeleteEditContextMenuContent.SharedProps.Caption = "Delete";
            buttonToolDeleteEditContextMenuContent.SharedProps.Shortcut = 
            System.Windows.Forms.Shortcut.Del;
            buttonToolRenameEditContextMenuContent.SharedProps.Caption = "Rename";
            buttonToolRenameEditContextMenuContent.SharedProps.Shortcut = 
            System.Windows.Forms.Shortcut.F2;
            buttonToolSelectAllEditContextMenuContent.SharedProps.Caption = "Select All";
            buttonToolSelectAllEditContextMenuContent.SharedProps.Shortcut =
                System.Windows.Forms.Shortcut.CtrlA;
            buttonToolInvertSelectionEditContextMenuContent.SharedProps.Caption = "Invert Selection";
            stateButtonToolSmallThumbnailsViewContent.OptionSetKey = "ThumbnailView";
            imageListToolMenuContentSmallThumbnailsAppearance.Image = 23;
            stateButtonToolSmallThumbnailsViewContent.SharedProps.AppearancesSmall.Appearance=
                imageListToolMenuContentSmallThumbnailsAppearance;
            stateButtonToolSmallThumbnailsViewContent.SharedProps.Caption = "Small Thumbnails";
            stateButtonToolMediumThumbnailsViewContent.Checked = true;
            stateButtonToolMediumThumbnailsViewContent.OptionSetKey = "ThumbnailView";
            imageListToolMenuContentMediumThumbnailsAppearance.Image = 21;
            stateButtonToolMediumThumbnailsViewContent.SharedProps.AppearancesSmall.Appearance=
                imageListToolMenuContentMediumThumbnailsAppearance;
            stateButtonToolMediumThumbnailsViewContent.SharedProps.Caption = "Medium Thumbnails";
            stateButtonToolLargeThumbnailsViewContent.OptionSetKey = "ThumbnailView";
            imageListToolMenuContentLargeThumbnailsAppearance.Image = 20;
            stateButtonToolLargeThumbnailsViewContent.SharedProps.AppearancesSmall.Appearance=
                imageListToolMenuContentLargeThumbnailsAppearance;
            stateButtonToolLargeThumbnailsViewContent.SharedProps.Caption = "Large Thumbnails";
            stateButtonToolSingleImageViewContent.OptionSetKey = "ThumbnailView";
            imageListToolMenuContentSingleImageAppearance.Image = 22;
            stateButtonToolSingleImageViewContent.SharedProps.AppearancesSmall.Appearance=
                imageListToolMenuContentSingleImageAppearance;
            stateButtonToolSingleImageViewContent.SharedProps.Caption = "Single Image";
            imageListToolMenuContentPreviousAppearance.Image = 14;
            buttonToolPreviousViewContent.SharedProps.AppearancesSmall.Appearance=
                imageListToolMenuContentPreviousAppearance;
            buttonToolPreviousViewContent.SharedProps.Caption = "Previous";
            buttonToolPreviousViewContent.SharedProps.Enabled = false;
            imageListToolMenuContentNextAppearance.Image = 9;
            buttonToolNextViewContent.SharedProps.AppearancesSmall.Appearance=
                imageListToolMenuContentNextAppearance;
            buttonToolNextViewContent.SharedProps.Caption = "Next";
            buttonToolNextViewContent.SharedProps.Enabled = false;
            stateButtonToolNameViewContent.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
            stateButtonToolNameViewContent.OptionSetKey = "SortBy";
            stateButtonToolNameViewContent.SharedProps.Caption = "Name";
            stateButtonToolDateViewContent.Checked = true;
            stateButtonToolDateViewContent.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
            stateButtonToolDateViewContent.OptionSetKey = "SortBy";
            stateButtonToolDateViewContent.SharedProps.Caption = "Date";
            stateButtonToolTypeViewContent.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
            stateButtonToolTypeViewContent.OptionSetKey = "SortBy";
            stateButtonToolTypeViewContent.SharedProps.Caption = "Type";
            stateButtonToolSizeViewContent.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
            stateButtonToolSizeViewContent.OptionSetKey = "SortBy";
            stateButtonToolSizeViewContent.SharedProps.Caption = "Size";
            buttonToolRefreshViewContent.SharedProps.Caption = "Refresh";
            buttonToolRefreshViewContent.SharedProps.Shortcut = System.Windows.Forms.Shortcut.F5;
            imageListToolMenuContentAutoAdjustAppearance.Image = 0;
            buttonToolAutoAdjustImageContextMenuContent.SharedProps.AppearancesSmall.Appearance=
                imageListToolMenuContentAutoAdjustAppearance;
            buttonToolAutoAdjustImageContextMenuContent.SharedProps.Caption = "Auto Adjust";
            buttonToolAutoAdjustImageContextMenuContent.SharedProps.Shortcut = 
                System.Windows.Forms.Shortcut.CtrlQ;
            buttonToolCaptureImageContextMenuContent.SharedProps.Caption = "Capture";
            buttonToolCaptureImageContextMenuContent.SharedProps.Shortcut = 
                System.Windows.Forms.Shortcut.CtrlI;
            buttonToolOptionsToolsContextMenuContent.SharedProps.Caption = "Options";
            buttonToolAboutHelpContextMenuContent.SharedProps.Caption = "About";
            stateButtonToolPaletteFromImageEditContextMenu.Checked = true;
            stateButtonToolPaletteFromImageEditContextMenu.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
            stateButtonToolPaletteFromImageEditContextMenu.OptionSetKey = "Palettes";
            stateButtonToolPaletteFromImageEditContextMenu.SharedProps.Caption = 
            "Palette From Image";
            imageListToolMenuContentNewFolderAppearance.Image = 8;
            buttonToolNewFolderPopupMenu.SharedProps.AppearancesSmall.AppearanceOnMenu=
                imageListToolMenuContentNewFolderAppearance;
            buttonToolNewFolderPopupMenu.SharedProps.Caption = "New Folder";
            imageListToolMenuContentDeleteFolderAppearance.Image = 5;
            buttonToolDeleteFolderPopupMenu.SharedProps.AppearancesSmall.AppearanceOnMenu=
                imageListToolMenuContentDeleteFolderAppearance;
            buttonToolDeleteFolderPopupMenu.SharedProps.Caption = "Delete Folder";
            buttonToolRemoveImageShortcutShortcutNodeContextMenu.SharedProps.Caption = 
                "Remove Image Shortcut";
            imageListToolMenuContentRenameFolderAppearance.Image = 17;
            buttonToolRenameFolderPopupMenu.SharedProps.AppearancesSmall.AppearanceOnMenu=
                imageListToolMenuContentRenameFolderAppearance;
            buttonToolRenameFolderPopupMenu.SharedProps.Caption = "Rename";
            popupMenuToolShortcutNodeContextMenu.InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.False;
            popupMenuToolShortcutNodeContextMenu.SharedProps.Caption = "ShortcutNode";
            buttonToolNewFolderFolderNodeContextMenu.InstanceProps.IsFirstInGroup = true;
            buttonToolPasteFolderNodeContextMenu.InstanceProps.IsFirstInGroup = true;
            popupMenuToolShortcutNodeContextMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
                buttonToolRemoveImageShortcutPopupMenu,
                buttonToolNewFolderFolderNodeContextMenu,
                buttonToolPasteFolderNodeContextMenu,
                buttonToolRefreshShortcutNodeContextMenu});
            popupMenuToolCameraNodeContextMenu.SharedProps.Caption = "CameraNode";
            popupMenuToolCameraNodeContextMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
                buttonToolRefreshCameraNodeContextMenu});
            popupMenuToolRootNodeContextMenu.SharedProps.Caption = "RootNode";
            buttonToolRefreshRootNodeContextMenu.InstanceProps.IsFirstInGroup = true;
            popupMenuToolRootNodeContextMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
                buttonToolAddImageShortcutRootNodeContextMenu,
                buttonToolRefreshRootNodeContextMenu});
            popupMenuToolFolderNodeContextMenu.SharedProps.Caption = "FolderNode";
            buttonToolPasteFolderContextMenu.InstanceProps.IsFirstInGroup = true;
            popupMenuToolFolderNodeContextMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
                buttonToolNewFolderFolderContextMenu,
                buttonToolDeleteFolderFolderContextMenu,
                buttonToolPasteFolderContextMenu,
                buttonToolRenameFolderFolderContextMenu,
                buttonToolRefreshFolderContextMenu});
            popupMenuToolListviewPop.SharedProps.Caption = "ListviewPop";
            buttonToolSaveAsListviewContextMenu.InstanceProps.IsFirstInGroup = true;
            popupMenuToolZoomListView.InstanceProps.IsFirstInGroup = true;
            buttonToolCutListViewContextMenu.InstanceProps.IsFirstInGroup = true;
            buttonToolDeleteListViewContextMenu.InstanceProps.IsFirstInGroup = true;
            popupMenuToolListviewPop.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
                buttonToolPrintListViewContextMenu,
                popupMenuToolSendToListviewContextMenu,
                buttonToolSaveAsListviewContextMenu,
                buttonToolSaveAsPDFListviewContextMenu,
                popupMenuToolZoomListView,
                buttonToolCutListViewContextMenu,
                buttonToolCopyListViewContextMenu,
                buttonToolPasteListViewContextMenu,
                buttonToolDeleteListViewContextMenu,
                buttonToolRenameListViewContextMenu});
            buttonToolFlyingSpotListViewAppearance.Image = 7;
            stateButtonToolFlyingSpotListView.SharedProps.AppearancesSmall.Appearance=
                buttonToolFlyingSpotListViewAppearance;
            stateButtonToolFlyingSpotListView.SharedProps.Caption = "Flying Spot";
            buttonToolTransferImagesListView.SharedProps.Caption = "Transfer Images...";
            buttonToolQuickViewHelpListViewContextMenu.SharedProps.Caption = 
            "TeldaVo QuickView Help";
            buttonToolQuickViewHelpListViewContextMenu.SharedProps.Shortcut =
                System.Windows.Forms.Shortcut.F1;
            buttonToolImageDescriptionListViewContextMenu.SharedProps.Caption = 
                "Image Description...";
            imageListToolMenuContentTeldaVoReporterAppearance.Image = 26;
            buttonToolTeldaVoReporterListViewContextMenu.SharedProps.AppearancesSmall.Appearance=
                imageListToolMenuContentTeldaVoReporterAppearance;
            buttonToolTeldaVoReporterListViewContextMenu.SharedProps.Caption = 
            "TeldaVo Reporter...";
            imageListToolMenuContentRotateLeftAppearance.Image = 24;
            buttonToolRotateLeftListViewContextMenu.SharedProps.AppearancesSmall.Appearance=
                imageListToolMenuContentRotateLeftAppearance;
            buttonToolRotateLeftListViewContextMenu.SharedProps.Caption = "Rotate Left";
            buttonToolRotateLeftListViewContextMenu.SharedProps.Shortcut = 
                System.Windows.Forms.Shortcut.CtrlL;
            imageListToolMenuContentRotateRightAppearance.Image = 25;
            buttonToolRotateRightListViewContextMenu.SharedProps.AppearancesSmall.Appearance=
                imageListToolMenuContentRotateRightAppearance;
            buttonToolRotateRightListViewContextMenu.SharedProps.Caption = "Rotate Right";
            buttonToolRotateRightListViewContextMenu.SharedProps.Shortcut = 
                System.Windows.Forms.Shortcut.CtrlR;
            buttonToolLanguageListViewContextMenu.SharedProps.Caption = "Language...";
            buttonToolObjectParametersListViewContextMenu.SharedProps.Caption = 
            "Object Parameters...";
            imageListToolMenuContentZoomAppearance.Image = 27;
            imageListToolMenuContentZoomAppearance.ThemedElementAlpha = 
            Infragistics.Win.Alpha.UseAlphaLevel;
            popupMenuToolZoomListViewContextMenu.SharedProps.AppearancesSmall.Appearance=
                imageListToolMenuContentZoomAppearance;
            popupMenuToolZoomListViewContextMenu.SharedProps.Caption = "Zoom";
            stateButtonToolZoom1Zoom.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
            popupMenuToolZoomListViewContextMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
                stateButtonToolZoom1Zoom});
            stateButtonToolZoom2Zoom.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
            popupMenuToolZoomListViewContextMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
                stateButtonToolZoom2Zoom});
            stateButtonToolZoom4Zoom.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
            popupMenuToolZoomListViewContextMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
                stateButtonToolZoom4Zoom});
            stateButtonToolZoom8Zoom.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
            popupMenuToolZoomListViewContextMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
                stateButtonToolZoom8Zoom});
            stateButtonToolZoom1.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
            stateButtonToolZoom1.OptionSetKey = "Zooms";
            stateButtonToolZoom1.SharedProps.Caption = "1x";
            stateButtonToolZoom2.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
            stateButtonToolZoom2.OptionSetKey = "Zooms";
            stateButtonToolZoom2.SharedProps.Caption = "2x";
            stateButtonToolZoom4.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
            stateButtonToolZoom4.OptionSetKey = "Zooms";
            stateButtonToolZoom4.SharedProps.Caption = "4x";
            stateButtonToolZoom8.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
            stateButtonToolZoom8.OptionSetKey = "Zooms";
            stateButtonToolZoom8.SharedProps.Caption = "8x";
            buttonToolRegisterListViewContextMenu.SharedProps.Caption = "Register...";

            // Store the tools in the ToolbarsManager's Tools collection
            this.ultraToolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[]{
                popupMenuToolFileMenuContent,
                popupMenuToolEditMenuContent,
                popupMenuToolViewMenuContent,
                popupMenuToolImageMenuContent,
                popupMenuToolToolsMenuContent,
                popupMenuToolHelpMenuContent,
                popupMenuToolSendTo,
                popupMenuToolSortBy,
                popupMenuToolEditPalette,
                buttonToolAddImageShortcutPaletteMenuContent,
                buttonToolSaveAsPDFMenuContent,
                buttonToolSaveFileContextMenuContent,
                buttonToolSaveAsFileContextMenuContent,
                buttonToolPageSetupFileContextMenuContent,
                buttonToolPrintPreviewFileContextMenuContent,
                buttonToolPrintFileContextMenuContent,
                buttonToolMailRecipientFileContextMenuContent,
                buttonToolExitFileContextMenuContent,
                buttonToolUndoEditContextMenuContent,
                buttonToolRedoEditContextMenuContent,
                buttonToolCutEditContextMenuContent,
                buttonToolCopyEditContextMenuContent,
                buttonToolPasteEditContextMenuContent,
                buttonToolCopyToFolderEditContextMenuContent,
                buttonToolMoveToFolderEditContextMenuContent,
                buttonToolDeleteEditContextMenuContent,
                buttonToolRenameEditContextMenuContent,
                buttonToolSelectAllEditContextMenuContent,
                buttonToolInvertSelectionEditContextMenuContent,
                stateButtonToolSmallThumbnailsViewContent,
                stateButtonToolMediumThumbnailsViewContent,
                stateButtonToolLargeThumbnailsViewContent,
                stateButtonToolSingleImageViewContent,
                buttonToolPreviousViewContent,
                buttonToolNextViewContent,
                stateButtonToolNameViewContent,
                stateButtonToolDateViewContent,
                stateButtonToolTypeViewContent,
                stateButtonToolSizeViewContent,
                buttonToolRefreshViewContent,
                buttonToolAutoAdjustImageContextMenuContent,
                buttonToolCaptureImageContextMenuContent,
                buttonToolOptionsToolsContextMenuContent,
                buttonToolAboutHelpContextMenuContent,
                stateButtonToolPaletteFromImageEditContextMenu,
                buttonToolNewFolderPopupMenu,
                buttonToolDeleteFolderPopupMenu,
                buttonToolRemoveImageShortcutShortcutNodeContextMenu,
                buttonToolRenameFolderPopupMenu,
                popupMenuToolShortcutNodeContextMenu,
                popupMenuToolCameraNodeContextMenu,
                popupMenuToolRootNodeContextMenu,
                popupMenuToolFolderNodeContextMenu,
                popupMenuToolListviewPop,
                stateButtonToolFlyingSpotListView,
                buttonToolTransferImagesListView,
                buttonToolQuickViewHelpListViewContextMenu,
                buttonToolImageDescriptionListViewContextMenu,
                buttonToolTeldaVoReporterListViewContextMenu,
                buttonToolRotateLeftListViewContextMenu,
                buttonToolRotateRightListViewContextMenu,
                buttonToolLanguageListViewContextMenu,
                buttonToolObjectParametersListViewContextMenu,
                popupMenuToolZoomListViewContextMenu,
                stateButtonToolZoom1,
                stateButtonToolZoom2,
                stateButtonToolZoom4,
                stateButtonToolZoom8,
                buttonToolRegisterListViewContextMenu});

            this.ultraToolbarsManager.ToolClick+=
                new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ultraToolbarsManager_ToolClick);
            this.ultraToolbarsManager.ToolbarModified+=
                new Infragistics.Win.UltraWinToolbars.ToolbarModifiedEventHandler(this.ultraToolbarsManager_ToolbarModified);
            this.ultraToolbarsManager.BeforeToolDropdown+=
                new Infragistics.Win.UltraWinToolbars.BeforeToolDropdownEventHandler(this.ultraToolbarsManager_BeforeToolDropdown);
            this.ultraToolbarsManager.PropertyChanged+=new Infragistics.Win.PropertyChangedEventHandler(this.ultraToolbarsManager_PropertyChanged);
            this.ultraToolbarsManager.BeforeDisplayCustomizeDialog+=
                new Infragistics.Win.UltraWinToolbars.BeforeDisplayCustomizeDialogEventHandler(this.ultraToolbarsManager_BeforeDisplayCustomizeDialog);

            // imageListTools
            this.imageListTools.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.imageListTools.ImageSize = new System.Drawing.Size(16, 16);
            this.imageListTools.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListTools.ImageStream")));
            this.imageListTools.TransparentColor = System.Drawing.Color.Transparent;

            // controls: listViewImages
            ultraToolbarsManager.SetContextMenuUltra(this.listViewImages, "ListviewPop");
            this.listViewImages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewImages.ImageFolder = null;
            this.listViewImages.ImageListThumbs = null;
            this.listViewImages.Location = new System.Drawing.Point(155, 0);
            this.listViewImages.Name = "listViewImages";
            this.listViewImages.Size = new System.Drawing.Size(913, 379);
            this.listViewImages.SortColumn = 2;
            this.listViewImages.TabIndex = 4;
            this.listViewImages.ThumbnailIRImage = null;
            this.listViewImages.ViewType = ThumbnailView.VIEW_MEDIUM;
            this.listViewImages.ViewChanged += new ViewChangeEventHandler(this.listViewImages_ViewChanged);
            this.listViewImages.SelectedIndexChanged += new EventHandler(this.listViewImages_SelectedIndexChanged);

            // controls: visualImage
            this.visualImage.BackColor = System.Drawing.SystemColors.Window;
            ultraToolbarsManager.SetContextMenuUltra(this.visualImage, "ListviewPop");
            this.visualImage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.visualImage.Location = new System.Drawing.Point(155, 0);
            this.visualImage.Name = "visualImage";
            this.visualImage.Size = new System.Drawing.Size(913, 379);
            this.visualImage.TabIndex = 5;
            this.visualImage.MouseWheel += new MouseEventHandler(this.visualImage_MouseWheel);

            // FormMain_Fill_Panel
            this.FormMain_Fill_Panel.Controls.Add(this.listViewImages);
            this.FormMain_Fill_Panel.Controls.Add(this.visualImage);
            this.FormMain_Fill_Panel.Controls.Add(this.axCNexIRViewer);
            this.FormMain_Fill_Panel.Controls.Add(this.panelOutput);
            this.FormMain_Fill_Panel.Controls.Add(this.splitterVert);
            this.FormMain_Fill_Panel.Controls.Add(this.treeFolders);
            this.FormMain_Fill_Panel.Controls.Add(this.axRS2321);
            this.FormMain_Fill_Panel.Controls.Add(this.axCNexIRViewerThumbnails);
            this.FormMain_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.FormMain_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FormMain_Fill_Panel.Location = new System.Drawing.Point(5, 52);
            this.FormMain_Fill_Panel.Name = "FormMain_Fill_Panel";
            this.FormMain_Fill_Panel.Size = new System.Drawing.Size(1068, 547);
            this.FormMain_Fill_Panel.TabIndex = 0;

            // controls: axCNexIRViewer
            this.axCNexIRViewer.ContainingControl = this;
            this.axCNexIRViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axCNexIRViewer.Enabled = true;
            this.axCNexIRViewer.Location = new System.Drawing.Point(155, 0);
            this.axCNexIRViewer.Name = "axCNexIRViewer";
            this.axCNexIRViewer.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axCNexIRViewer.OcxState")));
            this.axCNexIRViewer.Size = new System.Drawing.Size(913, 379);
            this.axCNexIRViewer.TabIndex = 6;
            this.axCNexIRViewer.Visible = false;
            this.axCNexIRViewer.RightClick+=new System.EventHandler(this.axCNexIRViewer_RightClick);
            this.axCNexIRViewer.MouseWheelEvent+=new AxAlroTec._INexIRViewerEvents_MouseWheelEventHandler(this.axCNexIRViewer_MouseWheelEvent);
            this.axCNexIRViewer.DrawToolChanged+=new AxAlroTec._INexIRViewerEvents_DrawToolChangedEventHandler(this.axCNexIRViewer_DrawToolChanged);

            // controls: panelOutput
            this.panelOutput.BackColor = System.Drawing.Color.Gainsboro;
            this.panelOutput.Controls.Add(this.panelTextComments);
            this.panelOutput.Controls.Add(this.panelAnalysis);
            this.panelOutput.Controls.Add(this.panelDescription);
            this.panelOutput.Controls.Add(this.labelDescriptionHeader);
            this.panelOutput.Controls.Add(this.labelAnalysis);
            this.panelOutput.Controls.Add(this.labelTextComments);
            this.panelOutput.Controls.Add(this.groupBoxHeader);
            this.panelOutput.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelOutput.Location = new System.Drawing.Point(155, 379);
            this.panelOutput.Name = "panelOutput";
            this.panelOutput.Size = new System.Drawing.Size(913, 168);
            this.panelOutput.TabIndex = 3;

            // Panel holding text comments
            this.panelTextComments.AutoScroll = true;
            this.panelTextComments.Controls.Add(this.ultraLabelTextComments);
            this.panelTextComments.Location = new System.Drawing.Point(544, 32);
            this.panelTextComments.Name = "panelTextComments";
            this.panelTextComments.Size = new System.Drawing.Size(360, 128);
            this.panelTextComments.TabIndex = 6;

            // Text Comment label
            this.ultraLabelTextComments.Appearance.TextHAlign = Infragistics.Win.HAlign.Left;
            this.ultraLabelTextComments.Appearance.TextVAlign = Infragistics.Win.VAlign.Top;
            this.ultraLabelTextComments.AutoSize = true;
            this.ultraLabelTextComments.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ultraLabelTextComments.Location = new System.Drawing.Point(0, 0);
            this.ultraLabelTextComments.Name = "ultraLabelTextComments";
            this.ultraLabelTextComments.Size = new System.Drawing.Size(15, 17);
            this.ultraLabelTextComments.TabIndex = 0;
            this.ultraLabelTextComments.Text = "tc";

            // Panel holding analysis
            this.panelAnalysis.AutoScroll = true;
            this.panelAnalysis.Controls.Add(this.ultraLabelAnalysis);
            this.panelAnalysis.Location = new System.Drawing.Point(208, 32);
            this.panelAnalysis.Name = "panelAnalysis";
            this.panelAnalysis.Size = new System.Drawing.Size(328, 128);
            this.panelAnalysis.TabIndex = 5;

            // Analysis label
            this.ultraLabelAnalysis.Appearance.TextHAlign = Infragistics.Win.HAlign.Left;
            this.ultraLabelAnalysis.Appearance.TextVAlign = Infragistics.Win.VAlign.Top;
            this.ultraLabelAnalysis.AutoSize = true;
            this.ultraLabelAnalysis.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ultraLabelAnalysis.Location = new System.Drawing.Point(0, 0);
            this.ultraLabelAnalysis.Name = "ultraLabelAnalysis";
            this.ultraLabelAnalysis.Size = new System.Drawing.Size(12, 17);
            this.ultraLabelAnalysis.TabIndex = 0;
            this.ultraLabelAnalysis.Tag = "";
            this.ultraLabelAnalysis.Text = "a";

            // Panel holding description string
            this.panelDescription.AutoScroll = true;
            this.panelDescription.Controls.Add(this.ultraLabelDescription);
            this.panelDescription.Location = new System.Drawing.Point(8, 32);
            this.panelDescription.Name = "panelDescription";
            this.panelDescription.Size = new System.Drawing.Size(184, 128);
            this.panelDescription.TabIndex = 4;

            // Description label
            this.ultraLabelDescription.Appearance.TextHAlign = Infragistics.Win.HAlign.Left;
            this.ultraLabelDescription.Appearance.TextTrimming = Infragistics.Win.TextTrimming.EllipsisPath;
            this.ultraLabelDescription.Appearance.TextVAlign = Infragistics.Win.VAlign.Top;
            this.ultraLabelDescription.AutoSize = true;
            this.ultraLabelDescription.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ultraLabelDescription.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ultraLabelDescription.HotTracking = true;
            this.ultraLabelDescription.Location = new System.Drawing.Point(0, 0);
            this.ultraLabelDescription.Name = "ultraLabelDescription";
            this.ultraLabelDescription.Size = new System.Drawing.Size(0, 0);
            this.ultraLabelDescription.TabIndex = 0;
            this.ultraLabelDescription.UseMnemonic = false;
            this.ultraLabelDescription.Click+=new System.EventHandler(this.ultraLabelDescription_Click);

            // labelDescriptionHeader
            this.labelDescriptionHeader.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDescriptionHeader.Location = new System.Drawing.Point(8, 8);
            this.labelDescriptionHeader.Name = "labelDescriptionHeader";
            this.labelDescriptionHeader.Size = new System.Drawing.Size(176, 16);
            this.labelDescriptionHeader.TabIndex = 2;
            this.labelDescriptionHeader.Text = "Description";
            this.labelDescriptionHeader.DoubleClick+=new System.EventHandler(this.labelDescriptionHeader_DoubleClick);

            // labelAnalysis
            this.labelAnalysis.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelAnalysis.Location = new System.Drawing.Point(208, 8);
            this.labelAnalysis.Name = "labelAnalysis";
            this.labelAnalysis.Size = new System.Drawing.Size(240, 16);
            this.labelAnalysis.TabIndex = 2;
            this.labelAnalysis.Text = "Analysis";
            this.labelAnalysis.Visible = false;

            // labelTextComments
            this.labelTextComments.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTextComments.Location = new System.Drawing.Point(544, 8);
            this.labelTextComments.Name = "labelTextComments";
            this.labelTextComments.Size = new System.Drawing.Size(128, 16);
            this.labelTextComments.TabIndex = 2;
            this.labelTextComments.Text = "Text comments";
            this.labelTextComments.Visible = false;

            // groupBoxHeader
            this.groupBoxHeader.Location = new System.Drawing.Point(8, 22);
            this.groupBoxHeader.Name = "groupBoxHeader";
            this.groupBoxHeader.Size = new System.Drawing.Size(897, 8);
            this.groupBoxHeader.TabIndex = 3;
            this.groupBoxHeader.TabStop = false;

            // controls: splitterVert
            this.splitterVert.Location = new System.Drawing.Point(152, 0);
            this.splitterVert.Name = "splitterVert";
            this.splitterVert.Size = new System.Drawing.Size(3, 547);
            this.splitterVert.TabIndex = 2;
            this.splitterVert.TabStop = false;
            this.splitterVert.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitterVert_SplitterMoved);

            // controls: FolderTreeView
            this.treeFolders.AllowDrop = true;
            this.treeFolders.Appearance.BackColor = 
                System.Drawing.Color.AliceBlue;
            this.treeFolders.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.treeFolders.Dock = System.Windows.Forms.DockStyle.Left;
            this.treeFolders.FlatMode = true;
            this.treeFolders.FullRowSelect = true;
            this.treeFolders.HideSelection = false;
            this.treeFolders.ImageList = this.imageListTree;
            this.treeFolders.Location = new System.Drawing.Point(0, 0);
            this.treeFolders.Name = "treeFolders";
            treeFolders.Override.NodeSpacingAfter = 2;
            treeFolders.Override.NodeSpacingBefore = 2;
            this.treeFolders.ShowLines = false;
            this.treeFolders.Size = new System.Drawing.Size(152, 547);
            this.treeFolders.TabIndex = 1;
            this.treeFolders.AfterSelect+=new Infragistics.Win.UltraWinTree.AfterNodeSelectEventHandler(this.treeFolders_AfterSelect);
            this.treeFolders.SelectedFolderRenamed+=new VALVOBEX.QuickView.ThermaTree.SelectedFolderRenamedEventHandler(this.treeFolders_SelectedFolderRenamed);

            // imageListTree
            this.imageListTree.ImageSize = new System.Drawing.Size(16, 16);
            this.imageListTree.ImageStream=
                ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListTree.ImageStream")));
            this.imageListTree.TransparentColor = System.Drawing.Color.Transparent;

            // axRS2321
            this.axRS2321.ContainingControl = this;
            this.axRS2321.Enabled = true;
            this.axRS2321.Location = new System.Drawing.Point(1032, 344);
            this.axRS2321.Name = "axRS2321";
            this.axRS2321.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axRS2321.OcxState")));
            this.axRS2321.Size = new System.Drawing.Size(28, 26);
            this.axRS2321.TabIndex = 8;
            this.axRS2321.Visible = false;

            // axCNexIRViewerThumbnails
            this.axCNexIRViewerThumbnails.ContainingControl = this;
            this.axCNexIRViewerThumbnails.Enabled = true;
            this.axCNexIRViewerThumbnails.Location = new System.Drawing.Point(768, 48);
            this.axCNexIRViewerThumbnails.Name = "axCNexIRViewerThumbnails";
            this.axCNexIRViewerThumbnails.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axCNexIRViewerThumbnails.OcxState")));
            this.axCNexIRViewerThumbnails.Size = new System.Drawing.Size(200, 112);
            this.axCNexIRViewerThumbnails.TabIndex = 7;
            this.axCNexIRViewerThumbnails.Visible = false;

            // Dock areas
            this._FormMain_Toolbars_Dock_Area_Left.BackColor= 
            System.Drawing.SystemColors.Control;
            this._FormMain_Toolbars_Dock_Area_Left.DockedPosition=
                Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._FormMain_Toolbars_Dock_Area_Left.ForeColor= 
            System.Drawing.SystemColors.ControlText;
            this._FormMain_Toolbars_Dock_Area_Left.Location= 
            new System.Drawing.Point(0, 22);
            this._FormMain_Toolbars_Dock_Area_Left.Name= 
            "_FormMain_Toolbars_Dock_Area_Left";
            this._FormMain_Toolbars_Dock_Area_Left.Size= 
            new System.Drawing.Size(0, 582);
            this._FormMain_Toolbars_Dock_Area_Left.ToolbarsManager= 
            this.ultraToolbarsManager;
            this._FormMain_Toolbars_Dock_Area_Right.BackColor= 
            System.Drawing.SystemColors.Control;
            this._FormMain_Toolbars_Dock_Area_Right.DockedPosition=
                Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._FormMain_Toolbars_Dock_Area_Right.ForeColor= 
            System.Drawing.SystemColors.ControlText;
            this._FormMain_Toolbars_Dock_Area_Right.Location= 
            new System.Drawing.Point(1078, 22);
            this._FormMain_Toolbars_Dock_Area_Right.Name= 
            "_FormMain_Toolbars_Dock_Area_Right";
            this._FormMain_Toolbars_Dock_Area_Right.Size= 
            new System.Drawing.Size(0, 582);
            this._FormMain_Toolbars_Dock_Area_Right.ToolbarsManager= 
            this.ultraToolbarsManager;
            this._FormMain_Toolbars_Dock_Area_Top.BackColor= 
            System.Drawing.SystemColors.Control;
            this._FormMain_Toolbars_Dock_Area_Top.DockedPosition=
                Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._FormMain_Toolbars_Dock_Area_Top.ForeColor= 
            System.Drawing.SystemColors.ControlText;
            this._FormMain_Toolbars_Dock_Area_Top.Location= 
            new System.Drawing.Point(0, 0);
            this._FormMain_Toolbars_Dock_Area_Top.Name= 
            "_FormMain_Toolbars_Dock_Area_Top";
            this._FormMain_Toolbars_Dock_Area_Top.Size= 
            new System.Drawing.Size(1078, 22);
            this._FormMain_Toolbars_Dock_Area_Top.ToolbarsManager= 
            this.ultraToolbarsManager;
            this._FormMain_Toolbars_Dock_Area_Bottom.BackColor= 
            System.Drawing.SystemColors.Control;
            this._FormMain_Toolbars_Dock_Area_Bottom.DockedPosition=
                Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._FormMain_Toolbars_Dock_Area_Bottom.ForeColor= 
            System.Drawing.SystemColors.ControlText;
            this._FormMain_Toolbars_Dock_Area_Bottom.Location= 
            new System.Drawing.Point(0, 1);
            this._FormMain_Toolbars_Dock_Area_Bottom.Name= 
            "_FormMain_Toolbars_Dock_Area_Bottom";
            this._FormMain_Toolbars_Dock_Area_Bottom.Size= 
            new System.Drawing.Size(981, 24);
            this._FormMain_Toolbars_Dock_Area_Bottom.ToolbarsManager= 
            this.ultraToolbarsManager;

            // imageListListview
            this.imageListListview.ImageSize = new System.Drawing.Size(100, 100);
            this.imageListListview.ImageStream=
                ((System.Windows.Forms.ImageListStreamer)
                (resources.GetObject("imageListListview.ImageStream")));
            this.imageListListview.TransparentColor = 
            System.Drawing.Color.Transparent;

            // UltraStatusBar
            appearanceStatusFlying.BackColor = System.Drawing.Color.Yellow;
            this.ultraStatusBar.Appearances.Add(appearanceStatusFlying);

            this.ultraStatusBar.BorderStylePanel = 
                Infragistics.Win.UIElementBorderStyle.WindowsXPCommand;
            this.ultraStatusBar.Location = new System.Drawing.Point(0, 604);
            this.ultraStatusBar.Name = "ultraStatusBar";
            this.ultraStatusBar.Padding = 
            new Infragistics.Win.UltraWinStatusBar.UIElementMargins(0, 2, 0, 0);
            ultraStatusPanel1.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Spring;
            ultraStatusPanel2.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Spring;
            ultraStatusPanel3.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Spring;
            ultraStatusPanel4.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Spring;
            appearanceFlyingPanel.BackColor = System.Drawing.Color.Gold;
            appearanceFlyingPanel.BackColor2 = System.Drawing.Color.Yellow;
            appearanceFlyingPanel.BackGradientStyle = Infragistics.Win.GradientStyle.BackwardDiagonal;
            appearanceFlyingPanel.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
            appearanceFlyingPanel.ThemedElementAlpha = Infragistics.Win.Alpha.Transparent;
            ultraStatusPanelFlying.Appearance = appearanceFlyingPanel;
            ultraStatusPanelFlying.Key = "flying";
            ultraStatusPanelFlying.Visible = false;
            ultraStatusBar.Panels.AddRange(new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel[] {
                    ultraStatusPanel1,
                    ultraStatusPanel2,
                    ultraStatusPanel3,
                    ultraStatusPanel4,
                    ultraStatusPanelFlying});
            this.ultraStatusBar.Size = new System.Drawing.Size(1078, 23);
            this.ultraStatusBar.TabIndex = 5;
            this.ultraStatusBar.Text = "ultraStatusBar1";

            // Parent panel
            this.styleParentPanel.Controls.Add(this.styleLogoRefSmall);
            this.styleParentPanel.Controls.Add(this.styleLogoRefLarge);
            this.styleParentPanel.Controls.Add(this.styleDockPanel);
            this.styleParentPanel.Controls.Add(this.styleListTop);
            this.styleParentPanel.Controls.Add(this.styleLogo);
            this.styleParentPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.styleParentPanel.Location = new System.Drawing.Point(0, 22);
            this.styleParentPanel.Name = "styleParentPanel";
            this.styleParentPanel.Size = new System.Drawing.Size(1078, 30);
            this.styleParentPanel.TabIndex = 11;
            this.styleParentPanel.Paint+=new System.Windows.Forms.PaintEventHandler(this.styleParentPanel_Paint);

            // styleLogoRefSmall
            this.styleLogoRefSmall.Image = ((System.Drawing.Image)(resources.GetObject("styleLogoRefSmall.Image")));
            this.styleLogoRefSmall.Location = new System.Drawing.Point(640, 8);
            this.styleLogoRefSmall.Name = "styleLogoRefSmall";
            this.styleLogoRefSmall.Size = new System.Drawing.Size(32, 16);
            this.styleLogoRefSmall.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.styleLogoRefSmall.TabIndex = 4;
            this.styleLogoRefSmall.TabStop = false;
            this.styleLogoRefSmall.Visible = false;

            // styleLogoRefLarge
            this.styleLogoRefLarge.Image = ((System.Drawing.Image)(resources.GetObject("styleLogoRefLarge.Image")));
            this.styleLogoRefLarge.Location = new System.Drawing.Point(584, 8);
            this.styleLogoRefLarge.Name = "styleLogoRefLarge";
            this.styleLogoRefLarge.Size = new System.Drawing.Size(32, 16);
            this.styleLogoRefLarge.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.styleLogoRefLarge.TabIndex = 3;
            this.styleLogoRefLarge.TabStop = false;
            this.styleLogoRefLarge.Visible = false;

            // styleDockPanel
            this.styleDockPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("styleDockPanel.BackgroundImage")));
            this.styleDockPanel.Controls.Add(this._FormMain_Toolbars_Dock_Area_Bottom);
            this.styleDockPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.styleDockPanel.Location = new System.Drawing.Point(0, 0);
            this.styleDockPanel.Name = "styleDockPanel";
            this.styleDockPanel.Size = new System.Drawing.Size(981, 25);
            this.styleDockPanel.TabIndex = 2;
            this.styleDockPanel.Paint+=new System.Windows.Forms.PaintEventHandler(this.styleDockPanel_Paint);

            // styleListTop
            this.styleListTop.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.styleListTop.Image = ((System.Drawing.Image)(resources.GetObject("styleListTop.Image")));
            this.styleListTop.Location = new System.Drawing.Point(0, 25);
            this.styleListTop.Name = "styleListTop";
            this.styleListTop.Size = new System.Drawing.Size(981, 5);
            this.styleListTop.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.styleListTop.TabIndex = 1;
            this.styleListTop.TabStop = false;

            // styleLogo
            this.styleLogo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("styleLogo.BackgroundImage")));
            this.styleLogo.Dock = System.Windows.Forms.DockStyle.Right;
            this.styleLogo.Image = ((System.Drawing.Image)(resources.GetObject("styleLogo.Image")));
            this.styleLogo.Location = new System.Drawing.Point(981, 0);
            this.styleLogo.Name = "styleLogo";
            this.styleLogo.Size = new System.Drawing.Size(97, 30);
            this.styleLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.styleLogo.TabIndex = 0;
            this.styleLogo.TabStop = false;
            this.styleLogo.Click+=new System.EventHandler(this.styleLogo_Click);

            // Background
            this.styleListBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.styleListBottom.Image = ((System.Drawing.Image)(resources.GetObject("styleListBottom.Image")));
            this.styleListBottom.Location = new System.Drawing.Point(0, 599);
            this.styleListBottom.Name = "styleListBottom";
            this.styleListBottom.Size = new System.Drawing.Size(1078, 5);
            this.styleListBottom.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.styleListBottom.TabIndex = 6;
            this.styleListBottom.TabStop = false;

            this.styleTempBarLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.styleTempBarLeft.Image = ((System.Drawing.Image)(resources.GetObject("styleTempBarLeft.Image")));
            this.styleTempBarLeft.Location = new System.Drawing.Point(0, 52);
            this.styleTempBarLeft.Name = "styleTempBarLeft";
            this.styleTempBarLeft.Size = new System.Drawing.Size(5, 547);
            this.styleTempBarLeft.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.styleTempBarLeft.TabIndex = 16;
            this.styleTempBarLeft.TabStop = false;
            this.styleTempBarRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.styleTempBarRight.Image = ((System.Drawing.Image)(resources.GetObject("styleTempBarRight.Image")));
            this.styleTempBarRight.Location = new System.Drawing.Point(1073, 52);
            this.styleTempBarRight.Name = "styleTempBarRight";
            this.styleTempBarRight.Size = new System.Drawing.Size(5, 547);
            this.styleTempBarRight.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.styleTempBarRight.TabIndex = 17;
            this.styleTempBarRight.TabStop = false;

            // FormMain
            this.AllowDrop = true;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.AutoScale = false; // Mono would scale the restored window size by its font at every start
            this.ClientSize = new System.Drawing.Size(1078, 627);
            this.Controls.Add(this.FormMain_Fill_Panel);
            this.Controls.Add(this.styleTempBarRight);
            this.Controls.Add(this.styleTempBarLeft);
            this.Controls.Add(this.styleParentPanel);
            this.Controls.Add(this.styleListBottom);
            this.Controls.Add(this._FormMain_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._FormMain_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._FormMain_Toolbars_Dock_Area_Top);
            this.Controls.Add(this.ultraStatusBar);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "FormMain";
            this.Text = "TeldaVo QuickView";
            this.Closing+=new System.ComponentModel.CancelEventHandler(this.FormMain_Closing);
            this.Load+=new System.EventHandler(this.FormMain_Load);
            this.Layout+=new System.Windows.Forms.LayoutEventHandler(this.FormMain_Layout);
            this.MouseWheel+=new System.Windows.Forms.MouseEventHandler(this.FormMain_MouseWheel);
            this.Activated+=new System.EventHandler(this.FormMain_Activated);

            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager)).EndInit();
            this.FormMain_Fill_Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.axCNexIRViewer)).EndInit();
            this.panelOutput.ResumeLayout(false);
            this.panelTextComments.ResumeLayout(false);
            this.panelAnalysis.ResumeLayout(false);
            this.panelDescription.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeFolders)).EndInit();	  
            ((System.ComponentModel.ISupportInitialize)(this.axRS2321)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.axCNexIRViewerThumbnails)).EndInit();
            this.styleParentPanel.ResumeLayout(false);
            this.styleDockPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        } // InitializeComponent()
    }
}
