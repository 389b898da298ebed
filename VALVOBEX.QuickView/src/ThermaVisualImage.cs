using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace VALVOBEX.QuickView
{
	/// <summary>
	/// Shows a visual (non IR) image in single image view, scaled down to fit and centred.
	/// </summary>
	public class ThermaVisualImage : Control
	{
		private Bitmap image = null;
		private string fileName = null;

		public ThermaVisualImage()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
				ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.Selectable, true);
		}

		/// <summary>
		/// Gets the file of the image shown, null when none.
		/// </summary>
		public string FileName
		{
			get
			{
				return fileName;
			}
		}

		/// <summary>
		/// Loads and shows an image file; null clears the view. The file is read into memory, so it
		/// is not kept open.
		/// </summary>
		public void ShowImage(string fileName)
		{
			if (image != null)
			{
				image.Dispose();
				image = null;
			}
			this.fileName = fileName;
			if (fileName != null)
			{
				try
				{
					using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
					using (Image img = Image.FromStream(fs))
					{
						image = new Bitmap(img);
					}
				}
				catch
				{
					image = null;
				}
			}
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.Clear(BackColor);
			if (image == null || image.Width == 0 || image.Height == 0)
				return;
			// Fits the image in the client area keeping its aspect ratio; small images keep their
			// own size.
			Rectangle client = ClientRectangle;
			float scale = Math.Min(1F, Math.Min((float)client.Width / image.Width, (float)client.Height / image.Height));
			int width = (int)(image.Width * scale);
			int height = (int)(image.Height * scale);
			e.Graphics.DrawImage(image, (client.Width - width) / 2, (client.Height - height) / 2, width, height);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			// Focus lets the mouse wheel reach this control.
			Focus();
			base.OnMouseDown(e);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && image != null)
			{
				image.Dispose();
				image = null;
			}
			base.Dispose(disposing);
		}
	}
}
