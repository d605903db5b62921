/*
 * Shows the stock held for one part number in four views (stock, on order, in preparation and
 * potential manufacturer return), with a summary panel, a list of matching records and a picture
 * of the part's case. The constructor stores the database connection, the four request parameter
 * sets and the button definitions, builds two button panels and wires the events. It then sets the
 * check box and the radio option, and those changes load the list through the handlers. Each
 * option goes through SetOptStock, SetOptPrep or SetOptRet, which call ChangeParams to build the
 * SQL, put the escaped part number in place of "$CurrentPN" and load the result into m_SqlList.
 * GetData fills the summary labels and the picture. Window size and position are kept in static
 * fields, so every instance shares them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Tools;
using GUI;

namespace EPDB_GalbelorPartDataBase
{
    public partial class PNStockView : Form
    {
        /// <summary>
        /// Built in the constructor from the connected database; GetData uses it only to turn the
        /// current case into an image path.
        /// </summary>
        private RequestSimplifier m_RequestSimplifier   = null;

        /// <summary>
        /// Provides every count and sum shown. Its second argument selects record counts (true) or
        /// part sums (false).
        /// </summary>
        private ManageStock       m_StockManagement     = null;

        public ManageDataBase     m_ConnectedDataBase   = null;

        /// <summary>
        /// Button panel on the right, built from m_ButtonArea. The option methods enable or disable
        /// its first four buttons.
        /// </summary>
        private CreateButtonArea  m_BtnArea             = null;

        private CreateButtonArea  m_BtnAreaBotPicture   = null;

        /// <summary>
        /// Static, so it is shared by every PNStockView. ResizeEnd updates both fields, and a new
        /// window reuses them when x_previousSize is true.
        /// </summary>
        static private Size       m_size                = Size.Empty;
        static private Point      m_location            = Point.Empty;

        /// <summary>
        /// Internal structure for PartNumber SELECT SQL request parameters sent to the stock sub-SqlList
        /// </summary>
        private SqlListParameters m_ParamsSqlListStock    = null;

        /// <summary>
        /// Internal structure for PartNumber SELECT SQL request parameters sent to the "In Prep" sub-SqlList
        /// </summary>
        private SqlListParameters m_ParamsSqlListInPrep   = null;
        /// <summary>
        /// Request parameters for the "Potential MFR return" view and the "On Order" view, passed
        /// to ChangeParams by SetOptRet and SetOptStock(true).
        /// </summary>
        private SqlListParameters m_ParamsSqlListPotRet   = null;
        private SqlListParameters m_ParamsSqlListOnOrder  = null;

        /// <summary>
        /// Internal structure for an additional button on each row of List
        /// </summary>
        private ActionSQlList m_ActionSqlList             = null;

        /// <summary>
        /// Valid only after GetData has run m_InfoCase.Init for the current part number.
        /// </summary>
        public string CurrentCase
        {
            get
            {
                return m_InfoCase.Case;
            }
        }

        /// <summary>
        /// Set once by the constructor from x_requiredQty, which defaults to -1. Callers can read
        /// it.
        /// </summary>
        public int RequiredQty { get; private set; } = 0;

        /// <summary>
        /// Both button lists must be non-null because their Count is read. The order of the steps
        /// matters: handlers are wired before the check box and radio states are set, so that
        /// setting those states loads the list.
        /// </summary>
        public PNStockView(ManageDataBase x_DataBase, string x_strPartNumber, SqlListParameters x_ParamsSqlListStock, SqlListParameters x_ParamsSqlListInPrep, SqlListParameters x_ParamsSqlListPotRet, SqlListParameters x_ParamsSqlListOnOrder, List<STParamsButton> x_ButtonArea, List<STParamsButton> x_ButtonAreaBotPicture, ActionSQlList x_ActOnList, bool x_onOrder = false, CheckState x_reserved = CheckState.Indeterminate, int x_requiredQty = -1, bool x_previousSize = false)
        {
            InitializeComponent();

            // Conction database initialisation
            m_ConnectedDataBase = x_DataBase;

            // Partnumber initialisation
            m_strPartNumberSelected = x_strPartNumber;

            // The same ActionSQlList is kept so that SetOptStock can put it back after the prep
            // and return views replace it.
            m_ActionSqlList                     = x_ActOnList;
            m_SqlList.ConnectedDataBase         = m_ConnectedDataBase;
            // Overrides the designer's RowSelection = true for this window.
            m_SqlList.RowSelection              = false;
            m_SqlList.ActionOnList              = m_ActionSqlList;

            // SQL Request parameters initialisation for stock
            m_ParamsSqlListStock = x_ParamsSqlListStock;

            // SQL Request parameters initialisation for In Prep
            m_ParamsSqlListInPrep = x_ParamsSqlListInPrep;

            // SQL Request parameters initialisation for Potential MFR Return
            m_ParamsSqlListPotRet = x_ParamsSqlListPotRet;

            // SQL Request parameters initialisation for On Order
            m_ParamsSqlListOnOrder = x_ParamsSqlListOnOrder;

            // Buttons parameters initialisation
            m_ButtonArea            = x_ButtonArea;
            m_ButtonAreaBotPicture  = x_ButtonAreaBotPicture;

            // Not used by any other code in this class.
            RequiredQty             = x_requiredQty;

            m_RequestSimplifier     = new RequestSimplifier(m_ConnectedDataBase);

            m_StockManagement       = new ManageStock(m_ConnectedDataBase);

            // Six buttons per column, each 135 wide. CreateButton must come before
            // ChangeParameter, which applies the definitions to the buttons just created.
            m_BtnArea               = new CreateButtonArea(m_PanelBtn);
            m_BtnArea.NbBtnPerCol   = 6;
            m_BtnArea.WidthButton   = 135;
            m_BtnArea.CreateButton(m_ButtonArea.Count);
            m_BtnArea.ChangeParameter(m_ButtonArea);            

            // Two buttons per column, each 70 wide, with 5 horizontal and 0 vertical padding. It
            // is built the same way as the main panel.
            m_BtnAreaBotPicture                 = new CreateButtonArea(m_PanelBtnBotPicture);
            m_BtnAreaBotPicture.NbBtnPerCol     = 2;
            m_BtnAreaBotPicture.WidthButton     = 70;
            m_BtnAreaBotPicture.PaddingHorizontal = 5;
            m_BtnAreaBotPicture.PaddingVertical = 0;
            m_BtnAreaBotPicture.CreateButton(m_ButtonAreaBotPicture.Count);
            m_BtnAreaBotPicture.ChangeParameter(m_ButtonAreaBotPicture);            

            // Must come before the next lines. Without the handlers, the state changes below would
            // not load any list.
            InitEvent();
            // The designer starts the box as Indeterminate. Passing Checked or Unchecked fires
            // CheckStateChanged, which reloads the stock list and runs GetData. Passing
            // Indeterminate fires nothing.
            m_CheckBoxReserved.CheckState = x_reserved;

            // Both radios start unchecked, so checking one fires its CheckedChanged handler, and
            // that handler fills the list and the list-sum labels.
            if (x_onOrder)
                 m_OptOnOrder.Checked = true;
            else m_OptStock.Checked = true;

            // Runs even when the check box handler has already called it, so the summary and
            // picture are always set before the window is shown.
            GetData();

            // Subscribed after the initial load. ResizeEnd records the geometry that later windows
            // restore.
            this.SizeChanged += (_,__) => ResizeComponents();
            this.ResizeEnd   += (_,__) => {m_size = this.Size; m_location = this.Location;};

            // Restores the geometry only if a previous window has stored a size after a resize.
            if (x_previousSize && !m_size.IsEmpty)
            {
                this.Size     = m_size;
                this.Location = m_location;
            }
            
            // The constructor shows the window itself, without a modal loop, and then lays it out
            // for its final size.
            this.Show();
            ResizeComponents();
        }

        /// <summary>
        /// Defaults to an empty action, so a double-click on the picture does nothing until a
        /// caller assigns one.
        /// </summary>
        public System.Action ActDClickPicture { set; get; } = () => {};


        /// <summary>
        /// These initial lists are replaced by the constructor arguments.
        /// </summary>
        private List<STParamsButton> m_ButtonArea             = new List<STParamsButton>();

        private List<STParamsButton> m_ButtonAreaBotPicture   = new List<STParamsButton>();

        /// <summary>
        /// First attempt on auto-resize capability 
        /// </summary>
        public void ResizeComponents()
        {
            // Positions follow the form height. For a height of 600, the hint label goes to y =
            // 530 and the list (top at 252) gets a height of 530 - 252 - 5 = 273, with a width of
            // Width - 4.
            m_InfoCase.AutoResize();

            m_lbTuto.Location  = new Point(6, Size.Height - 70);

            m_SqlList.AdjustSize(new Size(Size.Width - 4, m_lbTuto.Location.Y - m_SqlList.Location.Y - 5), 20, false);

            m_CasePicture.SizeMode  = PictureBoxSizeMode.Zoom;
            m_CasePicture.Cursor    = Cursors.Hand;
        }

        /// <summary>
        /// Update the list sum, list sum state, and all the stocks sum with the stored PartumberEntry
        /// </summary>
        public void GetData()
        {
            // Record counts for the four categories. The stock count follows the Reserved box,
            // while on order always uses Unchecked.
            int iNbStock     = m_StockManagement.GetStock(m_strPartNumberSelected, true, false, m_CheckBoxReserved.CheckState);
            int iNbOnOrder   = m_StockManagement.GetStock(m_strPartNumberSelected, true, true , CheckState.Unchecked); 
            int iNbStockPrep = m_StockManagement.GetStockPrep(m_strPartNumberSelected, true);
            int iNbStockRet  = m_StockManagement.GetStockPotRet(m_strPartNumberSelected, true);


            // Must come before the picture lookup below, because that lookup reads
            // m_InfoCase.Case.
            m_InfoCase.Init(m_ConnectedDataBase, m_strPartNumberSelected);

            // The sum of stocked parts, shown next to the record count. Both values use the same
            // Reserved filter.
            m_lbListSumStock.Text =  m_StockManagement.GetStock(m_strPartNumberSelected, false, false, m_CheckBoxReserved.CheckState).ToString();

            m_lbStockRec.Text                 = iNbStock.ToString() + " record(s) ";
            // Each record label turns green when its count is above zero and red otherwise.
            m_lbStockRec.ForeColor            = iNbStock > 0 ? Color.Green : Color.Red;

            m_lbListSumInPrep.Text            = m_StockManagement.GetStockPrep(m_strPartNumberSelected, false).ToString();
            m_lbStockInPrepRec.Text           = iNbStockPrep.ToString() + " record(s) ";
            m_lbStockInPrepRec.ForeColor      = iNbStockPrep > 0 ? Color.Green : Color.Red;

            m_lbListSumPotReturn.Text         = m_StockManagement.GetStockPotRet(m_strPartNumberSelected, false).ToString();
            m_lbStockPotRetRec.Text           = iNbStockRet.ToString() + " record(s) ";
            m_lbStockPotRetRec.ForeColor      = iNbStockRet > 0 ? Color.Green : Color.Red;

            m_lbListSumOnOrder.Text           = m_StockManagement.GetStock(m_strPartNumberSelected, false, true, CheckState.Unchecked).ToString();
            m_lbStockOnOrderRec.Text          = iNbOnOrder.ToString() + " record(s) ";
            m_lbStockOnOrderRec.ForeColor     = iNbOnOrder > 0 ? Color.Green : Color.Red;

            m_CasePicture.ImageLocation       = m_RequestSimplifier.GetCaseImagePathFromCase(m_InfoCase.Case);

            // An empty path shows the designer's ErrorImage instead of a blank box.
            if (m_CasePicture.ImageLocation == "")
            {
                m_CasePicture.Image = m_CasePicture.ErrorImage;
            }
        }


        /// <summary>
        /// Write-only summary of the part total. 1 gives "1 part" and 3 gives "3 parts". Zero or
        /// less gives "0 part" in red.
        /// </summary>
        private int iListSumPart
        {
            set
            {
                if (value > 0)
                {
                    m_lbListSumState.Text       = value.ToString() + " part" + (value > 1 ? "s" : "");
                    m_lbListSumState.ForeColor  = Color.Green;
                }
                else
                {
                    m_lbListSumState.Text       = "0 part";
                    m_lbListSumState.ForeColor  = Color.Red;
                }
            }
        }

        /// <summary>
        /// Write-only location count. 2 gives "2 different locations". Zero or less hides the label
        /// instead of showing 0.
        /// </summary>
        private int iListSumRec
        {
            set
            {
                if (value > 0)
                {
                    m_lbListSumRec.Text = value.ToString() + " different location" + (value > 1 ? "s" : "");

                    m_lbListSumRec.Show();
                }
                else
                    m_lbListSumRec.Hide();
            }
        }

        /// <summary>
        /// Escape a value before it is placed inside a quoted SQL literal
        /// </summary>
        private static string EscapeSqlValue(string x_strValue)
        {
            // Null becomes "" and an empty string is returned unchanged.
            if (string.IsNullOrEmpty(x_strValue))
                return x_strValue ?? "";

            // Backslashes are doubled and single quotes are doubled. For example, A'B\C becomes
            // A''B\\C, so the value cannot end the quoted literal.
            return x_strValue.Replace("\\", "\\\\").Replace("'", "''");
        }

        /// <summary>
        /// Change parameters for the sub-SqlList request by a structure as parameter
        /// </summary>
        public void ChangeParams(SqlListParameters x_SqlListParams)
        {
            // Builds the SELECT from the parameter set, then loads the result of a read request as
            // the list's table. The list's Params are set to match, so both describe the same
            // request.
            string strGetListSubListRequest = MySQLRequestCreator.SelectInMultitable(x_SqlListParams.SqlList);
            m_SqlList.Params                = x_SqlListParams.SqlList;

            strGetListSubListRequest        = strGetListSubListRequest.Replace("$CurrentPN", EscapeSqlValue(m_strPartNumberSelected));

            m_SqlList.CurrentDataTable      = m_ConnectedDataBase.SendRequest(strGetListSubListRequest, ManageDataBase.Access.Read);
        }

        /// <summary>
        /// Change parameters for the sub-SqlList request by a "reserved check-box" as parameter
        /// </summary>
        public void ChangeParams(CheckState x_reserved)
        {
            // Always uses the stock parameter set and adds a Reserved filter based on the check
            // box state.
            string strGetListSubListRequest = MySQLRequestCreator.SelectInMultitable(m_ParamsSqlListStock.SqlList);
            m_SqlList.Params                = m_ParamsSqlListStock.SqlList;

            strGetListSubListRequest        = strGetListSubListRequest.Replace("$CurrentPN", EscapeSqlValue(m_strPartNumberSelected));

            // Drops the last character of the request and appends " AND ...;". This relies on the
            // generated request ending in one terminating character and already having a
            // condition. Checked keeps Reserved = 1, Unchecked keeps 0, and Indeterminate adds no
            // filter.
            if (x_reserved == CheckState.Checked)
                strGetListSubListRequest    = strGetListSubListRequest.Remove(strGetListSubListRequest.Length - 1) + " AND " + MySQLRequestCreator.CreateCondition("Stock", "Reserved", "1") + ";";
            else if (x_reserved == CheckState.Unchecked)
                strGetListSubListRequest    = strGetListSubListRequest.Remove(strGetListSubListRequest.Length - 1) + " AND " + MySQLRequestCreator.CreateCondition("Stock", "Reserved", "0") + ";";

            m_SqlList.CurrentDataTable      = m_ConnectedDataBase.SendRequest(strGetListSubListRequest, ManageDataBase.Access.Read);
        }

        /// <summary>
        /// Initialize events
        /// </summary>
        public void InitEvent()
        {
            // CheckedChanged fires on both the radio being cleared and the one being set, so each
            // handler acts only when its own radio is checked. The Reserved box is enabled only in
            // the stock view.
            m_OptStock.CheckedChanged += (object sender, EventArgs e) => 
            {
                if (m_OptStock.Checked)
                {
                    SetOptStock(false);
                    ResizeComponents();
                    m_CheckBoxReserved.Enabled = true;
                }
            };

            m_OptOnOrder.CheckedChanged += (object sender, EventArgs e) =>
            {
                if (m_OptOnOrder.Checked)
                {
                    SetOptStock(true);
                    ResizeComponents();
                    m_CheckBoxReserved.Enabled = false;
                }
            };

            m_OptInPrep.CheckedChanged += (object sender, EventArgs e) => 
            {
                if (m_OptInPrep.Checked)
                {
                    SetOptPrep();
                    ResizeComponents();
                    m_CheckBoxReserved.Enabled = false;
                }
            };

            m_OptPotRet.CheckedChanged += (object sender, EventArgs e) =>
            {
                if (m_OptPotRet.Checked)
                {
                    SetOptRet();
                    ResizeComponents();
                    m_CheckBoxReserved.Enabled = false;
                }
            };

            // A change of the Reserved state reloads the stock list and reruns GetData, because
            // the stock count and sum depend on the filter.
            m_CheckBoxReserved.CheckStateChanged += (object sender, EventArgs e) =>
            {
                SetOptStock(false);

                GetData();
            };

            // Setting the radio false then true forces CheckedChanged to fire even if it was
            // already selected. Clicking a count label therefore always reloads that view.
            m_lbStockRec.Click += (object sender, EventArgs e) => 
            {
                m_OptStock.Checked = false;
                m_OptStock.Checked = true;
            };

            m_lbStockInPrepRec.Click += (object sender, EventArgs e) =>
            {
                m_OptInPrep.Checked = false;
                m_OptInPrep.Checked = true;
            };

            m_lbStockPotRetRec.Click += (object sender, EventArgs e) =>
            {
                m_OptPotRet.Checked = false;
                m_OptPotRet.Checked = true;
            };

            m_lbStockOnOrderRec.Click += (object sender, EventArgs e) =>
            {
                m_OptOnOrder.Checked = false;
                m_OptOnOrder.Checked = true;
            };

            // Calls the caller-supplied action assigned to ActDClickPicture.
            m_CasePicture.DoubleClick += (object sender, EventArgs e) =>
            {
                ActDClickPicture();
            };
        }

        /// <summary>
        /// Set stock option
        /// </summary>
        public void SetOptStock(bool x_onOrder)
        {            
            // Chooses between the on-order parameters and the stock request filtered by Reserved.
            if (x_onOrder)
                ChangeParams(m_ParamsSqlListOnOrder);
            else ChangeParams(m_CheckBoxReserved.CheckState);

            // Puts back the caller's row action, which SetOptPrep and SetOptRet replace.
            m_SqlList.ActionOnList = m_ActionSqlList;

            // Part sum, then record count, for the selected category, with the current Reserved
            // state passed to both.
            iListSumPart = m_StockManagement.GetStock(m_strPartNumberSelected, false, x_onOrder, m_CheckBoxReserved.CheckState);
            iListSumRec  = m_StockManagement.GetStock(m_strPartNumberSelected, true, x_onOrder, m_CheckBoxReserved.CheckState);

            // The stock and on-order views enable the first four buttons.
            m_BtnArea.EnableButton(new bool[] { true, true, true, true });
        }

        /// <summary>
        /// Set In prep. option
        /// </summary>
        public void SetOptPrep()
        {
            ChangeParams(m_ParamsSqlListInPrep);

            // A new default ActionSQlList replaces the caller's row action in this view.
            m_SqlList.ActionOnList  = new ActionSQlList();

            iListSumPart = m_StockManagement.GetStockPrep(m_strPartNumberSelected, false);
            iListSumRec  = m_StockManagement.GetStockPrep(m_strPartNumberSelected, true);

            // Only the first button stays enabled in the prep and return views.
            m_BtnArea.EnableButton(new bool[] { true, false, false, false });
        }

        /// <summary>
        /// Set Potential MFR return option
        /// </summary>
        public void SetOptRet()
        {
            ChangeParams(m_ParamsSqlListPotRet);

            m_SqlList.ActionOnList  = new ActionSQlList();

            iListSumPart            = m_StockManagement.GetStockPotRet(m_strPartNumberSelected, false);
            iListSumRec             = m_StockManagement.GetStockPotRet(m_strPartNumberSelected, true);

            m_BtnArea.EnableButton(new bool[] { true, false, false, false });

        }

        /// <summary>
        /// Return the selected info in the selected row in the current SqlList
        /// if no row selected, return the data in row[0]
        /// </summary>
        public string GetInfoSelected(string x_strField)
        {
            // Returns the field value from m_SqlList.
            return m_SqlList.GetData(x_strField);
        }

        /// <summary>
        /// Refresh everything in current option
        /// </summary>
        public void RefreshAll()
        {
            // Finds the checked option in m_PanelOpt and toggles it so that its handler reloads
            // the list. GetData then refreshes the summary and picture.
            RadioButton OptChecked = m_PanelOpt.Controls.OfType<RadioButton>().FirstOrDefault(x_RadioButton => x_RadioButton.Checked == true);

            OptChecked.Checked = false;
            OptChecked.Checked = true;

            GetData();
        }

        /// <summary>
        /// The part number has no separate field. It lives in the title label's text, so changing
        /// it also changes what the window shows.
        /// </summary>
        public string m_strPartNumberSelected
        {
            get
            {
                return m_lbTitlePN.Text;
            }
            set
            {
                m_lbTitlePN.Text = value;
            }
        }


        /// <summary>
            /// Clean up any resources being used.
            /// </summary>
            /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
            protected override void Dispose(bool disposing)
        {
            // components is not assigned in InitializeComponent, so only base.Dispose runs here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ActionSQlList actionSQlList1 = new ActionSQlList();
            this.m_lbTitlePN = new System.Windows.Forms.Label();
            this.m_lbTitle = new System.Windows.Forms.Label();
            this.m_lbListSum = new System.Windows.Forms.Label();
            this.m_lbListSumState = new System.Windows.Forms.Label();
            this.m_lbStockRec = new System.Windows.Forms.Label();
            this.m_lbStock = new System.Windows.Forms.Label();
            this.m_lbStockInPrepRec = new System.Windows.Forms.Label();
            this.m_lbStockInPrep = new System.Windows.Forms.Label();
            this.m_lbStockPotRetRec = new System.Windows.Forms.Label();
            this.m_lbStockPotRet = new System.Windows.Forms.Label();
            this.m_OptStock = new System.Windows.Forms.RadioButton();
            this.m_PanelOpt = new System.Windows.Forms.Panel();
            this.m_OptOnOrder = new System.Windows.Forms.RadioButton();
            this.m_OptPotRet = new System.Windows.Forms.RadioButton();
            this.m_OptInPrep = new System.Windows.Forms.RadioButton();
            this.m_PanelInfoStock = new System.Windows.Forms.Panel();
            this.m_lbOnOrder = new System.Windows.Forms.Label();
            this.m_lbStockOnOrderRec = new System.Windows.Forms.Label();
            this.m_lbListSumRec = new System.Windows.Forms.Label();
            this.m_lbListSumPotReturn = new System.Windows.Forms.Label();
            this.m_lbListSumInPrep = new System.Windows.Forms.Label();
            this.m_lbListSumOnOrder = new System.Windows.Forms.Label();
            this.m_lbListSumStock = new System.Windows.Forms.Label();
            this.m_SqlList = new GUI.SqlList();
            this.m_lbTuto = new System.Windows.Forms.Label();
            this.m_PanelBtn = new System.Windows.Forms.Panel();
            this.m_CasePicture = new System.Windows.Forms.PictureBox();
            this.m_PanelBtnBotPicture = new System.Windows.Forms.Panel();
            this.m_InfoCase = new GUI.InfoCase();
            this.m_CheckBoxReserved = new System.Windows.Forms.CheckBox();
            this.m_PanelOpt.SuspendLayout();
            this.m_PanelInfoStock.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_CasePicture)).BeginInit();
            this.SuspendLayout();
            // 
            // m_lbTitlePN
            // 
            this.m_lbTitlePN.AutoSize = true;
            this.m_lbTitlePN.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbTitlePN.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
            this.m_lbTitlePN.Location = new System.Drawing.Point(362, 15);
            this.m_lbTitlePN.Name = "m_lbTitlePN";
            this.m_lbTitlePN.Size = new System.Drawing.Size(141, 25);
            this.m_lbTitlePN.TabIndex = 5;
            this.m_lbTitlePN.Text = "Not initialized";
            // 
            // m_lbTitle
            // 
            this.m_lbTitle.AutoSize = true;
            this.m_lbTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.3F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.m_lbTitle.Location = new System.Drawing.Point(173, 9);
            this.m_lbTitle.Name = "m_lbTitle";
            this.m_lbTitle.Size = new System.Drawing.Size(183, 32);
            this.m_lbTitle.TabIndex = 4;
            this.m_lbTitle.Text = "STOCK PN :";
            // 
            // m_lbListSum
            // 
            this.m_lbListSum.AutoSize = true;
            this.m_lbListSum.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbListSum.Location = new System.Drawing.Point(3, 12);
            this.m_lbListSum.Name = "m_lbListSum";
            this.m_lbListSum.Size = new System.Drawing.Size(61, 13);
            this.m_lbListSum.TabIndex = 12;
            this.m_lbListSum.Text = "List sum :";
            // 
            // m_lbListSumState
            // 
            this.m_lbListSumState.AutoSize = true;
            this.m_lbListSumState.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbListSumState.Location = new System.Drawing.Point(67, 12);
            this.m_lbListSumState.Name = "m_lbListSumState";
            this.m_lbListSumState.Size = new System.Drawing.Size(84, 13);
            this.m_lbListSumState.TabIndex = 13;
            this.m_lbListSumState.Text = "Not initialized";
            // 
            // m_lbStockRec
            // 
            this.m_lbStockRec.AutoSize = true;
            this.m_lbStockRec.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_lbStockRec.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbStockRec.Location = new System.Drawing.Point(150, 36);
            this.m_lbStockRec.Name = "m_lbStockRec";
            this.m_lbStockRec.Size = new System.Drawing.Size(86, 15);
            this.m_lbStockRec.TabIndex = 15;
            this.m_lbStockRec.Text = "Not initialized";
            // 
            // m_lbStock
            // 
            this.m_lbStock.AutoSize = true;
            this.m_lbStock.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbStock.Location = new System.Drawing.Point(3, 37);
            this.m_lbStock.Name = "m_lbStock";
            this.m_lbStock.Size = new System.Drawing.Size(48, 13);
            this.m_lbStock.TabIndex = 14;
            this.m_lbStock.Text = "Stock :";
            // 
            // m_lbStockInPrepRec
            // 
            this.m_lbStockInPrepRec.AutoSize = true;
            this.m_lbStockInPrepRec.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_lbStockInPrepRec.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbStockInPrepRec.Location = new System.Drawing.Point(150, 59);
            this.m_lbStockInPrepRec.Name = "m_lbStockInPrepRec";
            this.m_lbStockInPrepRec.Size = new System.Drawing.Size(86, 15);
            this.m_lbStockInPrepRec.TabIndex = 17;
            this.m_lbStockInPrepRec.Text = "Not initialized";
            // 
            // m_lbStockInPrep
            // 
            this.m_lbStockInPrep.AutoSize = true;
            this.m_lbStockInPrep.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbStockInPrep.Location = new System.Drawing.Point(3, 59);
            this.m_lbStockInPrep.Name = "m_lbStockInPrep";
            this.m_lbStockInPrep.Size = new System.Drawing.Size(59, 13);
            this.m_lbStockInPrep.TabIndex = 16;
            this.m_lbStockInPrep.Text = "In prep. :";
            // 
            // m_lbStockPotRetRec
            // 
            this.m_lbStockPotRetRec.AutoSize = true;
            this.m_lbStockPotRetRec.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_lbStockPotRetRec.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbStockPotRetRec.Location = new System.Drawing.Point(442, 59);
            this.m_lbStockPotRetRec.Name = "m_lbStockPotRetRec";
            this.m_lbStockPotRetRec.Size = new System.Drawing.Size(86, 15);
            this.m_lbStockPotRetRec.TabIndex = 19;
            this.m_lbStockPotRetRec.Text = "Not initialized";
            // 
            // m_lbStockPotRet
            // 
            this.m_lbStockPotRet.AutoSize = true;
            this.m_lbStockPotRet.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbStockPotRet.Location = new System.Drawing.Point(280, 59);
            this.m_lbStockPotRet.Name = "m_lbStockPotRet";
            this.m_lbStockPotRet.Size = new System.Drawing.Size(75, 13);
            this.m_lbStockPotRet.TabIndex = 18;
            this.m_lbStockPotRet.Text = "Pot. return :";
            // 
            // m_OptStock
            // 
            this.m_OptStock.AutoSize = true;
            this.m_OptStock.Location = new System.Drawing.Point(4, 7);
            this.m_OptStock.Name = "m_OptStock";
            this.m_OptStock.Size = new System.Drawing.Size(53, 17);
            this.m_OptStock.TabIndex = 20;
            this.m_OptStock.Text = "Stock";
            this.m_OptStock.UseVisualStyleBackColor = true;
            // 
            // m_PanelOpt
            // 
            this.m_PanelOpt.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_PanelOpt.Controls.Add(this.m_OptOnOrder);
            this.m_PanelOpt.Controls.Add(this.m_OptPotRet);
            this.m_PanelOpt.Controls.Add(this.m_OptInPrep);
            this.m_PanelOpt.Controls.Add(this.m_OptStock);
            this.m_PanelOpt.Location = new System.Drawing.Point(556, 154);
            this.m_PanelOpt.Name = "m_PanelOpt";
            this.m_PanelOpt.Size = new System.Drawing.Size(128, 91);
            this.m_PanelOpt.TabIndex = 21;
            // 
            // m_OptOnOrder
            // 
            this.m_OptOnOrder.AutoSize = true;
            this.m_OptOnOrder.Location = new System.Drawing.Point(4, 28);
            this.m_OptOnOrder.Name = "m_OptOnOrder";
            this.m_OptOnOrder.Size = new System.Drawing.Size(68, 17);
            this.m_OptOnOrder.TabIndex = 23;
            this.m_OptOnOrder.Text = "On Order";
            this.m_OptOnOrder.UseVisualStyleBackColor = true;
            // 
            // m_OptPotRet
            // 
            this.m_OptPotRet.AutoSize = true;
            this.m_OptPotRet.Location = new System.Drawing.Point(4, 70);
            this.m_OptPotRet.Name = "m_OptPotRet";
            this.m_OptPotRet.Size = new System.Drawing.Size(122, 17);
            this.m_OptPotRet.TabIndex = 22;
            this.m_OptPotRet.Text = "Potential MFR return";
            this.m_OptPotRet.UseVisualStyleBackColor = true;
            // 
            // m_OptInPrep
            // 
            this.m_OptInPrep.AutoSize = true;
            this.m_OptInPrep.Location = new System.Drawing.Point(4, 49);
            this.m_OptInPrep.Name = "m_OptInPrep";
            this.m_OptInPrep.Size = new System.Drawing.Size(61, 17);
            this.m_OptInPrep.TabIndex = 21;
            this.m_OptInPrep.Text = "In prep.";
            this.m_OptInPrep.UseVisualStyleBackColor = true;
            // 
            // m_PanelInfoStock
            // 
            this.m_PanelInfoStock.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_PanelInfoStock.Controls.Add(this.m_lbOnOrder);
            this.m_PanelInfoStock.Controls.Add(this.m_lbStockOnOrderRec);
            this.m_PanelInfoStock.Controls.Add(this.m_lbListSumRec);
            this.m_PanelInfoStock.Controls.Add(this.m_lbListSum);
            this.m_PanelInfoStock.Controls.Add(this.m_lbListSumPotReturn);
            this.m_PanelInfoStock.Controls.Add(this.m_lbListSumInPrep);
            this.m_PanelInfoStock.Controls.Add(this.m_lbListSumOnOrder);
            this.m_PanelInfoStock.Controls.Add(this.m_lbListSumStock);
            this.m_PanelInfoStock.Controls.Add(this.m_lbListSumState);
            this.m_PanelInfoStock.Controls.Add(this.m_lbStock);
            this.m_PanelInfoStock.Controls.Add(this.m_lbStockPotRetRec);
            this.m_PanelInfoStock.Controls.Add(this.m_lbStockRec);
            this.m_PanelInfoStock.Controls.Add(this.m_lbStockPotRet);
            this.m_PanelInfoStock.Controls.Add(this.m_lbStockInPrep);
            this.m_PanelInfoStock.Controls.Add(this.m_lbStockInPrepRec);
            this.m_PanelInfoStock.Location = new System.Drawing.Point(12, 154);
            this.m_PanelInfoStock.Name = "m_PanelInfoStock";
            this.m_PanelInfoStock.Size = new System.Drawing.Size(538, 91);
            this.m_PanelInfoStock.TabIndex = 23;
            // 
            // m_lbOnOrder
            // 
            this.m_lbOnOrder.AutoSize = true;
            this.m_lbOnOrder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbOnOrder.Location = new System.Drawing.Point(280, 37);
            this.m_lbOnOrder.Name = "m_lbOnOrder";
            this.m_lbOnOrder.Size = new System.Drawing.Size(70, 13);
            this.m_lbOnOrder.TabIndex = 22;
            this.m_lbOnOrder.Text = "On Order  :";
            // 
            // m_lbStockOnOrderRec
            // 
            this.m_lbStockOnOrderRec.AutoSize = true;
            this.m_lbStockOnOrderRec.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_lbStockOnOrderRec.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbStockOnOrderRec.Location = new System.Drawing.Point(442, 36);
            this.m_lbStockOnOrderRec.Name = "m_lbStockOnOrderRec";
            this.m_lbStockOnOrderRec.Size = new System.Drawing.Size(86, 15);
            this.m_lbStockOnOrderRec.TabIndex = 23;
            this.m_lbStockOnOrderRec.Text = "Not initialized";
            // 
            // m_lbListSumRec
            // 
            this.m_lbListSumRec.AutoSize = true;
            this.m_lbListSumRec.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbListSumRec.Location = new System.Drawing.Point(151, 12);
            this.m_lbListSumRec.Name = "m_lbListSumRec";
            this.m_lbListSumRec.Size = new System.Drawing.Size(84, 13);
            this.m_lbListSumRec.TabIndex = 21;
            this.m_lbListSumRec.Text = "Not initialized";
            // 
            // m_lbListSumPotReturn
            // 
            this.m_lbListSumPotReturn.AutoSize = true;
            this.m_lbListSumPotReturn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbListSumPotReturn.Location = new System.Drawing.Point(354, 59);
            this.m_lbListSumPotReturn.Name = "m_lbListSumPotReturn";
            this.m_lbListSumPotReturn.Size = new System.Drawing.Size(69, 13);
            this.m_lbListSumPotReturn.TabIndex = 13;
            this.m_lbListSumPotReturn.Text = "Not initialized";
            // 
            // m_lbListSumInPrep
            // 
            this.m_lbListSumInPrep.AutoSize = true;
            this.m_lbListSumInPrep.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbListSumInPrep.Location = new System.Drawing.Point(68, 59);
            this.m_lbListSumInPrep.Name = "m_lbListSumInPrep";
            this.m_lbListSumInPrep.Size = new System.Drawing.Size(69, 13);
            this.m_lbListSumInPrep.TabIndex = 13;
            this.m_lbListSumInPrep.Text = "Not initialized";
            // 
            // m_lbListSumOnOrder
            // 
            this.m_lbListSumOnOrder.AutoSize = true;
            this.m_lbListSumOnOrder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbListSumOnOrder.Location = new System.Drawing.Point(354, 37);
            this.m_lbListSumOnOrder.Name = "m_lbListSumOnOrder";
            this.m_lbListSumOnOrder.Size = new System.Drawing.Size(69, 13);
            this.m_lbListSumOnOrder.TabIndex = 13;
            this.m_lbListSumOnOrder.Text = "Not initialized";
            // 
            // m_lbListSumStock
            // 
            this.m_lbListSumStock.AutoSize = true;
            this.m_lbListSumStock.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbListSumStock.Location = new System.Drawing.Point(68, 37);
            this.m_lbListSumStock.Name = "m_lbListSumStock";
            this.m_lbListSumStock.Size = new System.Drawing.Size(69, 13);
            this.m_lbListSumStock.TabIndex = 13;
            this.m_lbListSumStock.Text = "Not initialized";
            // 
            // m_SqlList
            // 
            this.m_SqlList.ActionOnList = actionSQlList1;
            this.m_SqlList.ConnectedDataBase = null;
            this.m_SqlList.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_SqlList.Location = new System.Drawing.Point(11, 252);
            this.m_SqlList.Margin = new System.Windows.Forms.Padding(2, 4, 2, 4);
            this.m_SqlList.Name = "m_SqlList";
            this.m_SqlList.Params = null;
            this.m_SqlList.RowSelection = true;
            this.m_SqlList.Size = new System.Drawing.Size(943, 250);
            this.m_SqlList.TabIndex = 22;
            // 
            // m_lbTuto
            // 
            this.m_lbTuto.AutoSize = true;
            this.m_lbTuto.Location = new System.Drawing.Point(9, 506);
            this.m_lbTuto.Name = "m_lbTuto";
            this.m_lbTuto.Size = new System.Drawing.Size(430, 13);
            this.m_lbTuto.TabIndex = 24;
            this.m_lbTuto.Text = "You can click on record(s) nb labels to display the Stock/On Order/In prep./Pot. re" +
    "turn list";
            // 
            // m_PanelBtn
            // 
            this.m_PanelBtn.Location = new System.Drawing.Point(719, 0);
            this.m_PanelBtn.Name = "m_PanelBtn";
            this.m_PanelBtn.Size = new System.Drawing.Size(173, 200);
            this.m_PanelBtn.TabIndex = 25;
            // 
            // m_CasePicture
            // 
            this.m_CasePicture.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_CasePicture.ErrorImage = global::EPDB_GalbelorPartDataBase.Properties.Resources.ErrorImage;
            this.m_CasePicture.Location = new System.Drawing.Point(895, 9);
            this.m_CasePicture.Margin = new System.Windows.Forms.Padding(0);
            this.m_CasePicture.Name = "m_CasePicture";
            this.m_CasePicture.Size = new System.Drawing.Size(139, 134);
            this.m_CasePicture.TabIndex = 26;
            this.m_CasePicture.TabStop = false;
            // 
            // m_PanelBtnBotPicture
            // 
            this.m_PanelBtnBotPicture.Location = new System.Drawing.Point(885, 154);
            this.m_PanelBtnBotPicture.Name = "m_PanelBtnBotPicture";
            this.m_PanelBtnBotPicture.Size = new System.Drawing.Size(149, 88);
            this.m_PanelBtnBotPicture.TabIndex = 27;
            // 
            // m_InfoCase
            // 
            this.m_InfoCase.Location = new System.Drawing.Point(12, 51);
            this.m_InfoCase.Name = "m_InfoCase";
            this.m_InfoCase.Size = new System.Drawing.Size(538, 92);
            this.m_InfoCase.TabIndex = 28;
            // 
            // m_CheckBoxReserved
            // 
            this.m_CheckBoxReserved.AutoSize = true;
            this.m_CheckBoxReserved.Checked = true;
            this.m_CheckBoxReserved.CheckState = System.Windows.Forms.CheckState.Indeterminate;
            this.m_CheckBoxReserved.Location = new System.Drawing.Point(692, 227);
            this.m_CheckBoxReserved.Name = "m_CheckBoxReserved";
            this.m_CheckBoxReserved.Size = new System.Drawing.Size(72, 17);
            this.m_CheckBoxReserved.TabIndex = 30;
            this.m_CheckBoxReserved.Text = "Reserved";
            this.m_CheckBoxReserved.ThreeState = true;
            this.m_CheckBoxReserved.UseVisualStyleBackColor = true;
            // 
            // PNStockView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(1046, 532);
            this.Controls.Add(this.m_CheckBoxReserved);
            this.Controls.Add(this.m_InfoCase);
            this.Controls.Add(this.m_PanelBtnBotPicture);
            this.Controls.Add(this.m_CasePicture);
            this.Controls.Add(this.m_PanelBtn);
            this.Controls.Add(this.m_lbTuto);
            this.Controls.Add(this.m_PanelInfoStock);
            this.Controls.Add(this.m_SqlList);
            this.Controls.Add(this.m_PanelOpt);
            this.Controls.Add(this.m_lbTitlePN);
            this.Controls.Add(this.m_lbTitle);
            this.Name = "PNStockView";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PNStockView";
            this.m_PanelOpt.ResumeLayout(false);
            this.m_PanelOpt.PerformLayout();
            this.m_PanelInfoStock.ResumeLayout(false);
            this.m_PanelInfoStock.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_CasePicture)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private Label m_lbTitlePN;
        private Label m_lbTitle;
        private Label m_lbListSum;
        private Label m_lbListSumState;
        private Label m_lbStockRec;
        private Label m_lbStock;
        private Label m_lbStockInPrepRec;
        private Label m_lbStockInPrep;
        private Label m_lbStockPotRetRec;
        private Label m_lbStockPotRet;
        private RadioButton m_OptStock;
        private Panel m_PanelOpt;
        private RadioButton m_OptPotRet;
        private RadioButton m_OptInPrep;
        /// <summary>
        /// Record list filled by ChangeParams. Its ActionOnList changes with the selected view.
        /// </summary>
        private GUI.SqlList m_SqlList;
        private Panel m_PanelInfoStock;
        private Label m_lbListSumRec;
        private Label m_lbTuto;
        private Panel m_PanelBtn;
        private PictureBox m_CasePicture;
        private Panel m_PanelBtnBotPicture;
        /// <summary>
        /// Loaded by GetData. CurrentCase and the picture path come from it.
        /// </summary>
        private GUI.InfoCase m_InfoCase;
        private RadioButton m_OptOnOrder;
        private Label m_lbOnOrder;
        private Label m_lbStockOnOrderRec;
        /// <summary>
        /// Three-state box. Indeterminate means no Reserved filter on the stock view.
        /// </summary>
        private CheckBox m_CheckBoxReserved;
        private Label m_lbListSumPotReturn;
        private Label m_lbListSumInPrep;
        private Label m_lbListSumOnOrder;
        private Label m_lbListSumStock;
        private IContainer components = null;
    }
}
