using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Tools;

namespace EPDB_GalbelorPartDataBase
{
    public class WorkflowValidate : FormTemplate
    {
        /// <summary> 
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private ManageDataBase m_ConnectedDataBase;
        private RequestSimplifier m_RequestSimplifier;
        private CreateButtonArea m_BtnBottom;
        private List<STParamsButton> m_listBtnBottom;
        private ParamsSqlList[] m_paramSqlList;
        private ParamsSmartSqlList m_paramSmartSqlList;
        private MainForm m_Main;
        private System.Drawing.Size m_listSize;

        public enum WorkflowType
        {
            PN,
            MPN,
            Case
        }

        private GUI.ManageFilter m_filterPN;
        private GUI.ManageFilter m_filterMPN;
        private GUI.ManageFilter m_filterCase;
        public WorkflowValidate(MainForm x_Main, ManageDataBase x_ConnectedDataBase, WorkflowType x_type)
        {
             InitializeComponent();

            createSQLListFilters();

            m_Main = x_Main;
            m_ConnectedDataBase = x_ConnectedDataBase;
            m_RequestSimplifier = new RequestSimplifier(m_ConnectedDataBase);

            InitListButtonBottom();
            m_BtnBottom = new CreateButtonArea(m_PanelBtnBottom);
            m_BtnBottom.NbBtnPerCol = 3;
            m_BtnBottom.PaddingHorizontal = 20;
            m_BtnBottom.PaddingVertical = 3;
            m_BtnBottom.WidthButton = 140;
            m_BtnBottom.CreateButton(m_listBtnBottom.Count);
            m_BtnBottom.ChangeParameter(m_listBtnBottom);
            m_PanelBtnBottom.Size = m_BtnBottom.GetSize();

            InitSQLList();
            m_SqlListPart.ConnectedDataBase = m_ConnectedDataBase;
            m_SqlListPart.m_ParamsSmartList = m_paramSmartSqlList;
            m_SqlListPart.ActionOnList = InitActionList();

            m_filterPN.ClearAllFilter();
            m_filterPN.ConnectedDatabase = m_ConnectedDataBase;
            InitSQLListFilterPN(Global.UserAccess.Librarian);
            m_filterPN.Initialize(0);
            m_filterPN.ActValidationTextBox = (() => { m_SqlListPart.RefreshAll(m_filterPN.Condition, null); m_SqlListPart.AdjustSize(m_listSize, 0); });

            m_filterMPN.ClearAllFilter();
            m_filterMPN.ConnectedDatabase = m_ConnectedDataBase;
            InitSQLListFilterMPN(Global.UserAccess.Librarian);
            m_filterMPN.Initialize(0);
            m_filterMPN.ActValidationTextBox = (() => { m_SqlListPart.RefreshAll(m_filterMPN.Condition, null); m_SqlListPart.AdjustSize(m_listSize, 0); });

            m_filterCase.ClearAllFilter();
            m_filterCase.ConnectedDatabase = m_ConnectedDataBase;
            InitSQLListFilterCase(Global.UserAccess.Librarian);
            m_filterCase.Initialize(0);
            m_filterCase.ActValidationTextBox = (() => { m_SqlListPart.RefreshAll(m_filterCase.Condition, null); m_SqlListPart.AdjustSize(m_listSize, 0); });

            m_rbPN.CheckedChanged += (_, __) => TypeCheckedChanged(WorkflowType.PN);
            m_rbMPN.CheckedChanged += (_, __) => TypeCheckedChanged(WorkflowType.MPN);
            m_rbCase.CheckedChanged += (_, __) => TypeCheckedChanged(WorkflowType.Case);

            switch (x_type)
            {
                case WorkflowType.PN:
                    m_rbPN.Checked = true;
                    break;

                case WorkflowType.MPN:
                    m_rbMPN.Checked = true;
                    break;

                case WorkflowType.Case:
                    m_rbCase.Checked = true;
                    break;
            }

            TypeCheckedChanged(x_type, false);

            m_btnValidate.Image = Properties.Resources.WorkflowCheck.ToBitmap();
            System.Windows.Forms.ToolTip toolTip1 = new System.Windows.Forms.ToolTip();
            toolTip1.SetToolTip(this.m_btnValidate, "Validate the selected part in the list to the selected workflow status");
            m_btnValidate.Click += (_, __) => ValidatePart();

            m_chkLibrarian.Enabled = Global.UserAccess.Librarian;
            m_chkLibrarian.CheckedChanged += (_, __) => LibrarianChecked();
 
            InitValidateList();

            ResizeComponent();
            m_SqlListPart.ActionOnList.m_ActSelectedIndexChanged = (() => { m_picture.ImageLocation = m_RequestSimplifier.GetCaseImagePathFromCase(m_SqlListPart.GetData("Case")); m_picture.SizeMode = PictureBoxSizeMode.Zoom; if (m_picture.ImageLocation == "") m_picture.Image = m_picture.ErrorImage; });
            Show();
        }

