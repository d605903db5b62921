/*
 * Wraps one WinForms CheckBox as an input field configured by a ParamsTextBox, turning its state
 * into "0", "1" or "" and into a SQL condition. The constructor applies the parameters, hooks the
 * events and then loads the default value. Every state change recomputes Condition through
 * SetCondition and then calls ActValidated and ActStateChanged, so owners can read Condition from
 * inside those callbacks. In Search mode the box has three states and Indeterminate means no
 * filter; in Insert mode it has two.
 */
using Tools;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GUI
{
    public partial class SmartCheckBoxThreeState : UserControl
    {

        private CheckBox m_CheckBox;

        public ParamsTextBox Params { get; set; }
        /// <summary>
        /// ReadOnly maps onto AutoCheck, which only governs toggling by click; the Return handler
        /// in InitEvent assigns the state directly.
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                return !m_CheckBox.AutoCheck;
            }
            set
            {
                m_CheckBox.AutoCheck = !value;
            }
        }
        public string Condition { get; private set; } = "";
        public Action ActValidated { get; set; } = () => { };
        public Action ActStateChanged { get; set; } = () => { };
        private String m_SearchText
        {
            get
            {
                return m_CheckBox.Text;
            }
            set
            {
                m_CheckBox.Text = value;
            }
        }
        /// <summary>
        /// Unchecked gives "0", Checked gives "1" and Indeterminate gives "". The setter accepts
        /// "0", "false", "False", "1", "true" and "True"; anything else, including null, "", "yes"
        /// or "TRUE", selects Indeterminate.
        /// </summary>
        public string InputCheckBox
        {
            get
            {
                string x_out = "";
                switch (m_CheckBox.CheckState)
                {
                    case CheckState.Unchecked: x_out = "0"; break;
                    case CheckState.Checked: x_out = "1"; break;
                    case CheckState.Indeterminate: x_out = ""; break;
                    default: MessageBox.Show("Error switch SmartCheckBoxThreeState.cs l58"); break;
                }
                return x_out;
            }
            set
            {
                switch (value)
                {
                    case "0":
                    case "false":
                    case "False":
                        m_CheckBox.CheckState = CheckState.Unchecked;
                        break;
                    case "1":
                    case "true":
                    case "True":
                        m_CheckBox.CheckState = CheckState.Checked;
                        break;
                    default:
                        m_CheckBox.CheckState = CheckState.Indeterminate;
                        break;
                }
            }
        }
        public void SetToolTip(string x_text)
        {
            ToolTip x_Tip = new ToolTip();
            x_Tip.SetToolTip(m_CheckBox, x_text);
        }
        public SmartCheckBoxThreeState(ParamsTextBox x_Params, byte x_enableIndex)
        {
            Params = x_Params;
            this.InitializeComponent();
            if (Params.Description == "") m_SearchText = Params.Field + " :";
            else m_SearchText = Params.Description;
            // InitEvent runs before the mode switch and the default value are applied, so those
            // state changes already raise CheckStateChanged and leave Condition matching the
            // initial state. An assignment that keeps the state, such as "" in Search mode, raises
            // nothing, and Condition stays "".
            InitEvent();
            ResizeAuto();
            if (Global.DebugMode) this.BorderStyle = BorderStyle.FixedSingle;
            ReadOnly = x_Params.ReadOnly;

            switch (Params.TFonction)
            {
                case ParamsTextBox.Fonction.Search:
                    m_CheckBox.ThreeState = true;
                    m_CheckBox.CheckState = CheckState.Indeterminate;
                    break;
                case ParamsTextBox.Fonction.Insert:
                    // Insert switches to two states and clears the box, moving it off the
                    // Indeterminate state set by the designer.
                    m_CheckBox.ThreeState = false;
                    m_CheckBox.Checked = false;
                    break;
                default:
                    MessageBox.Show("Error switch SmartCheckBox.cs l128", "Error switch", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
            }
            // DefaultValue goes through the InputCheckBox setter, so in Insert mode a value
            // outside the accepted spellings still selects Indeterminate.
            InputCheckBox = Params.DefaultValue;
        }

        public void InitEvent()
        {
            m_CheckBox.KeyDown += delegate (Object sender, KeyEventArgs x_KeyPressed)
            {
                if (x_KeyPressed.KeyCode == Keys.Return)
                {
                    // In three-state mode Return cycles by incrementing the enum. Unchecked (0)
                    // becomes Checked (1), Checked becomes Indeterminate (2), and Indeterminate
                    // wraps back to Unchecked.
                    if (!m_CheckBox.ThreeState) m_CheckBox.Checked = !m_CheckBox.Checked;
                    else m_CheckBox.CheckState = m_CheckBox.CheckState != CheckState.Indeterminate ? ++m_CheckBox.CheckState : CheckState.Unchecked;
                }
            };
            m_CheckBox.Validated += delegate (Object sender, EventArgs e)
            {
                SetCondition();
                ActValidated.Invoke();
            };
            // CheckStateChanged has two handlers, which run in subscription order: Condition and
            // ActValidated first, then ActStateChanged.
            m_CheckBox.CheckStateChanged += delegate (Object sender, EventArgs e)
            {
                SetCondition();
                ActValidated.Invoke();
            };
            m_CheckBox.CheckStateChanged += delegate (Object sender, EventArgs e)
            {
                ActStateChanged.Invoke();
            };
        }
        public void AdjusteSize(Size x_Size)
        {
            this.Size = x_Size;
            ResizeAuto();
        }
        public void ResizeAuto()
        {
            // Centres the box vertically. With a control height of 34 and a box height of 17, the
            // top is 34/2 - 17/2 = 17 - 8 = 9.
            m_CheckBox.Location = new Point(0, this.Size.Height / 2 - m_CheckBox.Height / 2);
        }
        /// <summary>
        /// Indeterminate leaves Condition empty. Search builds it with
        /// MySQLRequestCreator.CreateCondition; Insert writes a plain assignment, so a field
        /// "active" with a checked box gives "active=1".
        /// </summary>
        public void SetCondition()
        {
            if (InputCheckBox != "")
            {
                switch (Params.TFonction)
                {
                    case ParamsTextBox.Fonction.Search:
                        Condition = MySQLRequestCreator.CreateCondition(Params.TableName, Params.Field, InputCheckBox);
                        break;
                    case ParamsTextBox.Fonction.Insert:
                        Condition = Params.Field + "=" + InputCheckBox;
                        break;
                    default:
                        MessageBox.Show("Error switch SmartCheckBoxThreeState.cs l148");
                        break;
                }
            }
            else
            {
                Condition = "";
            }
        }
        public void SetDefaultValue()
        {
            // Insert restores the configured default; Search goes back to Indeterminate through
            // the "" value.
            if (Params.TFonction == ParamsTextBox.Fonction.Insert)
            {
                InputCheckBox = Params.DefaultValue;
            }
            else
            {
                InputCheckBox = "";
            }
        }
    }
}
