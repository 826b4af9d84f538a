/*
 * A menu item that carries a string ID, a checkbox flag and an optional toolbar button whose
 * enabled state follows the item.
 */
using System.Windows.Forms;

namespace bravitix
{
    public class CMenuItem : MenuItem
    {
        private string m_strID;
        public bool m_bIsCheckBox;

        public ToolBarButton LinkedToolbarButton;

        public CMenuItem()
            : base()
        {
            this.m_strID = null;
            this.m_bIsCheckBox = false;
        }

        /// <summary>
        /// Hides the base property with new, so only a set made through a CMenuItem reference
        /// reaches the linked button; a set through a MenuItem reference skips it.
        /// </summary>
        public new bool Enabled
        {
            get { return base.Enabled; }
            set { 
                base.Enabled = value;
                if (this.LinkedToolbarButton != null)
                    this.LinkedToolbarButton.Enabled = value;
            }
        }

        public string ID
        {
            get { return this.m_strID; }
            set { this.m_strID = value; }
        }

        public bool CheckBoxMenu
        {
            get { return this.m_bIsCheckBox; }
            set { this.m_bIsCheckBox = value; }
        }
    }
}
