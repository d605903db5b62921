/*
 * Shows one PCBA's record in a top list and its stock lines in a lower list, with a quantity box,
 * a criteria box, two dropdowns and three three-state checkboxes that drive what is fetched and
 * filtered. UpdateParams picks a parameter set from the quantity-filter dropdown, builds the
 * request, substitutes the PCBA and quantity placeholders, queries the database and merges extra
 * data. It then hands the table to RefreshLists, which filters it in memory with DataTable.Select
 * and re-queries the top list. m_updateMask keeps checkbox handlers from cascading, m_TSearchMode
 * drives the get-PN/clear-filter toggle, and m_userFilter carries the last filter text into the
 * export.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using Tools;
using GUI;

namespace EPDB_GalbelorPartDataBase
{
    /// <summary>
    /// Windows containing title, texte box for qty, and SqlList showing the stock
    /// </summary>
    public partial class PCBAStockDetails : FormTemplate
    {
        /// <summary>
        /// The two states of the toggle button handled by FastSearchPN; RefreshLists also resets it
        /// to SearchPN when the criteria box is emptied.
        /// </summary>
        enum SearchMode
        {
            SearchPN = 0,
            ClearFilter
        }
        #region PRIVATE MEMBERS
        /// <summary>
        /// One connection shared by RequestSimplifier, ManageStock and both lists, so they all
        /// query the same database.
        /// </summary>
        ManageDataBase m_ConnectedDataBase;                 //Database used

        /// <summary>
        /// One of five parameter sets chosen by the text of m_CBQtyFilter in UpdateParams; in "All"
        /// mode the rows are fetched with the Details request and this set only feeds the list's
        /// Params.
        /// </summary>
        SqlListParameters m_ParamsSqlListDetailsAll;        //PCBA stock database as SqlListParemeter for all details
        SqlListParameters m_ParamsSqlListDetailsDetails;    //PCBA stock database as SqlListParemeter for all details
        SqlListParameters m_ParamsSqlListDetailsSum;        //PCBA stock summary database as SqlListParemeter
        SqlListParameters m_ParamsSqlListDetailsInPrep;     //To get stock in preparation
        SqlListParameters m_ParamsSqlListDetailsPotRet;     //To get stock for potential manufacturer return

        /// <summary>
        /// Export settings picked in ExportCurrentTable by the same dropdown text as the parameter
        /// sets above.
        /// </summary>
        ExportExcel m_ExportSqlListStockDetails;            //Export parameters for PCBA stock details
        ExportExcel m_ExportSqlListStockSum;                //Export parameters for PCBA stock sum
        ExportExcel m_ExportSqlListStockInPrep;             //Export parameters for in preparation
        ExportExcel m_ExportSqlListStockPotRet;             //Export parameters for potential manufacturer return
        ExportExcel m_ExportSqlListStockAll;               //Export parameters for presence in all tables

        /// <summary>
        /// Supplies the bottom button definitions and the index of the button whose text
        /// FastSearchPN and RefreshLists rewrite.
        /// </summary>
        MainActionPCBAStockDetails m_ActPCBAStockDetails;

        RequestSimplifier m_RequestSimplifier;
        ManageStock m_StockManagement;

        SearchMode m_TSearchMode = SearchMode.SearchPN; //Button click for get PN or clear filter?

        CreateButtonArea m_ButtonCreator;   //Used to create buttons 

        /// <summary>
        /// Last quantity that parsed, restored by SetQuantity when the text box holds something
        /// Convert.ToInt32 rejects.
        /// </summary>
        int m_iOldQty;      //Used to store previous PCBA qty

        /// <summary>
        /// Filled in the constructor only after the first UpdateParams call, so that first call
        /// sees null; later calls append one placeholder row per entry.
        /// </summary>
        string[] m_astrWrongSCPN;
        /// <summary>
        /// Condition text rebuilt by every RefreshLists call and substituted for $UserFilter in the
        /// export dictionary.
        /// </summary>
        string m_userFilter = "";
        /// <summary>
        /// Set while a handler changes other checkboxes, so their CheckStateChanged handlers skip
        /// both their own cascade and UpdateParams and only one refresh runs per user click.
        /// </summary>
        bool m_updateMask = false;
        #endregion

        #region PUBLIC MEMBERS
        /// <summary>
        /// Specify the height of the sqllist on top which contains wanted PCBA details
        /// </summary>
        private int m_iHeightSqlListPCBA = 100;
        /// <summary>
        /// Get the part number selected by the user
        /// </summary>
        public string PartNumberSelected
        {
            // Reads the "Part Number" cell of the selected row of the lower list; FastSearchPN
            // uses the same call to fill the criteria.
            get
            {
                return m_SqlListPCBAStock.GetData("Part Number");
            }
        }
        /// <summary>
        /// Gets and set selected PCBA
        /// </summary>
        public string PCBASelected
        {
            // The title label is where the PCBA identifier lives; ManageSpecialChar, the export
            // and the SC_PN check all read it back from here.
            get { return m_lbTitlePCBA.Text; }
            set { m_lbTitlePCBA.Text = value; }
        }
        /// <summary>
        /// Gets and sets PCBA quantity wanted
        /// </summary>
        public int PCBQty
        {
            // Convert.ToInt32 throws on empty, non-numeric or out-of-range text; SetQuantity is
            // the caller that catches this.
            get { return Convert.ToInt32(m_TBPCBAQty.Text); }
            set
            {
                // Once InitEvents has run, changing the text raises TextChanged, which routes back
                // into SetQuantity.
                m_TBPCBAQty.Text = value.ToString();
                // Reads the value back through the getter, so the fallback holds the parsed
                // number, e.g. 12 after the text "12" is set.
                m_iOldQty = PCBQty;
            }
        }

        /// <summary>
        /// Gets the OnOrder filter state
        /// </summary>
        public CheckState OnOrderCheckedState
        {
            get
            {
                return m_CheckBoxOnOrder.CheckState;
            }
        }

        /// <summary>
        /// Gets the Reserved filter state
        /// </summary>
        public CheckState ReservedCheckedState
        {
            get
            {
                return m_CheckBoxReserved.CheckState;
            }
        }

        #endregion



        #region CONSTRUCTORS

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="x_DataBase">The database to connect</param>
        /// <param name="x_strPCBA">The PCBA to get</param>
        /// <param name="x_ParamsSqlListPCBA">The PCBA sqllist parameters</param>
        /// <param name="x_ActSqlListPCBA">The PCBA sqllist action</param>
        /// <param name="x_ParamsSqlListOptAll">The PCBA stock all sqllist parameters</param>
        /// <param name="x_ParamsSqlListOptDetails">The PCBA stock details sqllist parameters</param>
        /// <param name="x_ParamsSqlListOptSum">The PCBA stock summary sqllist parameters</param>
        /// <param name="x_ParamsSqlListOptInPrep">The PCBA stock in prep. sqllist parameters</param>
        /// <param name="x_ParamsSqlListOptPotRet">The PCBA stock potential return to mfr sqllist parameters</param>
        /// <param name="x_ActPCBAStockDetails">Actions of the windows</param>
        /// <param name="x_ExportSqlListStockDetails">The export excel parameters for PCBA stock details</param>
        /// <param name="x_ExportSqlListStockSum">The export excel parameters for PCBA stock summary</param>
        /// <param name="x_ExportSqlListStockInPrep">The export excel parameters for PCBA stock in prep.</param>
        /// <param name="x_ExportSqlListStockPotRet">The export excel parameters for PCBA stock Potential return to mfr</param>
        /// <param name="x_ExportSqlListStockAll">The export excel parameters for PCBA stock all</param>
        public PCBAStockDetails(ManageDataBase x_DataBase, string x_strPCBA, SqlListParameters x_ParamsSqlListPCBA, ActionSQlList x_ActSqlListPCBA,
                                SqlListParameters x_ParamsSqlListOptAll, SqlListParameters x_ParamsSqlListOptDetails, SqlListParameters x_ParamsSqlListOptSum, SqlListParameters x_ParamsSqlListOptInPrep, SqlListParameters x_ParamsSqlListOptPotRet,
                                MainActionPCBAStockDetails x_ActPCBAStockDetails,
                                ExportExcel x_ExportSqlListStockDetails, ExportExcel x_ExportSqlListStockSum, ExportExcel x_ExportSqlListStockInPrep, ExportExcel x_ExportSqlListStockPotRet, ExportExcel x_ExportSqlListStockAll)
        {
            // Must come first: every control used below is created here.
            InitializeComponent();

            m_ConnectedDataBase = x_DataBase;
            // Both helpers are bound to the same database as the lists.
            m_RequestSimplifier = new RequestSimplifier(m_ConnectedDataBase);
            m_StockManagement = new ManageStock(m_ConnectedDataBase);

            // Set before any request is built, because ManageSpecialChar reads the PCBA and the
            // quantity; event handlers are not wired yet, so setting the quantity here triggers no
            // refresh.
            PCBASelected = x_strPCBA;
            PCBQty = 1;

            m_ParamsSqlListDetailsAll = x_ParamsSqlListOptAll;
            m_ParamsSqlListDetailsDetails = x_ParamsSqlListOptDetails;
            m_ParamsSqlListDetailsSum = x_ParamsSqlListOptSum;
            m_ParamsSqlListDetailsInPrep = x_ParamsSqlListOptInPrep;
            m_ParamsSqlListDetailsPotRet = x_ParamsSqlListOptPotRet;
            m_ExportSqlListStockInPrep = x_ExportSqlListStockInPrep;
            m_ExportSqlListStockDetails = x_ExportSqlListStockDetails;
            m_ExportSqlListStockSum = x_ExportSqlListStockSum;
            m_ExportSqlListStockPotRet = x_ExportSqlListStockPotRet;
            m_ExportSqlListStockAll = x_ExportSqlListStockAll;
            m_SqlListPCBA.Params = x_ParamsSqlListPCBA.SqlList;
            m_SqlListPCBA.ConnectedDataBase = m_ConnectedDataBase;
            // The top list shows one PCBA record, so row selection is turned off for it.
            m_SqlListPCBA.RowSelection = false;
            m_SqlListPCBA.ActionOnList = x_ActSqlListPCBA;

            // Starts on the sum parameter set, matching the "Stock sum" default chosen in the
            // dropdown below.
            m_SqlListPCBAStock.Params = m_ParamsSqlListDetailsSum.SqlList;
            m_SqlListPCBAStock.m_ParamsSmartList = m_ParamsSqlListDetailsSum.SmartSqlList;
            m_SqlListPCBAStock.ConnectedDataBase = m_ConnectedDataBase;
            // The same action object is given to both lists, so the m_ActDataBinded subscription
            // in InitEvents is made on this shared object.
            m_SqlListPCBAStock.ActionOnList = x_ActSqlListPCBA;
            m_SqlListPCBAStock.Desc = "PNs && locations";

            // DropDownList keeps the text limited to these items; the string switches in
            // UpdateParams, RefreshLists and ExportCurrentTable compare against exactly these
            // literals, so renaming an item means changing every switch.
            m_CBQtyFilter.DropDownStyle = ComboBoxStyle.DropDownList;
            m_CBQtyFilter.Items.AddRange(new object[]   { "All",
                                                            "Stock details",
                                                            "Stock sum",
                                                            "In prep.",
                                                            "Potential Mfr return"});
            // Selects the matching item; SelectedIndexChanged is not wired yet, so this does not
            // call UpdateParams.
            m_CBQtyFilter.Text = "Stock sum";

            m_CBFilter.DropDownStyle = ComboBoxStyle.DropDownList;
            // The first entries are used as column names by MySQLRequestCreator.CreateCondition in
            // RefreshLists, the others select fixed conditions on Remaining Stock Qty.
            m_CBFilter.Items.AddRange(new object[] { "Part Number",
                                                     "Description",
                                                     "Stock OK",
                                                     "Stock KO",
                                                     "Stock Level",
                                                     "Stock Level %",
                                                     "Location"});
            m_CBFilter.Text = "Part Number";

            m_ActPCBAStockDetails = x_ActPCBAStockDetails;
            // Buttons are stacked one per column, 140 px wide with 40 px horizontal padding, and
            // the panel is then resized to fit them.
            List<STParamsButton> l_Buttons = x_ActPCBAStockDetails.InitListPCBAStockDetailsButtonBottom();
            m_ButtonCreator = new CreateButtonArea(m_PanelBottomBtn);
            m_ButtonCreator.PaddingHorizontal = 40;
            m_ButtonCreator.WidthButton = 140;
            m_ButtonCreator.NbBtnPerCol = 1;
            m_ButtonCreator.CreateButton(l_Buttons.Count);
            m_ButtonCreator.ChangeParameter(l_Buttons);
            m_PanelBottomBtn.Size = m_ButtonCreator.GetSize();

            // The tooltips describe the three states that ManageStock.CreateExtraCondition and
            // SumStockPN receive through getExtraFilter.
            ToolTip l_toolOnOrder = new ToolTip();
            l_toolOnOrder.SetToolTip(m_CheckBoxOnOrder, "Enable to filter with 'On Order' stock : Checked=>Only OnOrder&Filter, Unchecked=>Exclude all OnOrder, Undetermined=>Standard Stock + OnOrder&Filter.\nFilter is on the 'PCBA prod.' field");
            ToolTip l_toolPN = new ToolTip();
            l_toolPN.SetToolTip(m_CheckBoxPaterNoster, "Enable to filter with Pater Noster (Cabinet/Shelf = 'PT') stock : Checked=>Only PT Stock, Unchecked=>Exclude all PT Stock, Undetermined=>PT+Standard Stock");
            ToolTip l_toolReserved = new ToolTip();
            l_toolReserved.SetToolTip(m_CheckBoxReserved, "Enable to filter with or without or whatever the state of 'Reserved' stock : Checked=>Only Reserved&Filter, Unchecked=>Exclude all Reserved, Undetermined=>Standard Stock + Reserved&Filter.\nFilter is on the 'Cabinet/Shelf' field");
            
            // Every size change re-runs the manual layout; no anchoring is used.
            SizeChanged += (sender, e) =>
            {
                 ResizeComponents();
            };
            // Changing the width raises SizeChanged, so the handler just attached performs the
            // first layout pass.
            Width += 10;
            // Loads both lists before the form is shown.
            UpdateParams();     //To refresh the sqllist
            Show();
            // Runs after Show so the message appears over the visible form; the result is also
            // read by later UpdateParams calls.
            m_astrWrongSCPN = m_RequestSimplifier.GetAllWrongSC_PN(PCBASelected, true);
            // The verb follows the count: one entry gives "There is 1 wrong SC_PN", three give
            // "There are 3 wrong SC_PN".
            if (m_astrWrongSCPN.Length != 0)
                Tools.CustomMessage.MessageDetails.Show("Error SC_PN", string.Format("There {0} {1} wrong SC_PN\nSelect stock details (in {2}) to view details (or all)", m_astrWrongSCPN.Length > 1 ? "are" : "is", m_astrWrongSCPN.Length, m_lbQtyFilter.Text),
                    m_astrWrongSCPN, MessageBoxIcon.Hand, false);
            m_SqlListPCBA.Focus();
            // Wired last, so the programmatic setup above fires none of the handlers.
            InitEvents();
        }
        #endregion

        #region PRIVATE METHODS

        /// <summary>
        /// Handle components position
        /// </summary>
        private void ResizeComponents()
        {
            // Each control is placed relative to the one before it, top to bottom and then left to
            // right along the filter row, using a 20 px horizontal gap and a 5 px vertical gap.
            const int l_iWidthSpaceSqlList = 20;
            const int l_iHeightSpace = 5;

            // Centres the title and PCBA label as a pair: a width of 1204 with widths 355 and 141
            // gives x = (1204 - 355 - 141) / 2 = 354.
            m_lbTitle.Location = new Point((Size.Width - m_lbTitle.Size.Width - m_lbTitlePCBA.Size.Width) / 2, 0);
            // Vertically centres the smaller PCBA label on the title, e.g. (32 - 25) / 2 = 3 px
            // down.
            m_lbTitlePCBA.Location = new Point(m_lbTitle.Location.X + m_lbTitle.Size.Width, m_lbTitle.Location.Y + (m_lbTitle.Size.Height - m_lbTitlePCBA.Size.Height) / 2);
            m_lbPCBAQty.Location = new Point((Size.Width - m_lbPCBAQty.Size.Width - m_TBPCBAQty.Size.Width) / 2, m_lbTitlePCBA.Location.Y + m_lbTitlePCBA.Size.Height + (new[] { m_lbPCBAQty.Size.Height, m_TBPCBAQty.Size.Height }.Max() - m_lbPCBAQty.Size.Height));
            m_TBPCBAQty.Location = new Point(m_lbPCBAQty.Location.X + m_lbPCBAQty.Size.Width, m_lbPCBAQty.Location.Y + (m_lbPCBAQty.Size.Height - m_TBPCBAQty.Size.Height) / 4);
            m_lbTitleSqlListPCBA.Location = new Point(0, m_TBPCBAQty.Size.Height + m_TBPCBAQty.Location.Y);
            m_SqlListPCBA.Location = new Point(0, m_lbTitleSqlListPCBA.Location.Y + m_lbTitleSqlListPCBA.Height);
            // The top list is held to m_iHeightSqlListPCBA pixels and the full form width.
            m_SqlListPCBA.AdjustSize(new Size(base.Size.Width, m_iHeightSqlListPCBA), 0, true);
            // The filter row starts 5 px below the top list; labels are offset by half the height
            // difference so they line up with the text boxes.
            m_lbCriteria.Location = new Point(0, l_iHeightSpace + m_SqlListPCBA.Location.Y + m_SqlListPCBA.Size.Height + (m_TBCriteria.Size.Height - m_lbCriteria.Size.Height) / 2);
            m_TBCriteria.Location = new Point(l_iWidthSpaceSqlList + m_lbCriteria.Location.X + m_lbCriteria.Size.Width, l_iHeightSpace + m_SqlListPCBA.Location.Y + m_SqlListPCBA.Size.Height);
            m_lbFilter.Location = new Point(l_iWidthSpaceSqlList + m_TBCriteria.Location.X + m_TBCriteria.Size.Width, m_lbCriteria.Location.Y);
            m_CBFilter.Location = new Point(l_iWidthSpaceSqlList + m_lbFilter.Location.X + m_lbFilter.Size.Width, m_TBCriteria.Location.Y);
            m_lbQtyFilter.Location = new Point(l_iWidthSpaceSqlList + m_CBFilter.Location.X + m_CBFilter.Size.Width, m_lbCriteria.Location.Y);
            m_CBQtyFilter.Location = new Point(l_iWidthSpaceSqlList + m_lbQtyFilter.Location.X + m_lbQtyFilter.Size.Width, m_TBCriteria.Location.Y);
            m_CheckBoxOnOrder.Location = new Point(l_iWidthSpaceSqlList + m_CBQtyFilter.Location.X + m_CBQtyFilter.Size.Width, m_lbCriteria.Location.Y);
            m_txtOnOrderCriteria.Location = new Point(l_iWidthSpaceSqlList + m_CheckBoxOnOrder.Location.X + m_CheckBoxOnOrder.Size.Width, m_CheckBoxOnOrder.Location.Y-1);
            m_CheckBoxColor.Location = new Point(l_iWidthSpaceSqlList + m_txtOnOrderCriteria.Location.X + m_txtOnOrderCriteria.Size.Width, m_lbCriteria.Location.Y);
            // The second filter row sits 20 px below the On Order row, with the Reserved text box
            // under the On Order text box.
            m_txtReservedCriteria.Location = new Point(m_txtOnOrderCriteria.Location.X, m_CheckBoxOnOrder.Location.Y + 20);
            m_CheckBoxReserved.Location = new Point(m_CheckBoxOnOrder.Location.X, m_txtReservedCriteria.Location.Y + 2);
            // Pater Noster is placed to the left of Reserved, one gap apart.
            m_CheckBoxPaterNoster.Location = new Point(m_CheckBoxReserved.Location.X - l_iWidthSpaceSqlList - m_CheckBoxPaterNoster.Size.Width, m_CheckBoxReserved.Location.Y);
            // The button panel sits at a fixed 95 px above the bottom of the form's outer size.
            m_PanelBottomBtn.Location = new Point(0, Size.Height - 95);
            m_SqlListPCBAStock.Location = new Point(0, (new[] { m_TBCriteria.Location.Y + m_TBCriteria.Height, m_TBCriteria.Location.Y + m_TBCriteria.Height }.Max()));
            // The stock list takes the remaining height down to 5 px above the button panel.
            m_SqlListPCBAStock.AdjustSize(new Size(base.Size.Width, m_PanelBottomBtn.Location.Y - m_SqlListPCBAStock.Location.Y - 5), 20);
        }

        /// <summary>
        /// Define all events for the windows
        /// </summary>
        private void InitEvents()
        {
            // Each keystroke only updates PCBQty; the reload waits for Validated, so typing "120"
            // sends no queries for "1" and "12".
            m_TBPCBAQty.TextChanged += (sender, e) =>
            {
                SetQuantity(m_TBPCBAQty.Text);
            };

            m_TBPCBAQty.Validated += (sender, e) =>
            {
                Utils.WaitCursor();
                UpdateParams();
                Utils.DefaultCursor();
            };

            // Enter moves focus on, which validates the box and so triggers the reload above.
            m_TBPCBAQty.KeyDown += (sender, x_KeyPressed) =>
            {
                if (x_KeyPressed.KeyCode == Keys.Return)
                {
                    SelectNextControl(ActiveControl, true, true, true, true);
                }
            };

            // Colours are reapplied after each data binding, because SetColor works on the rows
            // currently bound.
            m_SqlListPCBAStock.ActionOnList.m_ActDataBinded += () =>
            {
                SetColor();
            };

            m_CheckBoxColor.CheckedChanged += (sender, e) =>
            {
                SetColor();
            };


            m_CBQtyFilter.SelectedIndexChanged += (sender, e) => UpdateParams();

            m_CBFilter.SelectedIndexChanged += (sender, e) =>
            {
                
                // Location filtering forces Pater Noster to Indeterminate and disables it; the
                // mask stops its handler from refreshing, so only the call below runs.
                if (m_CBFilter.Text=="Location")
                {
                    m_updateMask = true;
                    m_CheckBoxPaterNoster.CheckState = CheckState.Indeterminate;
                    m_CheckBoxPaterNoster.Enabled = false;
                    m_updateMask = false;
                }
                else
                    m_CheckBoxPaterNoster.Enabled = true;
                UpdateParams();
            };

            // Criteria text is applied only on Enter, not on every keystroke.
            m_TBCriteria.KeyDown += (sender, x_KeyPressed) =>
            {
                if (x_KeyPressed.KeyCode == Keys.Return)
                {
                    UpdateParams();
                }
            };

            // Checking one of the three boxes sets the other two to Indeterminate under the mask;
            // e.g. checking On Order while Reserved is checked leaves Reserved and Pater Noster
            // Indeterminate, then one refresh keeps the selected row.
            m_CheckBoxOnOrder.CheckStateChanged += (sender, e) => 
            {
                if (!m_updateMask)
                {
                    if (m_CheckBoxOnOrder.CheckState == CheckState.Checked)
                    {
                        m_updateMask = true;
                        m_CheckBoxPaterNoster.CheckState = CheckState.Indeterminate;
                        m_CheckBoxReserved.CheckState = CheckState.Indeterminate;
                        m_updateMask = false;
                    }
                    UpdateParams(true);
                }
            };
            // KeyData includes modifier flags, so unlike the KeyCode checks above, Shift+Enter
            // does not refresh here.
            m_txtOnOrderCriteria.KeyDown += (sender, x_Keys) =>
            {
                if (x_Keys.KeyData == Keys.Return)
                {
                    UpdateParams(true);
                }
            };
            m_CheckBoxPaterNoster.CheckStateChanged += (sender, e) =>
            {
                if (!m_updateMask)
                {
                    if (m_CheckBoxPaterNoster.CheckState == CheckState.Checked)
                    {
                        m_updateMask = true;
                        m_CheckBoxOnOrder.CheckState = CheckState.Indeterminate;
                        m_CheckBoxReserved.CheckState = CheckState.Indeterminate;
                        m_updateMask = false;
                    }
                    UpdateParams(true);
                }
            };
            m_txtReservedCriteria.KeyDown += (sender, x_Keys) =>
            {
                if (x_Keys.KeyData == Keys.Return)
                {
                    UpdateParams(true);
                }
            };
            m_CheckBoxReserved.CheckStateChanged += (sender, e) =>
            {
                if (!m_updateMask)
                {
                    if (m_CheckBoxReserved.CheckState == CheckState.Checked)
                    {
                        m_updateMask = true;
                        m_CheckBoxPaterNoster.CheckState = CheckState.Indeterminate;
                        m_CheckBoxOnOrder.CheckState = CheckState.Indeterminate;
                        m_updateMask = false;
                    }
                    UpdateParams(true);
                }
            };
        }

        /// <summary>
        /// Snapshot of the three checkbox states and the two criteria texts; Pater Noster has no
        /// criteria text. RefreshLists and GetStockSum both use it.
        /// </summary>
        private ManageStock.ExtraFilter getExtraFilter()
        {
            return new ManageStock.ExtraFilter()
            {
                m_onOrder = m_CheckBoxOnOrder.CheckState,
                m_onOrderCriteria = m_txtOnOrderCriteria.Text,
                m_reserved = m_CheckBoxReserved.CheckState,
                m_reservedCriteria = m_txtReservedCriteria.Text,
                m_paterNoster = m_CheckBoxPaterNoster.CheckState
            };
        }

        /// <summary>
        /// Refresh the windows thanks to specified parameters
        /// </summary>
        /// <param name="x_DataTable">The datatable of the sqllist</param>
        private void RefreshLists(DataTable x_DataTable)
        {
            // Builds a DataTable.Select expression, applied in memory rather than sent to the
            // server, from the criteria controls, combines it with the checkbox filter depending
            // on the quantity mode, renames columns to those of the fetched table, then applies
            // it.
            string l_strCondition = "";

            m_userFilter = "";

            switch (m_CBFilter.Text)
            {
                case "Part Number":
                    // CreateCondition gets an empty table name, and the Replace drops every "." in
                    // the result, including any typed in the criteria.
                    if (m_TBCriteria.Text != "")
                        l_strCondition = MySQLRequestCreator.CreateCondition("", m_CBFilter.Text, m_TBCriteria.Text).Replace(".", "");
                    break;
                case "Description":
                    if (m_TBCriteria.Text != "")
                        l_strCondition = MySQLRequestCreator.CreateCondition("", m_CBFilter.Text, m_TBCriteria.Text).Replace(".", "");
                    break;
                case "Location":
                    // In Stock sum mode no Location condition is built, so Location criteria have
                    // no effect there.
                    if (m_CBQtyFilter.Text != "Stock sum" && m_TBCriteria.Text != "")
                        l_strCondition = MySQLRequestCreator.CreateCondition("", m_CBFilter.Text, m_TBCriteria.Text).Replace(".", "");
                    break;
                case "Stock OK":
                    // On integer quantities "> -1" keeps zero and above; Stock KO below keeps the
                    // negatives.
                    l_strCondition = "`Remaining Stock Qty` > -1";
                    break;
                case "Stock KO":
                    l_strCondition = "`Remaining Stock Qty` < 0";
                    break;
                case "Stock Level":
                    if (m_TBCriteria.Text != "")
                        l_strCondition = "`Remaining Stock Qty` < " + m_TBCriteria.Text;
                    break;
                case "Stock Level %":
                    if (m_TBCriteria.Text != "")
                        l_strCondition = "`Remaining Stock Qty` < " + m_TBCriteria.Text + " * `Stock Qty`";
                    break;
                default:
                    break;
            }

            List<Condition> l_conditions = new List<Condition>();
            // CreateExtraCondition fills l_conditions and returns an extra string; both are joined
            // into the checkbox filter.
            string l_specificCondition = m_StockManagement.CreateExtraCondition(l_conditions, getExtraFilter());
            string l_filter = MySQLRequestCreator.CreateCondition(l_conditions.ToArray(), true) + l_specificCondition;
            // Parentheses make the checkbox filter one term when it is ANDed with the user
            // condition.
            if (l_filter != "")
                l_filter = " (" + l_filter + ") ";
            m_userFilter = l_strCondition;

            // In All and Stock details modes the checkbox filter becomes part of the row filter
            // itself.
            if (m_CBQtyFilter.Text == "All" || m_CBQtyFilter.Text == "Stock details")
            {
                if (l_strCondition != "" && l_filter != "")
                    l_strCondition += " AND ";
                l_strCondition +=  l_filter;
                m_userFilter = l_strCondition;
            }
            else if (m_CBQtyFilter.Text == "Stock sum")
            {
                // In Stock sum mode the checkbox filter goes only into the export text, since
                // UpdateParams already passed it to SumStockPN; in the other two modes it is not
                // applied here at all.
                if (l_strCondition != "" && l_filter != "")
                    m_userFilter += " AND ";
                m_userFilter += l_filter;
            }

            // Rewrites the condition for the fetched columns: strips the Stock table prefix, turns
            // '0'/'1' into false/true and maps the PT shelf checks onto Location with LIKE; the PT
            // rewrites must run before the general rename on the last line or they would never
            // match.
            string l_strConditionCorrected = l_strCondition.Replace("Stock`.`", "");
            l_strConditionCorrected = l_strConditionCorrected.Replace("`On Order`='0'", " `On Order`=false");
            l_strConditionCorrected = l_strConditionCorrected.Replace("`On Order`='1'", " `On Order`=true");
            l_strConditionCorrected = l_strConditionCorrected.Replace("`Reserved`='0'", " `Reserved`=false");
            l_strConditionCorrected = l_strConditionCorrected.Replace("`Reserved`='1'", " `Reserved`=true");
            l_strConditionCorrected = l_strConditionCorrected.Replace("`Cabinet/Shelf`!='PT'", " `Location` NOT LIKE '%PT%'");
            l_strConditionCorrected = l_strConditionCorrected.Replace("`Cabinet/Shelf`='PT'", " `Location` LIKE '%PT%'");
            l_strConditionCorrected = l_strConditionCorrected.Replace("`Cabinet/Shelf`", " `Location`");

            l_strCondition = l_strConditionCorrected;
            try
            {
                // Empty condition shows the table unchanged; CopyToDataTable throws on an empty
                // row set, so Any is checked first and an empty Clone with the same columns is
                // used when nothing matches.
                m_SqlListPCBAStock.CurrentDataTable = l_strCondition != "" ? x_DataTable.Select(l_strCondition).Any() ? x_DataTable.Select(l_strCondition).CopyToDataTable() : x_DataTable.Clone() : x_DataTable;
            }
            catch (Exception)
            {
                // On a bad expression the list keeps its previous table and the condition is shown
                // to the user.
                MessageBox.Show("Criteria error in SQL condition : '" + l_strCondition + "'", "SQL request error");
            }

            // Clearing the criteria by hand returns the toggle button to its get-PN state.
            if (m_TSearchMode == SearchMode.ClearFilter && m_TBCriteria.Text == "")
            {
                m_TSearchMode = SearchMode.SearchPN;
                m_ButtonCreator.ChangeText(m_ActPCBAStockDetails.IndexButtonGetPNClearFilter, "get PN(S+DClic)");
            }
            // The top list is re-queried on every refresh so its placeholders use the current
            // quantity.
            m_SqlListPCBA.CurrentDataTable = m_ConnectedDataBase.SendRequest(ManageSpecialChar(MySQLRequestCreator.SelectInMultitable(m_SqlListPCBA.Params)));
            // Layout is redone because list sizes can change with their content.
            ResizeComponents();
        }

        /// <summary>
        /// Update all sqllist parameters and refresh windows
        /// </summary>
        public void UpdateParams(bool x_keepRow = false)
        {
            // l_dtConditioning is used only in "All" mode.
            DataTable l_DataTable=null, l_dtConditioning=null;
            // The default branch reports the error and leaves the previous Params in place.
            switch (m_CBQtyFilter.Text)
            {
                case "All":
                    m_SqlListPCBAStock.Params = m_ParamsSqlListDetailsAll.SqlList;
                    m_SqlListPCBAStock.m_ParamsSmartList = m_ParamsSqlListDetailsAll.SmartSqlList;
                    break;
                case "Stock details":
                    m_SqlListPCBAStock.Params = m_ParamsSqlListDetailsDetails.SqlList;
                    m_SqlListPCBAStock.m_ParamsSmartList = m_ParamsSqlListDetailsDetails.SmartSqlList;
                    break;
                case "Stock sum":
                    m_SqlListPCBAStock.Params = m_ParamsSqlListDetailsSum.SqlList;
                    m_SqlListPCBAStock.m_ParamsSmartList = m_ParamsSqlListDetailsSum.SmartSqlList;
                    break;
                case "In prep.":
                    m_SqlListPCBAStock.Params = m_ParamsSqlListDetailsInPrep.SqlList;
                    m_SqlListPCBAStock.m_ParamsSmartList = m_ParamsSqlListDetailsInPrep.SmartSqlList;
                    break;
                case "Potential Mfr return":
                    m_SqlListPCBAStock.Params = m_ParamsSqlListDetailsPotRet.SqlList;
                    m_SqlListPCBAStock.m_ParamsSmartList = m_ParamsSqlListDetailsPotRet.SmartSqlList;
                    break;
                default:
                    MessageBox.Show("Parameters Not initialized\nPCBAStockDetails.cs l65", "Error switch",MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
            }

            string l_strRequest;
            // "All" fetches with the Details request and then merges the in-prep and
            // potential-return rows below.
            if (m_CBQtyFilter.Text != "All")
            {
                l_strRequest = MySQLRequestCreator.SelectInMultitable(m_SqlListPCBAStock.Params);
                l_strRequest = ManageSpecialChar(l_strRequest);
                l_DataTable = m_ConnectedDataBase.SendRequest(l_strRequest);
            }
            else
            {
                l_strRequest = MySQLRequestCreator.SelectInMultitable(m_ParamsSqlListDetailsDetails.SqlList);
                l_strRequest = ManageSpecialChar(l_strRequest);
                l_DataTable = m_ConnectedDataBase.SendRequest(l_strRequest);
            }

            switch (m_CBQtyFilter.Text)
            {
                case "Stock sum":
                    // GetStockSum keys its table on Part Number and MissingSchemaAction.Add brings
                    // in its extra columns; then Stock Qty is renamed Stock Sum and Remaining
                    // Stock Qty is derived from Stock Sum and Required Qty, which SetColor and the
                    // Stock OK/KO filters read.
                    l_DataTable.Merge(GetStockSum(l_DataTable, getExtraFilter()), false, MissingSchemaAction.Add);
                    l_DataTable = ManageDataTable.SetDefaultValue(l_DataTable);
                    l_DataTable.Columns["Stock Qty"].ColumnName = "Stock Sum";
                    l_DataTable = ManageDataTable.ComputeSubstract(l_DataTable, "Stock Sum", new string[] { "Required Qty" }, "Remaining Stock Qty");
                    break;
                case "All":
                    l_strRequest = MySQLRequestCreator.SelectInMultitable(m_ParamsSqlListDetailsInPrep.SqlList);
                    l_strRequest = ManageSpecialChar(l_strRequest);
                    l_dtConditioning = m_ConnectedDataBase.SendRequest(l_strRequest);
                    // Each extra result goes through ConvertToInt64 before being merged into the
                    // details rows.
                    l_dtConditioning = ManageDataTable.ConvertToInt64(l_dtConditioning);
                    l_DataTable.Merge(l_dtConditioning, false, MissingSchemaAction.Add);
                    l_strRequest = MySQLRequestCreator.SelectInMultitable(m_ParamsSqlListDetailsPotRet.SqlList);
                    l_strRequest = ManageSpecialChar(l_strRequest);
                    l_dtConditioning = m_ConnectedDataBase.SendRequest(l_strRequest);
                    l_dtConditioning = ManageDataTable.ConvertToInt64(l_dtConditioning);
                    l_DataTable.Merge(l_dtConditioning, false, MissingSchemaAction.Add);
                    l_DataTable = ManageDataTable.SetDefaultValue(l_DataTable);
                    break;
                default:
                    break;
            }

            if (m_astrWrongSCPN != null && m_astrWrongSCPN.Length !=0 && m_CBQtyFilter.Text == "Stock details" || m_CBQtyFilter.Text=="All")
            {
                // One row per wrong SC_PN: Description is the SC_PN, Required Qty is PCBQty, Stock
                // Qty 0 and Remaining -PCBQty, e.g. -5 for a quantity of 5, so it falls under
                // Stock KO and shows red in colour mode.
                for (int i = 0; i < m_astrWrongSCPN.Length; i++)
                {
                    l_DataTable.Rows.Add();
                    ManageDataTable.SafeActionColumn(() =>
                    {
                        l_DataTable.Rows[l_DataTable.Rows.Count - 1]["Description"] = m_astrWrongSCPN[i];
                        l_DataTable.Rows[l_DataTable.Rows.Count - 1]["Required Qty"] = PCBQty;
                        l_DataTable.Rows[l_DataTable.Rows.Count - 1]["Stock Qty"] = 0;
                        l_DataTable.Rows[l_DataTable.Rows.Count - 1]["Remaining Stock Qty"] = -PCBQty;
                    });
                }
            }
            // Keeps the selection when rows are added or removed: row 10 of 50 selected and 52
            // rows after the refresh gives row 12.
            int l_iRow = m_SqlListPCBAStock.CurrentRowSelect;
            int l_iNbRow = m_SqlListPCBAStock.TotalRow;
            RefreshLists(l_DataTable);
            if (x_keepRow) m_SqlListPCBAStock.GoToRow(l_iRow + (m_SqlListPCBAStock.TotalRow- l_iNbRow),true);
        }

        /// <summary>
        /// Sums stock per part number of the fetched rows through ManageStock with the same
        /// checkbox filter; the primary key lets UpdateParams merge the sums by part number.
        /// </summary>
        private DataTable GetStockSum(DataTable x_DataTable, ManageStock.ExtraFilter x_filter)
        {
            DataTable l_dtStockSum = m_StockManagement.SumStockPN(ManageDataTable.DataColumn(x_DataTable, "Part Number"), x_filter);
            l_dtStockSum.PrimaryKey = new DataColumn[] { l_dtStockSum.Columns["Part Number"] };
            return l_dtStockSum;
        }

        /// <summary>
        /// Order matters: the backtick-quoted token becomes the bare number, other $CurrentPCBQty
        /// become a multiplier prefix, and $CurrentPCB runs last because it is a prefix of
        /// $CurrentPCBQty. With quantity 3, "$CurrentPCBQty`Qty`" becomes "3*`Qty`".
        /// </summary>
        private string ManageSpecialChar(string x_strRequest)
        {
            string l_strRequest = x_strRequest;
            l_strRequest = l_strRequest.Replace("`$CurrentPCBQty`", PCBQty.ToString());
            l_strRequest = l_strRequest.Replace("$CurrentPCBQty", PCBQty.ToString()+"*");
            l_strRequest = l_strRequest.Replace("$CurrentPCB", EscapeSqlString(PCBASelected));
            return l_strRequest;
        }

        /// <summary>
        /// Backslashes are doubled first so the escapes added for quotes are not doubled again; A'B
        /// becomes A\'B, and null becomes an empty string.
        /// </summary>
        private static string EscapeSqlString(string x_strValue)
        {
            if (x_strValue == null)
                return "";
            return x_strValue.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\"", "\\\"");
        }

        /// <summary>
        /// Empty text becomes 0 with the text selected, so the next digit replaces it; text like
        /// "abc" or "99999999999" makes Convert.ToInt32 throw and the last valid quantity is
        /// written back.
        /// </summary>
        private void SetQuantity(string x_strText)
        {
            try
            {
                if (x_strText == "")
                {
                    PCBQty = 0;
                    m_TBPCBAQty.SelectAll();
                }
                else
                {
                    PCBQty = Convert.ToInt32(x_strText);
                }
            }
            catch
            {
                PCBQty = m_iOldQty;
            }
        }

        /// <summary>
        /// Green for Remaining Stock Qty of zero or more, red below zero; unchecking removes both
        /// colours.
        /// </summary>
        private void SetColor()
        {
            if (m_CheckBoxColor.Checked)
            {
                m_SqlListPCBAStock.ChangeColor(new Condition() { Table = "Remaining Stock Qty", Restriction = ">-1" }, Color.ForestGreen);
                m_SqlListPCBAStock.ChangeColor(new Condition() { Table = "Remaining Stock Qty", Restriction = "<0" }, Color.IndianRed);
            }
            else
            {
                m_SqlListPCBAStock.ResetColor();
            }
        }
        #endregion

        #region PUBLIC METHODS
        /// <summary>
        /// Get the PN and build a conndition to get its stock
        /// </summary>
        public void FastSearchPN()
        {
            // Toggles between copying the selected part number into the criteria and clearing it;
            // changing m_CBFilter.Text can already fire its SelectedIndexChanged refresh before
            // the call at the end.
            switch (m_TSearchMode)
            {
                case SearchMode.SearchPN:
                    m_TBCriteria.Text = m_SqlListPCBAStock.GetData("Part Number");
                    m_CBFilter.Text = "Part Number";
                    m_ButtonCreator.ChangeText(m_ActPCBAStockDetails.IndexButtonGetPNClearFilter, "Clear filter (S+DClic)");
                    m_TSearchMode = SearchMode.ClearFilter;
                    break;
                case SearchMode.ClearFilter:
                    // Clearing leaves the filter dropdown as it is.
                    m_TBCriteria.Text = "";
                    m_ButtonCreator.ChangeText(m_ActPCBAStockDetails.IndexButtonGetPNClearFilter, "get PN (S+DClic)");
                    m_TSearchMode = SearchMode.SearchPN;
                    break;
                default:
                    break;
            }
            UpdateParams();
        }

        /// <summary>
        /// Export current datatable after changing export parameters
        /// </summary>
        public void ExportCurrentTable()
        {
            // Exports the table the lower list currently holds, with extra columns and an index
            // column per mode, into the PCBA's Stock folder under the name "<PCBA>_Stock".
            ExportExcel l_ExportOpt = null;
            Dictionary<string, string> l_dicWildCharButtonXlsx = InitDictionnaryWildChar();
            DataTable l_dtToExport = m_SqlListPCBAStock.CurrentDataTable;

            switch (m_CBQtyFilter.Text)
            {
                case "All":
                    l_ExportOpt = Utils.ChangeExcelParam(m_ExportSqlListStockAll, l_dicWildCharButtonXlsx);
                    ManageDataTable.AddColumnIndex(l_dtToExport);
                    break;
                case "Stock details":
                    l_ExportOpt = Utils.ChangeExcelParam(m_ExportSqlListStockDetails, l_dicWildCharButtonXlsx);
                    ManageDataTable.AddColumnIndex(l_dtToExport);
                    break;
                case "Stock sum":
                    l_ExportOpt = Utils.ChangeExcelParam(m_ExportSqlListStockSum, l_dicWildCharButtonXlsx);
                    // The three blank columns use one, two and three spaces because column names
                    // in a DataTable must differ.
                    ManageDataTable.AddEmptyColumn(l_dtToExport, " ", l_dtToExport.Columns.Count);
                    ManageDataTable.AddEmptyColumn(l_dtToExport, "  ", l_dtToExport.Columns.Count);
                    ManageDataTable.AddEmptyColumn(l_dtToExport, "   ", l_dtToExport.Columns.Count);
                    ManageDataTable.AddEmptyColumn(l_dtToExport, "Remark", l_dtToExport.Columns.Count);
                    ManageDataTable.AddColumnIndex(l_dtToExport);
                    break;
                case "In prep.":
                    l_ExportOpt = Utils.ChangeExcelParam(m_ExportSqlListStockInPrep, l_dicWildCharButtonXlsx);
                    ManageDataTable.AddEmptyColumn(l_dtToExport, "Conditioning", l_dtToExport.Columns.Count);
                    ManageDataTable.AddEmptyColumn(l_dtToExport, "Remark", l_dtToExport.Columns.Count);
                    ManageDataTable.AddColumnIndex(l_dtToExport);
                    break;
                case "Potential Mfr return":
                    l_ExportOpt = Utils.ChangeExcelParam(m_ExportSqlListStockPotRet, l_dicWildCharButtonXlsx);
                    ManageDataTable.AddEmptyColumn(l_dtToExport, "Conditioning", l_dtToExport.Columns.Count);
                    ManageDataTable.AddEmptyColumn(l_dtToExport, "Remark", l_dtToExport.Columns.Count);
                    ManageDataTable.AddColumnIndex(l_dtToExport);
                    break;
                default:
                    MessageBox.Show("Export parameters not found\nPCBAStockDetails.cs l425", "Error switch", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
            }

            // The default case leaves this null, so nothing is exported.
            if (l_ExportOpt != null)
            {
                ManageStock.ExportTable(l_dtToExport, l_ExportOpt, m_RequestSimplifier.PathPCBA(PCBASelected) + "Stock\\", true, PCBASelected + "_Stock", true);
            }
        }

        /// <summary>
        /// Maps each export placeholder to its value; $UserFilter is the text left by the last
        /// RefreshLists call.
        /// </summary>
        private Dictionary<string, string> InitDictionnaryWildChar()
        {
            Dictionary<string, string> l_dicWildCharButtonXlsx = new Dictionary<string, string>();
            l_dicWildCharButtonXlsx.Add("$PCBQuantity", PCBQty.ToString());
            l_dicWildCharButtonXlsx.Add("$PCBDesc", m_RequestSimplifier.DataPCBA(PCBASelected, "Description"));
            l_dicWildCharButtonXlsx.Add("$CurrentPCB", PCBASelected);
            l_dicWildCharButtonXlsx.Add("$UserFilter", m_userFilter);
            return l_dicWildCharButtonXlsx;
        }
        #endregion
    }
}
