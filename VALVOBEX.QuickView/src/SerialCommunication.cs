using System;

namespace VALVOBEX.QuickView
{
	/// <summary>
	/// Transfers the images of a camera on the serial link through the RS232 control.
	/// </summary>
	public class SerialCommunication
	{
		private AxRS232Lib.AxRS232 rs232;

		public SerialCommunication(AxRS232Lib.AxRS232 rs232)
		{
			this.rs232 = rs232;
		}

		/// <summary>
		/// Shows the transfer dialog of the control, which copies the camera's images into destFolder.
		/// Returns false when the control is not available.
		/// </summary>
		public bool Transfer(string destFolder)
		{
			try
			{
				rs232.DefaultDestination = destFolder;
				rs232.ShowTransferDlg();
				return true;
			}
			catch
			{
				return false;
			}
		}
	}
}
