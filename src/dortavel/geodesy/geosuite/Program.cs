/*
 * Starts the application by upgrading stored user settings when the assembly version changes,
 * applying the language and checking the installed .NET Framework. It then reads command-line
 * flags and runs one window (the batch window, the interactive reframe window or the main form),
 * or hands off to a newer executable found in a network repository. The main form runs behind a
 * single-instance guard whose callback forwards later command lines to it, and RunForm turns
 * exceptions that escape its message loop into a crash report. Temporary files and directories
 * registered through GetTempFile or the TemporaryFiles and TemporaryDirectories lists are deleted
 * once the chosen branch returns. The remaining static helpers compute version strings, resolve
 * install, help and temp paths, read browser and proxy settings, and sync the instruments
 * database.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Net;
using System.Runtime.InteropServices;
using System.Threading;

using System.Xml;
using System.Globalization;
using System.Reflection;

using Microsoft.Win32;

namespace dortavel.geodesy.geosuite
{
    static class Program
    {
        #region Private Fields

        /// <summary>
        /// Set only in Main; SingleInstanceCallback does nothing while it is still null.
        /// </summary>
        private static MainForm _mainForm;
        /// <summary>
        /// Constant false in this class, so the normal start goes through the single-instance check
        /// before the main form runs.
        /// </summary>
        private static bool _enableMultiInstancing = false;
        /// <summary>
        /// Becomes true in Main when dortavel.xml exists in the install directory.
        /// </summary>
        private static bool _dortavelVersion = false;

        /// <summary>
        /// Empty until Main fills it after parsing flags, so earlier readers get a zero-length
        /// array rather than null.
        /// </summary>
        private static string[] _availableCalculationModules = new string[0];

        /// <summary>
        /// Callers pass Options.LangCulture to GetString, so the chosen language decides the text
        /// rather than the thread culture.
        /// </summary>
        private static System.Resources.ResourceManager _langResx =
            new System.Resources.ResourceManager( "dortavel.geodesy.geosuite.Localization.Language", Assembly.GetExecutingAssembly() );

        /// <summary>
        /// Null until assigned through OpenedForms; GetOpenedForms and GetOpenedFiles treat null as
        /// no open forms.
        /// </summary>
        private static Form[] _openedForms = null;

        private static List<string> _tempFiles = new List<string>();
        private static List<string> _tempDirs = new List<string>();

        #endregion Private Fields

        #region Static Properties

        /// <summary>
        /// Has only static members; the language lives in the shared static _language field.
        /// </summary>
        public struct Options
        {
            /// <summary>
            /// Starts as the UI culture at type initialization and changes only through the LangId
            /// setter.
            /// </summary>
            private static System.Globalization.CultureInfo _language = System.Globalization.CultureInfo.CurrentUICulture;

            public static System.Globalization.CultureInfo LangCulture
            {
                get { return _language; }
            }
            /// <summary>
            /// The getter returns the lower-case two-letter code, so a culture "fr-CH" yields "fr".
            /// The setter builds a culture from any name CultureInfo accepts and uses the user's
            /// overrides.
            /// </summary>
            public static string LangId
            {
                get { return _language.TwoLetterISOLanguageName.ToLower(); }
                set { _language = new System.Globalization.CultureInfo(value, true); }
            }
        }

        /// <summary>
        /// False until Main finds the marker file.
        /// </summary>
        internal static bool IsDortavelInternalVersion
        {
            get { return _dortavelVersion; }
        }
        internal static string[] AvailableCalculationModules
        {
            get { return _availableCalculationModules; }
        }

        internal static System.Resources.ResourceManager LangResx
        {
            get { return _langResx; }
        }

        /// <summary>
        /// The crash report in RunForm reads whatever array was last assigned here.
        /// </summary>
        internal static Form[] OpenedForms
        {
            get { return _openedForms; }
            set { _openedForms = value; }
        }

        #endregion Static Properties

        #region Main

        /// <summary>
        /// Handler passed to CreateSingleInstance. It opens the files from args.CommandLineArgs in
        /// the main form and activates it. Invoke runs the delegate on the thread that owns the
        /// form's handle, as WinForms needs for control access, and the bool argument only fits
        /// Action&lt;bool&gt;.
        /// </summary>
        private static void SingleInstanceCallback(object sender, SingleInstancing.InstanceCallbackEventArgs args)
        {
            if (args == null || _mainForm == null)
                return;

            Action<bool> action = delegate(bool x)
            {
                _mainForm.OpenFiles(args.CommandLineArgs);
                _mainForm.Activate();

            };

            _mainForm.Invoke(action, new object[] { true });
        }

        /// <summary>
        /// Haupteinstiegspunkt für die Anwendung.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // ThrowException lets exceptions from UI event handlers leave Application.Run instead
            // of going to the default dialog, which is what lets the catch in RunForm build a
            // crash report.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);
            // Enable TLS 1.2
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            // set user settings
            Version ver = Assembly.GetExecutingAssembly().GetName().Version;
            bool assemblyUpdate = false;
            // Any failure reading the stored version, such as a damaged user config, leaves
            // assemblyUpdate false, so no upgrade is attempted.
            try { assemblyUpdate = Properties.Settings.Default.ApplicationVersion != ver.ToString(); } catch (Exception) { }
            // On a version change, Upgrade copies each settings class's values from the previous
            // version's store. The main settings record and save the new version before the module
            // settings follow, so a successful pass is not repeated for the same version.
            if (assemblyUpdate)
            {
                try
                {
                    Properties.Settings.Default.Upgrade();
                    Properties.Settings.Default.ApplicationVersion = ver.ToString();
                    Properties.Settings.Default.Save();

                    fileeditor.Properties.Settings.Default.Upgrade();

                    drawing.Properties.Settings.Default.Upgrade();

                    transformer.Properties.Settings.Default.Upgrade();

                    transformer.reframe.Properties.Settings.Default.Upgrade();

                    transformer.transint.Properties.Settings.Default.Upgrade();

                    transformer.ltop.Properties.Settings.Default.Upgrade();

                    transformer.grid.Properties.Settings.Default.Upgrade();

                    transformer.magnetic_declination.Properties.Settings.Default.Upgrade();

                    topometric.Properties.Settings.Default.Upgrade();
                }
                catch (Exception)
                {
                    // If any upgrade step throws, the directories in the local application data
                    // folder that match this search pattern are deleted with their contents, and
                    // each failed deletion is ignored.
                    foreach (string dir in Directory.GetDirectories(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "GeoSuite.exe_StringName_"))
                    {
                        try { Directory.Delete(dir, true); }
                        catch (Exception) { }
                    }
                }
            }

            // set new save directory for calc files if it was not yet changed
            SetDirSettings();

            // _dortavelVersion is still false here, because it is only set further down, so this
            // block cannot run in this order.
            if (Properties.Settings.Default.UpdateAutoCheck && _dortavelVersion)
            {
                Properties.Settings.Default.UpdateAutoCheck = false;
                // Replaces the instruments directory with one fixed share path only when it equals
                // one of the three listed paths after trailing separators are trimmed. CompareTo
                // is culture-sensitive and case-sensitive, and any other value stays unchanged.
                if (fileeditor.Properties.Settings.Default.DirInstruments.TrimEnd(new char[] { Path.DirectorySeparatorChar }).CompareTo("N:\\7-zentraleaufgaben\\7-ZentraleAufgaben\\75-LogistikUndInfrastruktur\\7501-Logistik\\7501-04-Mawi-Geodaesie\\7501-04-01-Geraete\\7501-04-01-02-Kalibrierung") == 0)
                {
                    fileeditor.Properties.Settings.Default.DirInstruments = "\\\\fileserver.example\\dortavel$\\Org\\7-ZentraleAufgaben\\75-LogistikUndInfrastruktur\\7501-Logistik\\7501-04-Mawi-Geodaesie\\7501-04-01-Geraete\\7501-04-01-02-Kalibrierung";
                }
                else if (fileeditor.Properties.Settings.Default.DirInstruments.TrimEnd(new char[] { Path.DirectorySeparatorChar }).CompareTo("\\\\archive.example\\ms\\MS_Dok\\03_Service-Ebene\\34_Infrastruktur\\342_Instrumente\\3421_III_Periodische_Überprüfung") == 0)
                {
                    fileeditor.Properties.Settings.Default.DirInstruments = "\\\\fileserver.example\\dortavel$\\Org\\7-ZentraleAufgaben\\75-LogistikUndInfrastruktur\\7501-Logistik\\7501-04-Mawi-Geodaesie\\7501-04-01-Geraete\\7501-04-01-02-Kalibrierung";
                }
                else if (fileeditor.Properties.Settings.Default.DirInstruments.TrimEnd(new char[] { Path.DirectorySeparatorChar }).CompareTo("M:\\MS_Dok\\03_Service-Ebene\\34_Infrastruktur\\342_Instrumente\\3421_III_Periodische_Überprüfung") == 0)
                {
                    fileeditor.Properties.Settings.Default.DirInstruments = "\\\\fileserver.example\\dortavel$\\Org\\7-ZentraleAufgaben\\75-LogistikUndInfrastruktur\\7501-Logistik\\7501-04-Mawi-Geodaesie\\7501-04-01-Geraete\\7501-04-01-02-Kalibrierung";
                }

                // Persists the cleared UpdateAutoCheck flag.
                Properties.Settings.Default.Save();
            }

            // load language
            string defLang = Properties.Settings.Default.Language;
            // "auto" keeps the UI culture captured by Options; any other value must be a culture
            // name CultureInfo accepts, for example "de".
            if (defLang != "auto")
                Options.LangId = defLang;

            // check net framework installed
            try
            {
                RegistryKey prog = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\dortavel\GeoSuite");
                if (prog != null)
                    _ = (int) prog.GetValue("DotNetCheck", 1);
                else
                {
                    prog = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\dortavel\GeoSuite");
                    if (prog != null)
                        _ = (int) prog.GetValue("DotNetCheck", 1);
                }

                // check for installed .NET framework
                RegistryKey dotNet = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP");
                // The user is asked only when neither the v4 Client nor the v4 Full key exists. A
                // missing NDP key makes dotNet null, and the exception that follows is swallowed
                // by the catch below, so startup continues.
                if (dotNet.OpenSubKey(@"v4\Client") == null && dotNet.OpenSubKey(@"v4\Full") == null)
                {
                    float version = 0;
                    // Picks the highest older framework found, for the message; with none found,
                    // version stays 0 and prints as "0.0".
                    if (dotNet.OpenSubKey(@"v3.5") != null)
                        version = 3.5f;
                    else if (dotNet.OpenSubKey(@"v3.0") != null)
                        version = 3.0f;
                    else if (dotNet.OpenSubKey(@"v2.0.50727") != null)
                        version = 2.0f;

                    bool ignoreDotNet = false;
                    // The resource text carries literal backslash-n sequences that become line
                    // breaks. {VERSION} gets the number with one decimal, for example 3.5f gives
                    // "3.5", and the separator follows the current culture.
                    switch (MessageBox.Show(LangResx.GetString("prog_msgDotNet", Options.LangCulture).Replace("{VERSION}", version.ToString("0.0")).Replace("\\n", "\n"), "Microsoft .NET Framework", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error, MessageBoxDefaultButton.Button2))
                    {
                        case System.Windows.Forms.DialogResult.Ignore:
                            ignoreDotNet = true;
                            break;

                        case System.Windows.Forms.DialogResult.Retry:
                            // Retry opens the framework download page chosen by the language code,
                            // with a default page for codes other than en and fr, then ends
                            // startup the same way as Abort.
                            string url = "http://www.microsoft.com/de-ch/download/details.aspx?id=17851";
                            switch (Options.LangId)
                            {
                                case "en": url = "http://www.microsoft.com/en-gb/download/details.aspx?id=17851"; break;
                                case "fr": url = "http://www.microsoft.com/fr-ch/download/details.aspx?id=17851"; break;
                            }
                            System.Diagnostics.Process.Start(url);
                            break;

                        case System.Windows.Forms.DialogResult.Abort:
                            break;
                    }
                    // Only Ignore continues; Abort and Retry return from Main before any window is
                    // created.
                    if (!ignoreDotNet)
                        return;
                }
            }
            catch (Exception) { }

            // check command line options
            bool batchMode = false;
            bool interactiveMode = false;
            bool networkVersion = false;
            // The first recognized flag stops the scan, so only one mode is set even if several
            // flags are given. The comparison ignores case, and the flags stay in args, which
            // later reach the chosen window.
            foreach (string arg in args)
            {
                if (arg.ToLower() == "-batch")
                {
                    batchMode = true;
                    break;
                }
                else if (arg.ToLower() == "-navref")
                {
                    interactiveMode = true;
                    break;
                }
                else if (arg.ToLower() == "-networkversion")
                {
                    networkVersion = true;
                    break;
                }
            }

            // check for network version
            string networkPath = null;
            // The marker file decides the internal version. The network check is skipped when this
            // process was itself started with -networkversion, so a relaunched copy does not hand
            // off again.
            _dortavelVersion = File.Exists(Path.Combine(GetInstallDir(), "dortavel.xml"));
            if (!networkVersion && _dortavelVersion)
            {
                networkPath = CheckForNetworkVersion();
            }

            // set available calculation modules
            List<string> availableCalculationModules = new List<string>();
            // Reframe and Transint are always offered; Ltop and Lnaus are offered only when their
            // executables exist under bin in the install directory.
            availableCalculationModules.Add("Reframe");
            availableCalculationModules.Add("Transint");
            if (File.Exists(Path.Combine(GetInstallDir(), @"bin\ltop.exe")))
                availableCalculationModules.Add("Ltop");
            if (File.Exists(Path.Combine(GetInstallDir(), @"bin\lnaus.exe")))
                availableCalculationModules.Add("Lnaus");
            _availableCalculationModules = availableCalculationModules.ToArray();

            // The branches are exclusive and are tested in this order: batch, interactive reframe,
            // network hand-off, then the normal main form.
            if (batchMode)
                Application.Run(new BatchWindow(true, args));
            else if (interactiveMode)
                Application.Run(new transformer.reframe.InteractiveWindow(Options.LangId));
            else if (networkPath != null)
            {
                // This MainForm is not run in this branch; it only carries the target path and the
                // argument string in Tag.
                _mainForm = new MainForm();
                string startupFiles = "";
                // Joins the arguments with single spaces, so a.txt and b.txt become "a.txt b.txt";
                // no quoting is added.
                for (int lp = 0; lp < args.Length; lp++)
                    startupFiles += args[lp] + " ";
                _mainForm.Tag = networkPath + "|" + startupFiles.TrimEnd();
                Application.Exit();
                // Starts the newer executable with -networkversion as its first argument, so it
                // skips its own network check; Main then continues to the temp cleanup and
                // returns.
                System.Diagnostics.Process.Start(networkPath, "-networkversion " + startupFiles.TrimEnd());
            }
            else
            {
                if (!_enableMultiInstancing)
                {
                    // A false result ends Main here, before the temp cleanup below.
                    if (!SingleInstancing.ApplicationInstanceManager.CreateSingleInstance(Assembly.GetExecutingAssembly().GetName().Name, SingleInstanceCallback))
                        return;
                }

                _mainForm = new MainForm();
                if (args.Length != 0)
                {
                    // Command-line paths are handed to the form as startup files only when some
                    // were given.
                    _mainForm.StartupFiles = args;
                }
                RunForm(_mainForm, true);
            }

            // delete temp files
            for (int lp = _tempFiles.Count - 1; lp >= 0; lp--)
            {
                // Walking backwards keeps RemoveAt from shifting entries not yet visited. A file
                // that cannot be deleted or no longer exists stays in the list.
                try
                {
                    if (File.Exists(_tempFiles[lp]))
                    {
                        File.Delete(_tempFiles[lp]);
                        _tempFiles.RemoveAt(lp);
                    }
                }
                catch (Exception) { }
            }

            // delete temp directories
            for (int lp = _tempDirs.Count - 1; lp >= 0; lp--)
            {
                // Directories are deleted with all their contents, and failures are ignored the
                // same way.
                try
                {
                    if (Directory.Exists(_tempDirs[lp]))
                    {
                        Directory.Delete(_tempDirs[lp], true);
                        _tempDirs.RemoveAt(lp);
                    }
                }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// Shows the splash for about a second, then runs the form's message loop. An exception
        /// escaping the loop is shown in a crash report with OS, runtime and product versions plus
        /// the names of the open forms and the file window captions. Retry starts a new process of
        /// this executable with those captions as its command line; Abort or any other result just
        /// returns.
        /// </summary>
        private static void RunForm(MainForm form, bool displaySplash)
        {
            try
            {
                if (displaySplash)
                {
                    Splash Splash = new Splash();
                    // DoEvents lets the splash paint before the thread sleeps, since Sleep blocks
                    // message handling.
                    Splash.Show(); Application.DoEvents(); Thread.Sleep(1000);
                }
                Application.Run(form);
            }
            catch (Exception ex)
            {
                string osInfo = Environment.OSVersion.VersionString + " (" + Application.CurrentCulture.TwoLetterISOLanguageName + ")";
                string clrInfo = Environment.Version.ToString();
                string gsInfo = Application.ProductName + " " + Assembly.GetExecutingAssembly().GetName().Version.ToString();
                // Both arrays are empty when OpenedForms was never assigned.
                string[] formsInfos = GetOpenedForms();
                string[] filesInfos = GetOpenedFiles();
                CrashReportWindow report = new CrashReportWindow(new CrashReportWindow.CrashReport(osInfo, clrInfo, gsInfo, formsInfos, filesInfos, ex.Message, ex.StackTrace));
                DialogResult dr = report.ShowDialog();
                if (dr == DialogResult.Abort) { }
                else if (dr == DialogResult.Retry)
                {
                    form.GetOpenedFiles();
                    string commandLineArgs = "";
                    // Each caption is followed by ", ", so two files give "a.txt, b.txt, ".
                    foreach (string file in filesInfos)
                        if (file != null) commandLineArgs += file + ", ";
                    Application.Exit();
                    System.Diagnostics.Process.Start(Application.ExecutablePath, commandLineArgs);
                }
            }
        }

        /// <summary>
        /// Fills the save directory for calc files if it is empty; the LNAUS window's own start (LnausWindow.exe) calls it too.
        /// </summary>
        internal static void SetDirSettings()
        {
            // Only an empty setting is replaced, so a directory already set is kept; the default
            // lies under the roaming application data folder and is saved at once.
            if (transformer.Properties.Settings.Default.DirSettings == "")
            {
                transformer.Properties.Settings.Default.DirSettings =
                    Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)
                    + Path.DirectorySeparatorChar + "dortavel" + Path.DirectorySeparatorChar
                    + "GeoSuite" + Path.DirectorySeparatorChar + "Transformers";
                transformer.Properties.Settings.Default.Save();
            }
        }

        /// <summary>
        /// Reports Mono when the runtime directory path contains "mono" in any letter case.
        /// </summary>
        public static bool RunningOnMono()
        {
            // see http://stackoverflow.com/questions/721161/how-to-detect-whether-my-net-application-is-running-in-mono-or-ms-clr
            return RuntimeEnvironment.GetRuntimeDirectory().ToLower().IndexOf("mono") >= 0;
        }

        #endregion Main

        #region Info

        /// <summary>
        /// Get product name.
        /// </summary>
        public static string GetName()
        {
            // Uses the AssemblyProduct attribute when present, otherwise the assembly's simple
            // name.
            object[] productAttributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false);
            if (productAttributes.Length == 0)
                return Assembly.GetExecutingAssembly().GetName().Name;
            return ((AssemblyProductAttribute)productAttributes[0]).Product;
        }

        /// <summary>
        /// Get build version.
        /// </summary>
        public static string GetBuildVersion()
        {
            // The build field counts days from origTime, and subtracting the day span from
            // origTime to origBuild makes the third part count from origBuild instead. For
            // example, with origBuildDays of 100 and Build 150, version 3.2 gives "3.2.50".
            Version version = Assembly.GetExecutingAssembly().GetName().Version;
            DateTime origBuild = new DateTime(2011, 7, 29);
            DateTime origTime = new DateTime(2000, 1, 1);
            int origBuildDays = (int)origBuild.Subtract(origTime).TotalDays;
            return version.Major.ToString() + "." + version.Minor.ToString() + "." + (version.Build - origBuildDays).ToString();
        }

        /// <summary>
        /// Get build date.
        /// </summary>
        public static DateTime GetBuildDate()
        {
            // Adds Build days to the base date, the same count GetBuildVersion offsets.
            Version version = Assembly.GetExecutingAssembly().GetName().Version;
            DateTime origTime = new DateTime(2000, 1, 1);
            return origTime.AddDays(version.Build);
        }

        #endregion Info

        #region Directories

        /// <summary>
        /// Get installation directory.
        /// </summary>
        public static string GetInstallDir()
        {
            // The result always ends with a separator; Path.Combine in the callers accepts that.
            return Path.GetDirectoryName(Application.ExecutablePath) + Path.DirectorySeparatorChar;
        }

        public static string GetHelpFile()
        {
            // Picks doc\Geosuite_Manual_<code>.chm in the install directory. With LanguageHelp
            // null or "auto" the code is Options.LangId in lower case, such as "de"; otherwise it
            // is the setting in upper case.
            string helpFile = null;

            // get help file name for selected help language
            if (Properties.Settings.Default.LanguageHelp == null || Properties.Settings.Default.LanguageHelp == "auto")
                helpFile = Path.Combine(GetInstallDir(), @"doc" + Path.DirectorySeparatorChar + @"Geosuite_Manual_" + Options.LangId + ".chm");
            else
                helpFile = Path.Combine(GetInstallDir(), @"doc" + Path.DirectorySeparatorChar + @"Geosuite_Manual_" + Properties.Settings.Default.LanguageHelp.ToUpper() + ".chm");

            // if help file for selected help language not found, use French
            if( !File.Exists( helpFile ) )
                helpFile = Path.Combine(GetInstallDir(), @"doc" + Path.DirectorySeparatorChar + @"Geosuite_Manual_FR.chm");
            // Falls back to the French manual and returns null when that file is missing too.
            if( !File.Exists( helpFile ) )
                helpFile = null;

            return helpFile;
        }

        public static string GetTempDirectory()
        {
            // Both branches strip trailing separators, so callers add their own before a file
            // name.
            if (fileeditor.Properties.Settings.Default.DirTemp != "")
                return fileeditor.Properties.Settings.Default.DirTemp.TrimEnd(Path.DirectorySeparatorChar);
            else
                return Path.GetTempPath().TrimEnd(Path.DirectorySeparatorChar);
        }

        /// <summary>
        /// Main's cleanup walks whatever list is assigned here at the time it runs.
        /// </summary>
        internal static List<string> TemporaryFiles
        {
            get { return _tempFiles; }
            set { _tempFiles = value; }
        }

        internal static List<string> TemporaryDirectories
        {
            get { return _tempDirs; }
            set { _tempDirs = value; }
        }

        public static string GetTempFile()
        {
            string tempFile = null;
            // With a configured temp directory only a random name is built and no file is created;
            // otherwise GetTempFileName creates an empty file in the system temp folder. Either
            // path is recorded for deletion when Main ends.
            if (fileeditor.Properties.Settings.Default.DirTemp != "")
            {
                tempFile = fileeditor.Properties.Settings.Default.DirTemp;
                if (!tempFile.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    tempFile += Path.DirectorySeparatorChar;
                tempFile += Path.GetRandomFileName();
            }
            else
                tempFile = Path.GetTempFileName();
            _tempFiles.Add(tempFile);
            return tempFile;
        }

        /// <summary>
        /// Returns each form's Name property, not its caption.
        /// </summary>
        private static string[] GetOpenedForms()
        {
            List<string> formsInfos = new List<string>();
            if (_openedForms != null)
            {
                foreach (Form openedForm in _openedForms)
                {
                    formsInfos.Add(openedForm.Name);
                }
            }
            return formsInfos.ToArray();
        }

        private static string[] GetOpenedFiles()
        {
            List<string> filesInfos = new List<string>();
            if (_openedForms != null)
            {
                foreach (Form openedForm in _openedForms)
                {
                    // An exact type match, so forms derived from FileWindow are not counted; each
                    // caption is taken as the file entry.
                    if (openedForm.GetType() == typeof(FileWindow))
                    {
                        filesInfos.Add(openedForm.Text);
                    }
                }
            }
            return filesInfos.ToArray();
        }

        public static string[,] GetWebBrowsers()
        {
            try
            {
                // Tries the WOW6432Node view first and the native key only when that one is
                // missing.
                RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\WOW6432Node\Clients\StartMenuInternet");
                if (key == null)
                    key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Clients\StartMenuInternet");
                if (key != null)
                {
                    string[] names = key.GetSubKeyNames();
                    // One row per browser subkey: column 0 holds the subkey name, column 1 its
                    // default value and column 2 the default value of shell\open\command.
                    // values.Length / 3 equals the row count.
                    string[,] values = new string[names.Length, 3];
                    for (int lp = 0; lp < values.Length / 3; lp++)
                    {
                        values[lp, 0] = names[lp];
                        Microsoft.Win32.RegistryKey browserKey = key.OpenSubKey(names[lp]);
                        // A browser key without the command subkey makes commandKey null and throws; the
                        // whole list is then lost as null.
                        values[lp, 1] = (string)browserKey.GetValue(null);
                        Microsoft.Win32.RegistryKey commandKey = browserKey.OpenSubKey(@"shell\open\command");
                        values[lp, 2] = (string)commandKey.GetValue(null);
                    }
                    return values;
                }
                else
                    return null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static string GetWebBrowserExe(string browserId)
        {
            // A null or empty id selects the IEXPLORE.EXE subkey. The result is the stored command
            // line, and a missing browser subkey leaves commandKey null, so the catch returns
            // null.
            if (browserId == null || browserId == "")
                browserId = "IEXPLORE.EXE";
            RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\WOW6432Node\Clients\StartMenuInternet");
            if (key == null)
                key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Clients\StartMenuInternet");
            RegistryKey commandKey = key.OpenSubKey(browserId + @"\shell\open\command");
            try
            {
                return (string)commandKey.GetValue(null);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Get proxy settings from program configuration.
        /// </summary>
        internal static WebProxy GetWebProxy()
        {
            WebProxy proxy = new WebProxy();
            // Without UseProxy the proxy has no address, and requests through it go straight to
            // the target.
            if (drawing.Properties.Settings.Default.UseProxy)
            {
                // ProxyUrl must be an absolute URI, or the Uri constructor throws to the caller.
                Uri proxyServer = new Uri(drawing.Properties.Settings.Default.ProxyUrl);
                proxy.Address = proxyServer;
                // Uses the stored user name and password when ProxyUseCredentials is set,
                // otherwise the logged-on user's default credentials.
                if (drawing.Properties.Settings.Default.ProxyUseCredentials)
                {
                    proxy.Credentials = new NetworkCredential(drawing.Properties.Settings.Default.ProxyUser, drawing.Properties.Settings.Default.ProxyPassword);
                }
                else
                {
                    proxy.UseDefaultCredentials = true;
                }
            }
            return proxy;
        }

        /// <summary>
        /// Check for updates online.
        /// </summary>
        /// <param name="silent">Show result only if update is available or even if no update is available?</param>
        public static void CheckForUpdates(object silent)
        {
            // The parameter is an object so the method fits thread-start style delegates; it must
            // be a boxed bool, or the cast below throws.
            if (drawing.Properties.Settings.Default.UseProxy)
                updater.OnlineUpdate.SetProxy(Program.GetWebProxy());
            // A reported update is downloaded as geosuite_update.exe into the system temp folder,
            // not the configured one.
            if (updater.OnlineUpdate.CheckForUpdate(Assembly.GetExecutingAssembly(), GetBuildVersion(), (bool)silent, Options.LangId))
                updater.OnlineUpdate.DownloadUpdate(Path.GetTempPath() + "geosuite_update.exe", false);
            // The check time is set even when no update was found, but it is not saved here.
            Properties.Settings.Default.UpdateLastCheck = DateTime.Now;
        }

        public static void UpdateInstrumentsDb()
        {
            if (fileeditor.Properties.Settings.Default.DirInstruments == "")
                fileeditor.Properties.Settings.Default.DirInstruments = Program.GetInstallDir();

            string filename = fileeditor.Properties.Settings.Default.DirInstruments.TrimEnd(new char[] { Path.DirectorySeparatorChar });
            filename += Path.DirectorySeparatorChar + "instruments.xml";

            // The local instruments.xml names its network copy in a single networkRepository
            // element. When that path differs from the local file, ignoring case, and the file
            // exists, the directory setting moves to the network file's folder and is saved. The
            // network file then overwrites the local one, with its attributes reset to Normal,
            // which clears read-only. Any failure, including a missing or malformed local file,
            // ends the method silently.
            try
            {
                XmlDocument dbFile = new XmlDocument();
                // A null resolver keeps Load from fetching external DTDs or entities that the file
                // references.
                dbFile.XmlResolver = null;
                dbFile.Load(filename);
                XmlNodeList path = dbFile.GetElementsByTagName("networkRepository");
                if (path.Count == 1)
                {
                    string networkPath = path.Item(0).InnerText;
                    if (networkPath.ToLower().CompareTo(filename.ToLower()) != 0)
                    {
                        // check for new directory
                        if (File.Exists(networkPath))
                        {
                            fileeditor.Properties.Settings.Default.DirInstruments = Path.GetDirectoryName(networkPath);
                            fileeditor.Properties.Settings.Default.Save();
                        }


                        if (File.Exists(networkPath)) // if network repository file path ist not correct anymore because of directory change
                        {
                            try
                            {
                                File.Copy(networkPath, filename, true);
                                File.SetAttributes(filename, FileAttributes.Normal);
                            }
                            catch (Exception) { }
                        }
                    }


                    // compare or even set working instrument database in repository folder
                    string installDirFile = Program.GetInstallDir().TrimEnd(new char[] { Path.DirectorySeparatorChar });
                    installDirFile += Path.DirectorySeparatorChar + "instruments.xml";

                    // The network file is also copied over instruments.xml in the install
                    // directory unless it is that same file; copy failures are ignored.
                    if (networkPath.ToLower().CompareTo(installDirFile.ToLower()) != 0)
                    {

                        if (File.Exists(networkPath))
                        {
                            try
                            {
                                File.Copy(networkPath, installDirFile, true);
                                File.SetAttributes(installDirFile, FileAttributes.Normal);
                            }
                            catch (Exception) { }
                        }
                    }
                }
            }
            catch (Exception) { }
        }

        #endregion Directories

        #region Update / ClosedGOV Functions

        /// <summary>
        /// Returns the full path of a newer geosuite.exe under the networkRepository directory
        /// named in dortavel.xml, or null on any failure or when none is newer.
        /// </summary>
        private static string CheckForNetworkVersion()
        {
            string xmlFile = System.IO.Path.Combine(GetInstallDir(), "dortavel.xml");
            try
            {
                if (xmlFile != null && xmlFile != "" && System.IO.File.Exists(xmlFile))
                {
                    System.Xml.XmlDocument dbFile = new System.Xml.XmlDocument();
                    dbFile.XmlResolver = null;
                    dbFile.Load(xmlFile);
                    System.Xml.XmlNodeList path = dbFile.GetElementsByTagName("networkRepository");
                    // Searches the repository directory recursively for geosuite.exe and takes the
                    // most recently written one; First throws when there is none, and the catch
                    // turns that into null. If the newest copy sits in the install directory, this
                    // process is already that copy.
                    if (path.Count == 1 && System.IO.Directory.Exists(path.Item(0).InnerText))
                    {
                        // get newest file in network directory
                        System.IO.FileInfo lastNetworkVersion =
                            (new System.IO.DirectoryInfo(path.Item(0).InnerText)).GetFiles("geosuite.exe", System.IO.SearchOption.AllDirectories).OrderByDescending(f => f.LastWriteTime).First();

                        // compare paths
                        if (GetInstallDir().TrimEnd(new char[] { System.IO.Path.DirectorySeparatorChar }).ToLower().CompareTo(lastNetworkVersion.DirectoryName.TrimEnd(new char[] { System.IO.Path.DirectorySeparatorChar }).ToLower()) == 0)
                            return null;

                        // get assembly info
                        Assembly assembly = Assembly.GetExecutingAssembly();
                        // Both versions go through the same day offset as GetBuildVersion and
                        // through StringVersionToDouble. The network file is returned only if it
                        // is strictly newer and the PublicKeyToken part of its full name matches
                        // this assembly's exactly.
                        string buildVersion = GetBuildVersion();
                        // An assembly name without a PublicKeyToken= part makes Substring(-1)
                        // throw, and the method then returns null.
                        string publicKeyToken = assembly.FullName.Substring(assembly.FullName.IndexOf("PublicKeyToken="));
                        AssemblyName networkAssembly = AssemblyName.GetAssemblyName(lastNetworkVersion.FullName);

                        DateTime origBuild = new DateTime(2011, 7, 29);
                        DateTime origTime = new DateTime(2000, 1, 1);
                        int origBuildDays = (int)origBuild.Subtract(origTime).TotalDays;

                        // For example, a local 3.2.50 gives 3.0200005 and a network 3.2.51 gives
                        // 3.02000051, so the network path is returned.
                        if (StringVersionToDouble(networkAssembly.Version.Major.ToString() + "." + networkAssembly.Version.Minor.ToString() + "." + (networkAssembly.Version.Build - origBuildDays).ToString()) > StringVersionToDouble(buildVersion) && networkAssembly.FullName.Substring(networkAssembly.FullName.IndexOf("PublicKeyToken=")).CompareTo(publicKeyToken) == 0)
                            return lastNetworkVersion.FullName;
                    }
                }
            }
            catch (Exception) { }
            return null;
        }

        private static double StringVersionToDouble(string strVersion)
        {
            string[] split = strVersion.Split('.');

            double version = Convert.ToDouble(split[0]);
            if (split.Length > 1)
                version += Convert.ToDouble(split[1]) / 100;
            if (split.Length > 2)
                version += Convert.ToDouble(split[2]) / 100000000;

            return version;
        }

        /// <summary>
        /// Copies files without overwriting. CopyTo with false throws IOException when a target
        /// file exists, and files copied before that point stay in place.
        /// </summary>
        public static void DirectoryCopy(string sourceDirName, string destDirName, bool copySubDirs)
        {
            // Get the subdirectories for the specified directory.
            DirectoryInfo dir = new DirectoryInfo(sourceDirName);

            // A missing source throws DirectoryNotFoundException before anything is created.
            if (!dir.Exists)
            {
                throw new DirectoryNotFoundException(
                    "Source directory does not exist or could not be found: "
                    + sourceDirName);
            }

            DirectoryInfo[] dirs = dir.GetDirectories();

            // If the destination directory doesn't exist, create it.
            if (!Directory.Exists(destDirName))
            {
                Directory.CreateDirectory(destDirName);
            }

            // Get the files in the directory and copy them to the new location.
            FileInfo[] files = dir.GetFiles();
            foreach (FileInfo file in files)
            {
                string temppath = Path.Combine(destDirName, file.Name);
                file.CopyTo(temppath, false);
            }

            // If copying subdirectories, copy them and their contents to new location.
            if (copySubDirs)
            {
                // Each subdirectory maps to a folder of the same name under the destination, and
                // copySubDirs is passed down unchanged.
                foreach (DirectoryInfo subdir in dirs)
                {
                    string temppath = Path.Combine(destDirName, subdir.Name);
                    DirectoryCopy(subdir.FullName, temppath, copySubDirs);
                }
            }
        }

        #endregion Update / ClosedGOV Functions

    }
}