        public ActionSQlList InitActionList()
        {
            ActionSQlList actionSqlList = new ActionSQlList();
            actionSqlList.m_ActDClickControlSqlList = (() =>
            {
                if (m_rbCase.Checked)
                    m_Main.m_ActTabCase.ModifyCase(m_SqlListPart.GetData("Case"));

                else if (m_rbMPN.Checked)
                    m_Main.m_ActTabMPN.ModifyMPN(m_SqlListPart.GetData("ID"));

                else if (m_rbPN.Checked)
                    m_Main.m_ActTabPN.ModifyPartNumber(m_SqlListPart.GetData("Part Number"));
            });
            actionSqlList.m_ActDClickShiftSqlList = (() =>
            {
                if (m_rbCase.Checked)
                    m_Main.m_ActTabCase.ViewCase(m_SqlListPart.GetData("Case"), m_SqlListPart);

                else if (m_rbMPN.Checked)
                    m_Main.m_ActTabMPN.ModifyMPN(m_SqlListPart.GetData("ID"), null, true);

                else if (m_rbPN.Checked)
                    m_Main.m_ActTabPN.ViewPartNumber(m_SqlListPart.GetData("Part Number"));
            });
            actionSqlList.m_ActDClickSqlList = (() =>
            {
                if (m_rbCase.Checked)
                    m_Main.m_ActTabCase.SearchCaseInPN(m_SqlListPart.GetData("Case"), m_SqlListPart, true);

                else if (m_rbMPN.Checked)
                    m_Main.m_ActTabMPN.MPNDetails(m_SqlListPart.GetData("ID"), m_SqlListPart, true);

                else if (m_rbPN.Checked)
                    m_Main.m_ActTabPN.PNDetails(m_SqlListPart.GetData("Part Number"), m_SqlListPart, true);
            });

            return actionSqlList;
        }

        private void InitListButtonBottom()
        {
            m_listBtnBottom = new List<STParamsButton>();

            m_listBtnBottom.Add(new STParamsButton
            {
                m_ActButton = () => m_SqlListPart.RefreshAll(),
                m_bEnable = true,
                m_iIndex = 0,
                m_strBtnText = "Refresh",
                m_strToolTipText = "Refresh the current list",
                m_relWidth = -20,
                m_icon = Properties.Resources.Refresh
            });

            m_listBtnBottom.Add(new STParamsButton
            {
                m_ActButton = () =>
                {
                    string l_strRef = SelectedPart();
                    if (l_strRef != null)
                        m_Main.FormTableViewer = new GUI.TableViewer(m_ConnectedDataBase.SendRequest(MySQLRequestCreator.SelectAllInTable("Log",
                            MySQLRequestCreator.CreateCondition("Log", "Action", "*[" + l_strRef + "]")), ManageDataBase.Access.Read), new ActionSQlList());
                },
                m_bEnable = true,
                m_iIndex = 1,
                m_strBtnText = "Part Log",
                m_relWidth = -20,
                m_strToolTipText = "Open the selected Part (PN, MPN or Case) Log File",
                m_icon = Properties.Resources.Log
            });

            m_listBtnBottom.Add(new STParamsButton
            {
                m_ActButton = () =>
                {
                    string l_strRef = SelectedPart();
                    if (l_strRef != null)
                        m_Main.FormTableViewer = new GUI.TableViewer(m_ConnectedDataBase.SendRequest(MySQLRequestCreator.SelectAllInTable("LogWorkflow",
                            MySQLRequestCreator.CreateCondition("LogWorkflow", new string[] { "Type=" + SelectedType(), "Reference=" + l_strRef })), ManageDataBase.Access.Read), new ActionSQlList());
                },
                m_bEnable = true,
                m_iIndex = 2,
                m_strBtnText = "Workflow Log",
                m_relWidth = -20,
                m_strToolTipText = "Open the Workflow Log File for the selected Part (PN, MPN or Case)",
                m_icon = Properties.Resources.Log
            });
            m_listBtnBottom.Add(new STParamsButton
            {
                m_ActButton = () =>
                {
                    m_Main.m_ActTabPN.ModifyPartNumber(m_SqlListPart.GetData("Part Number"));
                },
                m_bEnable = true,
                m_iIndex = 3,
                m_strBtnText = "Modify PN (C+DClic)",
                m_strToolTipText = "Modify the selected PN",
                m_icon = Properties.Resources.EditDoc
            });
            m_listBtnBottom.Add(new STParamsButton
            {
                m_ActButton = () =>
                {
                    m_Main.m_ActTabPN.ViewPartNumber(m_SqlListPart.GetData("Part Number"));
                },
                m_bEnable = true,
                m_iIndex = 4,
                m_strBtnText = "View PN (S+DClic)",
                m_strToolTipText = "View the selected PN properties",
                m_icon = Properties.Resources.ViewDoc
            });
            m_listBtnBottom.Add(new STParamsButton
            {
                m_ActButton = () =>
                {
                    m_Main.m_ActTabPN.PNDetails(m_SqlListPart.GetData("Part Number"), m_SqlListPart, true);
                },
                m_bEnable = true,
                m_iIndex = 5,
                m_strBtnText = "View PN/MPNs (DClic)",
                m_strToolTipText = "View the MPN attached to the selected PN",
                m_icon = Properties.Resources.ViewMPN
            });
            m_listBtnBottom.Add(new STParamsButton
            {
                m_ActButton = () =>
                {
                    m_Main.m_ActTabMPN.ModifyMPN(m_SqlListPart.GetData("ID"));
                },
                m_bEnable = true,
                m_iIndex = 6,
                m_strBtnText = "Modify MPN (C+DClic)",
                m_strToolTipText = "Modify the selected MPN",
                m_icon = Properties.Resources.EditDoc
            });
            m_listBtnBottom.Add(new STParamsButton
            {
                m_ActButton = () =>
                {
                    m_Main.m_ActTabMPN.ModifyMPN(m_SqlListPart.GetData("ID"), null, true);
                },
                m_bEnable = true,
                m_iIndex = 7,
                m_strBtnText = "View MPN (S+DClic)",
                m_strToolTipText = "View the selected MPN",
                m_icon = Properties.Resources.ViewDoc
            });
            m_listBtnBottom.Add(new STParamsButton
            {
                m_ActButton = () =>
                {
                    m_Main.m_ActTabMPN.MPNDetails(m_SqlListPart.GetData("ID"), m_SqlListPart, true);
                },
                m_bEnable = true,
                m_iIndex = 8,
                m_strBtnText = "Associated PNs (DClic)",
                m_strToolTipText = "Search all PNs with an attachment of the selected MPN",
                m_icon = Properties.Resources.Find
            });
            m_listBtnBottom.Add(new STParamsButton
            {
                m_ActButton = () =>
                {
                    m_Main.m_ActTabCase.ModifyCase(m_SqlListPart.GetData("Case"));
                },
                m_bEnable = true,
                m_iIndex = 9,
                m_strBtnText = "Modify CASE (C+DClic)",
                m_strToolTipText = "Modify the selected Case",
                m_icon = Properties.Resources.EditDoc
            });
            m_listBtnBottom.Add(new STParamsButton
            {
                m_ActButton = () =>
                {
                    m_Main.m_ActTabCase.ViewCase(m_SqlListPart.GetData("Case"), m_SqlListPart);
                },
                m_bEnable = true,
                m_iIndex = 10,
                m_strBtnText = "View Case (S+DClic)",
                m_strToolTipText = "View the selected Case",
                m_icon = Properties.Resources.ViewDoc
            });
            m_listBtnBottom.Add(new STParamsButton
            {
                m_ActButton = () =>
                {
                    m_Main.m_ActTabCase.SearchCaseInPN(m_SqlListPart.GetData("Case"), m_SqlListPart, true);
                },
                m_bEnable = true,
                m_iIndex = 11,
                m_strBtnText = "Associated PNs (DClic)",
                m_strToolTipText = "Search all PNs with the selected Case",
                m_icon = Properties.Resources.Find
            });
        }

