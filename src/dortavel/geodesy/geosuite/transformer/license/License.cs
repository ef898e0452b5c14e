using System;
using System.Collections.Generic;
using System.Text;
using System.Management;
using System.Security;
using System.Security.Cryptography;
using System.Data;
using System.IO;


namespace dortavel.geodesy.geosuite.transformer.license
{
    /// <summary>
    /// Members follow the digit stored in _lt (0 evaluation, 1 temporary, 2 permanent), and
    /// LicenseMode casts that digit directly, so reordering them changes how stored licenses read.
    /// </summary>
    public enum Mode { Evaluation, Temporary, Permanent };

    /// <summary>
    /// Members follow the digit stored in _em (0 expiration, 1 duration, 2 file lines), and
    /// EvaluationMode casts that digit directly.
    /// </summary>
    public enum Eval { Expiration, Duration, FileLines };

    // Serial, Domain and Machine, user

    public enum Check { Serial, Domain, Machine, User, None };

    /// <summary>
    /// Every field is held as an encrypted string and decrypted on each read. FromString, FromFile,
    /// ToFile, ToArray and ComputeCheksum must all use the same order: ci, lt, lw, cm, cv, em, ev,
    /// cn, ca, ed, module count, three entries per module, then the checksum.
    /// </summary>
    public class Info
    {
        // material
        string _lt; // license type: temporary or complete
        string _lw; // license warning (encrypted)
        string _cm; // check mode (check modus: see also Check enum)
        string _cv; // check value (serial, domain names, machine names or user names)
        string _em; // evaluation modus: expiration date or duration in minutes
        string _ev; // evaluation value: expiration date, duration, lines of input file
        string _ci; // customerId
        string _cn; // customerName
        string _ca; // customerAddress
        string _ed; // expireDate
        List<Module> _lm; // licensed modules: 1 = 1 Module
        /// <summary>
        /// This must equal ComputeCheksum() over the other fields, otherwise CheckActivation resets
        /// everything to defaults.
        /// </summary>
        string _cs;	// checksum, covers the entire license information
        /// <summary>
        /// Only CheckActivation sets this, and IsEvaluation returns its negation.
        /// </summary>
        bool _isActivated; // license status

        /// <summary>
        /// This is set by the check that rejected activation. Only the constructors set it back to
        /// None.
        /// </summary>
        Check _errorType;   // check if activation failure is caused by

        /// <summary>
        /// Instantiates a new Info object instance and initializes it with
        /// default data. A default checksum is added which will however lead to 
        /// an evaluation license.
        /// </summary>
        public Info()
        {
            // main window
            _lt = Encryption.Encrypt("0");	// lt: licencetype (0=eval, 1=temp, 2=full)
            // SetToDefault below overwrites every field assigned in this constructor.
            _lw = "";						// lw: license message - label message
            _cm = Encryption.Encrypt("0");	// cm: checkmode (0=on serial in cv, 1=on domain in cv, 2=on machine name, 3=on user, 4=independant)
            _cv = "";						// cv: checkvalue (serial, domain)
            _em = Encryption.Encrypt("2");	// em: evaluation mode (0=on expiration date in ev, 1=on duration in ev, 2=on file lines)
            _ev = Encryption.Encrypt("10");	// ev: evalutaion value (expiration date, duration in min, file lines)

            // About window
            _ci = "";						// customer id (e.g. 111-11-11-001)
            _cn = "";						// customer name (first name family name)
            _ca = "";						// customer address

            // general
            DateTime expireDate = DateTime.Now;
            expireDate = expireDate.AddDays(-1);

            // Dates are stored as the tick count in decimal text, encrypted, and every reader
            // parses them back with long.Parse.
            _ed = Encryption.Encrypt(expireDate.Ticks.ToString());		// expire date (1st day to refuse)

            _lm = new List<Module>();				// Module list: Name, ExpireDate, AdditionalInfo

            _cs = "";							// checksum

            _errorType = Check.None;

            // set custom values
            this.SetToDefault();

        }

