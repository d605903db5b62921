/*
 * Shows a window that inserts, updates or only displays one row of a database table through the
 * ManageInsert panel m_Insert. A constructor resolves the table and its primary key, builds or
 * takes the field parameters, and InitInsertFields hands them to m_Insert. Callers then add extra
 * controls through the Add* methods, whose layout callbacks ResizeComponent replays. When the
 * first input is the primary key, ChangeMode looks its value up and switches between Insert and
 * Update, optionally filling the other inputs from the stored row. SendToDataBase writes the
 * values according to that mode and closes, and closing with unsent edits asks whether to save
 * first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GUI;
using Tools;

namespace EPDB_GalbelorPartDataBase
{
    public partial class AddInDataBase : FormTemplate
    {
        /// <summary>
        /// Layout callbacks registered by AddPath, AddCalendar, AddButton and AddButtonTitle.
        /// ResizeComponent runs them in registration order, so those extra controls follow their
        /// fields whenever m_Insert is laid out again.
        /// </summary>
        private List<Action>  m_ActionGraphicRefresh = new List<Action>();

        /// <summary>
        /// Filter layout plus one ParamsTextBox per input. InitInsertFields passes both to
        /// m_Insert, so a change made here only shows up after that method runs again.
        /// </summary>
        private FilterParameters m_Params = new FilterParameters();

        /// <summary>
        /// Both constructors replace the table name. m_strPrimaryKeyField is looked up right
        /// afterwards and compared case-insensitively with the first input's field to decide
        /// whether that input holds the key.
        /// </summary>
        private string m_strTable = "Not initialized",
                            m_strPrimaryKeyField;

        /// <summary>
        /// Last first-input value that ChangeMode acted on, so repeated validation of the same
        /// value does not query the database again. The starting text only has to differ from a
        /// real value so that the first check runs.
        /// </summary>
        private string m_str1stTextBoxInputOld = "Not initialized";

        /// <summary>
        /// Connection used for every read and write in this window. It is also handed to m_Insert.
        /// </summary>
        private ManageDataBase m_ConnectedDataBase;

        /// <summary>
        /// Extra veto on writes, read in SendToDataBase after the duplicate-key check. With the
        /// default delegate it always returns true.
        /// </summary>
        private bool AdditionalCondition
        {
            get { return OnAdditionalCondition(); }
        }

        // EVENT HANDLER
        /// <summary>
        /// Function executed just before updating or inserting in db.
        /// Just one argument is passed ; true = updateall, false = updateone
        /// </summary>
        public event Func<bool, bool> OnBeforeUpdate;
        /// <summary>
        /// Set this delegate to overwrite condition to insert in data base.
        /// </summary>
        public Func<bool> OnAdditionalCondition { get; set; } = () => true;

        /// <summary>
        /// Action executed when closing this window
        /// </summary>
        public event Action OnAfterClosing;

        /// <summary>
        /// Contains current state of database for this object
        /// </summary>
        public enum DBAccessMode { Insert, Update, View }

        /// <summary>
        /// Set to true to update all objects which has the same primary key
        /// </summary>
        public bool UpdateAll { get; set; } = false;

        /// <summary>
        /// true if data changed, set to false if the user send it to database, true if user modify
        /// </summary>
        public bool DataChanged { get; set; } = false;

        /// <summary>
        /// If true (default), fill the current window by addinmode with results on data base.
        /// </summary>
        public bool AutoFillOnChangeMode { get; set; } = true;

        /// <summary>
        /// Completly disable the editing functionnalities
        /// </summary>
        public bool LockModify { get; set; } = false;

        /// <summary>
        /// Contains Current mode to send to database
        /// </summary>
        public DBAccessMode CurrentDBAccessMode { get; private set; }

        /// <summary>
        /// Contains data insert management
        /// </summary>
        public ManageInsert InsertFields
        {
            get { return m_Insert; }
        }

        /// <summary>
        /// Return true if the data has already been sent to the database
        /// </summary>
        public bool HasBeenSentToDB { get; private set; }

        /// <summary>
        /// Contain last automatic Inserted auto-increment Id.
        /// Null if the system has sent it manually
        /// </summary>
        public string LastAutoInsertedId { get; private set; } = null;

        /// <summary>
        /// Builds the window for a whole table, with one input per column laid out in two columns.
        /// The order matters: ChangeMode needs the primary key name, the filter and text box
        /// parameters must exist before InitInsertFields creates the inputs, and x_addComponents
        /// runs afterwards because the Add* helpers look fields up in m_Insert. ChangeMode is not
        /// called here, so the window starts in Insert, the default value of CurrentDBAccessMode.
        /// The form shows itself before returning.
        /// </summary>
        public AddInDataBase(ManageDataBase x_DataBase, string x_strTable, Action<AddInDataBase> x_addComponents = null)
        {
            InitializeComponent();
            // Layout stays suspended while many controls are added and moved, then resumes once at
            // the end.
            SuspendLayout();

            Text = "GALBELORPartClient";
            m_strTable           = x_strTable;
            m_ConnectedDataBase  = x_DataBase;
            m_strPrimaryKeyField = new RequestSimplifier(m_ConnectedDataBase).GetNamePrimaryKey(m_strTable);

            CreateParamFilter();
            // The count comes from CreateParamFilter, which counts the table's columns.
            CreateParamTextBox(m_Params.Filter.NbTextBox);
            InitInsertFields();

            x_addComponents?.Invoke(this);

            InitFormCloseEvent();
            // The first input's current text becomes the subtitle beside the table name.
            CenterTitle(m_strTable, m_Insert.InputTextBox[0].InputTextBox);
            ResumeLayout(performLayout: false);
            PerformLayout();

            Show();
        }

        /// <summary>
        /// Builds the window from caller-supplied parameters instead of the table's columns, taking
        /// the table from the first ParamsTextBox. After x_addComponents, ChangeMode runs once. If
        /// a primary key already in the first input exists in the table, the window switches to
        /// Update and, with AutoFillOnChangeMode, fills the remaining inputs.
        /// </summary>
        public AddInDataBase(ManageDataBase x_DataBase, FilterParameters x_Params, Action<AddInDataBase> x_addComponents = null)
        {
            m_ConnectedDataBase = x_DataBase;
            m_Params            = x_Params;
            InitializeComponent();
            SuspendLayout();

            Text = "GALBELORPartClient";

            if(x_Params.TextBox[0].TableNameDest != "")
                m_strTable = x_Params.TextBox[0].TableName;
            else
                m_strTable = x_Params.TextBox[0].TableNameDest;

            m_strPrimaryKeyField = new RequestSimplifier(m_ConnectedDataBase).GetNamePrimaryKey(m_strTable);

            InitInsertFields();

            x_addComponents?.Invoke(this);

            /* Changing value : if the pk already exists into db, fill other TextBox */
            ChangeMode();

            InitFormCloseEvent();
            CenterTitle(m_strTable, m_Insert.InputTextBox[0].InputTextBox);
            ResumeLayout(performLayout: false);
            PerformLayout();

            Show();
        }

        /// <summary>
        /// Appends the table and ":" to the title, so a second call repeats the table name;
        /// SetViewMode resets the title text first for that reason. The title is centred at the top
        /// of the form, and the subtitle starts at the title's right edge, vertically centred
        /// against it plus 3 pixels. Example: a form 1021 wide and a title 200 wide give title X =
        /// 510 - 100 = 410, and the subtitle then starts at 610.
        /// </summary>
        private void CenterTitle(string x_table, string x_partTitle)
        {
            m_lbTitle.Text += x_table + ":";
            m_lbTitleFirstTB.Text = x_partTitle;

            m_lbTitle.Location = new Point(Size.Width / 2 - m_lbTitle.Size.Width / 2, 0);
            m_lbTitleFirstTB.Location = new Point(m_lbTitle.Location.X + m_lbTitle.Size.Width, m_lbTitle.Location.Y + (m_lbTitle.Size.Height - m_lbTitleFirstTB.Size.Height) / 2 + 3);
        }

        /// <summary>
        /// Wires the button and closing handlers. Each call adds another set, so it must run only
        /// once per window.
        /// </summary>
        private void InitFormCloseEvent()
        {
            m_BtnAddButton.Click += (sender, e) =>
            {
                // The plain Add/Update button always writes the current row only. Only the button
                // created by AddButtonMultiModify sets UpdateAll to true.
                UpdateAll = false;
                SendToDataBase();
            };

            // The save prompt is subscribed first. The next handler, subscribed after it, runs
            // OnAfterClosing once the prompt has returned.
            FormClosing += (sender, x_FormClosingEvent) =>
            {
                OnClose(x_FormClosingEvent);
            };

            FormClosing += (sender, e) =>
            {
                // The wait cursor stays on while the subscribers of OnAfterClosing run.
                Cursor = Cursors.WaitCursor;
                OnAfterClosing?.Invoke();
                Cursor = Cursors.Default;
            };
        }

        /// <summary>
        /// Centres m_Insert below the title, removes its border and centres the Add button 10
        /// pixels under it. It then replays the registered callbacks so the extra controls move
        /// with their fields. Example: a form 1021 wide and m_Insert 427 wide give m_Insert X =
        /// (1021 - 427) / 2 = 297.
        /// </summary>
        private void ResizeComponent()
        {
            m_Insert.Location = new Point((Size.Width - m_Insert.Width) / 2, m_lbTitle.Size.Height + 15);
            m_Insert.BorderStyle = BorderStyle.None;
            m_BtnAddButton.Location = new Point((Size.Width / 2) - m_BtnAddButton.Size.Width / 2, m_Insert.Location.Y + m_Insert.Size.Height + 10);

            for (var iter = 0; iter < m_ActionGraphicRefresh.Count; ++iter)
            {
                m_ActionGraphicRefresh[iter]();
            }
        }

        /// <summary>
        /// Prompts only when three things hold: nothing has been written yet, some input changed,
        /// and the window is not in View mode. Yes writes through SendToDataBase, No lets the form
        /// close without saving, and Cancel keeps the form open by setting Cancel on the closing
        /// event.
        /// </summary>
        private void OnClose(FormClosingEventArgs x_FormClosingEvent)
        {
            if (!HasBeenSentToDB && DataChanged && CurrentDBAccessMode != DBAccessMode.View)
            {
                switch (MessageBox.Show("Save current " + m_strTable + " ?", "Form closing", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
                {
                    case DialogResult.Yes:
                    SendToDataBase();
                    break;
                    case DialogResult.No:
                    break;
                    case DialogResult.Cancel:
                    x_FormClosingEvent.Cancel = true;
                    break;
                    default:
                    MessageBox.Show("Error AddInDataBase.cs l38");
                    break;
                }
            }
        }

        ///<summary>
        /// Call this method to initialize insert window or each call of ExportModif() inside a while is actually returning true
        /// (use it to change Params differently, if not, the initialisation will be the same!)
        ///</summary>
        public void InitInsertFields()
        {
            // The panel is cleared before being rebuilt from m_Params. That lets this method run
            // again after the parameters change, for example after AddTextBoxWithParam.
            m_Insert.ClearAllFilter();
            m_Insert.ConnectedDatabase   = m_ConnectedDataBase;
            m_Insert.Params             = m_Params.Filter;
            m_Insert.TextBoxAssociation.AddRange(m_Params.TextBox);
            m_Insert.Initialize(x_resize: true);

            // Each time an input is validated, ChangeMode checks whether the first input now holds
            // an existing primary key.
            m_Insert.ActValidationTextBox = () =>
            {
                ChangeMode();
            };

            // Any user edit marks the data as changed so OnClose can prompt. SetValue and
            // ChangeMode(string) clear the flag again after filling values from code.
            m_Insert.ActOnDataChanged = () => DataChanged = true;
            m_Insert.AutoAdjustColumn();

            AutoScroll = true;

            // The subtitle follows the first input only while editing is unlocked. With LockModify
            // it keeps the key originally shown, and SendToDataBase uses that key as the row to
            // update and to detect an edited key.
            m_Insert.InputTextBox[0].ActTextChanged += () =>
            {
                if(!LockModify)
                    m_lbTitleFirstTB.Text = m_Insert.InputTextBox[0].InputTextBox;
            };

            ResizeComponent();
        }

        /// <summary>
        /// Makes two equal columns, each half the form width minus 10 pixels; a form 1021 wide
        /// gives two columns of 500. The number of inputs is the row count of the column query on
        /// m_strTable, which is one row per column.
        /// </summary>
        private void CreateParamFilter()
        {
            ParamsFilter l_params = new ParamsFilter();
            l_params.HorizontalPaddingLeft = 10;
            l_params.NbColumn              = 2;
            l_params.VerticalSpace         = 2;
            l_params.HorizontalSpace       = 10;
            l_params.WidthColumn           = new int[] {Size.Width / 2 - 10, Size.Width / 2 - 10};
            
            l_params.NbTextBox             = m_ConnectedDataBase.SendRequest(MySQLRequestCreator.GetColumn(m_strTable), ManageDataBase.Access.Read).Rows.Count;
            m_Params.Filter = l_params;
        }

        /// <summary>
        /// Builds one ParamsTextBox per column through Utils. Only the table-based constructor
        /// calls it, after CreateParamFilter has set the count.
        /// </summary>
        private void CreateParamTextBox(int x_iNbTextBox)
        {
            m_Params.TextBox = Utils.CreateParamFilter(m_ConnectedDataBase, m_strTable, x_iNbTextBox);
        }

        // Apply : Add or update
        public void SendToDataBase()
        {
            // In View mode the button reads Close, so sending only closes the window.
            if(CurrentDBAccessMode == DBAccessMode.View) // Cannot send view mode
            {
                Close();
            }
            // If insert valid
            else if(m_Insert.InsertValid)
            {
                // An OnBeforeUpdate subscriber can cancel the write by returning false; with no
                // subscriber the write goes ahead. With several subscribers only the last one's
                // return value counts, as with any multicast delegate.
                if(!(OnBeforeUpdate?.Invoke(UpdateAll) ?? true))
                    return;

                if(!UpdateAll)
                {
                    // Cleared when an edited primary key would collide with an existing row.
                    bool __SQLAllowInserted = true;

                    // The condition is built from the subtitle, not from the input. Under
                    // LockModify the subtitle still holds the key that was loaded, so that row
                    // stays the target after the key input is edited. Otherwise the subtitle
                    // tracks the input and both are equal.
                    string
                        __strCondi   = MySQLRequestCreator.CreateCondition(m_Insert.InputTextBox[0].Params.TableName, m_Insert.InputTextBox[0].Params.Field, m_lbTitleFirstTB.Text);

                    // Si Job insertion / update & field == PK
                    if(m_Insert.InputTextBox[0].Params.Field.ToUpper() == m_strPrimaryKeyField.ToUpper())
                    {
                        // A duplicate can arise only when the key input differs from the subtitle,
                        // compared case-insensitively. That happens only under LockModify, because
                        // otherwise the subtitle follows the input.
                        if(LockModify && m_lbTitleFirstTB.Text.ToUpper() != m_Insert.InputTextBox[0].InputTextBox.ToUpper())
                        {
                            if(new RequestSimplifier(m_ConnectedDataBase).FieldValueExists(m_strTable, m_strPrimaryKeyField, m_Insert.InputTextBox[0].InputTextBox))
                            {
                                __SQLAllowInserted = false;

                                MessageBox.Show("Duplicate primary key entry" + "\n" + "This primary key is already existing", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            }
                        }
                    }

                    // If a duplicate was found or AdditionalCondition refuses, nothing is sent and
                    // the form stays open.
                    if(__SQLAllowInserted && AdditionalCondition)
                    {
                        string[] __valueInsert = m_Insert.GetValues();

                        // Select Request according to CurrentDBAccesMode

                        switch(CurrentDBAccessMode)
                        {
                            // HasBeenSentToDB is set before the final Close so OnClose does not
                            // ask to save again.
                            case DBAccessMode.Insert:
                            HasBeenSentToDB = true;
                            long ll = m_ConnectedDataBase.SendInsertRequest(MySQLRequestCreator.InsertInTable(m_strTable, __valueInsert), ManageDataBase.Access.Write);
                            // A disabled first input is not typed by the user. The id returned by
                            // the insert request is then copied into LastAutoInsertedId, the
                            // subtitle and the input, so the success message and callers see the
                            // new key.
                            if(!m_Insert.InputTextBox[0].Enabled)
                            {
                                LastAutoInsertedId    = ll.ToString();
                                m_lbTitleFirstTB.Text = LastAutoInsertedId;
                                m_Insert.InputTextBox[0].InputTextBox = m_lbTitleFirstTB.Text;
                            }
                            MessageBox.Show(m_strTable + " " + m_Insert.InputTextBox[0].InputTextBox + " has been added successfully", "New", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            break;
                            case DBAccessMode.Update:
                            HasBeenSentToDB = true;
                            // The condition built above limits the update to the row whose key
                            // matches the subtitle.
                            m_ConnectedDataBase.SendRequest(MySQLRequestCreator.UpdateTable(m_strTable, __valueInsert, __strCondi), ManageDataBase.Access.Write);
                            MessageBox.Show(m_strTable + " " + m_lbTitleFirstTB.Text + " has been updated", "Modify", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            break;
                            case DBAccessMode.View:
                            break;
                            default:
                            break;
                        }

                        // Close raises FormClosing, where OnClose sees the data as already sent
                        // and does not prompt.
                        Close();
                    }
                }
                else
                {
                    // With UpdateAll set, no request is sent from here. The form is only flagged
                    // as sent in Insert or Update mode and then closed, so OnClose will not
                    // prompt.
                    if(CurrentDBAccessMode == DBAccessMode.Insert)
                        HasBeenSentToDB = true;
                    else if(CurrentDBAccessMode == DBAccessMode.Update)
                        HasBeenSentToDB = true;

                    Close();
                }
            }
        }

        /// <summary>
        /// True when a select on the first input's field, with a condition matching that input's
        /// current value, returns at least one row.
        /// </summary>
        private bool IsPrimaryKeyAlreadyExisting()
        {
            return m_ConnectedDataBase.SendRequest(MySQLRequestCreator.SelectInTable(m_strTable, new string[] { m_Insert.InputTextBox[0].Params.Field },
                                                                                    MySQLRequestCreator.CreateCondition(m_Insert.InputTextBox[0].Params.TableName, m_Insert.InputTextBox[0].Params.Field,
                                                                                                                        m_Insert.InputTextBox[0].InputTextBox)), ManageDataBase.Access.Read).Rows.Count > 0;
        }

        // EVENTS
        private void ChangeMode()
        {
            // Under LockModify the mode set at construction is kept, whatever the first input
            // holds.
            if(!LockModify)
            {
                // Runs only for a new value, outside View mode, and only when the first input is
                // the primary key field. Any other first field never changes the mode.
                if(m_str1stTextBoxInputOld != m_Insert.InputTextBox[0].InputTextBox && CurrentDBAccessMode != DBAccessMode.View
                && m_Insert.InputTextBox[0].Params.Field.ToUpper() == m_strPrimaryKeyField.ToUpper())
                {
                    m_str1stTextBoxInputOld = m_Insert.InputTextBox[0].InputTextBox;

                    // The key exists: the title and button switch to Update wording and, if
                    // AutoFillOnChangeMode is on, the stored row is loaded into every input.
                    if(IsPrimaryKeyAlreadyExisting())
                    {
                        m_lbTitle.Text        = m_lbTitle.Text.Replace("ADD NEW", "UPDATE");
                        m_BtnAddButton.Text   = "Update";

                        if(AutoFillOnChangeMode)
                            FillWithPK(m_Insert.InputTextBox[0].InputTextBox);

                        CurrentDBAccessMode = DBAccessMode.Update;

                    }
                    else
                    {
                        // The key is unknown. When coming back from Update, the Add wording
                        // returns and the other inputs go back to their defaults, replacing the
                        // values loaded from the previous row. The mode becomes Insert either way.
                        if(CurrentDBAccessMode == DBAccessMode.Update)
                        {
                            m_lbTitle.Text        = m_lbTitle.Text.Replace("UPDATE", "ADD NEW");
                            m_BtnAddButton.Text   = "Add";

                            if(AutoFillOnChangeMode)
                                FillWithDefault();
                        }

                        CurrentDBAccessMode = DBAccessMode.Insert;
                    }

                    // The designer places exactly four controls on the form. Once any Add* helper
                    // puts a control directly on the form, such as AddCalendar's calendar or
                    // AddButton's button, this relayout is skipped.
                    if(Controls.Count == 4)
                        ResizeComponent();
                }
            }
        }

        /// <summary>
        /// Call to change insert state if first TextBox has already been modified
        /// </summary>
        /// <param name="x_strValue"> de la string</param>
        public void ChangeMode(string x_strValue)
        {
            // Sets the first input as if it had been typed and lets ChangeMode choose the mode and
            // fill the row. DataChanged is then cleared, because a fill from code is not a user
            // edit.
            m_Insert.InputTextBox[0].InputTextBox = x_strValue;
            ChangeMode();
            DataChanged = false;
        }

        // PUBLIC FUNCTIONS
        public void SetViewMode(string x_part)
        {
            // Loads the row, then makes every input, list and checkbox enabled but read-only, so
            // values stay readable and selectable but cannot be changed.
            FillWithPK(x_part);
            for(int l_iIter = 0; l_iIter < m_Insert.InputTextBox.Count; ++l_iIter)
            {
                m_Insert.InputTextBox[l_iIter].Enabled  = true;
                m_Insert.InputTextBox[l_iIter].ReadOnly = true;
            }

            for(int l_iIter = 0; l_iIter < m_Insert.SmartList.Count; ++l_iIter)
            {
                m_Insert.SmartList[l_iIter].Enabled  = true;
                m_Insert.SmartList[l_iIter].ReadOnly = true;
            }

            for(int l_iIter = 0; l_iIter < m_Insert.SmartCheckBox.Count; ++l_iIter)
            {
                m_Insert.SmartCheckBox[l_iIter].Enabled  = true;
                m_Insert.SmartCheckBox[l_iIter].ReadOnly = true;
            }
            // The title is reset before CenterTitle, which appends the table name to whatever text
            // is already there.
            m_lbTitle.Text          = "VIEW ";
            CenterTitle(m_strTable, x_part);
            m_BtnAddButton.Text     = "Close";
            // In View mode SendToDataBase only closes, OnClose skips the save prompt and
            // ChangeMode does nothing.
            CurrentDBAccessMode = DBAccessMode.View;

            // AddPath, AddCalendar and AddButton give their helper buttons the name
            // m_AdditionalButton. Those buttons are disabled here whether they sit on the form or
            // on m_Insert.
            foreach (Button obj in Controls.OfType<Button>())
            {
                if(obj.Name == "m_AdditionalButton")
                    obj.Enabled = false;
            }

            foreach (Button obj in m_Insert.Controls.OfType<Button>())
            {
                if(obj.Name == "m_AdditionalButton")
                    obj.Enabled = false;
            }

            m_BtnAddButton.Enabled = true;
        }

        /// <summary>
        /// Selects the rows whose first-input field equals x_strPrimaryField and copies the first
        /// one into every input, list and checkbox. If no row matches, all inputs keep their
        /// current values.
        /// </summary>
        public void FillWithPK(string x_strPrimaryField)
        {
            // Get SQL Value

            string __strCondi = MySQLRequestCreator.CreateCondition(m_Insert.InputTextBox[0].Params.TableName, m_Insert.InputTextBox[0].Params.Field, x_strPrimaryField);

            DataTable __Request = m_ConnectedDataBase.SendRequest(MySQLRequestCreator.SelectAllInTable(m_strTable, __strCondi), ManageDataBase.Access.Read);

            if(__Request.Rows.Count > 0)
            {
                RequestSimplifier rs = new RequestSimplifier(m_ConnectedDataBase);

                for(int l_iIter = 0; l_iIter < m_Insert.InputTextBox.Count; ++l_iIter)
                {
                    string l_strValueSQLText = "";

                    // Setting only first value, returned by the request

                    SmartTextBox st = m_Insert.InputTextBox[l_iIter];

                    if(st.Params.IsDateTime)
                    {
                        try
                        {
                            // Field names may contain line breaks, which are replaced by spaces to
                            // match the result's column names.
                            object o = __Request.Rows[0][st.Params.Field.Replace('\n', ' ')];
                            // A NULL date becomes empty, and other values use the sortable pattern
                            // yyyy-MM-ddTHH:mm:ss. Any exception, such as a missing column or a
                            // value that is not a DateTime, is swallowed and leaves the input
                            // empty.
                            if(o is DBNull)
                                l_strValueSQLText = "";
                            else
                                l_strValueSQLText = ((DateTime)o).ToString("s");
                        }
                        catch { }
                    }
                    else
                    {
                        l_strValueSQLText = __Request.Rows[0][st.Params.Field.Replace('\n', ' ')].ToString();
                        // Inputs that enabled automatic colour get it looked up from the stored
                        // text.
                        if(st.AutoGetColorEnabled)
                            st.Color = rs.GetColor(st.Params.TableName, st.Params.Field, l_strValueSQLText);
                    }

                    st.InputTextBox = l_strValueSQLText;
                    st.UnselectAll();
                }

                for(int iterTB = 0; iterTB < m_Insert.SmartList.Count; ++iterTB)
                {
                    SmartList sl = m_Insert.SmartList[iterTB];
                    // A list reads its column through FieldDest and passes the stored value
                    // through CorrespondingData before showing it.
                    sl.InputList = sl.CorrespondingData(__Request.Rows[0][sl.Params.FieldDest.Replace('\n', ' ')].ToString());
                    sl.UnselectAll();
                    if(sl.AutoGetColorEnabled)
                        sl.Color = rs.GetColor(sl.Params.TableName, sl.Params.Field, sl.InputList);
                }

                for(int iterTB = 0; iterTB < m_Insert.SmartCheckBox.Count; ++iterTB)
                {
                    m_Insert.SmartCheckBox[iterTB].InputCheckBox = __Request.Rows[0][m_Insert.SmartCheckBox[iterTB].Params.Field.Replace('\n', ' ')].ToString();
                }

                // Focus on the first textBox content
                switch(m_Insert.TextBoxAssociation[0].Type)
                {
                    // The type of the first association decides which control gets selected or
                    // focused, so the first field is highlighted after loading.
                    case ParamsTextBox.InputType.SmartTextBox:
                    m_Insert.InputTextBox[0].SelectAll();

                    break;
                    case ParamsTextBox.InputType.SmartList:
                    m_Insert.SmartList[0].SelectAll();
                    break;
                    case ParamsTextBox.InputType.SmartCheckBox:
                    m_Insert.SmartCheckBox[0].Focus();
                    break;
                    default:
                    MessageBox.Show("Error switch AddInDataBase.cs l477");
                    break;
                }
            }
        }

        /// <summary>
        /// Resets the inputs to their defaults starting at index 1, so the first input keeps the
        /// key that caused the switch. All lists and checkboxes are reset.
        /// </summary>
        private void FillWithDefault()
        {
            for(int l_iIter = 1; l_iIter < m_Insert.InputTextBox.Count; ++l_iIter)
            {
                m_Insert.InputTextBox[l_iIter].CustomValue();
                m_Insert.InputTextBox[l_iIter].SetDefaultValue();
            }

            for(int l_iIter = 0; l_iIter < m_Insert.SmartList.Count; ++l_iIter)
            {
                m_Insert.SmartList[l_iIter].SetDefaultValue();
            }

            for(int l_iIter = 0; l_iIter < m_Insert.SmartCheckBox.Count; ++l_iIter)
            {
                m_Insert.SmartCheckBox[l_iIter].SetDefaultValue();
            }
        }

        /// <summary>
        /// Delegates to m_Insert and then clears DataChanged, so a value set by code does not
        /// trigger the save prompt on close.
        /// </summary>
        public void SetValue(string x_strTable, string x_strField, string x_strValue, bool x_associatedField = false)
        {
            m_Insert.SetValue(x_strTable, x_strField, x_strValue, x_associatedField);
            DataChanged = false;
        }

        /// <summary>
        /// Looks the input up by table and field. A result of -1 means no match; then only a
        /// warning is shown.
        /// </summary>
        public void EnableTB(string x_strTable, string x_strField, bool l_bState)
        {
            int l_iIndex = m_Insert.GetTextBox(x_strTable, x_strField, false);

            if(l_iIndex > -1)
            {
                m_Insert.EnableTB(l_iIndex, l_bState);
            }
            else
            {
                MessageBox.Show("Couldn't find TextBox index",
                    "AddInDataBase.cs", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Returns an empty string, after a warning, when no input matches the table and field.
        /// </summary>
        public string GetValue(string x_strTable, string x_strField)
        {
            string l_getValue = "";
            int l_iIndex = m_Insert.GetTextBox(x_strTable, x_strField, false);

            if(l_iIndex > -1)
            {
                l_getValue = m_Insert.GetDataTextBox(l_iIndex);
            }
            else
            {
                MessageBox.Show("Couldn't find TextBox index",
                    "AddInDataBase.cs", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            return l_getValue;
        }

        /// <param name="x_strField"> Field Name </param>
        /// <param name="x_bFolder"> Show File Folder if True, also File </param>
        /// <param name="x_defaultPath"> Path in the textbox </param>
        /// <param name="x_addedASlash"> If True, will add a backslah at the end of the returned string </param>
        public void AddPath(string x_strField, bool x_bFolder, string x_defaultPath, bool x_addedASlash = false, bool x_captureSymbol = false)
        {
            // The first index is the field's position among all inputs, used for GetLocation and
            // TabIndex. The second, from GetIndexType, is what indexes InputTextBox to reach the
            // SmartTextBox.
            int l_iIndexField = m_Insert.GetTextBox(m_strTable, x_strField, false),
                l_iIndexTB = m_Insert.GetIndexType(l_iIndexField, ParamsTextBox.InputType.SmartTextBox);

            // Double-clicking the text box opens the path it currently holds.
            m_Insert.InputTextBox[l_iIndexTB].ActDClickOnTB = () => Utils.OpenFile(m_Insert.InputTextBox[l_iIndexTB].InputTextBox);

            Button l_Button = new Button();
            l_Button.Name = "m_AdditionalButton";
            l_Button.Size = new Size(25, 20);
            l_Button.Text = "...";
            l_Button.UseVisualStyleBackColor = true;

            l_Button.Click += (sender, e) =>
            {
                if(x_bFolder)
                    ButtonsPathFolderClicked(m_Insert.InputTextBox[l_iIndexTB], x_addedASlash, x_defaultPath);
                else
                    ButtonsPathFileClicked(m_Insert.InputTextBox[l_iIndexTB], x_defaultPath, x_captureSymbol);
            };

            // The button is added to m_Insert, so its location is in m_Insert's coordinates: just
            // left of the field at the same height.
            m_Insert.Controls.Add(l_Button);

            Point l_Loc = m_Insert.GetLocation(l_iIndexField);
            l_Button.Location = new Point(l_Loc.X - l_Button.Size.Width, l_Loc.Y);
            l_Button.TabIndex = l_iIndexField;
            l_Button.BringToFront();

            // Registered for ResizeComponent so the button follows its field when the panel is
            // laid out again.
            m_ActionGraphicRefresh.Add(() =>
            {
                l_Loc = m_Insert.GetLocation(l_iIndexField);
                l_Button.Location = new Point(l_Loc.X - l_Button.Size.Width, l_Loc.Y);
            });
        }

        /// <summary>
        /// Opens in the text box's folder if it exists, otherwise in x_defaultPath. OK or Yes
        /// writes the chosen folder back, with a trailing backslash when x_addedASlash is set.
        /// </summary>
        private void ButtonsPathFolderClicked(SmartTextBox x_textBox, bool x_addedASlash, string x_defaultPath)
        {
            FolderBrowserDialog l_FileDialog = new FolderBrowserDialog();
            String temp = x_textBox.InputTextBox;

            if(String.IsNullOrEmpty(temp) || !System.IO.Directory.Exists(temp))
                temp = x_defaultPath;

            l_FileDialog.SelectedPath = temp;
            DialogResult l_DialogResult = l_FileDialog.ShowDialog();

            if(l_DialogResult == DialogResult.OK || l_DialogResult == DialogResult.Yes)
            {
                string l_strWindowName = l_FileDialog.SelectedPath;

                if(x_addedASlash)
                    l_strWindowName += "\\";

                x_textBox.InputTextBox = l_strWindowName;
            }
        }

        /// <summary>
        /// Opens a file dialog preset from the text box's current value. The result is written back
        /// either as the chosen file's full path or, with x_captureSymbol, as a folder named after
        /// the chosen file.
        /// </summary>
        private void ButtonsPathFileClicked(SmartTextBox x_textBox, string x_defaultPath, bool x_captureSymbol = false)
        {
            OpenFileDialog l_OpenFileDialog = new OpenFileDialog();
            // Initial path
            string temp = x_textBox.InputTextBox;
            String initialDirPath = x_defaultPath;
            String fileName = "";

            if(!String.IsNullOrEmpty(temp))
            {
                if(x_captureSymbol)
                {
                    // With x_captureSymbol the text box holds a folder path. Cutting it at its
                    // last backslash and adding the extension gives the file to preselect; for
                    // example "Lib\Res\" becomes "Lib\Res.olb".
                    int _pathDelimLastPos = temp.LastIndexOf("\\");

                    if(_pathDelimLastPos != -1)
                        fileName = temp.Remove(_pathDelimLastPos, temp.Length - _pathDelimLastPos) + ".olb"; // Schematic designs links to libraries ".olb"
                }
                else
                    fileName = temp;

                // Only an existing file sets the initial directory and the bare file name.
                // Otherwise the dialog opens in x_defaultPath with the whole computed name as file
                // name.
                if(System.IO.File.Exists(fileName))
                {
                    initialDirPath = System.IO.Path.GetDirectoryName(fileName);
                    fileName = System.IO.Path.GetFileName(fileName);
                }
            }

            l_OpenFileDialog.InitialDirectory = initialDirPath;
            l_OpenFileDialog.FileName = fileName;
            DialogResult l_DialogResult = l_OpenFileDialog.ShowDialog();

            if(l_DialogResult == DialogResult.OK || l_DialogResult == DialogResult.Yes)
            {
                // This is the reverse of the mapping above: a chosen "Lib\Res.olb" is stored as
                // "Lib\Res\".
                if(x_captureSymbol)
                    initialDirPath = System.IO.Path.GetDirectoryName(l_OpenFileDialog.FileName) + "\\" + System.IO.Path.GetFileNameWithoutExtension(l_OpenFileDialog.FileName) + "\\";
                else
                    initialDirPath = l_OpenFileDialog.FileName;

                x_textBox.InputTextBox = initialDirPath;
            }
        }


        /// <summary>
        /// Puts a calendar button before a date field and makes the field read-only, so a date can
        /// only be entered by picking a day.
        /// </summary>
        public void AddCalendar(string x_strField)
        {
            int l_iIndexField = m_Insert.GetTextBox(m_strTable, x_strField, false);
            Point l_Loc = m_Insert.GetLocation(l_iIndexField);

            MonthCalendar l_MyCalendar = new MonthCalendar();

            Button l_Button = new Button();
            l_Button.Name = "m_AdditionalButton";
            l_Button.Size = new Size(25, 25);
            l_Button.Text = "";
            l_Button.ForeColor = Color.Transparent;
            l_Button.BackgroundImageLayout = ImageLayout.Stretch;

            l_Button.BackgroundImage = Properties.Resources.calendar_icons;
            l_Button.UseVisualStyleBackColor = true;

            l_Button.Click += (sender, e) =>
            {
                l_MyCalendar.Visible = !l_MyCalendar.Visible;
            };

            // The button sits in m_Insert's coordinates. Raising it by (25 - 20) / 2 = 2 pixels
            // centres the 25-pixel button against a 20-pixel height.
            m_Insert.Controls.Add(l_Button);
            l_Button.Location = new Point(l_Loc.X    - l_Button.Size.Width,
                                            l_Loc.Y    - (l_Button.Size.Height - 20) / 2);
            l_Button.TabIndex = l_iIndexField;
            l_Button.BringToFront();

            l_MyCalendar.Name = "m_Calendar" + x_strField;
            l_MyCalendar.Size = new Size(25, 20);
            l_MyCalendar.MaxSelectionCount = 1;

            // The field index travels in the calendar's TabIndex. The chosen day is written to
            // that input in the sortable "s" pattern, and the calendar hides again.
            l_MyCalendar.DateSelected += (sender, x_DateEvent) =>
            {
                m_Insert.SetDataTextBox(x_DateEvent.Start.ToString("s"), ((MonthCalendar)sender).TabIndex);
                ((MonthCalendar)(sender)).Visible = false;
            };

            // The calendar belongs to the form, not to m_Insert, so the panel's location is added
            // to the field location. It opens below the button, with its right edge at the field's
            // left edge.
            Controls.Add(l_MyCalendar);
            l_MyCalendar.Location = new Point(l_Loc.X    + m_Insert.Location.X - l_MyCalendar.Size.Width,
                                            l_Loc.Y    + m_Insert.Location.Y      + l_Button.Size.Height);
            l_MyCalendar.TabIndex = l_iIndexField;
            l_MyCalendar.Visible = false;
            l_MyCalendar.BringToFront();

            m_ActionGraphicRefresh.Add(() =>
            {
                l_Loc = m_Insert.GetLocation(l_iIndexField);
                l_Button.Location = new Point(l_Loc.X    - l_Button.Size.Width,
                                                l_Loc.Y    - (l_Button.Size.Height - 20) / 2);
                l_MyCalendar.Location = new Point(l_Loc.X    + m_Insert.Location.X - l_MyCalendar.Size.Width,
                                                l_Loc.Y    + m_Insert.Location.Y      + l_Button.Size.Height);
            });

            // Read-only so the field changes only through the calendar.
            m_Insert.SetReadOnly(l_iIndexField);
        }

        /// <summary>
        /// Adds a button that runs the caller's action, placed on the form just right of m_Insert
        /// at the field's height and repositioned on relayout.
        /// </summary>
        public void AddButton(string x_strTable, string x_strField, string x_strBtnText, Action x_ActOnClick)
        {
            int l_iIndexField = m_Insert.GetTextBox(x_strTable, x_strField, false);

            Point l_Location = m_Insert.GetLocation(l_iIndexField);
            Button l_Button = new Button();
            l_Button.Name = "m_AdditionalButton";
            l_Button.Size = new Size(25, 20);
            l_Button.AutoSize = true;
            l_Button.Text = x_strBtnText;
            l_Button.UseVisualStyleBackColor = true;

            l_Button.Click += (sender, e) =>
            {
                x_ActOnClick();
            };

            l_Button.TabIndex = l_iIndexField;
            l_Button.BringToFront();

            Controls.Add(l_Button);
            l_Button.Show();

            l_Button.Location = new Point(m_Insert.Location.X + m_Insert.Size.Width,
                                            l_Location.Y    + m_Insert.Location.Y);

            m_ActionGraphicRefresh.Add(() =>
            {
                l_Location = m_Insert.GetLocation(l_iIndexField);
                l_Button.Location = new Point(m_Insert.Location.X + m_Insert.Size.Width,
                                                l_Location.Y      + m_Insert.Location.Y);
            });
        }

        /*  CREATE PICTURE  */
        private PictureBox m_picture;

        /// <summary>
        /// Adds a square picture to the right of m_Insert, sized to the width left on the form
        /// minus 10 pixels. Example: a form 1021 wide and m_Insert 427 wide at X 297 give 1021 -
        /// 427 - 297 - 10 = 287. The picture starts with the error image, and a double-click runs
        /// the caller's action.
        /// </summary>
        public void AddConnectedPicture(Action x_dclicPictureAction)
        {
            int l_iWidthPicture = Size.Width - m_Insert.Size.Width - m_Insert.Location.X - 10;
            m_picture = new PictureBox();
            m_picture.Cursor       = Cursors.Hand;
            ((System.ComponentModel.ISupportInitialize)(m_picture)).EndInit();
            m_picture.BorderStyle  = BorderStyle.FixedSingle;
            m_picture.ErrorImage   = Properties.Resources.ErrorImage;
            m_picture.Margin       = new Padding(0);
            m_picture.Name         = "m_Picture";
            m_picture.Size         = new Size(l_iWidthPicture, l_iWidthPicture);
            m_picture.Location     = new Point(m_Insert.Size.Width     + m_Insert.Location.X - 10,
                                                m_Insert.Location.Y    + (m_Insert.Size.Height - m_picture.Size.Height) / 2);
            m_picture.TabStop      = false;
            m_picture.Image        = m_picture.ErrorImage;
            m_picture.SizeMode     = PictureBoxSizeMode.Zoom;

            m_picture.DoubleClick += (sender, e) =>
            {
                x_dclicPictureAction();
            };

            Controls.Add(m_picture);
            m_picture.BringToFront();
        }

        /*  UPDATE PICTURE  */
        public void OpenImage(int x_iIndexTextBox)
        {
            // Opens the path held by the given text box.
            Utils.OpenFile(m_Insert.InputTextBox[x_iIndexTextBox].InputTextBox);
        }

        /// <summary>
        /// Makes the picture load the file named by the text box on each text change.
        /// AddConnectedPicture must run first, because only it assigns m_picture.
        /// </summary>
        public void ConnectImageToTB(int x_textBoxIndex)
        {
            m_Insert.InputTextBox[x_textBoxIndex].ActTextChanged += () =>
            {
                m_picture.ImageLocation = m_Insert.InputTextBox[x_textBoxIndex].InputTextBox;
            };
        }

        /// <summary>
        /// Builds a panel of x_ParamsButtons.Count buttons, x_iBtnPerCol per column, centred just
        /// under the Add button. The creator is returned so the caller can reach the buttons. The
        /// panel is not registered in m_ActionGraphicRefresh, so it keeps this position.
        /// </summary>
        public CreateButtonArea AddButtonArea(int x_iBtnPerCol, int x_iWidthButton, List<STParamsButton> x_ParamsButtons)
        {
            Panel l_buttonPanel               = new Panel();

            CreateButtonArea l_buttonCreator  = new CreateButtonArea(l_buttonPanel);
            l_buttonCreator.NbBtnPerCol       = x_iBtnPerCol;
            l_buttonCreator.WidthButton       = x_iWidthButton;
            l_buttonCreator.CreateButton(x_ParamsButtons.Count);
            l_buttonCreator.ChangeParameter(x_ParamsButtons);

            l_buttonPanel.Size                = l_buttonCreator.GetSize();
            l_buttonPanel.Location            = new Point((this.Size.Width - l_buttonPanel.Size.Width) / 2,
                                                                m_BtnAddButton.Location.Y + m_BtnAddButton.Size.Height);

            this.Controls.Add(l_buttonPanel);

            return l_buttonCreator;
        }

        /// <summary>
        /// Adds nothing when there is no picture. Otherwise it builds a panel with two buttons per
        /// column, each 80 wide, right-aligned with the picture and 10 pixels below it.
        /// </summary>
        public void AddToolsButtonArea(List<STParamsButton> x_ParamsButtons)
        {
            if(m_picture != null)
            {
                Panel l_buttonPanel               = new Panel();
                CreateButtonArea l_buttonCreator  = new CreateButtonArea(l_buttonPanel);
                l_buttonCreator.NbBtnPerCol       = 2;
                l_buttonCreator.WidthButton       = 80;
                l_buttonCreator.CreateButton(x_ParamsButtons.Count);
                l_buttonCreator.ChangeParameter(x_ParamsButtons);

                l_buttonPanel.Size                = l_buttonCreator.GetSize();
                l_buttonPanel.Location            = new Point(m_picture.Location.X + m_picture.Size.Width - l_buttonPanel.Size.Width,
                                                                (m_picture.Location.Y + m_picture.Size.Height) + 10);

                Controls.Add(l_buttonPanel);
            }
        }

        /// <summary>
        /// Adds a 150-wide button 30 pixels from the form's right edge, level with the top of
        /// m_Insert, and keeps it there on relayout.
        /// </summary>
        public void AddButtonTitle(string x_strText, Action x_ActionClick)
        {
            /* BUTTON IMPORT */
            Button l_BtnTitle      = new Button();
            l_BtnTitle.Text        = x_strText;
            l_BtnTitle.Size        = new Size(150, l_BtnTitle.Size.Height);
            l_BtnTitle.Location    = new Point(this.Size.Width - l_BtnTitle.Size.Width - 30, m_Insert.Location.Y);

            m_ActionGraphicRefresh.Add(() =>
            {
                l_BtnTitle.Location = new Point(this.Size.Width - l_BtnTitle.Size.Width - 30, m_Insert.Location.Y);
            });

            l_BtnTitle.Click += (sender, e) =>
            {
                x_ActionClick();
            };

            Controls.Add(l_BtnTitle);
        }

        /// <summary>
        /// Places a right-to-left checkbox offset by x_delta from the Add button. The Add button
        /// moves down to the checkbox's bottom when that is lower and never moves up. Example: Add
        /// at Y 310, delta Y 0 and a checkbox 24 high give a bottom of 334 &gt; 310, so Add moves
        /// to 334.
        /// </summary>
        public CheckBox AddCheckBox(string x_strText, Point x_delta, Action<bool> x_CheckStateChanged = null)
        {
            CheckBox l_CheckBox = new CheckBox();
            l_CheckBox.Name         = "m_CheckBox";
            l_CheckBox.RightToLeft  = RightToLeft.Yes;
            l_CheckBox.Text         = x_strText;
            l_CheckBox.Location     = new Point(m_BtnAddButton.Location.X + x_delta.X, (m_BtnAddButton.Location.Y + x_delta.Y));

            int delta = m_BtnAddButton.Location.Y > (l_CheckBox.Location.Y + l_CheckBox.Size.Height) ? m_BtnAddButton.Location.Y : (l_CheckBox.Location.Y + l_CheckBox.Size.Height);

            m_BtnAddButton.Location = new Point(m_BtnAddButton.Location.X, delta);

            // When given, the callback receives the new Checked value on every state change.
            if(x_CheckStateChanged != null)
                l_CheckBox.CheckStateChanged += (sender, e) =>
            {
                x_CheckStateChanged(l_CheckBox.Checked);
            };

            Controls.Add(l_CheckBox);

            return l_CheckBox;
        }

        /// <summary>
        /// Splits sending into two buttons. The new one, left of centre, sets UpdateAll and sends;
        /// the Add button moves to centre + 15 and still writes one row. In each array, index 0 is
        /// the text (appended to the Add button's text) and index 1 is the tooltip. The Add button
        /// is resized to match the new one.
        /// </summary>
        public void AddButtonMultiModify(string[] x_strAdd, string[] x_strMultiAdd)
        {
            Button l_BtnMultiModify      = new Button();
            l_BtnMultiModify.Name        = "m_BtnMultiUpdate";
            l_BtnMultiModify.Text        = x_strMultiAdd[0];
            l_BtnMultiModify.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            l_BtnMultiModify.AutoSize    = true;

            ToolTip l_MultiToolTip = new ToolTip();
            l_MultiToolTip.SetToolTip(l_BtnMultiModify, x_strMultiAdd[1]);

            Controls.Add(l_BtnMultiModify);
            l_BtnMultiModify.Location = new Point((Size.Width / 2) - l_BtnMultiModify.Size.Width, m_BtnAddButton.Location.Y);

            m_BtnAddButton.Text += x_strAdd[0];
            ToolTip l_NormalToolTip = new ToolTip();
            l_NormalToolTip.SetToolTip(m_BtnAddButton, x_strAdd[1]);

            m_BtnAddButton.Location = new Point((Size.Width / 2) + 15, m_BtnAddButton.Location.Y);

            l_BtnMultiModify.Click += (sender, e) =>
            {
                UpdateAll = true;
                SendToDataBase();
            };

            m_BtnAddButton.Size = l_BtnMultiModify.Size;
        }

        /// <summary>
        /// Appends one input description to m_Params and returns its index. The input exists only
        /// in m_Params until InitInsertFields passes the list to m_Insert again. x_strField may
        /// carry a description after a '$'.
        /// </summary>
        public int AddTextBoxWithParam(string x_strField, bool x_bEnable = true, Association x_association = null, bool x_autoGetColorEnable = false)
        {
            List<ParamsTextBox> l_tempListParam = new List<ParamsTextBox>();

            l_tempListParam.AddRange(m_Params.TextBox);
            ParamsTextBox l_temp = new ParamsTextBox();
            l_temp.Enabled       = new bool[]{x_bEnable};
            l_temp.SpaceLbTb     = 0;
            l_temp.TFonction     = ParamsTextBox.Fonction.Insert; // Avoid comma and special caracter
            l_temp.AutoGetColorEnabled = x_autoGetColorEnable;

            // Set param TextBox of new TextBox
            if(x_association == null)
            {
                l_temp.TableName = m_strTable;
                // Example: "weight$Net weight" gives field "weight" and description "Net weight".
                // Without a '$' the description is empty.
                l_temp.Field     = x_strField.Split('$')[0];

                // tinyint(1) columns become checkboxes, and every other type becomes a text box.
                switch(m_ConnectedDataBase.TypeField(l_temp.TableName,l_temp.Field))
                {
                    case "tinyint(1)":
                    l_temp.Type = ParamsTextBox.InputType.SmartCheckBox;
                    break;
                    default:
                    l_temp.Type = ParamsTextBox.InputType.SmartTextBox;
                    break;
                }

                l_temp.Description = x_strField.Contains('$') ? x_strField.Split('$')[1] : "";
            }
            else
            {
                // With an association the input is a list: TableName1 and Field1 fill the
                // destination pair, TableName2 and Field2 the source pair.
                l_temp.TableNameDest  = x_association.TableName1;
                l_temp.FieldDest      = x_association.Field1;
                l_temp.TableName      = x_association.TableName2;
                l_temp.Field          = x_association.Field2;
                l_temp.Type           = ParamsTextBox.InputType.SmartList;
            }

            l_tempListParam.Add(l_temp);
            m_Params.TextBox = l_tempListParam.ToArray();
            ++m_Params.Filter.NbTextBox;
            ResizeComponent();

            // Example: 12 inputs before the call become 13, and 12 is returned.
            return m_Params.Filter.NbTextBox - 1;
        }

        /// <summary>
        /// Adds a label and text box at the Add button's position, then moves the Add button down
        /// by the taller of the two plus 50. Example: a text box 20 high and a label 13 high move
        /// it down 70. The text box is not part of m_Insert, so SendToDataBase does not send its
        /// text.
        /// </summary>
        public TextBox AddTextBox(string x_label, string x_defaultValue)
        {
            Label l_lb = new Label();
            TextBox l_tb = new TextBox();

            l_tb.Size           = new Size(100, 20);
            l_tb.Text           = x_defaultValue;
            l_lb.Size           = new Size(35, 13);
            l_lb.AutoSize       = true;
            l_lb.Text           = x_label;

            Controls.Add(l_lb);
            Controls.Add(l_tb);

            l_lb.Location       = new Point(m_BtnAddButton.Location.X - l_lb.Size.Width, m_BtnAddButton.Location.Y);
            l_tb.Location       = new Point(l_lb.Location.X + l_lb.Size.Width, l_lb.Location.Y + l_lb.Height / 2 - l_tb.Size.Height / 2);
            m_BtnAddButton.Location = new Point(m_BtnAddButton.Location.X, m_BtnAddButton.Location.Y + new int[] {l_tb.Size.Height, l_lb.Size.Height}.Max() + 50);

            return l_tb;
        }

        public void RefreshList(string x_strTable, string x_strField)
        {
            // Turns the table and field into the input index that m_Insert expects.
            m_Insert.RefreshList(m_Insert.GetTextBox(x_strTable, x_strField, false));
        }

        public void SetReadOnly(int x_iIndexTexBox)
        {
            // The index is the input's position within m_Insert.
            m_Insert.SetReadOnly(x_iIndexTexBox);
        }
    }
}
