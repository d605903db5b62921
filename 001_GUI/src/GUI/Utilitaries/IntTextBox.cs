using System;
using System.Windows.Forms;
using Tools;

namespace GUI
{
    /// <summary>
    /// TextBox holding an integer <br/>
    /// runs <b>m_ActValueChanged</b> when the value changes, <b>m_ActNegativeValue</b> instead when it goes below zero
    /// </summary>
    public class IntTextBox : TextBox
    {
        //*************** Variables ***************
        public Action m_ActValueChanged = null;
        public Action m_ActNegativeValue = null;

        /// <summary>
        /// Integer value of the text (0 when the text is not a number)
        /// </summary>
        public int iValue
        {
            get { return Utils.StringToInt(Text); }
            set { Text = value.ToString(); }
        }

        //*************** Constructor ***************
        public IntTextBox()
        {
            TextAlign = HorizontalAlignment.Right;

            // digits and minus sign only
            KeyPress += (sender, e) => { e.Handled = !char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && e.KeyChar != '-'; };

            TextChanged += (sender, e) =>
            {
                if (iValue < 0 && m_ActNegativeValue != null)
                    m_ActNegativeValue();
                else
                    m_ActValueChanged?.Invoke();
            };
        }
    }
}