        private void InitSQLList()
        {
            m_paramSqlList = new ParamsSqlList[3];

            m_paramSqlList[0] = new ParamsSqlList();
            m_paramSqlList[0].Tables = new Table[3]
            {
                new Table
                {
                    TableName = "PartNumber",
                    Columns = new Column[6]
                    {
                        new Column("Part Number", 0, 100),
                        new Column("Short Description", 1, 240),
                        new Column("Case", 3, 140),
                        new Column("Value", 4, 80),
                        new Column("PCB_Footprint", 5, 140),
                        new Column("WorkflowUser", 7, 100),
                    }
                },
                new Table
                {
                    TableName = "PartType",
                    Columns = new Column[1]
                    {
                        new Column("Part Type", 2, 120),
                    }
                },
                new Table
                {
                    TableName = "WorkflowStatus",
                    Columns = new Column[1]
                    {
                        new Column("Workflow Status", 6, 100),
                    },
                }
            };
            m_paramSqlList[0].Associations = new Association[]
            {
                new Association
                {
                    TableName1 = "PartNumber",
                    Field1 = "Part Type",
                    TableName2 = "PartType",
                    Field2 = "Part Type",
                },
                new Association
                {
                    TableName1 = "PartNumber",
                    Field1 = "WorkflowStatus",
                    TableName2 = "WorkflowStatus",
                    Field2 = "ID",
                },
            };

            m_paramSqlList[1] = new ParamsSqlList();
            m_paramSqlList[1].Tables = new Table[4]
            {
                new Table
                {
                    TableName = "MfrPartNumber",
                    Columns = new Column[4]
                    {
                        new Column("ID", 0, 60),
                        new Column("Mfr Item No", 1, 200),
                        new Column("Comment", 3, 140),
                        new Column("WorkflowUser", 6, 100)
                    },
                },
                new Table
                {
                    TableName = "MfrName",
                    Columns = new Column[1]
                    {
                        new Column("Manufacturer Name", 2, 180),
                    },
                },
                new Table
                {
                    TableName = "PurchasingQualityStatus",
                    Columns = new Column[1]
                    {
                        new Column("Purchasing and quality status", 4, 120),
                    }
                },
                new Table
                {
                    TableName = "WorkflowStatus",
                    Columns = new Column[1]
                    {
                        new Column("Workflow Status", 5, 100),
                    },
                }
            };
            m_paramSqlList[1].Associations = new Association[]
            {
                new Association
                {
                    TableName1 = "MfrPartNumber",
                    Field1 = "Manufacturer Name",
                    TableName2 = "MfrName",
                    Field2 = "ID",
                },
                new Association
                {
                    TableName1 = "MfrPartNumber",
                    Field1 = "Purchasing & Quality Status",
                    TableName2 = "PurchasingQualityStatus",
                    Field2 = "ID",
                },
                new Association
                {
                    TableName1 = "MfrPartNumber",
                    Field1 = "WorkflowStatus",
                    TableName2 = "WorkflowStatus",
                    Field2 = "ID",
                },
            };

            m_paramSqlList[2] = new ParamsSqlList();
            m_paramSqlList[2].Tables = new Table[2]
            {
                new Table
                {
                    TableName = "Case",
                    Columns = new Column[6]
                    {
                        new Column("Case", 0, 180),
                        new Column("Pin Number", 1, 50),
                        new Column("Comment", 2,200),
                        new Column("Jedec Name", 3, 200),
                        new Column("Allegro_PCB_Footprint", 4, 190),
                        new Column("WorkflowUser", 6, 100)
                    },
                },
                new Table
                {
                    TableName = "WorkflowStatus",
                    Columns = new Column[1]
                    {
                        new Column("Workflow Status", 5, 100),
                    },
                }
            };
            m_paramSqlList[2].Associations = new Association[]
            {
                new Association
                {
                    TableName1 = "Case",
                    Field1 = "WorkflowStatus",
                    TableName2 = "WorkflowStatus",
                    Field2 = "ID",
                },
            };

            m_paramSmartSqlList = new ParamsSmartSqlList();
            m_paramSmartSqlList.HeaderHeight = 20;
            m_paramSmartSqlList.SpaceBetweenLabel = 0;
            m_paramSmartSqlList.TextToDisplay = "Total : ";
        }

