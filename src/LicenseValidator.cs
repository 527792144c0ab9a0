/*
 * Keeps one QlmLicense object together with the current activation and computer keys and the
 * outcome of the last validation. The constructor points the library at the configured server,
 * reads the stored keys, and validates them if an activation key was found. ValidateLicense is the
 * only method that refreshes the expired, remaining-days, expiring and message fields, and only a
 * license that passes it has its keys stored. ActivateLicense gets a computer key from the server
 * and then goes through ValidateLicense. ReleaseLicense deletes the stored keys only after the
 * server accepts the release.
 */
using System;
using System.Configuration;
using QlmLicenseLib;

namespace QLM
{
    /// <summary>
    /// Validates, activates and releases this computer's license through the license library.
    /// </summary>
    public class LicenseValidator
    {
        /// <summary>
        /// Status bit that must be set for a license to count as valid.
        /// </summary>
        private const int LICENSE_VALID = 2;
        // Every bit that QlmLicenseFrm tests as an error, LICENSE_INVALID (4) to LICENSE_EXPIRED (512).
        private const int LICENSE_ERRORS = 4 | 8 | 16 | 32 | 64 | 128 | 256 | 512;
        /// <summary>
        /// Tested on its own so Expired can be reported, even though the same bit is also among
        /// LICENSE_ERRORS.
        /// </summary>
        private const int LICENSE_EXPIRED = 512;

        private QlmLicense qlmLicense = new QlmLicense();
        private string activationKey = String.Empty;
        private string computerKey = String.Empty;
        /// <summary>
        /// Read once from app settings, and null if that setting is absent.
        /// </summary>
        private string evaluationKey = ConfigurationManager.AppSettings["EvaluationKey"];
        private bool expired = false;
        private bool isExpiring = false;
        private int remainingDays = 0;
        private string lastValidationMessage = String.Empty;

        /// <summary>
        /// Constructor: reads the stored keys and validates them once.
        /// </summary>
        public LicenseValidator()
        {
            qlmLicense.DefaultWebServiceUrl = ConfigurationManager.AppSettings["WebServiceUrl"];
            qlmLicense.ReadKeys(ref activationKey, ref computerKey);
            // An empty activation key means nothing was stored, so the fields keep their defaults
            // and no validation call is made.
            if (activationKey.Length > 0)
            {
                // The fields themselves are passed by ref, so the results land directly in
                // isExpiring and lastValidationMessage.
                ValidateLicense(activationKey, computerKey, ref isExpiring, ref lastValidationMessage);
            }
        }

        public QlmLicense QlmLicense
        {
            get { return qlmLicense; }
        }

        public string ActivationKey
        {
            get { return activationKey; }
        }

        public string EvaluationKey
        {
            get { return evaluationKey; }
        }

        public bool Expired
        {
            get { return expired; }
        }

        public int RemainingDays
        {
            get { return remainingDays; }
        }

        public bool IsExpiring
        {
            get { return isExpiring; }
        }

        public string LastValidationMessage
        {
            get { return lastValidationMessage; }
        }

        public string GetMachineID()
        {
            return Environment.MachineName;
        }

        public bool ValidateLicense(string activationKey, string computerKey, ref bool isExpiring, ref string message)
        {
            // The computer key is validated when there is one; otherwise the bare activation key
            // is.
            string key = String.IsNullOrEmpty(computerKey) ? activationKey : computerKey;
            qlmLicense.ValidateLicenseEx(key, GetMachineID());
            int status = (int)qlmLicense.GetStatus();
            message = lastValidationMessage = qlmLicense.GetErrorMessage(key, status);
            expired = (status & LICENSE_EXPIRED) != 0;

            DateTime? expiryDate = qlmLicense.ExpiryDate;
            // Whole days from today to expiry, e.g. expiry on the 20th and today the 15th gives 5.
            // The value is negative once the date has passed and 0 when there is no expiry date.
            remainingDays = expiryDate.HasValue ? (expiryDate.Value.Date - DateTime.Today).Days : 0;
            // Records only that an expiry date exists, not how near it is; both the caller's ref
            // and the field receive it.
            isExpiring = this.isExpiring = expiryDate.HasValue;

            // Needs the valid bit and no error bit, so an expired license (512) fails even when
            // bit 2 is set.
            bool isValid = (status & LICENSE_VALID) != 0 && (status & LICENSE_ERRORS) == 0;
            if (isValid)
            {
                // Stored so that the next start reads this license.
                qlmLicense.StoreKeys(activationKey, computerKey);
                this.activationKey = activationKey;
                this.computerKey = computerKey;
            }
            return isValid;
        }

        public bool ActivateLicense(string activationKey, ref string errorMessage)
        {
            string computerKey;
            // On failure errorMessage already holds the server's reason through the out parameter.
            if (!qlmLicense.ActivateLicense(activationKey, GetMachineID(), out computerKey, out errorMessage))
            {
                return false;
            }
            // ValidateLicense stores the keys once they validate.
            return ValidateLicense(activationKey, computerKey, ref isExpiring, ref errorMessage);
        }

        public bool ReleaseLicense(out string errorMessage)
        {
            if (!qlmLicense.ReleaseLicense(activationKey, GetMachineID(), out errorMessage))
            {
                return false;
            }
            // Keys are deleted only after a successful release, so a refused release leaves the
            // license stored.
            qlmLicense.DeleteKeys();
            activationKey = String.Empty;
            computerKey = String.Empty;
            return true;
        }
    }
}
