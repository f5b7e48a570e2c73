/*
 * The start window that Program.RunSplash fades in: the version, and either the licence holder
 * and company or the demo days remaining (Program sets which labels show).
 */
using System.Drawing;
using System.Windows.Forms;

namespace Brease1
{
    internal sealed class SplashForm : Form
    {
        internal Label lblVersion, lblLicensedTo, lblLicenseName, lblCompany, lblLicenseCompany, lblDemo, lblDaysRemaining, lblNumDaysRemaining;

        internal SplashForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            BackColor = Color.FromArgb(45, 45, 48);
            ForeColor = Color.White;
            ClientSize = new Size(420, 200);

            var title = new Label { Left = 20, Top = 20, AutoSize = true, Text = "C-BrEase", Font = new Font(Font.FontFamily, 24, FontStyle.Bold) };
            lblVersion = new Label { Left = 24, Top = 70, AutoSize = true };
            lblLicensedTo = new Label { Left = 24, Top = 110, AutoSize = true, Text = "Licensed to:", Visible = false };
            lblLicenseName = new Label { Left = 130, Top = 110, AutoSize = true, Visible = false };
            lblCompany = new Label { Left = 24, Top = 135, AutoSize = true, Text = "Company:", Visible = false };
            lblLicenseCompany = new Label { Left = 130, Top = 135, AutoSize = true, Visible = false };
            lblDemo = new Label { Left = 24, Top = 110, AutoSize = true, Text = "Demo Version", Visible = false };
            lblDaysRemaining = new Label { Left = 24, Top = 135, AutoSize = true, Text = "Days remaining:", Visible = false };
            lblNumDaysRemaining = new Label { Left = 130, Top = 135, AutoSize = true, Visible = false };
            Controls.AddRange(new Control[] { title, lblVersion, lblLicensedTo, lblLicenseName, lblCompany, lblLicenseCompany, lblDemo, lblDaysRemaining, lblNumDaysRemaining });
        }

        // Program fades the splash in and sleeps without pumping messages, so each refresh also
        // paints the labels.
        public override void Refresh()
        {
            base.Refresh();
            foreach (Control control in Controls)
            {
                control.Update();
            }
        }
    }
}
