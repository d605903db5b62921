/*
 * Lets the user pick a stock row for a part number and record how much of it goes into a
 * preparation (a BOMorder row) for a manufacturing order and DN, optionally through a potential
 * return or a PN-to-PT move. The constructor stores the context, builds two button areas from the
 * action object, loads the list through RefreshData and checks for an existing preparation with
 * GetPrep. Selection changes run InitValues, which fills the taken and remaining boxes; GetAll and
 * GetBackAll only change the taken box. UpdateStock then reads both boxes and writes Stock,
 * BOMorder and BOMorderPT rows depending on the DN status, the sign of the taken quantity, whether
 * a preparation is attached and the PT mode. m_iBOMorderID, m_iCurentStockInPrep, the warning
 * label and the two checkboxes carry the state shared by these methods.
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
    public partial class PNCheckBox : FormTemplate
    {
        #region Attributes
        /// <summary>
        /// The part number fills $CurrentPN in the list parameters and goes into every BOMorder and
        /// BOMorderPT row written; the MFG order selects the preparation in GetPrep and the PCBA
        /// for the unitary quantity; the DN is checked with IsDNSent before any write.
        /// </summary>
        private string m_strCurrentPartNumber;
        private string m_strCurrentMFGorder;
        private string m_strCurrentDN;

        // Ancestor variables
        private ManageDataBase m_ConnectedDataBase;

        // Buttons
        CreateButtonArea m_BtnAreaGet;
        /// <summary>
        /// RefreshData passes six enable flags to this area, and the constructor and the
        /// StockInPrep setter switch off its button at index 4.
        /// </summary>
        CreateButtonArea m_BtnAreaRight;

        // Others
        RequestSimplifier m_RequestSimplifier;
        /// <summary>
        /// In Pot. Return mode RefreshData filters the list on the MFGorder PCBA column equal to
        /// this value.
        /// </summary>
        string m_PCBAforPotReturn;
        /// <summary>
        /// RefreshData(true) copies one of these two parameter sets into the list according to the
        /// Pot. Return checkbox.
        /// </summary>
        private SqlListParameters m_ParamsListStock;
        private SqlListParameters m_ParamsListPotRet;
        /// <summary>
        /// -1 means no preparation is attached; UpdateStock inserts a new BOMorder row in that case
        /// and otherwise updates or deletes the row with this N°.
        /// </summary>
        private int m_iBOMorderID = -1;
        /// <summary>
        /// Delivered quantity of the attached preparation; UpdateStock adds the taken quantity to
        /// it, and GetBackAll negates it.
        /// </summary>
        private int m_iCurentStockInPrep = 0;
        #endregion

        #region Accessors
        /// <summary>
        /// SqlList result
        /// </summary>
        public SqlList SqlListStock
        {
            get { return m_SqlListStock; }
        }

        /// <summary>
        /// Additional filter structure
        /// </summary>
        public ManageStock.ExtraFilter ExtraFilter { get; }

        /// <summary>
        /// Flag to indicate if this is a PN to PT change
        /// </summary>
        public bool PNtoPT { get; private set; }

        /// <summary>
        /// Action to do when closing the form
        /// </summary>
        public Action ActClosed { get; set; } = () => { };

        /// <summary>
        /// Return the unitary quantity
        /// </summary>
        private int RequiredQty
        {
            // The value lives only in the label text, so the getter parses it back and throws if
            // the text is not an integer.
            get { return Convert.ToInt32(m_lbDescRequiredQty.Text); }
            set { m_lbDescRequiredQty.Text = value.ToString(); }
        }

        /// <summary>
        /// Get the stock quantity of the list
        /// </summary>
        private int CurrentQty
        {
            // Reads the Stock column of the selected row, giving 0 when GetData returns null.
            get { return (SqlListStock.GetData("Stock") == null) ? 0 : Convert.ToInt32(SqlListStock.GetData("Stock")); }
        }

        /// <summary>
        /// Writing records the preparation quantity, turns the warning black with that quantity and
        /// disables the right area's button at index 4. Reading acts as a flag: the constructor
        /// leaves the warning visible in its initial red only when a preparation exists that is not
        /// yet attached, and then the getter returns the stored value (0 until the setter runs);
        /// once the setter has made the label black, or the warning is hidden, it returns -1.
        /// </summary>
        private int StockInPrep
        {
            set {
                m_lbWarning.ForeColor = Color.Black;
                m_iCurentStockInPrep = value;
                m_lbWarning.Text = "Quantity initially in preparation : " + m_iCurentStockInPrep.ToString();
                m_BtnAreaRight.ButtonCreated[4].Enabled = false;
                m_lbWarning.Show();
            }
            get { return (m_lbWarning.ForeColor != Color.Black && m_lbWarning.Visible) ? m_iCurentStockInPrep : -1; }
        }
        #endregion

        #region Components
        /// <summary>
        /// Dispose releases this container when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        
        /// <summary>
        /// Static, so every instance of the form shares them: ResizeEnd stores the last size and
        /// position, and the constructor reapplies them when asked to with x_previousSize. Both
        /// stay empty until a resize ends.
        /// </summary>
        private static System.Drawing.Size m_size = System.Drawing.Size.Empty;
        private static System.Drawing.Point m_location = System.Drawing.Point.Empty;
        #endregion


        #region Constructors / Destructors
        /// <summary>
        /// Constructor
        /// </summary>
        public PNCheckBox(ManageDataBase x_DataBase, string x_strPartNumber, string x_strMFGorder, string x_strDN,
                            SqlListParameters x_ParamsListStock, SqlListParameters x_ParamsListPotRet,
                            int x_iRequiredQty, MainActionPNCheckBox x_ActPNCheckBox, int x_iBOMorderID,
                            ManageStock.ExtraFilter x_extraFilter, bool x_PNtoPT, string x_PCBAforPotReturn,
                            bool x_previousSize = false)
        {
            // Must run first, since the following lines write to the controls, for example
            // RequiredQty sets a label's text.
            InitializeComponent();

            // Display informations
            m_strCurrentPartNumber = x_strPartNumber;
            m_strCurrentMFGorder = x_strMFGorder;
            m_strCurrentDN = x_strDN;
            m_ConnectedDataBase = x_DataBase;
            RequiredQty = x_iRequiredQty;
            m_iBOMorderID = x_iBOMorderID;
            PNtoPT = x_PNtoPT;
            m_PCBAforPotReturn = x_PCBAforPotReturn;

            // Get the 2 different lists
            m_ParamsListStock = x_ParamsListStock;
            m_ParamsListPotRet = x_ParamsListPotRet;

            // Hidden until InitValues or GetAll shows it in PN-to-PT mode.
            m_lblPTstock.Visible = false;
            if (PNtoPT)
                this.Text = "PN Check Box to PT stock and preparation";
            else
                this.Text = "PN Check Box to preparation";

            // Init buttons
            m_BtnAreaGet = new CreateButtonArea(m_PanelBtnTextBox);
            // Three 25 px buttons per column, 6 px apart; the panel is then resized to the area's
            // computed size so all buttons fit.
            m_BtnAreaGet.NbBtnPerCol = 3;
            m_BtnAreaGet.HeightButton = 25;
            m_BtnAreaGet.PaddingVertical = 6;
            m_BtnAreaGet.WidthButton = 80;
            // The action object's list is requested twice, once for the button count and once for
            // their parameters.
            m_BtnAreaGet.CreateButton(x_ActPNCheckBox.InitBtnPNCheckBoxTextBox().Count);
            m_BtnAreaGet.ChangeParameter(x_ActPNCheckBox.InitBtnPNCheckBoxTextBox());
            m_PanelBtnTextBox.Size = m_BtnAreaGet.GetSize();

            m_BtnAreaRight = new CreateButtonArea(m_PanelBtnRight);
            m_BtnAreaRight.NbBtnPerCol = 3;
            m_BtnAreaRight.HeightButton = 25;
            m_BtnAreaRight.PaddingVertical = 6;
            m_BtnAreaRight.WidthButton = 100;
            m_BtnAreaRight.PaddingHorizontal = 10;
            m_BtnAreaRight.CreateButton(x_ActPNCheckBox.InitBtnPNCheckBoxRight().Count);
            m_BtnAreaRight.ChangeParameter(x_ActPNCheckBox.InitBtnPNCheckBoxRight());
            m_PanelBtnRight.Size = m_BtnAreaRight.GetSize();
            // Places the right panel 20 px past the right edge of the left panel, keeping its Y;
            // if GetSize gave the left panel a width of 170, X becomes 310 + 170 + 20 = 500.
            m_PanelBtnRight.Location = new Point(m_PanelBtnTextBox.Location.X + m_PanelBtnTextBox.Size.Width + 20, m_PanelBtnRight.Location.Y);

            // Display and use extra filter
            ExtraFilter = x_extraFilter;

            // Set before CheckStateChanged is subscribed, so this assignment does not call
            // RefreshData before the list has its database.
            m_CheckBoxOnOrder.CheckState = ExtraFilter.m_onOrder;
            // Called here only to fill the filter label; the returned SQL is dropped and
            // RefreshData builds it again.
            GetAndDisplayExtraFilter(ExtraFilter.m_onOrder);

            // Get sqlList
            m_RequestSimplifier = new RequestSimplifier(m_ConnectedDataBase);
            // The list needs its database before RefreshData queries it.
            m_SqlListStock.ConnectedDataBase = m_ConnectedDataBase;
            // The Pot. Return box starts unchecked, so this loads the stock parameter set with the
            // extra filter.
            RefreshData(true);
            // GetPrep(false) only queries. With no preparation for this PN and MFG order, the
            // warning is hidden and button 4 disabled; otherwise the warning stays red, which the
            // StockInPrep getter reads as a preparation not yet attached.
            if(GetPrep(false) == -1)
            {
                m_lbWarning.Hide();
                m_BtnAreaRight.ButtonCreated[4].Enabled = false;
            }
            // A caller-supplied BOMorder id is attached directly, which loads its delivered
            // quantity and turns the warning black.
            if (m_iBOMorderID != -1)
                GetPrep(m_iBOMorderID.ToString());

            // Set action to do depending on events
            m_SqlListStock.ActionOnList.m_ActSelectedIndexChanged = () => { InitValues(); };
            // Keeps remaining equal to the row's stock minus taken: stock 10, taken 4 gives 6; a
            // negative taken, used to give parts back, raises it, taken -3 gives 13.
            m_TBTaken.m_ActValueChanged = () => { m_TBRemain.iValue = CurrentQty - m_TBTaken.iValue; };
            // The remain box's negative-value action resets it to 0.
            m_TBRemain.m_ActNegativeValue = () => { m_TBRemain.iValue = 0; };
            // Reloads with the same parameter set; only the on-order filter changes.
            m_CheckBoxOnOrder.CheckStateChanged += (_, __) => RefreshData();
            // Pot. Return mode ignores the on-order filter, so that checkbox is disabled while it
            // is checked, and RefreshData(true) swaps in the other parameter set.
            m_CheckBoxPotReturn.CheckStateChanged += (_, __) => {
                m_CheckBoxOnOrder.Enabled = !m_CheckBoxPotReturn.Checked;

                // Disable Take All and Back All if pot return is selected
                m_BtnAreaGet.EnableButton(x_ActPNCheckBox.GetJustButtonIndex, !m_CheckBoxPotReturn.Checked);
                m_BtnAreaGet.EnableButton(x_ActPNCheckBox.BackAllButtonIndex, !m_CheckBoxPotReturn.Checked);

                RefreshData(true);
            };
            // ActClosed defaults to an empty action, so this call needs no null check unless a
            // caller assigns null.
            FormClosed += (_, __) => { ActClosed(); };

            // Keeps the list 20 px narrower than the form and ending 50 px above its bottom edge.
            SizeChanged += (_, __) =>
            {
                m_SqlListStock.AdjustSize(
                    new Size(Size.Width - 20, Height - m_SqlListStock.Location.Y - 50), 20, false);
            };

            // Set parameters
            this.ResizeEnd += (_, __) =>
            {
                // Stored in the static fields so the next instance opened with x_previousSize
                // reuses them.
                m_size = this.Size;
                m_location = this.Location;
            };

            // The 30 px widening applies in every case; a stored size, when requested, then
            // replaces it.
            this.Width += 30;
            if (x_previousSize && !m_size.IsEmpty)
            {
                this.Size = m_size;
                this.Location = m_location;
            }
            // The constructor shows the form itself, non-modally.
            this.Show();
        }
        #endregion


        #region Public Functions
        /// <summary>
        /// Get additional filter
        /// </summary>
        /// <param name="x_onOrder">On order state</param>
        /// <returns>SQL Filter</returns>
        private string GetAndDisplayExtraFilter(CheckState x_onOrder)
        {
            // Builds both the SQL condition and the filter label text from the on-order state and
            // the ExtraFilter reservation state. Example: on-order Unchecked with reserved
            // Unchecked returns "(`On Order`=0) AND (`Reserved`=0)" and shows "No On Order AND Not
            // Reserved".
            string strDisplayFilter = "";
            // Stays null when no on-order condition applies, for example Indeterminate without
            // criteria.
            string strSqlFilter = null;
            switch (x_onOrder)
            {
                case CheckState.Unchecked:
                    strDisplayFilter = "No On Order";
                    strSqlFilter = "`On Order`=0";
                    break;
                case CheckState.Checked:
                    strDisplayFilter = "On Order only";
                    strSqlFilter = "`On Order`=1";
                    if (!string.IsNullOrEmpty(ExtraFilter.m_onOrderCriteria))
                    {
                        strSqlFilter += " AND " + MySQLRequestCreator.CreateCondition("Stock", "Remark", ExtraFilter.m_onOrderCriteria);
                        strDisplayFilter += " on '" + ExtraFilter.m_onOrderCriteria + "'";
                    }
                    break;
                case CheckState.Indeterminate:
                    strDisplayFilter = "On Order ";
                    if (!string.IsNullOrEmpty(ExtraFilter.m_onOrderCriteria))
                    {
                        // Indeterminate with criteria keeps rows not on order plus on-order rows
                        // whose Remark matches the criteria.
                        strSqlFilter = "`On Order`=0 OR (`On Order`=1 AND " + MySQLRequestCreator.CreateCondition("Stock", "Remark", ExtraFilter.m_onOrderCriteria) + ")";
                        strDisplayFilter += " on '" + ExtraFilter.m_onOrderCriteria + "'";
                    }
                    break;
            }

            // On order only rows skip the reservation condition entirely.
            if (x_onOrder != CheckState.Checked)
            {
                // Only for not on order elements
                string strSqlFilterReservation = null;
                switch (ExtraFilter.m_reserved)
                {
                    case CheckState.Unchecked:
                        strDisplayFilter += " AND Not Reserved";
                        strSqlFilterReservation = "`Reserved`=0";
                        break;
                    case CheckState.Checked:
                        strDisplayFilter += " AND Reserved only";
                        strSqlFilterReservation = "`Reserved`=1";
                        if (!string.IsNullOrEmpty(ExtraFilter.m_reservedCriteria))
                        {
                            strSqlFilterReservation += " AND " + MySQLRequestCreator.CreateCondition("Stock", "Cabinet/Shelf", ExtraFilter.m_reservedCriteria);
                            strDisplayFilter += " on '" + ExtraFilter.m_reservedCriteria + "'";
                        }
                        break;
                    case CheckState.Indeterminate:
                        strDisplayFilter += " AND Reserved";
                        if (!string.IsNullOrEmpty(ExtraFilter.m_reservedCriteria))
                        {
                            strSqlFilterReservation = "`Reserved`=0 OR (`Reserved`=1 AND " + MySQLRequestCreator.CreateCondition("Stock", "Cabinet/Shelf", ExtraFilter.m_reservedCriteria) + ")";
                            strDisplayFilter += " on '" + ExtraFilter.m_reservedCriteria + "'";
                        }
                        break;
                }

                // Combines the parts: only a reservation condition gives it in parentheses, both
                // give "(A) AND (B)", and no reservation condition leaves strSqlFilter as is,
                // possibly null. The parentheses keep an OR inside either part from escaping the
                // AND.
                if (string.IsNullOrEmpty(strSqlFilter) && !string.IsNullOrEmpty(strSqlFilterReservation))
                    strSqlFilter = "(" + strSqlFilterReservation + ")";
                else if (!string.IsNullOrEmpty(strSqlFilterReservation))
                    strSqlFilter = "(" + strSqlFilter + ") AND (" + strSqlFilterReservation + ")";
            }

            // The label is rewritten on every call, so it always matches the last condition built.
            m_lblFilter.Text = "Filter: " + strDisplayFilter;
            return strSqlFilter;
        }

        /// <summary>
        /// Reloads the list for the current mode and resets the boxes and buttons from the first
        /// selection; x_changelist also swaps the parameter set, which is needed whenever the Pot.
        /// Return state changes.
        /// </summary>
        public void RefreshData(bool x_changelist = false)
        {
            if (m_CheckBoxPotReturn.Checked)
            {
                if (x_changelist)
                    m_SqlListStock.Params = Utils.ChangeSqlListParameters(m_ParamsListPotRet, InitDictionnaryWildChar()).SqlList;

                // Retrieve list
                m_SqlListStock.RefreshData(MySQLRequestCreator.CreateCondition("MFGorder", "PCBA", m_PCBAforPotReturn));

                // Replaces the label, since no on-order or reservation filter applies in this
                // mode.
                m_lblFilter.Text = "Filter: Pot. Return";
            }
            else
            {
                if (x_changelist)
                    m_SqlListStock.Params = Utils.ChangeSqlListParameters(m_ParamsListStock, InitDictionnaryWildChar()).SqlList;
                
                string strCondition = GetAndDisplayExtraFilter(m_CheckBoxOnOrder.CheckState);

                // Retrieve list
                m_SqlListStock.RefreshData(strCondition);
            }

            // Adapt the size
            m_SqlListStock.AdjustSize(new Size(Size.Width - 20, Height - m_SqlListStock.Location.Y - 50), 20, false);

            // Adapt elements
            InitValues();
            // Remaining is locked in Pot. Return mode because InitValues forces it to 0 there;
            // with no rows, the taken box and the left buttons are disabled.
            bool bHaveRow = m_SqlListStock.TotalRow > 0;
            m_TBRemain.Enabled = bHaveRow && !m_CheckBoxPotReturn.Checked;
            m_TBTaken.Enabled = bHaveRow;
            m_PanelBtnTextBox.Enabled = bHaveRow;
            // Buttons at indexes 0, 3 and 4 need a row; 1, 2 and 5 stay enabled.
            m_BtnAreaRight.EnableButton(new bool[] { bHaveRow, true, true, bHaveRow, bHaveRow, true });
        }

        /// <summary>
        /// The only wildcard replaced is $CurrentPN.
        /// </summary>
        private Dictionary<string, string> InitDictionnaryWildChar()
        {
            Dictionary<string, string> WildCharReplace = new Dictionary<string, string>();
            WildCharReplace.Add("$CurrentPN", m_strCurrentPartNumber);

            return WildCharReplace;
        }

        /// <summary>
        /// Initialize data such as Stock, etc..
        /// </summary>
        public void InitValues()
        {
            // In Pot. Return mode taken is the row's potential return quantity and remaining 0.
            // Otherwise remaining is stock minus required and taken is stock minus remaining:
            // stock 10, required 4 gives remaining 6, taken 4. With stock 3, remaining would be
            // -1; if the negative-value action resets it to 0, taken becomes 3.
            m_lblPTstock.Visible = false;
            if (m_CheckBoxPotReturn.Checked)
            {
                int iQty = (SqlListStock.GetData("Potential return Qty") == null) ? 0 : Convert.ToInt32(SqlListStock.GetData("Potential return Qty"));
                m_TBRemain.iValue = 0;
                m_TBTaken.iValue = iQty;
            }
            else
            {
                int iStock = CurrentQty;

                m_TBRemain.iValue = iStock - RequiredQty;
                m_TBTaken.iValue = iStock - m_TBRemain.iValue;
                if (PNtoPT)
                {
                    // In PN-to-PT mode the label warns that the PT stock is left unchanged.
                    m_lblPTstock.Text = "PT stock will not be changed (anticipated production, stock already deducted)";
                    m_lblPTstock.Visible = true;
                }
            }
        }

        /// <summary>
        /// Get all remaining stock
        /// </summary>
        public void GetAll()
        {
            // Takes the whole row quantity, stock or potential return, instead of only the
            // required quantity.
            m_lblPTstock.Visible = false;
            if (m_CheckBoxPotReturn.Checked)
            {
                m_TBTaken.iValue = (SqlListStock.GetData("Potential return Qty") == null) ? 0 : Convert.ToInt32(SqlListStock.GetData("Potential return Qty"));
            }
            else
            {
                m_TBTaken.iValue = CurrentQty;

                if (PNtoPT)
                {
                    m_lblPTstock.Visible = true;
                    // Stock 10 with required 4 shows the message that PT stock gets the remainder;
                    // stock 4 or less shows the unchanged message.
                    if (CurrentQty > RequiredQty)
                        m_lblPTstock.Text = "PT stock will be updated only with quantity remaining after assembly (anticipated production, stock already deducted)";
                    else
                        m_lblPTstock.Text = "PT stock will not be changed (anticipated production, stock already deducted)";
                }
            }
        }

        /// <summary>
        /// Update the All stock
        /// </summary>
        /// <returns>Return TRUE if success</returns>
        public bool UpdateStock(MainForm x_Main)
        {
            // bReduceStock asks the final step to write the remaining quantity to the selected
            // stock row or to mark the return; bUpdateClosede means a branch already wrote the
            // stock. The method returns true when either is set.
            bool bReduceStock = false;
            bool bUpdateClosede = false;
            // "0" is written to MovedToPT when no BOMorderPT row is linked, and the later branches
            // test for it.
            string strMovedToPTID = "0";
            int iTakenQty = m_TBTaken.iValue;
            int iRemainQty = m_TBRemain.iValue;
            // The unitary quantity comes from the part number and the PCBA of the current MFG
            // order.
            int iUnitaryQty = m_RequestSimplifier.GetUnitaryQty(m_strCurrentPartNumber, m_RequestSimplifier.GetMFGData(m_strCurrentMFGorder, "PCBA"));
            string strBOMorderID = m_iBOMorderID.ToString();

            string strRemark = "";
            string strSelectedStockID = "-1";
            // For a potential return the remark names the row's PCBA and MFG order, and the stock
            // id comes from the first BOMorder of that MFG order for this PN, or "-1" when there
            // is none.
            if(m_CheckBoxPotReturn.Checked)
            {
                string strSelMFG = m_SqlListStock.GetData("MFG Order");
                strRemark = "PR: " + m_SqlListStock.GetData("PCBA") + " / MFG=" + strSelMFG;

                int[] iBOMorders = m_RequestSimplifier.GetBOMorderID(m_strCurrentPartNumber, strSelMFG, true);
                strSelectedStockID = (iBOMorders.Length != 0) ? m_RequestSimplifier.BOMorderData(iBOMorders[0].ToString(), "Stock ID") : "-1";
            }
            else
                strSelectedStockID = m_SqlListStock.GetData("ID");

            // If target 'In preparation' does not exists
            if (String.IsNullOrEmpty(strSelectedStockID))
            {
                // Stops when GetData gave null or empty, for example with no selected row; "-1"
                // passes this check.
                MessageBox.Show("Stock not found, create or select the stock first", "Change stock", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }


            // If the DN is not sent
            if (m_RequestSimplifier.IsDNSent(m_strCurrentDN) == 0)
            {
                // If taken quantity is more or equal than 1..., else reduce by 1
                if (iTakenQty > 0)
                {
                    // A preparation exists but is not attached. Yes creates a new one; No attaches
                    // it through GetPrep(true), which sets m_iBOMorderID so the update branch runs
                    // below; Cancel aborts.
                    if (StockInPrep != -1)
                    {
                        switch (MessageBox.Show("A preparation already exists for this PN.\nNB: Better to answer 'No' and this will get the existing Prep.\nAre you still sure you want to create a new one ?", "Change stock", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
                        {
                            case DialogResult.Yes:
                                break;
                            case DialogResult.No:
                                // Get preparation on stock and update data
                                GetPrep(true);
                                strBOMorderID = m_iBOMorderID.ToString();
                                break;
                            case DialogResult.Cancel:
                                return false;
                        }
                    }

                    // MovedToPT management
                    if (m_iBOMorderID == -1)
                    {
                        // Create new BOMorder with MovedToPT link if it is a PN to PT
                        if (PNtoPT)
                        {
                            string strStockID = null;
                            // The PT location check is skipped in Pot. Return mode, whose stock id
                            // does not come from the list.
                            bool bStockFoundPT = (!m_CheckBoxPotReturn.Checked) && x_Main.StockManagement.IsPTStock(strSelectedStockID);
                            if (bStockFoundPT)
                            {
                                if(MessageBox.Show(String.Format("This is already a PT location.\nIt will anticipate the production and take ONLY the exact required quantity ({0}). Do you want to continue ?", RequiredQty), "Change stock", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                                    return false;

                                // Only the required quantity is taken from a PT location: PT stock
                                // 10, required 4 gives taken 4 and remaining 6; PT stock 3 gives
                                // -1 and aborts.
                                iTakenQty = RequiredQty;
                                iRemainQty = x_Main.StockManagement.GetStock(strSelectedStockID) - RequiredQty;

                                if (iRemainQty < 0)
                                {
                                    MessageBox.Show("Quantity remaining in PT after production is negative, impossible to update the stock and create the In Prep. record", "Change stock", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                    return false;
                                }

                                strStockID = strSelectedStockID;
                            }
                            else
                            {
                                // Otherwise the user picks the target PT stock in a modal dialog;
                                // a null or empty answer aborts through the else below.
                                PNChooseStockBox chooseStockBox = new PNChooseStockBox(x_Main, x_Main.Params.SqlListStockPNCheckBox, m_strCurrentPartNumber);
                                chooseStockBox.Remark = String.Format("Taken stock = {0}, Remaining stock = {1}", iTakenQty, iRemainQty);
                                strStockID = chooseStockBox.ShowDialog();
                            }

                            // If the stock is found and selected
                            if (!String.IsNullOrEmpty(strStockID))
                            {
                                // Insert into MovedToPT
                                long lMovedToPTKey = m_ConnectedDataBase.SendInsertRequest(MySQLRequestCreator.InsertInTable("BOMorderPT",
                                                                                                new string[] {  "PN=" + m_strCurrentPartNumber,
                                                        "N°=NULL",  "DN N°=" + m_strCurrentDN,
                                                    string.Format("Unitary Qty={0}", iUnitaryQty),       string.Format("Delivered Qty={0}", iTakenQty),
                                                                    "Stock ID=" + strSelectedStockID,     "MovedToPTStockID=" + strStockID,
                                                                                                          "Remark=" + strRemark}), ManageDataBase.Access.Write);
                                // The source stock is set to the remaining quantity; when taken
                                // exceeds required, the surplus goes to the target PT stock and
                                // only the required quantity is recorded. Example: taken 10,
                                // required 4, PT stock 2 makes PT 8 and records 4. In the
                                // PT-location case taken already equals required, so no surplus
                                // moves.
                                if (!m_CheckBoxPotReturn.Checked)
                                {
                                    // Update original stock
                                    m_ConnectedDataBase.SendRequest(MySQLRequestCreator.UpdateTable("Stock",
                                                            new string[] { "Stock=" + iRemainQty.ToString() },
                                                            MySQLRequestCreator.CreateCondition("Stock", "ID", strSelectedStockID) ), ManageDataBase.Access.Write);

                                    //  If bStockFound is true (already a PT loation) and that quantity is taken is superior than requirement,
                                    //      remove the difference to target
                                    if (iTakenQty > RequiredQty)
                                    {
                                        int iPTqty = x_Main.StockManagement.GetStock(strStockID);
                                        m_ConnectedDataBase.SendRequest(MySQLRequestCreator.UpdateTable("Stock",
                                                                new string[] { "Stock=" + (iPTqty + iTakenQty - RequiredQty).ToString() },
                                                                MySQLRequestCreator.CreateCondition("Stock", "ID", strStockID)), ManageDataBase.Access.Write);

                                        iTakenQty = RequiredQty;
                                    }
                                }
                                else
                                {
                                    // In Pot. Return mode the return record is marked returned
                                    // instead of changing a stock row.
                                    PNreturnBox.SetReturned(m_ConnectedDataBase, m_SqlListStock.GetData("MFG Order"), m_strCurrentPartNumber);
                                }


                                // The new BOMorder row then points to the PT stock and to the
                                // BOMorderPT row just inserted.
                                strSelectedStockID = strStockID;
                                strMovedToPTID = lMovedToPTKey.ToString();

                                bUpdateClosede = true;
                            }
                            else return false;
                        }
                        else
                            bReduceStock = true;    // Update quantities

                        // Insert into BOM order
                        m_ConnectedDataBase.SendRequest(MySQLRequestCreator.InsertInTable("BOMorder",
                                                                            new string[] {      "PN=" + m_strCurrentPartNumber,
                                "N°=NULL",      "DN N°=" + m_strCurrentDN,
                            string.Format("Unitary Qty={0}", iUnitaryQty),          string.Format("Delivered Qty={0}", iTakenQty),
                                        "Stock ID=" + strSelectedStockID,       "Returned=0",       "SuppliedMFR=0",
                                        "MovedToPT=" + strMovedToPTID,          "Remark=" + strRemark }),   ManageDataBase.Access.Write);
                    }
                    else
                    {
                        // Update in list
                        List<string> annexRequest = new List<string>();
                        // The attached preparation grows by the taken quantity: 5 in preparation
                        // plus 3 taken gives 8.
                        annexRequest.Add(string.Format("Delivered Qty={0}", m_iCurentStockInPrep + iTakenQty));
                        // When present, the Stock ID entry is at index 1, which the PT branch
                        // replaces later with the PT location.
                        if (strSelectedStockID != "-1")
                            annexRequest.Add("Stock ID=" + strSelectedStockID);

                        // Null or empty aborts; "0" means the preparation has no PT link and only
                        // the stock is reduced at the end.
                        string strMovedToPTAnnexID = x_Main.RequestSimplifier.GetBOMMovedToPT(strBOMorderID);
                        if(String.IsNullOrEmpty(strMovedToPTAnnexID))
                        {
                            MessageBox.Show("The MoveToPT ID for the preparation of this part does not exists, impossible to update the preparation", "Change stock", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            return false;
                        }

                        if(strMovedToPTAnnexID != "0")
                        {
                            string strLocationPTID = x_Main.RequestSimplifier.GetMovedToPTStockID(strMovedToPTAnnexID, true);
                            // The first three parts of the location are shown for confirmation
                            // before anything is written.
                            string[] strLocationPTData = ManageStock.GetLocation(m_ConnectedDataBase, strLocationPTID);

                            if (MessageBox.Show("The PT location found for this preparation is '"+strLocationPTData[0]+"/"+strLocationPTData[1]+"/"+strLocationPTData[2]+"', do you want to use this one ?\n"
                                            + "(NB: if you cancel, you'll have to create a new prep. or delete this one)",
                                    "Change stock", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.Cancel)
                                return false;

                            // Update BOM PT record
                            m_ConnectedDataBase.SendRequest(MySQLRequestCreator.UpdateTable("BOMorderPT",
                                                                    annexRequest.ToArray(), MySQLRequestCreator.CreateCondition("BOMorderPT", "N°", strMovedToPTAnnexID)), ManageDataBase.Access.Write);

                            if (!m_CheckBoxPotReturn.Checked)
                            {
                                // Update quantity if it already exists
                                m_ConnectedDataBase.SendRequest(MySQLRequestCreator.UpdateTable("Stock",
                                                new string[] { "Stock=" + iRemainQty.ToString() },
                                                MySQLRequestCreator.CreateCondition("Stock", "ID", strSelectedStockID)), ManageDataBase.Access.Write);
                            }
                            else
                            {
                                PNreturnBox.SetReturned(m_ConnectedDataBase, m_SqlListStock.GetData("MFG Order"), m_strCurrentPartNumber);
                            }
                            // Marks the stock as already written, so the final step does not write
                            // it again.
                            bUpdateClosede = true;

                            // Preparation record points to the PT location, as on insert
                            if (strSelectedStockID != "-1")
                                annexRequest[1] = "Stock ID=" + strLocationPTID;
                        }
                        else bReduceStock = true;   // Update quantities

                        // Update BOM record
                        m_ConnectedDataBase.SendRequest(MySQLRequestCreator.UpdateTable("BOMorder",
                                                                annexRequest.ToArray(), MySQLRequestCreator.CreateCondition("BOMorder", "N°", strBOMorderID)), ManageDataBase.Access.Write);
                    }
                }
                else
                {
                    // A zero quantity writes nothing and always returns false, after optionally
                    // closing the form.
                    if (iTakenQty == 0)
                    {
                        // If taken = 0, no prep added (since it's anyway changing stock) and not in PT anticipation => close the window
                        if (MessageBox.Show("Quantity taken = 0, no preparation added.\nDo you want to close ?", "Change Stock", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                            Close();
                        return false;
                    }
                    else
                    {
                        // Giving parts back into a potential return is refused.
                        if (m_CheckBoxPotReturn.Checked)
                        {
                            MessageBox.Show("Impossible to reintegrate some parts into a potential return record", "Change stock", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            return false;
                        }

                        // If taken < 1, get preparation back into stock if prep exists
                        if (m_iCurentStockInPrep + iTakenQty >= 0)
                        {
                            // Reached only while the preparation would not go negative: 5 in
                            // preparation with taken -3 leaves 2 and updates the rows, -5 leaves 0
                            // and deletes them, and -6 gets the refusal below.
                            string strMovedToPTAnnexID = x_Main.RequestSimplifier.GetBOMMovedToPT(strBOMorderID);
                            if (String.IsNullOrEmpty(strMovedToPTAnnexID))
                            {
                                MessageBox.Show("The preparation for this part does not exists, impossible to reintegrate in the stock", "Change stock", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                return false;
                            }

                            // The negative taken quantity is shown as a positive count; answering
                            // No writes nothing and the method returns false.
                            if (MessageBox.Show(String.Format("Do you want to reintegrate {0} part(s) of this PN in stock ?", -iTakenQty),
                                                        "Change stock", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                // The final step writes the remaining box, which the taken handler
                                // raised by the returned count, back to the stock row.
                                bReduceStock = true;    // Update quantities

                                // If the quantity remaining is 0, delete prep
                                if (m_iCurentStockInPrep + iTakenQty == 0)
                                {
                                    m_ConnectedDataBase.SendRequest(MySQLRequestCreator.DeleteTableRowFromFieldValue("BOMorder", "N°=" + strBOMorderID),
                                                                                                                                ManageDataBase.Access.Write);
                                    if (strMovedToPTAnnexID != "0")
                                        m_ConnectedDataBase.SendRequest(MySQLRequestCreator.DeleteTableRowFromFieldValue("BOMorderPT", "N°=" + strMovedToPTAnnexID),
                                                                                                                                    ManageDataBase.Access.Write);
                                }
                                else
                                {
                                    // Update values
                                    m_ConnectedDataBase.SendRequest(MySQLRequestCreator.UpdateTable("BOMorder",
                                                            new string[] { string.Format("Delivered Qty={0}", m_iCurentStockInPrep + iTakenQty) },
                                                            MySQLRequestCreator.CreateCondition("BOMorder", "N°", strBOMorderID)), ManageDataBase.Access.Write);

                                    if (strMovedToPTAnnexID != "0")
                                        m_ConnectedDataBase.SendRequest(MySQLRequestCreator.UpdateTable("BOMorderPT",
                                                                new string[] { string.Format("Delivered Qty={0}", m_iCurentStockInPrep + iTakenQty) },
                                                                MySQLRequestCreator.CreateCondition("BOMorderPT", "N°", strMovedToPTAnnexID)), ManageDataBase.Access.Write);
                                }
                            }
                        }
                        else
                        {
                            MessageBox.Show("Not enough PN in preparation to be put back, please change taken quantity", "Change stock", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            return false;
                        }
                    }
                }
            }
            else
            {
                // Any non-zero IsDNSent result blocks all changes.
                MessageBox.Show("The DN has already been sent or there is no DN associated.\nImpossible to set a stock preparation for a DN sent or non existing.\nSet the DN status to not sent first or create it", "Change stock", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }


            // Update down
            if (bReduceStock)
            {
                // Final write for the branches that set bReduceStock.
                if (m_CheckBoxPotReturn.Checked)
                {
                    PNreturnBox.SetReturned(m_ConnectedDataBase, m_SqlListStock.GetData("MFG Order"), m_strCurrentPartNumber);
                }
                else
                {
                    m_ConnectedDataBase.SendRequest(MySQLRequestCreator.UpdateTable("Stock",
                                            new string[] { "Stock=" + iRemainQty.ToString() },
                                            MySQLRequestCreator.CreateCondition("Stock", "ID", strSelectedStockID)), ManageDataBase.Access.Write);
                }
            }

            // False when nothing was written, for example when the user answered No to
            // reintegration.
            return bReduceStock || bUpdateClosede;
        }

        /// <summary>
        /// Get existing preparation on a stock
        /// </summary>
        /// <returns>Taken quantity</returns>
        public int GetPrep(bool x_bAutoUpdate)
        {
            // Looks up the first BOMorder for this PN and MFG order; -1 means none. With
            // x_bAutoUpdate it also attaches that order and loads its quantity through
            // StockInPrep.
            int [] iBOMorders = m_RequestSimplifier.GetBOMorderID(m_strCurrentPartNumber, m_strCurrentMFGorder, false);
            int iTaken = (iBOMorders.Length != 0) ? m_RequestSimplifier.GetBOMDeliveredQty(iBOMorders[0].ToString()) : -1;

            if (iTaken > -1 && x_bAutoUpdate)
            {
                m_iBOMorderID = iBOMorders[0];
                StockInPrep = iTaken;
            }

            return iTaken;
        }

        /// <summary>
        /// Get existing preparation on a stock
        /// </summary>
        /// <returns>Taken quantity</returns>
        public int GetPrep(string x_strBOMorderID)
        {
            // Attaches the given BOMorder only when its delivered quantity is not negative;
            // Convert.ToInt32 below throws if the id is not an integer.
            int iTaken = m_RequestSimplifier.GetBOMDeliveredQty(x_strBOMorderID);

            if (iTaken > -1)
            {
                m_iBOMorderID = Convert.ToInt32(x_strBOMorderID);
                StockInPrep = iTaken;
            }

            return iTaken;
        }

        /// <summary>
        /// Get back all into stock
        /// </summary>
        public void GetBackAll()
        {
            // Sets taken to minus the preparation so UpdateStock gives all of it back: 5 in
            // preparation gives -5, and UpdateStock then deletes the preparation rows.
            m_lblPTstock.Visible = false;
            if (m_iCurentStockInPrep <= 0)
            {
                MessageBox.Show("Nothing in preparation, can't get back the preparation in the stock", "Change stock", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
            else
            {
                m_TBTaken.iValue = -m_iCurentStockInPrep;
            }
        }
        #endregion


        #region Protected functions
        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the container before the base form disposes its controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

    }
}