        private void createSQLListFilters()
        {
            m_filterPN = new GUI.ManageFilter();
            m_filterPN.Condition = "1";
            this.m_filterPN.Name = "m_filterPN";
            this.m_filterPN.Visible = false;
            this.m_filterPN.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.Controls.Add(this.m_filterPN);

            m_filterMPN = new GUI.ManageFilter();
            m_filterMPN.Condition = "1";
            this.m_filterMPN.Name = "m_filterMPN";
            this.m_filterMPN.Visible = false;
            this.m_filterMPN.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.Controls.Add(this.m_filterMPN);

            m_filterCase = new GUI.ManageFilter();
            m_filterCase.Condition = "1";
            this.m_filterCase.Name = "m_filterCase";
            this.m_filterCase.Visible = false;
            this.m_filterCase.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.Controls.Add(this.m_filterCase);
        }

        private void InitSQLListFilterPN(bool x_librarian)
        {
            m_filterPN.Params = new ParamsFilter
            {
                NbTextBox = 6,
                NbColumn = 2,
                VerticalSpace = -4,
                HorizontalSpace = 5,
                HorizontalPaddingLeft = 10,
                WidthColumn = new int[2] { 275, 220 },
            };
            m_filterPN.TextBoxAssociation.Add(new ParamsTextBox
            {
                TableName = "PartNumber",
                Field = "Part Number",
                Description = "",
                Type = ParamsTextBox.InputType.SmartTextBox,
                Enabled = new bool[] { true }
            });
            m_filterPN.TextBoxAssociation.Add(new ParamsTextBox
            {
                TableName = "PartNumber",
                Field = "Short Description",
                Description = "",
                Type = ParamsTextBox.InputType.SmartTextBox,
                Enabled = new bool[] { true }
            });
            m_filterPN.TextBoxAssociation.Add(new ParamsTextBox
            {
                TableName = "PartType",
                Field = "Part Type",
                Description = "",
                Type = ParamsTextBox.InputType.SmartList,
                Enabled = new bool[] { true }
            });
            m_filterPN.TextBoxAssociation.Add(new ParamsTextBox
            {
                TableName = "PartNumber",
                Field = "Case",
                Description = "",
                Type = ParamsTextBox.InputType.SmartTextBox,
                Enabled = new bool[] { true }
            });
            m_filterPN.TextBoxAssociation.Add(new ParamsTextBox
            {
                TableName = "WorkflowStatus",
                Field = "Workflow Status",
                Description = "",
                Type = ParamsTextBox.InputType.SmartList,
                Enabled = new bool[] { true }
            });
            m_filterPN.TextBoxAssociation.Add(new ParamsTextBox
            {
                TableName = "PartNumber",
                Field = "WorkflowUser",
                Description = "Workflow User :",
                DefaultValue = Global.UserAccess.Username,
                Type = ParamsTextBox.InputType.SmartTextBox,
                Enabled = new bool[] { true },
                ReadOnly = !x_librarian
            });
        }

