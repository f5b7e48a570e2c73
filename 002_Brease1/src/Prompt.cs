using System.Windows.Forms;

namespace Brease1
{
    /// <summary>
    /// Shows a small modal dialog with a label, a text box and an OK button. It returns the typed
    /// text when OK is used, and null when the dialog is closed any other way, such as with the
    /// title-bar close button.
    /// </summary>
    public static class Prompt
    {
        public static string ShowDialog(string text, string caption)
        {
            Form prompt = new Form()
            {
                Width = 300,
                Height = 150,
                FormBorderStyle = FormBorderStyle.FixedDialog,
                Text = caption,
                StartPosition = FormStartPosition.CenterScreen,
                MaximizeBox = false,
                MinimizeBox = false
            };

            Label textLabel = new Label() { Left = 20, Top = 20, Width = 240, Text = text };
            TextBox textBox = new TextBox() { Left = 20, Top = 40, Width = 240 };
            // The button's DialogResult alone closes the modal form with OK; the Click handler
            // also closes it.
            Button okButton = new Button() { Text = "OK", Left = 20, Top = 80, Width = 40, DialogResult = DialogResult.OK };

            okButton.Click += (sender, e) => { prompt.Close(); };

            prompt.Controls.Add(textBox);
            prompt.Controls.Add(okButton);
            prompt.Controls.Add(textLabel);
            // Makes the Enter key trigger OK.
            prompt.AcceptButton = okButton;

            using (prompt)
            {
                // The text is read before the using block disposes the form.
                return prompt.ShowDialog() == DialogResult.OK ? textBox.Text : null;
            }
        }
    }
}
