/*
 * Main window of the viewer. It builds its controls, registers two named window messages, and
 * shows a registration dialog during construction when the registry reports no registration. A
 * T3ToolMessage sent to the window adds or removes the camera node in the folder tree, depending
 * on its wParam. PageUp and PageDown step backward and forward through the image list. The
 * remaining fields hold the Infragistics toolbars, style pictures, IR viewer controls, serial link
 * and file filters that the rest of the partial class uses.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using SplashScreen;

using Outlook = Microsoft.Office.Interop.Outlook;
using Infragistics.Win.UltraWinToolbars;
using VALVOBEX.QuickView.Docking;

namespace VALVOBEX.QuickView
{
	public partial class FormMain : Form
	{
        #region Controls
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraToolbarsManager;
        private Panel FormMain_Fill_Panel;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _FormMain_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _FormMain_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _FormMain_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _FormMain_Toolbars_Dock_Area_Bottom;
        private System.Windows.Forms.ImageList imageListTools;
        private System.ComponentModel.IContainer components;
        private ThermaTree treeFolders;
        private System.Windows.Forms.Splitter splitterVert;
        private VALVOBEX.QuickView.ThermaResultPanel panelOutput;
        private VALVOBEX.QuickView.ThermaListView listViewImages;
        private VALVOBEX.QuickView.ThermaVisualImage visualImage;
        private AxAlroTec.AxCNexIRViewer axCNexIRViewer;
        private AxAlroTec.AxCNexIRViewer axCNexIRViewerThumbnails;
        private System.Windows.Forms.ImageList imageListTree;
        private ThermaIRImage irImage;
        private ThermaIRImage thumbnailIrImage;
        private SerialCommunication serialCom;
        /// <summary>
        /// Message ids are filled in by the constructor through RegisterWindowMessage. The same
        /// string yields the same id in other processes of the session, so another program can send
        /// these messages to this window.
        /// </summary>
        uint wmT3ToolMessage;
        uint wmQVLangMessage;
        private ClipboardViewer clipboardViewer;
        private System.Windows.Forms.ImageList imageListListview;
        private System.Windows.Forms.GroupBox groupBoxHeader;
        private AxRS232Lib.AxRS232 axRS2321;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private string cameraFolder;
        private Label labelDescriptionHeader;
        private Label labelAnalysis;
        private Label labelTextComments;
        private Infragistics.Win.UltraWinStatusBar.UltraStatusBar ultraStatusBar;
        private PictureBox styleListBottom;
        private Panel styleParentPanel;
        private PictureBox styleListTop;
        private PictureBox styleTempBarLeft;
        private PictureBox styleTempBarRight;
        private Panel styleDockPanel;
        private PictureBox styleLogoRefLarge;
        private PictureBox styleLogoRefSmall;
        private PictureBox styleLogo;
        /// <summary>
        /// Wildcard patterns for image files. In the last pattern, '?' matches any single character
        /// between the t and the w of the extension.
        /// </summary>
        private string[] imageFilters = { "*.jpg", "*.bmp", "*.img", "*.tif", "*.t?w" };
        private Panel panelDescription;
        private Infragistics.Win.Misc.UltraLabel ultraLabelDescription;
        private Panel panelAnalysis;
        private Infragistics.Win.Misc.UltraLabel ultraLabelAnalysis;
        private Panel panelTextComments;
        private Infragistics.Win.Misc.UltraLabel ultraLabelTextComments;
        #endregion

        #region External API
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern uint RegisterWindowMessage(string strMessage);

        [DllImport("user32.dll")]
        static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        [return: MarshalAsAttribute(UnmanagedType.Bool)]
        static extern bool ShowWindowAsync(IntPtr hWnd, int nCmdShow);
        
        [DllImport("user32.dll")]
        [return: MarshalAsAttribute(UnmanagedType.Bool)]
        static extern bool IsIconic(IntPtr hWnd);

        [DllImport("User32.dll")]
        static extern int SendMessage(IntPtr hWnd, uint Msg, uint wParam, int lParam);

        [DllImport("User32.dll")]
        static extern int PostMessage(IntPtr hWnd, uint Msg, uint wParam, int lParam);

        [System.Runtime.InteropServices.DllImport("Comctl32.dll")]
        private static extern int InitCommonControls();

        [DllImport("Kernel32.dll")]
        private static extern string GetCommandLine();
        #endregion

        bool firstActivate = true;
        bool m_bMovingToolbars = false;

        public FormMain()
        {
            InitializeComponent();

            // Registration must come after InitializeComponent but is otherwise independent of it.
            // Until these lines run, both ids are zero.
            wmT3ToolMessage  = RegisterWindowMessage("T3ToolMessage");
            wmQVLangMessage  = RegisterWindowMessage("QVLangMessage");
            
            // The registration form is created in every case. It is shown modally only when no
            // registration is found, so construction waits until the user closes it.
            FormRegister frmReg = new FormRegister();

            if(!ThermaRegistry.IsRegistered())
                frmReg.ShowDialog();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Only when disposing is true are managed components released. A finalizer call skips
            // them and goes straight to the base class.
            if( disposing )
            {
                // The designer creates the container only when the form has container-hosted
                // components, so it can be null.
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        protected override void WndProc(ref Message m)
        {
            // Default processing runs first for every message. The custom id is compared
            // afterwards, so all other messages behave exactly as in a plain Form.
            base.WndProc (ref m);

            if (m.Msg == wmT3ToolMessage)				/* T3ToolMessage message received? */
            {
                // wParam 1 adds the camera node and then shows the connected form with false.
                // wParam 0 removes the node. Any other wParam value is ignored.
                if(m.WParam == (System.IntPtr)1)
                {
                    treeFolders.AddCameraNode();

                    ShowCameraConnectedForm(false);
                }
                else if(m.WParam == (System.IntPtr)0)
                {
                    treeFolders.RemoveCameraNode();
                }    
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Only PageUp and PageDown are intercepted. All other keys fall through to the base
            // handler untouched.
            switch (e.KeyCode)
            {
                case Keys.PageUp:
                    // The key is marked handled before moving the selection. The base call below
                    // still raises KeyDown for subscribers.
                    e.Handled = true;
                    listViewImages.PrevImage();
                    break;

                case Keys.PageDown:
                    e.Handled = true;
                    listViewImages.NextImage();
                    break;
            }

            base.OnKeyDown(e);
        }

        private bool layoutCalled = false;

        /// <summary>
        /// Defaults to an empty string, so readers can test it without a null check.
        /// </summary>
        public string progArgument = "";
    }
}
