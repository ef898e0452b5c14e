using System;
using System.Management;
using System.Security;
using System.Security.Cryptography;


namespace dortavel.geodesy.geosuite.transformer.license
{
    /// <summary>
    /// The name, expiration date and extra info are stored encrypted and decrypted on every access.
    /// </summary>
    public class Module
    {
        string _mn; // module name
        string _ai; // additional info
        /// <summary>
        /// This initializer only matters for the private constructor, because the public one
        /// overwrites it.
        /// </summary>
        string _ed = Encryption.Encrypt(new DateTime(2010, 12, 31).Ticks.ToString()); // expire date

        // prevent this non-licensed object instance to be instantiated
        private Module()
        {
        }

        // the license to instantiate all objects
        public Module(string moduleName, DateTime expirationDate, string additionalInfo)
        {
            _mn = Encryption.Encrypt(moduleName);
            _ed = Encryption.Encrypt(expirationDate.Ticks.ToString());
            // SetToDefault passes null here, so AdditionalInfo returns whatever Decrypt yields for
            // Encrypt(null).
            _ai = Encryption.Encrypt(additionalInfo);
        }

        /// <summary>
        /// Gets the module name.
        /// </summary>
        /// <returns>The module name.</returns>
        public string Name
        {
            get { return Encryption.Decrypt(_mn); }
        }

        /// <summary>
        /// Gets the "is allowed" status.
        /// </summary>
        /// <returns>The "IsAllowed" status.</returns>
        public bool IsAllowed
        {
            get
            {
                DateTime exp = new DateTime(long.Parse(Encryption.Decrypt(_ed)));
                // A module stays allowed up to and including its expiration instant.
                return exp.CompareTo(DateTime.Now) >= 0;
            }
        }

        /// <summary>
        /// Gets the module expiration date.
        /// </summary>
        /// <returns>The module expiration date.</returns>
        public DateTime ExpirationDate
        {
            get { return new DateTime(long.Parse(Encryption.Decrypt(_ed))); }
        }

        /// <summary>
        /// Gets the additional info.
        /// </summary>
        /// <returns>The additional info.</returns>
        public string AdditionalInfo
        {
            get { return Encryption.Decrypt(_ai); }
        }

    }
}