        private void InitSQLListFilterMPN(bool x_librarian)
        {
            m_filterMPN.Params = new ParamsFilter
            {
                NbTextBox = 4,
                NbColumn = 2,
                VerticalSpace = -4,
                HorizontalSpace = 5,
                HorizontalPaddingLeft = 10,
                WidthColumn = new int[2] { 275, 220 },
            };
            m_filterMPN.TextBoxAssociation.Add(new ParamsTextBox
            {
                TableName = "MfrPartNumber",
                Field = "Mfr Item No",
                Description = "",
                Type = ParamsTextBox.InputType.SmartTextBox,
                Enabled = new bool[] { true }
            });
            m_filterMPN.TextBoxAssociation.Add(new ParamsTextBox
            {
                TableName = "MfrName",
                Field = "Manufacturer Name",
                Description = "",
                Type = ParamsTextBox.InputType.SmartList,
                Enabled = new bool[] { true }
            });
            m_filterMPN.TextBoxAssociation.Add(new ParamsTextBox
            {
                TableName = "WorkflowStatus",
                Field = "Workflow Status",
                Description = "",
                Type = ParamsTextBox.InputType.SmartList,
                Enabled = new bool[] { true }
            });
            m_filterMPN.TextBoxAssociation.Add(new ParamsTextBox
            {
                TableName = "MfrPartNumber",
                Field = "WorkflowUser",
                Description = "Workflow User :",
                DefaultValue = Global.UserAccess.Username,
                Type = ParamsTextBox.InputType.SmartTextBox,
                Enabled = new bool[] { true },
                ReadOnly = !x_librarian
            });
        }

        private void InitSQLListFilterCase(bool x_librarian)
        {
            m_filterCase.Params = new ParamsFilter
            {
                NbTextBox = 5,
                NbColumn = 2,
                VerticalSpace = -4,
                HorizontalSpace = 5,
                HorizontalPaddingLeft = 10,
                WidthColumn = new int[2] { 275, 220 },
            };
            m_filterCase.TextBoxAssociation.Add(new ParamsTextBox
            {
                TableName = "Case",
                Field = "Case",
                Description = "",
                Type = ParamsTextBox.InputType.SmartTextBox,
                Enabled = new bool[] { true }
            });
            m_filterCase.TextBoxAssociation.Add(new ParamsTextBox
            {
                TableName = "Case",
                Field = "Comment",
                Description = "",
                Type = ParamsTextBox.InputType.SmartTextBox,
                Enabled = new bool[] { true }
            });
            m_filterCase.TextBoxAssociation.Add(new ParamsTextBox
            {
                TableName = "Case",
                Field = "Jedec Name",
                Description = "",
                Type = ParamsTextBox.InputType.SmartTextBox,
                Enabled = new bool[] { true }
            });
            m_filterCase.TextBoxAssociation.Add(new ParamsTextBox
            {
                TableName = "WorkflowStatus",
                Field = "Workflow Status",
                Description = "",
                Type = ParamsTextBox.InputType.SmartList,
                Enabled = new bool[] { true }
            });
            m_filterCase.TextBoxAssociation.Add(new ParamsTextBox
            {
                TableName = "Case",
                Field = "WorkflowUser",
                Description = "Workflow User :",
                DefaultValue = Global.UserAccess.Username,
                Type = ParamsTextBox.InputType.SmartTextBox,
                Enabled = new bool[] { true },
                ReadOnly = !x_librarian
            });
        }
        private void TypeCheckedChanged(WorkflowType x_type, bool x_refresh = true)
        {
            int index = (int)x_type;
            m_SqlListPart.Params = m_paramSqlList[index];

            m_SqlListPart.Desc = "";
            for (int i = 3; i < 12; i++)
            {
                m_BtnBottom.ButtonCreated[i].Enabled = i >= ((index + 1) * 3) && i < ((index + 2) * 3);
            }

            switch (x_type)
            {
                case WorkflowType.PN:
                    m_filterPN.Visible = true;
                    m_filterMPN.Visible = false;
                    m_filterCase.Visible = false;
                    if (x_refresh) m_filterPN.BuildConditionAndRefresh();
                    break;
                case WorkflowType.MPN:
                    m_filterPN.Visible = false;
                    m_filterMPN.Visible = true;
                    m_filterCase.Visible = false;
                    if (x_refresh) m_filterMPN.BuildConditionAndRefresh();
                    m_picture.Image = m_picture.ErrorImage;
                    break;
                case WorkflowType.Case:
                    m_filterPN.Visible = false;
                    m_filterMPN.Visible = false;
                    m_filterCase.Visible = true;
                    if (x_refresh) m_filterCase.BuildConditionAndRefresh();
                    break;
            }
        }

        /// <summary>
        /// Type of the parts listed (PN, MPN or Case)
        /// </summary>
        private ManageWorkflow.Type SelectedType()
        {
            return m_rbMPN.Checked ? ManageWorkflow.Type.MPN : m_rbCase.Checked ? ManageWorkflow.Type.Case : ManageWorkflow.Type.PN;
        }

