/*
 * Builds and lays out one page of a tabbed WinForms window. The page has a header with a title, a
 * filter hint, a clear-filters button, an image, version and user labels and tool buttons. Below
 * the header sit a filter control, a strip of action and navigation buttons with optional radio
 * options, and a data list bound to a database connection. ManageTab's constructor adds the page
 * to the given TabControl, builds and wires every control in CreateComponent, applies the
 * ParamsTab settings and runs AutosizeComponents. The layout runs again whenever the page resizes,
 * and on entry when ParamsTab.SizeChange reports true. LockRefresh blocks RefreshList, but filter
 * validation and the Refresh button clear it for the duration of their own refresh and then
 * restore it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GUI;
using static Tools.Utils;
using Tools;

namespace EPDB_GalbelorPartDataBase
{
    /// <summary>
    /// Owns every control on its tab page; callers read state through UserName, FilterCondition,
    /// ParamsChecked and GetSelectedValue, and drive it through RefreshList, ChangeParams, GoToRow
    /// and SetFilterValue.
    /// </summary>
    public class ManageTab
    {
        /// <summary>
        /// Starts as a no-op and is replaced in the constructor by the caller's action, which a
        /// double-click on the user name label invokes.
        /// </summary>
        System.Action m_OnDClickLabelUsername = () => { };
        /// <summary>
        /// Each of the first four tools buttons passes a path from the JSON parameters'
        /// Applications section to this delegate, which hands it to OpenFile.
        /// </summary>
        readonly Action<string> m_OnOpenFile = (x_strString) => OpenFile(x_strString);
        Tools.ManageDataBase m_ConnectedDataBase;

        private TabPage m_TabPage;
        private GUI.SmartSqlList m_SmartSqlList;
        private GUI.ManageFilter m_Filter;

        private CreateButtonArea m_ButtonArea;
        private CreateButtonArea m_LastButtonArea;
        private CreateButtonArea m_ToolsButton;

        private Panel m_PanelButtonArea;
        private Panel m_PanelLastButton;
        private GroupBox m_GroupOptions;
        private Panel m_PanelBtnTools;

        private Label LblFilter;
        private Button BtnClearAllFilter;
        private PictureBox DramedorImage;
        private Label LblInfo;
        private Label LblUserName;
        private Label LblTitle;

        private RadioButton[] m_aRadioButtonOpt;

        private ActionSQlList m_OnSQLList;
        private JSONParameters m_JSONParams;

        /// <summary>
        /// Reads and writes the label directly, so it only works after CreateComponent has created
        /// LblUserName.
        /// </summary>
        public string UserName { get => LblUserName.Text; set => LblUserName.Text = value; }
        public Button[] ButtonCreated { get => m_ButtonArea.ButtonCreated; }
        /// <summary>
        /// Write-only; the label shows the value prefixed with "Version ".
        /// </summary>
        public string AppVersion { set => LblInfo.Text = "Version " + value; }
        public string FilterCondition { get => m_Filter.Condition; }
        /// <summary>
        /// While true, RefreshList returns without touching the list.
        /// </summary>
        public bool LockRefresh { get; set; } = false;

        /// <summary>
        /// Header height in pixels; the filter control starts at this Y and the header items are
        /// placed within it.
        /// </summary>
        private int HeightHeader { get; } = 80;
        /// <summary>
        /// Width, count per column and height used for the main button area created in
        /// CreateComponent.
        /// </summary>
        private int WidthButtonTools { get; } = 150;
        private int BtnPerColumn { get; } = 3;
        private int HeightButton { get; } = 25;
        private ParamsTab m_paramsTab;


        /// <summary>
        /// The fields are stored before CreateComponent because InitFilter and InitSqlList read
        /// m_paramsTab and m_ConnectedDataBase, and the tools-button lambdas read m_JSONParams.
        /// </summary>
        public ManageTab(MainForm x_main, TabControl x_TabControl, ManageDataBase x_ConnectedDataBase, ParamsTab x_Params, ActionSQlList x_Action, System.Action x_ActionDClickUsername, 
            JSONParameters x_JsonParam, bool x_createWorkflowButton)
        {
            m_paramsTab = x_Params;
            m_TabPage = new TabPage(m_paramsTab.TabTitle);
            // Paired with ResumeLayout(false) at the end, so WinForms does not lay out the page
            // while its controls are being added.
            m_TabPage.SuspendLayout();
            m_TabPage.Location = new Point(0, x_TabControl.ItemSize.Height);
            m_TabPage.Name = "m_tab" + m_paramsTab.TabTitle;
            m_TabPage.UseVisualStyleBackColor = true;
            x_TabControl.TabPages.Add(m_TabPage);


            //Catch if the width of the form has changed
            m_TabPage.Enter += new System.EventHandler((object sender, EventArgs e) =>
            {
                // SizeChange is always true when ParamsTab received no callback, so in that case
                // every entry into the tab relays it out.
                if (m_paramsTab.SizeChange)
                    AutosizeComponents();
            });

            m_TabPage.SizeChanged += new System.EventHandler((object sender, EventArgs e) =>
            {
                AutosizeComponents();
            });

            m_ConnectedDataBase = x_ConnectedDataBase;
            m_OnSQLList = x_Action;
            m_OnDClickLabelUsername = x_ActionDClickUsername;
            m_JSONParams = x_JsonParam;
            CreateComponent(x_main, x_createWorkflowButton);
            

            // CreateComponent has already created NbButtons empty buttons; this assigns their
            // texts and actions from the caller's list.
            m_ButtonArea.ChangeParameter(m_paramsTab.ParamsButton);
            LblTitle.Text = m_paramsTab.Title;

            // Without options the group box stays hidden and m_aRadioButtonOpt stays null, which
            // AutosizeComponents checks before placing the group.
            if (m_paramsTab.RadioOption != null)
            {
                AddParametersOption(m_paramsTab.RadioOption, "View");
            }

            // First full layout, run once every control exists.
            AutosizeComponents();
            m_TabPage.ResumeLayout(false);
        }

        /// <summary>
        /// Creates every control, wires its events and adds it to the page. m_Filter must exist
        /// before InitFilter is called, while the list and filter are referenced inside button
        /// lambdas only when those run.
        /// </summary>
        private void CreateComponent(MainForm x_main, bool x_createWorkflowButton)
        {
            LblTitle = new Label
            {
                AutoSize = true,
                Font = new Font("Microsoft Sans Serif", 21.75F, FontStyle.Bold | FontStyle.Underline,
                GraphicsUnit.Point, (byte)0),
                ForeColor = Color.FromArgb(255, 128, 0),
                Name = "m_lbTitle",
                Text = "Find"
            };

            LblFilter = new Label
            {
                AutoSize = true,
                Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular,
                GraphicsUnit.Point, (byte)0),
                ForeColor = Color.Red,
                Name = "m_lbFilterPN",
                Text = "Filter : *&&|VOID!<>"
            };

            BtnClearAllFilter = new Button
            {
                AutoSize = true,
                Name = "m_btnClearAllFilter",
                Text = "Clear All Filters",
            };

            // Empties the filter boxes, sets the condition to "1", reloads the list and focuses
            // the first filter text box, so the filter needs at least one text box.
            BtnClearAllFilter.Click += new System.EventHandler((object sender, EventArgs e) =>
            {
                m_Filter.ClearAllTextBox();
                m_Filter.Condition = "1";
                m_SmartSqlList.RefreshAll();
                m_Filter.InputTextBox[0].Focus();
            });

            DramedorImage = new PictureBox()
            {
                Image = Properties.Resources.university_of_geneva_science_image,
                Size = new Size(70, 70),
                SizeMode = PictureBoxSizeMode.StretchImage,
                BorderStyle = BorderStyle.None
            };

            LblInfo = new Label
            {
                AutoSize = true,
                ForeColor = Color.CornflowerBlue,
                Font = new Font("Microsoft Sans Serif", 10.25F, FontStyle.Italic,
                GraphicsUnit.Point, (byte)0),
                Name = "m_lbInfo",
            };

            LblUserName = new Label
            {
                AutoSize = true,
                ForeColor = Color.CornflowerBlue,
                Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Underline,
                GraphicsUnit.Point, (byte)0),
                Name = "m_lbUserName",
                Cursor = System.Windows.Forms.Cursors.Hand
            };
            LblUserName.Text = UserName;

            // Forwards a double-click on the user name to the action the constructor received.
            LblUserName.DoubleClick += new System.EventHandler((object sender, EventArgs e) =>
            {
                m_OnDClickLabelUsername();
            });

            // Full initialisation with enable index 0; ChangeParams later takes the preserve path
            // instead.
            m_Filter = new GUI.ManageFilter();
            InitFilter(0);

            //Create button area
            m_PanelButtonArea = new Panel
            {
                TabStop = false,
                Name = "m_ButtonAreaPN",
                BorderStyle = BorderStyle.None
            };

            // The main area's buttons are created here from NbButtons; their texts and actions
            // come later in the constructor through ChangeParameter.
            m_ButtonArea = new CreateButtonArea(m_PanelButtonArea);
            m_ButtonArea.PaddingHorizontal = 3;
            m_ButtonArea.WidthButton = WidthButtonTools;
            m_ButtonArea.NbBtnPerCol = BtnPerColumn;
            m_ButtonArea.HeightButton = HeightButton;
            m_ButtonArea.CreateButton(m_paramsTab.NbButtons);

            m_PanelLastButton = new Panel
            {
                TabStop = false,
                Name = "m_ButtonAreaPN",
                BorderStyle = BorderStyle.None
            };

            // Stays hidden unless AddParametersOption runs.
            m_GroupOptions = new GroupBox()
            {
                TabStop = false,
                Name = "m_groupOptions",
                FlatStyle = FlatStyle.Standard,
                Visible = false
            };

            //Last button area
            m_LastButtonArea = new CreateButtonArea(m_PanelLastButton);
            // This area holds the First, Last and Refresh buttons, each 70 wide.
            m_LastButtonArea.PaddingHorizontal = 7;
            m_LastButtonArea.WidthButton = 70;

            List<STParamsButton> aStParamsButton = 
                new STParamsButton[3]
                {
                    new STParamsButton
                    {
                        m_iIndex = 0,
                        m_ActButton = () => m_SmartSqlList.GoTo1stRow(),
                        m_bEnable = true,
                        m_strBtnText = "First",
                        m_icon = Properties.Resources.First
                    },

                    new STParamsButton
                    {
                        m_iIndex = 1,
                        m_ActButton = () => m_SmartSqlList.GoToLastRow(),
                        m_bEnable = true,
                        m_strBtnText = "Last",
                        m_icon = Properties.Resources.Last
                },

                    new STParamsButton
                    {
                        m_iIndex = 2,
                        m_ActButton = () =>
                        {
                            // Saves LockRefresh, clears it, runs OnRefresh and restores it, so a
                            // refresh the caller starts here goes through even while refreshes are
                            // locked. If OnRefresh throws, the restore is skipped and LockRefresh
                            // stays false.
                            bool e = LockRefresh;
                            LockRefresh = false;
                            m_paramsTab.OnRefresh?.Invoke();
                            LockRefresh = e;
                        },
                        m_bEnable = true,
                        m_strBtnText = "Refresh",
                        m_icon = Properties.Resources.Refresh
                }
                }.ToList();

            // Button count taken from the list so the buttons and their parameters always match
            // one to one.
            m_LastButtonArea.CreateButton(aStParamsButton.Count);
            m_LastButtonArea.ChangeParameter(aStParamsButton);

            m_PanelBtnTools = new Panel
            {
                TabStop = false,
                Name = "m_ButtonAreaTools",
                BorderStyle = BorderStyle.None
            };

            //Create tools area
            m_ToolsButton = new CreateButtonArea(m_PanelBtnTools);
            // Tools buttons are 100 wide, two per column.
            m_ToolsButton.PaddingHorizontal = 5;
            m_ToolsButton.WidthButton = 100;
            m_ToolsButton.NbBtnPerCol = 2;
            List<STParamsButton> aStParamsToolsButton =
              new STParamsButton[5]
              {
                    new STParamsButton
                    {
                        // Four buttons open files whose paths come from the JSON Applications
                        // section. The fifth constructs a WorkflowValidate on the main form and is
                        // disabled and hidden unless x_createWorkflowButton is true.
                        m_iIndex = 0,
                        m_ActButton = () => m_OnOpenFile(m_JSONParams.Applications.PCBtools),
                        m_bEnable = true,
                        m_strBtnText = "PCB Tools",
                        m_icon = Properties.Resources.Tools
                    },

                    new STParamsButton
                    {
                        m_iIndex = 1,
                        m_ActButton = () => m_OnOpenFile(m_JSONParams.Applications.UserGuide),
                        m_bEnable = true,
                        m_strBtnText = "User Guide", 
                        m_icon = Properties.Resources.Pdf
                },

                    new STParamsButton
                    {
                        m_iIndex = 2,
                        m_ActButton = () => m_OnOpenFile(m_JSONParams.Applications.Versions),
                        m_bEnable = true,
                        m_relWidth = -20,
                        m_strBtnText = "Versions...",
                },

                    new STParamsButton
                    {
                        m_iIndex = 3,
                        m_ActButton = () => m_OnOpenFile(m_JSONParams.Applications.BugReport),
                        m_bEnable = true,
                        m_relWidth = -20,
                        m_strBtnText = "Bug Report...",
                },

                    new STParamsButton
                    {
                        m_iIndex = 4,
                        m_ActButton = () => { x_main.FormWorkflowValidate = new WorkflowValidate(x_main, m_ConnectedDataBase, WorkflowValidate.WorkflowType.PN); },
                        m_bEnable = x_createWorkflowButton,
                        m_relWidth = -20,
                        m_strBtnText = "Workflow...",
                        m_icon = Properties.Resources.Workflow,
                        m_bHide = !x_createWorkflowButton
                }
              }.ToList();


            // ChangeFont uses indices 0 to 3, which follow the list order above, so reordering the
            // list requires updating these indices.
            m_ToolsButton.CreateButton(aStParamsToolsButton.Count);
            m_ToolsButton.ChangeParameter(aStParamsToolsButton);
            m_ToolsButton.ChangeFont(0, new Font(m_ToolsButton.ButtonCreated[0].Font, FontStyle.Bold | FontStyle.Underline));
            m_ToolsButton.ChangeFont(1, new Font(m_ToolsButton.ButtonCreated[1].Font, FontStyle.Bold | FontStyle.Underline));
            m_ToolsButton.ChangeFont(2, new Font(m_ToolsButton.ButtonCreated[2].Font, FontStyle.Italic));
            m_ToolsButton.ChangeFont(3, new Font(m_ToolsButton.ButtonCreated[3].Font, FontStyle.Italic));

            // InitSqlList with its default refresh loads the data once at creation.
            m_SmartSqlList = new GUI.SmartSqlList();
            InitSqlList();

            // The last-button panel and the options group are added inside m_PanelButtonArea, so
            // AutosizeComponents positions them relative to that panel.
            m_TabPage.Controls.Add(LblTitle);
            m_TabPage.Controls.Add(LblFilter);
            m_TabPage.Controls.Add(BtnClearAllFilter);
            m_TabPage.Controls.Add(DramedorImage);
            m_TabPage.Controls.Add(LblInfo);
            m_TabPage.Controls.Add(LblUserName);
            m_TabPage.Controls.Add(m_Filter);
            m_TabPage.Controls.Add(m_PanelButtonArea);
            m_TabPage.Controls.Add(m_PanelBtnTools);
            m_TabPage.Controls.Add(m_SmartSqlList);

            m_PanelButtonArea.Controls.Add(m_PanelLastButton);
            m_PanelButtonArea.Controls.Add(m_GroupOptions);
        }

        /// <summary>
        /// Reloads the list with the current filter condition and tries to keep a sensible row
        /// selected, comparing column-0 values before and after the reload.
        /// </summary>
        public void RefreshList()
        {
            if (LockRefresh == false)
            {
                string strCurrentSelectValue = m_SmartSqlList.GetData(0, m_SmartSqlList.CurrentRowSelect);
                int iTotalRow = m_SmartSqlList.TotalRow;
                // Column-0 value of the row above the selection, which is used if the reload
                // removes exactly one row.
                string strBefore = m_SmartSqlList.GetData(0, m_SmartSqlList.CurrentRowSelect - 1);

                // DataTable.Copy keeps a separate snapshot of the old rows, so DifferentValue can
                // find a newly added row.
                DataTable dataTable = m_SmartSqlList.CurrentDataTable.Copy();
                m_SmartSqlList.RefreshAll(m_Filter.Condition);

                string strValueSearch;
                // Example: with 10 rows before the reload, 9 after means one row was removed and
                // the row that was above the selection is chosen. 11 after means one row was added
                // and its differing value is chosen. Any other count keeps the previous value.
                if (iTotalRow - 1 == m_SmartSqlList.TotalRow)
                {
                    strValueSearch = strBefore;
                }
                else if (iTotalRow + 1 == m_SmartSqlList.TotalRow)
                {
                    strValueSearch = m_SmartSqlList.DifferentValue(dataTable);
                }
                else
                {
                    strValueSearch = strCurrentSelectValue;
                }

                m_SmartSqlList.GoToRowWithValue(m_SmartSqlList.GetColumnName(0), strValueSearch);
            }
        }

        /// <summary>
        /// Adds one radio button per option string. An option containing ';' shows only the text
        /// before the first ';' and starts checked.
        /// </summary>
        private void AddParametersOption(string[] x_strOption, string x_title)
        {
            m_aRadioButtonOpt = new RadioButton[x_strOption.Length];
            m_GroupOptions.Visible = true;

            m_GroupOptions.Text = x_title;

            for (int iIdxOptions = 0; iIdxOptions < x_strOption.Length; iIdxOptions++)
            {
                m_aRadioButtonOpt[iIdxOptions] = new RadioButton
                {
                    AutoSize = true,
                    Name = "m_RadioButtonOpt" + iIdxOptions,
                    TabIndex = iIdxOptions,
                    TabStop = true
                };

                if (x_strOption[iIdxOptions].Split(';').Length > 1)
                {
                    m_aRadioButtonOpt[iIdxOptions].Text = x_strOption[iIdxOptions].Split(';')[0];
                    m_aRadioButtonOpt[iIdxOptions].Checked = true;
                }
                else
                {
                    m_aRadioButtonOpt[iIdxOptions].Text = x_strOption[iIdxOptions];
                }

                m_aRadioButtonOpt[iIdxOptions].UseVisualStyleBackColor = true;
                m_aRadioButtonOpt[iIdxOptions].Size = new Size(80, 17);

                // Places options two per column: the column is index / 2 and the row is index % 2.
                // Row Y is a quarter or half of m_PanelButtonArea's height at call time, which in
                // the constructor is before the first AutosizeComponents. Example: index 3 goes in
                // column 1, second row.
                m_aRadioButtonOpt[iIdxOptions].Location = new Point(m_aRadioButtonOpt[iIdxOptions].Width * (iIdxOptions / 2) + 10,
                    (m_PanelButtonArea.Height / 4) * ((iIdxOptions % 2) + 1));
                m_GroupOptions.Controls.Add(m_aRadioButtonOpt[iIdxOptions]);

                // CheckedChanged fires on both the button losing and the one gaining the check, so
                // only the newly checked one triggers the callback.
                m_aRadioButtonOpt[iIdxOptions].CheckedChanged += new System.EventHandler((object x_sender, System.EventArgs e) =>
                {
                    RadioButton radioTmp = (RadioButton)x_sender;
                    if (radioTmp.Checked == true)
                    {
                        m_paramsTab.OnRadioButtonChanged?.Invoke();
                    }
                });
            }
        }

        /// <summary>
        /// Returns the text of the last checked option, or an empty string if none is checked. It
        /// relies on AddParametersOption having created the array.
        /// </summary>
        public string ParamsChecked()
        {
            string strReturn = "";

            for (int iIdxRadioButton = 0; iIdxRadioButton < m_aRadioButtonOpt.Length; iIdxRadioButton++)
            {
                if (m_aRadioButtonOpt[iIdxRadioButton].Checked == true)
                {
                    strReturn = m_aRadioButtonOpt[iIdxRadioButton].Text;
                }

            }
            return strReturn;
        }

        /// <summary>
        /// When the page is wider than the filter's maximum width, every control is placed
        /// absolutely: header on top, filter below it, then the button panel, then the list filling
        /// the rest. Otherwise the list is sized to the filter's width and the page scrolls.
        /// </summary>
        private void AutosizeComponents()
        {
            if (m_TabPage.Size.Width > m_Filter.WidthMax)
            {
                m_TabPage.AutoScroll = false;
                // Centres the 70-pixel image in the 80-pixel header, giving Y = (80 - 70) / 2 = 5.
                DramedorImage.Location = new Point(5, (HeightHeader - DramedorImage.Height) / 2);

                // Sits 20 pixels right of the image (X = 90) and at Y = 80 / 2 + 15 = 55; the
                // clear button follows 5 pixels to its right.
                LblFilter.Location = new Point(DramedorImage.Size.Width + 20, HeightHeader / 2 + 15);
                BtnClearAllFilter.Location = new Point(LblFilter.Location.X + LblFilter.Size.Width + 5, LblFilter.Location.Y);
                LblTitle.Location = new Point(BtnClearAllFilter.Location.X, 5);

                // Right-aligned 15 pixels from the page edge, with the user name directly under it
                // and the tools panel directly to its left.
                LblInfo.Location = new Point(m_TabPage.Size.Width - LblInfo.Size.Width - 15, 5);
                LblUserName.Location = new Point(LblInfo.Location.X, LblInfo.Location.Y + LblInfo.Size.Height);

                m_PanelBtnTools.Size = m_ToolsButton.GetSize();
                m_PanelBtnTools.Location = new Point(LblInfo.Location.X - m_PanelBtnTools.Size.Width, 0);

                //Filter use all remaining space
                m_Filter.Location = new Point(0, HeightHeader);
                // The filter is given the page width minus 5, and its resulting height decides
                // where the button panel starts.
                m_Filter.AutoAdjustSize(new Size(m_TabPage.Size.Width - 5, m_TabPage.Height));

                //Button list
                m_PanelButtonArea.Location = new Point(0, m_Filter.Location.Y + m_Filter.Size.Height + 2);
                // Height is buttons per column times (button height plus vertical padding) plus
                // 10. With 3 buttons of 25, that is 3 × (25 + padding) + 10.
                m_PanelButtonArea.Size = new Size(m_TabPage.Size.Width - 5, m_ButtonArea.NbBtnPerCol * (m_ButtonArea.HeightButton + m_ButtonArea.PaddingVertical) + 10);

                if (m_aRadioButtonOpt != null)
                {
                    m_GroupOptions.Location = new Point(m_ButtonArea.GetWidth() + 15, 10);
                    // Width is one 80-pixel column per pair of options, rounded up to match the
                    // two-per-column placement; for example, 5 options give 3 columns, or 240
                    // pixels.
                    m_GroupOptions.Size = new Size(((m_aRadioButtonOpt.Length % 2) == 0 ? m_aRadioButtonOpt.Length / 2 : m_aRadioButtonOpt.Length / 2 + 1) * 80, m_PanelButtonArea.Size.Height - 20);
                }

                m_PanelLastButton.Size = new Size(m_LastButtonArea.GetWidth(), m_PanelButtonArea.Size.Height);
                // Right-aligns the First/Last/Refresh buttons with the filter's right edge inside
                // the button panel.
                m_PanelLastButton.Location = new Point(m_Filter.Width - m_PanelLastButton.Size.Width, 0);

                //SqlList use all remaining space
                m_SmartSqlList.Location = new Point(0, m_PanelButtonArea.Location.Y + m_PanelButtonArea.Size.Height + 10);
                // The list starts 10 pixels below the button panel and may use the full remaining
                // page height.
                m_SmartSqlList.MaxSize(new Size(m_TabPage.Size.Width, m_TabPage.Size.Height - m_SmartSqlList.Location.Y));
            }
            else
            {
                m_SmartSqlList.AdjustSize(new Size(m_Filter.WidthMax,
                m_SmartSqlList.Location.Y - SystemInformation.VerticalScrollBarWidth + 10));
                // Turns on scrolling so a narrow page scrolls instead of squeezing the controls.
                m_TabPage.AutoScroll = true;
            }
        }

        /// <summary>
        /// Swaps the list parameters in the shared ParamsTab and rebinds the list without reloading
        /// it. The filter keeps its contents; only which filters are enabled changes, through
        /// x_enableIndex.
        /// </summary>
        public void ChangeParams(SqlListParameters x_ParamsSqlList, byte x_enableIndex)
        {
            m_paramsTab.ParamsSqlList = x_ParamsSqlList;
            InitSqlList(false);
            InitFilter(x_enableIndex, true);
        }

        /// <summary>
        /// Pushes the connection, parameters and row action into the list; the reload is optional
        /// so ChangeParams can skip it.
        /// </summary>
        private void InitSqlList(bool x_refresh = true)
        {
            m_SmartSqlList.ConnectedDataBase = m_ConnectedDataBase;
            m_SmartSqlList.Params = m_paramsTab.ParamsSqlList.SqlList;
            m_SmartSqlList.m_ParamsSmartList = m_paramsTab.ParamsSqlList.SmartSqlList;
            m_SmartSqlList.ActionOnList = m_OnSQLList;
            m_SmartSqlList.RowSelection = true;
            if(x_refresh)
                m_SmartSqlList.RefreshAll();
        }

        /// <summary>
        /// The full path clears and rebuilds the filter from ParamsTab and sets its validation
        /// callback. The preserve path only changes which filters are enabled.
        /// </summary>
        private void InitFilter(byte x_enableIndex, bool x_preserve = false)
        {
            if (!x_preserve)
            {
                m_Filter.ClearAllFilter();
                m_Filter.ConnectedDatabase = m_ConnectedDataBase;
                m_Filter.Params = m_paramsTab.ParamsFilter.Filter;
                m_Filter.TextBoxAssociation.AddRange(m_paramsTab.ParamsFilter.TextBox);
                m_Filter.Initialize(x_enableIndex, false);

                // Like the Refresh button, this temporarily clears LockRefresh so a validated
                // filter entry always reloads the list.
                m_Filter.ActValidationTextBox = () =>
                {
                    bool e = LockRefresh;
                    LockRefresh = false;
                    RefreshList();
                    LockRefresh = e;
                };

                m_Filter.AutoAdjustColumn();
            }
            else
            {
                m_Filter.EnableAllFilter(x_enableIndex);
            }
        }

        /// <summary>
        /// Selects the first row whose x_strColumn value equals x_strVaue.
        /// </summary>
        public void GoToRow(string x_strColumn, string x_strVaue)
        {
            m_SmartSqlList.GoToRowWithValue(x_strColumn, x_strVaue);
        }

        public void AutoSizeList()
        {
            m_SmartSqlList.AutoAdjust();
        }

        /// <summary>
        /// Returns the value of the named column in the currently selected row.
        /// </summary>
        public string GetSelectedValue(string x_strCol)
        {
            return m_SmartSqlList.GetData(x_strCol);
        }

        public GUI.SmartSqlList GetList()
        {
            return m_SmartSqlList;
        }

        public void SetFilterValue(string x_strTable, string x_strField, string x_strValue)
        {
            m_Filter.SetValue(x_strTable, x_strField, x_strValue, false);
        }
    }

    /// <summary>
    /// Settings for one ManageTab. Only the filter and list parameters can change after
    /// construction, through internal setters; ChangeParams uses this to replace ParamsSqlList.
    /// </summary>
    public class ParamsTab
    {

        public FilterParameters ParamsFilter { get; internal set; }
        public SqlListParameters ParamsSqlList { get; internal set; }
        public string TabTitle { get; }
        public string Title { get; }
        public int NbButtons { get; }
        public List<STParamsButton> ParamsButton { get; }

        public System.Action OnRefresh { get; }
        /// <summary>
        /// Calls the stored callback on every read, so the answer can change between tab entries.
        /// </summary>
        public bool SizeChange { get => m_onSizeChange.Invoke(); }


        private System.Func<bool> m_onSizeChange;

        public string[] RadioOption { get; }
        public System.Action OnRadioButtonChanged { get; }

        /// <summary>
        /// Missing titles default to "Not initialized" and the button count to 0. A null radio
        /// option array means the tab shows no options group.
        /// </summary>
        public ParamsTab(FilterParameters x_paramsFilter, SqlListParameters x_paramsSqlList, List<STParamsButton> x_paramsButton, string x_title = "Not initialized", string x_tabTitle = "Not initialized",
            int x_nbButtons = 0, System.Action x_onRefresh = null, System.Func<bool> x_onSizeChange = null,
            string[] x_radioOption = null, System.Action x_onRadioButtonChanged = null)
        {
            NbButtons = x_nbButtons;

            ParamsFilter = x_paramsFilter;
            ParamsSqlList = x_paramsSqlList;
            ParamsButton = x_paramsButton;
            Title = x_title;
            TabTitle = x_tabTitle;

            OnRefresh = x_onRefresh;
            // A null callback is replaced by one that always returns true, so SizeChange never has
            // to deal with a null delegate.
            m_onSizeChange = x_onSizeChange == null ? () => { return true; } : x_onSizeChange;

            RadioOption = x_radioOption;
            OnRadioButtonChanged = x_onRadioButtonChanged;
        }
    }
}
