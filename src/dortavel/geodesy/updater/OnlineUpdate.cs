/*
 * Checks a remote XML manifest for a newer release of the calling assembly, asks the user whether
 * to install it, and downloads and launches the installer. CheckForUpdate stores the assembly and
 * current version in static fields, picks the UI culture and calls isUpToDate, which reads the
 * manifest through GetLastVersionInfos into further static fields: version, date, localized news
 * and installer address. DownloadUpdate relies on the address left by that check, so it must be
 * called after CheckForUpdate. Both network paths use a proxy set through SetProxy, and all user
 * messages come from one resource manager in the chosen culture.
 */
using System;
using System.Collections;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Net;
using System.Net.NetworkInformation;
using System.Globalization;
using System.Resources;

using System.Xml; 


namespace dortavel.geodesy.updater
{
    public class OnlineUpdate
    {


        #region "Static variables"

        /// <summary>
        /// Manifest read by GetLastVersionInfos, either directly through XmlTextReader or through a
        /// WebRequest when a proxy is set.
        /// </summary>
        private static string _dortavelUpdatesUri = "https://updates.example/updates/updates.xml";
        private static Assembly _assembly = null;
        /// <summary>
        /// When true, isUpToDate offers the update even if the manifest version is not newer.
        /// </summary>
        private static bool _debugMode = false;

        private static System.Version _curVersion = null; // Assembly Version
        /// <summary>
        /// Compared through AssVersionToDouble; if the manifest has no matching entry this field is
        /// not assigned, and a null value is reported as a connection error.
        /// </summary>
        private static System.Version _version = null; // onLine Version

        /// <summary>
        /// These are filled from the matching lastupdate element; _uri is the installer address
        /// that DownloadUpdate fetches.
        /// </summary>
        private static DateTime _date;
        private static ArrayList _news;
        private static string _uri;
        private static int _size;
    
        #endregion
        

        #region "Resources and variables publics"

        /// <summary>
        /// All message and title strings are looked up by key in the culture held in _language.
        /// </summary>
        private static System.Resources.ResourceManager _langResx = Localization.Language.ResourceManager; 
        internal static System.Resources.ResourceManager LangResx
        {
            get { return OnlineUpdate._langResx; }
        }

        private static CultureInfo _language = System.Globalization.CultureInfo.CurrentUICulture;
        internal static CultureInfo LangCulture
        {
            get { return OnlineUpdate._language; }
        }

        /// <summary>
        /// The getter yields the lower-case two-letter code, for example fr for fr-CH, which
        /// GetLastVersionInfos compares case-insensitively with a language id in the manifest; the
        /// setter builds a culture that honours user overrides.
        /// </summary>
        internal static string LangId
        {
            get { return OnlineUpdate._language.TwoLetterISOLanguageName.ToLower(); }
            set { OnlineUpdate._language = new CultureInfo(value, true); }
        }

        /// <summary>
        /// When set, both the manifest request and the installer download go through this proxy;
        /// when null, default networking is used.
        /// </summary>
        private static System.Net.WebProxy _proxy = null;
        public static void SetProxy(WebProxy proxy){
            _proxy = proxy;
        }

        #endregion

        /// <summary>
        /// Returns the assembly passed to the last CheckForUpdate call, or null before any call.
        /// </summary>
        public static Assembly getAssembly(){
            return _assembly;
        }

        public static bool CheckForUpdate(System.Reflection.Assembly assembly, string currentVersion)
        {
            // The language defaults to the first two letters of the current UI culture name,
            // upper-cased, so fr-CH gives FR.
            return OnlineUpdate.CheckForUpdate(assembly, currentVersion, false, CultureInfo.CurrentUICulture.ToString().Substring(0,2).ToUpper());
        }

        public static bool CheckForUpdate(System.Reflection.Assembly assembly, string currentVersion, bool silent)
        {
            return OnlineUpdate.CheckForUpdate(assembly, currentVersion, silent, CultureInfo.CurrentUICulture.ToString().Substring(0,2).ToUpper());
        }

