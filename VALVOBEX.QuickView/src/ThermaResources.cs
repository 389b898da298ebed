using System;
using System.Globalization;
using System.IO;
using System.Resources;
using System.Windows.Forms;

namespace VALVOBEX.QuickView
{
	/// <summary>
	/// Texts of the program in the chosen language, read from Resources\QuickView.&lt;culture&gt;.resources
	/// next to the executable.
	/// </summary>
	public class ThermaResources
	{
		// Texts of the serial camera control: its SetString key, the resource key is "rs232" + key
		static readonly string[] rs232Keys = { "Title", "Port", "Transfer", "Cancel", "Connecting", "Progress", "Done", "NoCamera", "NoPort" };

		static ResourceManager resourceManager;
		static CultureInfo culture;

		/// <summary>
		/// Loads the language stored in the registry; texts asked for later come from it.
		/// </summary>
		public static void LoadLanguage()
		{
			if (resourceManager != null)
				resourceManager.ReleaseAllResources();
			culture = new CultureInfo(ThermaRegistry.GetCulture());
			resourceManager = ResourceManager.CreateFileBasedResourceManager("QuickView", Path.Combine(Application.StartupPath, "Resources"), null);
		}

		/// <summary>
		/// Returns the text of the key in the current language; a key missing from the language file throws
		/// MissingManifestResourceException (there is no neutral file to fall back to).
		/// </summary>
		public static string GetResourceString(string key)
		{
			if (resourceManager == null)
				LoadLanguage();
			return resourceManager.GetString(key, culture);
		}

		public static string GetAppName()
		{
			return GetResourceString("appName");
		}

		/// <summary>
		/// Gives the serial camera control its texts, the folder for transferred images and the host program.
		/// </summary>
		public static void InitializeRS232Control(AxRS232Lib.AxRS232 ctl)
		{
			foreach (string key in rs232Keys)
			{
				ctl.SetString(key, GetResourceString("rs232" + key));
			}
			ctl.DefaultDestination = ThermaRegistry.GetDefaultImageFolder();
			ctl.HostApplication = Application.ExecutablePath;
		}
	}
}
