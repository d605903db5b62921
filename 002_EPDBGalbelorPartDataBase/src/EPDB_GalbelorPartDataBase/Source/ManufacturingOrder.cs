/*
 * Shows, for one PCBA, its manufacturing orders and delivery notes (DNs) in an upper list, and the
 * part numbers of the selected order in a lower delivery list. That lower list shows stock,
 * in-prep/sent, MFR-supplied and returned quantities. The quantity-filter combo box picks which
 * set of list parameters, button states and Excel settings apply. UpdateFilter turns the criteria
 * box, the stock filter and three three-state checkboxes into conditions and passes them to
 * UpdateSqlList. UpdateSqlList builds the SQL, expands $ placeholders through ManageSpecialChar,
 * merges and filters DataTables and displays the result. Selecting another upper-list row reruns
 * this chain, and the public properties expose the selection to MainActionMfrOrder.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using GUI;
using Tools;
using CustomMessage = Tools.CustomMessage;
using static Tools.ManageDataTable;
using static Tools.Utils;

namespace EPDB_GalbelorPartDataBase
{
    /// <summary>
    /// Every helper and parameter set is stored once by the constructor. The delivery list's Params
    /// and smart-list parameters are then swapped in place by UpdateSqlList whenever the quantity
    /// filter changes, so the list never keeps its own fixed query.
    /// </summary>
    public class ManufacturingOrder : FormTemplate
    {
        private ManageDataBase m_ConnectedDataBase;
        private RequestSimplifier m_RequestSimplifier;
        private ManageStock m_StockManagement;
        private SqlListParameters m_ParamsListStockOnly;
        private SqlListParameters m_ParamsListSentOnly;
        private SqlListParameters m_ParamsListInPrep;
        private SqlListParameters m_ParamsListSuppliedByMfr;
        private SqlListParameters m_ParamsListSynthesis;
        private SqlListParameters m_ParamsListAll;
        private SqlListParameters m_ParamsListReturned;
        private ExportExcel m_ExcelParamsStockOnly;
        private ExportExcel m_ExcelParamsSentOnly;
        private ExportExcel m_ExcelParamsInPrep;
        private ExportExcel m_ExcelParamsSuppliedByMfr;
        private ExportExcel m_ExcelParamsSynthesis;
        private ExportExcel m_ExcelParamsAll;
        private ExportExcel m_ExcelParamsReturned;
        private ExportExcel m_ExcelParamsRemaining;
        private ExportExcel m_ExcelParamsToReturn;
        private ExportExcel m_ExcelParamsDN;
        private CreateButtonArea m_BtnArea;
        private CreateButtonArea m_BtnAreaRight;
        private CreateButtonArea m_BtnAreaBottom;
        private MainActionMfrOrder m_ActMfrOrder;
        /// <summary>
        /// Maps each quantity-filter text to an action that sets the enabled state of all bottom
        /// buttons. UpdateEnableButton looks entries up with the raw combo box Text, so the keys
        /// must match the item strings exactly, case included.
        /// </summary>
        private Dictionary<string, Action> m_DictionnaryEnBtn;
        /// <summary>
        /// Part numbers flagged by GetAllWrongSC_PN for this PCBA, read once in the constructor and
        /// never refreshed. When non-empty, they trigger the warning dialog and are appended as
        /// description-only rows in the All and Stock only views.
        /// </summary>
        private string[] m_astrWrongSC_PN;
        /// <summary>
        /// Lower list of part numbers. Its ActionOnList comes from the caller. Its Params and
        /// m_ParamsSmartList are replaced on each refresh to match the quantity filter.
        /// </summary>
        public SmartSqlList m_SqlListDelivery;
        private Label m_lbTitleSqlListMfr;
        /// <summary>
        /// Upper list of MFG orders and DNs. Its current row supplies MFG Order, DN N°, Type,
        /// Boards Qty and DN Sent to the properties, the placeholder expansion and the export
        /// wildcards.
        /// </summary>
        private SqlList m_SqlListMfr;
        private Label m_lbTitlePCBA;
        private Label m_lbTitle;
        private Label m_lbQtyFilter;
        /// <summary>
        /// Its Text drives nearly every branch in this class through literal string comparisons,
        /// switch cases and dictionary keys. Renaming an item therefore means changing all of those
        /// places together.
        /// </summary>
        public ComboBox m_CBQtyFilter;
        private Label m_lbFilter;
        private Label m_lbCriteria;
        private TextBox m_TBCriteria;
        private ComboBox m_CBFilter;
        private Panel m_PanelBtnArea;
        private Panel m_PanelBtnRight;
        private Panel m_PanelBottom;
        private CheckBox m_CheckBoxOnOrder;
        private CheckBox m_CheckBoxReserved;
        private Label m_lbPCBAforPotReturn;
        private TextBox m_txtPCBAforPotReturn;
        private TextBox m_txtOnOrderCriteria;
        private TextBox m_txtReservedCriteria;
        private CheckBox m_CheckBoxPaterNoster;
        private TextBox m_txtMultiBOMPCBA;
        private Label m_lbMultiBOMPCBA;
        private ComboBox m_CBCriteria;
        private Label m_lbCriteriaFilter;
        private Label m_lbStockLevel;
        private TextBox m_txtStockLevel;
        /// <summary>
        /// Two states of the get PN / clear filter button handled by FastSearchPN. UpdateFilter
        /// also falls back to SearchPN when the criteria box is emptied by hand.
        /// </summary>
        private enum SearchMode
        {
            SearchPN = 0,
            ClearFilter
        }

        #region TrivialFunction
        /// <summary>
        /// Get the potential returned qty (> 0 for pot. return PN)
        /// </summary>
        public int PotentialReturned => (m_CBQtyFilter.Text.ToUpper() == "To return".ToUpper()) ?
            Utils.StringToInt(m_SqlListDelivery.GetData("Potential returned Qty")) : 0;
        /// <summary>
        /// Get the next pn on current order
        /// </summary>
        public string NextPN => m_SqlListDelivery.GetNextData("Part Number");
        /// <summary>
        /// Get the previous PN on current order
        /// </summary>
        public string PreviousPN => m_SqlListDelivery.GetPreviousData("Part Number");
        /// <summary>
        /// Get the current PN on SQL list delivery
        /// </summary>
        public string PartNumberSelected => m_SqlListDelivery.GetData("Part Number");
        /// <summary>
        /// Get the current remain qty for one PN
        /// </summary>
        public int RemainQuantity => Convert.ToInt32(m_SqlListDelivery.GetData("Required Qty")) - m_RequestSimplifier.GetInPrepSentTot(PartNumberSelected, SetConditionAllDN("`BOMorder`.`DN N°`='$AllDN'", ""));
        /// <summary>
        /// Get or set the actual PCBA
        /// </summary>
        public string PCBASelected
        {
            get { return m_lbTitlePCBA.Text; }
            set { m_lbTitlePCBA.Text = value; }
        }
        /// <summary>
        /// Get the actual MFG Order
        /// </summary>
        public string SelectedMFGOrder => m_SqlListMfr.GetData("MFG Order");
        /// <summary>
        /// Get the actual DN N°
        /// </summary>
        public string SelectedDN => m_SqlListMfr.GetData("DN N°");
        /// <summary>
        /// Get remark of selected dn
        /// </summary>
        public string SelectedDNRemark => m_RequestSimplifier.GetDNData(SelectedDN, "Remark");
        /// <summary>
        /// Get wether the selected DN is sent (i.e in available mode)
        /// </summary>
        public bool IsDNSent => m_SqlListMfr.GetData("DN Sent") == bool.TrueString ? true : false;
        /// <summary>
        /// Get the pcba filter for potential return
        /// </summary>
        public string PCBAforPotReturn => m_txtPCBAforPotReturn.Text;
        /// <summary>
        /// Get the On Order checkbox state
        /// </summary>
        public CheckState OnOrderCheckedState => m_CheckBoxOnOrder.CheckState;
        /// <summary>
        /// Get the Reservation checkbox state 
        /// </summary>
        public CheckState ReservedCheckedState => m_CheckBoxReserved.CheckState;
        /// <summary>
        /// Get the currently selected pn's required qty
        /// </summary>
        public int RequiredQty => Convert.ToInt32(m_SqlListDelivery.GetData("Required Qty"));
        /// <summary>
        /// Get the currently selected pn's BOMorder ID
        /// </summary>
        public int BOMorderID
        {
            // Only the listed views have a N° column holding the BOMorder row id; any other view
            // returns -1 without reading the list. A stored 0, which Convert.ToInt32 also returns
            // for a null string when no row is selected, is mapped to -1 too, so callers test for
            // -1 alone. Example: in Synthesis the result is -1; in All with N° 37 it is 37.
            get {
                int l_iBOMorderID_01 = -1;
                if (m_CBQtyFilter.Text.ToUpper() == "In prep. only".ToUpper() ||
                        m_CBQtyFilter.Text.ToUpper() == "In prep. only (ALL DNs)".ToUpper() ||
                        m_CBQtyFilter.Text.ToUpper() == "All".ToUpper() ||
                        m_CBQtyFilter.Text.ToUpper() == "Supplied by MFR".ToUpper() ||
                        m_CBQtyFilter.Text.ToUpper() == "To return".ToUpper())
                {
                    l_iBOMorderID_01 = Convert.ToInt32(m_SqlListDelivery.GetData("N°"));
                }
                return (l_iBOMorderID_01 == 0) ? (-1) : (l_iBOMorderID_01);
            }
        }
        /// <summary>
        /// Is the DN currently selected is not sent (i.e available)
        /// </summary>
        private bool IsDNNotSentAndSelected { 
            get {
                // True only when a DN row is selected and its DN Sent column is not the string
                // True. It is used to enable buttons that act on a DN still being prepared.
                return (!IsDNSent && !String.IsNullOrEmpty(SelectedDN));
            } 
        }
        private bool IsDNToPT
        {
            get
            {
                // Read through RequestSimplifier on every access, not cached. Only the exact
                // string True counts as set. The value decides whether the prepared-PN check
                // button or the PT-PN check button is enabled.
                return m_RequestSimplifier.GetDNData(SelectedDN, "ToPT") == bool.TrueString;
            }
        }
        #endregion TrivialFunction

        #region Variables
        /// <summary>
        /// Last MFG order seen by RefreshBOMOnMfrListIndexChanged. The quantity filter is reset to
        /// Synthesis only when the selected row belongs to a different order than this one. Moving
        /// between rows of the same order keeps the current view.
        /// </summary>
        private string m_OldSelectedMFGOrder = null;
        private SearchMode m_TSearchMode = SearchMode.SearchPN;
        /// <summary>
        /// Readable summary of the active filters, rebuilt by each UpdateFilter call and exported
        /// through the $UserFilter placeholder. It is text for the report and is never sent to the
        /// database.
        /// </summary>
        private string m_userFilter = "";
        /// <summary>
        /// When false, a selection change in the upper list keeps the criteria text. RefreshMfgList
        /// sets it for the length of its own refresh and always sets it back to true at the end.
        /// </summary>
        private bool m_clearCriteria = true;
        /// <summary>
        /// Set while one checkbox handler changes another checkbox. The nested CheckStateChanged
        /// events then skip their own logic and UpdateFilter call, so the filter is rebuilt once,
        /// by the handler that started it.
        /// </summary>
        private bool m_updateMask = false;
        private System.ComponentModel.IContainer components = null;
        #endregion Variables

        #region Functions
        /// <summary>
        /// Takes one SqlListParameters and one ExportExcel per view, plus the upper-list parameters
        /// and the action object that defines the buttons. The delivery list starts on the
        /// stock-only parameters until the first load applies the Synthesis view set below.
        /// </summary>
        public ManufacturingOrder(ManageDataBase x_DataBase, string x_strPCB, SqlListParameters x_ParamsListMfr, 
            ActionSQlList x_ActSqlListDelivery, 
            SqlListParameters x_ParamsListStockOnly, SqlListParameters x_ParamsListSentOnly, SqlListParameters x_ParamsListInPrep, SqlListParameters x_ParamsListSuppliedByMfr,
            SqlListParameters x_ParamsListSynthesis, SqlListParameters x_ParamsListAll, SqlListParameters x_ParamsListReturned,
            MainActionMfrOrder x_ActMfrOrder,
            ExportExcel x_ExcelParamsStockOnly, ExportExcel x_ExcelParamsSentOnly, ExportExcel x_ExcelParamsInPrep, ExportExcel x_ExcelParamsSuppliedByMfr,
            ExportExcel x_ExcelParamsSynthesis, ExportExcel x_ExcelParamsAll, ExportExcel x_ExcelParamsReturned, 
            ExportExcel x_ExcelParamsRemaining, ExportExcel x_ExcelParamsToReturn, ExportExcel x_ExcelParamsDN)
        {
            // Creates the controls; it must run before any line below, since all of them use the
            // controls.
            InitializeComponent();

            m_ConnectedDataBase = x_DataBase;
            PCBASelected = x_strPCB;

            m_ParamsListStockOnly = x_ParamsListStockOnly;
            m_ParamsListSentOnly = x_ParamsListSentOnly;
            m_ParamsListInPrep = x_ParamsListInPrep;
            m_ParamsListSuppliedByMfr = x_ParamsListSuppliedByMfr;
            m_ParamsListSynthesis = x_ParamsListSynthesis;
            m_ParamsListAll = x_ParamsListAll;
            m_ParamsListReturned = x_ParamsListReturned;

            m_ExcelParamsStockOnly = x_ExcelParamsStockOnly;
            m_ExcelParamsSentOnly = x_ExcelParamsSentOnly;
            m_ExcelParamsInPrep = x_ExcelParamsInPrep;
            m_ExcelParamsSuppliedByMfr = x_ExcelParamsSuppliedByMfr;
            m_ExcelParamsSynthesis = x_ExcelParamsSynthesis;
            m_ExcelParamsAll = x_ExcelParamsAll;
            m_ExcelParamsReturned = x_ExcelParamsReturned;
            m_ExcelParamsRemaining = x_ExcelParamsRemaining;
            m_ExcelParamsToReturn = x_ExcelParamsToReturn;
            m_ExcelParamsDN = x_ExcelParamsDN;

            m_RequestSimplifier = new RequestSimplifier(m_ConnectedDataBase);
            m_StockManagement = new ManageStock(m_ConnectedDataBase);

            m_SqlListMfr.Params = x_ParamsListMfr.SqlList;
            m_SqlListMfr.ConnectedDataBase = m_ConnectedDataBase;
            // Each new row in the upper list reruns the delivery query for the newly selected
            // order or DN.
            m_SqlListMfr.ActionOnList.m_ActSelectedIndexChanged = () =>
            {
                RefreshBOMOnMfrListIndexChanged();
            };

            m_SqlListDelivery.Params = m_ParamsListStockOnly.SqlList;
            m_SqlListDelivery.m_ParamsSmartList = m_ParamsListStockOnly.SmartSqlList;
            m_SqlListDelivery.ConnectedDataBase = m_ConnectedDataBase;
            m_SqlListDelivery.ActionOnList = x_ActSqlListDelivery;

            // DropDownList limits Text to the listed items, which the exact string comparisons
            // elsewhere depend on.
            m_CBQtyFilter.DropDownStyle = ComboBoxStyle.DropDownList; // not editable
            m_CBQtyFilter.Items.AddRange(new object[] { "All", "Stock only", "Sent only (ALL DNs)", "Sent only", "In prep. only (ALL DNs)", 
                "In prep. only", "Supplied by MFR", "Remaining", "Synthesis", "To return", "Returned" });
            // Setting Text here, before InitEvent subscribes SelectedIndexChanged, triggers no
            // refresh. The first data load happens later, in InitEvent.
            m_CBQtyFilter.Text = "Synthesis";

            m_CBFilter.DropDownStyle = ComboBoxStyle.DropDownList; // not editable
            // The empty first item means no stock filter. UpdateFilter matches the stock-level
            // items by substring ("Stock Level KO" and "Stock Level KO %"), so the "(>crit)"
            // suffixes are for display only.
            m_CBFilter.Items.AddRange(new object[] { "", "Qty OK", "Qty KO", "Stock Level KO (>crit)", 
                "Stock Level KO % (>crit)" });
            m_CBFilter.Text = "";

            m_CBFilter.DropDownStyle = ComboBoxStyle.DropDownList; // not editable
            // Part Number and Description become SQL conditions on the PartNumber table. Location
            // is applied afterwards on the DataTable; see UpdateFilter.
            m_CBCriteria.Items.AddRange(new object[] { "Part Number", "Description", "Location" });
            m_CBCriteria.Text = "Part Number";
            m_CBCriteria.DropDownStyle = ComboBoxStyle.DropDownList; // not editable

            m_ActMfrOrder = x_ActMfrOrder;
            // The action object supplies the three lists of button definitions and also the button
            // indexes that ChangeText and EnableButton use later.
            var l_listBtnArea = x_ActMfrOrder.InitListMfgOrderBtnArea();
            var l_listBtnAreaRight = x_ActMfrOrder.InitListMfgOrderBtnAreaRight();
            var l_listBtnAreaBottom = x_ActMfrOrder.InitListMfgOrderBtnAreaBottom();

            // Each button area lays its buttons out in its panel. The panel is then resized to the
            // area's computed size so ResizeComponents can place it.
            m_BtnArea = new CreateButtonArea(m_PanelBtnArea);
            m_BtnArea.PaddingHorizontal = 10;
            m_BtnArea.WidthButton = 110;
            m_BtnArea.NbBtnPerCol = 1;
            m_BtnArea.CreateButton(l_listBtnArea.Count);
            m_BtnArea.ChangeParameter(l_listBtnArea);

            m_PanelBtnArea.Size = m_BtnArea.GetSize();

            m_BtnAreaRight = new CreateButtonArea(m_PanelBtnRight);
            m_BtnAreaRight.PaddingHorizontal = 10;
            m_BtnAreaRight.WidthButton = 90;
            m_BtnAreaRight.NbBtnPerCol = 1;
            m_BtnAreaRight.CreateButton(l_listBtnAreaRight.Count);
            m_BtnAreaRight.ChangeParameter(l_listBtnAreaRight);

            m_PanelBtnRight.Size = m_BtnAreaRight.GetSize();

            m_BtnAreaBottom = new CreateButtonArea(m_PanelBottom);
            m_BtnAreaBottom.PaddingHorizontal = 15;
            m_BtnAreaBottom.WidthButton = 150;
            m_BtnAreaBottom.NbBtnPerCol = 2;
            m_BtnAreaBottom.AutoAlign = true;
            m_BtnAreaBottom.CreateButton(l_listBtnAreaBottom.Count);
            m_BtnAreaBottom.ChangeParameter(l_listBtnAreaBottom);

            m_PanelBottom.Size = m_BtnAreaBottom.GetSize();

            // Checked once for the PCBA. The result lasts for the life of the form and is used
            // both by the dialog below and by UpdateSqlList.
            m_astrWrongSC_PN = m_RequestSimplifier.GetAllWrongSC_PN(PCBASelected, true);

            if (m_astrWrongSC_PN.Length != 0)
            {
                // The verb follows the count: one entry gives "There is 1 wrong SC_PN", three give
                // "There are 3 wrong SC_PN".
                CustomMessage.MessageDetails.Show("Error SC_PN", $"There {((m_astrWrongSC_PN.Length > 1) ? "are" : "is")} {m_astrWrongSC_PN.Length} wrong SC_PN" +
                    $"\nMore details in {m_lbQtyFilter.Text} Stock (or all)", m_astrWrongSC_PN, MessageBoxIcon.Hand, false);
            }

            // Initialization of dictionnary button
            InitDictionnaryEnableButton();

            // The tooltips describe what each of the three checkbox states means to the stock
            // extra filter built by getExtraFilter.
            ToolTip l_tooltipCheckOnOrder = new ToolTip();
            l_tooltipCheckOnOrder.SetToolTip(m_CheckBoxOnOrder, "Enable to filter with 'On Order' stock : Checked=>Only OnOrder&Filter, Unchecked=>Exclude all OnOrder, Undetermined=>Standard Stock + OnOrder&Filter.\n" +
                "Filter is on the 'PCBA prod.' field");

            ToolTip l_tooltipCheckPaterNoster = new ToolTip();
            l_tooltipCheckPaterNoster.SetToolTip(m_CheckBoxPaterNoster, "Enable to filter with Pater Noster (Cabinet/Shelf = 'PT') stock : Checked=>Only PT Stock, Unchecked=>Exclude all PT Stock, Undetermined=>PT+Standard Stock");

            ToolTip l_tooltipCheckReserved = new ToolTip();
            l_tooltipCheckReserved.SetToolTip(m_CheckBoxReserved, "Enable to filter with or without or whatever the state of 'Reserved' stock : Checked=>Only Reserved&Filter, Unchecked=>Exclude all Reserved, Undetermined=>Standard Stock + Reserved&Filter.\n" +
                "Filter is on the 'Cabinet/Shelf' field");

            ToolTip l_txtPCBAforPotReturn = new ToolTip();
            l_txtPCBAforPotReturn.SetToolTip(m_txtPCBAforPotReturn, "Enter here the PCBA in order to search for the potential return PN re-affect");

            // Every resize re-lays all controls through ResizeComponents.
            SizeChanged += (object sender, EventArgs e) =>
            {
                ResizeComponents();
            };

            // The button dictionary must exist before this call and before any upper-list
            // selection event, since both look it up.
            UpdateEnableButton();

            // The form is shown before InitEvent, so the first database load and layout run with
            // the window already visible and its size set.
            Show();
            InitEvent();
        }

        /// <summary>
        /// Handles a new upper-list row in five steps. It resets the view when the MFG order
        /// changed, refreshes button states, and labels the Send DN button to match the DN's sent
        /// state. It then clears the criteria text unless m_clearCriteria is false, and reloads the
        /// delivery list.
        /// </summary>
        private void RefreshBOMOnMfrListIndexChanged()
        {
            // A null MFG Order, meaning no row is selected, leaves the remembered order and the
            // current view unchanged.
            if (m_OldSelectedMFGOrder != m_SqlListMfr.GetData("MFG Order") && m_SqlListMfr.GetData("MFG Order") != null) // if we are on another MFG-Order
            {
                m_OldSelectedMFGOrder = m_SqlListMfr.GetData("MFG Order");
                m_CBQtyFilter.Text = "Synthesis";
            }

            UpdateEnableButton();

            // This handler is attached in the constructor before the right button area is built,
            // so ?. skips the relabel if it fires that early.
            if (IsDNSent)
                m_BtnAreaRight?.ChangeText(m_ActMfrOrder.IndexButtonSendDN, "UnSend DN");
            else
                m_BtnAreaRight?.ChangeText(m_ActMfrOrder.IndexButtonSendDN, "Send DN");

            if (m_clearCriteria)
                m_TBCriteria.Text = "";
            // Refresh automatically when selected index change
            UpdateFilter();
        }
        #endregion Functions

        #region Events
        /// <summary>
        /// All events related to Form
        /// </summary>
        private void InitEvent()
        {
            m_CBQtyFilter.SelectedIndexChanged += (object sender, EventArgs e) =>
            {
                RefreshForQtyFilter();
            };

            // Typing in the criteria box changes nothing until Enter is pressed. Enter reruns the
            // filter without restoring the row position.
            m_TBCriteria.KeyDown += (object sender, KeyEventArgs x_Keys) =>
            {
                if (x_Keys.KeyData == Keys.Return)
                {
                    UpdateFilter();
                }
            };

            m_txtStockLevel.KeyDown += (object sender, KeyEventArgs x_Keys) =>
            {
                if (x_Keys.KeyData == Keys.Return)
                {
                    UpdateFilter();
                }
            };

            m_CBCriteria.SelectedIndexChanged += (object sender, EventArgs e) =>
            {
                // Searching by Location forces the Pater Noster checkbox to Indeterminate, which
                // its tooltip describes as PT plus standard stock, and locks it. m_updateMask
                // keeps the checkbox's own handler from refreshing midway; the single UpdateFilter
                // call below does that.
                if (m_CBCriteria.Text == "Location") // overriding mask pater noster and disable check pater noster on location
                {
                    m_updateMask = true;
                    m_CheckBoxPaterNoster.CheckState = CheckState.Indeterminate;
                    m_CheckBoxPaterNoster.Enabled = false;
                    m_updateMask = false;
                }
                else
                    m_CheckBoxPaterNoster.Enabled = true;

                UpdateFilter();
            };

            m_CBFilter.SelectedIndexChanged += (object sender, EventArgs e) =>
            {
                UpdateFilter();
            };

            // At most one of On Order, Pater Noster and Reserved may be Checked. Checking one
            // moves any other Checked box to Indeterminate, never to Unchecked. The refresh keeps
            // the selection near its old row.
            m_CheckBoxOnOrder.CheckStateChanged += (object sender, EventArgs e) =>
            {
                if (!m_updateMask) // if change not coming from modification of other checkbox
                {
                    if (m_CheckBoxOnOrder.CheckState == CheckState.Checked)
                    {
                        m_updateMask = true;
                        if (m_CheckBoxPaterNoster.CheckState == CheckState.Checked) // if checking this box => others checkbox should not be checked (except undertermined)
                            m_CheckBoxPaterNoster.CheckState = CheckState.Indeterminate;
                        if (m_CheckBoxReserved.CheckState == CheckState.Checked)
                            m_CheckBoxReserved.CheckState = CheckState.Indeterminate;
                        m_updateMask = false;
                    }
                    // Runs for every state change of this box, including moves to Unchecked or
                    // Indeterminate, unless another handler caused the change.
                    UpdateFilter(true);
                }
            };

            // The On Order and Reserved criteria texts only take effect on Enter, and that refresh
            // keeps the row position.
            m_txtOnOrderCriteria.KeyDown += (object sender, KeyEventArgs x_Keys) =>
            {
                if (x_Keys.KeyData == Keys.Return)
                {
                    UpdateFilter(true);
                }
            };

            // Same exclusivity rule as On Order, applied when Pater Noster becomes Checked.
            m_CheckBoxPaterNoster.CheckStateChanged += (object sender, EventArgs e) =>
            {
                if (!m_updateMask) // if change not coming from modification of other checkbox
                {
                    if (m_CheckBoxPaterNoster.CheckState == CheckState.Checked)
                    {
                        m_updateMask = true;
                        if (m_CheckBoxOnOrder.CheckState == CheckState.Checked) // if checking this box => others checkbox should not be checked (except undertermined)
                            m_CheckBoxOnOrder.CheckState = CheckState.Indeterminate;
                        if (m_CheckBoxReserved.CheckState == CheckState.Checked)
                            m_CheckBoxReserved.CheckState = CheckState.Indeterminate;
                        m_updateMask = false;
                    }
                    UpdateFilter(true);
                }
            };

            m_txtReservedCriteria.KeyDown += (object sender, KeyEventArgs x_Keys) =>
            {
                if (x_Keys.KeyData == Keys.Return)
                {
                    UpdateFilter(true);
                }
            };

            // Same exclusivity rule, applied when Reserved becomes Checked.
            m_CheckBoxReserved.CheckStateChanged += (object sender, EventArgs e) =>
            {
                if (!m_updateMask) // if change not coming from modification of other checkbox
                {
                    if (m_CheckBoxReserved.CheckState == CheckState.Checked)
                    {
                        m_updateMask = true;
                        if (m_CheckBoxPaterNoster.CheckState == CheckState.Checked) // if checking this box => others checkbox should not be checked (except undertermined)
                            m_CheckBoxPaterNoster.CheckState = CheckState.Indeterminate;
                        if (m_CheckBoxOnOrder.CheckState == CheckState.Checked) // if checking this box => others checkbox should not be checked (except undertermined)
                            m_CheckBoxOnOrder.CheckState = CheckState.Indeterminate;
                        m_updateMask = false;
                    }
                    UpdateFilter(true);
                }
            };
            // First load. It rereads the MFG order list for this PCBA and, through
            // RefreshForQtyFilter, the delivery list with the Synthesis view.
            RefreshMfgList(false);

            // With no MFG order rows, the delivery query is rebuilt once more. ManageSpecialChar
            // then disables the delivery list because no DN is selected.
            if (m_SqlListMfr.TotalRow <= 0)
            {
                UpdateFilter();
            }
        }

        /// <summary>
        /// Update when resizing
        /// </summary>
        private void ResizeComponents()
        {
            // Fixed gaps, in pixels, between column groups and below the left button panel.
            int innerWidP012 = 20;
            int innerHeP012 = 20;
            m_lbTitle.Location = new Point((Size.Width - m_lbTitle.Size.Width - m_lbTitlePCBA.Size.Width) / 2, 0);
            m_lbTitlePCBA.Location = new Point(m_lbTitle.Location.X + m_lbTitle.Size.Width, m_lbTitle.Location.Y + (m_lbTitle.Size.Height - m_lbTitlePCBA.Size.Height) / 2);
            m_lbTitleSqlListMfr.Location = new Point(0, m_lbTitlePCBA.Location.Y + m_lbTitlePCBA.Size.Height + 10);
            m_SqlListMfr.Location = new Point(0, m_lbTitleSqlListMfr.Location.Y + m_lbTitleSqlListMfr.Size.Height);
            // The upper list gets the form width less 10, with a fixed height of 180.
            m_SqlListMfr.AdjustSize(new Size(Size.Width - 10, 180), 0, true);

            m_PanelBtnArea.Location = new Point(0, m_SqlListMfr.Size.Height + m_SqlListMfr.Location.Y);

            m_lbCriteriaFilter.Location = new Point(10, innerHeP012 + m_PanelBtnArea.Location.Y + m_PanelBtnArea.Size.Height);
            m_CBCriteria.Location = new Point(3 + m_lbCriteria.Location.X + m_lbCriteria.Size.Width, m_lbCriteriaFilter.Location.Y - 5);
            m_lbCriteria.Location = new Point(m_lbCriteriaFilter.Location.X, m_lbCriteriaFilter.Location.Y + 22);
            m_TBCriteria.Location = new Point(m_CBCriteria.Location.X, m_CBCriteria.Location.Y + 22);
            // The quantity-filter column starts 20 pixels right of the criteria box, and the
            // checkbox column 20 pixels right of the quantity combo. The rows below each sit 22
            // pixels lower.
            m_lbQtyFilter.Location = new Point(innerWidP012 + m_TBCriteria.Location.X + m_TBCriteria.Size.Width, m_lbCriteriaFilter.Location.Y);
            m_CBQtyFilter.Location = new Point(3 + m_lbQtyFilter.Location.X + m_lbFilter.Size.Width, m_CBCriteria.Location.Y); 
            m_lbFilter.Location = new Point(m_lbQtyFilter.Location.X, m_lbCriteria.Location.Y);
            m_CBFilter.Location = new Point(m_CBQtyFilter.Location.X, m_TBCriteria.Location.Y);
            m_lbStockLevel.Location = new Point(m_lbQtyFilter.Location.X, m_lbFilter.Location.Y + 22);
            m_txtStockLevel.Location = new Point(m_CBQtyFilter.Location.X, m_CBFilter.Location.Y + 22);
            m_CheckBoxOnOrder.Location = new Point(innerWidP012 + m_CBQtyFilter.Location.X + m_CBQtyFilter.Size.Width, m_lbCriteriaFilter.Location.Y - 2);
            m_txtOnOrderCriteria.Location = new Point(innerWidP012 + m_CheckBoxOnOrder.Location.X + m_CheckBoxOnOrder.Size.Width, m_CBQtyFilter.Location.Y);
            m_CheckBoxReserved.Location = new Point(m_CheckBoxOnOrder.Location.X, m_lbCriteria.Location.Y - 2);
            m_txtReservedCriteria.Location = new Point(m_txtOnOrderCriteria.Location.X, m_TBCriteria.Location.Y);
            m_CheckBoxPaterNoster.Location = new Point(m_CheckBoxReserved.Location.X, m_lbStockLevel.Location.Y - 2);

            // The PCBA-for-return and multi-BOM boxes are right-aligned to the bottom panel's
            // right edge, with their labels placed just to their left.
            m_txtPCBAforPotReturn.Location = new Point(m_PanelBottom.Location.X + m_PanelBottom.Size.Width - m_txtPCBAforPotReturn.Size.Width, m_CBCriteria.Location.Y);
            m_lbPCBAforPotReturn.Location = new Point(m_txtPCBAforPotReturn.Location.X - m_lbPCBAforPotReturn.Size.Width, m_lbCriteriaFilter.Location.Y);
            m_txtMultiBOMPCBA.Location = new Point(m_txtPCBAforPotReturn.Location.X, m_TBCriteria.Location.Y);
            m_lbMultiBOMPCBA.Location = new Point(m_txtMultiBOMPCBA.Location.X - m_lbMultiBOMPCBA.Size.Width, m_lbCriteria.Location.Y);

            // The bottom button panel stays 125 pixels above the form's lower edge. The delivery
            // list takes all the height between the filter rows and that panel, less 5.
            m_PanelBottom.Location = new Point(0, Size.Height - 125);

            m_SqlListDelivery.Location = new Point(0, m_txtStockLevel.Location.Y + m_CBFilter.Size.Height);
            m_SqlListDelivery.AdjustSize(new Size(Size.Width, m_PanelBottom.Location.Y - m_SqlListDelivery.Location.Y - 5), 20);

            // The right button panel shares the row of the left button panel and aligns its right
            // edge with the bottom panel's.
            m_PanelBtnRight.Location = new Point(m_PanelBottom.Location.X + m_PanelBottom.Size.Width - m_PanelBtnRight.Size.Width, m_PanelBtnArea.Location.Y);
        }
        /// <summary>
        /// Refreh the different selection lists
        /// </summary>
        /// <param name="x_sameMfrOrderListIndex"></param>
        /// <param name="x_BOMorderOnly">Request to only do BOMorder condition</param>
        public void RefreshMfgList(bool x_BOMorderOnly, bool x_sameMfrOrderListIndex = false)
        {
            // Row and count are saved to shift the selection afterwards. Example: old row 7 of 50,
            // with 52 rows after the refresh, gives GoToRow(7 + 2), row 9.
            int l_iOldSelectedRow = m_SqlListDelivery.CurrentRowSelect;
            int l_iOldTotalRow = m_SqlListDelivery.TotalRow;

            int l_iOldSelectedRowMfr = m_SqlListMfr.CurrentRowSelect;

            if (!x_BOMorderOnly)
            {
                // Keeps the criteria text only when the caller stays on the same upper-list row.
                m_clearCriteria = !x_sameMfrOrderListIndex;

                // Only $CurrentPCB is substituted in the order query. The placeholders
                // ManageSpecialChar expands depend on the upper list's own selection, which is
                // being replaced here.
                var l_request = MySQLRequestCreator.SelectInMultitable(m_SqlListMfr.Params);
                l_request = l_request.Replace("$CurrentPCB", PCBASelected);
                m_SqlListMfr.CurrentDataTable = m_ConnectedDataBase.SendRequest(l_request);
                if (x_sameMfrOrderListIndex) m_SqlListMfr.GoToRow(l_iOldSelectedRowMfr, true);
            }
            else
                m_clearCriteria = false;
            RefreshForQtyFilter();
            m_SqlListDelivery.GoToRow(l_iOldSelectedRow + (m_SqlListDelivery.TotalRow - l_iOldTotalRow), true);
            // Restored so later upper-list selection changes clear the criteria again.
            m_clearCriteria = true;
            ResizeComponents();
        }

        /// <summary>
        /// Refresh the list to display as function of the current quantity filter
        /// </summary>
        private void RefreshForQtyFilter()
        {
            UpdateFilter();
            UpdateEnableButton();
            string l_strCurrentQtyFilter = m_CBQtyFilter.Text.ToUpper();
            if (l_strCurrentQtyFilter == "Remaining".ToUpper() || l_strCurrentQtyFilter == "Synthesis".ToUpper())
                m_BtnAreaBottom.ChangeText(m_ActMfrOrder.IndexButtonSetResetMFRSupply, "Set MFR supply");
            else
                m_BtnAreaBottom.ChangeText(m_ActMfrOrder.IndexButtonSetResetMFRSupply, "Reset MFR supply");
        }

        /// <summary>
        /// Display the given table in the delivery list
        /// </summary>
        /// <param name="x_DataTableToDisplay"></param>
        private void RefreshList(DataTable x_DataTableToDisplay)
        {
            m_SqlListDelivery.CurrentDataTable = x_DataTableToDisplay;
            m_SqlListDelivery.AdjustSize(new Size(Size.Width, m_PanelBottom.Location.Y - m_SqlListDelivery.Location.Y - 5), 20);
        }

        /// <summary>
        /// Builds the Synthesis-type table, keyed by Part Number, in three merges. First the BOM
        /// rows from the request, then stock sums from SumStockPN using the checkbox filter, then
        /// in-prep/sent sums over the DNs of the selected MFG order. It then adds Remaining Qty to
        /// prepare and fills defaults. A null or empty x_request uses the delivery list's current
        /// parameters, expanded here.
        /// </summary>
        public DataTable createMfgOrderDataTable(string x_request = null)
        {
            string request = x_request;
            if (String.IsNullOrEmpty(request))
            {
                request = MySQLRequestCreator.SelectInMultitable(m_SqlListDelivery.Params);
                request = ManageSpecialChar(request);
            }
            DataTable dataTable1 = m_ConnectedDataBase.SendRequest(request, ManageDataBase.Access.Read);
            // A key on Part Number makes Merge join rows of the same part into one row, adding the
            // other tables' columns. Setting the key throws if a part number appears twice in one
            // result.
            dataTable1.PrimaryKey = new DataColumn[] { dataTable1.Columns["Part Number"] };
            dataTable1 = ConvertToInt64(dataTable1);

            // Stock totals are requested only for the part numbers already in the table, and use
            // the same checkbox states the UI shows.
            DataTable dataTable2 = m_StockManagement.SumStockPN(ManageDataTable.DataColumn(dataTable1, "Part Number"), getExtraFilter());
            dataTable2.PrimaryKey = new DataColumn[] { dataTable2.Columns["Part Number"] };
            dataTable2 = ConvertToInt64(dataTable2);

            dataTable1.Merge(dataTable2, false, MissingSchemaAction.Add);

            string request2 = m_StockManagement.SumSentInPrepRqst(ManageDataTable.DataColumn(dataTable1, "Part Number"));
            // Exact Text comparison. To return limits the sums to sent DNs through $AllDNSent;
            // every other view sums all DNs of the order through $AllDN. ManageSpecialChar expands
            // either marker into an in(...) list.
            if (m_CBQtyFilter.Text == "To return")
                request2 = request2.Replace("WHERE", "WHERE `BOMorder`.`DN N°`='$AllDNSent' AND ").TrimEnd(new char[] { 'D', 'N', 'A' });
            else
                request2 = request2.Replace("WHERE", "WHERE `BOMorder`.`DN N°`='$AllDN' AND ").TrimEnd(new char[] { 'D', 'N', 'A' });
            request2 = ManageSpecialChar(request2);

            // For Remaining and To return, only non-returned BOMorder rows are summed. Any part
            // with at least one returned row is dropped entirely, found by running the same
            // request with Returned='1'.
            if (m_CBQtyFilter.Text == "Remaining" || m_CBQtyFilter.Text == "To return")
            {
                request2 = request2.Replace("WHERE", "WHERE `BOMorder`.`Returned`='0' AND ").TrimEnd(new char[] { 'D', 'N', 'A' });
                var l_Ordered = m_ConnectedDataBase.SendRequest(request2.Replace("`Returned`='0'", "`Returned`='1'"));
                dataTable1 = RemoveRows(dataTable1, "Part Number", ManageDataTable.DataColumn(l_Ordered, "Part Number"));
            }

            DataTable dataTable3 = m_ConnectedDataBase.SendRequest(request2);
            dataTable3.PrimaryKey = new DataColumn[] { dataTable3.Columns["Part Number"] };
            dataTable3 = ConvertToInt64(dataTable3);

            dataTable1.Merge(dataTable3, false, MissingSchemaAction.Add);
            // Remaining Qty to prepare is Required Qty minus In prep/Sent Qty; for example 10
            // required with 4 prepared gives 6, and 10 with 12 sent gives -2.
            dataTable1 = ComputeSubstract(dataTable1, "Required Qty", new string[] { "In prep/Sent Qty" }, "Remaining Qty to prepare");
            return SetDefaultValue(dataTable1);
        }

        /// <summary>
        /// Central query step. It picks the list parameters for the view, builds and expands the
        /// SQL, assembles the table for that view, applies the remaining conditions with
        /// DataTable.Select, and displays the result. x_strCondition is always applied on the
        /// DataTable. x_strConditionCriteria goes into the SQL unless x_bCondOnDataTableCriteria is
        /// set. lineNumber, filled through CallerLineNumber, only feeds the error messages.
        /// </summary>
        private void UpdateSqlList(string x_strCondition = "", string x_strConditionCriteria = "", bool x_bCondOnDataTableCriteria = false, [CallerLineNumber] int lineNumber = 0)
        {
            Utils.WaitCursor();
            DataTable l_DataTable = null;

            string l_strCondRemain = ("`Remaining Qty to prepare` > 0");

            string l_strCondRemainNeg = ("`Remaining Qty to prepare` < 0");

            // Synthesis, Remaining and To return share one parameter set and differ only in the
            // post-filters below. The ALL DNs and single-DN variants of Sent and In prep. also
            // share a set each; the single-DN ones are narrowed afterwards.
            switch (m_CBQtyFilter.Text)
            {
                case ("Stock only"):
                    m_SqlListDelivery.m_ParamsSmartList = m_ParamsListStockOnly.SmartSqlList;
                    m_SqlListDelivery.Params = m_ParamsListStockOnly.SqlList;
                    break;
                case ("Sent only (ALL DNs)"):
                case ("Sent only"):
                    m_SqlListDelivery.m_ParamsSmartList = m_ParamsListSentOnly.SmartSqlList;
                    m_SqlListDelivery.Params = m_ParamsListSentOnly.SqlList;
                    break;
                case ("In prep. only"):
                case ("In prep. only (ALL DNs)"):
                    m_SqlListDelivery.m_ParamsSmartList = m_ParamsListInPrep.SmartSqlList;
                    m_SqlListDelivery.Params = m_ParamsListInPrep.SqlList;
                    break;
                case ("Supplied by MFR"):
                    m_SqlListDelivery.m_ParamsSmartList = m_ParamsListSuppliedByMfr.SmartSqlList;
                    m_SqlListDelivery.Params = m_ParamsListSuppliedByMfr.SqlList;
                    break;
                case ("Synthesis"):
                case ("Remaining"):
                case ("To return"):
                    m_SqlListDelivery.m_ParamsSmartList = m_ParamsListSynthesis.SmartSqlList;
                    m_SqlListDelivery.Params = m_ParamsListSynthesis.SqlList;
                    break;
                case ("All"):
                    m_SqlListDelivery.m_ParamsSmartList = m_ParamsListAll.SmartSqlList;
                    m_SqlListDelivery.Params = m_ParamsListAll.SqlList;
                    break;
                case ("Returned"):
                    m_SqlListDelivery.m_ParamsSmartList = m_ParamsListReturned.SmartSqlList;
                    m_SqlListDelivery.Params = m_ParamsListReturned.SqlList;
                    break;
                default:
                    MessageBox.Show($"Error switch for Qty list (ManufacturingOrder.cs at line {lineNumber})", "Error", 
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
            }

            var l_request = MySQLRequestCreator.SelectInMultitable(m_SqlListDelivery.Params);
            // String.Replace puts the criteria after every WHERE in the request and joins it to
            // the existing conditions with AND.
            if (x_strConditionCriteria != "" && !x_bCondOnDataTableCriteria)
            {
                l_request = l_request.Replace("WHERE", "WHERE " + x_strConditionCriteria + " AND ").TrimEnd(new char[] { 'D', 'N', 'A' });
            }
            l_request = ManageSpecialChar(l_request);

            // Single-DN views restrict the BL table's DN N° to the selected DN. With no DN
            // selected, the error marker text is used as the value.
            if (m_CBQtyFilter.Text == "Sent only" ||      m_CBQtyFilter.Text == "In prep. only")
            {
                l_request = l_request.Replace("WHERE", "WHERE " + MySQLRequestCreator.CreateCondition("BL", "DN N°", 
                    m_SqlListMfr.GetData("DN N°") == null ? "[Error no DN selected]" : m_SqlListMfr.GetData("DN N°"))
                    + " AND ").TrimEnd(new char[] { 'D', 'N', 'A' });
            }

            if (m_CBQtyFilter.Text == "Synthesis" || m_CBQtyFilter.Text == "Remaining" || m_CBQtyFilter.Text == "To return")
            {
                l_DataTable = createMfgOrderDataTable(l_request);
            }

            // CopyToDataTable throws on an empty row sequence, so Clone() returns an empty table
            // with the same columns instead. The same pattern repeats below.
            if (m_CBQtyFilter.Text == "Remaining")
            {
                l_DataTable = l_DataTable.Select(l_strCondRemain).Any() ?
                    l_DataTable.Select(l_strCondRemain).CopyToDataTable() : l_DataTable.Clone();
            }

            if (m_CBQtyFilter.Text == "To return")
            {
                if (!IsDNSent) // If DN not sent, clear returned datatable
                {
                    l_DataTable = l_DataTable.Clone();
                }
                else // to return is negative remaining => Take remaining at 0 (when minus) and push it in return potential qty
                {
                    // Keeps only parts whose remaining quantity is negative, that is more sent
                    // than required; for example 10 required with 12 sent gives -2.
                    l_DataTable = l_DataTable.Select(l_strCondRemainNeg).Any() ?
                    l_DataTable.Select(l_strCondRemainNeg).CopyToDataTable() : l_DataTable.Clone();
                    l_DataTable = ManageDataTable.ComputeSubstract(l_DataTable, "Remaining Qty to prepare", 0);
                }
            }

            // All starts from the plain request and merges the sent, in-prep and MFR-supplied
            // tables by key. The empty condition means those three queries take no extra filter.
            if (m_CBQtyFilter.Text == "All")
            {
                string condition = "";
                // Normally we should use x_strCondition and not "" in SendRequest but the  
                // stock level % is not convertible in pure SQL request => so we add stocklevel case in Synthesis datatable above
                // and then select then case in l_DataTable and not SQL like other cases
                l_DataTable = m_ConnectedDataBase.SendRequest(l_request, ManageDataBase.Access.Read);
                l_DataTable = ManageDataTable.ConvertToInt64(l_DataTable);
                l_DataTable.Merge(DataTableSent(condition), false, MissingSchemaAction.Add);
                l_DataTable.Merge(DataTableInPrep(condition), false, MissingSchemaAction.Add);
                l_DataTable.Merge(DataTableSupplied(condition), false, MissingSchemaAction.Add);
                l_DataTable = ManageDataTable.SetDefaultValue(l_DataTable);
            }

            // Stock only, Sent, In prep., Supplied by MFR and Returned views come straight from
            // the expanded request.
            if (l_DataTable == null)
            {
                l_DataTable = m_ConnectedDataBase.SendRequest(l_request, ManageDataBase.Access.Read);
            }

            // Conditions written for SQL are rewritten into DataTable expression syntax. The Stock
            // table prefix is removed, and the '0'/'1' comparisons on On Order and Reserved become
            // false/true.
            if (x_strCondition != "")
            {
                string l_strFinalCondition = x_strCondition.Replace("Stock`.`", "");
                l_strFinalCondition = l_strFinalCondition.Replace("`On Order`='0'", " `On Order`=false");
                l_strFinalCondition = l_strFinalCondition.Replace("`On Order`='1'", " `On Order`=true");
                l_strFinalCondition = l_strFinalCondition.Replace("`Reserved`='0'", " `Reserved`=false");
                l_strFinalCondition = l_strFinalCondition.Replace("`Reserved`='1'", " `Reserved`=true");

                // If Select throws, the table stays unfiltered and a message is shown instead.
                try //Can have problem when l_strFinalCondition's filter refer to any header of database
                {
                    l_DataTable = l_DataTable.Select(l_strFinalCondition).Any() ?
                        l_DataTable.Select(l_strFinalCondition).CopyToDataTable() : l_DataTable.Clone();
                }
                catch (Exception e)
                {
                    MessageBox.Show($"Stock list error (ManufacturingOrder.cs at line {lineNumber}) in SQL condition : {e.Message}", 
                        "SQL request error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }

            if (x_strConditionCriteria != "" && x_bCondOnDataTableCriteria)
            {
                // Location criteria apply to the DataTable, where Cabinet/Shelf is renamed to the
                // Location column name.
                string l_strFinalCondition = x_strConditionCriteria.Replace("Stock`.`", "");
                l_strFinalCondition = l_strFinalCondition.Replace("`Cabinet/Shelf`", " `Location`");

                try //Can have problem when l_strFinalCondition's filter refer to any header of database
                {
                    l_DataTable = l_DataTable.Select(l_strFinalCondition).Any() ?
                        l_DataTable.Select(l_strFinalCondition).CopyToDataTable() : l_DataTable.Clone();
                }
                catch (Exception e)
                {
                    MessageBox.Show($"Criteria list error (ManufacturingOrder.cs at line {lineNumber}) in SQL condition : {e.Message}",
                        "SQL request error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }

            // Each flagged SC_PN becomes an extra row with only Description filled. The key is
            // dropped and Part Number allowed to be null first, because those rows carry no part
            // number.
            if (m_astrWrongSC_PN.Length != 0 && (m_CBQtyFilter.Text.ToUpper() == "All".ToUpper() || m_CBQtyFilter.Text.ToUpper() == "Stock only".ToUpper()))
            {
                l_DataTable.PrimaryKey = null;
                l_DataTable.Columns["Part Number"].AllowDBNull = true;

                for (int indexErrorSC_PN = 0; indexErrorSC_PN < m_astrWrongSC_PN.Length; indexErrorSC_PN++)
                {
                    l_DataTable.Rows.Add();
                    SafeActionColumn(() =>
                    {
                        l_DataTable.Rows[l_DataTable.Rows.Count - 1]["Description"] = m_astrWrongSC_PN[indexErrorSC_PN];
                    });
                }
            }

            switch (m_CBQtyFilter.Text)
            {
                case ("To return"):
                    // The rename comes after all the filtering above, which still uses the old
                    // name. The PotentialReturned property reads the new name.
                    l_DataTable.Columns["Remaining Qty to prepare"].ColumnName = "Potential returned Qty";
                    break;
            }

            // Rows without a positive Required Qty are removed in every view before display.
            l_DataTable = l_DataTable.Select("`Required Qty` > 0").Any() ?
                l_DataTable.Select("`Required Qty` > 0").CopyToDataTable() : l_DataTable.Clone();
            RefreshList(l_DataTable);
            Utils.DefaultCursor();
        }

        /// <summary>
        /// Snapshot of the three checkbox states and the two criteria texts. It goes to ManageStock
        /// both for the stock sums in createMfgOrderDataTable and for the extra condition in
        /// UpdateFilter.
        /// </summary>
        internal ManageStock.ExtraFilter getExtraFilter()
        {
            ManageStock.ExtraFilter l_newFilter = new ManageStock.ExtraFilter
            {
                m_onOrder = m_CheckBoxOnOrder.CheckState,
                m_onOrderCriteria = m_txtOnOrderCriteria.Text,
                m_reserved = m_CheckBoxReserved.CheckState,
                m_reservedCriteria = m_txtReservedCriteria.Text,
                m_paterNoster = m_CheckBoxPaterNoster.CheckState
            };

            return l_newFilter; 
        }

        /// <summary>
        /// Update the user's filter
        /// </summary>
        /// <param name="x_keepRow">Keep the current row</param>
        private void UpdateFilter(bool x_keepRow = false, [CallerLineNumber] int lineNumber = 0)
        {
            int l_iOldSelectedRow = m_SqlListDelivery.CurrentRowSelect;
            int l_iOldTotalRow = m_SqlListDelivery.TotalRow;

            float l_fStockPercent = 0;
            // A stock level that does not convert to a number is replaced by "0" in the box, and
            // the level stays 0.
            if (m_CBFilter.Text.Contains("Stock Level"))
            {
                try
                {
                    l_fStockPercent = Convert.ToSingle(m_txtStockLevel.Text);
                }
                catch
                {
                    m_txtStockLevel.Text = "0";
                }
            }
            
            string l_CriteriaFilter = "";
            bool l_OnDataTable = true;

            // m_userFilter is reset to the criteria condition on every call, so text from an
            // earlier call never piles up.
            switch (m_CBCriteria.Text)
            {
                case "Part Number":
                    if (m_TBCriteria.Text != "")
                        l_CriteriaFilter = MySQLRequestCreator.CreateCondition(new Condition() {
                            Table = "PartNumber",
                            Restriction = "Part Number=" + m_TBCriteria.Text
                        });
                    // Part Number and Description conditions are inserted into the SQL request
                    // itself.
                    l_OnDataTable = false;
                    m_userFilter = l_CriteriaFilter;
                    break;
                case "Description":
                    if (m_TBCriteria.Text != "")
                        l_CriteriaFilter = MySQLRequestCreator.CreateCondition(new Condition() {
                            Table = "PartNumber",
                            Restriction = "Short Description=" + m_TBCriteria.Text
                        });
                    l_OnDataTable = false;
                    m_userFilter = l_CriteriaFilter;
                    break;
                case "Location":
                    if (m_TBCriteria.Text != "")
                        l_CriteriaFilter = MySQLRequestCreator.CreateCondition(new Condition() {
                            Table = "", // look for location in stock
                            Restriction = "Location=" + m_TBCriteria.Text
                        });
                    // Location is applied later on the DataTable, in UpdateSqlList.
                    l_OnDataTable = true;
                    m_userFilter = l_CriteriaFilter;
                    break;
                default:
                    MessageBox.Show($"Error Criteria List (ManufacturingOrder.cs at line {lineNumber}).\nCan't export the list", "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    break;
            }

            string l_FilterCond = "";
            string l_LogicFilter = "";
            switch (m_CBFilter.Text)
            {
                case ("Qty KO"):
                    // Qty KO means the quantity still to prepare exceeds the stock. Example:
                    // Required 10, prepared 3, stock 5 gives 7 > 5.
                    l_FilterCond = "(`Required Qty`-`In prep/Sent Qty`)>`Stock Qty`";
                    l_LogicFilter = "Qty KO";
                    break;
                case ("Qty OK"):
                    l_FilterCond = "(`Required Qty`-`In prep/Sent Qty`)<=`Stock Qty`";
                    l_LogicFilter = "Qty OK";
                    break;
                default:
                    // Percentage level: a level of 20 gives the factor 0.8. Required 10, prepared
                    // 0 and stock 12 is then KO, because 10 > 9.6. InvariantCulture keeps a dot as
                    // the decimal separator in the expression whatever the locale.
                    if (m_CBFilter.Text.Contains("Stock Level KO %"))
                    {
                        l_FilterCond = "(`Required Qty`-`In prep/Sent Qty`)" +
                            $">{((100.0f - l_fStockPercent) / 100).ToString(System.Globalization.CultureInfo.InvariantCulture)}*`Stock Qty`";
                        l_LogicFilter = "Stock Level KO > " + m_txtStockLevel.Text + "%";
                        break;
                    }
                    break;
            }
            // Absolute level: a level of 5 with Required 10, prepared 0 and stock 12 gives 10-12-0
            // = -2 > -5, so the part is KO. The stock covers the need by fewer than 5 pieces.
            if (m_CBFilter.Text.Contains("Stock Level KO") && !m_CBFilter.Text.Contains("Stock Level KO %"))
            {
                l_FilterCond = $"(`Required Qty`-`Stock Qty`-`In prep/Sent Qty`)>'-{l_fStockPercent}'";
                l_LogicFilter = "Stock Level KO > " + m_txtStockLevel.Text;
            }

            // With neither criteria nor stock filter set, l_LogicFilter is empty and m_userFilter
            // stays empty at this point.
            if (m_userFilter != "")
                m_userFilter += " AND " + l_LogicFilter;
            else
                m_userFilter = l_LogicFilter;

            // CreateExtraCondition can fill l_additionalCondition and also return its own text.
            // Both are joined and bracketed as one group.
            var l_additionalCondition = new List<Condition>();

            string l_extraCondition = m_StockManagement.CreateExtraCondition(l_additionalCondition, getExtraFilter());

            string l_overallExtraCondition = MySQLRequestCreator.CreateCondition(l_additionalCondition.ToArray(), true) + l_extraCondition;
            if (l_overallExtraCondition != "") l_overallExtraCondition = " (" + l_overallExtraCondition + ") ";

            // Only Stock only and All add the checkbox condition to the table filter. Remaining
            // and Synthesis already pass the checkboxes to SumStockPN in createMfgOrderDataTable,
            // so for them only the readable text is extended.
            if (m_CBQtyFilter.Text == "Stock only" ||
                m_CBQtyFilter.Text == "All")
            {
                if (l_FilterCond != "" && l_overallExtraCondition != "")
                {
                    l_FilterCond += " AND ";
                    m_userFilter += " AND ";
                }
                l_FilterCond += l_overallExtraCondition;
                m_userFilter += l_overallExtraCondition;
            }
            else if (m_CBQtyFilter.Text == "Remaining" || 
                m_CBQtyFilter.Text == "Synthesis")
            {
                // Override l_FilterCond because condition always null there !
                if (l_FilterCond != "" && l_overallExtraCondition != "")
                    m_userFilter += " AND ";
                m_userFilter += l_overallExtraCondition;
            }

            // Resets the get PN / clear filter toggle when the user has emptied the criteria box
            // by hand.
            if (m_TSearchMode == SearchMode.ClearFilter && m_TBCriteria.Text == "")
            {
                m_TSearchMode = SearchMode.SearchPN;
                m_BtnAreaBottom.ChangeText(m_ActMfrOrder.IndexButtonGetPNClearFilter, "get PN(S+DClic)");
            }

            // With no condition at all, UpdateSqlList runs with its defaults and applies no
            // Select.
            if (l_FilterCond != "" || l_CriteriaFilter != "") 
                UpdateSqlList(l_FilterCond, l_CriteriaFilter, l_OnDataTable);
            else
                UpdateSqlList();
            if (x_keepRow) m_SqlListDelivery.GoToRow(l_iOldSelectedRow + (m_SqlListDelivery.TotalRow - l_iOldTotalRow), true);
        }

        /// <summary>
        /// Manage specific char for request
        /// </summary>
        /// <param name="x_strRequest"></param>
        /// <returns></returns>
        private string ManageSpecialChar(string x_strRequest)
        {
            string l_returnedValue = x_strRequest;

            int l_iCurrentPCBQty = 0;
            if (String.IsNullOrEmpty(m_SqlListMfr.GetData("DN N°")) || m_SqlListMfr.GetData("Type") == "PCB")
            {
                m_SqlListDelivery.Enabled = false;
            }
            else
            {
                l_iCurrentPCBQty = Convert.ToInt32(m_SqlListMfr.GetData("Boards Qty"));
                m_SqlListDelivery.Enabled = true;
            }
            // The marker becomes the board quantity followed by *, with or without a backquote
            // before it. With Boards Qty 5, "$CurrentPCBQty`Qty`" becomes "5*`Qty`". With no DN
            // selected, or a PCB row, the multiplier is 0.
            l_returnedValue = l_returnedValue.Replace("`$CurrentPCBQty", l_iCurrentPCBQty.ToString() + "*");
            l_returnedValue = l_returnedValue.Replace("$CurrentPCBQty", l_iCurrentPCBQty.ToString() + "*");
            l_returnedValue = l_returnedValue.Replace("$CurrentPCB", PCBASelected);

            l_returnedValue = l_returnedValue.Replace("$SelectedMFGOrder", m_SqlListMfr.GetData("MFG Order"));

            //x in list depending the current selected MFG-Order
            l_returnedValue = l_returnedValue.Contains("$AllMFGOrder") ? SetConditionAllMFGorder(l_returnedValue) : l_returnedValue;
            // $AllDNSent must be expanded before $AllDN, because SetConditionAllDN replaces both
            // markers with the same list. Otherwise a $AllDNSent marker would receive the
            // unfiltered DN list.
            l_returnedValue = l_returnedValue.Contains("$AllDNSent") ? SetConditionAllDN(l_returnedValue, MySQLRequestCreator.CreateCondition(
                "BL", "Sent", "1")) : l_returnedValue;
            l_returnedValue = l_returnedValue.Contains("$AllDN") ? SetConditionAllDN(l_returnedValue, "") : l_returnedValue;

            return l_returnedValue;
        }

        /// <summary>
        /// Creat a condition with all MFR-Order available
        /// </summary>
        /// <param name="x_strRequest"></param>
        /// <returns></returns>
        private string SetConditionAllMFGorder(string x_strRequest)
        {
            string l_strNewCondition = "in(";
            string[] l_astrListColumn = m_SqlListMfr.GetColumn("MFG Order");
            l_strNewCondition += (l_astrListColumn == null) ? "'[Error no MFG Order Selected]'" : "";
            for (int i = 0; l_astrListColumn != null && i < l_astrListColumn.Length; i++)
            {
                l_strNewCondition += "'" + l_astrListColumn[i] + "'";
                if (i != l_astrListColumn.Length - 1)
                {
                    l_strNewCondition += ",";
                }
            }
            return x_strRequest.Replace("='$AllMFGOrder'", l_strNewCondition + ")");
        }

        /// <summary>
        /// Create a condition with all delivery-note available
        /// </summary>
        /// <param name="x_strRequest"></param>
        /// <param name="x_strCondition"></param>
        /// <returns></returns>
        private string SetConditionAllDN(string x_strRequest, string x_strCondition)
        {
            string l_strNewCondition = "in(";
            string[] l_astrListColumn = SelectedMFGOrder == null ? new string[0] : m_RequestSimplifier.GetDNFromMfgOrder(SelectedMFGOrder, x_strCondition);
            l_strNewCondition += (l_astrListColumn.Length == 0) ? "'[Error no DN Selected]'" : "";
            for (int i = 0; i < l_astrListColumn.Length; i++)
            {
                l_strNewCondition += "'" + l_astrListColumn[i] + "'";
                if (i != l_astrListColumn.Length - 1)
                {
                    l_strNewCondition += ",";
                }
            }
            x_strRequest = x_strRequest.Replace("='$AllDNSent'", l_strNewCondition + ")");
            x_strRequest = x_strRequest.Replace("='$AllDN'", l_strNewCondition + ")");
            return x_strRequest;
        }

        /// <summary>
        /// Runs the sent-only parameters with the same placeholder expansion, and converts the
        /// result with ConvertToInt64 like the other tables merged into the All view.
        /// </summary>
        private DataTable DataTableSent(string x_condition = "")
        {
            DataTable l_DataTableSent = null;

            string request = MySQLRequestCreator.SelectInMultitable(m_ParamsListSentOnly.SqlList);

            if (x_condition != "") request = request.Replace("WHERE", "WHERE " + x_condition + " AND ").TrimEnd(new char[] { 'D', 'N', 'A' });
            request = ManageSpecialChar(request);
            l_DataTableSent = m_ConnectedDataBase.SendRequest(request, ManageDataBase.Access.Read);
            return ManageDataTable.ConvertToInt64(l_DataTableSent);
        }

        /// <summary>
        /// Same as DataTableSent, using the in-prep parameters.
        /// </summary>
        private DataTable DataTableInPrep(string x_condition)
        {
            DataTable l_DataTableInPrep = null;

            var request = MySQLRequestCreator.SelectInMultitable(m_ParamsListInPrep.SqlList);

            if (x_condition != "") request = request.Replace("WHERE", "WHERE " + x_condition + " AND ").TrimEnd(new char[] { 'D', 'N', 'A' });
            request = ManageSpecialChar(request);
            l_DataTableInPrep = m_ConnectedDataBase.SendRequest(request, ManageDataBase.Access.Read);
            return ManageDataTable.ConvertToInt64(l_DataTableInPrep);
        }

        /// <summary>
        /// Same as DataTableSent, using the supplied-by-MFR parameters.
        /// </summary>
        private DataTable DataTableSupplied(string x_condition)
        {
            DataTable l_DataTableSupplied = null;

            var request = MySQLRequestCreator.SelectInMultitable(m_ParamsListSuppliedByMfr.SqlList);

            if (x_condition != "") request = request.Replace("WHERE", "WHERE " + x_condition + " AND ").TrimEnd(new char[] { 'D', 'N', 'A' });
            request = ManageSpecialChar(request);
            l_DataTableSupplied = m_ConnectedDataBase.SendRequest(request, ManageDataBase.Access.Read);
            return ManageDataTable.ConvertToInt64(l_DataTableSupplied);
        }

        /// <summary>
        /// Export the current dgv data list
        /// </summary>
        public void ExportCurrentTable([CallerLineNumber] int lineNumber = 0)
        {
            ExportExcel l_ExportExcelParams = null;
            DataTable l_DataTableToExport = m_SqlListDelivery.CurrentDataTable.Copy();
            Dictionary<string, string> l_exportParamsOverwrite = IniDictionnaryWildChar();
            string l_strFilename = "Error";

            switch (m_CBQtyFilter.Text)
            {
                case ("Stock only"):
                    AddColumnIndex(l_DataTableToExport);
                    AddEmptyColumn(l_DataTableToExport, "Left Qty", 7);
                    l_ExportExcelParams = Utils.ChangeExcelParam(m_ExcelParamsStockOnly, l_exportParamsOverwrite);
                    l_strFilename = PCBASelected + "_Stock_ODR" + SelectedMFGOrder;
                    SafeActionColumn(l_DataTableToExport, "Remaining Stock Qty", () =>
                    {
                        l_DataTableToExport.Columns.Remove("Remaining Stock Qty");
                    });
                    break;
                case ("Sent only (ALL DNs)"):
                    AddColumnIndex(l_DataTableToExport);
                    // The shared In prep/Sent Qty column is renamed to the meaning it has in this
                    // view.
                    l_DataTableToExport.Columns["In prep/Sent Qty"].ColumnName = "Sent Qty";
                    l_ExportExcelParams = Utils.ChangeExcelParam(m_ExcelParamsSentOnly, l_exportParamsOverwrite);
                    l_strFilename = PCBASelected + "_Stock_Sent_ODR" + SelectedMFGOrder;
                    break;
                case ("Sent only"):
                    AddColumnIndex(l_DataTableToExport);
                    l_DataTableToExport.Columns["In prep/Sent Qty"].ColumnName = "Sent Qty";
                    l_ExportExcelParams = Utils.ChangeExcelParam(m_ExcelParamsSentOnly, l_exportParamsOverwrite);
                    // Single-DN exports overwrite entry [5, 2] of the title text with the DN
                    // number and its remark.
                    l_ExportExcelParams.TitleText[5, 2] = "Prepared PN for the DN N°" + SelectedDN + " only (" + SelectedDNRemark + ")";
                    l_strFilename = PCBASelected + "_Stock_Sent_DN" + SelectedDN;
                    break;
                case ("In prep. only (ALL DNs)"):
                    AddColumnIndex(l_DataTableToExport);
                    l_DataTableToExport.Columns["In prep/Sent Qty"].ColumnName = "In prep. Qty";
                    l_ExportExcelParams = Utils.ChangeExcelParam(m_ExcelParamsInPrep, l_exportParamsOverwrite);
                    l_strFilename = PCBASelected + "_Stock_Prep_ODR" + SelectedMFGOrder;
                    break;
                case ("In prep. only"):
                    AddColumnIndex(l_DataTableToExport);
                    l_DataTableToExport.Columns["In prep/Sent Qty"].ColumnName = "In prep. Qty";
                    l_ExportExcelParams = Utils.ChangeExcelParam(m_ExcelParamsInPrep, l_exportParamsOverwrite);
                    l_ExportExcelParams.TitleText[5, 2] = "Prepared PN for the DN N°" + SelectedDN + " only (" + SelectedDNRemark + ")";
                    l_strFilename = PCBASelected + "_Stock_Prep_DN" + SelectedDN;
                    break;
                case ("Supplied by MFR"):
                    AddColumnIndex(l_DataTableToExport);
                    l_DataTableToExport.Columns["In prep/Sent Qty"].ColumnName = "MFR supplied Qty";
                    l_ExportExcelParams = Utils.ChangeExcelParam(m_ExcelParamsSuppliedByMfr, l_exportParamsOverwrite);
                    l_strFilename = PCBASelected + "_Stock_Supplied_MFR_ODR" + SelectedMFGOrder;
                    break;
                case ("Synthesis"):
                    l_ExportExcelParams = Utils.ChangeExcelParam(m_ExcelParamsSynthesis, l_exportParamsOverwrite);
                    l_strFilename = PCBASelected + "_Stock_Synth_ODR" + SelectedMFGOrder;
                    SafeActionColumn(l_DataTableToExport, "N°", () =>
                    {
                        l_DataTableToExport.Columns.Remove("N°");
                    });
                    break;
                case ("Remaining"):
                    l_ExportExcelParams = Utils.ChangeExcelParam(m_ExcelParamsRemaining, l_exportParamsOverwrite);
                    l_strFilename = PCBASelected + "_Stock_Remain_ODR" + SelectedMFGOrder;
                    SafeActionColumn(l_DataTableToExport, "N°", () =>
                    {
                        l_DataTableToExport.Columns.Remove("N°");
                    });
                    break;
                case ("To return"):
                    l_DataTableToExport.Columns["In prep/Sent Qty"].ColumnName = "In Sent Qty";
                    l_ExportExcelParams = Utils.ChangeExcelParam(m_ExcelParamsToReturn, l_exportParamsOverwrite);
                    l_strFilename = PCBASelected + "_Stock_Return_ODR" + SelectedMFGOrder;
                    SafeActionColumn(l_DataTableToExport, "N°", () =>
                    {
                        l_DataTableToExport.Columns.Remove("N°");
                    });
                    break;
                case ("All"):
                    AddColumnIndex(l_DataTableToExport);
                    AddEmptyColumn(l_DataTableToExport, "Left Qty", 8);
                    l_ExportExcelParams = Utils.ChangeExcelParam(m_ExcelParamsAll, l_exportParamsOverwrite);
                    l_strFilename = PCBASelected + "_Stock_All_ODR" + SelectedMFGOrder;
                    break;
                case ("Returned"):
                    AddColumnIndex(l_DataTableToExport);
                    l_ExportExcelParams = Utils.ChangeExcelParam(m_ExcelParamsReturned, l_exportParamsOverwrite);
                    l_strFilename = PCBASelected + "_Stock_Returned_ODR" + SelectedMFGOrder;
                    break;
                default:
                    MessageBox.Show($"Error Qty List (ManufacturingOrder.cs at line {lineNumber}).\nCan't export the list", "Error", 
                        MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    break;
            }

            // Nothing is written when the view fell to the default case. An empty displayed list
            // shows a message instead of exporting.
            if (l_ExportExcelParams != null)
            {
                if (m_SqlListDelivery.CurrentDataTable.Rows.Count > 0)
                {
                    // Trailing backslashes are trimmed from the PCBA path before \Stock\ is added,
                    // so the path gets exactly one separator there.
                    ManageStock.ExportTable(l_DataTableToExport.Select(null, "Part Number").Any() ? 
                        l_DataTableToExport.Select(null, "Part Number").CopyToDataTable() : l_DataTableToExport.Clone(),
                            l_ExportExcelParams, (m_RequestSimplifier.PathPCBA(PCBASelected)).TrimEnd(new char[] { '\\' }) + "\\Stock\\", true, l_strFilename, true);
                }
                else
                {
                    MessageBox.Show("Nothing to export...", "Export list empty", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// Each entry sets all seven bottom buttons for one view. Delete is allowed only for an
        /// unsent selected DN in All and In prep. views. The two check buttons follow the DN's ToPT
        /// flag. Return needs a sent DN in Sent and To return views. MFR import and set follow an
        /// unsent selected DN in Remaining and Synthesis.
        /// </summary>
        private void InitDictionnaryEnableButton()
        {
            m_DictionnaryEnBtn = new Dictionary<string, Action>
            {
                { "All", () =>
                {
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonDeletePreparedPN, IsDNNotSentAndSelected);
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonCheckPreparedPN, IsDNNotSentAndSelected && !IsDNToPT);
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonCheckPTPN, IsDNNotSentAndSelected && IsDNToPT);
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonSetResetMFRSupply, false);
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonReturnPN, false);
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonImportMFRSupply, false);
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonExportMFRSupply, false);
                } },
                { "Stock only", () =>
                {
                    // Stock only allows the check buttons but never deletion of prepared part
                    // numbers.
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonDeletePreparedPN, false);
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonCheckPreparedPN, IsDNNotSentAndSelected && !IsDNToPT);
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonCheckPTPN, IsDNNotSentAndSelected && IsDNToPT);
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonSetResetMFRSupply, false);
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonReturnPN, false);
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonImportMFRSupply, false);
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonExportMFRSupply, false);
                } },
                { "Sent only (ALL DNs)", () =>
                {
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonDeletePreparedPN, false);
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonCheckPreparedPN, false);
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonCheckPTPN, false);
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonSetResetMFRSupply, false);
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonReturnPN, IsDNSent);
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonImportMFRSupply, false);
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonExportMFRSupply, false);
                } },
                { "Sent only", () =>
                {
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonDeletePreparedPN, false);
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonCheckPreparedPN, false);
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonCheckPTPN, false);
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonSetResetMFRSupply, false);
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonReturnPN, IsDNSent);
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonImportMFRSupply, false);
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonExportMFRSupply, false);
                } },
                { "In prep. only (ALL DNs)", () =>
                {
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonDeletePreparedPN, IsDNNotSentAndSelected);
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonCheckPreparedPN, IsDNNotSentAndSelected && !IsDNToPT);
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonCheckPTPN, IsDNNotSentAndSelected && IsDNToPT);
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonSetResetMFRSupply, false);
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonReturnPN, false);
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonImportMFRSupply, false);
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonExportMFRSupply, false);
                } },
                { "In prep. only", () =>
                {
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonDeletePreparedPN, IsDNNotSentAndSelected);
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonCheckPreparedPN, IsDNNotSentAndSelected && !IsDNToPT);
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonCheckPTPN, IsDNNotSentAndSelected && IsDNToPT);
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonSetResetMFRSupply, false);
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonReturnPN, false);
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonImportMFRSupply, false);
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonExportMFRSupply, false);
                } },
                { "Supplied by MFR", () =>
                {
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonDeletePreparedPN, false);
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonCheckPreparedPN, false);
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonCheckPTPN, false);
                    // Supplied by MFR always enables Set/Reset and Export, while Import still
                    // needs an unsent selected DN.
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonSetResetMFRSupply, true);
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonReturnPN, false);
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonImportMFRSupply, IsDNNotSentAndSelected);
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonExportMFRSupply, true);
                } },
                { "Remaining", () =>
                {
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonDeletePreparedPN, false);
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonCheckPreparedPN, IsDNNotSentAndSelected && !IsDNToPT);
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonCheckPTPN,       IsDNNotSentAndSelected && IsDNToPT);
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonSetResetMFRSupply, IsDNNotSentAndSelected);
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonReturnPN, false);
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonImportMFRSupply, IsDNNotSentAndSelected);
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonExportMFRSupply, true);
                } },
                { "Synthesis", () =>
                {
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonDeletePreparedPN, false);
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonCheckPreparedPN, IsDNNotSentAndSelected && !IsDNToPT);
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonCheckPTPN, IsDNNotSentAndSelected && IsDNToPT);
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonSetResetMFRSupply, IsDNNotSentAndSelected);
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonReturnPN, false);
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonImportMFRSupply, IsDNNotSentAndSelected);
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonExportMFRSupply, true);
                } },
                { "To return", () =>
                {
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonDeletePreparedPN, false);
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonCheckPreparedPN, false);
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonCheckPTPN, false);
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonSetResetMFRSupply, false);
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonReturnPN, IsDNSent);
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonImportMFRSupply, false);
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonExportMFRSupply, false);
                } },
                { "Returned", () =>
                {
                    // Returned is read-only: every bottom button is disabled.
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonDeletePreparedPN, false);
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonCheckPreparedPN, false);
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonCheckPTPN, false);
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonSetResetMFRSupply, false);
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonReturnPN, false);
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonImportMFRSupply, false);
                    m_BtnAreaBottom.EnableButton(m_ActMfrOrder.IndexButtonExportMFRSupply, false);
                } }
            };
        }

        /// <summary>
        /// A filter text with no entry leaves the buttons as they were.
        /// </summary>
        private void UpdateEnableButton()
        {
            if (m_DictionnaryEnBtn.ContainsKey(m_CBQtyFilter.Text))
                m_DictionnaryEnBtn[m_CBQtyFilter.Text]();
        }

        /// <summary>
        /// Dictionnary with wild chars for export file
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, string> IniDictionnaryWildChar()
        {
            Dictionary<string, string> d = new Dictionary<string, string>();
            d.Add("$MFGName", m_SqlListMfr.GetData("MFG Name"));
            d.Add("$AssemblyType", m_SqlListMfr.GetData("Type"));
            d.Add("$PCBQuantity", m_SqlListMfr.GetData("Boards Qty"));
            d.Add("$MFGOrder", SelectedMFGOrder);
            d.Add("$PCBDesc", m_RequestSimplifier.DataPCBA(PCBASelected, "Description"));
            d.Add("$CurrentPCB", PCBASelected);
            d.Add("$DNN°", SelectedDN);
            d.Add("$Remark", SelectedDNRemark);
            d.Add("$UserFilter", m_userFilter);
            d.Add("$Date", Tools.Global.CurrentDate);
            return d;
        }
        #endregion Function
        /// <summary>
        /// Clear or fill the filter
        /// </summary>
        public void FastSearchPN()
        {
            switch (m_TSearchMode)
            {
                case SearchMode.SearchPN:
                    m_TBCriteria.Text = m_SqlListDelivery.GetData("Part Number");
                    m_CBCriteria.Text = "Part Number";
                    m_BtnAreaBottom.ChangeText(m_ActMfrOrder.IndexButtonGetPNClearFilter, "Clear filter (S+DClic)");
                    m_TSearchMode = SearchMode.ClearFilter;
                    break;
                case SearchMode.ClearFilter:
                    m_TBCriteria.Text = "";
                    m_BtnAreaBottom.ChangeText(m_ActMfrOrder.IndexButtonGetPNClearFilter, "get PN (S+DClic)");
                    m_TSearchMode = SearchMode.SearchPN;
                    break;
            }
            UpdateFilter();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Releases designer-owned components only on an explicit Dispose, then lets the base
            // form clean up.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Creates the controls and sets their initial look. ResizeComponents later replaces most
        /// positions. The three filter checkboxes are three-state, and Pater Noster starts
        /// Indeterminate.
        /// </summary>
        private void InitializeComponent()
        {
            Tools.ActionSQlList actionSQlList1 = new Tools.ActionSQlList();
            Tools.ActionSQlList actionSQlList2 = new Tools.ActionSQlList();
            this.m_lbTitleSqlListMfr = new System.Windows.Forms.Label();
            this.m_lbTitlePCBA = new System.Windows.Forms.Label();
            this.m_lbTitle = new System.Windows.Forms.Label();
            this.m_lbQtyFilter = new System.Windows.Forms.Label();
            this.m_CBQtyFilter = new System.Windows.Forms.ComboBox();
            this.m_lbFilter = new System.Windows.Forms.Label();
            this.m_lbCriteria = new System.Windows.Forms.Label();
            this.m_TBCriteria = new System.Windows.Forms.TextBox();
            this.m_CBFilter = new System.Windows.Forms.ComboBox();
            this.m_PanelBtnArea = new System.Windows.Forms.Panel();
            this.m_PanelBtnRight = new System.Windows.Forms.Panel();
            this.m_PanelBottom = new System.Windows.Forms.Panel();
            this.m_SqlListDelivery = new GUI.SmartSqlList();
            this.m_SqlListMfr = new GUI.SqlList();
            this.m_CheckBoxOnOrder = new System.Windows.Forms.CheckBox();
            this.m_CheckBoxReserved = new System.Windows.Forms.CheckBox();
            this.m_lbPCBAforPotReturn = new System.Windows.Forms.Label();
            this.m_txtPCBAforPotReturn = new System.Windows.Forms.TextBox();
            this.m_txtOnOrderCriteria = new System.Windows.Forms.TextBox();
            this.m_txtReservedCriteria = new System.Windows.Forms.TextBox();
            this.m_CheckBoxPaterNoster = new System.Windows.Forms.CheckBox();
            this.m_txtMultiBOMPCBA = new System.Windows.Forms.TextBox();
            this.m_lbMultiBOMPCBA = new System.Windows.Forms.Label();
            this.m_CBCriteria = new System.Windows.Forms.ComboBox();
            this.m_lbCriteriaFilter = new System.Windows.Forms.Label();
            this.m_lbStockLevel = new System.Windows.Forms.Label();
            this.m_txtStockLevel = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // m_lbTitleSqlListMfr
            // 
            this.m_lbTitleSqlListMfr.AutoSize = true;
            this.m_lbTitleSqlListMfr.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbTitleSqlListMfr.Location = new System.Drawing.Point(75, 67);
            this.m_lbTitleSqlListMfr.Name = "m_lbTitleSqlListMfr";
            this.m_lbTitleSqlListMfr.Size = new System.Drawing.Size(302, 17);
            this.m_lbTitleSqlListMfr.TabIndex = 4;
            this.m_lbTitleSqlListMfr.Text = "Manufacturing Orders && Delivery Notes :";
            // 
            // m_lbTitlePCBA
            // 
            this.m_lbTitlePCBA.AutoSize = true;
            this.m_lbTitlePCBA.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbTitlePCBA.ForeColor = System.Drawing.Color.FromArgb(255, 192, 128);
            this.m_lbTitlePCBA.Location = new System.Drawing.Point(786, 15);
            this.m_lbTitlePCBA.Name = "m_lbTitlePCBA";
            this.m_lbTitlePCBA.Size = new System.Drawing.Size(141, 25);
            this.m_lbTitlePCBA.TabIndex = 1;
            this.m_lbTitlePCBA.Text = "Not initialized";
            // 
            // m_lbTitle
            // 
            this.m_lbTitle.AutoSize = true;
            this.m_lbTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.3F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbTitle.ForeColor = System.Drawing.Color.FromArgb(255, 128, 0);
            this.m_lbTitle.Location = new System.Drawing.Point(195, 8);
            this.m_lbTitle.Name = "m_lbTitle";
            this.m_lbTitle.Size = new System.Drawing.Size(585, 32);
            this.m_lbTitle.TabIndex = 0;
            this.m_lbTitle.Text = "MANUFACTURING ORDER & DN(s) PCBA :";
            // 
            // m_lbQtyFilter
            // 
            this.m_lbQtyFilter.AutoSize = true;
            this.m_lbQtyFilter.Location = new System.Drawing.Point(468, 299);
            this.m_lbQtyFilter.Name = "m_lbQtyFilter";
            this.m_lbQtyFilter.Size = new System.Drawing.Size(54, 13);
            this.m_lbQtyFilter.TabIndex = 12;
            this.m_lbQtyFilter.Text = "Qty filter : ";
            // 
            // m_CBQtyFilter
            // 
            this.m_CBQtyFilter.FormattingEnabled = true;
            this.m_CBQtyFilter.Location = new System.Drawing.Point(522, 295);
            this.m_CBQtyFilter.Name = "m_CBQtyFilter";
            this.m_CBQtyFilter.Size = new System.Drawing.Size(135, 21);
            this.m_CBQtyFilter.TabIndex = 13;
            // 
            // m_lbFilter
            // 
            this.m_lbFilter.AutoSize = true;
            this.m_lbFilter.Location = new System.Drawing.Point(453, 321);
            this.m_lbFilter.Name = "m_lbFilter";
            this.m_lbFilter.Size = new System.Drawing.Size(66, 13);
            this.m_lbFilter.TabIndex = 10;
            this.m_lbFilter.Text = "Stock filter : ";
            // 
            // m_lbCriteria
            // 
            this.m_lbCriteria.AutoSize = true;
            this.m_lbCriteria.Location = new System.Drawing.Point(12, 297);
            this.m_lbCriteria.Name = "m_lbCriteria";
            this.m_lbCriteria.Size = new System.Drawing.Size(45, 13);
            this.m_lbCriteria.TabIndex = 8;
            this.m_lbCriteria.Text = "Criteria :";
            // 
            // m_TBCriteria
            // 
            this.m_TBCriteria.Location = new System.Drawing.Point(63, 296);
            this.m_TBCriteria.Name = "m_TBCriteria";
            this.m_TBCriteria.Size = new System.Drawing.Size(187, 20);
            this.m_TBCriteria.TabIndex = 9;
            // 
            // m_CBFilter
            // 
            this.m_CBFilter.FormattingEnabled = true;
            this.m_CBFilter.ItemHeight = 13;
            this.m_CBFilter.Location = new System.Drawing.Point(522, 319);
            this.m_CBFilter.Name = "m_CBFilter";
            this.m_CBFilter.Size = new System.Drawing.Size(135, 21);
            this.m_CBFilter.TabIndex = 11;
            // 
            // m_PanelBtnArea
            // 
            this.m_PanelBtnArea.Location = new System.Drawing.Point(51, 215);
            this.m_PanelBtnArea.Name = "m_PanelBtnArea";
            this.m_PanelBtnArea.Size = new System.Drawing.Size(267, 46);
            this.m_PanelBtnArea.TabIndex = 6;
            // 
            // m_PanelBtnRight
            // 
            this.m_PanelBtnRight.Location = new System.Drawing.Point(390, 215);
            this.m_PanelBtnRight.Name = "m_PanelBtnRight";
            this.m_PanelBtnRight.Size = new System.Drawing.Size(267, 46);
            this.m_PanelBtnRight.TabIndex = 7;
            // 
            // m_PanelBottom
            // 
            this.m_PanelBottom.Location = new System.Drawing.Point(69, 614);
            this.m_PanelBottom.Name = "m_PanelBottom";
            this.m_PanelBottom.Size = new System.Drawing.Size(603, 95);
            this.m_PanelBottom.TabIndex = 15;
            // 
            // m_SqlListDelivery
            // 
            this.m_SqlListDelivery.ActionOnList = actionSQlList1;
            this.m_SqlListDelivery.ConnectedDataBase = null;
            this.m_SqlListDelivery.Desc = "PNs && locations";
            this.m_SqlListDelivery.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_SqlListDelivery.Location = new System.Drawing.Point(69, 368);
            this.m_SqlListDelivery.Margin = new System.Windows.Forms.Padding(2, 4, 2, 4);
            this.m_SqlListDelivery.Name = "m_SqlListDelivery";
            this.m_SqlListDelivery.Params = null;
            this.m_SqlListDelivery.RowSelection = true;
            this.m_SqlListDelivery.Size = new System.Drawing.Size(1059, 239);
            this.m_SqlListDelivery.TabIndex = 14;
            // 
            // m_SqlListMfr
            // 
            this.m_SqlListMfr.ActionOnList = actionSQlList2;
            this.m_SqlListMfr.ConnectedDataBase = null;
            this.m_SqlListMfr.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_SqlListMfr.Location = new System.Drawing.Point(78, 87);
            this.m_SqlListMfr.Margin = new System.Windows.Forms.Padding(2, 4, 2, 4);
            this.m_SqlListMfr.Name = "m_SqlListMfr";
            this.m_SqlListMfr.Params = null;
            this.m_SqlListMfr.RowSelection = true;
            this.m_SqlListMfr.Size = new System.Drawing.Size(1144, 102);
            this.m_SqlListMfr.TabIndex = 5;
            // 
            // m_CheckBoxOnOrder
            // 
            this.m_CheckBoxOnOrder.AutoSize = true;
            this.m_CheckBoxOnOrder.Location = new System.Drawing.Point(679, 298);
            this.m_CheckBoxOnOrder.Name = "m_CheckBoxOnOrder";
            this.m_CheckBoxOnOrder.Size = new System.Drawing.Size(69, 17);
            this.m_CheckBoxOnOrder.TabIndex = 17;
            this.m_CheckBoxOnOrder.Text = "On Order";
            this.m_CheckBoxOnOrder.ThreeState = true;
            this.m_CheckBoxOnOrder.UseVisualStyleBackColor = true;
            // 
            // m_CheckBoxReserved
            // 
            this.m_CheckBoxReserved.AutoSize = true;
            this.m_CheckBoxReserved.Location = new System.Drawing.Point(679, 321);
            this.m_CheckBoxReserved.Name = "m_CheckBoxReserved";
            this.m_CheckBoxReserved.Size = new System.Drawing.Size(72, 17);
            this.m_CheckBoxReserved.TabIndex = 20;
            this.m_CheckBoxReserved.Text = "Reserved";
            this.m_CheckBoxReserved.ThreeState = true;
            this.m_CheckBoxReserved.UseVisualStyleBackColor = true;
            // 
            // m_lbPCBAforPotReturn
            // 
            this.m_lbPCBAforPotReturn.AutoSize = true;
            this.m_lbPCBAforPotReturn.Location = new System.Drawing.Point(933, 299);
            this.m_lbPCBAforPotReturn.Name = "m_lbPCBAforPotReturn";
            this.m_lbPCBAforPotReturn.Size = new System.Drawing.Size(113, 13);
            this.m_lbPCBAforPotReturn.TabIndex = 18;
            this.m_lbPCBAforPotReturn.Text = "PCBA for Pot. Return :";
            this.m_lbPCBAforPotReturn.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_txtPCBAforPotReturn
            // 
            this.m_txtPCBAforPotReturn.Location = new System.Drawing.Point(1052, 297);
            this.m_txtPCBAforPotReturn.Name = "m_txtPCBAforPotReturn";
            this.m_txtPCBAforPotReturn.Size = new System.Drawing.Size(76, 20);
            this.m_txtPCBAforPotReturn.TabIndex = 19;
            // 
            // m_txtOnOrderCriteria
            // 
            this.m_txtOnOrderCriteria.Location = new System.Drawing.Point(754, 294);
            this.m_txtOnOrderCriteria.Name = "m_txtOnOrderCriteria";
            this.m_txtOnOrderCriteria.Size = new System.Drawing.Size(99, 20);
            this.m_txtOnOrderCriteria.TabIndex = 19;
            // 
            // m_txtReservedCriteria
            // 
            this.m_txtReservedCriteria.Location = new System.Drawing.Point(754, 319);
            this.m_txtReservedCriteria.Name = "m_txtReservedCriteria";
            this.m_txtReservedCriteria.Size = new System.Drawing.Size(99, 20);
            this.m_txtReservedCriteria.TabIndex = 19;
            // 
            // m_CheckBoxPaterNoster
            // 
            this.m_CheckBoxPaterNoster.AutoSize = true;
            this.m_CheckBoxPaterNoster.Checked = true;
            this.m_CheckBoxPaterNoster.CheckState = System.Windows.Forms.CheckState.Indeterminate;
            this.m_CheckBoxPaterNoster.Location = new System.Drawing.Point(679, 344);
            this.m_CheckBoxPaterNoster.Name = "m_CheckBoxPaterNoster";
            this.m_CheckBoxPaterNoster.Size = new System.Drawing.Size(85, 17);
            this.m_CheckBoxPaterNoster.TabIndex = 20;
            this.m_CheckBoxPaterNoster.Text = "Pater Noster";
            this.m_CheckBoxPaterNoster.ThreeState = true;
            this.m_CheckBoxPaterNoster.UseVisualStyleBackColor = true;
            // 
            // m_txtMultiBOMPCBA
            // 
            this.m_txtMultiBOMPCBA.Location = new System.Drawing.Point(1052, 318);
            this.m_txtMultiBOMPCBA.Name = "m_txtMultiBOMPCBA";
            this.m_txtMultiBOMPCBA.Size = new System.Drawing.Size(76, 20);
            this.m_txtMultiBOMPCBA.TabIndex = 21;
            // 
            // m_lbMultiBOMPCBA
            // 
            this.m_lbMultiBOMPCBA.AutoSize = true;
            this.m_lbMultiBOMPCBA.Location = new System.Drawing.Point(933, 321);
            this.m_lbMultiBOMPCBA.Name = "m_lbMultiBOMPCBA";
            this.m_lbMultiBOMPCBA.Size = new System.Drawing.Size(98, 13);
            this.m_lbMultiBOMPCBA.TabIndex = 18;
            this.m_lbMultiBOMPCBA.Text = "Multi-BOM PCBAs :";
            this.m_lbMultiBOMPCBA.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_CBCriteria
            // 
            this.m_CBCriteria.FormattingEnabled = true;
            this.m_CBCriteria.ItemHeight = 13;
            this.m_CBCriteria.Location = new System.Drawing.Point(305, 296);
            this.m_CBCriteria.Name = "m_CBCriteria";
            this.m_CBCriteria.Size = new System.Drawing.Size(135, 21);
            this.m_CBCriteria.TabIndex = 11;
            // 
            // m_lbCriteriaFilter
            // 
            this.m_lbCriteriaFilter.AutoSize = true;
            this.m_lbCriteriaFilter.Location = new System.Drawing.Point(261, 300);
            this.m_lbCriteriaFilter.Name = "m_lbCriteriaFilter";
            this.m_lbCriteriaFilter.Size = new System.Drawing.Size(38, 13);
            this.m_lbCriteriaFilter.TabIndex = 10;
            this.m_lbCriteriaFilter.Text = "Filter : ";
            // 
            // m_lbStockLevel
            // 
            this.m_lbStockLevel.AutoSize = true;
            this.m_lbStockLevel.Location = new System.Drawing.Point(453, 345);
            this.m_lbStockLevel.Name = "m_lbStockLevel";
            this.m_lbStockLevel.Size = new System.Drawing.Size(69, 13);
            this.m_lbStockLevel.TabIndex = 22;
            this.m_lbStockLevel.Text = "Stock level : ";
            // 
            // m_txtStockLevel
            // 
            this.m_txtStockLevel.Location = new System.Drawing.Point(522, 341);
            this.m_txtStockLevel.Name = "m_txtStockLevel";
            this.m_txtStockLevel.Size = new System.Drawing.Size(56, 20);
            this.m_txtStockLevel.TabIndex = 23;
            // 
            // ManufacturingOrder
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(1268, 742);
            this.Controls.Add(this.m_txtStockLevel);
            this.Controls.Add(this.m_lbStockLevel);
            this.Controls.Add(this.m_txtMultiBOMPCBA);
            this.Controls.Add(this.m_CheckBoxPaterNoster);
            this.Controls.Add(this.m_CheckBoxReserved);
            this.Controls.Add(this.m_txtReservedCriteria);
            this.Controls.Add(this.m_txtOnOrderCriteria);
            this.Controls.Add(this.m_txtPCBAforPotReturn);
            this.Controls.Add(this.m_lbMultiBOMPCBA);
            this.Controls.Add(this.m_lbPCBAforPotReturn);
            this.Controls.Add(this.m_CheckBoxOnOrder);
            this.Controls.Add(this.m_PanelBottom);
            this.Controls.Add(this.m_PanelBtnRight);
            this.Controls.Add(this.m_PanelBtnArea);
            this.Controls.Add(this.m_lbCriteriaFilter);
            this.Controls.Add(this.m_lbFilter);
            this.Controls.Add(this.m_lbCriteria);
            this.Controls.Add(this.m_TBCriteria);
            this.Controls.Add(this.m_CBCriteria);
            this.Controls.Add(this.m_CBFilter);
            this.Controls.Add(this.m_lbQtyFilter);
            this.Controls.Add(this.m_CBQtyFilter);
            this.Controls.Add(this.m_SqlListDelivery);
            this.Controls.Add(this.m_lbTitleSqlListMfr);
            this.Controls.Add(this.m_SqlListMfr);
            this.Controls.Add(this.m_lbTitlePCBA);
            this.Controls.Add(this.m_lbTitle);
            this.Name = "ManufacturingOrder";
            this.Text = "ManufacturingOrder";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
