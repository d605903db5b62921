/*
 * Shows one PCBA in a window: a single-row board list at the top, a filter panel, and that board's
 * bill-of-materials list below it. The constructor passes the database, list parameters, list
 * actions and button descriptions to the child controls, replacing "$CurrentPCB" in the list
 * parameters with the board name held in the title label. It then builds the two button areas,
 * loads both lists and shows the form. The filter's text-box validation, the view toggle and the
 * added/modified toggle all reload through RefreshLists. AddReference inserts new BOM rows after
 * prompting for a part number and references.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;

using System.Windows.Forms;

using Tools;
using GUI;

namespace EPDB_GalbelorPartDataBase
{
    public class PCBADetails : FormTemplate
    {
        /// <summary>
        /// Two-state switch that, when On, restricts the BOM query to rows flagged Modified or
        /// Added; only UpdateCustomFilterAddModify flips it.
        /// </summary>
        private enum CustomFilterAddModify { On, Off };
        /// <summary>
        /// Selects how the BOM result is post-processed after each query; ChangeView cycles
        /// Detailled, Condensed, DashCondensed, then back to Detailled.
        /// </summary>
        public enum ViewMode { Detailled, Condensed, DashCondensed };

        private ViewMode m_TViewMode = ViewMode.Detailled;
        private CustomFilterAddModify m_TStateCustomFilter = CustomFilterAddModify.Off;

        private ManageDataBase m_ConnectedDataBase;
        private RequestSimplifier m_RequestSimplifier;

        private CreateButtonArea m_BtnAreaTitle;
        private CreateButtonArea m_BtnAreaBottom;

        private CondensedList m_ParamsCondenseList;


        /// <summary>
        /// Fixed height given to the board list on every resize, so that list does not grow with
        /// the window.
        /// </summary>
        private int m_iHeightSqlListPCBA = 100;

        private IContainer components = null;

        private Label m_lbTitlePCBA;
        private Label m_lbTitle;
        private Label m_lbTitleSqlListPCBA;
        private SqlList m_SqlListPCBA;
        private ManageFilter m_FilterBOM;
        public SmartSqlList m_SqlListBOM;
        private Panel m_PanelBtnTitle;
        private Panel m_PanelBtnBottom;

        public PCBADetails(ManageDataBase x_DataBase, string x_strPCBA, SqlListParameters x_ParamsSqlListPCBA, ActionSQlList x_ActSqlListPCBA, FilterParameters x_ParamsFilterBOM, SqlListParameters x_ParamsSqlListBOM, CondensedList x_ParamsCondenseList, ActionSQlList x_ActSqlListBOM, List<STParamsButton> x_ActBtnTitle, List<STParamsButton> x_ActBtnBottom)
        {
            // Must run first, because every control field used below is created there.
            InitializeComponent();

            m_ConnectedDataBase = x_DataBase;
            // Set before the parameters are converted, because GetValueWildChar reads this label's
            // text to fill "$CurrentPCB".
            PCBASelected = x_strPCBA;
            m_ParamsCondenseList = x_ParamsCondenseList;
            m_RequestSimplifier = new RequestSimplifier(m_ConnectedDataBase);

            m_SqlListPCBA.Params = Utils.ChangeSqlListParameters(x_ParamsSqlListPCBA, GetValueWildChar()).SqlList;
            m_SqlListPCBA.ConnectedDataBase = m_ConnectedDataBase;
            m_SqlListPCBA.RowSelection = false;
            m_SqlListPCBA.ActionOnList = x_ActSqlListPCBA;

            // The filter is cleared before its parameters and text boxes are attached and
            // initialised; after that, validating a filter text box reloads both lists.
            m_FilterBOM.ClearAllFilter();
            m_FilterBOM.ConnectedDatabase = m_ConnectedDataBase;
            m_FilterBOM.Params = x_ParamsFilterBOM.Filter;
            m_FilterBOM.TextBoxAssociation.AddRange(x_ParamsFilterBOM.TextBox);
            m_FilterBOM.Initialize(0, true);
            m_FilterBOM.ActValidationTextBox = delegate ()
            {
                RefreshLists();
            };

            m_SqlListBOM.Params = Utils.ChangeSqlListParameters(x_ParamsSqlListBOM, GetValueWildChar()).SqlList;
            m_SqlListBOM.m_ParamsSmartList = x_ParamsSqlListBOM.SmartSqlList;
            m_SqlListBOM.ConnectedDataBase = m_ConnectedDataBase;
            m_SqlListBOM.ActionOnList = x_ActSqlListBOM;
            m_SqlListBOM.Desc = "part(s)";

            CreateButton(x_ActBtnTitle, x_ActBtnBottom);
            RefreshLists();

            SizeChanged += delegate (object sender, EventArgs e)
            {
                ResizeComponents();
            };

            // SizeChanged is already subscribed, so widening the form runs ResizeComponents once
            // and lays out the controls before Show.
            Width += 20;
            Show();

        }


        /// <summary>
        /// Each area gets one button per description in its list, three per column. Each panel is
        /// then resized to its area's computed size, which ResizeComponents relies on to place the
        /// board list under the title panel and the BOM list above the bottom panel.
        /// </summary>
        private void CreateButton(List<STParamsButton> x_buttonParamTitleArea, List<STParamsButton> x_buttonParamBottomArea)
        {
            m_BtnAreaTitle = new CreateButtonArea(m_PanelBtnTitle);
            m_BtnAreaTitle.PaddingHorizontal = 5;
            m_BtnAreaTitle.PaddingVertical = 5;
            m_BtnAreaTitle.WidthButton = 100;
            m_BtnAreaTitle.NbBtnPerCol = 3;
            m_BtnAreaTitle.CreateButton(x_buttonParamTitleArea.Count);
            m_BtnAreaTitle.ChangeParameter(x_buttonParamTitleArea);
            m_PanelBtnTitle.Size = m_BtnAreaTitle.GetSize();

            m_BtnAreaBottom = new CreateButtonArea(m_PanelBtnBottom);
            m_BtnAreaBottom.PaddingHorizontal = 30;
            m_BtnAreaBottom.PaddingVertical = 5;
            m_BtnAreaBottom.WidthButton = 160;
            m_BtnAreaBottom.NbBtnPerCol = 3;
            m_BtnAreaBottom.CreateButton(x_buttonParamBottomArea.Count);
            m_BtnAreaBottom.ChangeParameter(x_buttonParamBottomArea);
            m_PanelBtnBottom.Size = m_BtnAreaBottom.GetSize();
        }

        public DataTable CurrentDataBOM { get { return m_SqlListBOM.CurrentDataTable; } }

        public string SelectedBOMID { get { return m_SqlListBOM.GetData("BOM ID"); } }

        public string PartNumberSelected { get { return m_SqlListBOM.GetData("Part Number"); } }

        /// <summary>
        /// The board name is stored only in the title label's Text. Setting it retitles the window
        /// and changes the PCB used by AddReference's duplicate check and insert.
        /// </summary>
        public string PCBASelected { get { return m_lbTitlePCBA.Text; } set { m_lbTitlePCBA.Text = value; } }

        /// <summary>
        /// Builds the single placeholder pair, "$CurrentPCB" to the current board name, which the
        /// constructor hands to Utils.ChangeSqlListParameters for both lists.
        /// </summary>
        private Dictionary<string, string> GetValueWildChar()
        {
            Dictionary<string, string> ValueWildChar = new Dictionary<string, string>();
            ValueWildChar.Add("$CurrentPCB", PCBASelected);

            return ValueWildChar;
        }


        /// <summary>
        /// Stacks the controls top to bottom, each placed below the previous one. Only the BOM list
        /// takes up the spare height, between the filter panel and the bottom button panel.
        /// </summary>
        private void ResizeComponents()
        {
            // Centres the title and the board name as one pair; e.g. width 1204, title 245, name
            // 146 gives title X = (1204-245-146)/2 = 406 and name X = 651, lowered by (32-25)/2 =
            // 3 to centre it vertically on the title.
            m_lbTitle.Location = new Point((Size.Width - m_lbTitle.Size.Width - m_lbTitlePCBA.Size.Width) / 2, 0);
            m_lbTitlePCBA.Location = new Point(m_lbTitle.Location.X + m_lbTitle.Size.Width, m_lbTitle.Location.Y + (m_lbTitle.Size.Height - m_lbTitlePCBA.Size.Height) / 2);

            m_PanelBtnTitle.Location = new Point(m_lbTitlePCBA.Location.X + m_lbTitlePCBA.Size.Width + 10, 0);
            
            m_lbTitleSqlListPCBA.Location = new Point(0, m_PanelBtnTitle.Size.Height + m_PanelBtnTitle.Location.Y);
            m_SqlListPCBA.Location = new Point(0, m_lbTitleSqlListPCBA.Location.Y + m_lbTitleSqlListPCBA.Height);
            m_SqlListPCBA.AdjustSize(new Size(Size.Width, m_iHeightSqlListPCBA), 0);

            m_FilterBOM.AutoAdjustColumn();
            m_FilterBOM.Location = new Point(0, m_SqlListPCBA.Location.Y + m_SqlListPCBA.Size.Height);
            // The bottom button panel stays a fixed 155 px above the form's bottom edge, whatever
            // the content above it.
            m_PanelBtnBottom.Location = new Point(0, Size.Height - 155);

            m_SqlListBOM.Location = new Point(0, m_FilterBOM.Location.Y + m_FilterBOM.Height);
            // Height fills the gap down to the bottom panel minus 5 px; e.g. form height 900 puts
            // the panel at 745, so a list starting at 300 gets 440.
            m_SqlListBOM.AdjustSize(new Size(Size.Width - 20, m_PanelBtnBottom.Location.Y - m_SqlListBOM.Location.Y - 5), 20);
        }


        /// <summary>
        /// Reloads the board list, then reruns the BOM query with the filter condition, ANDed with
        /// the added/modified condition when that switch is On. The result is then reshaped for the
        /// current view mode.
        /// </summary>
        public void RefreshLists()
        {
            string strConditionAddModify = MySQLRequestCreator.CreateCondition("BOM", "Modified", "1") + " OR " + MySQLRequestCreator.CreateCondition("BOM", "Added", "1");
            strConditionAddModify = "(" + strConditionAddModify + ")";
            // An empty filter is replaced with "1", which matches every row, so the query always
            // has a condition for " AND ..." to extend. The "1" is written back into the filter
            // and persists.
            if (m_FilterBOM.Condition == "")
                m_FilterBOM.Condition = "1";

            m_SqlListPCBA.RefreshData();
            // When the switch is Off the conditional is null, and concatenating null leaves just
            // the filter condition.
            m_SqlListBOM.RefreshAll(m_FilterBOM.Condition + (m_TStateCustomFilter == CustomFilterAddModify.On ? " AND " + strConditionAddModify : null));


            switch (m_TViewMode)
            {
                case ViewMode.Detailled:
                    m_SqlListBOM.Desc = "part(s)";
                    break;
                case ViewMode.Condensed:
                    m_SqlListBOM.Desc = "PNs";
                    // Condensed view replaces the list's data source with CondenseList's output
                    // built from the freshly queried table.
                    m_SqlListBOM.ChangeDataSource(ManageDataTable.CondenseList(m_SqlListBOM.CurrentDataTable, m_ParamsCondenseList));
                    break;
                case ViewMode.DashCondensed:
                    m_SqlListBOM.Desc = "PNs";
                    // Dash-condensed view condenses first, then passes that table to DashCondensed
                    // keyed on the "Part Reference" column.
                    m_SqlListBOM.ChangeDataSource(ManageDataTable.DashCondensed(ManageDataTable.CondenseList(m_SqlListBOM.CurrentDataTable, m_ParamsCondenseList), "Part Reference"));
                    break;
                default:
                    MessageBox.Show("Error switch PCBADetails.cs l196");
                    break;
            }
        }


        /// <summary>
        /// x_iIndexButton is the caller's button index in the bottom area. Its new text names the
        /// mode the next click will switch to; e.g. leaving Detailled for Condensed labels it for
        /// DashCondensed.
        /// </summary>
        public void ChangeView(int x_iIndexButton)
        {
            switch (m_TViewMode)
            {
                case ViewMode.Detailled:
                    m_BtnAreaBottom.ChangeText(x_iIndexButton, "View Dash condensed\n(R1-R10)");
                    m_TViewMode = ViewMode.Condensed;

                    break;
                case ViewMode.Condensed:
                    m_BtnAreaBottom.ChangeText(x_iIndexButton, "View Detailed");
                    m_TViewMode = ViewMode.DashCondensed;
                    break;
                case ViewMode.DashCondensed:
                    m_BtnAreaBottom.ChangeText(x_iIndexButton, "View Condensed");
                    m_TViewMode = ViewMode.Detailled;
                    break;
                default:
                    MessageBox.Show("Error switch PCBADetails.cs l180");
                    break;
            }

            RefreshLists();
        }

        /// <summary>
        /// Same pattern as ChangeView: the button text afterwards describes what the next click
        /// will show, and the BOM list is reloaded with the new state.
        /// </summary>
        public void UpdateCustomFilterAddModify(int x_iIndexButton)
        {
            switch (m_TStateCustomFilter)
            {
                case CustomFilterAddModify.On:
                    m_BtnAreaBottom.ChangeText(x_iIndexButton, "View Added/Modified Ref.");
                    m_TStateCustomFilter = CustomFilterAddModify.Off;
                    break;
                case CustomFilterAddModify.Off:
                    m_BtnAreaBottom.ChangeText(x_iIndexButton, "View All Ref.");
                    m_TStateCustomFilter = CustomFilterAddModify.On;
                    break;
                default:
                    MessageBox.Show("Error switch PCBADetails.cs l199");
                    break;
            }

            RefreshLists();
        }

        /// <summary>
        /// Returns true when at least one BOM row was inserted, so the caller can tell whether
        /// anything changed. A cancelled prompt yields "", which then goes through the same PNExist
        /// check as any other input.
        /// </summary>
        public bool AddReference()
        {
            bool bWrongPartReference = false;
            int iNumberOfModification = 0;

            DataTable CurrentDataTableModify;
            
            object entered_pn = Tools.CustomMessage.InputMessage.Show("Enter the PN for the new reference(s) to be added :", "", "Add BOM reference", false);
            string strPN = entered_pn == null ? "" : entered_pn.ToString();

            if (m_RequestSimplifier.PNExist(strPN) == false)
            {
                MessageBox.Show("The PN '" + strPN + "' does not exist, impossible to ADD a reference with a wrong PN", "Add BOM reference", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            object entered_ref = Tools.CustomMessage.InputMessage.Show("Enter the Part Reference(s) for the PN '" + strPN + "'\n(" + m_RequestSimplifier.DataPartNumber(strPN, "Short Description") + ").\nNB:Multiple references can be added and must be separated with space", "", "Add BOM reference", false);
            string strPartRef = entered_ref == null ? "" : entered_ref.ToString();
            // References are split on single spaces, and each one is checked, confirmed and
            // inserted independently.
            string[] strTabPartRef = strPartRef.Split(new char[] { ' ' });

            foreach (string strPartRefModified in strTabPartRef)
            {
                // A reference passes only if it equals the first letter cell plus the first number
                // cell of the helper's result. The two follow-up checks reject one that equals
                // only one of those cells, meaning the other part is empty.
                string[,] iTabLN = Utils.GetLetterNumberPart(strPartRefModified);
                if (strPartRefModified != iTabLN[0, 0] + iTabLN[1, 0])
                {
                    MessageBox.Show("The part reference (" + strPartRefModified + ") must have a part letter followed by a number part.\ni.e. LLNN and not LLNLN neither NNLL (e.g. VIS32 and not VI3S2 neither 3VIS).\n Impossible to add this reference", "Wrong part reference", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    bWrongPartReference = true;
                }
                else
                {                    
                    if (strPartRefModified == iTabLN[0, 0])
                    {
                        MessageBox.Show("The part reference (" + strPartRefModified + ") doesn't have a numeric part.\n Impossible to add this reference", "Wrong part reference", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        bWrongPartReference = true;
                    }
                    else if (strPartRefModified == iTabLN[1, 0])
                    {
                        MessageBox.Show("The part reference (" + strPartRefModified + ") doesn't have a letter part.\n Impossible to add this reference", "Wrong part reference", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        bWrongPartReference = true;
                    }
                }

                if (bWrongPartReference == false)
                {
                    // Rejects a reference already present on this PCB, whatever its part number.
                    // The first matching row's part number, description and item number are shown.
                    CurrentDataTableModify = m_ConnectedDataBase.SendRequest(MySQLRequestCreator.SelectInTable("BOM", new string[] { "Part Number", "Item Number", "Short Description" }, MySQLRequestCreator.CreateCondition(new Condition[] { new Condition() { Table = "BOM", Restriction = "PCB=" + PCBASelected }, new Condition() { Table = "BOM", Restriction = "Part Reference=" + strPartRefModified } }, true)));
                    if (CurrentDataTableModify.Rows.Count > 0)
                    {
                        MessageBox.Show("The part reference (" + strPartRefModified + ") already exists.\nCorresponding to the PN " + CurrentDataTableModify.Rows[0]["Part Number"].ToString() + " : (" + CurrentDataTableModify.Rows[0]["Short Description"].ToString() + ") with the item number : " + CurrentDataTableModify.Rows[0]["Item Number"].ToString() + ".\n Impossible to add this reference", "Wrong part reference", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        bWrongPartReference = true;
                    }
                    else if (bWrongPartReference == false)
                    {
                        if (MessageBox.Show("Do you want to add this ref : " + strPartRefModified + " to the PN " + strPN + " ?", "Add part reference", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                            bWrongPartReference = true;
                    }
                }

                if (bWrongPartReference == false)
                {
                    // Reads the part's catalogue row to copy its value, description, footprint and
                    // ALT_SYMBOLS. Rows[0] relies on the PN check at the start having found the
                    // part.
                    CurrentDataTableModify = m_ConnectedDataBase.SendRequest(MySQLRequestCreator.SelectInTable("PartNumber", new string[] { "Part Number", "Value", "Short Description", "PCB_Footprint", "ALT_SYMBOLS" }, MySQLRequestCreator.CreateCondition(new Condition[] { new Condition() { Table = "PartNumber", Restriction = "Part Number=" + strPN } }, true)));

                    // Inserts with item number 0 and quantity 1, and sets Modified and Added to 1,
                    // which is what the added/modified view in RefreshLists matches.
                    m_ConnectedDataBase.SendRequest(MySQLRequestCreator.InsertInTable("BOM",
                    new string[] { "PCB=" + PCBASelected,
                           "Item Number=0",
                           "Quantity=1",
                           "Value=" + CurrentDataTableModify.Rows[0]["Value"].ToString(),
                           "Short Description=" + CurrentDataTableModify.Rows[0]["Short Description"].ToString(),
                           "Part Number=" + strPN,
                           "Part Reference=" + strPartRefModified,
                           "BOM ID=NULL",
                           "PCB Footprint=" + CurrentDataTableModify.Rows[0]["PCB_Footprint"].ToString(),
                           "ALT_SYMBOLS=" + CurrentDataTableModify.Rows[0]["ALT_SYMBOLS"].ToString(),
                           "Comment=NULL",
                           "NoExport=0",
                           "Modified=1",
                           "Added=1",
                           "SC_PN=NULL"
                    }), ManageDataBase.Access.Write);
                    iNumberOfModification++;
                }

                // Reset for each reference, so one rejected or declined reference does not block
                // the ones after it.
                bWrongPartReference = false;
            }

            return (iNumberOfModification > 0);
        }

        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the child controls belong to the
            // form's Controls collection and go with base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_lbTitlePCBA = new Label();
            this.m_lbTitle = new Label();
            this.m_lbTitleSqlListPCBA = new Label();
            this.m_PanelBtnTitle = new Panel();
            this.m_PanelBtnBottom = new Panel();
            this.m_SqlListBOM = new SmartSqlList();
            this.m_FilterBOM = new ManageFilter();
            this.m_SqlListPCBA = new SqlList();
            this.SuspendLayout();
            // 
            // m_lbTitlePCBA
            // 
            this.m_lbTitlePCBA.AutoSize = true;
            this.m_lbTitlePCBA.Font = new Font("Microsoft Sans Serif", 15.25F, FontStyle.Italic, GraphicsUnit.Point, ((byte)(0)));
            this.m_lbTitlePCBA.ForeColor = Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
            this.m_lbTitlePCBA.Location = new Point(645, 20);
            this.m_lbTitlePCBA.Name = "m_lbTitlePCBA";
            this.m_lbTitlePCBA.Size = new Size(146, 25);
            this.m_lbTitlePCBA.TabIndex = 5;
            this.m_lbTitlePCBA.Text = "Not initialized";
            // 
            // m_lbTitle
            // 
            this.m_lbTitle.AutoSize = true;
            this.m_lbTitle.Font = new Font("Microsoft Sans Serif", 20.3F, ((FontStyle)((FontStyle.Bold | FontStyle.Underline))), GraphicsUnit.Point, ((byte)(0)));
            this.m_lbTitle.ForeColor = Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.m_lbTitle.Location = new Point(394, 13);
            this.m_lbTitle.Name = "m_lbTitle";
            this.m_lbTitle.Size = new Size(245, 32);
            this.m_lbTitle.TabIndex = 4;
            this.m_lbTitle.Text = "PCBA DETAILS :";
            // 
            // m_lbTitleSqlListPCBA
            // 
            this.m_lbTitleSqlListPCBA.AutoSize = true;
            this.m_lbTitleSqlListPCBA.Font = new Font("Microsoft Sans Serif", 10.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.m_lbTitleSqlListPCBA.Location = new Point(12, 65);
            this.m_lbTitleSqlListPCBA.Name = "m_lbTitleSqlListPCBA";
            this.m_lbTitleSqlListPCBA.Size = new Size(113, 17);
            this.m_lbTitleSqlListPCBA.TabIndex = 7;
            this.m_lbTitleSqlListPCBA.Text = "PCBA Details :";
            // 
            // m_PanelBtnTitle
            // 
            this.m_PanelBtnTitle.Location = new Point(990, 3);
            this.m_PanelBtnTitle.Name = "m_PanelBtnTitle";
            this.m_PanelBtnTitle.Size = new Size(200, 100);
            this.m_PanelBtnTitle.TabIndex = 10;
            // 
            // m_PanelBtnBottom
            // 
            this.m_PanelBtnBottom.Location = new Point(15, 651);
            this.m_PanelBtnBottom.Name = "m_PanelBtnBottom";
            this.m_PanelBtnBottom.Size = new Size(1046, 100);
            this.m_PanelBtnBottom.TabIndex = 11;
            // 
            // m_SqlListBOM
            // 
            this.m_SqlListBOM.Font = new Font("Microsoft Sans Serif", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.m_SqlListBOM.Location = new Point(15, 281);
            this.m_SqlListBOM.RowSelection = true;
            this.m_SqlListBOM.Desc = "Total";
            this.m_SqlListBOM.Margin = new Padding(2, 4, 2, 4);
            this.m_SqlListBOM.Name = "m_SqlListBOM";
            this.m_SqlListBOM.Size = new Size(1212, 416);
            this.m_SqlListBOM.TabIndex = 9;
            // 
            // m_FilterBOM
            // 
            this.m_FilterBOM.BorderStyle = BorderStyle.FixedSingle;
            this.m_FilterBOM.Location = new Point(15, 157);
            this.m_FilterBOM.Name = "m_FilterBOM";
            this.m_FilterBOM.Size = new Size(712, 118);
            this.m_FilterBOM.TabIndex = 8;
            // 
            // m_SqlListPCBA
            // 
            this.m_SqlListPCBA.Font = new Font("Microsoft Sans Serif", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.m_SqlListPCBA.Location = new Point(15, 85);
            this.m_SqlListPCBA.RowSelection = true;
            this.m_SqlListPCBA.Margin = new Padding(2, 4, 2, 4);
            this.m_SqlListPCBA.Name = "m_SqlListPCBA";
            this.m_SqlListPCBA.Size = new Size(1144, 56);
            this.m_SqlListPCBA.TabIndex = 6;
            // 
            // PCBADetails
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new Size(1204, 893);
            this.Controls.Add(this.m_PanelBtnBottom);
            this.Controls.Add(this.m_PanelBtnTitle);
            this.Controls.Add(this.m_SqlListBOM);
            this.Controls.Add(this.m_FilterBOM);
            this.Controls.Add(this.m_lbTitleSqlListPCBA);
            this.Controls.Add(this.m_SqlListPCBA);
            this.Controls.Add(this.m_lbTitlePCBA);
            this.Controls.Add(this.m_lbTitle);
            this.Name = "PCBADetails";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "PCBADetails";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
