/*
 * A license dialog that wraps a QLM.LicenseValidator: on load it reads the stored activation and
 * computer keys, shows either the evaluation state or a masked copy of the activation key, and
 * validates a stored pair to switch the form into its registered state. Typing a key re-validates
 * it on each change and sets a status icon and tooltip. The Activate button follows the checked
 * radio button (evaluation, store page or online activation) unless its caption is "OK", and every
 * call raises QlmActivate with the library's current status and the result label text. Button
 * captions double as mode flags: "OK" and "Un-register" are set only by successfulActivation and
 * are tested by text in the click handlers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using QlmLicenseLib;
using System.Text.RegularExpressions;
using QLM;

namespace QlmControlSample
{
    public partial class QlmLicenseFrm : Form
    {
        // Delegate & Event for outside sources notification: Activation & Close 
        public delegate void QlmActivateHandler(QlmLicenseLib.ELicenseStatus status, string message);
        public event QlmActivateHandler QlmActivate;
        public delegate void QlmCloseHandler();
        public event QlmCloseHandler QlmClose;

        /// <summary>
        /// Bit flags matched against the integer value of ELicenseStatus through IsTrue;
        /// ValidateLicenseKey tests them in a fixed priority order.
        /// </summary>
        private const int LICENSE_VALID = 2;
        private const int LICENSE_INVALID = 4;
        private const int DB_MISSING_OR_CORRUPTED = 8;
        private const int DOMAIN_LIC_SERVER_DOMAIN_MISMATCH = 16;
        private const int LICENSE_REVOKED = 32;
        private const int LICENSE_FORMAT_INCORRECT = 64;
        private const int LICENSER_COMPONENT_NOT_COMPATIBLE = 128;
        private const int MAC_ADDRESS_NOT_COMPATIBLE = 256;
        private const int LICENSE_EXPIRED = 512;

        private QLM.LicenseValidator lv = null;
        private string activationKey = String.Empty;
        /// <summary>
        /// The masked text put into the key box by LoadData, kept so Activate can tell whether the
        /// user left it unchanged.
        /// </summary>
        private string maskedActivationKey = String.Empty;
        private string computerKey = String.Empty;
        private string webServiceUrl = String.Empty;
        private string qlmUserData = String.Empty;
        private string activationSuccess = "This computer is now authorized to use Fathom";
        private string activationFailed = "The authorization failed";

        /// <summary>
        /// Constructor
        /// </summary>
        public QlmLicenseFrm(QLM.LicenseValidator lv)
        {
            // The validator is dereferenced at once, so a null argument throws here before any
            // controls exist.
            this.lv = lv;
            this.webServiceUrl = this.lv.QlmLicense.DefaultWebServiceUrl;
            InitializeComponent();
        }


        #region Public members

        public string ActivationKey
        {
            get { return this.activationKey; }
            set { activationKey = value; }
        }

        public string ComputerKey
        {
            get { return this.computerKey; }
            set { this.computerKey = value; }
        }

        #endregion
        #region Private members

        private void btnActivate_Click(object sender, EventArgs e)
        {
            Activate(sender, e);
        }
        private void QlmLicenseFrm_Load(object sender, EventArgs e)
        {
            // Skips key reading when the form is hosted by the designer, where the validator is
            // not used.
            if (this.DesignMode)
                return;
            LoadData(sender, e);
        }
        private void txtActivationKey_TextChanged(object sender, EventArgs e)
        {
            ValidateLicenseKey(txtActivationKey.Text);
        }
        private void btnClose_Click(object sender, EventArgs e)
        {
            // The caption is "Un-register" only after LoadData found a valid, non-expiring stored
            // license.
            if(btnClose.Text == "Un-register") {
                this.lblResult.Text = "Un-registering computer...";
                // Pumps messages so the status text paints before the blocking release call.
                Application.DoEvents();
                string errorMessage = null;
                if(lv.ReleaseLicense(out errorMessage)) {
                    MessageBox.Show("The Fathom registration has been removed from this comptuer");
                    this.Close();
                }
                lblResult.Text = errorMessage;
            } else {
                // Any other caption ends the whole process with exit code 3 rather than just
                // closing the dialog.
                Environment.Exit(3);
            }
        }
        private void radPurchase_CheckedChanged(object sender, EventArgs e)
        {
            if (radPurchase.Checked)
                btnActivate.Text = "Visit Store";
        }

        private void radOnline_CheckedChanged(object sender, EventArgs e)
        {
            // Online is the only mode that uses the key box, so its controls follow this radio
            // button's state.
            bool ckd = radOnline.Checked;

            this.txtActivationKey.Enabled = ckd;
            this.label1.Enabled = ckd;
            this.pictActivationKey.Enabled = ckd;
            if (ckd)
            {
                btnActivate.Text = "Activate";
                btnClose.Enabled = true;
            }

        }

        private void radEvaluation_CheckedChanged(object sender, EventArgs e)
        {
            if (radEvaluation.Checked)
                btnActivate.Text = "Continue";
        }

        private void label1_Click(object sender, EventArgs e)
        {

        }

        // Actual functionaltiy
        public void Activate(object sender, EventArgs e)
        {
            try{
                this.UseWaitCursor = true;
                Application.DoEvents();

                // "OK" means the stored license was already valid on load, so the button just
                // dismisses the form.
                if(btnActivate.Text == "OK") {
                    this.Close();
                } else if(radEvaluation.Checked){
                    bool isExpiring = false;
                    string message = string.Empty;
                    // True when the validator's current activation key is already the evaluation
                    // key.
                    bool isFirstEvaluation = lv.ActivationKey == lv.EvaluationKey; // See if evaluation had already started

                    if(lv.ValidateLicense(lv.EvaluationKey, null, ref isExpiring, ref message)){
                        // The notice appears only when the keys differed before this call and
                        // fewer than 15 days are left.
                        if(!isFirstEvaluation && lv.RemainingDays < 15){
                            MessageBox.Show("Fathom has been evaluated on this comptuer before. \nThere are " + lv.RemainingDays + " days left in the evaluation period.");
                        }
                        this.Close();
                    }else if(lv.Expired){
                        lblResult.Text = "Fathom has already been evaluated on this computer for longer than 15 days\n" +
                                         "Please purchase a license to continue using Fathom.";
                        EvaluationExpired();
                        radPurchase.Enabled = true;
                    }else{
                        lblResult.Text = "Failed to start evaluation\n" + message;
                    }
                } else if (radPurchase.Checked) {
                    System.Diagnostics.Process.Start("http://store.example/download");
                    // Switching back to online mode restores the "Activate" caption and enables
                    // the key box for the purchased key.
                    radOnline.Checked = true;
                } else if (radOnline.Checked) {
                    lblResult.Text = "Activating license...";
                    Application.DoEvents();

                    string errorMessage = String.Empty;
                    string realKey = txtActivationKey.Text;
                    // If the box still holds the "XXXX-...-1234" style mask from LoadData, the
                    // mask itself is not a key, so the validator's stored key is sent instead.
                    if(maskedActivationKey == realKey){ // The masked key has not changed
                        realKey = lv.ActivationKey;     // Activate with the real key
                    }
                    if (lv.ActivateLicense(realKey, ref errorMessage)) {
                        updatePictStatus(true);
                        this.pictActivationKey.Image = this.imgList16.Images["certificate_ok.png"];
                        MessageBox.Show(activationSuccess + "\n" + errorMessage);
                        this.Close();
                    } else {
                        lblResult.Text = activationFailed + "\n" + errorMessage;
                        updatePictStatus(false);
                        this.toolTip1.SetToolTip(this.pictActivationKey, activationFailed);
                    }
                }
            }catch(Exception ex) {
                lblResult.Text = activationFailed + " " + ex.Message;
                this.toolTip1.SetToolTip(this.pictActivationKey, activationFailed);
            }finally{
                this.UseWaitCursor = false;
            }
            // Runs after every path, including the ones that already called Close, so listeners
            // always get the outcome text.
            OnQlmActivate(sender, e);
        }

        public bool ValidateLicenseKey(string licenseKey)
        {
            // Removes everything but ASCII letters and digits, so "AB-12 cd" is validated as
            // "AB12cd".
            Regex re = new Regex("[^0-9a-zA-Z]");
            licenseKey = re.Replace(licenseKey, "");

            QlmLicenseLib.QlmLicense qlmLicense = lv.QlmLicense;
            // The status is read back from the shared QlmLicense object, so this call also changes
            // what OnQlmActivate later reports.
            qlmLicense.ValidateLicenseEx(licenseKey, lv.GetMachineID());
            QlmLicenseLib.ELicenseStatus licenseStatus = qlmLicense.GetStatus();
            string licenseStatusMessage = qlmLicense.GetErrorMessage(licenseKey, (int)licenseStatus);
            bool isValid = false;

            this.toolTip1.SetToolTip(this.pictActivationKey, licenseStatusMessage);
            int val = (int)licenseStatus;

            // Hard errors are checked first, so a status carrying both an error flag and
            // LICENSE_VALID still shows the error icon; a status of 0 satisfies every IsTrue test
            // and also lands here.
            if (IsTrue(val, DB_MISSING_OR_CORRUPTED) ||
                    IsTrue(val, DOMAIN_LIC_SERVER_DOMAIN_MISMATCH) ||
                    IsTrue(val, LICENSE_REVOKED) ||
                    IsTrue(val, MAC_ADDRESS_NOT_COMPATIBLE) ||
                    IsTrue(val, LICENSER_COMPONENT_NOT_COMPATIBLE)) {
                pictActivationKey.Image = imgList16.Images["certificate_error.png"];
                isValid = false;
            }else if(IsTrue(val, LICENSE_INVALID)) {
                // An invalid key with a bad format gets the broken icon and false; otherwise it is
                // reported as usable with a warning icon.
                if (IsTrue(val, LICENSE_FORMAT_INCORRECT)) {
                    pictActivationKey.Image = imgList16.Images["certificate_broken.png"];
                    isValid = false;
                } else {
                    pictActivationKey.Image = imgList16.Images["certificate_warning.png"];
                    isValid = true;
                }
            }else if(IsTrue(val, LICENSE_VALID)) {
                pictActivationKey.Image = imgList16.Images["certificate_ok.png"];
                isValid = true;
            } else if(IsTrue(val, LICENSE_EXPIRED)) {
                pictActivationKey.Image = imgList16.Images["certificate_refresh.png"];
                isValid = true;
            }
            // A fresh key invalidates the result of any earlier activation, so the large status
            // icon and message are cleared.
            pictStatus.Image = null;
            this.lblResult.Text = String.Empty;
            return isValid;
        }

        public void updatePictStatus(bool valid)
        {
            if (valid)
            {
                pictStatus.Image = imgList32.Images["certificate_ok.ico"];
            }
            else
            {
                pictStatus.Image = imgList32.Images["certificate_broken.ico"];
            }
        }
        /// <summary>
        /// Load data
        /// </summary>
        public void LoadData(object sender, EventArgs e)
        {
            bool isValid = false;
            QlmLicenseLib.QlmLicense qlmLicense = lv.QlmLicense;

            // Fills the activationKey and computerKey fields from storage; both are tested by
            // Length afterwards.
            qlmLicense.ReadKeys(ref activationKey, ref computerKey);

            if (activationKey.Length > 0) {
                if(activationKey == lv.EvaluationKey) {
                    if (!lv.Expired) {
                        radEvaluation.Checked = true;
                        radEvaluation.Text = "Continue evaluation, " + lv.RemainingDays + " days left";
                    } else {
                        EvaluationExpired();
                    }
                    lblResult.Text = lv.LastValidationMessage;
                } else {
                    // Replaces every non-dash character except the last four with X:
                    // "ABCD-EFGH-1234" becomes "XXXX-XXXX-1234". Needs at least four characters in
                    // the stored key.
                    txtActivationKey.Text = Regex.Replace( activationKey.Substring(0, activationKey.Length-4), "[^-]", "X" ) + activationKey.Substring(activationKey.Length-4);
                    // Setting the text fires TextChanged first, so the masked string is validated
                    // (and the labels cleared) before this copy is taken.
                    maskedActivationKey = txtActivationKey.Text;
                }
            }
            if (computerKey.Length > 0) {
                bool isExpiring = false;
                string message = String.Empty;
                // The stored activation and computer keys are validated as a pair; only a valid
                // pair moves the form into its registered state.
                isValid = lv.ValidateLicense(activationKey, computerKey, ref isExpiring, ref message);
                lblResult.Text = message;
                updatePictStatus(isValid);
                if (isValid) {
                    pictActivationKey.Image = null;
                    successfulActivation();
                }
            }
        }
        private void EvaluationExpired()
        {
            radEvaluation.Text = "Evaluation period has expired";
            radEvaluation.Enabled = false;
        }

        private void successfulActivation()
        {
            // Disabling the group locks all mode choices and the key box, leaving only the two
            // buttons active.
            this.groupBox1.Text = "This copy of Fathom is registered";
            this.groupBox1.Enabled = false;
            // Expiring licenses cannot be released from here, so the close button is hidden
            // instead of becoming "Un-register".
            if (!lv.IsExpiring)
            {
                btnClose.Text = "Un-register";
            }
            else
            {
                btnClose.Hide();
            }
            btnActivate.Text = "OK";
        }

        public void OnQlmClose(object sender, EventArgs e)
        {
            if (QlmClose != null)
            {
                QlmClose();
            }
        }

        public void OnQlmActivate(object sender, EventArgs e)
        {
            if (QlmActivate != null)
            {
                // Reports the library's last status, which reflects the most recent validation or
                // activation call on the shared QlmLicense.
                QlmActivate(this.lv.QlmLicense.GetStatus(), this.lblResult.Text);
            }
        }

        private bool IsTrue(int nVal1, int nVal2)
        {
            // True when either value's bits are a subset of the other's: IsTrue(6, 4) gives 6 & 4
            // = 4, equal to the flag, so true; IsTrue(0, 8) gives 0, equal to the value, so true
            // as well.
            return (((nVal1 & nVal2) == nVal1) || ((nVal1 & nVal2) == nVal2));
        }
        #endregion
    }
}
