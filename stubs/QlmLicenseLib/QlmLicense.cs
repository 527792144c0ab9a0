// Stand-in for the licence library and its licence server, written from the program's calls only.
// It holds no vendor key, so it confirms no licence key, and its server refuses every activation
// and release without connecting anywhere.
using System;
using System.IO;

namespace QlmLicenseLib
{
    [Flags]
    public enum ELicenseStatus
    {
        LICENSE_INVALID = 4,
        LICENSE_FORMAT_INCORRECT = 64
    }

    public class QlmLicense
    {
        private ELicenseStatus status = ELicenseStatus.LICENSE_INVALID;

        /// <summary>
        /// The licence server's address.
        /// </summary>
        public string DefaultWebServiceUrl { get; set; }

        /// <summary>
        /// Expiry of the last validated key: none, since no key is confirmed.
        /// </summary>
        public DateTime? ExpiryDate
        {
            get { return null; }
        }

        public void ValidateLicenseEx(string key, string computerId)
        {
            status = ELicenseStatus.LICENSE_INVALID;
            if (String.IsNullOrEmpty(key))
                status |= ELicenseStatus.LICENSE_FORMAT_INCORRECT;
        }

        public ELicenseStatus GetStatus()
        {
            return status;
        }

        public string GetErrorMessage(string key, int status)
        {
            string message = String.Empty;
            if ((status & (int)ELicenseStatus.LICENSE_INVALID) != 0)
                message += "The license key cannot be confirmed.";
            if ((status & (int)ELicenseStatus.LICENSE_FORMAT_INCORRECT) != 0)
                message += " The license key is empty.";
            return message.Trim();
        }

        // The stored keys: first line the activation key, second the computer key.
        private static string KeysFile
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "QlmLicenseLib", "keys.txt"); }
        }

        public void ReadKeys(ref string activationKey, ref string computerKey)
        {
            string[] lines = File.Exists(KeysFile) ? File.ReadAllLines(KeysFile) : new string[0];
            activationKey = lines.Length > 0 ? lines[0] : String.Empty;
            computerKey = lines.Length > 1 ? lines[1] : String.Empty;
        }

        public void StoreKeys(string activationKey, string computerKey)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(KeysFile));
            File.WriteAllLines(KeysFile, new string[] { activationKey, computerKey });
        }

        public void DeleteKeys()
        {
            File.Delete(KeysFile);
        }

        public bool ActivateLicense(string activationKey, string computerId, out string computerKey, out string message)
        {
            computerKey = String.Empty;
            message = "The license server at " + DefaultWebServiceUrl + " refused activation of key " + activationKey + " for " + computerId + ".";
            return false;
        }

        public bool ReleaseLicense(string activationKey, string computerId, out string message)
        {
            message = "The license server at " + DefaultWebServiceUrl + " refused release of key " + activationKey + " for " + computerId + ".";
            return false;
        }
    }
}
