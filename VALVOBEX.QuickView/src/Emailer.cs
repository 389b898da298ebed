using System;
using System.IO;
using System.Runtime.InteropServices;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace VALVOBEX.QuickView
{
	public class Emailer
	{
		private Outlook.Application objOutlook = null;
		private Outlook.NameSpace objNamespace = null;
		private Outlook.MailItem objMail = null; 

		public Emailer()
		{

		}

		/// <summary>
		/// Activate the currently used instance of outlook or create a new one
		/// </summary>
		public bool StartOutlook()
		{
			try
			{
				//first we try to get the currently active outlook instance
				objOutlook = (Outlook.Application)Marshal.GetActiveObject("Outlook.Application");
			}
			catch (Exception)
			{
				//if no instance was found we continue here
				objOutlook = null;
			}
			if( null == objOutlook )
			{
				//no Instance running, so we create a new one
				try
				{
					// Any failure here, including opening the inbox window, makes the method
					// return false, and objOutlook may stay set.
					objOutlook = new Outlook.ApplicationClass();
					//and show it
					Outlook.MAPIFolder rootFolder =
						objOutlook.GetNamespace("MAPI").GetDefaultFolder(Outlook.OlDefaultFolders.olFolderInbox);
					rootFolder.GetExplorer(null).Display();
				}
				catch (Exception)
				{
					return false;
				}
			}
			//at this point we should either have a new or a currently running instance of outlook.
			//so this is the last control if something is missing
			if( null == objOutlook )
			{
				return false;
			}

			//now we create a new namespace
			objNamespace = objOutlook.GetNamespace("MAPI");
			//at this point we should have a full functional objOutlook instance
			if( null == objNamespace )
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// create a new mail and display the inspector
		/// </summary>
		/// <returns>true or false</returns>
		public bool CreateMail()
		{
			try
			{
				// Requires a successful StartOutlook. Without it objOutlook is null, and the
				// exception is caught so the method returns false. Display(false) opens the window
				// non-modally, so the call returns at once.
				objMail = (Outlook.MailItem) objOutlook.CreateItem(Outlook.OlItemType.olMailItem); 
				objMail.Display(false); 
			}
			catch(Exception)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Add a file as an attachment to the mail that is opened by the createMail method
		/// </summary>
		/// <param name="filename"></param>
		/// <returns></returns>
		public bool AddAttachment(string filename)
		{
			if( null == objMail )
			{
				return false;
			}

			// The attachment is shown under the file name without its directory.
			string name = Path.GetFileName(filename);
			try
			{
				object objType = Outlook.OlAttachmentType.olByValue;	//file is attached by value
				object objPosition = 1;
				objMail.Attachments.Add( filename, objType, objPosition, name);
			}
			catch (Exception)
			{
				return false;
			}

			return true;
		}
	}
}
