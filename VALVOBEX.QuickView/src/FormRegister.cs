/*
 * Shows a fixed, topmost registration dialog with no control box, from which the user can open a
 * registration site, postpone, or stop the dialog from appearing again. The constructor sets the
 * check box from ThermaRegistry, and Load replaces the designer texts with strings from
 * ThermaResources. Register Now passes myInfraredCamera to a ShellExecute, then writes the
 * registered flag and closes. Register Later closes without writing anything, and clicking the
 * check box writes its state to that same flag. Exceptions from the launcher or the registry are
 * swallowed.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using VALVOBEX.QuickView;

namespace VALVOBEX.QuickView
{
	public class FormRegister : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button buttonRegLater;
		private System.Windows.Forms.Button buttonRegNow;
		private System.Windows.Forms.Label labelImportant;
		private System.Windows.Forms.Label labelMustRegister;
		private System.Windows.Forms.Label labelRegisterNow;
		private System.Windows.Forms.CheckBox checkNeverShow;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Assigned to ShellExecute.Path by Register Now, so changing it changes what gets opened.
		/// </summary>
		private string myInfraredCamera = "www.product-registration.example";
		public FormRegister()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Runs after InitializeComponent, so centring uses the final 385 by 367 client size.
			CenterToScreen();

			// The check box starts ticked whenever ThermaRegistry already reports the flag set.
			if (ThermaRegistry.IsRegistered())
			{
				checkNeverShow.Checked = true;
			}
			else
			{
				checkNeverShow.Checked = false;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components are released only on explicit disposal; the finaliser path goes
			// straight to the base class.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormRegister));
			this.buttonRegLater = new System.Windows.Forms.Button();
			this.buttonRegNow = new System.Windows.Forms.Button();
			this.labelImportant = new System.Windows.Forms.Label();
			this.labelMustRegister = new System.Windows.Forms.Label();
			this.labelRegisterNow = new System.Windows.Forms.Label();
			this.checkNeverShow = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// buttonRegLater
			// 
			this.buttonRegLater.BackColor = System.Drawing.Color.Transparent;
			this.buttonRegLater.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonRegLater.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonRegLater.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.buttonRegLater.Location = new System.Drawing.Point(256, 328);
			this.buttonRegLater.Name = "buttonRegLater";
			this.buttonRegLater.Size = new System.Drawing.Size(112, 32);
			this.buttonRegLater.TabIndex = 2;
			this.buttonRegLater.Text = "Register later";
			this.buttonRegLater.Click += new System.EventHandler(this.buttonRegLater_Click);
			// 
			// buttonRegNow
			// 
			this.buttonRegNow.BackColor = System.Drawing.Color.Transparent;
			this.buttonRegNow.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonRegNow.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.buttonRegNow.Location = new System.Drawing.Point(144, 328);
			this.buttonRegNow.Name = "buttonRegNow";
			this.buttonRegNow.Size = new System.Drawing.Size(112, 32);
			this.buttonRegNow.TabIndex = 1;
			this.buttonRegNow.Text = "Register Now...";
			this.buttonRegNow.Click += new System.EventHandler(this.buttonRegNow_Click);
			// 
			// labelImportant
			// 
			this.labelImportant.AutoSize = true;
			this.labelImportant.BackColor = System.Drawing.Color.Transparent;
			this.labelImportant.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelImportant.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.labelImportant.Location = new System.Drawing.Point(24, 99);
			this.labelImportant.Name = "labelImportant";
			this.labelImportant.Size = new System.Drawing.Size(126, 25);
			this.labelImportant.TabIndex = 7;
			this.labelImportant.Text = "IMPORTANT";
			// 
			// labelMustRegister
			// 
			this.labelMustRegister.BackColor = System.Drawing.Color.Transparent;
			this.labelMustRegister.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelMustRegister.Location = new System.Drawing.Point(24, 144);
			this.labelMustRegister.Name = "labelMustRegister";
			this.labelMustRegister.Size = new System.Drawing.Size(312, 88);
			this.labelMustRegister.TabIndex = 8;
			this.labelMustRegister.Text = "Please sign up now for warranty registration and to receive important updates and" +
				" special offers on IR cameras, training and more!";
			// 
			// labelRegisterNow
			// 
			this.labelRegisterNow.BackColor = System.Drawing.Color.Transparent;
			this.labelRegisterNow.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelRegisterNow.Location = new System.Drawing.Point(24, 240);
			this.labelRegisterNow.Name = "labelRegisterNow";
			this.labelRegisterNow.Size = new System.Drawing.Size(320, 80);
			this.labelRegisterNow.TabIndex = 10;
			this.labelRegisterNow.Text = "Register now or call your local sales office (telephone numbers on the back cover" +
				" of the manual). ";
			// 
			// checkNeverShow
			// 
			this.checkNeverShow.BackColor = System.Drawing.Color.Transparent;
			this.checkNeverShow.Location = new System.Drawing.Point(16, 328);
			this.checkNeverShow.Name = "checkNeverShow";
			this.checkNeverShow.Size = new System.Drawing.Size(128, 40);
			this.checkNeverShow.TabIndex = 11;
			this.checkNeverShow.Text = "Never show this again";
			this.checkNeverShow.Click += new System.EventHandler(this.checkNeverShow_Click);
			// 
			// FormRegister
			// 
			this.AcceptButton = this.buttonRegNow;
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.CancelButton = this.buttonRegLater;
			this.Text = "Register";
			this.ClientSize = new System.Drawing.Size(385, 367);
			this.ControlBox = false;
			this.Controls.Add(this.checkNeverShow);
			this.Controls.Add(this.buttonRegLater);
			this.Controls.Add(this.buttonRegNow);
			this.Controls.Add(this.labelRegisterNow);
			this.Controls.Add(this.labelMustRegister);
			this.Controls.Add(this.labelImportant);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FormRegister";
			this.ShowInTaskbar = false;
			this.TopMost = true;
			this.Load += new System.EventHandler(this.FormRegister_Load);
			this.ResumeLayout(false);
		}
		#endregion	
		//-----------------------------------------------

		private void buttonRegNow_Click(object sender, System.EventArgs e)
		{
			try
			{
				ShellExecute shExec  = new ShellExecute();
				shExec.Path  = myInfraredCamera;
				shExec.Execute();

				// Registration is recorded only after Execute returns; if opening the site throws,
				// the flag stays unset and the dialog stays open.
				ThermaRegistry thermaReg = new ThermaRegistry();
				thermaReg.SetRegistered(true);

				// Reached only once both Execute and SetRegistered return without throwing.
				Close();
			}
			catch
			{}
		}
		//-----------------------------------------------

		private void buttonRegLater_Click(object sender, System.EventArgs e)
		{
			// Escape also lands here, since this button is the CancelButton; nothing is written.
			Close();	
		}
		//-----------------------------------------------

		private void checkNeverShow_Click(object sender, System.EventArgs e)
		{
			// Click is raised after the box toggles, so Checked already holds the new state when
			// it is read below.
			try
			{
				ThermaRegistry thermaReg = new ThermaRegistry();

				// Never-show and registered share one flag, so unticking also clears a
				// registration recorded by Register Now.
				if (checkNeverShow.Checked)
				{
					thermaReg.SetRegistered(true);
				}			
				else
				{
					thermaReg.SetRegistered(false);
				}
			}
			catch
			{}
			
		}

		/// <summary>
		/// Replaces the designer's English texts with the chosen language; the keys must match the
		/// resource names.
		/// </summary>
		private void FormRegister_Load(object sender, System.EventArgs e)
		{
			// Must run before the lookups below, which read from the language it loads.
			ThermaResources.LoadLanguage();
			labelImportant.Text = ThermaResources.GetResourceString("labelImportant");
			labelMustRegister.Text = ThermaResources.GetResourceString("labelMustRegister");
			labelRegisterNow.Text = ThermaResources.GetResourceString("labelRegisterNow");
			buttonRegLater.Text = ThermaResources.GetResourceString("buttonRegLater");
			buttonRegNow.Text = ThermaResources.GetResourceString("buttonRegNow");
			checkNeverShow.Text = ThermaResources.GetResourceString("checkNeverShow");
			// The dialog title comes from the dlgRegister key, not from a control name.
			this.Text	= ThermaResources.GetResourceString("dlgRegister");
		}
	}
}
