/*
 * Shows a modal dialog for editing five values of a caller-supplied ObjectParameters: emissivity,
 * reflected and atmospheric temperature, relative humidity and distance. On load it sets localized
 * captions, formats each value into its text box and copies the unit strings from the object.
 * Clicking OK parses and range-checks the fields in a fixed order, writing each parsed value
 * straight back into the shared object. The first failure shows a warning, focuses that box and
 * keeps the dialog open. Only when all five pass is DialogResult set to OK, which closes the
 * dialog.
 */
namespace VALVOBEX.QuickView
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Summary description for FormObjectParameters.
	/// </summary>
	public class FormObjectParameters : Form
	{
		private Button buttonCancel;
		private Button buttonOK;
		private Label labelEmis;
		private TextBox textBoxEmis;
		private TextBox textBoxReflTemp;
		private Label labelReflTemp;
		private TextBox textBoxAtmTemp;
		private Label labelAtmTemp;
		private TextBox textBoxRelHum;
		private Label labelRelHum;
		private TextBox textBoxDistance;
		private Label labelDistance;
		private Label labelReflTempUnit;
		private Label labelAtmTempUnit;
		private Label labelRelHumUnit;
		private Label labelDistanceUnit;

		/// <summary>
		/// Shared with the caller: the dialog edits this instance in place, so the caller sees each
		/// value parsed during OK handling.
		/// </summary>
		private ObjectParameters objParams;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// InitializeComponent can run before objParams is stored because nothing reads objParams
		/// until the Load event.
		/// </summary>
		public FormObjectParameters(ObjectParameters objParams)
		{
			InitializeComponent();
			this.objParams = objParams;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only managed components are released here; the child controls are disposed through
			// base.Dispose.
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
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
			this.labelEmis = new System.Windows.Forms.Label();
			this.textBoxEmis = new System.Windows.Forms.TextBox();
			this.textBoxReflTemp = new System.Windows.Forms.TextBox();
			this.labelReflTemp = new System.Windows.Forms.Label();
			this.textBoxAtmTemp = new System.Windows.Forms.TextBox();
			this.labelAtmTemp = new System.Windows.Forms.Label();
			this.textBoxRelHum = new System.Windows.Forms.TextBox();
			this.labelRelHum = new System.Windows.Forms.Label();
			this.textBoxDistance = new System.Windows.Forms.TextBox();
			this.labelDistance = new System.Windows.Forms.Label();
			this.labelReflTempUnit = new System.Windows.Forms.Label();
			this.labelAtmTempUnit = new System.Windows.Forms.Label();
			this.labelRelHumUnit = new System.Windows.Forms.Label();
			this.labelDistanceUnit = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonCancel.Location = new System.Drawing.Point(144, 168);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(72, 24);
			this.buttonCancel.TabIndex = 15;
			this.buttonCancel.Text = "Cancel";
			// 
			// buttonOK
			// 
			this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonOK.Location = new System.Drawing.Point(64, 168);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(72, 24);
			this.buttonOK.TabIndex = 14;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// labelEmis
			// 
			this.labelEmis.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelEmis.Location = new System.Drawing.Point(8, 12);
			this.labelEmis.Name = "labelEmis";
			this.labelEmis.Size = new System.Drawing.Size(152, 16);
			this.labelEmis.TabIndex = 0;
			this.labelEmis.Text = "Emissivity:";
			// 
			// textBoxEmis
			// 
			this.textBoxEmis.Location = new System.Drawing.Point(168, 8);
			this.textBoxEmis.Name = "textBoxEmis";
			this.textBoxEmis.Size = new System.Drawing.Size(48, 20);
			this.textBoxEmis.TabIndex = 1;
			this.textBoxEmis.Text = "";
			// 
			// textBoxReflTemp
			// 
			this.textBoxReflTemp.Location = new System.Drawing.Point(168, 40);
			this.textBoxReflTemp.Name = "textBoxReflTemp";
			this.textBoxReflTemp.Size = new System.Drawing.Size(48, 20);
			this.textBoxReflTemp.TabIndex = 3;
			this.textBoxReflTemp.Text = "";
			// 
			// labelReflTemp
			// 
			this.labelReflTemp.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelReflTemp.Location = new System.Drawing.Point(8, 44);
			this.labelReflTemp.Name = "labelReflTemp";
			this.labelReflTemp.Size = new System.Drawing.Size(152, 16);
			this.labelReflTemp.TabIndex = 2;
			this.labelReflTemp.Text = "Reflected temperature:";
			// 
			// textBoxAtmTemp
			// 
			this.textBoxAtmTemp.Location = new System.Drawing.Point(168, 72);
			this.textBoxAtmTemp.Name = "textBoxAtmTemp";
			this.textBoxAtmTemp.Size = new System.Drawing.Size(48, 20);
			this.textBoxAtmTemp.TabIndex = 6;
			this.textBoxAtmTemp.Text = "";
			// 
			// labelAtmTemp
			// 
			this.labelAtmTemp.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelAtmTemp.Location = new System.Drawing.Point(8, 76);
			this.labelAtmTemp.Name = "labelAtmTemp";
			this.labelAtmTemp.Size = new System.Drawing.Size(152, 16);
			this.labelAtmTemp.TabIndex = 5;
			this.labelAtmTemp.Text = "Atmospheric temperature:";
			// 
			// textBoxRelHum
			// 
			this.textBoxRelHum.Location = new System.Drawing.Point(168, 104);
			this.textBoxRelHum.Name = "textBoxRelHum";
			this.textBoxRelHum.Size = new System.Drawing.Size(48, 20);
			this.textBoxRelHum.TabIndex = 9;
			this.textBoxRelHum.Text = "";
			// 
			// labelRelHum
			// 
			this.labelRelHum.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelRelHum.Location = new System.Drawing.Point(8, 108);
			this.labelRelHum.Name = "labelRelHum";
			this.labelRelHum.Size = new System.Drawing.Size(152, 16);
			this.labelRelHum.TabIndex = 8;
			this.labelRelHum.Text = "Relative humidity:";
			// 
			// textBoxDistance
			// 
			this.textBoxDistance.Location = new System.Drawing.Point(168, 136);
			this.textBoxDistance.Name = "textBoxDistance";
			this.textBoxDistance.Size = new System.Drawing.Size(48, 20);
			this.textBoxDistance.TabIndex = 12;
			this.textBoxDistance.Text = "";
			// 
			// labelDistance
			// 
			this.labelDistance.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelDistance.Location = new System.Drawing.Point(8, 140);
			this.labelDistance.Name = "labelDistance";
			this.labelDistance.Size = new System.Drawing.Size(152, 16);
			this.labelDistance.TabIndex = 11;
			this.labelDistance.Text = "Distance:";
			// 
			// labelReflTempUnit
			// 
			this.labelReflTempUnit.Location = new System.Drawing.Point(224, 44);
			this.labelReflTempUnit.Name = "labelReflTempUnit";
			this.labelReflTempUnit.Size = new System.Drawing.Size(24, 16);
			this.labelReflTempUnit.TabIndex = 4;
			this.labelReflTempUnit.Text = "C";
			// 
			// labelAtmTempUnit
			// 
			this.labelAtmTempUnit.Location = new System.Drawing.Point(224, 76);
			this.labelAtmTempUnit.Name = "labelAtmTempUnit";
			this.labelAtmTempUnit.Size = new System.Drawing.Size(24, 16);
			this.labelAtmTempUnit.TabIndex = 7;
			this.labelAtmTempUnit.Text = "C";
			// 
			// labelRelHumUnit
			// 
			this.labelRelHumUnit.Location = new System.Drawing.Point(224, 108);
			this.labelRelHumUnit.Name = "labelRelHumUnit";
			this.labelRelHumUnit.Size = new System.Drawing.Size(24, 16);
			this.labelRelHumUnit.TabIndex = 10;
			this.labelRelHumUnit.Text = "%";
			// 
			// labelDistanceUnit
			// 
			this.labelDistanceUnit.Location = new System.Drawing.Point(224, 140);
			this.labelDistanceUnit.Name = "labelDistanceUnit";
			this.labelDistanceUnit.Size = new System.Drawing.Size(24, 16);
			this.labelDistanceUnit.TabIndex = 13;
			this.labelDistanceUnit.Text = "%";
			// 
			// FormObjectParameters
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(250, 200);
			this.Controls.Add(this.labelReflTempUnit);
			this.Controls.Add(this.textBoxEmis);
			this.Controls.Add(this.labelEmis);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.textBoxReflTemp);
			this.Controls.Add(this.labelReflTemp);
			this.Controls.Add(this.textBoxAtmTemp);
			this.Controls.Add(this.labelAtmTemp);
			this.Controls.Add(this.textBoxRelHum);
			this.Controls.Add(this.labelRelHum);
			this.Controls.Add(this.textBoxDistance);
			this.Controls.Add(this.labelDistance);
			this.Controls.Add(this.labelAtmTempUnit);
			this.Controls.Add(this.labelRelHumUnit);
			this.Controls.Add(this.labelDistanceUnit);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormObjectParameters";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Object Parameters";
			this.Load += new System.EventHandler(this.FormObjectParameters_Load);
			this.ResumeLayout(false);
		}
		#endregion

		#region Events

		private void FormObjectParameters_Load(object sender, System.EventArgs e)
		{
			LoadResourceStrings();

			// Each value is rounded to the same precision it is formatted with, so the box shows
			// exactly the rounded number.
			textBoxEmis.Text = Math.Round(objParams.Emis, 2).ToString("0.00");
			textBoxReflTemp.Text = Math.Round(objParams.ReflTemp, 1).ToString("0.0");
			textBoxAtmTemp.Text = Math.Round(objParams.AtmTemp, 1).ToString("0.0");
			// Relative humidity is held as a fraction and shown as a percentage, e.g. 0.456
			// becomes 45.6 and is displayed as "45.6".
			textBoxRelHum.Text = Math.Round(objParams.RelHum * 100, 2).ToString("0.0");
			textBoxDistance.Text = Math.Round(objParams.Distance, 1).ToString("0.0");

			// Unit labels replace the designer defaults; the humidity unit label is not set here
			// and keeps its "%" text.
			labelAtmTempUnit.Text = objParams.TempUnit;
			labelReflTempUnit.Text = objParams.TempUnit;
			labelDistanceUnit.Text = objParams.DistUnit;
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			// Each check runs only if the previous one passed, so the user sees one warning at a
			// time. Fields ahead of the failing one have already been written to objParams.
			bool status = ValidateEmis();
			if (status) status = ValidateReflTemp();
			if (status) status = ValidateAtmTemp();
			if (status) status = ValidateRelHum();
			if (status) status = ValidateDistance();
			// OK is set only here: Mono closes a dialog as soon as a button's DialogResult is applied.
			if (status) DialogResult = DialogResult.OK;
		}

		#endregion

		#region Methods

		private bool ValidateEmis()
		{
			bool status = true;
			
			try
			{
				// double.Parse follows the current culture, and any exception it throws, such as
				// on empty or malformed text, lands in the catch below as an invalid entry. The
				// value is stored before the range test, so a rejected out-of-range number stays
				// in objParams.
				objParams.Emis = double.Parse(textBoxEmis.Text);

				// Both bounds are inclusive.
				status = (objParams.Emis >= objParams.minEmis) && 
					(objParams.Emis <= objParams.maxEmis);
			}
			catch
			{
				// Illegal value
				status = false;
			}

			if (!status)
			{
				// DialogResult stays None, so the dialog stays open until every field is valid.
				DialogResult = DialogResult.None;

				// Bounds are formatted with the same precision used when the dialog loaded.
				string min = Math.Round(objParams.minEmis, 2).ToString("0.00");
				string max = Math.Round(objParams.maxEmis, 2).ToString("0.00");
				string message = String.Format(ThermaResources.GetResourceString("errEmissivity"), min, max);

				MessageBox.Show(message, ThermaResources.GetAppName(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				textBoxEmis.Focus();
			}

			return status;
		}

		private bool ValidateReflTemp()
		{
			bool status = true;
			
			try
			{
				objParams.ReflTemp = double.Parse(textBoxReflTemp.Text);

				status = (objParams.ReflTemp >= objParams.minReflTemp) && 
					(objParams.ReflTemp <= objParams.maxReflTemp);
			}
			catch
			{
				// Illegal value
				status = false;
			}

			if (!status)
			{
				DialogResult = DialogResult.None;

				string min = Math.Round(objParams.minReflTemp, 1).ToString("0.0");
				string max = Math.Round(objParams.maxReflTemp, 1).ToString("0.0");
				string message = String.Format(ThermaResources.GetResourceString("errReflTemp"), min, max);

				MessageBox.Show(message, ThermaResources.GetAppName(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				textBoxReflTemp.Focus();
			}

			return status;
		}

		private bool ValidateAtmTemp()
		{
			bool status = true;
			
			try
			{
				objParams.AtmTemp = double.Parse(textBoxAtmTemp.Text);

				status = (objParams.AtmTemp >= objParams.minAtmTemp) && 
					(objParams.AtmTemp <= objParams.maxAtmTemp);
			}
			catch
			{
				// Illegal value
				status = false;
			}

			if (!status)
			{
				DialogResult = DialogResult.None;
				
				string min = Math.Round(objParams.minAtmTemp, 1).ToString("0.0");
				string max = Math.Round(objParams.maxAtmTemp, 1).ToString("0.0");
				string message = String.Format(ThermaResources.GetResourceString("errAtmTemp"), min, max);

				MessageBox.Show(message, ThermaResources.GetAppName(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				textBoxAtmTemp.Focus();
			}

			return status;
		}

		private bool ValidateRelHum()
		{
			bool status = true;
			
			try
			{
				// Entry is taken as a percentage and converted to a fraction before the range
				// test, e.g. "45" becomes 0.45, compared against minRelHum and maxRelHum as
				// fractions.
				objParams.RelHum = double.Parse(textBoxRelHum.Text) / 100;

				status = (objParams.RelHum >= objParams.minRelHum) && 
					(objParams.RelHum <= objParams.maxRelHum);
			}
			catch
			{
				// Illegal value
				status = false;
			}

			if (!status)
			{
				DialogResult = DialogResult.None;

				// Fractional bounds are scaled back to percent for the message, e.g. a maxRelHum
				// of 1.0 is shown as "100.0".
				string min = Math.Round(objParams.minRelHum * 100, 2).ToString("0.0");
				string max = Math.Round(objParams.maxRelHum * 100, 2).ToString("0.0");
				string message = String.Format(ThermaResources.GetResourceString("errRelhum"), min, max);

				MessageBox.Show(message, ThermaResources.GetAppName(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				textBoxRelHum.Focus();
			}

			return status;
		}

		private bool ValidateDistance()
		{
			bool status = true;
			
			try
			{
				objParams.Distance = double.Parse(textBoxDistance.Text);

				status = (objParams.Distance >= objParams.minDistance) && 
					(objParams.Distance <= objParams.maxDistance);
			}
			catch
			{
				// Illegal value
				status = false;
			}

			if (!status)
			{
				DialogResult = DialogResult.None;

				string min = Math.Round(objParams.minDistance, 1).ToString("0.0");
				string max = Math.Round(objParams.maxDistance, 1).ToString("0.0");
				string message = String.Format(ThermaResources.GetResourceString("errDistance"), min, max);

				MessageBox.Show(message, ThermaResources.GetAppName(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				textBoxDistance.Focus();
			}

			return status;
		}

		/// <summary>
		/// Any failure while loading a resource string is swallowed. The assignments before it keep
		/// their localized text, and the rest keep the designer's English text.
		/// </summary>
		private void LoadResourceStrings()
		{
			try
			{
				//-------------------------
				// Dialog Object Parameters
				//-------------------------
				this.Text = ThermaResources.GetResourceString("dlgObjParams");
				labelEmis.Text = ThermaResources.GetResourceString("dlgObjParamsEmis");
				labelReflTemp.Text = ThermaResources.GetResourceString("dlgObjParamsReflTemp");
				labelAtmTemp.Text = ThermaResources.GetResourceString("dlgObjParamsAtmTemp");
				labelRelHum.Text = ThermaResources.GetResourceString("dlgObjParamsRelHum");
				labelDistance.Text = ThermaResources.GetResourceString("dlgObjParamsDistance");
				buttonOK.Text = ThermaResources.GetResourceString("buttonOK");
				buttonCancel.Text = ThermaResources.GetResourceString("buttonCancel");
			}
			catch{}
		}

		#endregion
	}
}
