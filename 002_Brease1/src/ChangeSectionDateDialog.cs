/*
 * Builds a fixed-size modal dialog, entirely in code, for replacing one cross-section's date. A
 * single validation delegate runs on every text change and once at construction. It parses the
 * input strictly as M/d/yyyy and checks it against the other sections through Section.SameDate.
 * The delegate sets ConfirmedDate, the status text and the confirm button's enabled state
 * together, so a caller reads ConfirmedDate after the dialog returns OK.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace Brease1
{
    /// <summary>
    /// Small, deliberately minimal UI for correcting an existing section date.
    /// </summary>
    internal sealed class ChangeSectionDateDialog : Form
    {
        /// <summary>
        /// Null whenever the last check found a problem; otherwise the parsed input re-formatted,
        /// so "03/07/2021" becomes "3/7/2021".
        /// </summary>
        internal string ConfirmedDate { get; private set; }

        internal ChangeSectionDateDialog(Section selected, XSectionsList sections)
        {
            Text = "Edit Date for Existing Cross-Section";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(375, 151);

            var current = new Label { Left = 12, Top = 12, AutoSize = true, Text = "Current date: " + selected.Date };
            var label = new Label { Left = 12, Top = 45, AutoSize = true, Text = "New date" };
            var input = new TextBox { Name = "newDate", Left = 166, Top = 42, Width = 142, Text = selected.Date };
            var status = new Label { Name = "dateStatus", Left = 12, Top = 70, Width = 352, Height = 36 };
            // Validation disables this button on any problem, so OK can only be chosen while
            // ConfirmedDate holds a valid date.
            var confirm = new Button { Name = "confirmDate", Text = "Save New Date", Left = 165, Top = 113, Width = 110, DialogResult = DialogResult.OK };
            var cancel = new Button { Name = "cancelDate", Text = "Cancel", Left = 282, Top = 113, Width = 80, DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { current, label, input, status, confirm, cancel });
            CancelButton = cancel;
            // Focus and selection on the prefilled date let the first keystroke replace it.
            ActiveControl = input;
            input.SelectAll();
            EventHandler validate = delegate
            {
                DateTime parsed;
                string problem = null;
                // Checks run in order and stop at the first failure: format, then another section
                // sharing the current date, then another section already using the new date, then
                // no change from the current date.
                if (!DateTime.TryParseExact(input.Text.Trim(), "M/d/yyyy",
                        CultureInfo.InvariantCulture, DateTimeStyles.None, out parsed))
                    problem = "Enter a valid month, day and four-digit year.";
                else if (sections.Any(delegate(Section s) { return s != selected && Section.SameDate(s.Date, selected.Date); }))
                    problem = "Two sections share the current date. Their references are ambiguous.";
                else if (sections.Any(delegate(Section s) { return s != selected && Section.SameDate(s.Date, input.Text.Trim()); }))
                    problem = "Another cross-section already uses that date.";
                else if (Section.SameDate(selected.Date, input.Text.Trim()))
                    problem = "Enter the corrected date.";
                // parsed is formatted only when every check passed; a later check can fail after a
                // successful parse and still clear ConfirmedDate.
                ConfirmedDate = problem == null ? parsed.ToString("M/d/yyyy", CultureInfo.InvariantCulture) : null;
                status.Text = problem ?? "Change this cross-section to " + ConfirmedDate + "?";
                confirm.Enabled = problem == null;
            };
            input.TextChanged += validate;
            // The initial run sets the status and button from the prefilled current date; a
            // well-formed, unique date fails the last check, so the button starts disabled.
            validate(this, EventArgs.Empty);
        }
    }
}
