using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.IO;


// Main Window in the Thermavision QuickView program


namespace VALVOBEX.QuickView
{
    public partial class FormMain : System.Windows.Forms.Form
    {
        [STAThread]
        static void Main(string[] args)
        {
            AppDomain currentDomain = AppDomain.CurrentDomain;
            currentDomain.UnhandledException += new UnhandledExceptionEventHandler(MyHandler);

            if (AlreadyRunning())
                return;

            InitCommonControls();

            FormMain formMain = new FormMain();

            try
            {
                // Failures reading the command line are ignored, and progArgument keeps its
                // initial value.
                formMain.progArgument = GetCommandLine();
            }
            catch
            {
            }

            if (!IsDllsOK())
            {
                formMain.Dispose();
                return;
            }

            // A launch from T3Monitor is dropped silently unless auto start is enabled in the
            // registry.
            if (formMain.StartedByT3Mon())
            {
                if (!ThermaRegistry.GetAutoStart())
                {
                    formMain.Dispose();
                    return;
                }
            }

            SplashScreen.SplashScreen.ShowSplashScreen();
            System.Windows.Forms.Application.DoEvents();

            // Create Forms
            formMain.PreLoad();

            System.Windows.Forms.Application.Run(formMain);
        }


        /// <summary>
        /// Returns false when either imaging DLL is older than its minimum version, or when its
        /// registered path is empty or the file is gone; each case shows one message. A component
        /// in either state is re-registered from the shared Valvobex Systems bin folder. If that
        /// file is absent, the reinstall message is shown and false is returned at once, without
        /// trying the other component.
        /// </summary>
        private static bool IsDllsOK()
        {
            bool isOK = true;
            bool oldMtxSdk = false;
            bool emptySdkPath = false;
            bool oldMtxQuickie = false;
            bool emptyQuickiePath = false;


            string path = ThermaRegistry.GetMtxSdkPath();
            
            // check SDK dll
            if (path.Length > 0 && File.Exists(path))
            {
                // The four numbers are the major, minor, build and revision of the oldest accepted
                // version.
                oldMtxSdk = FileVersion.IsOldVersion(path, 2, 0, 4, 14);
            }
            else
            {
                emptySdkPath = true;
            }

            // Check Quickie dll
            path = ThermaRegistry.GetMtxQuickiePath();
            if (path.Length > 0 && File.Exists(path))
            {
                oldMtxQuickie = FileVersion.IsOldVersion(path, 1, 0, 3, 11);
            }
            else
            {
                emptyQuickiePath = true;
            }

            // The replaced-version message takes precedence, so a user who has both an old DLL and
            // a missing one sees only that message.
            if (oldMtxSdk || oldMtxQuickie)
            {
                isOK = false;
                MessageBox.Show(ThermaResources.GetResourceString("errMtxSDKReplaced"), ThermaResources.GetAppName(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (emptySdkPath || emptyQuickiePath)
            {
                isOK = false;
                MessageBox.Show(ThermaResources.GetResourceString("errMtxSDKRemoved"), ThermaResources.GetAppName(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            bool reinstalled = false;

            // register sdk
            if (oldMtxSdk || emptySdkPath)
            {
                string sharedPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles);
                sharedPath += @"\Valvobex Systems\Bin\mtxsdk.dll";
                if (File.Exists(sharedPath))
                {
                    Process p = new Process();
                    p.StartInfo.UseShellExecute = false;
                    p.StartInfo.RedirectStandardOutput = false;
                    p.StartInfo.RedirectStandardError = false;
                    p.StartInfo.CreateNoWindow = true;
                    p.StartInfo.FileName = "regsvr32";
                    // The /s switch keeps regsvr32 silent. The process is started without waiting,
                    // so registration may still be running when this method returns.
                    p.StartInfo.Arguments = "/s \"" + sharedPath + "\"";
                    p.Start();
                    reinstalled = true;
                }
                else
                {
                    MessageBox.Show(ThermaResources.GetResourceString("errMtxReinstall"), ThermaResources.GetAppName(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }

            // register quick report
            if (oldMtxQuickie || emptyQuickiePath)
            {
                string sharedPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles);
                sharedPath += @"\Valvobex Systems\Bin\mtxquickreport.dll";
                if (File.Exists(sharedPath))
                {
                    Process p = new Process();
                    p.StartInfo.UseShellExecute = false;
                    p.StartInfo.RedirectStandardOutput = false;
                    p.StartInfo.RedirectStandardError = false;
                    p.StartInfo.CreateNoWindow = true;
                    p.StartInfo.FileName = "regsvr32";
                    p.StartInfo.Arguments = "/s \"" + sharedPath + "\"";
                    p.Start();
                    reinstalled = true;
                }
                else
                {
                    MessageBox.Show(ThermaResources.GetResourceString("errMtxReinstall"), ThermaResources.GetAppName(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }

            // restart QuickView
            if (reinstalled)
            {
                Process p = new Process();
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.RedirectStandardOutput = false;
                p.StartInfo.RedirectStandardError = false;
                p.StartInfo.CreateNoWindow = true;
                p.StartInfo.FileName = Application.ExecutablePath;
                p.StartInfo.Arguments	= "";
                p.Start();
            }


            return isOK;
        }


        /// <summary>
        /// Any unhandled exception triggers the DLL check again, so a failure caused by a broken
        /// component can end with the same message and re-registration as at startup.
        /// </summary>
        static void MyHandler(object sender, UnhandledExceptionEventArgs args)
        {
            IsDllsOK();
        }


        // If T3Monitor passes to QuickView it adds : (list view name) at the end
        // If T3Monitor passes to QuickView it does not check if QuickView was running so it may have multiple copies
        public bool StartedByT3Mon()
        {
            bool startedByT3Mon = false;
            if (progArgument.Length > 0)
            {
                string s = progArgument.Substring(progArgument.Length - 1, 1);
                if (s == ":")
                    startedByT3Mon = true;
            }
            return startedByT3Mon;
        }


        /// <summary>
        /// Runs its body only on the first layout pass, because layout fires repeatedly during the
        /// form's life. The 3-second Sleep blocks the UI thread and delays the first paint of the
        /// main window by that amount.
        /// </summary>
        private void FormMain_Layout(object sender, LayoutEventArgs e)
        {
            if (!layoutCalled)
            {
                layoutCalled = true;

                if (SplashScreen.SplashScreen.SplashForm != null) // because Network version doesn't show splash screen
                {
                    SplashScreen.SplashScreen.SplashForm.Owner = this; // put form in front of QuickView
                }
                this.Activate();
                System.Threading.Thread.Sleep(3000); // splash is in memory so hide it and show slash again so it has focus
                SplashScreen.SplashScreen.CloseForm(); // close splash and repaint it
            }
        }


        /// <summary>
        /// Order matters here. The language must load before any LoadResourceStrings call, and each
        /// control must get its images and toolbar references before Initialize or
        /// SelectFolderExpand, because folder selection starts thumbnail loading.
        /// </summary>
        private void PreLoad()
        {
            CopySampleFiles();
            
            // QuickView must load resources first
            ThermaResources.LoadLanguage();


            // Then load strings in resources
            LoadResourceStrings();


            LanguageToT3Mon();
            
            // Style of toolbar
            ultraToolbarsManager.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.OfficeXP;

            // Output Result
            irImage = new ThermaIRImage(axCNexIRViewer);
            irImage.AutoSave = true;
            irImage.ultraStatusBar = ultraStatusBar;
            axCNexIRViewer.AnalysisEnabled = 1;

            // Thumbnail images
            thumbnailIrImage = new ThermaIRImage(axCNexIRViewerThumbnails);


            // Mtx Serial
            serialCom = new SerialCommunication(axRS2321);

            // List view for camera folder
            listViewImages.LoadResourceStrings();                      // % and °F and °C must be replaced
            listViewImages.ImageListThumbs = imageListListview;        // small image list
            listViewImages.VisualImage = visualImage;                  // visual image for Therma thumbs
            listViewImages.IRImage = irImage;                          // IRImage - display and hold used during analyse
            listViewImages.ThumbnailIRImage = thumbnailIrImage;        // IR Image used for creating thumbnails
            // Sort codes are 0 name, 1 size, 2 date and 3 type. Exactly one toolbar button is
            // checked for codes 0 to 3; any other stored value leaves all four unchecked.
            int sortBy = ThermaRegistry.GetSortBy();                // set checkbox of last mode
            listViewImages.SortColumn = sortBy;
            ((Infragistics.Win.UltraWinToolbars.StateButtonTool)ultraToolbarsManager.Tools["Date"]).Checked  = (sortBy == 2) ? true : false;
            ((Infragistics.Win.UltraWinToolbars.StateButtonTool)ultraToolbarsManager.Tools["Size"]).Checked  = (sortBy == 1) ? true : false;
            ((Infragistics.Win.UltraWinToolbars.StateButtonTool)ultraToolbarsManager.Tools["Name"]).Checked  = (sortBy == 0) ? true : false;
            ((Infragistics.Win.UltraWinToolbars.StateButtonTool)ultraToolbarsManager.Tools["Type"]).Checked  = (sortBy == 3) ? true : false;

            // Output 
            panelOutput.LoadResourceStrings();
            panelOutput.IRImage                     = irImage;
            panelOutput.VisualImage                 = visualImage;
            panelOutput.ListViewImages              = listViewImages;
            panelOutput.labelDescriptionValue       = ultraLabelDescription;
            panelOutput.labelAnalysisValues         = ultraLabelAnalysis;
            panelOutput.labelTextCommentsValues     = ultraLabelTextComments;
            panelOutput.panelTextComments           = panelTextComments;
            panelOutput.panelAnalysis               = panelTextComments;
            panelOutput.groupboxHeader              = groupBoxHeader;
            panelOutput.labelDescription            = labelDescriptionHeader;
            panelOutput.labelAnalysis               = labelAnalysis;
            panelOutput.labelTextComments           = labelTextComments;


            // Left tree for folders and cameras
            treeFolders.LoadResourceStrings();
            treeFolders.ToolbarsManager = ultraToolbarsManager;
            treeFolders.Initialize();

            // load the COM ports into the GUI so we can open and close the selected port
            ThermaResources.InitializeRS232Control(axRS2321);

            // create the palette menu items
            CreatePaletteMenu();

            // set the caption of TeldaVo Reporter button on toolbar
            // if Office Reporter Dll or Office Reporter program is not installed then disable, else enable
            bool hasOfficeReporter = false;
            // A false return means the reporter is not installed at all, so the button is
            // disabled. If only the Office part is missing, the trailing "..." is removed from the
            // caption, which marks that no dialog will follow.
            if (!ThermaRegistry.IsOfficeReporterInstalled(ref hasOfficeReporter))
            {
                ultraToolbarsManager.Tools["TeldaVoReporter"].SharedProps.Enabled = false;
            }
            else if (!hasOfficeReporter)
            {
                string s = ultraToolbarsManager.Tools["TeldaVoReporter"].SharedProps.Caption;
                int index = s.IndexOf("...");
                if (index >= 0)
                    s = s.Substring(0, index);      // remove ...
                ultraToolbarsManager.Tools["TeldaVoReporter"].SharedProps.Caption = s;
            }

            // Clipboard data from camera
            // Create a ClipboardViewer object and register with the ClipboardChanged
            // event. There must an object of the ClipboardViewer class
            // in order to generate events.
            clipboardViewer = new ClipboardViewer();
            // The viewer object must stay referenced in a field, or no clipboard events are
            // raised.
            clipboardViewer.ClipboardChanged += new VoidEventHandler(ClipboardViewer_ClipboardChanged);
            clipboardViewer.Enabled = true;


            // Set IRImages measurement units
            irImage.TemperatureUnit = (short)ThermaRegistry.GetTemperatureUnit();
            irImage.DistanceUnit    = (short)ThermaRegistry.GetDistanceUnit();
            thumbnailIrImage.TemperatureUnit = (short)ThermaRegistry.GetTemperatureUnit();
            thumbnailIrImage.DistanceUnit    = (short)ThermaRegistry.GetDistanceUnit();

            // Register for any changes to the Camera Folder
            treeFolders.CameraFolderModified += new ThermaTree.CameraFolderModifiedEventHandler(this.treeFolders_CameraFolderModified);

            // Last user setting
            FormWindowState state = ThermaRegistry.GetWindowState();
            this.WindowState = state;
            // The saved rectangle is applied only in Normal state; a maximized window keeps its
            // default restore bounds.
            if (state == FormWindowState.Normal)
            {
                Rectangle rect = ThermaRegistry.GetWindowRect();
                this.StartPosition = FormStartPosition.Manual;   // otherwise Left and Top are not used
                this.Left   = rect.Left;
                this.Top    = rect.Top;
                this.Width  = rect.Width;
                this.Height = rect.Height;
            }

            // Must be loaded before is visible, otherwise invalidate rect to small
            switch((ThumbnailView)ThermaRegistry.GetViewType())
            {
                case ThumbnailView.VIEW_SMALL:          ((Infragistics.Win.UltraWinToolbars.StateButtonTool)ultraToolbarsManager.Tools["SmallThumbnails"]).Checked = true;    break;
                case ThumbnailView.VIEW_MEDIUM:         ((Infragistics.Win.UltraWinToolbars.StateButtonTool)ultraToolbarsManager.Tools["MediumThumbnails"]).Checked = true;   break;
                case ThumbnailView.VIEW_LARGE:          ((Infragistics.Win.UltraWinToolbars.StateButtonTool)ultraToolbarsManager.Tools["LargeThumbnails"]).Checked = true;    break;
                case ThumbnailView.VIEW_SINGLEIMAGE:    ((Infragistics.Win.UltraWinToolbars.StateButtonTool)ultraToolbarsManager.Tools["SingleImage"]).Checked = true;        break;
            }
            splitterVert.SplitPosition = ThermaRegistry.GetSplitterPos();  // before tree has expanded, not working


            // Selecting the folder here fires the tree selection before the form is visible.
            // Moving it to Load would show the form with no selection.
            treeFolders.SelectFolderExpand(ThermaRegistry.GetFolder()); // get last folder from registry
            listViewImages.Focus();   // set focus on listview so keypress are handled by listview
        }


        private void FormMain_Load(object sender, System.EventArgs e)
        {
            //currently tree is preselected in PreLoad, then the Selected Event in window is fired before form is visible
            //so lots of drawing must be done and not visible. If put the SelectFolderExpand here then QuickView it will
            //show this form before tree has a selection
        }


        private void FormMain_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The thumbnail thread is stopped first so that it no longer touches the image
            // controls or the folder while state is saved and temp files are deleted.
            listViewImages.StopThread();

            // Save any modified comment while Analysing and closing QuickView
            if (irImage.Modified)
                irImage.Save();


            // Save state for next invocation of QuickView
            if (this.WindowState != FormWindowState.Minimized)
            {
                ThermaRegistry.SetWindowState(this.WindowState);
                if (this.WindowState == FormWindowState.Normal)
                {
                    Rectangle rect = new Rectangle(this.Left, this.Top, this.Width, this.Height);
                    ThermaRegistry.SetWindowRect(rect);
                }
            }

            // The splitter's X location is saved and later restored as SplitPosition; the two
            // match only while the splitter sits at the left edge of its docking area.
            ThermaRegistry.SetSplitterPos(splitterVert.Location.X);
            ThermaRegistry.SetFolder(listViewImages.ImageFolder);
            ThermaRegistry.SetViewType((int)listViewImages.ViewType);
            ThermaRegistry.SetSortBy(listViewImages.SortColumn);


            treeFolders.AppClosing();


            // clean up temp files
            string tempPath = System.IO.Path.GetTempPath();
            tempPath += "QuickView";
            // The recursive delete can fail while files are still open; that is ignored, so
            // leftover files are removed at a later exit.
            if (Directory.Exists(tempPath))
            {
                try
                {
                    Directory.Delete(tempPath, true);
                }
                catch
                {
                    // do nothing, some directory may be in use
                }
            }
        }


        private void ShowCameraConnectedForm(bool userRequest)
        {
            // An automatic prompt can be turned off through the registry, but an explicit user
            // request always shows the dialog.
            if (!userRequest && !ThermaRegistry.GetShowCameraConnected())
                return;

            FormCameraConnected frm = new FormCameraConnected(userRequest);
            frm.ImageFolder = ThermaRegistry.GetDefaultImageFolder();
            frm.AppendDate  = ThermaRegistry.GetAppendDate();
            if (frm.ShowDialog(this) != DialogResult.OK)
                return;
   
            if (frm.NeverShowThisAgain)
                ThermaRegistry.SetShowCameraConnected(false);

            switch(frm.Action)
            {
                case 0: // copy
                {
                    // The folder is created only for the original path. Creation errors are
                    // ignored, and any resulting problem then appears when the shell copy or move
                    // runs.
                    if (frm.OriginalPath)
                        try { Directory.CreateDirectory(frm.ImageFolder); } catch {}

                    if (!DoFileOperation(ShellFileOperation.FileOperations.FO_COPY, frm.ImageFolder))
                        break;

                    // On Win32NT the tree is expected to pick up the new folder by itself; other
                    // platforms need a manual refresh before the folder is selected.
                    if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                        treeFolders.RefreshTree();

                    treeFolders.SelectFolderExpand(frm.ImageFolder);
                    break;
                }
                case 1: // move
                {
                    if (frm.OriginalPath)
                        try { Directory.CreateDirectory(frm.ImageFolder); } catch {}

                    if (!DoFileOperation(ShellFileOperation.FileOperations.FO_MOVE, frm.ImageFolder))
                        break;

                    if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                        treeFolders.RefreshTree();

                    treeFolders.SelectFolderExpand(frm.ImageFolder);
                    break;
                }
                case 2: // browse
                {
                    treeFolders.SelectCameraNode();
                    break;
                }
            }
        }



        /// <summary>
        /// Returns false without a shell call when no camera drive is found or no file in its root
        /// matches the filters. Only the root is searched, not subfolders. A file that matches more
        /// than one filter is listed twice.
        /// </summary>
        private bool DoFileOperation(ShellFileOperation.FileOperations op, string destFolder)
        {
            System.Collections.ArrayList fileList = new System.Collections.ArrayList();
            
            // Make sure the DestFolder has a trailing slash
            if (!destFolder.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                destFolder = destFolder + System.IO.Path.DirectorySeparatorChar;


            // Get all files with filter
            string cameraFolder = treeFolders.GetCameraDriveLetter();
            if (cameraFolder.Length == 0)
                return false;
            if (!cameraFolder.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                cameraFolder = cameraFolder + System.IO.Path.DirectorySeparatorChar;
                
            System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(cameraFolder);
            foreach (string filter in this.imageFilters)
            {
                System.IO.FileInfo[] files = di.GetFiles(filter);
                foreach (System.IO.FileInfo fi in files)
                    fileList.Add(fi.FullName);
            }

            if (fileList.Count == 0)
                return false;

            // Do Copy or Move
            ShellFileOperation shellfileoperation = new ShellFileOperation();
            string[] srcFiles  = new String[fileList.Count];
            string[] destFiles = new String[fileList.Count];
            for (int i = 0; i < fileList.Count; i++)
            {
                srcFiles[i] = (string)fileList[i];
                // Each destination is the destination folder plus the bare file name, for example
                // D:\Images\ plus IR_0001.jpg.
                destFiles[i] = destFolder + System.IO.Path.GetFileName((string)fileList[i]);
            }
            shellfileoperation.Operation    = op;
            // The form handle is passed as owner so the shell progress and conflict dialogs stay
            // parented to this window.
            shellfileoperation.OwnerWindow  = this.Handle;
            shellfileoperation.SourceFiles  = srcFiles;
            shellfileoperation.DestFiles    = destFiles;
            return shellfileoperation.DoOperation();
        }
          

        /// <summary>
        /// Finds another copy by matching process name only, so a renamed executable is not
        /// detected. When more than one match exists, the first entry that is not this process is
        /// activated and true is returned so Main exits before any form is created. Any failure
        /// while querying processes is swallowed and counts as not running.
        /// </summary>
        private static bool AlreadyRunning()
        {
            // if QuickView has been started then activate existing copy
            // Check only by running executable names, it is possible to rename the executable.
            // Users can register an arbitrary set of image file extensions to be associated with
            // the TeldaVo QuickView executable file.
            // Another possibility is to use Environment.CommandLine
            bool hasStarted = false;
            try
            {
                String sProcessName = Process.GetCurrentProcess().ProcessName;
                Process[] appProcess = Process.GetProcessesByName(sProcessName);
                if (appProcess.Length > 1)
                {
                    Process currentProcess = Process.GetCurrentProcess();
                    int index = 0;
                    if (appProcess[0].Id == currentProcess.Id)
                        index = 1;

                    // With exactly two matches the other copy is at index 0 or 1; with three or
                    // more, whichever non-current entry comes first in the array is chosen.
                    IntPtr wnd = appProcess[index].MainWindowHandle;
                    // A minimized window is restored first (9 is the Win32 restore command),
                    // because bringing an iconic window to the foreground would leave it
                    // minimized.
                    if (IsIconic(wnd))
                        ShowWindowAsync(wnd, 9);
                    SetForegroundWindow(wnd);
                    hasStarted = true;
                }
            }
            catch { }
            return hasStarted;
        }

    }
}
