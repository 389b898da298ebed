/*
 * Renames a folder in place through a modal dialog. The constructor keeps the full path and its
 * parent directory (with a trailing separator). The Load handler fills the text box with the
 * current name, and the OK handler joins the parent with the typed name and moves the directory
 * there. The dialog closes with OK only when the name is unchanged or the move succeeds; any error
 * shows a message box and leaves the dialog open.
 */
using System;
using System.Drawing;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;

namespace VALVOBEX.QuickView
{
	public class FormRenameFolder : System.Windows.Forms.Form
	{
		/// <summary>
		/// Characters refused in a new name; the same string is appended to the error message so
		/// the user sees them.
		/// </summary>
		private const string ILLEGAL_CHARS = "\\/:*?\"<>|";
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Label labelNewFolderName;
		private System.Windows.Forms.TextBox textBoxFolder;
		private string folder;
		private string parentFolder;
		private System.ComponentModel.Container components = null;

		public FormRenameFolder(string folder)
		{
			InitializeComponent();
			this.folder = folder;
			parentFolder = Path.GetDirectoryName(folder);
			// A trailing separator lets later code build the target by plain concatenation, e.g.
			// "C:\data\old" gives parent "C:\data\" and target "C:\data\" + "new".
			if (!parentFolder.EndsWith(Path.DirectorySeparatorChar.ToString())) 
				parentFolder = parentFolder + Path.DirectorySeparatorChar;
		}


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
			this.labelNewFolderName = new System.Windows.Forms.Label();
			this.textBoxFolder = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonCancel.Location = new System.Drawing.Point(208, 56);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 3;
			this.buttonCancel.Text = "Cancel";
			// 
			// buttonOK
			// 
			this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonOK.Location = new System.Drawing.Point(120, 56);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 2;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// labelNewFolderName
			// 
			this.labelNewFolderName.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelNewFolderName.Location = new System.Drawing.Point(8, 8);
			this.labelNewFolderName.Name = "labelNewFolderName";
			this.labelNewFolderName.Size = new System.Drawing.Size(248, 16);
			this.labelNewFolderName.TabIndex = 0;
			this.labelNewFolderName.Text = "New folder name:";
			// 
			// textBoxFolder
			// 
			this.textBoxFolder.Location = new System.Drawing.Point(8, 24);
			this.textBoxFolder.Name = "textBoxFolder";
			this.textBoxFolder.Size = new System.Drawing.Size(276, 20);
			this.textBoxFolder.TabIndex = 1;
			this.textBoxFolder.Text = "";
			this.textBoxFolder.TextChanged += new System.EventHandler(this.textBoxFolder_TextChanged);
			// 
			// FormRenameFolder
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(290, 88);
			this.Controls.Add(this.textBoxFolder);
			this.Controls.Add(this.labelNewFolderName);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormRenameFolder";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Rename Folder";
			this.Load += new System.EventHandler(this.FormRenameFolder_Load);
			this.ResumeLayout(false);
		}
		#endregion

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			// The comparison ignores case, so renaming "Photos" to "photos" counts as unchanged
			// and closes with OK without moving anything.
			if (String.Compare(folder, parentFolder + textBoxFolder.Text, true) == 0) 
			{
				DialogResult = DialogResult.OK;
				return;
			}
			
			char[] invalidchars = ILLEGAL_CHARS.ToCharArray();
			string name = textBoxFolder.Text;
			if (name.IndexOfAny(invalidchars) >= 0)
			{
				textBoxFolder.Select(0, textBoxFolder.Text.Length);
				MessageBox.Show(ThermaResources.GetResourceString("errIllegalFolderChars") + "\r\n" + ILLEGAL_CHARS,
					ThermaResources.GetAppName(), MessageBoxButtons.OK, MessageBoxIcon.Error);
				// The dialog stays open after an error: only an unchanged name or a successful move
				// sets OK.
				DialogResult = DialogResult.None;
				textBoxFolder.Focus();
				return;
			}

			// Every path below keeps the dialog open unless the move itself sets OK.
			DialogResult = DialogResult.None;
			// An existing target is refused before MoveTo, and the message names the old folder.
			if (Directory.Exists(parentFolder + textBoxFolder.Text))
			{
				string msg = ThermaResources.GetResourceString("errRenameFolder");
				string message = String.Format(msg, Path.GetFileName(folder));
				MessageBox.Show(message, ThermaResources.GetAppName(), MessageBoxButtons.OK, MessageBoxIcon.Error);
				textBoxFolder.Focus();
				return;
			}

			// Each failure shows a message and leaves DialogResult at None, so the user can edit
			// the name and retry.
			try
			{
				DirectoryInfo di = new DirectoryInfo(folder);
				di.MoveTo(parentFolder + textBoxFolder.Text);
				DialogResult = DialogResult.OK;
			}
			catch (ArgumentException err)
			{
				MessageBox.Show(err.Message, ThermaResources.GetAppName(), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			catch (PathTooLongException err)
			{
				MessageBox.Show(err.Message, ThermaResources.GetAppName(), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			catch (DirectoryNotFoundException err)
			{
				MessageBox.Show(err.Message, ThermaResources.GetAppName(), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			catch (IOException err)
			{
				MessageBox.Show(err.Message, ThermaResources.GetAppName(), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			catch
			{
				// Unrecognised errors use a resource string formatted with the old folder name
				// instead of the exception text.
				string msg = ThermaResources.GetResourceString("errCreateFolderUnknown");
				string message = String.Format(msg, Path.GetFileName(folder));
				MessageBox.Show(message, ThermaResources.GetAppName(), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

		}

		private void FormRenameFolder_Load(object sender, System.EventArgs e)
		{
			LoadResourceStrings();
			textBoxFolder.Text = Path.GetFileName(folder);
			// The whole name is selected, so typing replaces it.
			textBoxFolder.SelectAll();
		}

		private void textBoxFolder_TextChanged(object sender, System.EventArgs e)
		{
			// An empty name disables OK.
			buttonOK.Enabled = textBoxFolder.Text.Length > 0;
		}
		
		/// <summary>
		/// Load the string resources from the associated assembly
		/// </summary>
		private void LoadResourceStrings()
		{
			// A failing lookup is swallowed; strings set before it stay localized, and the rest
			// keep their designer text.
			try 
			{
				this.Text = ThermaResources.GetResourceString("dlgRenameFolder");
				labelNewFolderName.Text = ThermaResources.GetResourceString("dlgRenameFolderFoldername");
				buttonOK.Text = ThermaResources.GetResourceString("buttonOK");
				buttonCancel.Text = ThermaResources.GetResourceString("buttonCancel");
			}
			catch
			{
			}
		}

	}
}