        // public part 
        public static bool CheckForUpdate(System.Reflection.Assembly assembly, string currentVersion, bool silent, string lang)
        {


            // Stores the caller's state for isUpToDate and GetLastVersionInfos; currentVersion
            // must parse as System.Version, otherwise the constructor throws before any dialog
            // appears.
            _assembly = assembly;
            _curVersion = new System.Version(currentVersion);
            setUILanguage(lang);

            StatusDialog statusForm = new StatusDialog();

            // In silent mode the wait dialog is never shown, and up-to-date or error results
            // produce no message box.
            if (silent == false)
            {
                statusForm.setWaitMsg(OnlineUpdate.LangResx.GetString("msgConnection", OnlineUpdate._language));
                statusForm.Show();
            }

            string msg;
            bool installUpdate;

            // isUpToDate also returns true when the manifest cannot be read, so a failure only
            // shows its error text and leaves installUpdate false.
            if (OnlineUpdate.isUpToDate(out msg))
            {
                if (silent == false) {
                    statusForm.Hide();
                    statusForm.MessageBox(msg, OnlineUpdate.LangResx.GetString("title", OnlineUpdate._language), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }

                installUpdate = false;
            }
            else
            {
                if (silent == false) {statusForm.Hide();}

                // The Yes/No prompt appears whether or not silent is set; only Yes makes this
                // method return true.
                if (statusForm.MessageBox(msg, OnlineUpdate.LangResx.GetString("title", OnlineUpdate._language), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                {
                    installUpdate = true;
                }
                else
                {
                    installUpdate = false;
                }
            }

            statusForm.Dispose();

            return installUpdate;
        }

        /// <summary>
        /// Fetches the installer from the address read by the last CheckForUpdate, then runs it and
        /// ends this process with exit code 0. A failed download shows an error box; a failed start
        /// shows another and opens Explorer at the file so it can be run by hand.
        /// </summary>
        public static bool DownloadUpdate(String destFile, bool silentMode)
        {
            ProgressBar pBar = null;
            Label pLabel = null;
            StatusDialog statusForm = new StatusDialog();

            // Without silent mode the dialog's progress bar and label go to DownloadFile; in
            // silent mode they stay null and DownloadFile skips all progress updates.
            if (!silentMode)
            {
                pBar = statusForm.getProgBar();
                pLabel = statusForm.getProgLabel();
                statusForm.setWaitMsg(OnlineUpdate.LangResx.GetString("msgDownload", OnlineUpdate._language));
                statusForm.Show();
                statusForm.Refresh();
                // DoEvents lets the dialog paint before the blocking request starts.
                Application.DoEvents();
            }

            if (DownloadFile(_uri, destFile, pBar, pLabel))
            {
                statusForm.Hide();
                Application.DoEvents();
                try
                {
                    Process.Start(destFile);
                    // Exit does not return, so the final return is reached only when the download
                    // or the launch failed.
                    Environment.Exit(0);
                }
                catch (Exception ex)
                {
                    statusForm.MessageBox(OnlineUpdate.LangResx.GetString("errInstall", OnlineUpdate._language), OnlineUpdate.LangResx.GetString("title", OnlineUpdate._language), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    try {
                        // The /select, switch opens the folder with destFile highlighted; a
                        // failure here is ignored, as the error box has already been shown.
                        Process.Start("explorer.exe", "/select, \"" + destFile +"\"");
                    }
                    catch (Exception ex2) { }

                }

            }
            else
            {
                statusForm.Hide();
                Application.DoEvents();
                statusForm.MessageBox(OnlineUpdate.LangResx.GetString("errDownload", OnlineUpdate._language), OnlineUpdate.LangResx.GetString("title", OnlineUpdate._language), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            return true;
        }

        private static void setUILanguage(string langId)
        {

            // An unknown or malformed id makes CultureInfo throw, and English is used instead.
            try
            {
                OnlineUpdate._language = new CultureInfo(langId);
            }
            catch
            {
                OnlineUpdate._language = new CultureInfo("EN");
            }

        }


        // Check if the software is up to date
        private static bool isUpToDate(out string message)
        {
            // Returns false only when a newer version is found, with message holding the prompt;
            // every other case returns true with an information or error message.
            message = "";
            if (GetLastVersionInfos())
            {
                // A missing version means the manifest had no entry for this software, which is
                // reported like a connection failure.
                if (_version == null || _curVersion == null)
                {
                    message = LangResx.GetString("errConnection", _language);
                    return true;
                }
                else if (AssVersionToDouble(_version) > AssVersionToDouble(_curVersion) || _debugMode)
                {
                    // A 64-bit process adds x64 to the program name, in line with the _x64
                    // manifest id searched in GetLastVersionInfos.
                    string name = _assembly.GetName().Name;
                    if (IntPtr.Size == 8)
                    {
                        name = name + " x64";
                    }

                    // Fills the placeholders of the localized template; the version shows
                    // Major.Minor.Build and the date is written day.month.year.
                    message = LangResx.GetString("msgUpdateAvailable", _language).Replace("{PROGRAM}", name).Replace("{VERSION}", _version.Major.ToString() + "." + _version.Minor.ToString() + "." + _version.Build.ToString()).Replace("{DATE}", _date.ToString("dd.MM.yyyy"));

                    // News items were collected only for the chosen language and are added one per
                    // line after a dash.
                    if (_news.Count > 0)
                    {
                        message = message + "\n\n" + LangResx.GetString("msgUpdateNews", _language);
                        foreach (String item in _news)
                        {
                            message = message + "\n- " + item;
                        }
                    }

                    message = message + "\n\n" + LangResx.GetString("msgUpdateNow", _language) + "\n" + LangResx.GetString("msgNeedToClose", _language);

                    return false;
                }
                else
                {
                    message = LangResx.GetString("msgNoUpdate", _language);
                    return true;
                }
            }
            else
            {
                message = LangResx.GetString("errConnection", _language);
                return true;
            }
        }


        // Convert a version (ex. 4.1.5.0) in a double (ex. 4.01000005) for a comparison purpose
        private static double AssVersionToDouble(System.Version assVersion)
        {
            return Convert.ToDouble(assVersion.Major) + Convert.ToDouble(assVersion.Minor)/100 + Convert.ToDouble(assVersion.Build)/100000000;
        }

        /// <summary>
        /// Streams the manifest and fills the version fields from the lastupdate element under the
        /// software entry for this assembly. Returns true once that element closes or the stream
        /// ends, and false on any exception outside the value conversions.
        /// </summary>
        private static bool GetLastVersionInfos()
        {
            try
            {

                // Nesting flags: each becomes true only inside its parent, so values are taken
                // from software, then lastupdate, then news, then the chosen language.
                bool isInCorrectSoft = false;
                bool isInLastUpdate = false;
                bool isInNews = false;
                bool isInLanguage = false;
                string currentElement = "";

                // News is reset on each call so items never pile up across checks.
                _news = new ArrayList();

                XmlTextReader textReader = null;
                if (_proxy != null)
                {
                    System.Net.WebRequest request = System.Net.WebRequest.Create(_dortavelUpdatesUri);
                    request.Proxy = _proxy;
                    textReader = new XmlTextReader(request.GetResponse().GetResponseStream());
                }
                else
                {
                    textReader = new XmlTextReader(_dortavelUpdatesUri);
                }
                // DTDs in the manifest are skipped rather than processed.
                textReader.DtdProcessing = DtdProcessing.Ignore;
               
                try
                {
                    // Reading the root start element first makes a network error surface here,
                    // before the loop.
                    textReader.ReadStartElement();
                }
                catch (Exception ex)
                {
                    // Proxy Authentification ?
                    if (ex.Message.IndexOf("(407)") > -1)
                    {
                        // A 407 status in the message means the proxy wants credentials, so the
                        // request is retried through the system default proxy with the current
                        // user's default credentials; other errors leave the same reader for the
                        // loop.
                        System.Net.WebRequest wr = System.Net.WebRequest.Create(_dortavelUpdatesUri);
                        try
                        {
                            Uri proxyUri = System.Net.WebRequest.DefaultWebProxy.GetProxy(new Uri(_dortavelUpdatesUri));
                            if (proxyUri != null)
                            {
                                wr.Proxy = new WebProxy(proxyUri);
                                wr.Proxy.Credentials = System.Net.CredentialCache.DefaultCredentials;
                            }
                        }
                        catch (Exception ex2) { }

                        // The new reader has not consumed the root element, which the loop accepts
                        // since it matches elements by name.
                        textReader = new XmlTextReader(wr.GetResponse().GetResponseStream());
                        textReader.DtdProcessing = DtdProcessing.Ignore;
                    }

                }

                // Loop through the XML
                while (textReader.Read())
                {
                    switch (textReader.NodeType)
                    {
                        case XmlNodeType.Element:
                            {
                                // Text nodes are assigned by this last opened element name, so
                                // values inside lastupdate must be plain text children.
                                currentElement = textReader.Name;

                                if (currentElement.ToLower() == "software")
                                {
                                    // Vérification du software
                                    string sCode = _assembly.GetName().Name.ToLower() + "_" + _assembly.GetName().Version.Major.ToString() + _assembly.GetName().Version.Minor.ToString();
                                    // The id is the lower-case assembly name, an underscore, major
                                    // and minor joined and the bitness; assembly Tool version 2.3
                                    // in a 64-bit process gives tool_23_x64.
                                    if (IntPtr.Size == 4) { sCode = sCode + "_x86"; }
                                    else if  (IntPtr.Size == 8) { sCode = sCode + "_x64"; }
                       
                                    // The comparison ignores case; once matched, isInCorrectSoft
                                    // stays true for the rest of the read.
                                    if (textReader.GetAttribute("id").ToLower() == sCode)
                                    {
                                        isInCorrectSoft = true;
                                    }
                                }
                                else if (currentElement == "lastupdate" & isInCorrectSoft)
                                {
                                    // Unlike software, the remaining element names are compared
                                    // case-sensitively.
                                    isInLastUpdate = true;
                                }
                                else if (currentElement == "news" & isInLastUpdate)
                                {
                                    isInNews = true;

                                }
                                else if (currentElement == "language" & isInNews)
                                {
                                    // Only the language block whose id equals LangId, in any case,
                                    // turns on collection of news items.
                                    if (textReader.GetAttribute("id").ToUpper() == LangId.ToUpper()) { isInLanguage = true; }
                                }

                                break;
                            }
                        case XmlNodeType.EndElement:
                            {
                                // The first closing lastupdate inside the matching software ends
                                // the read, so later entries are never seen.
                                if (textReader.Name == "lastupdate" & isInLastUpdate)
                                {
                                    isInLastUpdate = false;
                                    // Closing the reader frees the server connection for the next check.
                                    textReader.Close();
                                    return true;
                                }
                                else if (textReader.Name == "news" & isInNews)
                                {
                                    isInNews = false;
                                }
                                else if (textReader.Name == "language" & isInNews)
                                {
                                    // A closing language element ends item collection for that
                                    // language.
                                    isInLanguage = false;
                                }

                                break;
                            }
                        case XmlNodeType.Text:
                            {
                                if (isInLastUpdate)
                                {
                                    try
                                    {
                                        switch (currentElement)
                                        {
                                            case "version":
                                                // A version that System.Version rejects throws into
                                                // the empty catch below, leaving _version as it was.
                                                _version = new System.Version(textReader.Value);
                                                break;
                                            case "date":
                                                string strDate = textReader.Value.ToString();
                                                // Year, month and day come from characters 0-3, 5-6
                                                // and 8-9; the separators at 4 and 7 are not
                                                // checked.
                                                _date = new DateTime(Convert.ToInt32(strDate.Substring(0, 4)), Convert.ToInt32(strDate.Substring(5, 2)), Convert.ToInt32(strDate.Substring(8, 2)));
                                                break;
                                            case "item":
                                                if (isInLanguage == true)
                                                {
                                                    _news.Add(textReader.Value.ToString());
                                                }
                                                break;
                                            case "url":
                                                _uri = textReader.Value.ToString();
                                                break;
                                            case "size":
                                                _size = Convert.ToInt32(textReader.Value);
                                                break;
                                            default:
                                                break;
                                        }

                                    }
                                    catch
                                    {
                                    }

                                }
                                break;
                            }

                    } // Switch
                } // while

                // Reached when the stream ends without a closing lastupdate for this software;
                // true is still returned, with the version fields left as they were.
                textReader.Close();
                textReader = null;

            } // Try

            catch (Exception ex)
            {
                // Any network or XML error is reported as failure, which isUpToDate turns into the
                // errConnection message.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Streams url into destFile in 1000-byte chunks, updating the optional progress bar and
        /// label after each one, and returns true if the file exists afterwards; any exception
        /// hides the progress controls and returns false.
        /// </summary>
        private static bool DownloadFile(string url, string destFile, ProgressBar progBar, Label lblPercent)
        {

            try
            {
                // The downloaded installer is run: only an https address, whose server is proven, is taken from the manifest
                if (new Uri(url).Scheme != Uri.UriSchemeHttps) { return false; }

                if (progBar != null) { progBar.Value = 0; progBar.Visible = true; }
                if (lblPercent != null) { lblPercent.Text = ""; lblPercent.Visible = true; }

                WebRequest wRequest;
                wRequest = WebRequest.Create(url);
                if (_proxy != null)
                {
                    wRequest.Proxy = _proxy;
                }

                WebResponse wResponse = wRequest.GetResponse();

                // FileMode.Create overwrites any existing file at destFile.
                FileStream fsLocal = new FileStream(destFile, FileMode.Create);

                Stream stream = wResponse.GetResponseStream();
                // ContentLength is -1 when the server sends no length.
                long totalLength = wResponse.ContentLength;
                byte[] buffer = new byte[1000];
                long LengthSaved = 0;

                int bytesSize;
                // The last pass reads 0 bytes, writes nothing and ends the loop.
                do
                {

                    // read portion to buffer
                    bytesSize = stream.Read(buffer, 0, 1000);

                    // write data from buffer to file
                    fsLocal.Write(buffer, 0, bytesSize);

                    // save portion length
                    LengthSaved += bytesSize;

                    // update progress bar
                    if (progBar != null)
                    {
                        if (totalLength > 0)
                        {
                            // The percentage is computed in long before conversion; 250000 of
                            // 1000000 bytes gives 25.
                            progBar.Value = Convert.ToInt32(100 * LengthSaved / totalLength);
                        }
                        else if (totalLength == -1)
                        {
                            // An unknown length hides the bar instead of showing a percentage.
                            progBar.Visible = false;
                        }
                    }

                    // update label
                    if (lblPercent != null)
                    {
                        long kbSaved = LengthSaved / 1024;
                        // Whole kilobytes: 250000 of 1000000 bytes shows 244 / 976 Kb, while a
                        // length under 1024 bytes or an unknown length of -1 gives 0 and shows
                        // only the saved amount.
                        long kbSize = totalLength / 1024;
                        if (kbSize > 0)
                        {
                            lblPercent.Text = kbSaved.ToString("0") + " / " + kbSize.ToString("0") + " Kb";
                        }
                        else
                        {
                            lblPercent.Text = kbSaved.ToString("0") + " Kb";
                        }
                    }

                    // Pumps UI messages so the dialog repaints during the blocking reads.
                    Application.DoEvents();

                } while (bytesSize > 0);

                // release the ProgressBar
                if (progBar != null) { progBar.Visible = false; }
                if (lblPercent != null) { lblPercent.Visible = false; }


                stream.Close();

                fsLocal.Close();

                wRequest.GetResponse().Close();

                Application.DoEvents();

                // check if the file exists

                if (File.Exists(destFile))
                {
                    return true;
                }
                else
                {
                    return false;
                }

            } // try
            catch (Exception ex)
            {
                // The error goes only to the console; DownloadUpdate shows the message to the
                // user.
                Console.WriteLine(ex.Message.ToString());

                // release the ProgressBar
                if (progBar != null) { progBar.Visible = false; }
                if (lblPercent != null) { lblPercent.Visible = false; }

                return false;
            }
        }
    }
}
