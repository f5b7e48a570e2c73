/*
 * The licence state read at start (License) and the form shown when no valid licence is found
 * (LicenseValidationForm). License reads the signed licence through Program.Registration
 * (Licensing/); the form offers to register a licence file and returns Yes once one is saved.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Brease1;
using Brease1.Licensing;

namespace LicenseValidationForm
{
    public class License
    {
        public static bool HydrEnabled { get; private set; }
        public static bool ScourEnabled { get; private set; }
        public static string LicenseName { get; private set; } = "";
        public static string LicenseCompany { get; private set; } = "";
        public static int LicenseDaysRemaining { get; private set; }
        public static string StatusOfLicense { get; private set; } = "not installed";

        /// <summary>
        /// Rereads the saved licence and returns "Paid" for a grant valid today; otherwise every
        /// feature is off and the status says why ("not installed" or "invalid (reason)").
        /// </summary>
        public static string CheckLicense()
        {
            Program.Registration.ReadExisting();
            SignedGrant grant = Program.Registration.Current;
            HydrEnabled = grant != null && grant.Hydraulics;
            ScourEnabled = grant != null && grant.Scour;
            LicenseName = grant == null ? "" : grant.Holder;
            LicenseCompany = grant == null ? "" : grant.Organization ?? "";
            // Whole days to the expiry date; a perpetual grant or none has no days counted.
            LicenseDaysRemaining = grant == null || !grant.Expires.HasValue ? 0 : (grant.Expires.Value - DateTime.UtcNow.Date).Days;
            string reason = Program.Registration.StatusText;
            StatusOfLicense = grant != null ? "Paid" : reason == "No license installed." ? "not installed" : "invalid (" + reason.TrimEnd('.') + ")";
            return StatusOfLicense;
        }
    }

    public class LicenseValidationForm : Form
    {
        internal TextBox tbNumDays;

        public LicenseValidationForm()
        {
            Text = "C-BrEase License";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(420, 150);

            var message = new Label
            {
                Left = 12, Top = 12, Width = 396, Height = 48,
                Text = "No valid C-BrEase license is installed. Hydraulics and Scour stay off until a signed license file (*.cblic) is registered."
            };
            var days = new Label { Left = 12, Top = 72, AutoSize = true, Text = "Days remaining:" };
            tbNumDays = new TextBox { Left = 120, Top = 69, Width = 60, ReadOnly = true };
            var register = new Button { Text = "Register License...", Left = 172, Top = 112, Width = 140 };
            var cont = new Button { Text = "Continue", Left = 320, Top = 112, Width = 88, DialogResult = DialogResult.No };
            // Yes is returned only when the import saved and verified a licence.
            register.Click += delegate { if (SignedLicenseImport.Show(this)) DialogResult = DialogResult.Yes; };
            Controls.AddRange(new Control[] { message, days, tbNumDays, register, cont });
            CancelButton = cont;
        }
    }
}
