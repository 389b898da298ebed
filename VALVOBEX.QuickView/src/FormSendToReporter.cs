/*
 * Asks the user which template a report on the selected images should be based on, chosen either
 * from a list the caller fills or from a free path. The caller creates the dialog with the image
 * count, calls AddTemplate for each candidate before showing it, and reads GetTemplate after an OK
 * result. Templates and listBoxTemplates items are appended together, so a list index is also an
 * index into templates. OK stays enabled only while the active tab holds a choice. Its click
 * handler closes the dialog only when the chosen file exists, and a double-click on the list goes
 * through the same check.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace VALVOBEX.QuickView
{
	/// <summary>
	/// Summary description for FormSendToReporter.
	/// </summary>
	public class FormSendToReporter : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Label labelImageCount;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Tab index 0 shows the template list and index 1 the free path; GetTemplate and
		/// EnableDisableOK both branch on this order.
		/// </summary>
		private System.Windows.Forms.TabControl tabControlTemplates;
		private System.Windows.Forms.TabPage tabPageIR;
		private System.Windows.Forms.TabPage tabPageOther;
		private System.Windows.Forms.ListBox listBoxTemplates;
		private System.Windows.Forms.Label labelTemplate;
		private System.Windows.Forms.TextBox textBoxTemplate;
		private System.Windows.Forms.Button buttonBrowse;
		private System.Windows.Forms.OpenFileDialog openFileDialog;		
		private int imageCount;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
			
		/// <summary>
		/// Array list with !Complete templates.
		/// </summary>
		private ArrayList templates = new ArrayList();

		public FormSendToReporter(int imageCount)
		{
			InitializeComponent();
			this.imageCount = imageCount;
		}

		/// <summary>
		/// The list shows only the file name without its extension, while templates keeps the full
		/// path passed in. Empty strings and names starting with ~ are added to neither.
		/// </summary>
		public void AddTemplate(string template)
		{
			if (template.Length > 0)
			{
				// Ignore templates that starts with ~ (they are incomplete and should not be used)
				if (!Path.GetFileName(template).StartsWith("~"))
				{
					templates.Add(template);
					listBoxTemplates.Items.Add(Path.GetFileNameWithoutExtension(template));
				}
			}
		}

		/// <summary>
		/// Returns the selected template complete with path name.
		/// </summary>
		/// <returns>string path+name</returns>
		public string GetTemplate()
		{
			string template = string.Empty;
			
			// Returns an empty string when the list tab is active and no entry is selected.
			if (tabControlTemplates.SelectedIndex == 0)
			{
				if (listBoxTemplates.SelectedIndex >= 0)
				{
					template = templates[listBoxTemplates.SelectedIndex] as string;
				}
			}
			else
			{
				template = textBoxTemplate.Text;
			}
			return template;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.labelImageCount = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.tabControlTemplates = new System.Windows.Forms.TabControl();
			this.tabPageIR = new System.Windows.Forms.TabPage();
			this.listBoxTemplates = new System.Windows.Forms.ListBox();
			this.tabPageOther = new System.Windows.Forms.TabPage();
			this.buttonBrowse = new System.Windows.Forms.Button();
			this.textBoxTemplate = new System.Windows.Forms.TextBox();
			this.labelTemplate = new System.Windows.Forms.Label();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.tabControlTemplates.SuspendLayout();
			this.tabPageIR.SuspendLayout();
			this.tabPageOther.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonCancel.Location = new System.Drawing.Point(312, 224);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 4;
			this.buttonCancel.Text = "Cancel";
			// 
			// buttonOK
			// 
			this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonOK.Location = new System.Drawing.Point(224, 224);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 3;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// labelImageCount
			// 
			this.labelImageCount.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelImageCount.Location = new System.Drawing.Point(8, 8);
			this.labelImageCount.Name = "labelImageCount";
			this.labelImageCount.Size = new System.Drawing.Size(384, 16);
			this.labelImageCount.TabIndex = 0;
			this.labelImageCount.Text = "? images selected";
			// 
			// label1
			// 
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label1.Location = new System.Drawing.Point(8, 32);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(384, 16);
			this.label1.TabIndex = 1;
			this.label1.Text = "Which template do you want to base your report on?";
			// 
			// tabControlTemplates
			// 
			this.tabControlTemplates.Controls.Add(this.tabPageIR);
			this.tabControlTemplates.Controls.Add(this.tabPageOther);
			this.tabControlTemplates.Location = new System.Drawing.Point(8, 56);
			this.tabControlTemplates.Name = "tabControlTemplates";
			this.tabControlTemplates.SelectedIndex = 0;
			this.tabControlTemplates.Size = new System.Drawing.Size(384, 160);
			this.tabControlTemplates.TabIndex = 2;
			this.tabControlTemplates.SelectedIndexChanged += new System.EventHandler(this.tabControlTemplates_SelectedIndexChanged);
			// 
			// tabPageIR
			// 
			this.tabPageIR.Controls.Add(this.listBoxTemplates);
			this.tabPageIR.Location = new System.Drawing.Point(4, 22);
			this.tabPageIR.Name = "tabPageIR";
			this.tabPageIR.Size = new System.Drawing.Size(376, 134);
			this.tabPageIR.TabIndex = 0;
			this.tabPageIR.Text = "IR";
			// 
			// listBoxTemplates
			// 
			this.listBoxTemplates.Location = new System.Drawing.Point(8, 8);
			this.listBoxTemplates.Name = "listBoxTemplates";
			this.listBoxTemplates.Size = new System.Drawing.Size(360, 121);
			this.listBoxTemplates.TabIndex = 0;
			this.listBoxTemplates.DoubleClick += new System.EventHandler(this.listBoxTemplates_DoubleClick);
			// 
			// tabPageOther
			// 
			this.tabPageOther.Controls.Add(this.buttonBrowse);
			this.tabPageOther.Controls.Add(this.textBoxTemplate);
			this.tabPageOther.Controls.Add(this.labelTemplate);
			this.tabPageOther.Location = new System.Drawing.Point(4, 22);
			this.tabPageOther.Name = "tabPageOther";
			this.tabPageOther.Size = new System.Drawing.Size(376, 134);
			this.tabPageOther.TabIndex = 1;
			this.tabPageOther.Text = "Other";
			// 
			// buttonBrowse
			// 
			this.buttonBrowse.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonBrowse.Location = new System.Drawing.Point(280, 104);
			this.buttonBrowse.Name = "buttonBrowse";
			this.buttonBrowse.Size = new System.Drawing.Size(88, 24);
			this.buttonBrowse.TabIndex = 2;
			this.buttonBrowse.Text = "Browse...";
			this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
			// 
			// textBoxTemplate
			// 
			this.textBoxTemplate.Location = new System.Drawing.Point(8, 24);
			this.textBoxTemplate.Name = "textBoxTemplate";
			this.textBoxTemplate.Size = new System.Drawing.Size(360, 20);
			this.textBoxTemplate.TabIndex = 1;
			this.textBoxTemplate.Text = "";
			this.textBoxTemplate.TextChanged += new System.EventHandler(this.textBoxTemplate_TextChanged);
			// 
			// labelTemplate
			// 
			this.labelTemplate.Location = new System.Drawing.Point(8, 8);
			this.labelTemplate.Name = "labelTemplate";
			this.labelTemplate.Size = new System.Drawing.Size(100, 16);
			this.labelTemplate.TabIndex = 0;
			this.labelTemplate.Text = "Template:";
			// 
			// FormSendToReporter
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(402, 256);
			this.Controls.Add(this.tabControlTemplates);
			this.Controls.Add(this.labelImageCount);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormSendToReporter";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Send To TeldaVo Reporter";
			this.Load += new System.EventHandler(this.FormSendToReporter_Load);
			this.tabControlTemplates.ResumeLayout(false);
			this.tabPageIR.ResumeLayout(false);
			this.tabPageOther.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void FormSendToReporter_Load(object sender, System.EventArgs e)
		{
			// Preselecting the first template lets OK be enabled at once whenever the list is not
			// empty.
			if (listBoxTemplates.Items.Count > 0)
			{
				listBoxTemplates.SelectedIndex = 0;
			}

			LoadResourceStrings();
			
			// Only an imageCount of 1 uses the singular text. Any other count fills {0} of the
			// plural format; for example, 3 puts 3 in that place.
			if (imageCount == 1)
			{
				labelImageCount.Text = ThermaResources.GetResourceString("sbSelImage");
			}
			else
			{
				string s = ThermaResources.GetResourceString("sbSelImages");
				labelImageCount.Text = string.Format(s, imageCount.ToString());
			}

			EnableDisableOK();
		}

		#region Buttons

		private void buttonBrowse_Click(object sender, System.EventArgs e)
		{
			// Browsing starts in the folder of the first listed template, resolved to an absolute
			// path.
			if (templates.Count > 0)
				openFileDialog.InitialDirectory = Path.GetDirectoryName(Path.GetFullPath(templates[0] as string));

			openFileDialog.Filter = ThermaResources.GetResourceString("dotFilter");
 
			if (openFileDialog.ShowDialog() == DialogResult.OK)
			{
				textBoxTemplate.Text = openFileDialog.FileName;
			}
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			string template = GetTemplate();

			// File.Exists is false for an empty path, so an empty text box also reaches this
			// warning and the dialog stays open.
			if (!File.Exists(template))
			{
				string s = ThermaResources.GetResourceString("errTemplateNotFound");
				string msg = string.Format(s, template);
				MessageBox.Show(msg, ThermaResources.GetAppName(), MessageBoxButtons.OK, MessageBoxIcon.Warning);

				textBoxTemplate.Focus();
				return;
			}

			// OK is set only here: Mono closes a dialog as soon as a button's DialogResult is applied.
			this.DialogResult = DialogResult.OK;
		}

		#endregion

		#region TabControl & TextBox

		private void EnableDisableOK()
		{
			// On the list tab, OK needs a selection. On the other tab it needs non-empty text,
			// whether or not that file exists.
			if (tabControlTemplates.SelectedIndex == 0)
			{
				buttonOK.Enabled = (listBoxTemplates.SelectedIndex >= 0);
				return;
			}
			buttonOK.Enabled = (textBoxTemplate.Text.Length > 0);
		}

		private void tabControlTemplates_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			EnableDisableOK();
		}

		private void textBoxTemplate_TextChanged(object sender, System.EventArgs e)
		{
			EnableDisableOK();
		}

		#endregion

		#region Resources

		private void LoadResourceStrings()
		{
			try
			{
				this.Text =							ThermaResources.GetResourceString("dlgSendToReporter");
				label1.Text =						ThermaResources.GetResourceString("dlgSendToReporterInfo");
				tabControlTemplates.TabPages[0].Text =	ThermaResources.GetResourceString("dlgSendToReporterTabIR");
				tabControlTemplates.TabPages[1].Text =	ThermaResources.GetResourceString("dlgSendToReporterTabOther");
				labelTemplate.Text =				ThermaResources.GetResourceString("dlgSendToReporterTemplate");

				buttonBrowse.Text =					ThermaResources.GetResourceString("buttonBrowse");
				buttonOK.Text =						ThermaResources.GetResourceString("buttonOK");
				buttonCancel.Text =					ThermaResources.GetResourceString("buttonCancel");
			}
			catch
			{
			}
		}

		#endregion

		/// <summary>
		/// Reuses buttonOK_Click, so a double-click is accepted only after the same existence
		/// check.
		/// </summary>
		private void listBoxTemplates_DoubleClick(object sender, System.EventArgs e)
		{
			buttonOK_Click(sender, e);
		}
	}
}
