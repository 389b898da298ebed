/*
 * Runs a modal options dialog that shows and edits settings kept through ThermaRegistry: the
 * default image folder, whether a date subfolder is created, the distance and temperature units,
 * and auto-start. On Load it first replaces the built-in captions with strings from
 * ThermaResources, then fills the controls from the stored values. OK writes all five values back
 * before the dialog closes, and Cancel closes it without writing. Browse opens a folder picker
 * that starts at the stored folder, or at the user's Pictures folder, and copies the chosen path
 * into the read-only text box.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace VALVOBEX.QuickView
{
	/// <summary>
	/// A fixed-size dialog centred on its parent; AcceptButton and CancelButton make Enter act as
	/// OK and Esc act as Cancel.
	/// </summary>
	public class FormOptions : System.Windows.Forms.Form
	{
    private System.Windows.Forms.Button buttonCancel;
    private System.Windows.Forms.Button buttonOK;
    private System.Windows.Forms.GroupBox groupBoxUnits;
    private System.Windows.Forms.ComboBox comboBoxDunit;
    private System.Windows.Forms.Label labelDunit;
    private System.Windows.Forms.GroupBox groupBoxTransfer;
    private System.Windows.Forms.TextBox textBoxDefaultfolder;
    private System.Windows.Forms.CheckBox checkBoxAppendDate;
    private System.Windows.Forms.Button buttonBrowse;
    private System.Windows.Forms.CheckBox checkBoxAutostart;
    private System.Windows.Forms.GroupBox groupBoxSettings;
    private System.Windows.Forms.ComboBox comboBoxTunit;
    private System.Windows.Forms.Label labelTunit;
		/// <summary>
		/// InitializeComponent never assigns this, so it stays null and Dispose skips it.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#region "PUBLIC"

  	public FormOptions()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		#endregion

		#region "PROTECTED"
		
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
			GC.SuppressFinalize(this);
		}

		#endregion

		#region "PRIVATE"
    	
		/// <summary>
		/// Layout is suspended while controls are created and nested in their group boxes, then
		/// resumed once, so each change does not trigger its own layout pass.
		/// </summary>
		private void InitializeComponent()
		{
      this.buttonCancel = new System.Windows.Forms.Button();
      this.buttonOK = new System.Windows.Forms.Button();
      this.groupBoxUnits = new System.Windows.Forms.GroupBox();
      this.comboBoxTunit = new System.Windows.Forms.ComboBox();
      this.comboBoxDunit = new System.Windows.Forms.ComboBox();
      this.labelDunit = new System.Windows.Forms.Label();
      this.groupBoxTransfer = new System.Windows.Forms.GroupBox();
      this.buttonBrowse = new System.Windows.Forms.Button();
      this.checkBoxAppendDate = new System.Windows.Forms.CheckBox();
      this.textBoxDefaultfolder = new System.Windows.Forms.TextBox();
      this.checkBoxAutostart = new System.Windows.Forms.CheckBox();
      this.groupBoxSettings = new System.Windows.Forms.GroupBox();
      this.labelTunit = new System.Windows.Forms.Label();
      this.groupBoxUnits.SuspendLayout();
      this.groupBoxTransfer.SuspendLayout();
      this.SuspendLayout();
      // 
      // buttonCancel
      // 
      this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.buttonCancel.Location = new System.Drawing.Point(400, 200);
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.TabIndex = 4;
      this.buttonCancel.Text = "Cancel";
      // 
      // buttonOK
      // 
      this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.buttonOK.Location = new System.Drawing.Point(312, 200);
      this.buttonOK.Name = "buttonOK";
      this.buttonOK.TabIndex = 3;
      this.buttonOK.Text = "OK";
      this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
      // 
      // groupBoxUnits
      // 
      this.groupBoxUnits.Controls.Add(this.labelTunit);
      this.groupBoxUnits.Controls.Add(this.comboBoxTunit);
      this.groupBoxUnits.Controls.Add(this.comboBoxDunit);
      this.groupBoxUnits.Controls.Add(this.labelDunit);
      this.groupBoxUnits.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.groupBoxUnits.Location = new System.Drawing.Point(8, 96);
      this.groupBoxUnits.Name = "groupBoxUnits";
      this.groupBoxUnits.Size = new System.Drawing.Size(468, 64);
      this.groupBoxUnits.TabIndex = 1;
      this.groupBoxUnits.TabStop = false;
      this.groupBoxUnits.Text = "Units";
      // 
      // comboBoxTunit
      // 
      this.comboBoxTunit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBoxTunit.Items.AddRange(new object[] {
                                                       "Celsius",
                                                       "Fahrenheit",
                                                       "Kelvin"});
      this.comboBoxTunit.Location = new System.Drawing.Point(8, 32);
      this.comboBoxTunit.Name = "comboBoxTunit";
      this.comboBoxTunit.Size = new System.Drawing.Size(120, 21);
      this.comboBoxTunit.TabIndex = 0;
      // 
      // comboBoxDunit
      // 
      this.comboBoxDunit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBoxDunit.Items.AddRange(new object[] {
                                                       "Meter",
                                                       "Feet"});
      this.comboBoxDunit.Location = new System.Drawing.Point(176, 32);
      this.comboBoxDunit.Name = "comboBoxDunit";
      this.comboBoxDunit.Size = new System.Drawing.Size(104, 21);
      this.comboBoxDunit.TabIndex = 3;
      // 
      // labelDunit
      // 
      this.labelDunit.BackColor = System.Drawing.Color.Transparent;
      this.labelDunit.Location = new System.Drawing.Point(176, 16);
      this.labelDunit.Name = "labelDunit";
      this.labelDunit.Size = new System.Drawing.Size(144, 16);
      this.labelDunit.TabIndex = 2;
      this.labelDunit.Text = "&Distance unit:";
      // 
      // groupBoxTransfer
      // 
      this.groupBoxTransfer.Controls.Add(this.buttonBrowse);
      this.groupBoxTransfer.Controls.Add(this.checkBoxAppendDate);
      this.groupBoxTransfer.Controls.Add(this.textBoxDefaultfolder);
      this.groupBoxTransfer.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.groupBoxTransfer.Location = new System.Drawing.Point(8, 8);
      this.groupBoxTransfer.Name = "groupBoxTransfer";
      this.groupBoxTransfer.Size = new System.Drawing.Size(468, 80);
      this.groupBoxTransfer.TabIndex = 0;
      this.groupBoxTransfer.TabStop = false;
      this.groupBoxTransfer.Text = "Default image folder on computer:";
      // 
      // buttonBrowse
      // 
      this.buttonBrowse.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.buttonBrowse.Location = new System.Drawing.Point(376, 24);
      this.buttonBrowse.Name = "buttonBrowse";
      this.buttonBrowse.Size = new System.Drawing.Size(84, 20);
      this.buttonBrowse.TabIndex = 2;
      this.buttonBrowse.Text = "&Browse...";
      this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
      // 
      // checkBoxAppendDate
      // 
      this.checkBoxAppendDate.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.checkBoxAppendDate.Location = new System.Drawing.Point(8, 56);
      this.checkBoxAppendDate.Name = "checkBoxAppendDate";
      this.checkBoxAppendDate.Size = new System.Drawing.Size(448, 16);
      this.checkBoxAppendDate.TabIndex = 3;
      this.checkBoxAppendDate.Text = "&Create new subfolder based on current date";
      // 
      // textBoxDefaultfolder
      // 
      this.textBoxDefaultfolder.Location = new System.Drawing.Point(8, 24);
      this.textBoxDefaultfolder.Name = "textBoxDefaultfolder";
      this.textBoxDefaultfolder.ReadOnly = true;
      this.textBoxDefaultfolder.Size = new System.Drawing.Size(360, 20);
      this.textBoxDefaultfolder.TabIndex = 1;
      this.textBoxDefaultfolder.Text = "";
      // 
      // checkBoxAutostart
      // 
      this.checkBoxAutostart.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.checkBoxAutostart.Location = new System.Drawing.Point(16, 168);
      this.checkBoxAutostart.Name = "checkBoxAutostart";
      this.checkBoxAutostart.Size = new System.Drawing.Size(456, 24);
      this.checkBoxAutostart.TabIndex = 2;
      this.checkBoxAutostart.Text = "&Start TeldaVo QuickView automatically when a camera is connected";
      // 
      // groupBoxSettings
      // 
      this.groupBoxSettings.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.groupBoxSettings.Location = new System.Drawing.Point(256, 480);
      this.groupBoxSettings.Name = "groupBoxSettings";
      this.groupBoxSettings.Size = new System.Drawing.Size(468, 64);
      this.groupBoxSettings.TabIndex = 2;
      this.groupBoxSettings.TabStop = false;
      this.groupBoxSettings.Text = "Auto start";
      // 
      // labelTunit
      // 
      this.labelTunit.BackColor = System.Drawing.Color.Transparent;
      this.labelTunit.Location = new System.Drawing.Point(8, 16);
      this.labelTunit.Name = "labelTunit";
      this.labelTunit.Size = new System.Drawing.Size(144, 16);
      this.labelTunit.TabIndex = 6;
      this.labelTunit.Text = "&Temperature unit:";
      // 
      // FormOptions
      // 
      this.AcceptButton = this.buttonOK;
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.CancelButton = this.buttonCancel;
      this.ClientSize = new System.Drawing.Size(482, 231);
      this.Controls.Add(this.checkBoxAutostart);
      this.Controls.Add(this.groupBoxSettings);
      this.Controls.Add(this.groupBoxTransfer);
      this.Controls.Add(this.groupBoxUnits);
      this.Controls.Add(this.buttonOK);
      this.Controls.Add(this.buttonCancel);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "FormOptions";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Options";
      this.Load += new System.EventHandler(this.FormOptions_Load);
      this.groupBoxUnits.ResumeLayout(false);
      this.groupBoxTransfer.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    /// <summary>
    /// Resource strings are loaded first, and the saved settings are read in afterwards.
    /// </summary>
    private void FormOptions_Load(object sender, System.EventArgs e)
		{
      // Load resources
      LoadResourceStrings();

      // Use the values saved in the registry
      textBoxDefaultfolder.Text = ThermaRegistry.GetDefaultImageFolder();
      checkBoxAppendDate.Checked = ThermaRegistry.GetAppendDate();
      // SelectedIndex follows the order of the Items added in InitializeComponent (0 = Meter, 1 =
      // Feet), so the stored number is a list position, not a unit code. An index outside the list
      // throws here.
      comboBoxDunit.SelectedIndex = ThermaRegistry.GetDistanceUnit();
      // Same list-position rule as the distance unit: 0 = Celsius, 1 = Fahrenheit, 2 = Kelvin,
      // following the Items order above.
      comboBoxTunit.SelectedIndex = ThermaRegistry.GetTemperatureUnit();
      // Run after LoadResourceStrings, so a stored value replaces nothing that a resource set.
      checkBoxAutostart.Checked = ThermaRegistry.GetAutoStart();
    }

    /// <summary>
    /// buttonOK already has DialogResult.OK, so the dialog closes after this handler. Cancel saves
    /// nothing.
    /// </summary>
    private void buttonOK_Click(object sender, System.EventArgs e)
    {
      // Saves list positions; reordering or inserting combo items changes what already stored
      // values mean.
      ThermaRegistry.SetDistanceUnit(comboBoxDunit.SelectedIndex);
      ThermaRegistry.SetTemperatureUnit(comboBoxTunit.SelectedIndex);

      // Only reachable through Browse, because the text box is read-only.
      ThermaRegistry.SetDefaultImageFolder(textBoxDefaultfolder.Text);
      ThermaRegistry.SetAppendDate(checkBoxAppendDate.Checked);
      ThermaRegistry.SetAutoStart(checkBoxAutostart.Checked);
    }

    private void buttonBrowse_Click(object sender, System.EventArgs e)
    {
      FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
      // Starts the picker at the stored folder rather than the text box, so a folder picked but
      // not yet saved with OK is not where a second Browse begins.
      folderBrowserDialog.SelectedPath = ThermaRegistry.GetDefaultImageFolder();

      // If nothing saved in registry, use the default folder.
      if (folderBrowserDialog.SelectedPath.Length == 0)
        folderBrowserDialog.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);


      // Lets the user create the target folder from inside the picker.
      folderBrowserDialog.ShowNewFolderButton = true;
      // The description is not covered by the try in LoadResourceStrings, so a lookup failure here
      // reaches the caller.
      folderBrowserDialog.Description = ThermaResources.GetResourceString("defaultFolder");

      // If the picker is cancelled, the text box keeps its current path.
      if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
        textBoxDefaultfolder.Text = folderBrowserDialog.SelectedPath;
      // A new picker is created on each click, so it is disposed here once the result has been
      // read.
      folderBrowserDialog.Dispose();
    }

    /// <summary>
    /// Any failed lookup stops the remaining assignments. Controls not yet reached keep their
    /// designer text, so the dialog still opens.
    /// </summary>
    private void LoadResourceStrings()
    {
      try
      {
        // The caption key is "dlgOptions", not the form name, unlike most of the control keys
        // below.
        this.Text = ThermaResources.GetResourceString("dlgOptions");
        
        groupBoxTransfer.Text = ThermaResources.GetResourceString("groupBoxTransfer");
        checkBoxAppendDate.Text = ThermaResources.GetResourceString("checkBoxAppendDate");
        groupBoxUnits.Text = ThermaResources.GetResourceString("groupboxUnits");
        labelTunit.Text = ThermaResources.GetResourceString("labelTunit");
        labelDunit.Text = ThermaResources.GetResourceString("labelDunit");
        checkBoxAutostart.Text = ThermaResources.GetResourceString("checkBoxStartQV");

        // The buttons come last, so a failed lookup above leaves them with their built-in English
        // text.
        buttonOK.Text = ThermaResources.GetResourceString("buttonOK");
        buttonBrowse.Text = ThermaResources.GetResourceString("buttonBrowse");
        buttonCancel.Text = ThermaResources.GetResourceString("buttonCancel");
      }
      catch
      {
      
      }
    }
	  #endregion
	}
}
