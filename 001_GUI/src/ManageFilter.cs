/*
 * Builds a panel of filter inputs from the TextBoxAssociation list and combines their conditions
 * into one Condition string joined with AND. Each entry becomes a text box, a list or a
 * three-state check box, and each type is kept in its own list. Because of that split, most public
 * methods turn a position in TextBoxAssociation into a position in the matching typed list by
 * counting the entries of the same type up to it. Edits raise ActOnDataChanged. Validating a
 * control rebuilds Condition and calls ActValidationTextBox only when the result changes. The
 * layout methods arrange the controls in Params.NbColumn columns, and some entries are placed to
 * the right of another control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using Tools;
using System.Windows.Forms;


namespace GUI
{
    public class ManageFilter : UserControl
    {
        /// <summary>
        /// Passed to every text box and list when it is created, so it must be set before
        /// Initialize.
        /// </summary>
        public ManageDataBase ConnectedDatabase { get; set; }
        /// <summary>
        /// Init and the layout methods index this directly, so NbTextBox must not exceed
        /// TextBoxAssociation.Count and WidthColumn must hold at least NbColumn widths.
        /// </summary>
        public ParamsFilter Params { get; set; }
        /// <summary>
        /// Input type of each TextBoxAssociation entry; Init fills it and AutoAdjustTextBox reads
        /// it, so layout can only run after Init.
        /// </summary>
        protected ParamsTextBox.InputType[] m_TType;
        /// <summary>
        /// Index k in each of these three lists is the k-th entry of that type in
        /// TextBoxAssociation, not the k-th entry overall.
        /// </summary>
        public List<SmartTextBox> InputTextBox { get; private set; }
        public List<SmartList> SmartList { get; private set; }
        public List<SmartCheckBoxThreeState> SmartCheckBox { get; private set; }
        /// <summary>
        /// Combined filter of the enabled inputs; it is "1" when no input contributes a condition.
        /// </summary>
        public string Condition { get; set; } = "1";
        /// <summary>
        /// The Condition value reported at the last ActValidationTextBox call, used to skip the
        /// callback when nothing changed.
        /// </summary>
        protected string m_strConditionOld = "1";
        /// <summary>
        /// Sum of the column widths, recomputed by Init.
        /// </summary>
        public int WidthMax { get; set; } = 0;
        /// <summary>
        /// One entry per input; its order sets the tab order, the column placement and the global
        /// index that the public methods take.
        /// </summary>
        public List<ParamsTextBox> TextBoxAssociation { get; private set; } = new List<ParamsTextBox>();
        /// <summary>
        /// Called by BuildConditionAndRefresh when Condition changes or when a refresh is forced.
        /// </summary>
        public Action ActValidationTextBox { get; set; } = () => {};
        /// <summary>
        /// Called on every text change, list selection change or check box state change, before any
        /// validation.
        /// </summary>
        public Action ActOnDataChanged { get; set; } = () => {};

        private IContainer components = null;

        
        #region Init     

        public ManageFilter()
        {
            // The lists are created before InitializeComponent, so they exist even before
            // Initialize runs.
            this.InputTextBox = new List<SmartTextBox>();
            this.SmartList = new List<SmartList>();
            this.SmartCheckBox = new List<SmartCheckBoxThreeState>();

            InitializeComponent();
            if (Global.DebugMode)
            {
                this.BorderStyle = BorderStyle.FixedSingle;
            }
        }

        /// <summary>
        /// Clears the typed lists, marks every entry for search and builds the controls.
        /// x_enableIndex selects which slot of each entry's Enabled array decides whether its
        /// control starts enabled. Only the lists are cleared here; ClearAllFilter is the method
        /// that detaches controls from this.Controls.
        /// </summary>
        public void Initialize(byte x_enableIndex, bool x_resize = true)
        {
            this.SmartList.Clear();
            this.InputTextBox.Clear();
            this.SmartCheckBox.Clear();

            foreach(ParamsTextBox l_param in this.TextBoxAssociation)
            {
                l_param.TFonction = ParamsTextBox.Fonction.Search;
            }

            this.Init(x_enableIndex, x_resize);
        }

        /// <summary>
        /// Creates the controls for the first Params.NbTextBox entries, keeping one counter per
        /// type so that each new control's index equals the list position it is added at. TabIndex
        /// is set to the global index, so tabbing follows TextBoxAssociation order across all three
        /// types. Example: entries [text, list, text] give text boxes 0 and 1 with TabIndex 0 and
        /// 2, and list 0 with TabIndex 1.
        /// </summary>
        protected void Init(byte x_enableIndex, bool x_resize = true)
        {
            // Reset before summing, so repeated Init calls do not add the widths twice.
            this.WidthMax = 0;

            this.m_TType = new ParamsTextBox.InputType[this.Params.NbTextBox];
            int l_iTBIndex = 0, l_iTBSLIndex = 0, l_iTBCBIndex = 0;
            for (int i = 0; i < this.Params.NbTextBox; i++)
            {
                this.m_TType[i] = this.TextBoxAssociation[i].Type;
                switch (this.m_TType[i])
                {
                    case ParamsTextBox.InputType.SmartTextBox:
                        this.InitSearchBox(l_iTBIndex, TextBoxAssociation[i], x_enableIndex);
                        this.InputTextBox[l_iTBIndex].TabIndex = i;
                        l_iTBIndex++;
                        break;
                    case ParamsTextBox.InputType.SmartList:
                        this.InitSearchList(l_iTBSLIndex, TextBoxAssociation[i], x_enableIndex);
                        this.SmartList[l_iTBSLIndex].TabIndex = i;
                        l_iTBSLIndex++;
                        break;
                    case ParamsTextBox.InputType.SmartCheckBox:
                        this.InitCheckBox(l_iTBCBIndex, TextBoxAssociation[i], x_enableIndex);
                        this.SmartCheckBox[l_iTBCBIndex].TabIndex = i;
                        l_iTBCBIndex++;
                        break;
                    default:
                        MessageBox.Show("Error Switch\nManagerFilter.cs\nl79");
                        break;
                }
            }

            for (int i = 0; i < this.Params.NbColumn; i++)
            {
                this.WidthMax += this.Params.WidthColumn[i];
            }

            // When x_resize is false, every control stays at (0, 0) until AutoAdjustTextBox or
            // AutoAdjustSize is called.
            if (x_resize) this.AutoAdjustTextBox();
        }

        /// <summary>
        /// x_iIndex must equal the list count before the Add so that the indexer below reaches the
        /// control just added; Init's per-type counters guarantee this.
        /// </summary>
        private void InitCheckBox(int x_iIndex, ParamsTextBox x_Param, byte x_enableIndex)
        {
            this.SmartCheckBox.Add(new SmartCheckBoxThreeState(x_Param, x_enableIndex));
            this.Controls.Add(this.SmartCheckBox[x_iIndex]);
            // Temporary position; AutoAdjustTextBox sets the real one.
            this.SmartCheckBox[x_iIndex].Location = new Point(0, 0);
            this.SmartCheckBox[x_iIndex].ResizeAuto();
            // Validating the check box rebuilds the combined condition without forcing the
            // callback.
            this.SmartCheckBox[x_iIndex].ActValidated = () =>
            {
                this.BuildConditionAndRefresh(false);
            };
            this.SmartCheckBox[x_iIndex].ActStateChanged = () =>
            {
                this.ActOnDataChanged();
            };
            this.SmartCheckBox[x_iIndex].Enabled = x_Param.Enabled[x_enableIndex];
            this.SmartCheckBox[x_iIndex].Show();
        }

        /// <summary>
        /// Wired the same way as InitSearchBox, plus FillData so that the list holds its items as
        /// soon as it is shown.
        /// </summary>
        private void InitSearchList(int x_iIndex, ParamsTextBox x_Param, byte x_enableIndex)
        {
            this.SmartList.Add(new SmartList(x_Param, this.ConnectedDatabase));
            this.Controls.Add(this.SmartList[x_iIndex]);
            this.SmartList[x_iIndex].Location = new Point(0, 0);
            this.SmartList[x_iIndex].ResizeAuto();
            // Enter moves focus forward to the next tab stop, wrapping at the end, in the TabIndex
            // order set by Init.
            this.SmartList[x_iIndex].ActKeyEnter = () =>
            {
                this.SelectNextControl(ActiveControl, true, true, true, true);
            };
            this.SmartList[x_iIndex].ActValidated = () =>
            {
                this.BuildConditionAndRefresh(false);
            };
            this.SmartList[x_iIndex].ActSelectedIndexChanged = () =>
            {
                this.ActOnDataChanged();
            };
            this.SmartList[x_iIndex].Enabled = x_Param.Enabled[x_enableIndex];
            this.SmartList[x_iIndex].AutoGetColorEnabled = x_Param.AutoGetColorEnabled;
            this.SmartList[x_iIndex].FillData();  // also when disabled: Mono validates disabled lists when the form closes
            this.SmartList[x_iIndex].Show();
        }

        /// <summary>
        /// Creates a text box bound to ConnectedDatabase. Its validation rebuilds Condition, and
        /// each text change raises ActOnDataChanged.
        /// </summary>
        private void InitSearchBox(int x_iIndex, ParamsTextBox x_Param, byte x_enableIndex)
        {
            this.InputTextBox.Add(new SmartTextBox(x_Param, this.ConnectedDatabase));
            this.Controls.Add(this.InputTextBox[x_iIndex]);
            this.InputTextBox[x_iIndex].Location = new Point(0, 0);
            this.InputTextBox[x_iIndex].ResizeAuto();
            this.InputTextBox[x_iIndex].ActKeyEnter = () =>
            {
                this.SelectNextControl(ActiveControl, true, true, true, true);
            };
            this.InputTextBox[x_iIndex].ActValidated = () =>
            {
                this.BuildConditionAndRefresh(false);
            };
            this.InputTextBox[x_iIndex].ActTextChanged = () =>
            {
                this.ActOnDataChanged();
            };
            this.InputTextBox[x_iIndex].Enabled = x_Param.Enabled[x_enableIndex];
            this.InputTextBox[x_iIndex].AutoGetColorEnabled = x_Param.AutoGetColorEnabled;
            this.InputTextBox[x_iIndex].Show();
        }
        
        /// <summary>
        /// Detaches every created control from this.Controls and empties the typed lists and
        /// TextBoxAssociation. TextBoxAssociation must be refilled before Initialize is called
        /// again, because Init indexes it up to Params.NbTextBox.
        /// </summary>
        public List<string> ClearAllFilter()
        {
            List<string> l_lnmsFields = new List<string>();            
            foreach(SmartTextBox l_SmartText in this.InputTextBox)
            {
                this.Controls.Remove(l_SmartText);
            }

            foreach(SmartList l_SmartList in this.SmartList)
            {
                this.Controls.Remove(l_SmartList);
            }

            foreach (SmartCheckBoxThreeState l_SmartCheckBox in this.SmartCheckBox)
            {
                this.Controls.Remove(l_SmartCheckBox);
            }

            this.SmartList.Clear();
            this.InputTextBox.Clear();
            this.SmartCheckBox.Clear();
            this.TextBoxAssociation.Clear();

            return l_lnmsFields;
        }

        /// <summary>
        /// Re-reads each control's enabled state from slot x_enableIndex of its own Params.Enabled,
        /// then forces a rebuild so that ActValidationTextBox runs even when Condition stays the
        /// same.
        /// </summary>
        public void EnableAllFilter(byte x_enableIndex)
        {
            foreach(SmartTextBox l_SmartText in this.InputTextBox)
            {
                l_SmartText.Enabled = l_SmartText.Params.Enabled[x_enableIndex];
            }

            foreach(SmartList l_SmartList in this.SmartList)
            {
                l_SmartList.Enabled = l_SmartList.Params.Enabled[x_enableIndex];
            }

            foreach (SmartCheckBoxThreeState l_SmartCheckBox in this.SmartCheckBox)
            {
                l_SmartCheckBox.Enabled = l_SmartCheckBox.Params.Enabled[x_enableIndex];
            }
            this.BuildConditionAndRefresh(true);
        }

        /// <summary>
        /// Blanks every input and recomputes each control's own condition. The combined Condition
        /// is not rebuilt here, so callers call BuildConditionAndRefresh afterwards to see the
        /// change.
        /// </summary>
        public void ClearAllTextBox()
        {
            foreach (SmartTextBox l_SmartText in this.InputTextBox)
            {
                l_SmartText.InputTextBox = "";
                l_SmartText.SetCondition();
            }

            foreach (SmartList l_SmartList in this.SmartList)
            {
                l_SmartList.InputList = "";
                l_SmartList.SetCondition();
            }

            foreach (SmartCheckBoxThreeState l_SmartCheckBox in this.SmartCheckBox)
            {
                l_SmartCheckBox.InputCheckBox = "";
                l_SmartCheckBox.SetCondition();
            }
        }

        private void InitParam()
        {
            this.Params.NbTextBox = 15;
            this.Params.NbColumn = 3;
            this.Params.VerticalSpace = 5;
            this.Params.HorizontalSpace = 10;
            this.Params.HorizontalPaddingLeft = 2;
            this.Params.WidthColumn = new int[this.Params.NbColumn];
            for (int i = 0; i < this.Params.WidthColumn.Length; i++)
            {
                this.Params.WidthColumn[i] = 200;
            }
            if (this.Params.WidthColumn.Length > 2)
            {
                this.Params.WidthColumn[2] = 500;
            }
        }

        #endregion   



        #region Relative to TextBox

        /// <summary>
        /// Returns the global index of the single entry whose table and field match, compared
        /// case-insensitively through ToUpper. With x_associatedField, the destination table and
        /// field are compared instead, and entries missing either one are skipped. Zero matches and
        /// more than one match both return -1; for example, two entries for the same table and
        /// field make the lookup fail.
        /// </summary>
        public int GetTextBox(string x_strTable, string x_strField, bool x_associatedField = false)
        {
            int l_iNbOcc = 0;
            int l_iTBIndex = -1;

            for (int i = 0; i < this.Params.NbTextBox; i++)
            {
                if (x_associatedField == true)
                {
                    if (TextBoxAssociation[i].FieldDest != null && TextBoxAssociation[i].TableNameDest != null)
                    {
                        if (TextBoxAssociation[i].FieldDest.ToUpper() == x_strField.ToUpper()
                            && TextBoxAssociation[i].TableNameDest.ToUpper() == x_strTable.ToUpper())
                        {
                            l_iNbOcc++;
                            l_iTBIndex = i;
                        }
                    }
                }
                else
                {
                    if (TextBoxAssociation[i].Field.ToUpper() == x_strField.ToUpper()
                        && TextBoxAssociation[i].TableName.ToUpper() == x_strTable.ToUpper())
                    {
                        l_iNbOcc++;
                        l_iTBIndex = i;
                    }
                }
            }

            if (l_iNbOcc == 1)
            {
                return l_iTBIndex;
            }

            return -1;
        }

        /// <summary>
        /// Set Value on a specific TextBox
        /// </summary>
        public void SetValue(string x_strTable, string x_strField, string x_strValue, bool x_associatedField = false)
        {
            // An unknown or ambiguous field ends in the warning branch. The rebuild below runs in
            // both cases.
            int l_iIndex = GetTextBox(x_strTable, x_strField, x_associatedField);
            if (l_iIndex > -1)
            {
                SetDataTextBox(x_strValue, l_iIndex);
            }
            else
            {
                MessageBox.Show("Couldn't find TextBox index", "ManageFilter.cs", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            BuildConditionAndRefresh(false);
        }

        /// <summary>
        /// Determine the index of the selected type by prog (not for you)
        /// </summary>
        public int GetIndexType(int x_iIndexTextBoxAssociation, ParamsTextBox.InputType x_TType)
        {
            // Counts the entries of each type from 0 to x_iIndexTextBoxAssociation inclusive, so
            // each counter ends at the typed-list index of the last entry of that type seen. The
            // result is -1 when the entry at that index is not of type x_TType. Example: types
            // [text, check, text, check], index 3 and SmartCheckBox give a check counter of 1, so
            // check box 1 is returned.
            int l_iTBIndex = -1;
            int l_iTBSLIndex = -1;
            int l_iTBCBIndex = -1;
            int l_iIndexReturn = -1;

            for (int i = 0; i <= x_iIndexTextBoxAssociation; i++)
            {
                switch (this.TextBoxAssociation[i].Type)
                {
                    case ParamsTextBox.InputType.SmartTextBox:
                        l_iTBIndex++;
                        break;
                    case ParamsTextBox.InputType.SmartList:
                        l_iTBSLIndex++;
                        break;
                    case ParamsTextBox.InputType.SmartCheckBox:
                        l_iTBCBIndex++;
                        break;
                    default:
                        MessageBox.Show("Error managefilter.cs l275");
                        break;
                }
            }
            if (this.TextBoxAssociation[x_iIndexTextBoxAssociation].Type != x_TType)
                return l_iIndexReturn;
            switch (this.TextBoxAssociation[x_iIndexTextBoxAssociation].Type)
            {
                case ParamsTextBox.InputType.SmartTextBox:
                    l_iIndexReturn = l_iTBIndex;
                    break;
                case ParamsTextBox.InputType.SmartList:
                    l_iIndexReturn = l_iTBSLIndex;
                    break;
                case ParamsTextBox.InputType.SmartCheckBox:
                    l_iIndexReturn = l_iTBCBIndex;
                    break;
                default:
                    MessageBox.Show("Error managefilter.cs l292");
                    break;
            }
            return l_iIndexReturn;
        }
       
        /// <summary>
        /// Maps the global index to a typed index the same way as GetIndexType, stores the value
        /// and recomputes only that control's condition. SetValue is the path that also rebuilds
        /// Condition.
        /// </summary>
        public void SetDataTextBox(string x_strValue, int x_iIndexTextBox)
        {
            // The counters start at -1, so counting the target entry itself leaves its zero-based
            // position in its typed list.
            int l_iTBIndex = -1, l_iTBSLIndex = -1, l_iTBCBIndex = -1;

            for (int i = 0; i <= x_iIndexTextBox; i++)
            {
                switch (this.TextBoxAssociation[i].Type)
                {
                    case ParamsTextBox.InputType.SmartTextBox:
                        l_iTBIndex++;
                        break;
                    case ParamsTextBox.InputType.SmartList:
                        l_iTBSLIndex++;
                        break;
                    case ParamsTextBox.InputType.SmartCheckBox:
                        l_iTBCBIndex++;
                        break;
                    default:
                        MessageBox.Show("Error managefilter.cs l241");
                        break;
                }
            }

            switch(this.TextBoxAssociation[x_iIndexTextBox].Type)
            {
                case ParamsTextBox.InputType.SmartTextBox:
                    InputTextBox[l_iTBIndex].InputTextBox = x_strValue;
                    this.InputTextBox[l_iTBIndex].SetCondition();
                    break;
                case ParamsTextBox.InputType.SmartList:
                     this.SmartList[l_iTBSLIndex].InputList = x_strValue;
                    this.SmartList[l_iTBSLIndex].SetCondition();
                    break;
                case ParamsTextBox.InputType.SmartCheckBox:
                    SmartCheckBox[l_iTBCBIndex].InputCheckBox = x_strValue;
                    this.SmartCheckBox[l_iTBCBIndex].SetCondition();
                    break;
            }
        }

        /// <summary>
        /// Returns the raw input of the control at the global index, or an empty string when its
        /// type matches none of the three cases.
        /// </summary>
        public string GetDataTextBox(int x_iIndexTextBox)
        {
            int l_iTBIndex = -1, l_iTBSLIndex = -1, l_iTBCBIndex = -1;
            string l_strToReturn = "";

            for (int i = 0; i <= x_iIndexTextBox; i++)
            {
                switch (this.TextBoxAssociation[i].Type)
                {
                    case ParamsTextBox.InputType.SmartTextBox:
                        l_iTBIndex++;
                        break;
                    case ParamsTextBox.InputType.SmartList:
                        l_iTBSLIndex++;
                        break;
                    case ParamsTextBox.InputType.SmartCheckBox:
                        l_iTBCBIndex++;
                        break;
                    default:
                        MessageBox.Show("Error managefilter.cs l241");
                        break;
                }
            }

            switch (this.TextBoxAssociation[x_iIndexTextBox].Type)
            {
                case ParamsTextBox.InputType.SmartTextBox:
                    l_strToReturn = InputTextBox[l_iTBIndex].InputTextBox;
                    break;
                case ParamsTextBox.InputType.SmartList:
                    l_strToReturn = this.SmartList[l_iTBSLIndex].InputList;
                    break;
                case ParamsTextBox.InputType.SmartCheckBox:
                    l_strToReturn = SmartCheckBox[l_iTBCBIndex].InputCheckBox;
                    break;
            }

            return l_strToReturn;
        }

        
        public void EnableTB(int x_iIndexTextBox)
        {
            this.EnableTB(x_iIndexTextBox, true);
        }

        public void DisableTB(int x_iIndexTextBox)
        {
            this.EnableTB(x_iIndexTextBox, false);
        }

        
        /// <summary>
        /// Enables or disables one control by global index without rebuilding Condition.
        /// BuildConditionAndRefresh skips disabled controls, so the change appears in Condition at
        /// the next rebuild.
        /// </summary>
        public void EnableTB(int x_iIndexTextBox, bool l_bEnable)
        {
            int l_iTBIndex = -1, l_iTBSLIndex = -1, l_iTBCBIndex = -1;

            for (int i = 0; i <= x_iIndexTextBox; i++)
            {
                switch (this.TextBoxAssociation[i].Type)
                {
                    case ParamsTextBox.InputType.SmartTextBox:
                        l_iTBIndex++;
                        break;
                    case ParamsTextBox.InputType.SmartList:
                        l_iTBSLIndex++;
                        break;
                    case ParamsTextBox.InputType.SmartCheckBox:
                        l_iTBCBIndex++;
                        break;
                    default:
                        MessageBox.Show("Error managefilter.cs l241");
                        break;
                }
            }

            switch (this.TextBoxAssociation[x_iIndexTextBox].Type)
            {
                case ParamsTextBox.InputType.SmartTextBox:
                    InputTextBox[l_iTBIndex].Enabled = l_bEnable;
                    break;
                case ParamsTextBox.InputType.SmartList:
                     this.SmartList[l_iTBSLIndex].Enabled = l_bEnable;
                    break;
                case ParamsTextBox.InputType.SmartCheckBox:
                    SmartCheckBox[l_iTBCBIndex].Enabled = l_bEnable;
                    break;
            }
        }

        /// <summary>
        /// Reloads the items of a list entry; text box and check box entries are left unchanged.
        /// </summary>
        public void RefreshList(int x_iIndexTextBox)
        {
            int l_iTBIndex = -1, l_iTBSLIndex = -1, l_iTBCBIndex = -1;


            for (int i = 0; i <= x_iIndexTextBox; i++)
            {
                switch (this.TextBoxAssociation[i].Type)
                {
                    case ParamsTextBox.InputType.SmartTextBox:
                        l_iTBIndex++;
                        break;
                    case ParamsTextBox.InputType.SmartList:
                        l_iTBSLIndex++;
                        break;
                    case ParamsTextBox.InputType.SmartCheckBox:
                        l_iTBCBIndex++;
                        break;
                    default:
                        MessageBox.Show("Error managefilter.cs l241");
                        break;
                }
            }

            switch (this.TextBoxAssociation[x_iIndexTextBox].Type)
            {
                case ParamsTextBox.InputType.SmartTextBox:
                    break;
                case ParamsTextBox.InputType.SmartList:
                     this.SmartList[l_iTBSLIndex].RefreshList();
                    break;
                case ParamsTextBox.InputType.SmartCheckBox:
                    break;
            }

        }
        #endregion



        #region managesize
        /// <summary>
        /// Appends the condition of every enabled control whose condition is not empty, followed by
        /// " AND ". It goes through text boxes, then lists, then check boxes, not in
        /// TextBoxAssociation order. Example: conditions A=1 and B=2 give "A=1 AND B=2 AND ", and
        /// the last five characters are cut to leave "A=1 AND B=2".
        /// </summary>
        public void BuildConditionAndRefresh(bool x_forceRefresh = false)
        {
            this.Condition = "";
            foreach (SmartTextBox l_SmartText in this.InputTextBox)
            {
                if (l_SmartText.Condition != "" && l_SmartText.Enabled == true)
                {
                    this.Condition += l_SmartText.Condition + " AND ";
                }
            }

            foreach (SmartList l_SmartList in this.SmartList)
            {
                if (l_SmartList.Condition != "" && l_SmartList.Enabled == true)
                {
                    this.Condition += l_SmartList.Condition + " AND ";
                }
            }

            foreach (SmartCheckBoxThreeState l_SmartCheckBox in this.SmartCheckBox)
            {
                if (l_SmartCheckBox.Condition != "" && l_SmartCheckBox.Enabled == true)
                {
                    this.Condition += l_SmartCheckBox.Condition + " AND ";
                }
            }

            // Any appended piece leaves at least six characters because of the " AND " suffix, so
            // a length under 4 means nothing was appended.
            if (this.Condition.Length < 4)
            {
                this.Condition = "1";
            }
            else
            {
                this.Condition = this.Condition.Substring(0, this.Condition.Length - 5);
            }

            // The callback runs only when the text differs from the last one reported, unless
            // x_forceRefresh is set; m_strConditionOld is updated only in that case.
            if (this.Condition != m_strConditionOld | x_forceRefresh)
            {
                ActValidationTextBox();
                m_strConditionOld = this.Condition;
            }
        }

        /// <summary>
        /// Fit control size to the textboxes
        /// </summary>
        public void AutoAdjustSize()
        {

            // Lays out the controls, then sizes the panel. The width is the sum of the column
            // widths, and the height is one row pitch times the row count, plus 6. Example: text
            // box height 20, VerticalSpace 5 and 4 rows give 25 * 4 + 6 = 106. The row pitch comes
            // from the first text box, so with fewer than two text boxes the current height is
            // used as the base instead.
            this.AutoAdjustTextBox();
            Size l_NewSize;
            l_NewSize = new Size();
            int l_iNbRowMax = GetNbRowMax();
            for (int i = 0; i < Params.NbColumn; i++)
            {
                l_NewSize.Width += this.Params.WidthColumn[i];
            }
            if (this.InputTextBox.Count > 1)
                l_NewSize.Height = (this.InputTextBox[0].Size.Height + this.Params.VerticalSpace) * l_iNbRowMax;
            else l_NewSize.Height = this.Size.Height;

            l_NewSize.Height += 6;

            this.Size = l_NewSize;
        }

        /// <summary>
        /// Fit control size to the textboxes and place textboxes whithin the size given
        /// </summary>
        public void AutoAdjustSize(Size x_Size)
        {
            // Spreads the difference between x_Size.Width and the current total column width
            // evenly over the columns, using integer division. The last column takes whatever
            // remains, so the total equals x_Size.Width exactly. Example: widths 200, 200 and 500
            // with a target of 1000 give a share of 33, so the columns become 233, 233 and 1000 -
            // 466 = 534. Params.WidthColumn is changed in place, so a second call with the same
            // size adds nothing. A smaller target gives a negative share and narrows the columns.
            int l_iSum = 0, l_iRemainder = 0;
            for (int i = 0; i < Params.NbColumn; i++)
            {
                l_iSum += this.Params.WidthColumn[i];
            }
            l_iRemainder = (x_Size.Width - l_iSum) / this.Params.NbColumn;
            l_iSum = 0;
            for (int i = 0; i < Params.NbColumn - 1; i++)
            {
                this.Params.WidthColumn[i] += l_iRemainder;
                l_iSum += this.Params.WidthColumn[i];
            }
            this.Params.WidthColumn[Params.NbColumn - 1] = x_Size.Width - l_iSum;
            this.AutoAdjustSize();
        }

        /// <summary>
        /// Calculate row necessary according to the column propertie
        /// </summary>
        private int GetNbRowMax()
        {
            // Entries whose PlaceOnRightOfControl[0] is not -1 share a row with another control
            // and take no row of their own. The remaining entries are divided over the columns,
            // rounding up, and the float comparison detects an exact division. Example: 15
            // entries, 2 of them placed on the right, and 3 columns give 13 / 3 = 4 remainder 1,
            // so 5 rows.
            int l_iNbTBWithRightControl = 0;
            int l_iNbTBNoRightControl;
            int l_iNbRowMax;
            for (int i = 0; i < this.Params.NbTextBox; i++)
            {
                if (TextBoxAssociation[i].PlaceOnRightOfControl[0] != -1)
                    l_iNbTBWithRightControl++;
            }
            l_iNbTBNoRightControl = this.Params.NbTextBox - l_iNbTBWithRightControl;
            l_iNbRowMax = l_iNbTBNoRightControl / Params.NbColumn == (float)l_iNbTBNoRightControl / (float)Params.NbColumn ?
                l_iNbTBNoRightControl / Params.NbColumn : l_iNbTBNoRightControl / Params.NbColumn + 1;

            return l_iNbRowMax;
        }

        /// <summary>
        /// Set TextBox location and size
        /// </summary>
        public void AutoAdjustTextBox()
        {
            // Places each entry in global order, filling a column from top to bottom before moving
            // right. l_iMaxIndex / NbColumn equals the row count, so a new column starts at every
            // multiple of the row count, unless that entry is placed on the right of another
            // control. Within a column, y moves down by the height of the control being placed
            // plus VerticalSpace, and the first entry of each column stays at y = 0.
            int l_iLocationY = 0;
            int l_iLocationX = 0;
            int l_iColumn = 0;
            int l_iNbRowMax = this.GetNbRowMax();
            int l_iMaxIndex = this.Params.NbColumn * l_iNbRowMax;
            int l_iIndexTB = 0, l_iIndexLB = 0, l_iIndexCB = 0;

            for (int i = 0; i < this.Params.NbTextBox; i++)
            {
                if (i % (l_iMaxIndex / this.Params.NbColumn) == 0 && i != 0 && TextBoxAssociation[i].PlaceOnRightOfControl[0] == -1)
                {
                    l_iColumn++;
                    l_iLocationY = 0;
                    // x advances by the width of the column just finished.
                    l_iLocationX += Params.WidthColumn[l_iColumn - 1];
                }
                else if (i != 0 && TextBoxAssociation[i].PlaceOnRightOfControl[0] == -1)
                {
                    switch (m_TType[i])
                    {
                        case ParamsTextBox.InputType.SmartTextBox:
                            l_iLocationY += InputTextBox[l_iIndexTB].Height + Params.VerticalSpace;
                            break;
                        case ParamsTextBox.InputType.SmartList:
                            l_iLocationY += SmartList[l_iIndexLB].Height + Params.VerticalSpace;
                            break;
                        case ParamsTextBox.InputType.SmartCheckBox:
                            l_iLocationY += SmartCheckBox[l_iIndexCB].Height + Params.VerticalSpace;
                            break;
                        default:
                            MessageBox.Show("Error Switch\nManagerFilter.cs\nl227");
                            break;
                    }                        
                }
                Size l_RightToSize = new Size(0, 0);
                Point l_ptPosToPut = new Point(l_iLocationX, l_iLocationY);
                // An entry placed on the right of another control takes that control's input
                // position and size, looked up by global index, instead of the running column
                // position.
                if (TextBoxAssociation[i].PlaceOnRightOfControl[0] != -1)
                {
                    l_ptPosToPut = GetLocation(TextBoxAssociation[i].PlaceOnRightOfControl[0]);
                    l_RightToSize = GetSize(TextBoxAssociation[i].PlaceOnRightOfControl[0]);
                }

                switch (m_TType[i])
                {
                    case ParamsTextBox.InputType.SmartTextBox:
                        // The width is the column width minus HorizontalSpace, and the height is
                        // kept. Entries from index (NbColumn - 1) * rows onward, the last column,
                        // lose another HorizontalSpace. Example: a 500 column with a spacing of 10
                        // gives 490 in an earlier column and 480 in the last one.
                        InputTextBox[l_iIndexTB].Size = new Size(this.Params.WidthColumn[l_iColumn] - Params.HorizontalSpace, InputTextBox[l_iIndexTB].Size.Height);
                        InputTextBox[l_iIndexTB].Size -= i >= (this.Params.NbColumn - 1) * l_iNbRowMax ? new Size(Params.HorizontalSpace, 0) : new Size(0, 0);
                        this.InputTextBox[l_iIndexTB].ResizeAuto();
                        this.InputTextBox[l_iIndexTB].Location = l_ptPosToPut;
                        l_iIndexTB++;
                        break;
                    case ParamsTextBox.InputType.SmartList:
                         this.SmartList[l_iIndexLB].Size = new Size(this.Params.WidthColumn[l_iColumn] - Params.HorizontalSpace, this.SmartList[l_iIndexLB].Size.Height);
                        this.SmartList[l_iIndexLB].Size -= i >= (this.Params.NbColumn - 1) * l_iNbRowMax ? new Size(Params.HorizontalSpace, 0) : new Size(0, 0);
                        this.SmartList[l_iIndexLB].ResizeAuto();
                        this.SmartList[l_iIndexLB].Location = l_ptPosToPut;
                        l_iIndexLB++;
                        break;
                    case ParamsTextBox.InputType.SmartCheckBox:
                        // A check box placed on the right splits the other control's box. The
                        // other control, if it is a check box, is narrowed to
                        // PlaceOnRightOfControl[1], and this one takes the rest of the width,
                        // shifted right by that amount. Example: a 190 by 20 box and an offset of
                        // 60 give widths 60 and 130, with this check box at X + 60.
                        if (TextBoxAssociation[i].PlaceOnRightOfControl[0] != -1)
                        {
                            int l_iIndexTemp = GetIndexType(        TextBoxAssociation[i].PlaceOnRightOfControl[0],
                                                                    ParamsTextBox.InputType.SmartCheckBox);
                            if (l_iIndexTemp >= 0)
                                SmartCheckBox[l_iIndexTemp].Size = new Size(TextBoxAssociation[i].PlaceOnRightOfControl[1],
                                                                        l_RightToSize.Height);
                            SmartCheckBox[l_iIndexCB].Size = new Size(l_RightToSize.Width - TextBoxAssociation[i].PlaceOnRightOfControl[1], 
                                                                        l_RightToSize.Height);
                            SmartCheckBox[l_iIndexCB].Location = new Point(l_ptPosToPut.X + TextBoxAssociation[i].PlaceOnRightOfControl[1],
                                                                        l_ptPosToPut.Y);
                        }
                        else
                        {
                            SmartCheckBox[l_iIndexCB].Size = new Size(this.Params.WidthColumn[l_iColumn] - Params.HorizontalSpace, SmartCheckBox[l_iIndexCB].Size.Height);
                            SmartCheckBox[l_iIndexCB].Size -= i >= (this.Params.NbColumn - 1) * l_iNbRowMax ? new Size(Params.HorizontalSpace, 0) : new Size(0, 0);
                            SmartCheckBox[l_iIndexCB].ResizeAuto();
                            SmartCheckBox[l_iIndexCB].Location = l_ptPosToPut;
                        }
                        l_iIndexCB++;
                        break;
                    default:
                        MessageBox.Show("Error Switch\nManagerFilter.cs\nl242");
                        break;
                }
            }
        }

        /// <summary>
        /// Adjust a specific column
        /// </summary>
        public void AutoAdjustColumn(int x_iColumn)
        {
            // Aligns the inputs of one column by giving every label the width of the widest label
            // there. The first loop walks all entries up to the end of the column, so the per-type
            // counters end on the last text box and last list of that column, and it records the
            // largest iWidthLB among the column's entries. Check boxes take no part.
            int l_iNbRowMax = GetNbRowMax();
            int l_iMaxIndex = x_iColumn * l_iNbRowMax;
            int l_iIndexTB = -1, l_iIndexLB = -1;
            int l_iMaxWidth = 0;
            for (int i = 0; i < l_iMaxIndex + l_iNbRowMax; i++)
            {
                if (i < this.Params.NbTextBox)
                {
                    switch (this.TextBoxAssociation[i].Type)
                    {
                        case ParamsTextBox.InputType.SmartTextBox:
                            l_iIndexTB++;
                            if (InputTextBox[l_iIndexTB].iWidthLB > l_iMaxWidth && i >= l_iMaxIndex)
                                l_iMaxWidth = InputTextBox[l_iIndexTB].iWidthLB;
                            break;
                        case ParamsTextBox.InputType.SmartList:
                            l_iIndexLB++;
                            if (this.SmartList[l_iIndexLB].iWidthLB > l_iMaxWidth && i >= l_iMaxIndex)
                                l_iMaxWidth = this.SmartList[l_iIndexLB].iWidthLB;
                            break;
                        case ParamsTextBox.InputType.SmartCheckBox:
                            break;
                        default:
                            MessageBox.Show("Error switch l296 ManaFilter.cs");
                            break;
                    }
                }
            }

            // The column is walked forward while the counters step back from its last control.
            // Each text box and list in the column is therefore reached once, and the gap written
            // depends only on the control indexed. Example: label widths 40, 65 and 50 give gaps
            // 25, 0 and 15, so the inputs start at the same x.
            for (int i = l_iMaxIndex; i < l_iMaxIndex + l_iNbRowMax; i++)
            {
                if (i < this.Params.NbTextBox)
                {
                    switch (this.TextBoxAssociation[i].Type)
                    {
                        case ParamsTextBox.InputType.SmartTextBox:
                            this.InputTextBox[l_iIndexTB].Params.SpaceLbTb = l_iMaxWidth - this.InputTextBox[l_iIndexTB].iWidthLB;
                            l_iIndexTB--;
                            break;
                        case ParamsTextBox.InputType.SmartList:
                             this.SmartList[l_iIndexLB].Params.SpaceLbTb = l_iMaxWidth - this.SmartList[l_iIndexLB].iWidthLB;
                            l_iIndexLB--;
                            break;
                        case ParamsTextBox.InputType.SmartCheckBox:
                            break;
                        default:
                            MessageBox.Show("Error switch l312 ManaFilter.cs");
                            break;
                    }
                }
            }
            // Re-lays out the whole panel so that the new gaps take effect.
            AutoAdjustSize();
        } 

        /// <summary>
        /// Adjust all column
        /// </summary>
        public void AutoAdjustColumn()
        {
            // Each column pass ends with its own AutoAdjustSize, so the layout is rebuilt once per
            // column.
            for (int i = 0; i < Params.NbColumn; i++)
            {
                this.AutoAdjustColumn(i);
            }
        }
        #endregion



        #region getter
        /// <summary>
        /// Returns where the input part of the control at a global index starts. For text boxes and
        /// lists, that is right of the label and its gap, and (Size.Height - iHeightTB or
        /// iHeightCB) / 2 below the top; for check boxes, it is the control's own location.
        /// Example: a text box at (0, 30) with height 24, iHeightTB 20, iWidthLB 50 and SpaceLbTb
        /// 10 gives (60, 32).
        /// </summary>
        public Point GetLocation(int x_iIndex)
        {
            int l_iTBIndex = -1, l_iTBSLIndex = -1, l_iTBCBIndex = -1;
            Point l_toReturn = new Point();


            for (int i = 0; i <= x_iIndex; i++)
            {
                switch (this.TextBoxAssociation[i].Type)
                {
                    case ParamsTextBox.InputType.SmartTextBox:
                        l_iTBIndex++;
                        break;
                    case ParamsTextBox.InputType.SmartList:
                        l_iTBSLIndex++;
                        break;
                    case ParamsTextBox.InputType.SmartCheckBox:
                        l_iTBCBIndex++;
                        break;
                }
            }

            switch (this.TextBoxAssociation[x_iIndex].Type)
            {
                case ParamsTextBox.InputType.SmartTextBox:
                    l_toReturn = new Point( this.InputTextBox[l_iTBIndex].iWidthLB + this.InputTextBox[l_iTBIndex].Params.SpaceLbTb + this.InputTextBox[l_iTBIndex].Location.X,
                                        this.InputTextBox[l_iTBIndex].Location.Y + (this.InputTextBox[l_iTBIndex].Size.Height - this.InputTextBox[l_iTBIndex].iHeightTB) / 2);
                    break;
                case ParamsTextBox.InputType.SmartList:
                    l_toReturn = new Point( this.SmartList[l_iTBSLIndex].iWidthLB + this.SmartList[l_iTBSLIndex].Params.SpaceLbTb + this.SmartList[l_iTBSLIndex].Location.X,
                                        this.SmartList[l_iTBSLIndex].Location.Y + (this.SmartList[l_iTBSLIndex].Size.Height - this.SmartList[l_iTBSLIndex].iHeightCB) / 2);
                    break;
                case ParamsTextBox.InputType.SmartCheckBox:
                    l_toReturn = this.SmartCheckBox[l_iTBCBIndex].Location;
                    break;
                default:
                    MessageBox.Show("Error switch ManageFilter.cs l539");
                    break;

            }
            return l_toReturn;
        }

        /// <summary>
        /// Returns the full size of the control at a global index; AutoAdjustTextBox uses it as the
        /// box that a control placed on the right is fitted into.
        /// </summary>
        public Size GetSize(int x_iIndex)
        {
            int l_iTBIndex = -1, l_iTBSLIndex = -1, l_iTBCBIndex = -1;
            Size l_toReturn = new Size();


            for (int i = 0; i <= x_iIndex; i++)
            {
                switch (this.TextBoxAssociation[i].Type)
                {
                    case ParamsTextBox.InputType.SmartTextBox:
                        l_iTBIndex++;
                        break;
                    case ParamsTextBox.InputType.SmartList:
                        l_iTBSLIndex++;
                        break;
                    case ParamsTextBox.InputType.SmartCheckBox:
                        l_iTBCBIndex++;
                        break;
                }
            }

            switch (this.TextBoxAssociation[x_iIndex].Type)
            {
                case ParamsTextBox.InputType.SmartTextBox:
                    l_toReturn = this.InputTextBox[l_iTBIndex].Size;
                    break;
                case ParamsTextBox.InputType.SmartList:
                     l_toReturn = this.SmartList[l_iTBSLIndex].Size;
                    break;
                case ParamsTextBox.InputType.SmartCheckBox:
                    l_toReturn = this.SmartCheckBox[l_iTBCBIndex].Size;
                    break;
                default:
                    MessageBox.Show("Error switch ManageFilter.cs l539");
                    break;

            }
            return l_toReturn;
        }

        /// <summary>
        /// Returns iWidthLB for text boxes and lists, and the whole control width for check boxes.
        /// </summary>
        public int GetlbSize(int x_iIndex)
        {
            int l_iTBIndex = -1, l_iTBSLIndex = -1, l_iTBCBIndex = -1;
            int l_iiWidthLB = 0;


            for (int i = 0; i <= x_iIndex; i++)
            {
                switch (this.TextBoxAssociation[i].Type)
                {
                    case ParamsTextBox.InputType.SmartTextBox:
                        l_iTBIndex++;
                        break;
                    case ParamsTextBox.InputType.SmartList:
                        l_iTBSLIndex++;
                        break;
                    case ParamsTextBox.InputType.SmartCheckBox:
                        l_iTBCBIndex++;
                        break;
                }
            }

            switch (this.TextBoxAssociation[x_iIndex].Type)
            {
                case ParamsTextBox.InputType.SmartTextBox:
                    l_iiWidthLB = this.InputTextBox[l_iTBIndex].iWidthLB;
                    break;
                case ParamsTextBox.InputType.SmartList:
                    l_iiWidthLB = this.SmartList[l_iTBSLIndex].iWidthLB;
                    break;
                case ParamsTextBox.InputType.SmartCheckBox:
                    l_iiWidthLB = this.SmartCheckBox[l_iTBCBIndex].Size.Width;
                    break;
                default:
                    MessageBox.Show("Error switch ManageFilter.cs l585");
                    break;

            }
            return l_iiWidthLB;
        }

        /// <summary>
        /// Marks the control at a global index read-only, using the same type counting as the
        /// methods above.
        /// </summary>
        public void SetReadOnly(int x_iIndex)
        {
            int l_iTBIndex = -1, l_iTBSLIndex = -1, l_iTBCBIndex = -1;

            for (int i = 0; i <= x_iIndex; i++)
            {
                switch (this.TextBoxAssociation[i].Type)
                {
                    case ParamsTextBox.InputType.SmartTextBox:
                        l_iTBIndex++;
                        break;
                    case ParamsTextBox.InputType.SmartList:
                        l_iTBSLIndex++;
                        break;
                    case ParamsTextBox.InputType.SmartCheckBox:
                        l_iTBCBIndex++;
                        break;
                }
            }

            switch (this.TextBoxAssociation[x_iIndex].Type)
            {
                case ParamsTextBox.InputType.SmartTextBox:
                    this.InputTextBox[l_iTBIndex].ReadOnly = true;
                    break;
                case ParamsTextBox.InputType.SmartList:
                    this.SmartList[l_iTBSLIndex].ReadOnly = true;
                    break;
                case ParamsTextBox.InputType.SmartCheckBox:
                    this.SmartCheckBox[l_iTBCBIndex].ReadOnly = true;
                    break;
            }
        }

        #endregion



        #region Designer
        /// <summary>
        /// Disposes the designer container when disposing, then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BorderStyle = BorderStyle.FixedSingle;
            this.Name = "ManageFilter";
            this.Size = new Size(427, 164);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
