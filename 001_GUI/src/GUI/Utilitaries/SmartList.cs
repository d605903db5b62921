/*
 * Presents one database column as a labelled combo box whose items are read from the table, used
 * either to filter a search or to pick a value for an insert. FillData loads the items and the
 * default text. Validated and SelectedIndexChanged recompute Condition through SetCondition, which
 * in Insert mode checks the text against the items and looks up the matching primary key, so the
 * condition targets Params.FieldDest. A read-only TextBox can stand in for the combo, and
 * InputList and Color keep both in step.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using Tools;

namespace GUI
{
    public partial class SmartList : UserControl
    {
        //Attributs
        private ManageDataBase m_ConnectedDatabase;
        /// <summary>
        /// Created lazily by the ReadOnly setter and kept afterwards; it stays null until ReadOnly
        /// is first set to true.
        /// </summary>
        private TextBox m_TBReadOnly;
        private bool m_value = true;

        /// <summary>
        /// Return the Height size for SmarList for aligning componnents in SmartInsertWindows function
        /// </summary>
        public int iHeightCB
        {
            get { return m_DropDownList.Size.Height; }
        }

        /// <summary>
        /// Return the Width size for SmarList for aligning componnents in SmartInsertWindows function
        /// </summary>
        public int iWidthLB
        {
            get { return m_lbDesc.Width; }
        }
        public ParamsTextBox Params { get; set; }
        /// <summary>
        /// Read-only mode hides the combo and shows the TextBox laid over the combo's location and
        /// size, with text and colour copied when the TextBox is created. The getter infers the
        /// mode from the combo's visibility.
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                return !m_DropDownList.Visible;
            }
            set
            {
                if (value)
                {
                    if (m_TBReadOnly == null)
                    {
                        m_TBReadOnly = new TextBox();
                        m_TBReadOnly.Size = m_DropDownList.Size;
                        m_TBReadOnly.Location = m_DropDownList.Location;
                        m_TBReadOnly.Text = m_DropDownList.Text;
                        m_TBReadOnly.ReadOnly = true;
                        m_TBReadOnly.ForeColor = m_DropDownList.ForeColor;
                        m_TBReadOnly.BackColor = m_TBReadOnly.BackColor;
                        Controls.Add(m_TBReadOnly);
                    }
                    m_DropDownList.Visible = false;
                    m_TBReadOnly.Visible = true;
                }
                else
                {
                    if (m_TBReadOnly != null)
                        m_TBReadOnly.Visible = false;
                    m_DropDownList.Visible = true;
                }
            }
        }
        /// <summary>
        /// This hides the base Enabled with new, so the cached value is only returned through a
        /// SmartList reference. Code that holds the control as a Control reads and writes
        /// base.Enabled and leaves m_value untouched.
        /// </summary>
        public new bool Enabled
        {
            get
            {
                return m_value;
            }
            set
            {
                base.Enabled = value;
                m_value = value;
            }
        }

        /// <summary>
        /// Access the SearchText label
        /// </summary>
        private String SearchText
        {
            get { return m_lbDesc.Text; }
            set { m_lbDesc.Text = value ?? ""; }
        }

        /// <summary>
        /// Get or set the inputText text to return
        /// </summary>
        public string InputList
        {
            get
            {
                return m_DropDownList.Text;
            }
            // Writing the text also copies it into the read-only TextBox when one exists, so both
            // views show the same value.
            set
            {
                m_DropDownList.Text = value;
                if (m_TBReadOnly != null)
                    m_TBReadOnly.Text = value;
            }
        }

        public ComboBoxStyle Style { set { m_DropDownList.DropDownStyle = value; } }

        public Action ActKeyEnter { get; set; } = () => { };
        public Action ActValidated { get; set; } = () => { };
        public Action ActSelectedIndexChanged { get; set; } = () => { };

        /// <summary>
        /// The string contains the operation in the format of Mysql request
        /// </summary>
        public string Condition { get; private set; } = "";

        public bool AutoGetColorEnabled { get; set; } = false;
        public Color Color
        {
            set
            {
                m_DropDownList.ForeColor = value;
                if (m_TBReadOnly != null)
                {
                    m_TBReadOnly.ForeColor = value;
                    m_TBReadOnly.BackColor = m_TBReadOnly.BackColor;
                }
            }
        }

        /// <summary>
        /// Constructor of SmatList
        /// </summary>
        /// <param name="x_Params"></param>
        public SmartList(ParamsTextBox x_Params, ManageDataBase x_DataBase)
        {
            InitializeComponent();
            Params = x_Params;
            m_ConnectedDatabase = x_DataBase;
            // Without a description, the label falls back to the field name followed by " :", for
            // example "price :".
            if (string.IsNullOrEmpty(Params.Description)) SearchText = Params.Field + " :";
            else SearchText = Params.Description;
            switch (Params.TFonction)
            {
                case ParamsTextBox.Fonction.Insert: Style = ComboBoxStyle.DropDown; break;
                case ParamsTextBox.Fonction.Search: Style = ComboBoxStyle.DropDown; break;
                default: MessageBox.Show("Error switch SmartList.cs l105"); break;
            }
            // ReadOnly is applied before InitEvent and ResizeAuto. ResizeAuto reads
            // Params.SpaceLbTb, so Params must already be assigned.
            ReadOnly = x_Params.ReadOnly;
            InitEvent();
            ResizeAuto();
            if (Global.DebugMode) this.BorderStyle = BorderStyle.FixedSingle;
        }

        /// <summary>
        /// Management of all events for the SmartList
        /// </summary>
        public void InitEvent()
        {
            m_DropDownList.Enter += (sender, e) => m_DropDownList.SelectAll();
            m_DropDownList.KeyDown += delegate (Object sender, KeyEventArgs x_KeyPressed)
            {
                if (x_KeyPressed.KeyCode == Keys.Return)
                {
                    ActKeyEnter.Invoke();
                }
            };
            m_DropDownList.Validated += delegate (Object sender, EventArgs e)
            {
                SetCondition();
                ActValidated.Invoke();
            };

            // Picking a list item updates Condition and then calls ActKeyEnter, so for the owner a
            // selection has the same effect as pressing Return.
            m_DropDownList.SelectedIndexChanged += delegate (Object sender, EventArgs e)
            {
                SetCondition();
                ActKeyEnter.Invoke();
            };
            // ActSelectedIndexChanged is raised on every text change, whether the text is typed or
            // picked from the list.
            m_DropDownList.TextChanged += (sender, e) => ActSelectedIndexChanged.Invoke();
            // Opening the list resets the text colour to the system default. When
            // AutoGetColorEnabled is true, LostFocus recolours the text from the database through
            // RequestSimplifier.GetColor.
            m_DropDownList.DropDown += (sender, e) =>
            {
                m_DropDownList.ForeColor = SystemColors.WindowText;
            };
            m_DropDownList.LostFocus += (sender, e) =>
            {

                if (AutoGetColorEnabled)
                    Color = new RequestSimplifier(m_ConnectedDatabase).GetColor(Params.TableName, Params.Field, m_DropDownList.Text);
            };

            // This second TextChanged handler runs after the callback above. When it rewrites
            // InputList, TextChanged fires again and both handlers run once more on the cleaned
            // text.
            m_DropDownList.TextChanged += (sender, e) => CheckAndReplaceGhostChar();
        }

        /// <summary>
        /// Put the cursor at the start of the input
        /// </summary>
        public void UnselectAll()
        {
            m_DropDownList.Select(0, 0);
        }
        public void SelectAll()
        {
            m_DropDownList.Focus();
            m_DropDownList.SelectAll();
        }
        public void CheckAndReplaceGhostChar()
        {
            if (Params.TFonction == ParamsTextBox.Fonction.Insert)
            {
                if (Utils.CheckForGhostChar(InputList))
                {
                    InputList = Utils.RemoveGhostChar(InputList);
                }
            }
        }
        /// <summary>
        /// Check if the input is one of the list items
        /// </summary>
        public bool CheckData()
        {
            bool bOut = true;
            // Search accepts any text. Insert requires the text to equal one of the items exactly,
            // including case; otherwise it shows an error naming the input and its label and
            // returns false. The blank item added by FillData lets an empty input pass.
            switch (Params.TFonction)
            {
                case ParamsTextBox.Fonction.Search: break;
                case ParamsTextBox.Fonction.Insert:
                    if (!m_DropDownList.Items.Contains(InputList))
                    {
                        bOut = false;
                        MessageBox.Show("Wrong value '" + InputList + "'\nFor the input : " + m_lbDesc.Text, "Wrong value", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    break;
                default: MessageBox.Show("Error switch SmartList.cs l141"); break;
            }
            return bOut;
        }

        public void FillData()
        {
            // The SELECT column list is Field split on ';', while each row's value is read by the
            // whole Field name.
            DataTable x_ClientTable = m_ConnectedDatabase.SendRequest(MySQLRequestCreator.SelectInTable(Params.TableName, Params.Field.Split(';')), ManageDataBase.Access.Read);
            bool exist = false;
            // DataSource is cleared before Items.Clear because WinForms does not allow editing
            // Items while a data source is bound.
            m_DropDownList.DataSource = null;
            m_DropDownList.Items.Clear();
            List<string> x_list = new List<string>();
            for (int i = 0; i < x_ClientTable.Rows.Count; i++)
            {
                if (x_ClientTable.Rows[i][Params.Field].ToString() == "")
                {
                    exist = true;
                }
                x_list.Add(x_ClientTable.Rows[i][Params.Field].ToString());
            }
            // In Insert mode a blank item is appended when the table has none, so an empty choice
            // passes CheckData; Search lists only the stored values. Duplicate values are all
            // kept.
            if (!exist && Params.TFonction == ParamsTextBox.Fonction.Insert)
            {
                x_list.Add("");
            }
            m_DropDownList.Items.AddRange(x_list.ToArray());
            // Sorted is set after AddRange, so the loaded items are ordered. SetDefaultValue then
            // overwrites any text left over from before.
            m_DropDownList.Sorted = true;
            SetDefaultValue();
        }

        public void SetDefaultValue()
        {
            if (Params.TFonction == ParamsTextBox.Fonction.Insert)
            {
                InputList = Params.DefaultValue;
            }
            else
            {
                InputList = "";
            }
        }
        public void ResizeAuto()
        {
            m_lbDesc.Location = new Point(0, this.Size.Height / 2 - m_lbDesc.Height / 2);
            // The label sits at x 0 and the combo fills the remaining width. For a control 175
            // wide, a label 29 wide and SpaceLbTb of 6, the combo starts at x 35 and is 140 wide;
            // both are centred vertically.
            m_DropDownList.Location = new Point(m_lbDesc.Width + Params.SpaceLbTb, this.Size.Height / 2 - m_DropDownList.Height / 2);
            m_DropDownList.Width = this.Size.Width - m_lbDesc.Width - Params.SpaceLbTb;
        }

        public void SetCondition()
        {
            // A condition is built only when three things hold: the text is non-empty or the mode
            // is Insert; the text is not "System.Data.DataRowView", which is what a DataRowView
            // item shows as text; and the database's IsOpen reports ConnectionState.Closed.
            // Otherwise Condition becomes "".
            if ((InputList != "" || Params.TFonction == ParamsTextBox.Fonction.Insert) && InputList != "System.Data.DataRowView" && m_ConnectedDatabase.IsOpen == ConnectionState.Closed)
            {
                switch (Params.TFonction)
                {
                    case ParamsTextBox.Fonction.Search:
                        Condition = MySQLRequestCreator.CreateCondition(Params.TableName, Params.Field, m_DropDownList.Text);
                        break;
                    case ParamsTextBox.Fonction.Insert:
                        // Insert first cleans ghost characters. If CheckData rejects the text,
                        // Condition keeps its previous value.
                        CheckAndReplaceGhostChar();
                        if (CheckData())
                        {
                            string x_Result = "";
                            // The primary-key column name is read from the first row of the
                            // GetInfoPrimaryKey result. Then the key is taken from the first row
                            // whose Field equals the text.
                            string x_PrimaryKey = m_ConnectedDatabase.SendRequest(MySQLRequestCreator.GetInfoPrimaryKey(Params.TableName), ManageDataBase.Access.Read).Rows[0]["Column_name"].ToString();
                            string x_Condition = MySQLRequestCreator.CreateCondition(Params.TableName, Params.Field, InputList);
                            DataTable x_ResSelect = m_ConnectedDatabase.SendRequest(MySQLRequestCreator.SelectInTable(Params.TableName, new[] { x_PrimaryKey }, x_Condition), ManageDataBase.Access.Read);
                            if (x_ResSelect.Rows.Count > 0)
                            {
                                x_Result = m_ConnectedDatabase.SendRequest(MySQLRequestCreator.SelectInTable(Params.TableName, new[] { x_PrimaryKey }, x_Condition), ManageDataBase.Access.Read).Rows[0][0].ToString();
                            }
                            else
                            {
                                // When no row matches, an empty text is looked up as the value
                                // VOID instead.
                                x_Condition = MySQLRequestCreator.CreateCondition(Params.TableName, Params.Field, InputList == "" ? "VOID" : InputList);
                                x_Result = m_ConnectedDatabase.SendRequest(MySQLRequestCreator.SelectInTable(Params.TableName, new[] { x_PrimaryKey }, x_Condition), ManageDataBase.Access.Read).Rows[0][0].ToString();
                            }
                            // The condition assigns the found key to FieldDest; for example,
                            // FieldDest "client_id" with key 12 gives "client_id=12".
                            Condition = Params.FieldDest + "=" + x_Result;
                        }
                        break;
                    default:
                        MessageBox.Show("Error switch SmartSearchList.cs l148");
                        break;
                }
            }
            else
            {
                Condition = "";
            }
        }
        /// <summary>
        /// Reverse lookup: returns Field from the first row whose primary key equals x_Value, using
        /// the same primary-key query as SetCondition.
        /// </summary>
        public string CorrespondingData(string x_Value)
        {
            string x_PrimaryKey = m_ConnectedDatabase.SendRequest(MySQLRequestCreator.GetInfoPrimaryKey(Params.TableName), ManageDataBase.Access.Read).Rows[0]["Column_name"].ToString();
            string x_Condition = MySQLRequestCreator.CreateCondition(Params.TableName, x_PrimaryKey, x_Value);
            return m_ConnectedDatabase.SendRequest(MySQLRequestCreator.SelectInTable(Params.TableName, new[] { Params.Field }, x_Condition), ManageDataBase.Access.Read).Rows[0][0].ToString();
        }
        public void RefreshList()
        {
            // Shows the wait cursor while FillData queries the database, then restores the default
            // cursor.
            Utils.WaitCursor();
            FillData();
            Utils.DefaultCursor();
        }
    }
}
