/*
 * Drives QlmLicenseFrm through its named controls, built on a real LicenseValidator. Each test
 * instance gets its own temporary folder acting as ApplicationData. Open writes the keys file
 * there before the form is built, and Dispose deletes the folder afterwards. The assertions depend
 * on the library used here never confirming a key and refusing every activation, so every expected
 * result is a refusal text.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using QlmLicenseLib;
using Xunit;

namespace QlmControlSample.Tests
{
    // Drives the dialog as Program joins it; the stored keys live in a folder of the test's own.
    public class QlmLicenseFrmTests : IDisposable
    {
        private const string Refusal = "The license key cannot be confirmed.";
        /// <summary>
        /// Unique for each test instance, so no test sees keys left by another.
        /// </summary>
        private readonly string appData = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        /// <summary>
        /// Set by Open; Dispose frees only whichever form was opened last.
        /// </summary>
        private QlmLicenseFrm form;

        /// <summary>
        /// Must take effect before any LicenseValidator is built, since the validator reads the
        /// keys file in its constructor.
        /// </summary>
        public QlmLicenseFrmTests()
        {
            // Mono's ApplicationData folder.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", appData);
        }

        public void Dispose()
        {
            // Null when the form could not be made: its own error is the one to read.
            form?.Dispose();
            if (Directory.Exists(appData))
                Directory.Delete(appData, true);
        }

        private QlmLicenseFrm Open(params string[] storedKeys)
        {
            // No arguments means no keys file, so validation is skipped. One argument stores only
            // an activation key; two add the computer key.
            if (storedKeys.Length > 0)
            {
                Directory.CreateDirectory(Path.Combine(appData, "QlmLicenseLib"));
                File.WriteAllLines(Path.Combine(appData, "QlmLicenseLib", "keys.txt"), storedKeys);
            }
            form = new QlmLicenseFrm(new QLM.LicenseValidator());
            form.Show();
            return form;
        }

        private T Find<T>(string name) where T : Control
        {
            // Searches nested containers too; an unknown name throws on the index and fails the
            // test.
            return (T)form.Controls.Find(name, true)[0];
        }

        [Fact]
        public void OpeningShowsTheStoredLicense()
        {
            Open();
            Assert.True(Find<RadioButton>("radOnline").Checked);
            Assert.Equal("", Find<TextBox>("txtActivationKey").Text);
            // Disposed here because the next Open overwrites the field.
            form.Dispose();

            Open("ABCD-EFGH-1234");
            // Expects the first two groups of the stored key to be masked and the last group kept.
            Assert.Equal("XXXX-XXXX-1234", Find<TextBox>("txtActivationKey").Text);
            form.Dispose();

            Open("ABCD-EFGH-1234", "COMPUTER-KEY");
            // The stored computer key is validated on construction, and its refusal text reaches
            // the result label.
            Assert.Equal(Refusal, Find<Label>("lblResult").Text);
            Assert.NotNull(Find<PictureBox>("pictStatus").Image);
            Assert.Equal("Activate", Find<Button>("btnActivate").Text);
        }

        [Fact]
        public void TypedKeyIsChecked()
        {
            Open();
            Find<Label>("lblResult").Text = "old result";
            Find<TextBox>("txtActivationKey").Text = "AB-12 cd";
            // toolTip1 is private, so it is read by reflection to get the message shown for the
            // typed key.
            ToolTip toolTip = (ToolTip)typeof(QlmLicenseFrm).GetField("toolTip1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            Assert.Equal(Refusal, toolTip.GetToolTip(Find<PictureBox>("pictActivationKey")));
            // Editing the key box clears any earlier result.
            Assert.Equal("", Find<Label>("lblResult").Text);

            Assert.True(form.ValidateLicenseKey("AB-12 cd"));
            // Expects a key made only of a dash and spaces to be rejected.
            Assert.False(form.ValidateLicenseKey(" - "));
        }

        [Fact]
        public void ActivateSendsTheStoredKeyUntilTheBoxIsEdited()
        {
            Open("ABCD-EFGH-1234");
            ELicenseStatus? raisedStatus = null;
            string raisedMessage = null;
            form.QlmActivate += (status, message) => { raisedStatus = status; raisedMessage = message; };
            Label result = Find<Label>("lblResult");

            Find<Button>("btnActivate").PerformClick();
            // The first click sends the stored activation key, not the masked text shown in the
            // box.
            Assert.StartsWith("The authorization failed\n", result.Text);
            Assert.Contains("The license server at http://localhost/licenseservice refused activation of key ABCD-EFGH-1234 ", result.Text);
            Assert.Equal(ELicenseStatus.LICENSE_INVALID, raisedStatus);
            Assert.Equal(result.Text, raisedMessage);

            // After an edit, the typed text is what gets sent, even when it looks masked.
            Find<TextBox>("txtActivationKey").Text = "XXXX-XXXX-1235";
            Find<Button>("btnActivate").PerformClick();
            Assert.Contains("refused activation of key XXXX-XXXX-1235 ", result.Text);
        }

        [Fact]
        public void EvaluationFailsWithTheReason()
        {
            Open();
            Find<RadioButton>("radEvaluation").Checked = true;
            Button activate = Find<Button>("btnActivate");
            Assert.Equal("Continue", activate.Text);

            activate.PerformClick();
            // An empty key produces both refusal sentences, invalid first and then the empty-key
            // reason.
            Assert.Equal("Failed to start evaluation\nThe license key cannot be confirmed. The license key is empty.", Find<Label>("lblResult").Text);
        }

        [Fact]
        public void OptionsSwitchTheButton()
        {
            Open();
            TextBox key = Find<TextBox>("txtActivationKey");
            Button activate = Find<Button>("btnActivate");

            // Purchase should disable the key box, and choosing Online again should re-enable it.
            Find<RadioButton>("radPurchase").Checked = true;
            Assert.Equal("Visit Store", activate.Text);
            Assert.False(key.Enabled);

            Find<RadioButton>("radOnline").Checked = true;
            Assert.Equal("Activate", activate.Text);
            Assert.True(key.Enabled);
        }
    }
}