        /// <summary>
        /// Instantiates a new Info object instance and initializes it with
        /// the data provided from the license file given. If the file does
        /// not exist, default license data will be used.
        /// </summary>
        /// <param name="licenseFile">The license file path.</param>
        public Info(string licenseFile)
        {
            // main window
            _lt = Encryption.Encrypt("0");	// lt: licencetype (0=eval, 1=temp, 2=full)
            // These are the same defaults as the parameterless constructor. FromFile then replaces
            // them, and a missing file leaves them as they are.
            _lw = "";						// lw: license message - label message
            _cm = Encryption.Encrypt("0");	// cm: checkmode (0=on serial in cv, 1=on domain in cv, 2=on machine name, 3=on user, 4=independant)
            _cv = "";						// cv: checkvalue (serial, domain)
            _em = Encryption.Encrypt("2");	// em: evaluation mode (0=on expiration date in ev, 1=on duration in ev, 2=on file lines)
            _ev = Encryption.Encrypt("10");	// ev: evalutaion value (expiration date, duration in min, file lines)

            // About window
            _ci = "";						// customer id (e.g. 111-11-11-001)
            _cn = "";						// customer name (first name family name)
            _ca = "";						// customer address

            // general
            System.DateTime dateTime = System.DateTime.Now;
            dateTime = dateTime.AddDays(-1);
            _ed = Encryption.Encrypt(dateTime.Ticks.ToString());		// expire date (1st day to refuse)

            _lm = new List<Module>();				// Module list: Name, ExpireDate, AdditionalInfo

            _cs = "";							// checksum

            _errorType = Check.None;

            // set custom values
            this.SetToDefault();

            // load license info from file
            FromFile(licenseFile);
        }

        /// <summary>
        /// Instantiates a new Info object instance and initializes it with
        /// the data provided from the license data string array given.
        /// </summary>
        /// <param name="licenseData">License string data.</param>
        public Info(string[] licenseData)
        {
            // main window
            _lt = Encryption.Encrypt("0");	// lt: licencetype (0=eval, 1=temp, 2=full)
            // These are the same defaults as the parameterless constructor, which FromString then
            // replaces from the array.
            _lw = "";						// lw: license message - label message
            _cm = Encryption.Encrypt("0");	// cm: checkmode (0=on serial in cv, 1=on domain in cv, 2=on machine name, 3=on user, 4=independant)
            _cv = "";						// cv: checkvalue (serial, domain)
            _em = Encryption.Encrypt("2");	// em: evaluation mode (0=on expiration date in ev, 1=on duration in ev, 2=on file lines)
            _ev = Encryption.Encrypt("10");	// ev: evalutaion value (expiration date, duration in min, file lines)

            // About window
            _ci = "";						// customer id (e.g. 111-11-11-001)
            _cn = "";						// customer name (first name family name)
            _ca = "";						// customer address

            // general
            DateTime expireDate = DateTime.Now;
            expireDate = expireDate.AddDays(-1);

            _ed = Encryption.Encrypt(expireDate.Ticks.ToString());		// expire date (1st day to refuse)

            _lm = new List<Module>();				// Module list: Name, ExpireDate, AdditionalInfo

            _cs = "";							// checksum

            _errorType = Check.None;

            // set custom values
            this.SetToDefault();

            // load license info from string data
            FromString(licenseData);

        }

