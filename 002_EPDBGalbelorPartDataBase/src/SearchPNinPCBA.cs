/*
 * Shows the PCBAs that contain a chosen part number, along with that part's case info and case
 * picture. The constructor connects a SmartSqlList, a ManageFilter and two caller-built button
 * areas to one shared database connection, then loads the case and fills the list. Selecting a row
 * with another part number reloads the case info through GetData. Validating the filter text boxes
 * refreshes the list with the filter condition. Window size and position live in static fields, so
 * a later instance can reopen at the user's last size, and CondenseList toggles between detailed
 * and condensed rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;

using Tools;
using GUI;

namespace EPDB_GalbelorPartDataBase
{
    public class SearchPNinPCBA : FormTemplate
    {
        #region Private attributes
        private RequestSimplifier m_RequestSimplifier = null;
        private ManageDataBase m_ConnectedDataBase = null;
        private CreateButtonArea m_BtnAreaSelect = null;
        private CreateButtonArea m_BtnAreaBottom = null;

        private System.Windows.Forms.Label m_lbTitlePN;
        private System.Windows.Forms.Label m_lbTitle;
        private InfoCase m_InfoCase;
        public SmartSqlList m_SmartSqlList;
        private System.Windows.Forms.Panel m_PanelBtnSelect;
        private System.Windows.Forms.PictureBox m_CasePicture;
        private System.Windows.Forms.Panel m_PanelBottomBtn;
        private ManageFilter m_FilterPCB;
        private Label m_lbInfo;
        private System.ComponentModel.IContainer components = null;
        #endregion


        #region Public attributes
        /// <summary>
        /// Stored only in the title label's text, so setting it also updates the display; GetData
        /// and RefreshList read it back from there.
        /// </summary>
        public String PartNumberSelected
        {
            get { return this.m_lbTitlePN.Text; }
            set { this.m_lbTitlePN.Text = value; }
        }

        public string CurrentCase
        {
            get { return this.m_InfoCase.Case; }
        }

        /// <summary>
        /// Reads the "PCB" column of the list's current row, so the result follows the row
        /// selection.
        /// </summary>
        public string SelectedPCBA
        {
            get { return this.m_SmartSqlList.GetData("PCB"); }
        }
        #endregion

        #region Private constructors
        /// <summary>
        /// initialize the component of the form
        /// </summary>
        private void InitializeComponent()
        {
            this.m_lbTitlePN = new System.Windows.Forms.Label();
            this.m_lbTitle = new System.Windows.Forms.Label();
            this.m_PanelBtnSelect = new System.Windows.Forms.Panel();
            this.m_CasePicture = new System.Windows.Forms.PictureBox();
            this.m_SmartSqlList = new GUI.SmartSqlList();
            this.m_InfoCase = new GUI.InfoCase();
            this.m_PanelBottomBtn = new System.Windows.Forms.Panel();
            this.m_FilterPCB = new GUI.ManageFilter();
            this.m_lbInfo = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.m_CasePicture)).BeginInit();
            this.SuspendLayout();
            // 
            // m_lbTitlePN
            // 
            this.m_lbTitlePN.AutoSize = true;
            this.m_lbTitlePN.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbTitlePN.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
            this.m_lbTitlePN.Location = new System.Drawing.Point(685, 15);
            this.m_lbTitlePN.Name = "m_lbTitlePN";
            this.m_lbTitlePN.Size = new System.Drawing.Size(146, 25);
            this.m_lbTitlePN.TabIndex = 5;
            this.m_lbTitlePN.Text = "Not initialized";
            // 
            // m_lbTitle
            // 
            this.m_lbTitle.AutoSize = true;
            this.m_lbTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.3F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.m_lbTitle.Location = new System.Drawing.Point(474, 9);
            this.m_lbTitle.Name = "m_lbTitle";
            this.m_lbTitle.Size = new System.Drawing.Size(210, 32);
            this.m_lbTitle.TabIndex = 4;
            this.m_lbTitle.Text = "PN in PCBAs :";
            // 
            // m_PanelBtnSelect
            // 
            this.m_PanelBtnSelect.Location = new System.Drawing.Point(762, 149);
            this.m_PanelBtnSelect.Name = "m_PanelBtnSelect";
            this.m_PanelBtnSelect.Size = new System.Drawing.Size(308, 100);
            this.m_PanelBtnSelect.TabIndex = 8;
            // 
            // m_CasePicture
            // 
            this.m_CasePicture.ErrorImage = global::EPDB_GalbelorPartDataBase.Properties.Resources.ErrorImage;
            this.m_CasePicture.Location = new System.Drawing.Point(892, 15);
            this.m_CasePicture.Margin = new System.Windows.Forms.Padding(0);
            this.m_CasePicture.Name = "m_CasePicture";
            this.m_CasePicture.Size = new System.Drawing.Size(123, 101);
            this.m_CasePicture.TabIndex = 9;
            this.m_CasePicture.TabStop = false;
            // 
            // m_SmartSqlList
            // 
            this.m_SmartSqlList.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_SmartSqlList.Location = new System.Drawing.Point(12, 149);
            this.m_SmartSqlList.RowSelection = true;
            this.m_SmartSqlList.Desc = "Total";
            this.m_SmartSqlList.Margin = new System.Windows.Forms.Padding(2, 4, 2, 4);
            this.m_SmartSqlList.Name = "m_SmartSqlList";
            this.m_SmartSqlList.Size = new System.Drawing.Size(606, 300);
            this.m_SmartSqlList.TabIndex = 7;
            // 
            // m_InfoCase
            // 
            this.m_InfoCase.Location = new System.Drawing.Point(12, 66);
            this.m_InfoCase.Name = "m_InfoCase";
            this.m_InfoCase.Size = new System.Drawing.Size(246, 90);
            this.m_InfoCase.TabIndex = 6;
            // 
            // m_PanelBottomBtn
            // 
            this.m_PanelBottomBtn.Location = new System.Drawing.Point(12, 455);
            this.m_PanelBottomBtn.Name = "m_PanelBottomBtn";
            this.m_PanelBottomBtn.Size = new System.Drawing.Size(101, 131);
            this.m_PanelBottomBtn.TabIndex = 10;
            // 
            // m_FilterPCB
            // 
            this.m_FilterPCB.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_FilterPCB.Location = new System.Drawing.Point(119, 484);
            this.m_FilterPCB.Name = "m_FilterPCB";
            this.m_FilterPCB.Size = new System.Drawing.Size(499, 131);
            this.m_FilterPCB.TabIndex = 11;
            // 
            // m_lbInfo
            // 
            this.m_lbInfo.AutoSize = true;
            this.m_lbInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbInfo.Location = new System.Drawing.Point(119, 455);
            this.m_lbInfo.Name = "m_lbInfo";
            this.m_lbInfo.Size = new System.Drawing.Size(416, 26);
            this.m_lbInfo.TabIndex = 12;
            this.m_lbInfo.Text = "When you make a reasearch with the filter, it will erase the current restriction " +
    "on the PN\r\nYou can come back to the previous PN restriction with the button sear" +
    "ch back PN\r\n";
            // 
            // SearchPNinPCBA
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(1077, 818);
            this.Controls.Add(this.m_lbInfo);
            this.Controls.Add(this.m_FilterPCB);
            this.Controls.Add(this.m_PanelBottomBtn);
            this.Controls.Add(this.m_CasePicture);
            this.Controls.Add(this.m_PanelBtnSelect);
            this.Controls.Add(this.m_SmartSqlList);
            this.Controls.Add(this.m_InfoCase);
            this.Controls.Add(this.m_lbTitlePN);
            this.Controls.Add(this.m_lbTitle);
            this.Name = "SearchInPCBA";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SearchInPCBA";
            ((System.ComponentModel.ISupportInitialize)(this.m_CasePicture)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Constructors used to initialize the components of the form, set paramètre for the sqlview and put the
        /// form at the last position from the X_previousSize parameter
        /// </summary>
        /// <param name="x_DataBase"></param>
        /// <param name="x_strPartNumber"></param>
        /// <param name="x_ParamsSqlList"></param>
        /// <param name="x_ButtonSelect"></param>
        /// <param name="x_ButtonBottomArea"></param>
        /// <param name="x_ActionDClicPicture"></param>
        /// <param name="x_ActionSqlList"></param>
        /// <param name="x_ParamFilter"></param>
        /// <param name="x_previousSize"></param>
        public SearchPNinPCBA(ManageDataBase x_DataBase, String x_strPartNumber, SqlListParameters x_ParamsSqlList,
            List<STParamsButton> x_ButtonSelect, List<STParamsButton> x_ButtonBottomArea, Action x_ActionDClicPicture,
            ActionSQlList x_ActionSqlList, FilterParameters x_ParamFilter, bool x_previousSize = false)
        {
            // Must run first: every following step uses controls created here.
            InitializeComponent();

            this.m_ConnectedDataBase = x_DataBase;
            this.m_RequestSimplifier = new RequestSimplifier(this.m_ConnectedDataBase);
            // Set before GetData and RefreshList, which both read it.
            this.PartNumberSelected = x_strPartNumber;

            this.m_SmartSqlList.ConnectedDataBase = this.m_ConnectedDataBase;
            this.m_SmartSqlList.Params = x_ParamsSqlList.SqlList;
            this.m_SmartSqlList.m_ParamsSmartList = x_ParamsSqlList.SmartSqlList;
            this.m_SmartSqlList.ActionOnList = x_ActionSqlList;

            // Must match the text CondenseList restores when leaving the condensed view.
            this.m_SmartSqlList.Desc = " PN(s) in PCBA(s)";
            // Filters are cleared and given the connection and parameters before Initialize, and
            // the text-box associations are added before it too.
            this.m_FilterPCB.ClearAllFilter();
            this.m_FilterPCB.ConnectedDatabase = this.m_ConnectedDataBase;
            this.m_FilterPCB.Params = x_ParamFilter.Filter;
            this.m_FilterPCB.TextBoxAssociation.AddRange(x_ParamFilter.TextBox);
            this.m_FilterPCB.Initialize(0);
            // Validating the filter replaces the part-number restriction with the filter
            // condition; an empty condition falls back to the part number in RefreshList.
            this.m_FilterPCB.ActValidationTextBox = () => { this.RefreshList(this.m_FilterPCB.Condition); };
            this.m_FilterPCB.AutoAdjustColumn();

            this.m_BtnAreaSelect = new CreateButtonArea(this.m_PanelBtnSelect);
            this.m_BtnAreaSelect.NbBtnPerCol = 2;
            this.m_BtnAreaSelect.WidthButton = 80;
            this.m_BtnAreaSelect.PaddingVertical = 5;
            this.m_BtnAreaSelect.PaddingHorizontal = 10;
            // Creates one button per entry, then ChangeParameter applies the entries to the
            // created buttons.
            this.m_BtnAreaSelect.CreateButton(x_ButtonSelect.Count);
            this.m_BtnAreaSelect.ChangeParameter(x_ButtonSelect);

            this.m_BtnAreaBottom = new CreateButtonArea(this.m_PanelBottomBtn);
            this.m_BtnAreaBottom.NbBtnPerCol = 4;
            this.m_BtnAreaBottom.WidthButton = 130;
            this.m_BtnAreaBottom.PaddingVertical = 5;
            this.m_BtnAreaBottom.PaddingHorizontal = 10;
            this.m_BtnAreaBottom.CreateButton(x_ButtonBottomArea.Count);
            this.m_BtnAreaBottom.ChangeParameter(x_ButtonBottomArea);

            this.m_CasePicture.DoubleClick += (_, __) =>
            {
                x_ActionDClicPicture();
            };

            // The list is compared case-insensitively, so "ab12" against "AB12" triggers no
            // reload. A null part number from the row leaves everything unchanged. Only the case
            // info is reloaded; the list keeps its current rows.
            this.m_SmartSqlList.ActionOnList.m_ActSelectedIndexChanged = () =>
            {
                string strPartNumber = this.m_SmartSqlList.GetData("Part Number");

                if (strPartNumber != null)
                {
                    if (strPartNumber.ToUpper() != PartNumberSelected.ToUpper())
                    {
                        PartNumberSelected = strPartNumber;
                        GetData();
                    }
                }
            };

            // Any size change re-runs the layout.
            this.SizeChanged += (_, __) => this.ResizeComponents();
            // The statics are written only when a user resize or move ends, and they are shared by
            // every instance of the form.
            this.ResizeEnd += (_, __) => { m_size = this.Size; m_location = this.Location; };
            this.GetData();
            this.RefreshList(null);

            // Restores only when asked and when a size was recorded; Size.Empty means no resize
            // has ended yet.
            if (x_previousSize && (!m_size.IsEmpty))
            {
                this.Size = m_size;
                this.Location = m_location;
            }

            this.Show();
            this.ResizeComponents();

        }

        #endregion

        #region Private variables
        #endregion

        #region Private methods
        /// <summary>
        /// Refresh the information between the components and the database 
        /// </summary>
        private void GetData()
        {
            // Init runs first because the next line reads the case it loads.
            this.m_InfoCase.Init(this.m_ConnectedDataBase, this.PartNumberSelected);
            this.m_CasePicture.ImageLocation = this.m_RequestSimplifier.GetCaseImagePathFromCase(this.m_InfoCase.Case);

            // An empty image path gives no picture, so the error image is shown explicitly.
            if (this.m_CasePicture.ImageLocation == "")
                this.m_CasePicture.Image = this.m_CasePicture.ErrorImage;
        }

        /// <summary>
        /// Static, so it persists across instances for the life of the process.
        /// </summary>
        private static Size m_size = Size.Empty;

        private static Point m_location = Point.Empty;

        /// <summary>
        /// Refresh the sql list with the condition passed in parameter if it's not null nor condition always true 
        /// </summary>
        /// <param name="x_strCondition">condition for the request</param>
        public void RefreshList(String x_strCondition)
        {
            // Null, "" and "1" are all treated as no filter. The list is then restricted to BOM
            // rows for the selected part number, and the filter boxes are cleared so they match
            // what is shown.
            if (x_strCondition == null || x_strCondition.Equals("") || x_strCondition == "1")
            {
                this.m_SmartSqlList.RefreshAll(MySQLRequestCreator.CreateCondition("BOM", "Part Number", this.PartNumberSelected));
                this.m_FilterPCB.ClearAllTextBox();
            }
            else
            {
                this.m_SmartSqlList.RefreshAll(x_strCondition);
            }
            this.m_SmartSqlList.AdjustSize();
        }

        /// <summary>
        /// Automatically resize the component in relation of the size of the form
        /// </summary>
        private void ResizeComponents()
        {
            // Centres the title and part number as a pair: for a form width of 1077, a title of
            // 210 and a part number of 146, X = (1077 - 210 - 146) / 2 = 360.
            this.m_lbTitle.Location = new Point((base.Size.Width - this.m_lbTitle.Size.Width - this.m_lbTitlePN.Size.Width) / 2, 0);
            // Placed right after the title and centred on it vertically: heights 32 and 25 give an
            // offset of 7 / 2 = 3 in integer division.
            this.m_lbTitlePN.Location = new Point(this.m_lbTitle.Location.X + this.m_lbTitle.Size.Width,
                                            this.m_lbTitle.Location.Y + (this.m_lbTitle.Size.Height - this.m_lbTitlePN.Size.Height) / 2);

            this.m_InfoCase.AutoResize();
            this.m_InfoCase.Location = new Point(0, (this.m_lbTitle.Location.Y + this.m_lbTitle.Size.Height + 20));

            this.m_CasePicture.SizeMode = PictureBoxSizeMode.Zoom;
            this.m_CasePicture.Size = new Size(100, 100);
            this.m_CasePicture.BorderStyle = BorderStyle.FixedSingle;
            this.m_CasePicture.Cursor = Cursors.Hand;
            // The picture sits at the top, 20 px from the right edge.
            this.m_CasePicture.Location = new Point((base.Size.Width - this.m_CasePicture.Size.Width - 20), 0);

            this.m_PanelBtnSelect.Size = this.m_BtnAreaSelect.GetSize();
            // The select panel is sized from its buttons and placed directly under the picture,
            // right-aligned with it.
            this.m_PanelBtnSelect.Location = new Point(base.Size.Width - this.m_PanelBtnSelect.Size.Width - 20,
                this.m_CasePicture.Location.Y + this.m_CasePicture.Size.Height);

            this.m_PanelBottomBtn.Size = this.m_BtnAreaBottom.GetSize();
            // The bottom panel stays at a fixed 235 px above the form's bottom edge.
            this.m_PanelBottomBtn.Location = new Point(0, base.Size.Height - 235);

            // Lifted by the header height, so the list's header row ends level with the bottom of
            // the select panel.
            this.m_SmartSqlList.Location = new Point(0, this.m_PanelBtnSelect.Location.Y + this.m_PanelBtnSelect.Size.Height - this.m_SmartSqlList.m_ParamsSmartList.HeaderHeight);
            // The height fills the space down to 5 px above the bottom panel.
            this.m_SmartSqlList.AdjustSize(new Size(this.Size.Width, this.m_PanelBottomBtn.Location.Y - this.m_SmartSqlList.Location.Y - 5), 20);
            // Anchored to bottom button index 5, so at least six bottom buttons are required; with
            // fewer, the indexing throws.
            this.m_lbInfo.Location = new Point(this.m_BtnAreaBottom.ButtonCreated[5].Location.X + this.m_PanelBottomBtn.Location.X,
                this.m_BtnAreaBottom.ButtonCreated[5].Location.Y + this.m_PanelBottomBtn.Location.Y);
            this.m_FilterPCB.Location = new Point(this.m_lbInfo.Location.X, this.m_lbInfo.Location.Y + this.m_lbInfo.Size.Height);
            this.m_FilterPCB.BorderStyle = BorderStyle.None;
        }
        #endregion

        #region Public variables
       

        /// <summary>
        /// Tracks which view is shown; starts as the detailed view.
        /// </summary>
        bool m_IsCondensed = false;
        #endregion

        #region Public methods
        /// <summary>
        /// Toggles views. Leaving the condensed view re-queries through RefreshList with the
        /// current filter condition, so an empty filter falls back to the part number. Entering it
        /// rewrites the table already displayed, without a new query. Both branches relabel bottom
        /// button 0 to name the other view.
        /// </summary>
        public void CondenseList()
        {
            if (this.m_IsCondensed)
            {
                this.m_SmartSqlList.Desc = " PN(s) in PCBA(s)";
                this.RefreshList(this.m_FilterPCB.Condition);
                this.m_BtnAreaBottom.ChangeText(0, "Condensed list");
                this.m_IsCondensed = false;
            }
            else
            {
                // Builds the new table from the current one, using "Part Reference" as the first
                // column argument and Part Number, PCB and Short Description as the second; only
                // the first tuple item is kept.
                this.m_SmartSqlList.CurrentDataTable = ManageDataTable.CondenseList(m_SmartSqlList.CurrentDataTable, new Column() { Alias = "Part Reference" },
                    new Column[] { new Column() { Alias = "Part Number" }, new Column() { Alias = "PCB" }, new Column() { Alias = "Short Description" } }, null)
                    .Item1;
                this.m_SmartSqlList.Desc = " PCBA(s)";
                // The header is refreshed so the new description and columns appear.
                this.m_SmartSqlList.RefreshHeader();
                this.m_BtnAreaBottom.ChangeText(0, "View Detailed");
                this.m_IsCondensed = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
