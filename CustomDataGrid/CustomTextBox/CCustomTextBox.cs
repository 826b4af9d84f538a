using System;
using System.Windows.Forms;

namespace CustomTextBox
{
    /// <summary>
    /// Text editor of the grid's text cells. TextModified tells whether the text
    /// changed since the column last reset it.
    /// </summary>
    public class CCustomTextBox : RichTextBox
    {
        private bool textModified = false;

        public bool TextModified
        {
            get { return textModified; }
            set { textModified = value; }
        }

        /// <summary>
        /// Every change sets the flag, including text set by code; the column clears it.
        /// </summary>
        protected override void OnTextChanged(EventArgs e)
        {
            this.textModified = true;
            base.OnTextChanged(e);
        }
    }
}