        /// <summary>
        /// Sets all license data to default values (free version, 20 file lines).
        /// </summary>
        private void SetToDefault()
        {
            _lt = Encryption.Encrypt(Convert.ToString(2));    // 0 = Evaluation, 1 = Temporary, 2 = Permanent
            _lw = Encryption.Encrypt("");
            _cm = Encryption.Encrypt(Convert.ToString(4));     // serial=0, domain=1, machine=2, user=3, independent = 4
            _cv = Encryption.Encrypt("");
            _em = Encryption.Encrypt(Convert.ToString(2));    // 0 = on expiration date, 1 = on duration, 2 = on file lines
            _ev = Encryption.Encrypt("20");

            _ci = Encryption.Encrypt("LiC_FreE_VersioN"); 	// customer id
            _cn = Encryption.Encrypt("generic");			// customer name
            _ca = Encryption.Encrypt("");                 // customer address

            _ed = Encryption.Encrypt(new DateTime(2020, 12, 31).Ticks.ToString());

            _lm = new List<Module>();

            _lm.Add(new Module("FILEMANAGER", new DateTime(2020, 12, 31), null));

            // The checksum must be computed after every field assignment above, so the defaults
            // pass the checksum comparison in CheckActivation.
            _cs = ComputeCheksum();

            // check activation state
            CheckActivation();

        }

        /// <summary>Gets the license mode (evaluation, temporary, permanent).</summary>
        /// <returns>The license mode.</returns>
        public Mode LicenseMode
        {
            // Non-numeric text throws FormatException, while a number outside Mode gives an
            // unnamed enum value instead of an error.
            get { return (Mode)(int.Parse(Encryption.Decrypt(_lt))); }
        }

        /// <summary>Gets the license info (e.g. license expiration warning).</summary>
        /// <returns>The license info.</returns>
        public string LicenseInfo
        {
            get { return Encryption.Decrypt(_lw); }
        }

        /// <summary>Gets the check mode (serial, domain, machine or user).</summary>
        /// <returns>The check mode.</returns>
        public Check CheckMode
        {
            get { return (Check)(int.Parse(Encryption.Decrypt(_cm))); }
        }

        /// <summary>Gets the check value (a serial number, domain names, machine names or user names separated by '|').</summary>
        /// <returns>The check value.</returns>
        public string CheckValue
        {
            get
            {
                // cvSerial is not Encrypted
                if (CheckMode == Check.Serial)
                {
                    // A serial check value is stored as the encrypted machine id, so it is
                    // returned as stored and compared against Encryption.Encrypt(GetHI()).
                    return _cv;
                }
                else
                {
                    return Encryption.Decrypt(_cv);
                }
            }
        }

        /// <summary>Gets the evaluation mode (expiration date, duration or lines).</summary>
        /// <returns>The evaluation mode.</returns>
        public Eval EvaluationMode
        {
            get { return (Eval)(int.Parse(Encryption.Decrypt(_em))); }
        }

        /// <summary>Gets the evaluation limit (expiration date, duration or max lines).</summary>
        /// <returns>The evaluation mode.</returns>
        public string EvaluationLimit
        {
            get { return Encryption.Decrypt(_ev); }
        }

        /// <summary>Gets the customer identification.</summary>
        /// <returns>The customer id.</returns>
        public string CustomerId
        {
            get { return Encryption.Decrypt(_ci); }
        }

        /// <summary>Gets the customer name.</summary>
        /// <returns>The customer name.</returns>
        public string CustomerName
        {
            get { return Encryption.Decrypt(_cn); }
        }

        /// <summary>Gets the customer address.</summary>
        /// <returns>The customer address.</returns>
        public string CustomerAddress
        {
            get { return Encryption.Decrypt(_ca); }
        }

        /// <summary>Gets the customer name.</summary>
        /// <returns>The customer name and address.</returns>
        public string CustomerNameAndAddress
        {
            // The address is appended only when non-empty, so an empty address yields just the
            // name with no trailing ", ".
            get
            {
                // output
                if (Encryption.Decrypt(_ca) != "")
                {
                    return Encryption.Decrypt(_cn) + ", " + Encryption.Decrypt(_ca);
                }
                else
                {
                    return Encryption.Decrypt(_cn);
                }
            }
        }

        /// <summary>Gets the license expiration date.</summary>
        /// <returns>The license expiration date.</returns>
        public DateTime ExpirationDate
        {
            get { return new DateTime(long.Parse(Encryption.Decrypt(_ed))); }
        }


