using System;
using System.Windows.Forms;

namespace CustomNumericUpDown
{
    /// <summary>
    /// Numeric editor of the grid's number cells.
    /// </summary>
    public class CustomNumericUpDown : NumericUpDown
    {
        public delegate void ValueChangedDelegate(object sender, EventArgs e);

        /// <summary>
        /// Raised when the value the user typed is taken, to be saved.
        /// </summary>
        public event ValueChangedDelegate SaveValue;

        private bool textModified = false;
        private bool loadingValue = false;

        public bool TextModified
        {
            get { return textModified; }
            set { textModified = value; }
        }

        /// <summary>
        /// While true, a value that code puts in raises no change.
        /// </summary>
        public bool LoadingValue
        {
            get { return loadingValue; }
            set { loadingValue = value; }
        }

        public void SetStandardValue(string value)
        {
            this.Value = decimal.Parse(value);
        }

        /// <summary>
        /// Every change sets the flag, including text put in by code; the owner clears it.
        /// </summary>
        protected override void OnTextChanged(EventArgs e)
        {
            this.textModified = true;
            base.OnTextChanged(e);
        }

        protected override void OnValueChanged(EventArgs e)
        {
            // Only the event is suppressed; Value itself still changes.
            if (!this.loadingValue)
            {
                base.OnValueChanged(e);
            }
        }

        protected override void ValidateEditText()
        {
            // This is read before the base call, which can clear UserEdit. SaveValue fires only
            // for text the user typed, never while LoadingValue is set.
            bool isTyped = this.UserEdit && !this.loadingValue;
            base.ValidateEditText();
            if (isTyped && this.SaveValue != null)
            {
                this.SaveValue(this, EventArgs.Empty);
            }
        }
    }
}
