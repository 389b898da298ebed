// Stand-in for the report program that QuickView hands images to. Started as
//   Reporter.exe [/t TEMPLATE] IMAGE ...
// It opens a new report: a window naming the template (its first line is the template's title; the
// templates in Templates/ are plain text) and listing the images. When the environment variable
// QUICKVIEW_REPORT_LOG names a file, the template and each image are appended to it as lines.
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;

namespace VALVOBEX.QuickView
{
	class Reporter
	{
		[STAThread]
		static void Main(string[] args)
		{
			string template = "";
			ArrayList lines = new ArrayList();
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "/t" && i + 1 < args.Length)
				{
					template = args[++i];
					string title = File.Exists(template) ? File.ReadAllText(template).Split('\n')[0].TrimEnd('\r') : "(missing)";
					lines.Add("Template: " + template + " - " + title);
				}
				else
					lines.Add("Image: " + args[i] + (File.Exists(args[i]) ? "" : " (missing)"));
			}

			string log = Environment.GetEnvironmentVariable("QUICKVIEW_REPORT_LOG");
			if (log != null && log.Length > 0)
				File.AppendAllText(log, string.Join(Environment.NewLine, (string[])lines.ToArray(typeof(string))) + Environment.NewLine);

			Form form = new Form();
			form.Text = "Report" + (template.Length > 0 ? " - " + Path.GetFileNameWithoutExtension(template) : "");
			form.Size = new System.Drawing.Size(500, 300);
			ListBox list = new ListBox();
			list.Dock = DockStyle.Fill;
			list.Items.AddRange(lines.ToArray());
			form.Controls.Add(list);
			Application.Run(form);
		}
	}
}
