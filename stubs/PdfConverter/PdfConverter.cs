// Stand-in for the PDF converter COM server whose path ThermaRegistry.GetNeeviaPath reads
// (HKCR CLSID\{59ECF9F4-B1A7-46BE-9C62-3A163E640772}\InprocServer32). Started as
//   PdfConverter.exe INPUT OUTPUT.pdf
// INPUT is a printed document (PostScript, as a PrintDocument printed to a file writes it). It is handed
// on to Ghostscript (Debian package ghostscript), which writes it as the PDF file OUTPUT.
// Exit code 0 when OUTPUT was written, 1 otherwise.
using System;
using System.Diagnostics;
using System.IO;

namespace VALVOBEX.QuickView
{
	class PdfConverter
	{
		static int Main(string[] args)
		{
			if (args.Length != 2 || !File.Exists(args[0]))
			{
				Console.Error.WriteLine("usage: PdfConverter.exe INPUT OUTPUT.pdf");
				return 1;
			}
			try
			{
				string output = Path.GetFullPath(args[1]);
				File.Delete(output);
				ProcessStartInfo gs = new ProcessStartInfo("gs", string.Format(
					"-q -dNOPAUSE -dBATCH -sDEVICE=pdfwrite \"-sOutputFile={0}\" \"{1}\"",
					output.Replace("%", "%%"), Path.GetFullPath(args[0])));
				gs.UseShellExecute = false;
				Process p = Process.Start(gs);
				p.WaitForExit();
				if (p.ExitCode == 0 && File.Exists(output))
					return 0;
				Console.Error.WriteLine("PDF not written: " + output);
			}
			catch (Exception e)
			{
				Console.Error.WriteLine(e.Message);
			}
			return 1;
		}
	}
}
