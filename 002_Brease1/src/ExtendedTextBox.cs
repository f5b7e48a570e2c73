/*
 * A TextBox that shows its Placeholder in gray while empty and unfocused, clears it on focus, and
 * restores it on blur if nothing was typed. Two flags work together: HasUserEnteredAnyText records
 * whether real text exists, and IsTextChangedAfterFocus tells OnTextChanged whether a change
 * happened while focused. The focus handlers lower IsTextChangedAfterFocus before setting Text, so
 * OnTextChanged judges those changes by comparing them with the placeholder.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Brease1
{
    public class ExtendedTextBox : TextBox
    {
        private string _placeholder;

        public string Placeholder
        {
            get { return _placeholder; }
            set
            {
                _placeholder = value;

                // Raised before Text changes; with IsTextChangedAfterFocus false any flag it sets
                // is reset below.
                OnTextChanged(new EventArgs());

                // This assignment raises OnTextChanged. When unfocused, the text equals
                // Placeholder, so neither branch runs and the color stays gray.
                this.Text = Placeholder;
                this.ForeColor = Color.Gray;
                HasUserEnteredAnyText = false;
            }
        }

        public bool HasUserEnteredAnyText { get; set; } = false;

        public bool IsTextChangedAfterFocus { get; set; } = false;

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            if (!HasUserEnteredAnyText)
            {
                IsTextChangedAfterFocus = false;
                this.Text = string.Empty;
            }

            IsTextChangedAfterFocus = true;
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            if (!HasUserEnteredAnyText)
            {
                IsTextChangedAfterFocus = false;
                this.Text = Placeholder;
                this.ForeColor = Color.Gray;
            }

            // Outside focus, programmatic Text changes mark text as entered only when it differs
            // from the placeholder.
            IsTextChangedAfterFocus = false;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);

            if (IsTextChangedAfterFocus)
            {
                // While focused, every edit recomputes the flag. For example, deleting everything
                // sets it false, so OnLostFocus restores the placeholder.
                HasUserEnteredAnyText = !string.IsNullOrEmpty(this.Text);
                this.ForeColor = Color.Black;
            }
            else if (this.Text != Placeholder)
            {
                HasUserEnteredAnyText = !string.IsNullOrEmpty(this.Text);
                this.ForeColor = Color.Black;
            }
        }
    }
}
