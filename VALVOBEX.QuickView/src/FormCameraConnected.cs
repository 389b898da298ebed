/*
 * A modal dialog that asks what to do with a connected camera's images: copy them, move them, or
 * browse them on the camera. The caller sets ImageFolder and AppendDate, shows the dialog, then
 * reads Action, ImageFolder, OriginalPath and NeverShowThisAgain. The fields imageFolder,
 * appendDate and originalPath together decide the folder shown in the read-only text box and the
 * one ImageFolder returns. Picking a folder with the Browse button replaces the base folder and
 * clears originalPath, so no date subfolder is added. All texts are swapped for resource strings
 * when the form loads.
 */
using System;
using System.Drawing;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;

namespace VALVOBEX.QuickView
{
	/// <summary>
	/// Asks what to do with the images of a connected camera: copy or move them into the image
	/// folder, or browse the camera
	/// </summary>
	public class FormCameraConnected : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Label labelCameraConnected;
		private System.Windows.Forms.RadioButton radioButtonCopy;
		private System.Windows.Forms.RadioButton radioButtonMove;
		private System.Windows.Forms.RadioButton radioButtonBrowse;
		private System.Windows.Forms.Label labelImageFolder;
		private System.Windows.Forms.TextBox textBoxImageFolder;
		private System.Windows.Forms.Button buttonBrowse;
		private System.Windows.Forms.CheckBox checkBoxNeverShow;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// The base folder, without any date subfolder; it stays empty until the caller sets
		/// ImageFolder.
		/// </summary>
		private string imageFolder = string.Empty;
		private bool appendDate = false;
		/// <summary>
		/// Cleared only by a successful browse and set again by the ImageFolder setter.
		/// </summary>
		private bool originalPath = true;

		/// <summary>
		/// The never-show choice is offered only when the dialog was not asked for by the user
		/// </summary>
		public FormCameraConnected(bool userRequest)
		{
			InitializeComponent();
			// The checkbox starts unchecked and is hidden for user requests, so NeverShowThisAgain
			// stays false in that case.
			checkBoxNeverShow.Visible = !userRequest;
		}

		/// <summary>
		/// Set: the default image folder. Get: the target folder, with the date subfolder
		/// (yyyy-MM-dd) when AppendDate and the folder was not browsed to
		/// </summary>
		public string ImageFolder
		{
			get
			{
				// The date is read at each call. For example, base "D:\Images" gives
				// "D:\Images\yyyy-MM-dd" with today's date filled in.
				if (originalPath && appendDate)
					return Path.Combine(imageFolder, DateTime.Now.ToString("yyyy-MM-dd"));
				return imageFolder;
			}
			set
			{
				imageFolder = value;
				originalPath = true;
				// Goes through the getter so that the box shows the date subfolder whenever it
				// applies.
				textBoxImageFolder.Text = ImageFolder;
			}
		}

		public bool AppendDate
		{
			get {return appendDate;}
			// The text box is refreshed here as well, so the order in which ImageFolder and
			// AppendDate are set does not change what it shows.
			set {appendDate = value; textBoxImageFolder.Text = ImageFolder;}
		}

		/// <summary>
		/// True while ImageFolder is the given folder, false once the user browsed to another
		/// </summary>
		public bool OriginalPath {get {return originalPath;}}

		/// <summary>
		/// 0 copy, 1 move, 2 browse the camera
		/// </summary>
		public int Action
		{
			get
			{
				if (radioButtonMove.Checked) return 1;
				if (radioButtonBrowse.Checked) return 2;
				// Copy is the designer's default choice and also the fallback when neither move
				// nor browse is checked.
				return 0;
			}
		}

