/*
 * Stores the viewer's per-user preferences as values under one Settings key in HKEY_CURRENT_USER,
 * reads a few machine-wide folder paths from HKEY_LOCAL_MACHINE, and looks up COM server paths and
 * file type names in HKEY_CLASSES_ROOT. Most accessors come as static pairs: the getter opens the
 * key read-only and falls back to a coded default when the key, the value or the expected type is
 * missing, sometimes clamping the result; the setter opens the key writable, creating it if
 * absent. Registry errors are swallowed by empty catch blocks, so getters return defaults and
 * setters silently do nothing; only argument checks placed before a try reach the caller. The
 * instance keeps a shortcut list that CountShortcuts reloads from the registry and GetShortcut
 * indexes, so CountShortcuts must run first and again after SetShortcut or ClearShortcuts.
 */
using System;
using System.IO;
using Microsoft.Win32;
using System.Globalization;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace VALVOBEX.QuickView
{
    /// <summary> Class reading and writing current user settings from the registry</summary>
    public class ThermaRegistry
    {
        #region Registry key names

        /// <summary>
        /// These four paths are looked up under HKEY_CLASSES_ROOT; by COM convention the unnamed
        /// default value of an InprocServer32 key holds the file path of the in-process server,
        /// which the matching Get...Path methods return.
        /// </summary>
        private const string REGKEY_MTXSDK      = @"CLSID\{3A98C988-7C3B-4153-8739-93E74838ABA9}\InprocServer32";
        private const string REGKEY_MTXQUICKIE  = @"CLSID\{85BD7775-686E-4D74-AA1C-DE8BA65FBE2E}\InprocServer32";
        private const string REGKEY_NEEVIA      = @"CLSID\{59ECF9F4-B1A7-46BE-9C62-3A163E640772}\InprocServer32";
        private const string REGKEY_ALROTEC  = @"CLSID\{674F43FC-82E9-48C7-995E-30E1F8A46693}\InprocServer32";
        private const string REGKEY_T3_MAP      = @"SOFTWARE\VALVOBEX Systems\TeldaVo Connect\Map";
        private const string REGKEY_VALVOBEX_COMMON = @"SOFTWARE\VALVOBEX Systems\Common";

        /// <summary>
        /// The QuickView path is opened under HKEY_LOCAL_MACHINE by GetSamplesPath, while the
        /// Shortcuts and Settings paths below it are opened under HKEY_CURRENT_USER, so the same
        /// relative path can point to two different hives.
        /// </summary>
        private const string REGKEY_TELDAVO_QUICKVIEW = @"SOFTWARE\VALVOBEX Systems\TeldaVo QuickView";
        private const string REGKEY_SHORTCUTS           = @"SOFTWARE\VALVOBEX Systems\TeldaVo QuickView\Shortcuts";
        private const string REGKEY_SETTINGS            = @"SOFTWARE\VALVOBEX Systems\TeldaVo QuickView\Settings";

        /// <summary>
        /// Value names inside the Settings key; boolean settings are written as DWORD 1 or 0, and
        /// their getters count only an exact 1 as true.
        /// </summary>
        private const string REGKEY_SHOWCAMERACONNECTED = "ShowCamCo";
        private const string REGKEY_CULTURE             = "Culture";
        private const string REGKEY_SORTBY              = "SortBy";
        private const string REGKEY_DEFAULTFOLDER       = "ImageFolder";
        private const string REGKEY_APPENDDATE          = "AppendDate";
        private const string REGKEY_AUTOSTART           = "Autostart";
        private const string REGKEY_TUNIT               = "Tunit";
        private const string REGKEY_DUNIT               = "Dunit";
        private const string REGKEY_WINDOWSTATE         = "WindowState";
        private const string REGKEY_VIEWTYPE            = "View";
        /// <summary>
        /// x1 and y1 hold the window's left and top, but x2 and y2 hold its width and height rather
        /// than a right or bottom edge, as SetWindowRect writes them and GetWindowRect reads them.
        /// </summary>
        private const string REGKEY_WINDOWPOSX1         = "x1";            
        private const string REGKEY_WINDOWPOSY1         = "y1";            
        private const string REGKEY_WINDOWPOSX2         = "x2";            
        private const string REGKEY_WINDOWPOSY2         = "y2";
        private const string REGKEY_SPLITTERPOS         = "split";
        private const string REGKEY_WINDOWSIZE          = "WindowSize";
        private const string REGKEY_PALETTES            = "Palettes";
        private const string REGKEY_FOLDER              = "Folder";
        private const string REGKEY_SAMPLES             = "Samples";
        private const string REGKEY_FILESCOPIED         = "FilesCopied";
        private const string REGKEY_REGISTERED          = "Registered";
        private const string REGKEY_AUTOSAVE            = "AutoSave";

        #endregion
        
        #region Nested class ShortCut

        /// <summary> Nested class, stores "root" shortcuts </summary>
        public struct ShortCut
        {
            /// <summary>
            /// Both fields are set only by the constructor and exposed read-only, so a ShortCut
            /// cannot change after it is built; a default-constructed struct has null for both.
            /// </summary>
            private string displayName;
            private string path;

            /// <summary>
            /// displayName is the registry value name and path is its data, as CountShortcuts
            /// builds them.
            /// </summary>
            public ShortCut(string displayName, string path)
            {
                this.displayName = displayName;
                this.path = path;
            }

            public string DisplayName
            {
                get {return (displayName);}
            }

            public string Path
            {
                get {return (path);}
            }
        }

        #endregion

        #region Constants

        /// <summary>
        /// These stored numbers are this class's own encoding, not the numeric values of the
        /// FormWindowState enum; GetWindowState and SetWindowState translate between the two with
        /// explicit switches.
        /// </summary>
        private const int MIN_STATE = 1;    // Corresponds to FormWindowState.Minimized
        private const int MAX_STATE = 2;    // Corresponds to FormWindowState.Maximized
        private const int NORMAL_STATE = 3; // Corresponds to FormWindowState.Normal
        
        /// <summary>
        /// The public unit codes are also the only values SetTemperatureUnit accepts and
        /// GetTemperatureUnit returns.
        /// </summary>
        public const int TUNIT_CELSIUS      = 0;
        public const int TUNIT_FAHRENHEIT   = 1;
        public const int TUNIT_KELVIN       = 2;

        /// <summary>
        /// Distance codes are validated the same way: only 0 and 1 are accepted on write or kept on
        /// read.
        /// </summary>
        public const int DUNIT_METER = 0;
        public const int DUNIT_FEET  = 1;

        #endregion

        #region Data Members

        /// <summary>
        /// Cache filled by CountShortcuts and read by GetShortcut; it holds boxed ShortCut structs,
        /// so reads need the cast in GetShortcut.
        /// </summary>
        ArrayList shortcuts = new ArrayList();
        ArrayList cameras   = new ArrayList();

        #endregion

        #region Constructor

        /// <summary> Constructor </summary>
        public ThermaRegistry() {}

        #endregion

        #region static functions

        /// <summary> Query the registry about "Show Camera Connected" </summary>
        /// <returns> Return true if "Show Camera Connected" is enabled </returns>
        public static bool GetShowCameraConnected()
        {
            // Missing key or value leaves 1, so the option is on by default.
            int defaultValue = 1;

            int showCameraConnected = defaultValue;
            try
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(REGKEY_SETTINGS);
                if (key!=null) 
                {
                    // If the stored value is not a DWORD the unboxing cast throws and the catch
                    // keeps the default; any stored number other than 1, for example 2, reads as
                    // false.
                    showCameraConnected = (int)key.GetValue(REGKEY_SHOWCAMERACONNECTED, defaultValue);
                    key.Close();
                }
            }
            catch
            {
            }
            return (showCameraConnected == 1);
        }

        /// <summary> Enables or disables 'Show Camera Connected' depending on the show parameter </summary>
        public static void SetShowCameraConnected(bool show)
        {
            try
            {
                // Opening with write access first and only then creating the key means an existing
                // Settings key is reused and a missing one is made on first save.
                RegistryKey key = Registry.CurrentUser.OpenSubKey(REGKEY_SETTINGS, true);
                if (key==null) 
                {
                    key = Registry.CurrentUser.CreateSubKey(REGKEY_SETTINGS);
                    if (key==null) return;
                }
                // The boolean is stored as DWORD 1 or 0 so the getter's comparison with 1
                // round-trips it.
                key.SetValue(REGKEY_SHOWCAMERACONNECTED, show ? 1 : 0);
                key.Close();
            }
            catch
            {
            }
        }

        /// <summary> Get the auto start (with Windows) setting </summary>
        /// <returns> Returns true if autostart is enabled </returns>
        public static bool GetAutoStart()
        {
            // Autostart reads as enabled when nothing has been stored yet.
            int defaultValue = 1;
            int autoStart = defaultValue;
            try
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(REGKEY_SETTINGS);
                if (key!=null) 
                {
                    // Only the stored preference is read here; a non-DWORD value throws on the
                    // cast and leaves the default of 1.
                    autoStart = (int)key.GetValue(REGKEY_AUTOSTART, defaultValue);
                    key.Close();
                }
            }
            catch
            {
            }
            return (autoStart == 1);
        }

        /// <summary> Sets auto start depending on the "start" parameter </summary>
        public static void SetAutoStart(bool start)
        {
            try
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(REGKEY_SETTINGS, true);
                if (key==null) 
                {
                    key = Registry.CurrentUser.CreateSubKey(REGKEY_SETTINGS);
                    if (key==null) return;
                }
                key.SetValue(REGKEY_AUTOSTART, start ? 1 : 0);
                key.Close();
            }
            catch
            {
            }
        }

        /// <summary> Get the default image folder </summary>
        /// <returns> Returns the default image folder </returns>
        public static string GetDefaultImageFolder()
        {
            // The fallback is the current user's My Pictures folder as reported by the platform.
            string defaultFolder = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
            string imageFolder = defaultFolder;
            try
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(REGKEY_SETTINGS);
                if (key!=null) 
                {
                    // A value that exists but is not a string makes the cast throw, which leaves
                    // the My Pictures default.
                    imageFolder = (string)key.GetValue(REGKEY_DEFAULTFOLDER, defaultFolder);
                    key.Close();
                }
            }
            catch
            {
            }
            return (imageFolder);
        }

        /// <summary> Set the default image folder </summary>
        public static void SetDefaultImageFolder(string folder)
        {
            // A null folder is rejected before the try block with ArgumentOutOfRangeException, so
            // this check, unlike registry errors, reaches the caller.
            if (folder == null) throw new ArgumentOutOfRangeException();
            try
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(REGKEY_SETTINGS, true);
                if (key==null) 
                {
                    key = Registry.CurrentUser.CreateSubKey(REGKEY_SETTINGS);
                    if (key==null) return;
                }
                key.SetValue(REGKEY_DEFAULTFOLDER, folder);
                key.Close();
            }
            catch
            {
            }
        }

        /// <summary> Query the registry about "append date to file name" status </summary>
        /// <returns> Return true if "append date to file name" is enabled </returns>
        public static bool GetAppendDate()
        {
            // The same variable serves as the default, so a missing key or value yields true.
            int appendDate = 1;
            try
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(REGKEY_SETTINGS);
                if (key!=null) 
                {
                    // Only an exact stored 1 enables the option; 0 or any other number disables
                    // it.
                    appendDate = (int)key.GetValue(REGKEY_APPENDDATE, 1);
                    key.Close();
                }
            }
            catch
            {
            }
            return (appendDate == 1);
        }

        /// <summary> Enables or disables 'append date to file name' </summary>
        public static void SetAppendDate(bool append)
        {
            try
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(REGKEY_SETTINGS, true);
                if (key==null) 
                {
                    key = Registry.CurrentUser.CreateSubKey(REGKEY_SETTINGS);
                    if (key==null) return;
                }
                key.SetValue(REGKEY_APPENDDATE, append ? 1 : 0);
                key.Close();
            }
            catch
            {
            }
        }

        /// <summary> Get the culture string </summary>
        /// <returns> Returns the culture </returns>
        public static string GetCulture()
        {
            // Used when the Settings key or the Culture value is missing, or the value is not a
            // string.
            string defaultCulture = "en-US";
            string culture = defaultCulture;
            try
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(REGKEY_SETTINGS);
                if (key!=null) 
                {
                    culture = (string)key.GetValue(REGKEY_CULTURE, defaultCulture);
                    key.Close();
                }
            }
            catch
            {
            }
            return (culture);
        }

        /// <summary> Set the culture string </summary>
        public static void SetCulture(string culture)
        {
            // Null is rejected with ArgumentOutOfRangeException before any registry access; an
            // unparseable culture name is stored as given.
            if (culture == null) throw new ArgumentOutOfRangeException();
            try
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(REGKEY_SETTINGS, true);
                if (key==null) 
                {
                    key = Registry.CurrentUser.CreateSubKey(REGKEY_SETTINGS);
                    if (key==null) return;
                }
                key.SetValue(REGKEY_CULTURE, culture);
                key.Close();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns a TUNIT code; the default depends on the current culture's language, so an unset
        /// value can read differently on different machines.
        /// </summary>
        public static int GetTemperatureUnit()
        {
            int defaultValue = TUNIT_CELSIUS;
            // The case-insensitive comparison with the three-letter language name matches every
            // English culture, for example en-US and en-GB alike, making Fahrenheit their default.
            if (string.Compare(CultureInfo.CurrentCulture.ThreeLetterISOLanguageName, "eng", true)==0)
                defaultValue = TUNIT_FAHRENHEIT;
            
            int tunit = defaultValue;
            try
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(REGKEY_SETTINGS);
                if (key!=null) 
                {
                    tunit = (int)key.GetValue(REGKEY_TUNIT, defaultValue);
                    key.Close();
                }
            }
            catch
            {
            }

            // An out-of-range stored number, for example 5, becomes Celsius rather than the
            // culture default computed above.
            if (tunit != TUNIT_CELSIUS && tunit != TUNIT_FAHRENHEIT && tunit != TUNIT_KELVIN)
                tunit = TUNIT_CELSIUS;

            return (tunit);  
        }

        /// <summary>
        /// Stores a TUNIT code; anything else throws ArgumentOutOfRangeException to the caller
        /// before the registry is touched.
        /// </summary>
        public static void SetTemperatureUnit(int tunit)
        {
            if (tunit != TUNIT_CELSIUS && tunit != TUNIT_FAHRENHEIT && tunit != TUNIT_KELVIN)
                throw new ArgumentOutOfRangeException();

            try
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(REGKEY_SETTINGS, true);
                if (key==null) 
                {
                    key = Registry.CurrentUser.CreateSubKey(REGKEY_SETTINGS);
                    if (key==null) return;
                }
                key.SetValue(REGKEY_TUNIT, tunit);
                key.Close();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns a DUNIT code, defaulting to feet for English-language cultures and to meters
        /// otherwise.
        /// </summary>
        public static int GetDistanceUnit()
        {
            int defaultValue = DUNIT_METER;
            if (string.Compare(CultureInfo.CurrentCulture.ThreeLetterISOLanguageName, "eng", true)==0)
                defaultValue = DUNIT_FEET;
            
            int dunit = defaultValue;
            try
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(REGKEY_SETTINGS);
                if (key!=null) 
                {
                    dunit = (int)key.GetValue(REGKEY_DUNIT, defaultValue);
                    key.Close();
                }
            }
            catch
            {
            }

            // A stored value outside 0 and 1, for example 3, is replaced by meters, not by the
            // culture-based default.
            if (dunit != DUNIT_FEET && dunit != DUNIT_METER)
                dunit = DUNIT_METER;

            return (dunit);  
        }

        /// <summary>
        /// Only DUNIT_METER or DUNIT_FEET may be stored; the check runs outside the try so the
        /// exception is not swallowed.
        /// </summary>
        public static void SetDistanceUnit(int dunit)
        {
            if (dunit != DUNIT_FEET && dunit != DUNIT_METER)
                throw new ArgumentOutOfRangeException();

            try
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(REGKEY_SETTINGS, true);
                if (key==null) 
                {
                    key = Registry.CurrentUser.CreateSubKey(REGKEY_SETTINGS);
                    if (key==null) return;
                }
                key.SetValue(REGKEY_DUNIT, dunit);
                key.Close();
            }
            catch
            {
            }
        }

        /// <summary> Query the "Registered" registry flag </summary>
        public static bool IsRegistered()
        {
            bool registered = false;
            try
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(REGKEY_SETTINGS);
                if (key!=null) 
                {
                    // GetValue without a default returns null when the value is absent, and
                    // calling ToString on null then throws into the catch, so an absent flag reads
                    // as false; the key is closed before the comparison.
                    object value = key.GetValue(REGKEY_REGISTERED);
                    key.Close();
                    // Comparing the text form accepts a DWORD 1 or a string "1" alike, while 0 or
                    // any other text gives false.
                    registered = ( value.ToString() == "1" );
                }
            }
            catch
            {
            }
            return registered;
        }

        /// <summary> Query the "AutoSave" registry flag </summary>
        public static bool AutoSave()
        {
            bool autoSave = false;
            try
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(REGKEY_SETTINGS);
                if (key!=null) 
                {
                    // The same text comparison applies: an absent value throws into the catch and
                    // yields false, and only "1" in either type gives true.
                    object value = key.GetValue(REGKEY_AUTOSAVE);
                    key.Close();
                    autoSave = ( value.ToString() == "1" );
                }
            }
            catch
            {
            }
            return autoSave;
        }

        /// <summary> Get the path of the palette folder </summary>
        public static string GetPalettePath()
        {
            string palettePath = string.Empty;
            try
            {
                // Read from HKEY_LOCAL_MACHINE, so the path is shared by all users; an empty
                // string means the key or value is missing or unreadable.
                RegistryKey key = Registry.LocalMachine.OpenSubKey(REGKEY_VALVOBEX_COMMON);
                if (key!=null) 
                {
                    palettePath = (string)key.GetValue(REGKEY_PALETTES, string.Empty);
                    key.Close();
                }
            }
            catch
            {
            }
            return (palettePath);
        }

        /// <summary> Get the path of the samples folder </summary>
        public static string GetSamplesPath()
        {
            string samplesPath = string.Empty;
            try
            {
                // The samples path lives in the machine-wide QuickView key, not in the per-user
                // Settings key.
                RegistryKey key = Registry.LocalMachine.OpenSubKey(REGKEY_TELDAVO_QUICKVIEW);
                if (key!=null) 
                {
                    samplesPath = (string)key.GetValue(REGKEY_SAMPLES, string.Empty);
                    key.Close();
                }
            }
            catch
            {
            }
            return (samplesPath);
        }

        /// <summary> Query if sample files are copied (the user has answered yes and sample files where copied) </summary>
        public static bool GetSampleFilesCopied()
        {
            // Defaults to 0, so the flag reads false until SetSampleFilesCopied(true) has stored a
            // 1.
            int sampleFilesCopied = 0;
            try
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(REGKEY_SETTINGS);
                if (key!=null) 
                {
                    sampleFilesCopied = (int)key.GetValue(REGKEY_FILESCOPIED, 0);
                    key.Close();
                }
            }
            catch
            {
            }
            return (sampleFilesCopied == 1);
        }

        /// <summary> Set whether sample files are copied </summary>
        public static void SetSampleFilesCopied(bool sampleFilesCopied)
        {
            try
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(REGKEY_SETTINGS, true);
                if (key==null) 
                {
                    key = Registry.CurrentUser.CreateSubKey(REGKEY_SETTINGS);
                    if (key==null) return;
                }
                key.SetValue(REGKEY_FILESCOPIED, sampleFilesCopied ? 1 : 0);
                key.Close();
            }
            catch
            {
            }
        }
        #endregion

        #region Public functions

        /// <summary>Reads the shortcuts from the registry and returns their count</summary>
        public int CountShortcuts()
        {
            // The cached list is emptied first, so a missing key or a failure part-way leaves only
            // the entries read before it, and the returned count matches the cache.
            shortcuts.Clear();
            try
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(REGKEY_SHORTCUTS);
                if (key==null) return 0;

                // Each value in the Shortcuts key is one shortcut: the value name becomes the
                // display name and the string data becomes the path.
                string[] names      = key.GetValueNames();
                foreach (string name in names)
                {
                    // A value that is not a string makes the cast throw, which ends the loop in
                    // the catch with the shortcuts collected so far.
                    string path = (string)key.GetValue(name, "");
                    // Entries with empty data are skipped, so they are neither counted nor
                    // reachable through GetShortcut.
                    if (path.Length>0)
                    {
                        ShortCut sc = new ShortCut(name, path);
                        shortcuts.Add(sc);
                    }
                }
                key.Close();
            }
            catch
            {
            }
            return shortcuts.Count;
        }

        /// <summary>Gets the shortcut at index</summary>
        public ShortCut GetShortcut(int index)
        {
            // The index is checked against the cache built by the last CountShortcuts call, not
            // against the registry; for a cache of 3, valid indexes are 0 to 2.
            if (index < 0 || index >= shortcuts.Count)
                throw new ArgumentOutOfRangeException("index", index, "Must be value between 0 and " + shortcuts.Count.ToString());

            return (ThermaRegistry.ShortCut)shortcuts[index];
        }

        /// <summary>Stores a shortcut in the registry</summary>
        public void SetShortcut(string displayName, string path)
        {
            // Both arguments must be non-null; an empty displayName is allowed and writes the
            // key's unnamed default value.
            if (displayName == null || path == null)
                throw new ArgumentNullException();

            try
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(REGKEY_SHORTCUTS, true);
                // CreateSubKey's result is used without a null check; a failure there ends up in
                // the catch.
                if (key==null) key = Registry.CurrentUser.CreateSubKey(REGKEY_SHORTCUTS);
                // The display name is the value name, so storing a name that already exists
                // overwrites its path instead of adding a duplicate.
                key.SetValue(displayName, path);
                key.Close();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Writes the flag read by IsRegistered as DWORD 1 or 0; although an instance method, it
        /// uses no instance state.
        /// </summary>
        public void SetRegistered(bool bRegistered)
        {
            try
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(REGKEY_SETTINGS, true);
                if (key==null) key = Registry.CurrentUser.CreateSubKey(REGKEY_SETTINGS);
                if (key!=null)
                {
                    if (bRegistered==true)
                    {
                        key.SetValue(REGKEY_REGISTERED, 1);
                    }
                    else
                    {
                        key.SetValue(REGKEY_REGISTERED, 0);
                    }
                    key.Close();
                }
            }
            catch
            {
            }
        }

        /// <summary>Clear all shortcuts</summary>
        public void ClearShortcuts()
        {
            try
            {
                // Deleting and recreating the key removes every shortcut value at once;
                // DeleteSubKey throws when the key is missing or has subkeys, and the catch then
                // skips the recreate as well.
                Registry.CurrentUser.DeleteSubKey(REGKEY_SHORTCUTS);
                // The in-memory list is not touched, so CountShortcuts must be called to see the
                // empty set.
                Registry.CurrentUser.CreateSubKey(REGKEY_SHORTCUTS);
            }
            catch
            {
            }
        }

        /// <summary>Get COM-Class path for the Neevia OCX</summary>
        /// <returns>Returns the path of the COM server</returns>
        public static string GetNeeviaPath()
        {
            // Starts empty, but the as-cast below yields null when the key exists and its default
            // value is absent or not a string, so callers can get either.
            string neeviaPath = string.Empty;
            try
            {
                RegistryKey key = Registry.ClassesRoot.OpenSubKey(REGKEY_NEEVIA, false);
                if (key!=null) 
                {
                    // An empty name passed to GetValue reads the key's unnamed default value.
                    neeviaPath = key.GetValue("") as string;
                    key.Close();
                }
            }
            catch
            {
            }
            return (neeviaPath);
        }

        /// <summary>Get COM-Class path for the MtxSdk.DLL</summary>
        /// <returns>Returns the path of the COM server</returns>
        public static string GetMtxSdkPath()
        {
            // Same lookup as GetNeeviaPath with another CLSID path: empty if the key is missing,
            // null if its default value is missing or not a string.
            string mtxSdkPath = string.Empty;
            try
            {
                RegistryKey key = Registry.ClassesRoot.OpenSubKey(REGKEY_MTXSDK, false);
                if (key!=null) 
                {
                    mtxSdkPath = key.GetValue("") as string;
                    key.Close();
                }
            }
            catch
            {
            }
            return (mtxSdkPath);
        }

        /// <summary>Get COM-Class path for the MtxQuickie</summary>
        /// <returns>Returns the path of the COM server</returns>
        public static string GetMtxQuickiePath()
        {
            // Uses the same pattern: empty string for a missing key, null for a missing or
            // non-string default value.
            string mtxQuickiePath = string.Empty;
            try
            {
                RegistryKey key = Registry.ClassesRoot.OpenSubKey(REGKEY_MTXQUICKIE, false);
                if (key!=null) 
                {
                    mtxQuickiePath = key.GetValue("") as string;
                    key.Close();
                }
            }
            catch
            {
            }
            return (mtxQuickiePath);
        }

        /// <summary>Get COM-Class path for the AlroTec</summary>
        /// <returns>Returns the path of the COM server</returns>
        public static string GetAlroTecPath()
        {
            // The default value of this InprocServer32 key is read; the result is empty when the
            // key is absent and null when the value is.
            string alroTecPath = string.Empty;
            try
            {
                RegistryKey key = Registry.ClassesRoot.OpenSubKey(REGKEY_ALROTEC, false);
                if (key!=null) 
                {
                    alroTecPath = key.GetValue("") as string;
                    key.Close();
                }
            }
            catch
            {
            }
            return (alroTecPath);
        }

        /// <summary>
        /// Maps the stored code back to FormWindowState; the mapping does not rely on the enum's
        /// numeric values.
        /// </summary>
        public static FormWindowState GetWindowState()
        {
            int defaultState = NORMAL_STATE;
            int windowState = defaultState;
            try
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(REGKEY_SETTINGS);
                if (key!=null) 
                {
                    // A missing value gives NORMAL_STATE; a non-DWORD value throws on the cast and
                    // leaves it as well.
                    windowState = (int)key.GetValue(REGKEY_WINDOWSTATE, defaultState);
                    key.Close();
                }
            }
            catch
            {
            }

            FormWindowState state;
            switch (windowState)
            {
                case MIN_STATE:     state = FormWindowState.Minimized; break;
                case MAX_STATE:     state = FormWindowState.Maximized; break;
                case NORMAL_STATE:  state = FormWindowState.Normal; break;
                // Unknown codes, for example 0 or 7, restore a normal window.
                default:            state = FormWindowState.Normal; break; 

            }
            return (state);
        }
        
        /// <summary>
        /// Translates the form state into this class's own codes 1 to 3 before storing it; an
        /// undefined enum value is saved as normal.
        /// </summary>
        public static void SetWindowState(FormWindowState formWindowState)
        {
            int windowState;
            switch (formWindowState)
            {
                case FormWindowState.Minimized:     windowState = MIN_STATE; break;
                case FormWindowState.Maximized:     windowState = MAX_STATE; break;
                case FormWindowState.Normal:        windowState = NORMAL_STATE; break;
                default:                            windowState = NORMAL_STATE; break; 
            }
            try
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(REGKEY_SETTINGS, true);
                if (key==null) 
                {
                    key = Registry.CurrentUser.CreateSubKey(REGKEY_SETTINGS);
                    if (key==null) return;
                }
                key.SetValue(REGKEY_WINDOWSTATE, windowState);
                key.Close();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns the stored splitter position, with 152 used when nothing usable is stored.
        /// </summary>
        public static int GetSplitterPos()
        {
            const int defaultValue = 152;
            int splitterPos = defaultValue;
            try
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(REGKEY_SETTINGS);
                if (key!=null) 
                {
                    splitterPos = (int)key.GetValue(REGKEY_SPLITTERPOS, defaultValue);
                    key.Close();
                }
            }
            catch
            {
            }

            // Positions of 10 or less count as unusable: a stored 8 returns 152, while 11 is
            // returned as is.
            if (splitterPos <= 10)
                splitterPos = defaultValue;
            return (splitterPos);
        }
        
        /// <summary>
        /// No range check is done here; a small value is stored and then replaced by the default on
        /// the next read.
        /// </summary>
        public static void SetSplitterPos(int splitterPos)
        {
            try
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(REGKEY_SETTINGS, true);
                if (key==null) 
                {
                    key = Registry.CurrentUser.CreateSubKey(REGKEY_SETTINGS);
                    if (key==null) return;
                }
                key.SetValue(REGKEY_SPLITTERPOS, splitterPos);
                key.Close();
            }
            catch
            {
            }
        }
        
        /// <summary>
        /// Returns the stored sort code unchecked, defaulting to 2; meaning and range of the codes
        /// are left to the caller.
        /// </summary>
        public static int GetSortBy()
        {
            int defaultValue = 2;
            int sortBy = defaultValue;
            try
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(REGKEY_SETTINGS);
                if (key!=null) 
                {
                    sortBy = (int)key.GetValue(REGKEY_SORTBY, defaultValue);
                    key.Close();
                }
            }
            catch
            {
            }
            return (sortBy);
        }
        
        /// <summary>
        /// Stores any integer as given; GetSortBy returns it back without validation.
        /// </summary>
        public static void SetSortBy(int sortBy)
        {
            try
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(REGKEY_SETTINGS, true);
                if (key==null) 
                {
                    key = Registry.CurrentUser.CreateSubKey(REGKEY_SETTINGS);
                    if (key==null) return;
                }
                key.SetValue(REGKEY_SORTBY, sortBy);
                key.Close();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Rebuilds the saved window bounds from four DWORDs, defaulting to an 800 by 600 window at
        /// 10,10.
        /// </summary>
        public static Rectangle GetWindowRect()
        {
            const int defaultPosX1 = 10;
            const int defaultPosY1 = 10;
            const int defaultWidth = 800;
            const int defaultHeight = 600;
            int posX1   = defaultPosX1;           
            int posY1   = defaultPosY1;           
            int width   = defaultWidth;           
            int height  = defaultHeight;
            try
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(REGKEY_SETTINGS);
                if (key!=null) 
                {
                    // Values are read in order and a cast failure stops the sequence, so earlier
                    // reads survive: if x1 reads 50 and y1 is not a DWORD, the result is 50,10
                    // with size 800 by 600.
                    posX1   = (int)key.GetValue(REGKEY_WINDOWPOSX1, defaultPosX1);
                    posY1   = (int)key.GetValue(REGKEY_WINDOWPOSY1, defaultPosY1);
                    width   = (int)key.GetValue(REGKEY_WINDOWPOSX2, defaultWidth);
                    height  = (int)key.GetValue(REGKEY_WINDOWPOSY2, defaultHeight);
                    key.Close();
                }
            }
            catch
            {
            }
            // Left, top, width and height are clamped to zero or more.
            posX1 = Math.Max(0, posX1);
            // A negative stored top, for example -8, becomes 0 here.
            posY1 = Math.Max(0, posY1);
            // Zero is the lower bound for size too, so a window can come back with zero width or
            // height.
            width = Math.Max(0, width);
            height = Math.Max(0, height);
            return new Rectangle(posX1, posY1, width, height);
        }

        /// <summary>
        /// Saves left and top as x1 and y1 and width and height as x2 and y2, matching what
        /// GetWindowRect reads.
        /// </summary>
        public static void SetWindowRect(Rectangle windowRect)
        {
            try
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(REGKEY_SETTINGS, true);
                if (key==null) 
                {
                    key = Registry.CurrentUser.CreateSubKey(REGKEY_SETTINGS);
                    if (key==null) return;
                }
                key.SetValue(REGKEY_WINDOWPOSX1, windowRect.Left);
                key.SetValue(REGKEY_WINDOWPOSY1, windowRect.Top);
                key.SetValue(REGKEY_WINDOWPOSX2, windowRect.Width); 
                key.SetValue(REGKEY_WINDOWPOSY2, windowRect.Height);
                key.Close();
            }
            catch
            {
            }
        }
        
        /// <summary>
        /// Resolves a file extension to its registered type description through two
        /// HKEY_CLASSES_ROOT lookups; an empty string means any link in the chain is missing.
        /// </summary>
        public static string GetExtensionType(string extension)
        {
            string type = string.Empty;
            // A null extension throws ArgumentNullException before the try; the extension is used
            // as a key name, so it is expected to include its leading dot.
            if (extension==null) throw new ArgumentNullException(); 
            try
            {
                RegistryKey extensionKey = Registry.ClassesRoot.OpenSubKey(extension, false);
                if (extensionKey!=null) 
                {
                    // The default value of the extension key names a class key, for example ".abc"
                    // naming "abcfile".
                    string keyName = (string)extensionKey.GetValue("");
                    if (keyName!=null)  
                    {
                        RegistryKey fileTypeKey = Registry.ClassesRoot.OpenSubKey(keyName, false);
                        if (fileTypeKey!=null)
                        {
                            // The class key's default value is the readable type name returned, so
                            // ".abc" yields whatever text "abcfile" stores there.
                            string typeName = (string)fileTypeKey.GetValue("");
                            if (typeName!=null)
                                type = typeName;
                            fileTypeKey.Close();
                        }
                    }
                    extensionKey.Close();
                }
            }
            catch
            {
            }
            return type;
        }

        /// <summary> Get default folder </summary>
        public static string GetFolder()
        {
            // An empty string is returned when the key or the Folder value is absent, or the value
            // is not a string.
            string folder = string.Empty;

            try
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(REGKEY_SETTINGS);
                if (key!=null) 
                {
                    folder = (string)key.GetValue(REGKEY_FOLDER, "");
                    key.Close();
                }
            }
            catch
            {
            }
            return (folder);
        }

        /// <summary> Set default folder </summary>
        public static void SetFolder(string folder)
        {
            try
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(REGKEY_SETTINGS, true);
                if (key==null) 
                {
                    key = Registry.CurrentUser.CreateSubKey(REGKEY_SETTINGS);
                    if (key==null) return;
                }
                // A null folder makes SetValue throw, which the catch swallows, so nothing is
                // stored.
                key.SetValue(REGKEY_FOLDER, folder);
                key.Close();
            }
            catch
            {
            }
        }

        /// <summary> Get view type </summary>
        public static int GetViewType()
        {
            // The valid range is taken from ThumbnailView's VIEW_SMALL to VIEW_SINGLEIMAGE values,
            // with VIEW_MEDIUM as the fallback.
            int defaultView = (int)ThumbnailView.VIEW_MEDIUM;
            int viewType = defaultView;

            try
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(REGKEY_SETTINGS);
                if (key!=null) 
                {
                    viewType = (int)key.GetValue(REGKEY_VIEWTYPE, ThumbnailView.VIEW_MEDIUM);
                    key.Close();
                }
            }
            catch
            {
            }

            // Stored numbers below VIEW_SMALL or above VIEW_SINGLEIMAGE revert to VIEW_MEDIUM
            // instead of being passed to the view.
            if (viewType < (int)ThumbnailView.VIEW_SMALL || viewType > (int)ThumbnailView.VIEW_SINGLEIMAGE)
                viewType = defaultView;

            return (viewType);
        }

        /// <summary> Set view type </summary>
        public static void SetViewType(int viewType)
        {
            try
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(REGKEY_SETTINGS, true);
                if (key==null) 
                {
                    key = Registry.CurrentUser.CreateSubKey(REGKEY_SETTINGS);
                    if (key==null) return;
                }
                key.SetValue(REGKEY_VIEWTYPE, viewType);
                key.Close();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Looks for a qualifying reporter install in HKEY_LOCAL_MACHINE and reports through the
        /// ref argument whether it is the PRO type; proVersion is always reset to false first.
        /// </summary>
        public static bool IsOfficeReporterInstalled(ref bool proVersion)
        {
            bool installed = false;
            proVersion = false;

            try
            {
                RegistryKey key = Registry.LocalMachine.OpenSubKey(@"Software\TeldaVo", false);
                if (key!=null) 
                {
                    string[] subKeys = key.GetSubKeyNames();
                    // A fresh NumberFormatInfo with "." as separator makes version parsing
                    // independent of the user's culture, so "7.5" parses the same under a
                    // comma-decimal locale.
                    NumberFormatInfo formatProvider = new NumberFormatInfo();
                    formatProvider.NumberDecimalSeparator = ".";
                    foreach (string subKeyName in subKeys)
                    {
                        // Only subkey names longer than eight characters whose first eight match
                        // "reporter" in any case qualify; a name of exactly "reporter" has no
                        // version and is skipped.
                        if (subKeyName.Length > 8 && string.Compare(subKeyName.Substring(0, 8), "reporter", true) == 0)
                        {
                            // The version is the rest of the name, trimmed: "Reporter 7.1" gives
                            // "7.1" and "REPORTER8" gives "8".
                            string sVersion = subKeyName.Substring(8, subKeyName.Length-8).Trim();
                            try
                            {
                                // AllowDecimalPoint permits only digits and one decimal point, so
                                // text such as "7.1 beta" throws and the inner catch moves on to
                                // the next subkey.
                                double dVersion = Double.Parse(sVersion, NumberStyles.AllowDecimalPoint, formatProvider);
                                // Versions from 7.0 up count as installed; "Reporter 6.5" parses
                                // to 6.5 and is ignored.
                                if (dVersion >= 7.0)
                                {
                                    installed = true;
                                    
                                    RegistryKey subKey = Registry.LocalMachine.OpenSubKey(@"Software\TeldaVo\"+subKeyName, false);
                                    if (subKey!=null) 
                                    {
                                        // The VersionType value decides PRO status by a
                                        // case-insensitive match, so "pro" or "Pro" also set it; a
                                        // missing value reads as empty and leaves it false.
                                        string strVersionType = (string)subKey.GetValue("VersionType", "");
                                        if (string.Compare(strVersionType, "PRO", true) == 0)
                                            proVersion = true;
                                        subKey.Close();
                                    }
                                    // The scan stops at the first qualifying subkey in the order
                                    // GetSubKeyNames returns them, so a later install's version
                                    // type is not consulted.
                                    break;
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                    key.Close();
                }
            }
            catch
            {
            }

            return (installed);
        }
        #endregion
    }
}
