/*
 * Lets the user pick a user-interface culture from the .resources files in a Resources folder
 * under the application's startup directory. The caller passes the current culture to the
 * constructor and reads Culture after the dialog closes. On load, the dialog first localizes its
 * own captions and then scans the folder. Each file adds one culture string to cultures and one
 * display name to the list box in the same order, so a list index is also an index into cultures.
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
	/// Summary description for FormSelectLanguage.
	/// </summary>
	public class FormSelectLanguage : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Label labelAvailableLang;
		private System.Windows.Forms.ListBox listBoxLanguages;
		private string currentCulture;

		public string Culture
		{
			get { return currentCulture; }
			set { currentCulture = value; }
		}

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Culture strings that parallel the listBoxLanguages items; AddLanguage appends to both
		/// together, so their indexes line up.
		/// </summary>
		private System.Collections.ArrayList cultures = new ArrayList();

		public FormSelectLanguage(string currentCulture)
		{
			InitializeComponent();
			this.currentCulture = currentCulture;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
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
			this.labelAvailableLang = new System.Windows.Forms.Label();
			this.listBoxLanguages = new System.Windows.Forms.ListBox();
			this.SuspendLayout();
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonCancel.Location = new System.Drawing.Point(160, 184);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 3;
			this.buttonCancel.Text = "Cancel";
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonOK.Location = new System.Drawing.Point(80, 184);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 2;
			this.buttonOK.Text = "OK";
			// 
			// labelAvailableLang
			// 
			this.labelAvailableLang.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelAvailableLang.Location = new System.Drawing.Point(8, 8);
			this.labelAvailableLang.Name = "labelAvailableLang";
			this.labelAvailableLang.Size = new System.Drawing.Size(224, 32);
			this.labelAvailableLang.TabIndex = 0;
			this.labelAvailableLang.Text = "TeldaVo QuickView is available in the following languages:";
			// 
			// listBoxLanguages
			// 
			this.listBoxLanguages.Location = new System.Drawing.Point(8, 40);
			this.listBoxLanguages.Name = "listBoxLanguages";
			this.listBoxLanguages.Size = new System.Drawing.Size(224, 134);
			this.listBoxLanguages.TabIndex = 1;
			this.listBoxLanguages.DoubleClick += new System.EventHandler(this.listBoxLanguages_DoubleClick);
			this.listBoxLanguages.SelectedIndexChanged += new System.EventHandler(this.listBoxLanguages_SelectedIndexChanged);
			// 
			// FormSelectLanguage
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(242, 216);
			this.Controls.Add(this.listBoxLanguages);
			this.Controls.Add(this.labelAvailableLang);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormSelectLanguage";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Select Language";
			this.Load += new System.EventHandler(this.FormSelectLanguage_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Captions are localized before the scan. The scan may preselect an entry, which updates
		/// currentCulture through SelectedIndexChanged.
		/// </summary>
		private void FormSelectLanguage_Load(object sender, System.EventArgs e)
		{
			LoadResourceStrings();
			FindResourceFiles();
		}

		private void FindResourceFiles()
		{
			// Look in the startup folder for resource files.
			string resourceFolder = Application.StartupPath + "\\Resources";

			if (Directory.Exists(resourceFolder))
			{
				if (!resourceFolder.EndsWith("" + Path.DirectorySeparatorChar)) 
					resourceFolder += Path.DirectorySeparatorChar;

				DirectoryInfo directory = new DirectoryInfo(resourceFolder);

				FileInfo[] files = directory.GetFiles("*.resources");

				foreach(FileInfo file in files)
				{
					AddLanguage(file.Name);
				}
			}
		}
		
		/// <summary>
		/// Expects a file name of at least 20 characters: a 10-character prefix, then the culture,
		/// then .resources. For a 25-character name ending in de-DE.resources, Substring(10, 5)
		/// yields de-DE. The comparison with currentCulture ignores case.
		/// </summary>
		private void AddLanguage(string resourceFile)
		{
			// Remove the 10-character prefix and the .resources extension
			string culture = resourceFile.Substring(10, resourceFile.Length - 10 - 10);
			cultures.Add(culture);

			bool select = false;
			if (String.Compare(currentCulture, culture, true) == 0)
			{
				select = true;
			}
		
			System.Globalization.CultureInfo cultureInfo = new System.Globalization.CultureInfo(culture);
			
			// Get rid of the part between brackets in the NativeName
			string languageName = cultureInfo.NativeName;

			// Because the test is pos > 0, a name that starts with a bracket is kept whole.
			// Otherwise Deutsch (Deutschland) becomes Deutsch, keeping its trailing space.
			int pos = languageName.IndexOf("(");
			if (pos > 0)
			{
				languageName = languageName.Substring(0, pos);
			}

			// .. and capitalize the first letter, leave the rest as is.
			int index = listBoxLanguages.Items.Add(String.Format("{0}{1}", languageName.Substring(0, 1).ToUpper(), languageName.Substring(1, languageName.Length - 1).ToLower()));
			if (select)
			{
				// Setting SelectedIndex raises SelectedIndexChanged, which stores the file's
				// spelling of the culture, for example de-DE in place of a passed de-de.
				listBoxLanguages.SelectedIndex = index;
			}
		}

		private void LoadResourceStrings()
		{
			// A failed lookup is swallowed, which leaves the designer's English captions in place.
			try
			{
				this.Text = ThermaResources.GetResourceString("dlgSelectLanguage");
				labelAvailableLang.Text = ThermaResources.GetResourceString("dlgSelectLanguageLabel");
				
				buttonOK.Text = ThermaResources.GetResourceString("buttonOK");
				buttonCancel.Text = ThermaResources.GetResourceString("buttonCancel");
			}
			catch
			{
			}
		}

		private void listBoxLanguages_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int index = listBoxLanguages.SelectedIndex;

			if (index >= 0 && index < cultures.Count)
			{
				currentCulture = cultures[index] as string;
			}
		}

		/// <summary>
		/// Closes the dialog with OK. If nothing is selected, Culture keeps its previous value.
		/// </summary>
		private void listBoxLanguages_DoubleClick(object sender, System.EventArgs e)
		{
			int index = listBoxLanguages.SelectedIndex;

			if (index >= 0 && index < cultures.Count)
			{
				currentCulture = cultures[index] as string;
			}

			this.DialogResult = DialogResult.OK;
		}
	}
}