        /// <summary>
        /// Reference of the selected part (Part Number, MPN ID or Case), null if none
        /// </summary>
        private string SelectedPart()
        {
            string l_strRef = m_SqlListPart.GetData(SelectedType() == ManageWorkflow.Type.MPN ? "ID" : SelectedType() == ManageWorkflow.Type.Case ? "Case" : "Part Number");
            if (string.IsNullOrEmpty(l_strRef))
            {
                MessageBox.Show("Please select a part in the list", "Workflow", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return null;
            }
            return l_strRef;
        }

        /// <summary>
        /// Move the selected part to the workflow status selected, with its workflow log
        /// </summary>
        private void ValidatePart()
        {
            string l_strRef = SelectedPart();
            if (l_strRef != null && m_cbValidate.SelectedIndex > -1)
            {
                ManageWorkflow.Type l_Type = SelectedType();
                int l_iStatus = m_validateListIndexId[m_cbValidate.SelectedIndex];
                string l_strTable = l_Type == ManageWorkflow.Type.MPN ? "MfrPartNumber" : l_Type == ManageWorkflow.Type.Case ? "Case" : "PartNumber";
                string l_strField = l_Type == ManageWorkflow.Type.MPN ? "ID" : l_Type == ManageWorkflow.Type.Case ? "Case" : "Part Number";

                ManageWorkflow.LogAppend(l_Type, l_strRef, l_iStatus);
                m_ConnectedDataBase.SendRequest(MySQLRequestCreator.UpdateTable(l_strTable, new string[] { "WorkflowStatus=" + l_iStatus, "WorkflowUser=" + Global.UserAccess.Username },
                    MySQLRequestCreator.CreateCondition(l_strTable, l_strField, l_strRef)), ManageDataBase.Access.Write);
                m_SqlListPart.RefreshAll();
            }
        }

        private void LibrarianChecked()
        {
            m_cbValidate.Enabled = m_chkLibrarian.Checked;
            m_cbValidate.SelectedIndex = m_validateListIndexId.FirstOrDefault(x => x.Value == (m_chkLibrarian.Checked ? 2 : 6)).Key;
            m_btnValidate.Text = (m_chkLibrarian.Checked ? "Validate" : "To Be Verified");
            string username = m_chkLibrarian.Checked ? "" : Global.UserAccess.Username;

            var textboxUsername = m_filterCase.InputTextBox[m_filterCase.InputTextBox.Count - 1];
            textboxUsername.ReadOnly = !m_chkLibrarian.Checked;
            textboxUsername.InputTextBox = username;
            textboxUsername.SetCondition();

            textboxUsername = m_filterMPN.InputTextBox[m_filterMPN.InputTextBox.Count - 1];
            textboxUsername.ReadOnly = !m_chkLibrarian.Checked;
            textboxUsername.InputTextBox = username;
            textboxUsername.SetCondition();

            textboxUsername = m_filterPN.InputTextBox[m_filterPN.InputTextBox.Count - 1];
            textboxUsername.ReadOnly = !m_chkLibrarian.Checked;
            textboxUsername.InputTextBox = username;
            textboxUsername.SetCondition();

            if (m_rbPN.Checked)
                m_filterPN.BuildConditionAndRefresh(false);
            else if (m_rbMPN.Checked)
                m_filterMPN.BuildConditionAndRefresh(false);
            else if (m_rbCase.Checked)
                m_filterCase.BuildConditionAndRefresh(false);
        }

        Dictionary<int, int> m_validateListIndexId;

        private void InitValidateList()
        {
            var data = m_ConnectedDataBase.SendRequest(MySQLRequestCreator.SelectInTable("WorkflowStatus", new string[] { "ID", "Workflow Status" }), ManageDataBase.Access.Read);

            m_validateListIndexId = new Dictionary<int, int>();
            for (int i = 0; i < data.Rows.Count; i++)
            {
                m_cbValidate.Items.Add(data.Rows[i]["Workflow Status"]);
                m_validateListIndexId.Add(i, (int)data.Rows[i]["ID"]);
            }

            LibrarianChecked();
        }

        public void ResizeComponent()
        {
            m_lbWorkflowType.Location = new System.Drawing.Point((this.Size.Width - m_lbWorkflowType.Size.Width) / 2, 0);
            m_picture.Location = new System.Drawing.Point((this.Size.Width - m_picture.Size.Width) - 40, m_picture.Location.Y);

            m_panelSelection.Location = new System.Drawing.Point(10, m_panelSelection.Location.Y);
            m_panelValidation.Location = new System.Drawing.Point(m_panelSelection.Location.X + m_panelSelection.Size.Width + 10, m_panelSelection.Location.Y);

            m_filterPN.Location = new System.Drawing.Point(m_panelValidation.Location.X + m_panelValidation.Size.Width + 10, m_panelSelection.Location.Y);
            m_filterPN.Width = m_picture.Location.X - m_filterPN.Location.X - 5;

            m_filterMPN.Location = m_filterPN.Location;
            m_filterMPN.Width = m_filterPN.Width;

            m_filterCase.Location = m_filterPN.Location;
            m_filterCase.Width = m_filterPN.Width;

            m_SqlListPart.Location = new System.Drawing.Point(10, m_panelSelection.Location.Y + m_panelSelection.Size.Height + 5);
            m_listSize = new System.Drawing.Size(this.Size.Width - 20, 330);
            m_SqlListPart.AdjustSize(m_listSize, 0);
            m_PanelBtnBottom.Location = new System.Drawing.Point(10, m_SqlListPart.Size.Height + m_SqlListPart.Location.Y);
            this.Height = m_PanelBtnBottom.Location.Y + m_PanelBtnBottom.Size.Height + 50;
        }

        /// <summary>
        /// Libérer les ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur de composants

        /// <summary> 
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            ActionSQlList actionSQlList1 = new ActionSQlList();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WorkflowValidate));
            this.m_lbWorkflowType = new System.Windows.Forms.Label();
            this.m_picture = new System.Windows.Forms.PictureBox();
            this.m_PanelBtnBottom = new System.Windows.Forms.Panel();
            this.m_SqlListPart = new GUI.SmartSqlList();
            this.m_panelSelection = new System.Windows.Forms.GroupBox();
            this.m_lbNbCase = new System.Windows.Forms.Label();
            this.m_lbNbMPN = new System.Windows.Forms.Label();
            this.m_lbNbPN = new System.Windows.Forms.Label();
            this.m_rbCase = new System.Windows.Forms.RadioButton();
            this.m_rbMPN = new System.Windows.Forms.RadioButton();
            this.m_rbPN = new System.Windows.Forms.RadioButton();
            this.m_panelValidation = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.m_cbValidate = new System.Windows.Forms.ComboBox();
            this.m_btnValidate = new System.Windows.Forms.Button();
            this.m_chkLibrarian = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.m_picture)).BeginInit();
            this.m_panelSelection.SuspendLayout();
            this.m_panelValidation.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_lbWorkflowType
            // 
            this.m_lbWorkflowType.AutoSize = true;
            this.m_lbWorkflowType.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.3F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbWorkflowType.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.m_lbWorkflowType.Location = new System.Drawing.Point(436, 5);
            this.m_lbWorkflowType.Name = "m_lbWorkflowType";
            this.m_lbWorkflowType.Size = new System.Drawing.Size(280, 32);
            this.m_lbWorkflowType.TabIndex = 4;
            this.m_lbWorkflowType.Text = "Workflow validation";
            // 
            // m_picture
            // 
            this.m_picture.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_picture.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_picture.ErrorImage = global::EPDB_GalbelorPartDataBase.Properties.Resources.ErrorImage;
            this.m_picture.Location = new System.Drawing.Point(892, 12);
            this.m_picture.Name = "m_picture";
            this.m_picture.Size = new System.Drawing.Size(100, 100);
            this.m_picture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.m_picture.TabIndex = 10;
            this.m_picture.TabStop = false;
            // 
            // m_PanelBtnBottom
            // 
            this.m_PanelBtnBottom.Location = new System.Drawing.Point(18, 462);
            this.m_PanelBtnBottom.Name = "m_PanelBtnBottom";
            this.m_PanelBtnBottom.Size = new System.Drawing.Size(974, 54);
            this.m_PanelBtnBottom.TabIndex = 13;
            // 
            // m_SqlListPart
            // 
            this.m_SqlListPart.ActionOnList = actionSQlList1;
            this.m_SqlListPart.ConnectedDataBase = null;
            this.m_SqlListPart.Desc = "Total";
            this.m_SqlListPart.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_SqlListPart.Location = new System.Drawing.Point(18, 119);
            this.m_SqlListPart.Margin = new System.Windows.Forms.Padding(2, 4, 2, 4);
            this.m_SqlListPart.Name = "m_SqlListPart";
            this.m_SqlListPart.Params = null;
            this.m_SqlListPart.RowSelection = true;
            this.m_SqlListPart.Size = new System.Drawing.Size(974, 336);
            this.m_SqlListPart.TabIndex = 14;
            // 
            // m_panelSelection
            // 
            this.m_panelSelection.Controls.Add(this.m_lbNbCase);
            this.m_panelSelection.Controls.Add(this.m_lbNbMPN);
            this.m_panelSelection.Controls.Add(this.m_lbNbPN);
            this.m_panelSelection.Controls.Add(this.m_rbCase);
            this.m_panelSelection.Controls.Add(this.m_rbMPN);
            this.m_panelSelection.Controls.Add(this.m_rbPN);
            this.m_panelSelection.Location = new System.Drawing.Point(12, 36);
            this.m_panelSelection.Name = "m_panelSelection";
            this.m_panelSelection.Size = new System.Drawing.Size(176, 76);
            this.m_panelSelection.TabIndex = 17;
            this.m_panelSelection.TabStop = false;
            this.m_panelSelection.Text = "Selection";
            // 
            // m_lbNbCase
            // 
            this.m_lbNbCase.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbNbCase.Location = new System.Drawing.Point(107, 55);
            this.m_lbNbCase.Name = "m_lbNbCase";
            this.m_lbNbCase.Size = new System.Drawing.Size(63, 15);
            this.m_lbNbCase.TabIndex = 6;
            this.m_lbNbCase.Text = "0";
            this.m_lbNbCase.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_lbNbMPN
            // 
            this.m_lbNbMPN.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbNbMPN.Location = new System.Drawing.Point(107, 38);
            this.m_lbNbMPN.Name = "m_lbNbMPN";
            this.m_lbNbMPN.Size = new System.Drawing.Size(63, 15);
            this.m_lbNbMPN.TabIndex = 6;
            this.m_lbNbMPN.Text = "0";
            this.m_lbNbMPN.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_lbNbPN
            // 
            this.m_lbNbPN.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbNbPN.Location = new System.Drawing.Point(107, 21);
            this.m_lbNbPN.Name = "m_lbNbPN";
            this.m_lbNbPN.Size = new System.Drawing.Size(63, 15);
            this.m_lbNbPN.TabIndex = 6;
            this.m_lbNbPN.Text = "0";
            this.m_lbNbPN.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_rbCase
            // 
            this.m_rbCase.AutoSize = true;
            this.m_rbCase.Location = new System.Drawing.Point(13, 53);
            this.m_rbCase.Name = "m_rbCase";
            this.m_rbCase.Size = new System.Drawing.Size(49, 17);
            this.m_rbCase.TabIndex = 0;
            this.m_rbCase.Text = "Case";
            this.m_rbCase.UseVisualStyleBackColor = true;
            // 
            // m_rbMPN
            // 
            this.m_rbMPN.AutoSize = true;
            this.m_rbMPN.Location = new System.Drawing.Point(13, 36);
            this.m_rbMPN.Name = "m_rbMPN";
            this.m_rbMPN.Size = new System.Drawing.Size(49, 17);
            this.m_rbMPN.TabIndex = 0;
            this.m_rbMPN.Text = "MPN";
            this.m_rbMPN.UseVisualStyleBackColor = true;
            // 
            // m_rbPN
            // 
            this.m_rbPN.AutoSize = true;
            this.m_rbPN.Checked = true;
            this.m_rbPN.Location = new System.Drawing.Point(13, 19);
            this.m_rbPN.Name = "m_rbPN";
            this.m_rbPN.Size = new System.Drawing.Size(40, 17);
            this.m_rbPN.TabIndex = 0;
            this.m_rbPN.TabStop = true;
            this.m_rbPN.Text = "PN";
            this.m_rbPN.UseVisualStyleBackColor = true;
            // 
            // m_panelValidation
            // 
            this.m_panelValidation.Controls.Add(this.label1);
            this.m_panelValidation.Controls.Add(this.m_cbValidate);
            this.m_panelValidation.Controls.Add(this.m_btnValidate);
            this.m_panelValidation.Location = new System.Drawing.Point(194, 36);
            this.m_panelValidation.Name = "m_panelValidation";
            this.m_panelValidation.Size = new System.Drawing.Size(189, 76);
            this.m_panelValidation.TabIndex = 18;
            this.m_panelValidation.TabStop = false;
            this.m_panelValidation.Text = "Validation";
            // 
            // m_cbValidate
            // 
            this.m_cbValidate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cbValidate.FormattingEnabled = true;
            this.m_cbValidate.Location = new System.Drawing.Point(52, 49);
            this.m_cbValidate.Name = "m_cbValidate";
            this.m_cbValidate.Size = new System.Drawing.Size(131, 21);
            this.m_cbValidate.TabIndex = 1;
            // 
            // m_btnValidate
            // 
            this.m_btnValidate.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_btnValidate.Location = new System.Drawing.Point(52, 18);
            this.m_btnValidate.Name = "m_btnValidate";
            this.m_btnValidate.Size = new System.Drawing.Size(131, 25);
            this.m_btnValidate.TabIndex = 0;
            this.m_btnValidate.TabStop = false;
            this.m_btnValidate.Text = "Validate";
            this.m_btnValidate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_btnValidate.UseVisualStyleBackColor = true;
            // 
            // m_chkLibrarian
            // 
            this.m_chkLibrarian.AutoSize = true;
            this.m_chkLibrarian.Location = new System.Drawing.Point(25, 12);
            this.m_chkLibrarian.Name = "m_chkLibrarian";
            this.m_chkLibrarian.Size = new System.Drawing.Size(96, 17);
            this.m_chkLibrarian.TabIndex = 20;
            this.m_chkLibrarian.Text = "Librarian Mode";
            this.m_chkLibrarian.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 54);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Status:";
            // 
            // WorkflowValidate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(1054, 528);
            this.Controls.Add(this.m_chkLibrarian);
            this.Controls.Add(this.m_panelValidation);
            this.Controls.Add(this.m_panelSelection);
            this.Controls.Add(this.m_SqlListPart);
            this.Controls.Add(this.m_PanelBtnBottom);
            this.Controls.Add(this.m_picture);
            this.Controls.Add(this.m_lbWorkflowType);
            this.Name = "WorkflowValidate";
            this.Text = "WorkflowValidate";
            ((System.ComponentModel.ISupportInitialize)(this.m_picture)).EndInit();
            this.m_panelSelection.ResumeLayout(false);
            this.m_panelSelection.PerformLayout();
            this.m_panelValidation.ResumeLayout(false);
            this.m_panelValidation.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label m_lbWorkflowType;
        private System.Windows.Forms.PictureBox m_picture;
        private System.Windows.Forms.Panel m_PanelBtnBottom;
        public GUI.SmartSqlList m_SqlListPart;
        private System.Windows.Forms.GroupBox m_panelSelection;
        private System.Windows.Forms.Label m_lbNbCase;
        private System.Windows.Forms.Label m_lbNbMPN;
        private System.Windows.Forms.Label m_lbNbPN;
        private System.Windows.Forms.RadioButton m_rbCase;
        private System.Windows.Forms.RadioButton m_rbMPN;
        private System.Windows.Forms.RadioButton m_rbPN;
        private System.Windows.Forms.GroupBox m_panelValidation;
        private System.Windows.Forms.Button m_btnValidate;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox m_cbValidate;
        private System.Windows.Forms.CheckBox m_chkLibrarian;
    }
}
