// Stand-in for the product's Windows installer: writes into the registry what that installer writes and
// ThermaRegistry reads (COM server paths, palette and samples folders), pointing at the files beside it.
// It does not register the product: the Registered flag stays as the user left it.
using System;
using System.IO;
using Microsoft.Win32;

namespace VALVOBEX.QuickView.Setup
{
	class Installer
	{
		static string dir = Path.GetDirectoryName(Path.GetFullPath(typeof(Installer).Assembly.Location));

		static void Set(RegistryKey root, string key, string name, string value)
		{
			using (RegistryKey k = root.CreateSubKey(key))
				k.SetValue(name, value);
			Console.WriteLine("{0}\\{1} {2} = {3}", root.Name, key, name, value);
		}

		static void Main()
		{
			// COM servers: the image SDK, the quick-report component (in the SDK stand-in) and the viewer
			Set(Registry.ClassesRoot, @"CLSID\{3A98C988-7C3B-4153-8739-93E74838ABA9}\InprocServer32", "", Path.Combine(dir, "MTXSDKLib.dll"));
			Set(Registry.ClassesRoot, @"CLSID\{85BD7775-686E-4D74-AA1C-DE8BA65FBE2E}\InprocServer32", "", Path.Combine(dir, "MTXSDKLib.dll"));
			Set(Registry.ClassesRoot, @"CLSID\{674F43FC-82E9-48C7-995E-30E1F8A46693}\InprocServer32", "", Path.Combine(dir, "AlroTec.dll"));
			Set(Registry.LocalMachine, @"SOFTWARE\VALVOBEX Systems\Common", "Palettes", Path.Combine(dir, "Palettes"));
			Set(Registry.LocalMachine, @"SOFTWARE\VALVOBEX Systems\TeldaVo QuickView", "Samples", Path.Combine(dir, "Samples"));
			// The PDF converter and the report program (Office version, with its templates)
			Set(Registry.ClassesRoot, @"CLSID\{59ECF9F4-B1A7-46BE-9C62-3A163E640772}\InprocServer32", "", Path.Combine(dir, "PdfConverter.exe"));
			Set(Registry.LocalMachine, @"Software\TeldaVo\Reporter 8.0", "Path", Path.Combine(dir, "Reporter.exe"));
			Set(Registry.LocalMachine, @"Software\TeldaVo\Reporter 8.0", "Templates", Path.Combine(dir, "Templates"));
			Set(Registry.LocalMachine, @"Software\TeldaVo\Reporter 8.0", "VersionType", "PRO");
		}
	}
}