        /// <summary>Gets if the software is in evaluation mode or not.</summary>
        /// <returns>Evaluation mode on/off.</returns>
        public bool IsEvaluation
        {
            // Any non-activated state counts as evaluation, including a non-evaluation license
            // whose check failed.
            get { return !_isActivated; }
        }


        /// <summary>Gets the license expiration date.</summary>
        /// <returns>The license expiration date.</returns>
        public bool HasExpired
        {
            // The overall expiry always applies. The evaluation date applies only when the license
            // is not activated and the evaluation mode is Expiration.
            get
            {
                // The general license expiration date always applies...
                if (ExpirationDate.CompareTo(System.DateTime.Now) < 0)
                    return true;

                // ...but as the software can be used in evaluation-modus until a given evaluation expiration date, we do also check it depending on existing licensing state
                if (!_isActivated && EvaluationMode == Eval.Expiration)
                {
                    // In this branch EvaluationLimit must hold a tick count, and non-numeric text
                    // throws FormatException.
                    System.DateTime evalDate = new DateTime(long.Parse(EvaluationLimit));
                    if (evalDate.CompareTo(DateTime.Now) < 0)
                        return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Gets the reason why the license in not activated.
        /// </summary>
        /// <returns>The license activation error.</returns>
        public Check CheckError
        {
            get { return _errorType; }
        }

        /// <summary>
        /// Checks if the license is activated.
        /// </summary>
        private void CheckActivation()
        {
            // The license starts inactive, and only a passing check below sets it to active.
            _isActivated = false;

            // A customer id is required, together with a name or an address. The text with ", "
            // removed is empty only when both name and address are empty.
            if (CustomerId != "" && CustomerNameAndAddress.Replace(", ", "").Length > 0)
            {
                // An empty stored checksum and a stored checksum that differs from the recomputed
                // one both reset the license to defaults.
                if (_cs.CompareTo("") == 0 || ComputeCheksum().CompareTo(_cs) != 0)
                {
                    // No checksum or license is tampered with
                    SetToDefault();
                }
                else if (ExpirationDate.CompareTo(System.DateTime.Now) >= 0)
                {
                    // Evaluation licenses skip every check and are never activated here.
                    if (LicenseMode != Mode.Evaluation)
                    {
                        if (CheckMode == Check.Domain)
                        {
                            // split the domain names by identifier '|'
                            string[] domainArray = CheckValue.Split('|');

                            // check if the environment domain name match some of the names of the domain names
                            foreach (string domain in domainArray)
                            {
                                // The comparison ignores case, and the domain may also equal the
                                // listed name plus ".CH". For example, a listed "office" matches
                                // the domain "OFFICE" or "Office.ch".
                                if ( Environment.UserDomainName.ToUpper().CompareTo(domain.ToUpper()) == 0  ||  Environment.UserDomainName.ToUpper().CompareTo(domain.ToUpper() + ".CH") == 0)
                                {
                                    _isActivated = true;
                                    break;
                                }
                            }

                            if (!_isActivated)
                            {
                                _errorType = Check.Domain;
                            }
                        }
                        else if (CheckMode == Check.Serial)
                        {
                            string hi = GetHI();

                            // This relies on Encrypt producing the same output for the same input,
                            // because the stored value is compared in encrypted form.
                            if (CheckValue.CompareTo(Encryption.Encrypt(hi)) == 0)
                            {
                                _isActivated = true;
                            }
                            else
                            {
                                _errorType = Check.Serial;
                            }
                        }
                        else if (CheckMode == Check.Machine)
                        {
                            // split the machine names by identifier '|'
                            string[] machineNameArray = CheckValue.Split('|');

                            // check if the environment machine name match some of the names of the machine names
                            foreach (string machineName in machineNameArray)
                            {
                                // Machine names are compared without regard to case; the first
                                // match activates the license.
                                if (Environment.MachineName.ToUpper().CompareTo(machineName.ToUpper()) == 0)
                                {
                                    _isActivated = true;
                                    break;
                                }
                            }

                            if (!_isActivated)
                            {
                                _errorType = Check.Machine;
                            }
                        }
                        else if (CheckMode == Check.User)
                        {
                            // split the user names by identifier '|'
                            string[] userNameArray = CheckValue.Split('|');

                            // check if the environment user name match some of the names of the user names
                            foreach (string userName in userNameArray)
                            {
                                // User names are compared without regard to case; the first match
                                // activates the license.
                                if (Environment.UserName.ToUpper().CompareTo(userName.ToUpper()) == 0)
                                {
                                    _isActivated = true;
                                    break;
                                }
                            }

                            if (!_isActivated)
                            {
                                _errorType = Check.User;
                            }
                        }

                        else if (CheckMode == Check.None)
                        {
                            // Check.None binds the license to no serial, domain, machine or user.
                            // A valid, unexpired, non-evaluation license activates directly.
                            _isActivated = true;
                        }

                    }		// if (LicenseMode != Mode.Evaluation)

                }		// if (ExpirationDate.CompareTo(DateTime.Now) >= 0)


            }		// if (CustomerId != "" && CustomerNameAndAddress.Replace(", ", "").Length > 0)

            // A non-evaluation license that failed any step falls back to defaults, while an
            // evaluation license keeps its loaded data but stays inactive.
            if (!_isActivated && LicenseMode != Mode.Evaluation)
            {
                SetToDefault();
            }

        }
        /// <summary>
        /// Gets the allowed modules names.
        /// </summary>
        /// <returns>The array with all module names or null.</returns>
        public string[] GetAllowedModulesNames()
        {
            // This returns an empty array, never null, and skips modules whose name is blank or
            // whitespace.
            List<string> A = new List<string>();

            foreach (Module M in _lm)
            {
                if (M.IsAllowed && M.Name.Trim() != "")
                {
                    A.Add(M.Name);
                }
            }

            return A.ToArray();
        }

        /// <summary>
        /// Gets the specified module.
        /// </summary>
        /// <param name="licenseModuleName">Module name.</param>
        /// <returns>The module instance or null.</returns>
        public Module GetModule(string licenseModuleName)
        {
            // The name match is exact and case-sensitive, and only the first module with that name
            // is returned.
            foreach (Module M in _lm)
            {
                if (M.Name == licenseModuleName)
                {
                    return M;
                }
            }
            return null;
        }

        /// <summary>
        /// Determines whether the specified module is allowed.
        /// </summary>
        /// <param name="licenseModuleName">Module name.</param>
        /// <returns>
        /// 	<c>true</c> if the specified module is allowed; otherwise, <c>false</c>.
        /// </returns>
        public bool IsModuleAllowed(string licenseModuleName)
        {
            // check the expire date for all modules
            if (new DateTime(long.Parse(Encryption.Decrypt(_ed))) <= DateTime.Now)
            {
                // Overall expiry counts the current instant itself as expired (<=), whereas
                // Module.IsAllowed accepts equality.
                return false;
            }

            // check the expire date for the given module
            foreach (Module M in _lm)
            {
                // The first module with that name decides, even if a later duplicate would be
                // allowed.
                if (M.Name == licenseModuleName)
                {
                    return M.IsAllowed;
                }
            }
            return false;
        }

        /// <summary>
        /// Fills all infos with data from string array.
        /// </summary>
        /// <param name="licenseData">Encrypted license string data (use ToArray()).</param>
        public void FromString(string[] licenseData)
        {
            // try to set data, if a problem occurse (FormatOutOfRange etc.) all data is wrong
            try
            {
                // Entries 0 to 9 hold the ten encrypted fields in this order. Entry 10 is the
                // encrypted module count, then three entries per module, then the checksum.
                _ci = licenseData[0];
                _lt = licenseData[1];
                _lw = licenseData[2];
                _cm = licenseData[3];
                _cv = licenseData[4];
                _em = licenseData[5];
                _ev = licenseData[6];
                _cn = licenseData[7];
                _ca = licenseData[8];
                _ed = licenseData[9];

                // With n modules the checksum starts at index 11 + 3n; for example, 2 modules put
                // it at index 17.
                int noOfModules = int.Parse(Encryption.Decrypt(licenseData[10]));
                _lm = new List<Module>();
                int k = 11;
                for (int i = 0; i < noOfModules; i++)
                {
                    string name = Encryption.Decrypt(licenseData[k]);
                    DateTime expireDate = new DateTime(long.Parse(Encryption.Decrypt(licenseData[(k + 1)])));
                    string additionalInfo = Encryption.Decrypt(licenseData[(k + 2)]);
                    _lm.Add(new Module(name, expireDate, additionalInfo));

                    k = k + 3;
                }

                _cs = "";
                // The checksum may span several entries. They are trimmed and joined until a lone
                // "\r" entry or the end of the array.
                for (int i = k; i < licenseData.Length; i++)
                {
                    if (licenseData[i] == "\r")
                    {
                        break;
                    }
                    else
                    {
                        _cs += licenseData[i].Trim();
                    }
                }

            }
            catch { } // don't handle the exception. Default values will be used.

            // This runs even after a swallowed parse failure, so fields already assigned are
            // validated together with the defaults that remain.
            CheckActivation();


        }

        /// <summary>
        /// Fills all infos with data from file.
        /// </summary>
        /// <param name="filename">The filename.</param>
        public void FromFile(String filename)
        {
            // A missing file returns before CheckActivation and leaves the state set by the
            // caller.
            if (!File.Exists(filename))
            {
                return;
            }

            FileStream fs = null;
            StreamReader sr = null;
            try
            {
                // FileShare.ReadWrite lets the file be read while another process has it open for
                // writing.
                fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                // Encoding.Unicode must match the encoding ToFile writes with.
                sr = new StreamReader(fs, Encoding.Unicode);

                _ci = sr.ReadLine();
                _lt = sr.ReadLine();
                _lw = sr.ReadLine();
                _cm = sr.ReadLine();
                _cv = sr.ReadLine();
                _em = sr.ReadLine();
                _ev = sr.ReadLine();
                _cn = sr.ReadLine();
                _ca = sr.ReadLine();
                _ed = sr.ReadLine();

                // A short or unreadable file throws somewhere in this block. The catch keeps the
                // fields read up to that point, and defaults remain for the rest.
                int noOfModules = int.Parse(Encryption.Decrypt(sr.ReadLine()));
                _lm = new List<Module>();
                for (int i = 0; i < noOfModules; i++)
                {
                    string name = Encryption.Decrypt(sr.ReadLine());
                    DateTime expireDate = new DateTime(long.Parse(Encryption.Decrypt(sr.ReadLine())));
                    string additionalInfo = Encryption.Decrypt(sr.ReadLine());
                    _lm.Add(new Module(name, expireDate, additionalInfo));
                }

                _cs = "";
                // Unlike FromString, lines are joined untrimmed, and the first blank line ends the
                // checksum.
                while (sr.Peek() > -1)
                {
                    string line = sr.ReadLine();

                    // stop at the first empty line of the file
                    if (line.Trim().CompareTo("") == 0 || line.Trim().CompareTo("\r") == 0)
                        break;

                    _cs += line;

                }

            }
            catch { } // don't handle the exception. Default values will be used.
            finally
            {
                // Closing the reader also closes fs, and closing fs afterwards has no further
                // effect.
                if (sr != null)
                    sr.Close();

                if (fs != null)
                    fs.Close();
            }

            CheckActivation();
        }

        /// <summary>
        /// Saves all data into a license file.
        /// </summary>
        /// <param name="filename">The license filename.</param>
        public void ToFile(String filename)
        {
            FileStream fs = null;
            StreamWriter sw = null;

            try
            {
                // FileMode.Create truncates any existing file before writing.
                fs = new FileStream(filename, FileMode.Create, FileAccess.Write, FileShare.None);
                sw = new StreamWriter(fs, Encoding.Unicode);

                sw.WriteLine(_ci);
                sw.WriteLine(_lt);
                sw.WriteLine(_lw);
                sw.WriteLine(_cm);
                sw.WriteLine(_cv);
                sw.WriteLine(_em);
                sw.WriteLine(_ev);
                sw.WriteLine(_cn);
                sw.WriteLine(_ca);
                sw.WriteLine(_ed);

                // The count is encrypted as decimal text, which FromFile decrypts and passes to
                // int.Parse.
                sw.WriteLine(Encryption.Encrypt(_lm.Count.ToString()));
                foreach (Module M in _lm)
                {
                    sw.WriteLine(Encryption.Encrypt(M.Name));
                    sw.WriteLine(Encryption.Encrypt(M.ExpirationDate.Ticks.ToString()));
                    sw.WriteLine(Encryption.Encrypt(M.AdditionalInfo));
                }

                // The checksum is written as a single line, and FromFile reads lines until a blank
                // one.
                sw.WriteLine(_cs);
            }
            catch { } // don't handle the exception. 
            finally
            {
                if (sw != null)
                    sw.Close();

                if (fs != null)
                    fs.Close();
            }
        }

        /// <summary>
        /// Gets all data as encrypted string array.
        /// </summary>
        /// <returns>String array including all license data.</returns>
        public string[] ToArray()
        {
            // The order is the same as ToFile so that FromString can read the result back.
            List<string> license = new List<string>();
            license.Add(_ci);
            license.Add(_lt);
            license.Add(_lw);
            license.Add(_cm);
            license.Add(_cv);
            license.Add(_em);
            license.Add(_ev);
            license.Add(_cn);
            license.Add(_ca);
            license.Add(_ed);

            license.Add(Encryption.Encrypt(_lm.Count.ToString()));
            foreach (Module M in _lm)
            {
                license.Add(Encryption.Encrypt(M.Name));
                license.Add(Encryption.Encrypt(M.ExpirationDate.Ticks.ToString()));
                license.Add(Encryption.Encrypt(M.AdditionalInfo));
            }

            license.Add(_cs);

            return license.ToArray();
        }

        /// <summary>
        /// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </returns>
        public override string ToString()
        {
            // Every field is decrypted and parsed here, so a field that does not parse throws
            // instead of being skipped.
            string output = "License mode: " + LicenseMode.ToString() +
                "\nLicense warning: " + Encryption.Decrypt(_lw) +
                "\nCheck type: " + CheckMode.ToString() +
                "\nCheck value: " + Encryption.Decrypt(_cv) +
                "\nEvaluation mode: " + EvaluationMode.ToString() +
                "\nEvaluation limit: " + Encryption.Decrypt(_ev) +
                "\nCustomer ID: " + Encryption.Decrypt(_ci) +
                "\nCustomer name: " + Encryption.Decrypt(_cn) +
                "\nCustomer address: " + Encryption.Decrypt(_ca) +
                "\nExpiration date: " + new DateTime(long.Parse(Encryption.Decrypt(_ed))).ToShortDateString() +
                "\n\nLicensed modules:\n";
            foreach (Module M in _lm)
            {
                output += "- " + M.Name + "\n";
            }
            return output;
        }

        /// <summary>
        /// Gets a machine identification string computed out of the processor id, board id and if necessary drive id
        /// </summary>
        /// <returns>The machine identification string.</returns>
        public static string GetHI()
        {
            // The result is the board serial followed by the processor id. The disk volume serial
            // replaces the board serial only when that is empty, and a hash of the machine and
            // domain name is used only when both are empty.
            ManagementObjectCollection moc = null;


            #region Processor
            // Computer CPU information - processor ID
            ManagementObjectSearcher searcherCPU = new ManagementObjectSearcher("Select ProcessorID From Win32_processor");
            moc = searcherCPU.Get();
            string cpu = "";
            try
            {
                foreach (ManagementObject mo in moc)
                {
                    // When there are several processors, the last one enumerated wins.
                    cpu = mo["ProcessorID"].ToString();   // processor ID result
                }
            }
            catch (Exception) { }
            #endregion

            #region BIOS
            // Computer baseboard information - board serial number, ...
            ManagementObjectSearcher searcherBI = new ManagementObjectSearcher("SELECT SerialNumber FROM Win32_BaseBoard");
            moc = searcherBI.Get();
            string bios = "";
            try
            {
                foreach (ManagementObject mo in moc)
                {
                    // A cast is used instead of ToString, so a null SerialNumber leaves bios null
                    // rather than empty. In that case the disk lookup below is skipped.
                    bios = (string)mo["SerialNumber"];
                }
            }
            catch (Exception) { }
            #endregion

            #region HDD
            if (bios == "")
            {
                // Computer drive information - drive serial number, ...
                try
                {
                    // find drive letter (normally C:)
                    string driveLetter = "";
                    // The first ready drive in enumeration order is used, which is not necessarily
                    // C:.
                    foreach (DriveInfo d in DriveInfo.GetDrives())
                    {
                        if (d.IsReady == true)
                        {
                            driveLetter = d.RootDirectory.ToString();
                            break;
                        }
                    }

                    // Remove delimiters.
                    if (driveLetter.EndsWith(":\\"))
                    {
                        // The trailing ":\" is removed, so "C:\" becomes "C", and the WMI key adds
                        // ":" back.
                        driveLetter = driveLetter.Substring(0, driveLetter.Length - 2);
                    }

                    ManagementObject disk = new ManagementObject("win32_logicaldisk.deviceid=\"" + driveLetter + ":\"");
                    disk.Get();
                    bios = disk["VolumeSerialNumber"].ToString();					// volume serial number (also possible are VolumeName, DriveType etc.)
                }
                catch (Exception) { }
            }
            #endregion

            if (bios != "" || cpu != "")
            {
                return bios + cpu;
            }
            else
            {
                // fallback to machine name

                string st = System.Environment.MachineName;
                // Appending the domain makes machines with the same name in different domains hash
                // differently.
                if (System.Environment.UserDomainName != null)
                    st += System.Environment.UserDomainName;
                UnicodeEncoding ue = new UnicodeEncoding();
                MD5CryptoServiceProvider md5Csp = new MD5CryptoServiceProvider();
                byte[] ba = ue.GetBytes(st);
                byte[] hash = md5Csp.ComputeHash(ba);
                string hi = "";
                for (int i = 0; i < hash.Length; i++)
                {
                    // Each hash byte becomes two upper-case hex digits, so the 16-byte MD5 gives a
                    // 32-character string.
                    hi += string.Format("{0:X2}", hash[i]);
                }

                return hi;

            }

        }

        /// <summary>
        /// Compute a checksum based on the current status
        /// </summary>
        /// <returns>Checksum</returns>
        private string ComputeCheksum()
        {
            // This uses the same order as ToFile. Modules are re-encrypted from their decrypted
            // values, so the result matches only if Encrypt is deterministic.
            string crypted = _ci + _lt + _lw + _cm + _cv + _em + _ev + _cn + _ca + _ed;

            crypted += Encryption.Encrypt(_lm.Count.ToString());

            foreach (Module mdl in _lm)
            {
                crypted += Encryption.Encrypt(mdl.Name) +
                    Encryption.Encrypt(mdl.ExpirationDate.Ticks.ToString()) +
                    Encryption.Encrypt(mdl.AdditionalInfo);
            }

            return Encryption.GetChecksum(crypted);
        }

    }

}
