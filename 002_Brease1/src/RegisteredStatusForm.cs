/*
 * File > Registration > Status: rereads the saved signed licence and shows its state, and its
 * terms when it is valid. OK returns DialogResult.OK so the main form refreshes its features.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Brease1.Licensing;

namespace Brease1
{
    internal sealed class RegisteredStatusForm : Form
    {
        internal RegisteredStatusForm()
        {
            Text = "Registration Status";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(440, 200);

            Program.Registration.ReadExisting();
            SignedGrant grant = Program.Registration.Current;
            var status = new Label
            {
                Name = "licenseStatus", Left = 12, Top = 12, Width = 416, Height = 140,
                Text = grant == null ? Program.Registration.StatusText
                    : "Status: Valid" + Environment.NewLine + grant.Summary
            };
            var ok = new Button { Text = "OK", Left = 348, Top = 164, Width = 80, DialogResult = DialogResult.OK };
            Controls.AddRange(new Control[] { status, ok });
            AcceptButton = ok;
        }
    }
}
