/*
 * Runs the license form on a new LicenseValidator, whose constructor has already checked any
 * stored keys.
 */
using System;
using System.Windows.Forms;

namespace QlmControlSample
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new QlmLicenseFrm(new QLM.LicenseValidator()));
        }
    }
}
