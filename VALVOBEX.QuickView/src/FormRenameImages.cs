/*
 * A rename dialog: the caller adds file paths with AddFile, then shows the form, and its Load
 * handler lists each file's base name in the preview with a proposed new name. The proposed name
 * comes from the typed base name, the Replace, Precede or Follow choice and optional zero-padded
 * numbering. Every control change runs CreateNewFilenames, which rewrites the "New Name" column of
 * every row from the current settings. OK checks the typed text and then closes the dialog with
 * DialogResult.OK. After that the caller reads the new names by row index with GetFile, in the
 * same order the files were added.
 */
using System;
using System.IO;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace VALVOBEX.QuickView {

	/// <summary>
	/// Summary description for FormRenameImages.
	/// </summary>
	public class FormRenameImages : System.Windows.Forms.Form {
		#region MEMBER VARIABLES
		/// <summary>
		/// Holds full paths in the order they were added; Load builds one preview row per entry in
		/// that same order, so a row index in GetFile matches the position of the AddFile call.
		/// </summary>
		private ArrayList OldFileNames;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.GroupBox groupBoxFilename;
		private System.Windows.Forms.TextBox textFileName;
		private System.Windows.Forms.GroupBox groupBoxNumbering;
		private System.Windows.Forms.CheckBox checkBoxAutoNumbering;
		private System.Windows.Forms.Label labelStartNumber;
		private System.Windows.Forms.Label labelNumberOfDigits;
		private System.Windows.Forms.GroupBox groupBoxPreview;
		private System.Windows.Forms.ListView listViewPreview;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.RadioButton radioButtonFollowName;
		private System.Windows.Forms.RadioButton radioButtonPrecedeName;
		private System.Windows.Forms.RadioButton radioButtonReplaceName;
		private System.Windows.Forms.RadioButton radioButtonNumberLast;
		private System.Windows.Forms.RadioButton radioButtonNumberFirst;
		private System.Windows.Forms.NumericUpDown numericUpDownStartNumber;
		private System.Windows.Forms.NumericUpDown numericUpDownDigits;
		private System.Windows.Forms.Label labelInsertNumber;
 
		// Required designer variable
		private System.ComponentModel.Container components = null;
		#endregion

		#region NON_VISUAL_MEMBERS

		/// <summary>
		/// Entry n-1 is the custom format with n zeros, giving zero padding to n digits; the four
		/// entries match the digits control's range of 1 to 4.
		/// </summary>
		private string[] numericFormats = new string[] {"0", "00", "000", "0000"};

		#endregion

		#region CONSTANTS
		/// <summary>
		/// Characters rejected in the typed base name by buttonOK_Click, and also listed to the
		/// user in its error message.
		/// </summary>
		private const string ILLEGAL_CHARS = "\\/:*?\"<>|";

			
		#endregion

		#region INITIALIZATION

		/// <summary>
		/// The list starts empty here, and Load is not raised until the form is shown, so AddFile
		/// calls made in between feed the preview.
		/// </summary>
		public FormRenameImages() {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			OldFileNames  = new ArrayList();
		}

		/// <summary>
		/// Files must be added before the form loads; later additions never reach the preview.
		/// </summary>
		public void AddFile(String fileName) {
			// Rejecting null keeps every entry a string for the path parsing and ToString calls in
			// Load.
			if (fileName == null) {
				throw new ArgumentNullException();
			}

			if (IsDisposed) {
				throw new ObjectDisposedException(ToString());
			}

			OldFileNames.Add(fileName);
		}

		public string GetFile(int index) {
			if ((index < 0) || (index >= listViewPreview.Items.Count)) {
				throw new ArgumentOutOfRangeException();
			}

			if (IsDisposed) {
				throw new ObjectDisposedException(ToString());
			}

			// Returns the preview name, without extension, so it is valid only after Load has
			// filled the list; the index is checked against the preview items, not OldFileNames.
			return listViewPreview.Items[index].SubItems[1].Text;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
			// Runs even when disposing is false, that is, when called from a finalizer.
			GC.SuppressFinalize(this);
		}
		#endregion

		#region WINDOWS_FORM_DESIGNER_CODE
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.groupBoxFilename = new System.Windows.Forms.GroupBox();
			this.radioButtonFollowName = new System.Windows.Forms.RadioButton();
			this.radioButtonPrecedeName = new System.Windows.Forms.RadioButton();
			this.radioButtonReplaceName = new System.Windows.Forms.RadioButton();
			this.textFileName = new System.Windows.Forms.TextBox();
			this.groupBoxNumbering = new System.Windows.Forms.GroupBox();
			this.radioButtonNumberLast = new System.Windows.Forms.RadioButton();
			this.radioButtonNumberFirst = new System.Windows.Forms.RadioButton();
			this.labelInsertNumber = new System.Windows.Forms.Label();
			this.numericUpDownStartNumber = new System.Windows.Forms.NumericUpDown();
			this.numericUpDownDigits = new System.Windows.Forms.NumericUpDown();
			this.checkBoxAutoNumbering = new System.Windows.Forms.CheckBox();
			this.labelStartNumber = new System.Windows.Forms.Label();
			this.labelNumberOfDigits = new System.Windows.Forms.Label();
			this.groupBoxPreview = new System.Windows.Forms.GroupBox();
			this.listViewPreview = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.groupBoxFilename.SuspendLayout();
			this.groupBoxNumbering.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownStartNumber)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownDigits)).BeginInit();
			this.groupBoxPreview.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonOK
			// 
			this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonOK.Location = new System.Drawing.Point(384, 392);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 3;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonCancel.Location = new System.Drawing.Point(472, 392);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 4;
			this.buttonCancel.Text = "Cancel";
			// 
			// groupBoxFilename
			// 
			this.groupBoxFilename.Controls.Add(this.radioButtonFollowName);
			this.groupBoxFilename.Controls.Add(this.radioButtonPrecedeName);
			this.groupBoxFilename.Controls.Add(this.radioButtonReplaceName);
			this.groupBoxFilename.Controls.Add(this.textFileName);
			this.groupBoxFilename.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.groupBoxFilename.Location = new System.Drawing.Point(8, 8);
			this.groupBoxFilename.Name = "groupBoxFilename";
			this.groupBoxFilename.Size = new System.Drawing.Size(224, 136);
			this.groupBoxFilename.TabIndex = 0;
			this.groupBoxFilename.TabStop = false;
			this.groupBoxFilename.Text = "File name";
			// 
			// radioButtonFollowName
			// 
			this.radioButtonFollowName.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.radioButtonFollowName.Location = new System.Drawing.Point(8, 104);
			this.radioButtonFollowName.Name = "radioButtonFollowName";
			this.radioButtonFollowName.Size = new System.Drawing.Size(200, 24);
			this.radioButtonFollowName.TabIndex = 3;
			this.radioButtonFollowName.Text = "&Follow existing file name";
			this.radioButtonFollowName.CheckedChanged += new System.EventHandler(this.RadioButtonChanged);
			// 
			// radioButtonPrecedeName
			// 
			this.radioButtonPrecedeName.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.radioButtonPrecedeName.Location = new System.Drawing.Point(8, 80);
			this.radioButtonPrecedeName.Name = "radioButtonPrecedeName";
			this.radioButtonPrecedeName.Size = new System.Drawing.Size(200, 24);
			this.radioButtonPrecedeName.TabIndex = 2;
			this.radioButtonPrecedeName.Text = "&Precede existing file name";
			this.radioButtonPrecedeName.CheckedChanged += new System.EventHandler(this.RadioButtonChanged);
			// 
			// radioButtonReplaceName
			// 
			this.radioButtonReplaceName.Checked = true;
			this.radioButtonReplaceName.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.radioButtonReplaceName.Location = new System.Drawing.Point(8, 56);
			this.radioButtonReplaceName.Name = "radioButtonReplaceName";
			this.radioButtonReplaceName.Size = new System.Drawing.Size(200, 24);
			this.radioButtonReplaceName.TabIndex = 1;
			this.radioButtonReplaceName.TabStop = true;
			this.radioButtonReplaceName.Text = "&Replace existing file name";
			this.radioButtonReplaceName.CheckedChanged += new System.EventHandler(this.RadioButtonChanged);
			// 
			// textFileName
			// 
			this.textFileName.Location = new System.Drawing.Point(8, 24);
			this.textFileName.Name = "textFileName";
			this.textFileName.Size = new System.Drawing.Size(200, 20);
			this.textFileName.TabIndex = 0;
			this.textFileName.Text = "";
			this.textFileName.TextChanged += new System.EventHandler(this.textFileName_TextChanged);
			// 
			// groupBoxNumbering
			// 
			this.groupBoxNumbering.Controls.Add(this.radioButtonNumberLast);
			this.groupBoxNumbering.Controls.Add(this.radioButtonNumberFirst);
			this.groupBoxNumbering.Controls.Add(this.labelInsertNumber);
			this.groupBoxNumbering.Controls.Add(this.numericUpDownStartNumber);
			this.groupBoxNumbering.Controls.Add(this.numericUpDownDigits);
			this.groupBoxNumbering.Controls.Add(this.checkBoxAutoNumbering);
			this.groupBoxNumbering.Controls.Add(this.labelStartNumber);
			this.groupBoxNumbering.Controls.Add(this.labelNumberOfDigits);
			this.groupBoxNumbering.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.groupBoxNumbering.Location = new System.Drawing.Point(8, 160);
			this.groupBoxNumbering.Name = "groupBoxNumbering";
			this.groupBoxNumbering.Size = new System.Drawing.Size(224, 224);
			this.groupBoxNumbering.TabIndex = 1;
			this.groupBoxNumbering.TabStop = false;
			this.groupBoxNumbering.Text = "Autimatic numbering";
			// 
			// radioButtonNumberLast
			// 
			this.radioButtonNumberLast.Checked = true;
			this.radioButtonNumberLast.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.radioButtonNumberLast.Location = new System.Drawing.Point(8, 192);
			this.radioButtonNumberLast.Name = "radioButtonNumberLast";
			this.radioButtonNumberLast.Size = new System.Drawing.Size(200, 24);
			this.radioButtonNumberLast.TabIndex = 5;
			this.radioButtonNumberLast.TabStop = true;
			this.radioButtonNumberLast.Text = "&End of the file name";
			this.radioButtonNumberLast.CheckedChanged += new System.EventHandler(this.RadioButtonChanged);
			// 
			// radioButtonNumberFirst
			// 
			this.radioButtonNumberFirst.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.radioButtonNumberFirst.Location = new System.Drawing.Point(8, 168);
			this.radioButtonNumberFirst.Name = "radioButtonNumberFirst";
			this.radioButtonNumberFirst.Size = new System.Drawing.Size(200, 24);
			this.radioButtonNumberFirst.TabIndex = 4;
			this.radioButtonNumberFirst.Text = "&Beginning of the file name";
			this.radioButtonNumberFirst.CheckedChanged += new System.EventHandler(this.RadioButtonChanged);
			// 
			// labelInsertNumber
			// 
			this.labelInsertNumber.Location = new System.Drawing.Point(8, 152);
			this.labelInsertNumber.Name = "labelInsertNumber";
			this.labelInsertNumber.Size = new System.Drawing.Size(200, 16);
			this.labelInsertNumber.TabIndex = 3;
			this.labelInsertNumber.Text = "Insert number in this postion:";
			// 
			// numericUpDownStartNumber
			// 
			this.numericUpDownStartNumber.Location = new System.Drawing.Point(8, 120);
			this.numericUpDownStartNumber.Maximum = new System.Decimal(new int[] {
                                                                                     9999,
                                                                                     0,
                                                                                     0,
                                                                                     0});
			this.numericUpDownStartNumber.Name = "numericUpDownStartNumber";
			this.numericUpDownStartNumber.Size = new System.Drawing.Size(56, 20);
			this.numericUpDownStartNumber.TabIndex = 2;
			this.numericUpDownStartNumber.ValueChanged += new System.EventHandler(this.numericUpDownStartNumber_ValueChanged);
			// 
			// numericUpDownDigits
			// 
			this.numericUpDownDigits.Location = new System.Drawing.Point(8, 72);
			this.numericUpDownDigits.Maximum = new System.Decimal(new int[] {
                                                                                4,
                                                                                0,
                                                                                0,
                                                                                0});
			this.numericUpDownDigits.Minimum = new System.Decimal(new int[] {
                                                                                1,
                                                                                0,
                                                                                0,
                                                                                0});
			this.numericUpDownDigits.Name = "numericUpDownDigits";
			this.numericUpDownDigits.Size = new System.Drawing.Size(56, 20);
			this.numericUpDownDigits.TabIndex = 1;
			this.numericUpDownDigits.Value = new System.Decimal(new int[] {
                                                                              1,
                                                                              0,
                                                                              0,
                                                                              0});
			this.numericUpDownDigits.ValueChanged += new System.EventHandler(this.numericUpDownDigits_ValueChanged);
			// 
			// checkBoxAutoNumbering
			// 
			this.checkBoxAutoNumbering.Checked = true;
			this.checkBoxAutoNumbering.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxAutoNumbering.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.checkBoxAutoNumbering.Location = new System.Drawing.Point(8, 24);
			this.checkBoxAutoNumbering.Name = "checkBoxAutoNumbering";
			this.checkBoxAutoNumbering.Size = new System.Drawing.Size(208, 24);
			this.checkBoxAutoNumbering.TabIndex = 0;
			this.checkBoxAutoNumbering.Text = "Use automatic numbering";
			this.checkBoxAutoNumbering.CheckedChanged += new System.EventHandler(this.checkBoxAutoNumbering_CheckedChanged);
			// 
			// labelStartNumber
			// 
			this.labelStartNumber.Location = new System.Drawing.Point(8, 104);
			this.labelStartNumber.Name = "labelStartNumber";
			this.labelStartNumber.Size = new System.Drawing.Size(208, 16);
			this.labelStartNumber.TabIndex = 41;
			this.labelStartNumber.Text = "&Start numbering at:";
			// 
			// labelNumberOfDigits
			// 
			this.labelNumberOfDigits.Location = new System.Drawing.Point(8, 56);
			this.labelNumberOfDigits.Name = "labelNumberOfDigits";
			this.labelNumberOfDigits.Size = new System.Drawing.Size(208, 16);
			this.labelNumberOfDigits.TabIndex = 40;
			this.labelNumberOfDigits.Text = "&Number of digits:";
			// 
			// groupBoxPreview
			// 
			this.groupBoxPreview.Controls.Add(this.listViewPreview);
			this.groupBoxPreview.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.groupBoxPreview.Location = new System.Drawing.Point(248, 8);
			this.groupBoxPreview.Name = "groupBoxPreview";
			this.groupBoxPreview.Size = new System.Drawing.Size(296, 376);
			this.groupBoxPreview.TabIndex = 2;
			this.groupBoxPreview.TabStop = false;
			this.groupBoxPreview.Text = "Preview";
			//
			// listViewPreview
			// 
			this.listViewPreview.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                              this.columnHeader1,
                                                                                              this.columnHeader2});
			this.listViewPreview.FullRowSelect = true;
			this.listViewPreview.GridLines = true;
			this.listViewPreview.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.listViewPreview.Location = new System.Drawing.Point(16, 24);
			this.listViewPreview.Name = "listViewPreview";
			this.listViewPreview.Size = new System.Drawing.Size(264, 344);
			this.listViewPreview.TabIndex = 0;
			this.listViewPreview.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Current Name";
			this.columnHeader1.Width = 128;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "New Name";
			this.columnHeader2.Width = 132;
			// 
			// FormRenameImages
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(554, 424);
			this.Controls.Add(this.groupBoxPreview);
			this.Controls.Add(this.groupBoxNumbering);
			this.Controls.Add(this.groupBoxFilename);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormRenameImages";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Rename Images";
			this.Load += new System.EventHandler(this.FormRename_Load);
			this.groupBoxFilename.ResumeLayout(false);
			this.groupBoxNumbering.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownStartNumber)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownDigits)).EndInit();
			this.groupBoxPreview.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region EVENT_FUNCTIONS
		private void FormRename_Load(Object sender, EventArgs e) {
			foreach (String oldFileName in OldFileNames) {
				// Column 0 keeps only the base name, with no directory and no extension, and
				// CreateNewFilenames reads it back as lviItem.Text, so new names are built without
				// an extension.
				listViewPreview.Items.Add(Path.GetFileNameWithoutExtension(oldFileName));
			}
			// Seeds the base name from the first file; Load needs at least one AddFile call
			// beforehand, or indexing the empty list throws.
			textFileName.Text =  Path.GetFileNameWithoutExtension(OldFileNames[0].ToString());
			// Text assignment may already have rebuilt the preview through TextChanged, but an
			// unchanged text raises no event, so the preview is built explicitly here.
			CreateNewFilenames();
			// Runs after the preview exists; it only replaces captions and leaves the names
			// untouched.
			LoadResourceStrings();
		}
	
		/// <summary>
		/// Rebuilds column 1 of every preview row from the current settings, numbering rows in list
		/// order from the start value.
		/// </summary>
		private void CreateNewFilenames() {
			string oldName = string.Empty;
			string newName = string.Empty;
			// Numbering restarts from the start value on every rebuild, so rows always get
			// consecutive numbers in list order; for example, start 5 with three rows gives 5, 6
			// and 7.
			int nextNumber = (int)numericUpDownStartNumber.Value;
			int numDigits = (int)numericUpDownDigits.Value;
			string strNewNumber;

			// Guards the index into numericFormats, whose four entries match the control's range
			// of 1 to 4.
			if ((numDigits < 1) || (numDigits > 4)) {
				// Setting Value raises ValueChanged if the value differs, and that runs a nested
				// rebuild before this one carries on with one digit.
				numericUpDownDigits.Value = 1;
				numDigits = 1;
			}

			// Example: old name "IMG_1", typed "Trip", Follow chosen, numbering at the beginning
			// with 2 digits, start 1: newName becomes "IMG_1Trip", then "01IMG_1Trip".
			foreach (ListViewItem lviItem in listViewPreview.Items) {
				oldName = lviItem.Text;
				if (radioButtonReplaceName.Checked) {
					newName = textFileName.Text;
				}
				else if (radioButtonPrecedeName.Checked) {
					newName = textFileName.Text + oldName;
				}
				else {
					newName = oldName + textFileName.Text;
				}

				if (checkBoxAutoNumbering.Checked) {
					// The digit count picks the zero-padded format, e.g. 3 digits and start 7 give
					// "007"; a number wider than the format is not cut, so 10 with 1 digit gives
					// "10".
					strNewNumber = nextNumber.ToString(numericFormats[numDigits-1]);
					++nextNumber;

					if (radioButtonNumberFirst.Checked) {
						newName = strNewNumber + newName;
					}
					else {
						newName = newName + strNewNumber;
					}
				}
				// The first pass finds no "New Name" subitem, so setting index 1 throws and the
				// catch adds it; later passes overwrite the existing subitem.
				try {
					lviItem.SubItems[1].Text = newName;
				}
				catch {
					lviItem.SubItems.Add(newName);
				}
			}

		}

	
		private void checkBoxAutoNumbering_CheckedChanged(object sender, System.EventArgs e) {
			// One flag enables or disables every numbering control together, so they can't be
			// edited while numbering is off.
			Boolean enabled = checkBoxAutoNumbering.Checked;
			labelNumberOfDigits.Enabled = enabled;
			numericUpDownDigits.Enabled = enabled;
			labelStartNumber.Enabled = enabled;
			numericUpDownStartNumber.Enabled = enabled;
			labelInsertNumber.Enabled = enabled;
			radioButtonNumberFirst.Enabled = enabled;
			radioButtonNumberLast.Enabled = enabled;
			CreateNewFilenames();
			// Replacing every name without numbering would give all files the same name, so OK
			// stays disabled for that combination.
			if (!enabled && radioButtonReplaceName.Checked) {
				buttonOK.Enabled = false;
			}
			else {
				buttonOK.Enabled = true;
			}
		}

		/// <summary>
		/// The value, digits and text handlers only rebuild the preview; none of them changes the
		/// OK button state.
		/// </summary>
		private void numericUpDownStartNumber_ValueChanged(object sender, System.EventArgs e) {
			CreateNewFilenames();
		}

		private void numericUpDownDigits_ValueChanged(object sender, System.EventArgs e) {
			CreateNewFilenames();
		}

		private void textFileName_TextChanged(object sender, System.EventArgs e) {
			CreateNewFilenames();
		}

		/// <summary>
		/// Shared by all five radio buttons. Checking one raises CheckedChanged on both the button
		/// that clears and the one that sets, so one click can rebuild twice; the last run sees the
		/// final state.
		/// </summary>
		private void RadioButtonChanged(object sender, System.EventArgs e) {
			// Same rule as in the numbering checkbox handler: Replace without numbering gives
			// identical names.
			if ((checkBoxAutoNumbering.Checked == false) && (radioButtonReplaceName.Checked == true)) {
				buttonOK.Enabled = false;
			}
			else {
				buttonOK.Enabled = true;
			}
			CreateNewFilenames()	;
		}
		#endregion

		#region HELPER_FUNCTIONS

		/// <summary>
		/// Each caption is looked up by a resource key, and the lookups run in order inside one
		/// try.
		/// </summary>
		private void LoadResourceStrings() {
			try {
				// Any failure leaves the designer's English texts in place for the rest of the
				// controls.
				this.Text	= ThermaResources.GetResourceString("dlgRenameImages");

				buttonOK.Text		 = ThermaResources.GetResourceString("buttonOK");
				buttonCancel.Text	 = ThermaResources.GetResourceString("buttonCancel");
			
				groupBoxFilename.Text = ThermaResources.GetResourceString("groupBoxFilename");
				radioButtonReplaceName.Text = ThermaResources.GetResourceString("radioButtonReplaceName");
				radioButtonPrecedeName.Text = ThermaResources.GetResourceString("radioButtonPrecedeName");
				radioButtonFollowName.Text = ThermaResources.GetResourceString("radioButtonFollowName");

				groupBoxNumbering.Text = ThermaResources.GetResourceString("groupBoxNumbering");
				checkBoxAutoNumbering.Text = ThermaResources.GetResourceString("checkBoxAutoNumbering");
				labelNumberOfDigits.Text = ThermaResources.GetResourceString("labelNumberOfDigits");
				labelStartNumber.Text = ThermaResources.GetResourceString("labelStartNumber");
				labelInsertNumber.Text = ThermaResources.GetResourceString("labelInsertNumber");
				radioButtonNumberFirst.Text = ThermaResources.GetResourceString("radioButtonNumberFirst");
				radioButtonNumberLast.Text = ThermaResources.GetResourceString("radioButtonNumberLast");

				groupBoxPreview.Text = ThermaResources.GetResourceString("groupBoxPreview");
				// Columns[0] and Columns[1] are columnHeader1 and columnHeader2, added in that
				// order by the designer code.
				listViewPreview.Columns[0].Text = ThermaResources.GetResourceString("listViewPreviewColumnCurrent");
				listViewPreview.Columns[1].Text = ThermaResources.GetResourceString("listViewPreviewColumnPreview");
			}
			catch {}
		}

		/// <summary>
		/// On rejected input DialogResult is left unset, so the dialog stays open with the text
		/// selected and focused for correction.
		/// </summary>
		private void buttonOK_Click(object sender, System.EventArgs e) {
			char[] illegalChars = ILLEGAL_CHARS.ToCharArray();
			String fileName = textFileName.Text;
			// Only the typed base name is checked; the old names that Precede and Follow add are
			// not checked here.
			if (fileName.IndexOfAny(illegalChars) >= 0) {
				textFileName.Select(0, textFileName.Text.Length);
				// The message shows the localized error text, then the forbidden characters on a
				// new line.
				MessageBox.Show(ThermaResources.GetResourceString("errIllegalChars") + "\r\n" + ILLEGAL_CHARS,
				ThermaResources.GetAppName(), MessageBoxButtons.OK, MessageBoxIcon.Error);
				textFileName.Focus();
			}
			else {
				// OK is set only here: Mono closes a dialog as soon as a button's DialogResult is applied.
				DialogResult = DialogResult.OK;
			}
		}
		#endregion
	}
}