		public bool NeverShowThisAgain {get {return checkBoxNeverShow.Checked;}}

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.labelCameraConnected = new System.Windows.Forms.Label();
			this.radioButtonCopy = new System.Windows.Forms.RadioButton();
			this.radioButtonMove = new System.Windows.Forms.RadioButton();
			this.radioButtonBrowse = new System.Windows.Forms.RadioButton();
			this.labelImageFolder = new System.Windows.Forms.Label();
			this.textBoxImageFolder = new System.Windows.Forms.TextBox();
			this.buttonBrowse = new System.Windows.Forms.Button();
			this.checkBoxNeverShow = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonCancel.Location = new System.Drawing.Point(376, 176);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 9;
			this.buttonCancel.Text = "Cancel";
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonOK.Location = new System.Drawing.Point(288, 176);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 8;
			this.buttonOK.Text = "OK";
			// 
			// labelCameraConnected
			// 
			this.labelCameraConnected.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelCameraConnected.Location = new System.Drawing.Point(8, 8);
			this.labelCameraConnected.Name = "labelCameraConnected";
			this.labelCameraConnected.Size = new System.Drawing.Size(440, 16);
			this.labelCameraConnected.TabIndex = 0;
			this.labelCameraConnected.Text = "A camera is connected. What do you want to do?";
			// 
			// radioButtonCopy
			// 
			this.radioButtonCopy.Checked = true;
			this.radioButtonCopy.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioButtonCopy.Location = new System.Drawing.Point(16, 32);
			this.radioButtonCopy.Name = "radioButtonCopy";
			this.radioButtonCopy.Size = new System.Drawing.Size(432, 20);
			this.radioButtonCopy.TabIndex = 1;
			this.radioButtonCopy.TabStop = true;
			this.radioButtonCopy.Text = "&Copy the images to the image folder";
			this.radioButtonCopy.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
			// 
			// radioButtonMove
			// 
			this.radioButtonMove.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioButtonMove.Location = new System.Drawing.Point(16, 54);
			this.radioButtonMove.Name = "radioButtonMove";
			this.radioButtonMove.Size = new System.Drawing.Size(432, 20);
			this.radioButtonMove.TabIndex = 2;
			this.radioButtonMove.Text = "&Move the images to the image folder";
			this.radioButtonMove.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
			// 
			// radioButtonBrowse
			// 
			this.radioButtonBrowse.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioButtonBrowse.Location = new System.Drawing.Point(16, 76);
			this.radioButtonBrowse.Name = "radioButtonBrowse";
			this.radioButtonBrowse.Size = new System.Drawing.Size(432, 20);
			this.radioButtonBrowse.TabIndex = 3;
			this.radioButtonBrowse.Text = "&Browse the images on the camera";
			this.radioButtonBrowse.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
			// 
			// labelImageFolder
			// 
			this.labelImageFolder.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelImageFolder.Location = new System.Drawing.Point(8, 104);
			this.labelImageFolder.Name = "labelImageFolder";
			this.labelImageFolder.Size = new System.Drawing.Size(440, 16);
			this.labelImageFolder.TabIndex = 4;
			this.labelImageFolder.Text = "Image folder on computer:";
			// 
			// textBoxImageFolder
			// 
			this.textBoxImageFolder.Location = new System.Drawing.Point(8, 120);
			this.textBoxImageFolder.Name = "textBoxImageFolder";
			this.textBoxImageFolder.ReadOnly = true;
			this.textBoxImageFolder.Size = new System.Drawing.Size(352, 20);
			this.textBoxImageFolder.TabIndex = 5;
			this.textBoxImageFolder.Text = "";
			// 
			// buttonBrowse
			// 
			this.buttonBrowse.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonBrowse.Location = new System.Drawing.Point(368, 118);
			this.buttonBrowse.Name = "buttonBrowse";
			this.buttonBrowse.Size = new System.Drawing.Size(84, 24);
			this.buttonBrowse.TabIndex = 6;
			this.buttonBrowse.Text = "B&rowse...";
			this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
			// 
			// checkBoxNeverShow
			// 
			this.checkBoxNeverShow.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkBoxNeverShow.Location = new System.Drawing.Point(8, 152);
			this.checkBoxNeverShow.Name = "checkBoxNeverShow";
			this.checkBoxNeverShow.Size = new System.Drawing.Size(440, 16);
			this.checkBoxNeverShow.TabIndex = 7;
			this.checkBoxNeverShow.Text = "Never show this again";
			// 
			// FormCameraConnected
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(458, 208);
			this.Controls.Add(this.checkBoxNeverShow);
			this.Controls.Add(this.buttonBrowse);
			this.Controls.Add(this.textBoxImageFolder);
			this.Controls.Add(this.labelImageFolder);
			this.Controls.Add(this.radioButtonBrowse);
			this.Controls.Add(this.radioButtonMove);
			this.Controls.Add(this.radioButtonCopy);
			this.Controls.Add(this.labelCameraConnected);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormCameraConnected";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Camera Connected";
			this.Load += new System.EventHandler(this.FormCameraConnected_Load);
			this.ResumeLayout(false);
		}
		#endregion

		private void FormCameraConnected_Load(object sender, System.EventArgs e)
		{
			LoadResourceStrings();
		}

		private void radioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			// The image folder matters only for copy and move.
			buttonBrowse.Enabled = !radioButtonBrowse.Checked;
			// When browsing the camera, the folder is greyed out, but its value is still returned
			// by ImageFolder.
			textBoxImageFolder.Enabled = !radioButtonBrowse.Checked;
		}

		private void buttonBrowse_Click(object sender, System.EventArgs e)
		{
			FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
			// Starts at the base folder, not the dated one, so a browse that is cancelled changes
			// nothing.
			folderBrowserDialog.SelectedPath = imageFolder;

			// If no folder given, use the default folder.
			if (folderBrowserDialog.SelectedPath.Length == 0)
				folderBrowserDialog.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);

			folderBrowserDialog.ShowNewFolderButton = true;
			folderBrowserDialog.Description = ThermaResources.GetResourceString("defaultFolder");

			if (folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
			{
				imageFolder = folderBrowserDialog.SelectedPath;
				// A folder the user picked is used as it is, with no date subfolder added.
				originalPath = false;
				// The getter now returns the picked folder unchanged, since originalPath is false.
				textBoxImageFolder.Text = ImageFolder;
			}
		}

		/// <summary>
		/// Load the string resources from the associated assembly
		/// </summary>
		private void LoadResourceStrings()
		{
			// If a resource lookup fails, the remaining controls keep their designer text.
			try
			{
				this.Text = ThermaResources.GetResourceString("dlgCameraConnected");
				labelCameraConnected.Text = ThermaResources.GetResourceString("labelCameraConnected");
				radioButtonCopy.Text = ThermaResources.GetResourceString("radioCameraCopy");
				radioButtonMove.Text = ThermaResources.GetResourceString("radioCameraMove");
				radioButtonBrowse.Text = ThermaResources.GetResourceString("radioCameraBrowse");
				labelImageFolder.Text = ThermaResources.GetResourceString("labelCameraImageFolder");
				checkBoxNeverShow.Text = ThermaResources.GetResourceString("checkNeverShow");
				buttonBrowse.Text = ThermaResources.GetResourceString("buttonBrowse");
				buttonOK.Text = ThermaResources.GetResourceString("buttonOK");
				buttonCancel.Text = ThermaResources.GetResourceString("buttonCancel");
			}
			catch
			{
			}
		}
	}
}
