/*
 * Provides a small fixed-size window of maintenance actions for one PCBA, manufacturing order and
 * delivery note (DN), which the main form passes in and the labels display. Two buttons open
 * RecordViewer lists built from table, join, condition and grouping descriptions: one is a
 * switchable synthesis of in-preparation and potential-return parts, the other lists the DN's PT
 * stock lines. Each list gets a print action that exports its current rows to Excel. Three buttons
 * ask for OK/Cancel confirmation, then run SQL directly through the main form's DVPELEC connection
 * to realign potential-return quantities with the PCB BOM or to flag over-delivered parts as
 * returned. The constructor disables any button whose key value is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using GUI;
using Tools;
using System.IO;


namespace EPDB_GalbelorPartDataBase
{
    /// <summary>
    /// Holds the three identifiers for the life of the form; every query and export reads them, and
    /// no handler changes them.
    /// </summary>
    public class MfgOrderTools : System.Windows.Forms.Form
    {
        /// <summary>
        /// Lookup passed to Utils.ChangeExcelParam when the PT stock report is exported; nothing
        /// else here reads it.
        /// </summary>
        Dictionary<string, string> m_dictionary;
        /// <summary>
        /// Owning main form; supplies the DVPELEC database access used by every query and the
        /// export parameters for the PT report.
        /// </summary>
        private MainForm m_Main;

        private System.Windows.Forms.Label lblPCBA;
        private System.Windows.Forms.Button butAllInPrepPotReturn;
        private System.Windows.Forms.Button butUpdatePotRet;
        private System.Windows.Forms.Button butSetAllReturned;
        private System.Windows.Forms.Button butSetAllReturnedDN;
        private System.Windows.Forms.Label lblMfgOrder;
        private System.Windows.Forms.Label lblDn;
        private System.Windows.Forms.Button butPTStokReview;

        /// <summary>
        /// Get-only and assigned once in the constructor; the values may be null or empty, and the
        /// constructor then disables the buttons that need them.
        /// </summary>
        string PCBA { get; }
        string DN { get; }
        string MfgOrder { get; }

        private System.ComponentModel.IContainer components = null;

        public MfgOrderTools(MainForm x_main, string x_pcba, string x_mfgOrder, string x_dn, Dictionary<string, string> x_dictionary)
        {
            // Must run first, because the labels and buttons are created here and are still null
            // before this call.
            InitializeComponent();

            PCBA = x_pcba;
            m_Main = x_main;
            MfgOrder = x_mfgOrder;
            DN = x_dn;
            m_dictionary = x_dictionary;

            lblPCBA.Text = "PCBA: " + PCBA;
            lblDn.Text = "DN: " + DN;
            lblMfgOrder.Text = "Manufacturing Order: " + MfgOrder;

            // Each check disables the actions whose queries or file names use that value. PT
            // review therefore needs all three values. Example: a PCBA and order with no DN leave
            // the synthesis, Update Pot. Return and Set All Returned enabled. The synthesis button
            // is never disabled because it spans all PCBAs.
            if (string.IsNullOrEmpty(DN))
            {
                butSetAllReturnedDN.Enabled = false;
                butPTStokReview.Enabled = false;
            }
            if (string.IsNullOrEmpty(MfgOrder))
            {
                butSetAllReturnedDN.Enabled = false;
                butSetAllReturned.Enabled = false;
                butPTStokReview.Enabled = false;
            }
            if (string.IsNullOrEmpty(PCBA))
            {
                butSetAllReturnedDN.Enabled = false;
                butSetAllReturned.Enabled = false;
                butUpdatePotRet.Enabled = false;
                butPTStokReview.Enabled = false;
            }

            // The tooltips repeat the current values, so the user sees which records each button
            // will touch.
            ToolTip toolTip1 = new ToolTip();
            toolTip1.SetToolTip(this.butAllInPrepPotReturn, "View a synthesis of all PCBAs 'In. Preparation' and 'Potential Return' records (useful for update or cleanup)");

            ToolTip toolTip2 = new ToolTip();
            toolTip2.SetToolTip(this.butUpdatePotRet, $"Update Pot. Return records for the selected PCBA '{PCBA}' in case of incoherency");

            ToolTip toolTip3 = new ToolTip();
            toolTip3.SetToolTip(this.butSetAllReturned, $"Set all Pot. Return records to be returned for the selected PCBA '{PCBA}' and Manufacturing Order '{MfgOrder}'");

            ToolTip toolTip4 = new ToolTip();
            toolTip4.SetToolTip(this.butSetAllReturnedDN, $"Set all Pot. Return records to be returned for the selected PCBA '{PCBA}' and DN '{DN}'");

            ToolTip toolTip5 = new ToolTip();
            toolTip5.SetToolTip(this.butPTStokReview, $"Review all PT records done for the selected '{PCBA}' and DN '{DN}'");
        }

        /// <summary>
        /// Doubles backslashes and single quotes so a value can sit inside a single-quoted SQL
        /// literal, e.g. O'B\1 becomes O''B\\1. A null input stays null, and concatenating null
        /// between quotes yields an empty literal ''.
        /// </summary>
        private static string EscapeSql(string x_value)
        {
            if (x_value == null) return null;
            return x_value.Replace("\\", "\\\\").Replace("'", "''");
        }

        private void butAllInPrepPotReturn_Click(object sender, EventArgs e)
        {
            ViewInPrepPotReturnSynthesis();
        }

        private void butPTStokReview_Click(object sender, EventArgs e)
        {
            PreparePTStock();
        }

        /// <summary>
        /// Realigns the Unitary Qty of this PCBA's pending potential-return order lines with the
        /// current PCB BOM. It reads both sets, then updates or deletes each order line one at a
        /// time and reports the totals.
        /// </summary>
        private void butUpdatePotRet_Click(object sender, EventArgs e)
        {
            DialogResult l_Result = MessageBox.Show("Do you want to update all Pot. Return records of the PCBA '" + PCBA + "' ?", "Update Pot. Return", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);

            if (l_Result == DialogResult.Cancel) return;


            // Pending potential-return lines: not supplied by the manufacturer, not yet returned,
            // on a DN already sent, for any manufacturing order of this PCBA.
            string l_request = "SELECT `BOMorder`.`N°`, `BOMorder`.`PN`, `BOMorder`.`Unitary Qty` FROM `BOMorder` ";
            l_request += "LEFT JOIN `BL` ON `BOMorder`.`DN N°` = `BL`.`DN N°` LEFT JOIN `MFGorder` ON `BL`.`MFG Order` = `MFGorder`.`MFG Order`";
            l_request += "WHERE `BOMorder`.`SuppliedMFR` = '0' AND `BOMorder`.`Returned` = '0' AND `BL`.`Sent` = '1' AND `MFGorder`.`PCBA` = '" + EscapeSql(PCBA) + "'";
            DataTable l_potRetBomOrders = m_Main.DVPELEC.SendRequest(l_request);

            // Computes the expected quantity per part from the PCB BOM. SC entries use SC_PN as
            // the part number, TP, VIS and NC values and NoExport lines are skipped, and only
            // parts known in PartNumber are kept. COUNT gives the number of BOM lines per part;
            // e.g. a resistor placed at R1, R2 and R5 yields Unitary Qty 3.
            string l_potRetStockBasedOnPcbBom = "SELECT COUNT(IF(`BOM`.`Value`='SC',`BOM`.`SC_PN`,`BOM`.`Part Number`)) AS `Unitary Qty`, ";
            l_potRetStockBasedOnPcbBom += "IF(`BOM`.`Value`= 'SC',`BOM`.`SC_PN`,`BOM`.`Part Number`) AS `Part Number` ";
            l_potRetStockBasedOnPcbBom += "FROM `BOM` LEFT JOIN `PartNumber` ON IF(`BOM`.`Value`= 'SC',`BOM`.`SC_PN`,`BOM`.`Part Number`)=`PartNumber`.`Part Number` ";
            l_potRetStockBasedOnPcbBom += "WHERE `BOM`.`NoExport`= '0' AND `BOM`.`Value`!= 'TP' AND `BOM`.`Value`!= 'VIS' AND `BOM`.`Value`!= 'NC' AND `BOM`.`PCB`= '" + EscapeSql(PCBA) + "' ";
            l_potRetStockBasedOnPcbBom += "AND IF(`BOM`.`Value`= 'SC',`BOM`.`SC_PN`,`BOM`.`Part Number`)=`PartNumber`.`Part Number`";
            l_potRetStockBasedOnPcbBom += "GROUP BY IF(`BOM`.`Value`= 'SC',`BOM`.`SC_PN`,`BOM`.`Part Number`)";
            DataTable l_potRetStockBasedOnPcb = m_Main.DVPELEC.SendRequest(l_potRetStockBasedOnPcbBom);

            int l_errorCount = 0;
            int l_totalCount = 0;
            int l_totalUpdate = 0;
            int l_totalDelete = 0;

            // The update and delete totals add up SendUpdateRequest's return values, so they count
            // affected rows rather than attempts.
            foreach (DataRow l_row in l_potRetBomOrders.Rows)
            {
                l_totalCount++;
                // Matches the order line's PN against the grouped BOM, which normally gives zero
                // or one row.
                DataRow[] l_SelectRows = l_potRetStockBasedOnPcb.Select("`Part Number` = '" + l_row.Field<string>("PN") + "'");

                // On a single match, Unitary Qty is rewritten only when it differs. Example:
                // stored 2 against 3 BOM lines is updated to 3, while equal values send no query.
                if (l_SelectRows.Length == 1)
                {
                    // COUNT is read back as a 64-bit value, hence long, while the order line's
                    // quantity is read as int.
                    long l_unitaryQty = (l_SelectRows[0].Field<long>("Unitary Qty"));
                    if (l_row.Field<int>("Unitary Qty") != l_unitaryQty)
                    {
                        var l_updateReq = string.Format("UPDATE `BOMorder` SET `Unitary Qty` = {0} WHERE `BOMorder`.`N°` = {1}", l_unitaryQty, l_row.Field<int>("N°"));
                        var l_update = m_Main.DVPELEC.SendUpdateRequest(l_updateReq, ManageDataBase.Access.Write);
                        l_totalUpdate += l_update;
                    }
                }
                else if (l_SelectRows.Length == 0)
                {
                    // No match means the part is no longer on the PCB BOM, so its pending order
                    // line is deleted.
                    var l_updateReq = string.Format("DELETE FROM `BOMorder` WHERE `BOMorder`.`N°` = {0}", l_row.Field<int>("N°"));
                    var l_update = m_Main.DVPELEC.SendUpdateRequest(l_updateReq, ManageDataBase.Access.Write);
                    l_totalDelete += l_update;
                }
                else
                {
                    // When more than one BOM group exists for the same PN, the line is left
                    // untouched and only counted; these are reported as errors below.
                    l_errorCount++;
                }
            }

            // The error count is mentioned only when it is non-zero.
            if (l_errorCount > 0) MessageBox.Show(string.Format("{0} records have been updated and {1} deleted of {2} total Pot. Return with {3} errors (multiple Synthesis BOM entries)", l_totalUpdate, l_totalDelete, l_totalCount, l_errorCount), "Update Pot. Return", MessageBoxButtons.OK);
            else MessageBox.Show(string.Format("{0} records have been updated and {1} deleted of {2} total Pot. Return", l_totalUpdate, l_totalDelete, l_totalCount), "Update Pot. Return", MessageBoxButtons.OK);
        }

        /// <summary>
        /// Marks as returned the pending lines of the whole manufacturing order for every part
        /// delivered beyond need. The derived table MYSUMTABLE groups the order's pending lines by
        /// DN and PN and keeps groups whose delivered total minus Unitary Qty × Boards Qty is
        /// positive; missing delivered quantities count as 0. Example: 10 + 5 delivered, unitary 2
        /// and 6 boards give 15 − 12 = 3 &gt; 0, so that part qualifies.
        /// </summary>
        private void butSetAllReturned_Click(object sender, EventArgs e)
        {
            DialogResult l_Result = MessageBox.Show("Do you want to set all Pot. Return records to Returned state of the PCBA '" + PCBA + "' and Manufacturing Order '" + MfgOrder + "' ?", "Set all Returned", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);

            if (l_Result == DialogResult.Cancel) return;

            var l_request = "UPDATE `BOMorder` LEFT JOIN `BL` ON `BOMorder`.`DN N°`=`BL`.`DN N°` LEFT JOIN `MFGorder` ON `BL`.`MFG Order`=`MFGorder`.`MFG Order`, ";

            l_request += "(SELECT `BOMorder`.`PN`, SUM(IFNULL(`BOMorder`.`Delivered Qty`, 0)) AS `Delivered Qty`, `BOMorder`.`Unitary Qty`, `MFGorder`.`Boards Qty` ";
            l_request += "FROM `BOMorder` LEFT JOIN `BL` ON `BOMorder`.`DN N°`=`BL`.`DN N°` LEFT JOIN `MFGorder` ON `BL`.`MFG Order`=`MFGorder`.`MFG Order` ";
            l_request += "WHERE `BOMorder`.`SuppliedMFR`= '0' AND `BOMorder`.`Returned`= '0' AND `BL`.`Sent`= '1' AND `MFGorder`.`MFG Order` = '" + EscapeSql(MfgOrder) + "' ";
            l_request += "GROUP BY `BOMorder`.`DN N°`, `BOMorder`.`PN` ";
            l_request += "HAVING SUM(IFNULL(`BOMorder`.`Delivered Qty`, 0)) -`BOMorder`.`Unitary Qty`*`MFGorder`.`Boards Qty`> '0') AS MYSUMTABLE ";
            l_request += "SET `BOMorder`.`Returned` = 1 ";
            // The outer filter repeats the subquery's conditions and joins to MYSUMTABLE by PN
            // alone, so every pending line of a qualifying part in this order is set to Returned =
            // 1.
            l_request += "WHERE `BOMorder`.`SuppliedMFR`= '0' AND `BOMorder`.`Returned`= '0' AND `BL`.`Sent`= '1' AND `MFGorder`.`MFG Order` = '" + EscapeSql(MfgOrder) + "' AND `BOMorder`.`PN`= MYSUMTABLE.`PN`";
            // The returned count is the number of rows the update reports as changed, shown in the
            // message below.
            int l_processedRecord = m_Main.DVPELEC.SendUpdateRequest(l_request, ManageDataBase.Access.Write);

            MessageBox.Show(string.Format("{0} records have been updated as Returned for this Manufacturing Order '{1}'", l_processedRecord, MfgOrder), "Set all Returned", MessageBoxButtons.OK);
        }

        /// <summary>
        /// Works like the order-level version, except that both the subquery and the outer update
        /// are restricted to this DN instead of the manufacturing order.
        /// </summary>
        private void butSetAllReturnedDN_Click(object sender, EventArgs e)
        {
            DialogResult l_Result = MessageBox.Show("Do you want to set all Pot. Return records to Returned state of the PCBA '" + PCBA + "' and DN '" + DN + "' ?", "Set all Returned", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);

            if (l_Result == DialogResult.Cancel) return;

            var l_request = "UPDATE `BOMorder` LEFT JOIN `BL` ON `BOMorder`.`DN N°`=`BL`.`DN N°` LEFT JOIN `MFGorder` ON `BL`.`MFG Order`=`MFGorder`.`MFG Order`, ";

            l_request += "(SELECT `BOMorder`.`PN`, SUM(IFNULL(`BOMorder`.`Delivered Qty`, 0)) AS `Delivered Qty`, `BOMorder`.`Unitary Qty`, `MFGorder`.`Boards Qty` ";
            l_request += "FROM `BOMorder` LEFT JOIN `BL` ON `BOMorder`.`DN N°`=`BL`.`DN N°` LEFT JOIN `MFGorder` ON `BL`.`MFG Order`=`MFGorder`.`MFG Order` ";
            l_request += "WHERE `BOMorder`.`SuppliedMFR`= '0' AND `BOMorder`.`Returned`= '0' AND `BL`.`Sent`= '1' AND `BL`.`DN N°` = '" + EscapeSql(DN) + "' ";
            l_request += "GROUP BY `BOMorder`.`DN N°`, `BOMorder`.`PN` ";
            l_request += "HAVING SUM(IFNULL(`BOMorder`.`Delivered Qty`, 0)) -`BOMorder`.`Unitary Qty`*`MFGorder`.`Boards Qty`> '0') AS MYSUMTABLE ";
            l_request += "SET `BOMorder`.`Returned` = 1 ";
            l_request += "WHERE `BOMorder`.`SuppliedMFR`= '0' AND `BOMorder`.`Returned`= '0' AND `BL`.`Sent`= '1' AND `BL`.`DN N°` = '" + EscapeSql(DN) + "' AND `BOMorder`.`PN`= MYSUMTABLE.`PN`";
            int l_processedRecord = m_Main.DVPELEC.SendUpdateRequest(l_request, ManageDataBase.Access.Write);

            MessageBox.Show(string.Format("{0} records have been updated as Returned for this DN '{1}'", l_processedRecord, DN), "Set all Returned", MessageBoxButtons.OK);
        }

        /// <summary>
        /// Opens a RecordViewer over BOMorder joined to BL, MFGorder and PCBAssembly across all
        /// PCBAs, with two check boxes that switch between four queries. All table, condition and
        /// grouping arrays are built once here. The closure below captures them and swaps them into
        /// the viewer's parameters on each toggle.
        /// </summary>
        void ViewInPrepPotReturnSynthesis()
        {
            SqlListParameters l_sqlListParams = new SqlListParameters();
            l_sqlListParams.SqlList = new ParamsSqlList();

            // The Field strings use the viewer library's own expression notation. The
            // potential-return table adds summed delivered, requested and pot. return quantities.
            // The in-preparation table shows the raw delivered quantity and has no index 4.
            Table l_potReturnBomOrderTb = new Table() { TableName = "BOMorder", Columns = new Column[] { new Column() { Field = "PN", Index = 0, Width = 100 }, new Column() { Field = "(SUM)Delivered Qty(DEFAULT)0", Index = 1, Width = 80, Alias = "Delivered Qty" }, new Column() { Field = "Unitary Qty", Index = 2, Width = 80 }, new Column() { Field = "BOMorder.Unitary Qty(multiply)MFGorder.Boards Qty", Alias = "Requested Qty", Index = 3, Width = 80 }, new Column() { Field = "((SUM)Delivered Qty(DEFAULT)0(DEFAULT))(minus)BOMorder.Unitary Qty(multiply)MFGorder.Boards Qty", Alias = "Pot. Return Qty", Index = 4, Width = 80 }, new Column() { Field = "DN N°", Index = 5, Width = 60 } } };
            Table l_inPrepBomOrderTb = new Table() { TableName = "BOMorder", Columns = new Column[] { new Column() { Field = "PN", Index = 0, Width = 100 }, new Column() { Field = "Delivered Qty", Index = 1, Width = 80 }, new Column() { Field = "Unitary Qty", Index = 2, Width = 80 }, new Column() { Field = "BOMorder.Unitary Qty(multiply)MFGorder.Boards Qty", Alias = "Requested Qty", Index = 3, Width = 80 }, new Column() { Field = "DN N°", Index = 5, Width = 60 } } };

            // Normal view: the BOMorder columns come first, then order, sent flag, board count,
            // PCBA, designer and description at indices 6 to 11.
            Table[] l_potReturnNormalViewtables = new Table[] { l_potReturnBomOrderTb, new Table() { TableName = "BL", Columns = new Column[] { new Column() { Field = "MFG Order", Index = 6, Width = 60 }, new Column() { Field = "Sent", Index = 7, Width = 40 } } }, new Table() { TableName = "MFGorder", Columns = new Column[] { new Column() { Field = "Boards Qty", Index = 8, Width = 60 }, new Column() { Field = "PCBA", Index = 9, Width = 100 } } }, new Table() { TableName = "PCBAssembly", Columns = new Column[] { new Column() { Field = "Designer", Index = 10, Width = 100 }, new Column() { Field = "Description", Index = 11, Width = 180 } } } };
            // Condensed view: the order-level columns sit at indices 0 to 5, followed by one count
            // column (alias PN(s) NB) at index 6, giving 7 columns.
            Table[] l_condensedViewtables = new Table[] { new Table() { TableName = "BOMorder", Columns = new Column[] { new Column() { Field = "(COUNT)N°", Index = 6, Width = 50, Alias = "PN(s) NB" } } }, new Table() { TableName = "BL", Columns = new Column[] { new Column() { Field = "MFG Order", Index = 0, Width = 80 }, new Column() { Field = "Sent", Index = 1, Width = 50 } } }, new Table() { TableName = "MFGorder", Columns = new Column[] { new Column() { Field = "Boards Qty", Index = 2, Width = 80 }, new Column() { Field = "PCBA", Index = 3, Width = 100 } } }, new Table() { TableName = "PCBAssembly", Columns = new Column[] { new Column() { Field = "Designer", Index = 4, Width = 100 }, new Column() { Field = "Description", Index = 5, Width = 180 } } } };

            // Join chain shared by every mode: BOMorder to BL by DN, BL to MFGorder by order, and
            // MFGorder PCBA to PCBAssembly PCB.
            l_sqlListParams.SqlList.Associations = new Association[] { new Association() { TableName1 = "BOMorder", Field1 = "DN N°", TableName2 = "BL", Field2 = "DN N°" }, new Association() { TableName1 = "BL", Field1 = "MFG Order", TableName2 = "MFGorder", Field2 = "MFG Order" }, new Association() { TableName1 = "MFGorder", Field1 = "PCBA", TableName2 = "PCBAssembly", Field2 = "PCB" } };

            // Condensed in-prep groups by PCBA and order. Pot. return always groups by DN and PN,
            // so delivered quantities are summed per part per DN, as in the set-returned queries.
            TableField[] l_inPrepCondensedGroupBy = new TableField[] { new TableField() { TableName = "MFGorder", Field = "PCBA" }, new TableField() { TableName = "BL", Field = "MFG Order" } };
            TableField[] l_potReturnGroupBy = new TableField[] { new TableField() { TableName = "BOMorder", Field = "DN N°" }, new TableField() { TableName = "BOMorder", Field = "PN" } };

            l_sqlListParams.SqlList.OrderBys = new OrderBy[] { new OrderBy() { TableName = "PCBAssembly", Field = "Designer", Desc = false }, new OrderBy() { TableName = "MFGorder", Field = "PCBA", Desc = false } };

            // Potential return and in preparation differ only in the DN state: sent (Sent=1)
            // versus not sent (Sent=0).
            Condition[] l_potRetConditions = new Condition[]
                    {
                new Condition { Table = "BOMorder", Restriction = "SuppliedMFR=0" },
                new Condition { Table = "BOMorder", Restriction = "Returned=0" },
                new Condition { Table = "BL", Restriction = "Sent=1" },
                    };

            Condition[] l_inPrepConditions = new Condition[]
                    {
                new Condition { Table = "BOMorder", Restriction = "SuppliedMFR=0" },
                new Condition { Table = "BOMorder", Restriction = "Returned=0" },
                new Condition { Table = "BL", Restriction = "Sent=0" }
                    };

            // Having clause on the delivered total minus the requested quantity. It only makes
            // sense with the DN/PN grouping above, so it is cleared whenever an in-prep mode is
            // chosen.
            Condition[] l_potReturnHavings = new Condition[]
            {
                 new Condition() { Table="", Restriction = "SUM(IFNULL(`BOMorder`.`Delivered Qty`,0))-`BOMorder`.`Unitary Qty`(multiply)`MFGorder`.`Boards Qty`=>0" }
            };

            // Prefix and suffix wrapped around the pot. return query in condensed mode. The
            // grouped per-part rows become derived table AA and are counted per PCBA, ordered by
            // designer then PCBA.
            string[] l_potReturnCondensedSurroundingFilterCondition = new string[]{
                 "SELECT COUNT(*) AS `PN(s) NB`, AA.`MFG Order`, AA.`Sent`, AA.`Boards Qty`, AA.`PCBA`, AA.`Designer`, AA.`Description` FROM(",
                 ") AA GROUP BY AA.`PCBA` ORDER BY AA.`Designer` ASC , AA.`PCBA` ASC" };

            // Starting mode is the normal potential-return view.
            l_sqlListParams.SqlList.Tables = l_potReturnNormalViewtables;
            l_sqlListParams.SqlList.Conditions = l_potRetConditions;
            l_sqlListParams.SqlList.Havings = l_potReturnHavings;
            l_sqlListParams.SqlList.GroupBys = l_potReturnGroupBy;

            string l_title = "Potential Return";

            l_sqlListParams.SmartSqlList = new ParamsSmartSqlList();
            l_sqlListParams.SmartSqlList.HeaderHeight = 20;
            l_sqlListParams.SmartSqlList.SpaceBetweenLabel = 0;
            l_sqlListParams.SmartSqlList.TextToDisplay = "Record(s)";

            List<ParamsTextBox> l_listTx = new List<ParamsTextBox>();
            l_listTx.Add(new ParamsTextBox() { TableName = "BOMorder", Field = "PN", Description = "", Type = ParamsTextBox.InputType.SmartTextBox, Enabled = new bool[] { true } });
            l_listTx.Add(new ParamsTextBox() { TableName = "BOMorder", Field = "DN N°", Description = "", Type = ParamsTextBox.InputType.SmartTextBox, Enabled = new bool[] { true } });
            l_listTx.Add(new ParamsTextBox() { TableName = "BL", Field = "MFG Order", Description = "", Type = ParamsTextBox.InputType.SmartTextBox, Enabled = new bool[] { true } });
            l_listTx.Add(new ParamsTextBox() { TableName = "MFGorder", Field = "PCBA", Description = "", Type = ParamsTextBox.InputType.SmartTextBox, Enabled = new bool[] { true } });
            l_listTx.Add(new ParamsTextBox() { TableName = "PCBAssembly", Field = "Designer", Description = "", Type = ParamsTextBox.InputType.SmartTextBox, Enabled = new bool[] { true } });
            // Five filter boxes in five columns, each 290 wide, one per entry in l_listTx.
            ParamsFilter l_paramsFilter = new ParamsFilter() { NbTextBox = l_listTx.Count, NbColumn = 5, HorizontalPaddingLeft = 0, HorizontalSpace = 5, VerticalSpace = 0, WidthColumn = new int[] { 290, 290, 290, 290, 290 } };

            RecordViewer l_rv = new RecordViewer(m_Main.DVPELEC, l_sqlListParams, l_title, l_paramsFilter, l_listTx.ToArray());
            // Preset filters: the current user as designer and this form's PCBA.
            l_rv.SetFilterValue("PCBAssembly", "Designer", Global.UserAccess.Username);
            l_rv.SetFilterValue("MFGorder", "PCBA", PCBA);
            // The viewer's two spare check boxes are reused: box 1 toggles the condensed view and
            // box 2 the in-preparation list.
            CheckBox l_chkCondensed = l_rv.GetCheckBox1;
            CheckBox l_chkInPrep = l_rv.GetCheckBox2;

            // Rebuilds the query for the current check box combination, then refreshes. Conditions
            // is not reset here because every branch assigns it.
            Action l_action = () =>
            {
                ParamsSqlList l_sql = l_rv.SqlListParam;
                // Grouping, tables, having and wrapper are cleared first so nothing from the
                // previous mode leaks into the next; each branch then sets only what it needs.
                l_sql.GroupBys = null;
                l_sql.Tables = null;
                l_sql.Havings = null;
                l_rv.SurroundingFilterCondition = null;

                if (l_chkCondensed.Checked)
                {
                    if (l_chkInPrep.Checked)
                    {
                        // Condensed in-prep uses order-level columns with a line count, grouped by
                        // PCBA and order, with no having clause and no wrapper.
                        l_sql.Tables = l_condensedViewtables;
                        l_sql.GroupBys = l_inPrepCondensedGroupBy;
                        l_sql.Conditions = l_inPrepConditions;
                        l_rv.SetTitle = "In Preparation";
                    }
                    else
                    {
                        l_sql.Tables = l_potReturnNormalViewtables;
                        // Slot 0 of the shared normal array may still hold the in-prep BOMorder
                        // table from an earlier toggle, so it is put back before use.
                        l_sql.Tables[0] = l_potReturnBomOrderTb;
                        l_sql.Conditions = l_potRetConditions;
                        l_sql.GroupBys = l_potReturnGroupBy;
                        l_sql.Havings = l_potReturnHavings;
                        // Condensed pot. return keeps the full per-part query and lets the
                        // surrounding wrapper do the per-PCBA count.
                        l_rv.SurroundingFilterCondition = l_potReturnCondensedSurroundingFilterCondition;
                        l_rv.SetTitle = "Potential Return";
                    }
                    // Part and DN filters are emptied in both condensed modes, where rows no
                    // longer stand for single parts.
                    l_rv.SetFilterValue("BOMorder", "PN", "");
                    l_rv.SetFilterValue("BOMorder", "DN N°", "");
                }
                else
                {
                    l_sql.Tables = l_potReturnNormalViewtables;

                    if (!l_chkInPrep.Checked)
                    {
                        // Restores the pot. return BOMorder table in case the in-prep mode
                        // replaced it.
                        l_sql.Tables[0] = l_potReturnBomOrderTb;
                        l_sql.Conditions = l_potRetConditions;
                        l_sql.GroupBys = l_potReturnGroupBy;
                        l_sql.Havings = l_potReturnHavings;
                        l_rv.SetTitle = "Potential Return";
                    }
                    else
                    {
                        // In-prep puts its own BOMorder table into slot 0 of the shared array.
                        // With grouping and having left null, it lists raw order lines.
                        l_sql.Tables[0] = l_inPrepBomOrderTb;
                        l_sql.Conditions = l_inPrepConditions;
                        l_rv.SetTitle = "In Preparation";
                    }
                }

                // Runs the query with the parameters just assigned; nothing is fetched until this
                // call.
                l_rv.RefreshData();
            };

            l_chkCondensed.Visible = true;
            l_chkCondensed.Text = "Condensed View";
            // Both check boxes trigger the same rebuild, so the result depends only on their
            // combined state, not on which one changed.
            l_chkCondensed.CheckedChanged += (_, __) => { l_action(); };

            l_chkInPrep.Visible = true;
            l_chkInPrep.Text = "In Prep.";
            l_chkInPrep.CheckedChanged += (_, __) => { l_action(); };

            // Print reads the viewer's data, filter and check boxes at click time, so the export
            // follows the mode on screen.
            l_rv.SetPrintAction = () => PrintInPrepPotReturnStock(l_rv.GetSqlDataTableCopy, l_rv.GetFilter, l_rv.GetCheckBox2.Checked, l_rv.GetCheckBox1.Checked);

            l_rv.Show();
        }

        /// <summary>
        /// Writes the shown synthesis rows to an Excel report in a Reports folder under the current
        /// directory. The title, column widths and file name are chosen from the two mode flags.
        /// </summary>
        void PrintInPrepPotReturnStock(System.Data.DataTable x_DataTableToExport, string x_userFilter, bool x_inPrep, bool x_condensedView)
        {
            ExportExcel l_excelParam = new ExportExcel();
            l_excelParam.LeftHeaderPDF = x_inPrep ? "All parts In Preparation Report" : "All Potential Return parts Report";
            l_excelParam.RightHeaderPDF = "";
            l_excelParam.LeftFooterPDF = "Example Institute / Electronics Lab - 1, Example Street - 0000 EXAMPLE CITY - EXAMPLE COUNTRY";
            // &P and &N are the Excel header/footer codes for page number and page count.
            l_excelParam.RightFooterPDF = "&P&N";

            l_excelParam.StyleHeader = new ExcelStyle() { Bold = true, TextColor = System.Drawing.Color.White, UnderlineTextColor = System.Drawing.Color.DarkGreen };

            l_excelParam.StyleHeaderTable = new ExcelStyle() { Bold = false, UnderlineTextColor = System.Drawing.Color.Transparent };

            // A filter text of "1" is treated as no filter and printed empty.
            if (x_userFilter == "1") x_userFilter = "";
            l_excelParam.TitleText = new string[,] { { "User filter :", x_userFilter }, { "", "" } };

            var filename = x_inPrep ? "AllInPrep" : "AllPotentialReturn";

            if (x_condensedView)
            {
                l_excelParam.LeftHeaderPDF += " / Condensed view";
                // One width per exported column: 7 in condensed mode, 11 for in-prep (5 BOMorder +
                // 6 other columns) and 12 for pot. return (6 + 6).
                l_excelParam.WidthColumn = new float[] { 10, 5, 15, 18, 12, 60, 10 };
                filename += "Condensed";
            }
            else
            {
                if (x_inPrep) l_excelParam.WidthColumn = new float[] { 25, 10, 10, 10, 7, 10, 5, 12, 18, 12, 60 };
                else l_excelParam.WidthColumn = new float[] { 25, 10, 10, 10, 10, 7, 10, 5, 12, 18, 12, 60 };
            }

            // Example: condensed in-prep gives AllInPrepCondensed_ followed by
            // Tools.Global.CurrentDate.
            filename += "_" + Tools.Global.CurrentDate;

            // The Reports folder is created on demand, and the full path is passed as the file
            // name.
            string l_exportDirPath = Directory.GetCurrentDirectory() + "\\Reports";
            if (!Directory.Exists(l_exportDirPath)) Directory.CreateDirectory(l_exportDirPath);
            filename = l_exportDirPath + "\\" + filename;

            if (l_excelParam != null)
            {
                // An empty list shows a message instead of creating a file.
                if (x_DataTableToExport.Rows.Count > 0)
                {
                    // CopyToDataTable throws on an empty sequence, so the Any check falls back to
                    // Clone, which gives the same columns with no rows. The success message
                    // appears only when ExportTable reports no error.
                    bool l_noError = ManageStock.ExportTable(x_DataTableToExport.Select().Any() ? x_DataTableToExport.Select().CopyToDataTable<DataRow>() : x_DataTableToExport.Clone(), l_excelParam, l_exportDirPath, true, filename, true);
                    if (l_noError) MessageBox.Show("Report exported to '" + l_exportDirPath + "'", "Report Export");
                }
                else
                {
                    MessageBox.Show("Nothing to export...", "Export list empty", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// Opens a RecordViewer of this DN's BOMorderPT lines, sorted by PN. It shows the part
        /// description, required quantity (boards × unitary), quantity left after production
        /// (delivered − required), source stock location and target PT location. Example: 8 boards,
        /// unitary 2 and 20 delivered give required 16 and 4 remaining.
        /// </summary>
        void PreparePTStock()
        {
            SqlListParameters l_sqlListParams = new SqlListParameters();
            l_sqlListParams.SqlList = new ParamsSqlList();

            // The location columns join cabinet/shelf, drawer and box, plus the line's remark for
            // the source, with missing parts defaulted to empty. DN and board count sit at indices
            // 7 and 8 with width -1.
            l_sqlListParams.SqlList.Tables = new Table[] {
                    new Table() { TableName = "BOMorderPT", Columns = new Column[] { new Column() { Field = "PN", Index = 0, Width = 100 }, new Column() { Field = "Delivered Qty", Index = 2, Width = 80 }, new Column() { Field = "MFGorder.Boards Qty(multiply)BOMorderPT.Unitary Qty", Alias = "Required Qty", Index = 3, Width = 80 }, new Column() { Field = "BOMorderPT.Delivered Qty(minus)MFGorder.Boards Qty(multiply)BOMorderPT.Unitary Qty", Alias = "Remain. Qty after prod.", Index = 4, Width = 100 } } },
                    new Table() { TableName = "BL", Columns = new Column[] { new Column() { Field = "DN N°", Index = 7, Width = -1 } } },
                    new Table() { TableName = "MFGorder", Columns = new Column[] { new Column() { Field = "Boards Qty", Index = 8, Width = -1 } } },
                    new Table() { TableName = "PartNumber", Columns = new Column[] { new Column() { Field = "Short Description", Index = 1, Width = 300 } } },
                    new Table() { TableName = "STD", Columns = new Column[] { new Column() { Field = "(CONCAT)STD.Cabinet/Shelf(DEFAULT)'', \\ ,STD.Drawer(DEFAULT)'', \\ ,STD.Box(DEFAULT)'', \\ ,BOMorderPT.Remark(DEFAULT)''", Index = 5, Width = 210, Alias = "From Stock" } } },
                    new Table() { TableName = "PT", Columns = new Column[] { new Column() { Field = "(CONCAT)PT.Cabinet/Shelf(DEFAULT)'', \\ ,PT.Drawer(DEFAULT)'', \\ ,PT.Box(DEFAULT)''", Index = 6, Width = 150, Alias = "To PT Stock" } } } };

            // STD and PT are both joined from BOMorderPT, by Stock ID and by MovedToPTStockID
            // respectively.
            l_sqlListParams.SqlList.Associations = new Association[] { new Association() { TableName1 = "BOMorderPT", Field1 = "DN N°", TableName2 = "BL", Field2 = "DN N°" }, new Association() { TableName1 = "BL", Field1 = "MFG Order", TableName2 = "MFGorder", Field2 = "MFG Order" }, new Association() { TableName1 = "BOMorderPT", Field1 = "PN", TableName2 = "PartNumber", Field2 = "Part Number" }, new Association() { TableName1 = "BOMorderPT", Field1 = "Stock ID", TableName2 = "STD", Field2 = "ID", Alias = "Stock" }, new Association() { TableName1 = "BOMorderPT", Field1 = "MovedToPTStockID", TableName2 = "PT", Field2 = "ID", Alias = "Stock" } };

            l_sqlListParams.SqlList.OrderBys = new OrderBy[] { new OrderBy() { TableName = "BOMorderPT", Field = "PN", Desc = false } };

            // Restricts the list to the form's DN; this is the only record selection besides the
            // user's filters.
            l_sqlListParams.SqlList.Conditions = new Condition[]
            {
                new Condition { Table = "BOMorderPT", Restriction = "DN N°=" + DN }
            };

            string l_title = "PT Stock to prepare for DN = " + DN;

            l_sqlListParams.SmartSqlList = new ParamsSmartSqlList();
            l_sqlListParams.SmartSqlList.HeaderHeight = 20;
            l_sqlListParams.SmartSqlList.SpaceBetweenLabel = 0;
            l_sqlListParams.SmartSqlList.TextToDisplay = "Parts(s)";

            List<ParamsTextBox> l_listTx = new List<ParamsTextBox>();
            l_listTx.Add(new ParamsTextBox() { TableName = "BOMorderPT", Field = "PN", Description = "", Type = ParamsTextBox.InputType.SmartTextBox, Enabled = new bool[] { true } });
            l_listTx.Add(new ParamsTextBox() { TableName = "PartNumber", Field = "Short Description", Description = "", Type = ParamsTextBox.InputType.SmartTextBox, Enabled = new bool[] { true } });
            ParamsFilter l_paramsFilter = new ParamsFilter() { NbTextBox = l_listTx.Count, NbColumn = 2, HorizontalPaddingLeft = 0, HorizontalSpace = 5, VerticalSpace = 0, WidthColumn = new int[] { 290, 290 } };

            // Unlike the synthesis viewer, this one sets up no check boxes and presets no filters.
            RecordViewer l_rv = new RecordViewer(m_Main.DVPELEC, l_sqlListParams, l_title, l_paramsFilter, l_listTx.ToArray());

            // Print exports the viewer's current rows and filter through PrintPreparePTStock.
            l_rv.SetPrintAction = () => PrintPreparePTStock(l_rv.GetSqlDataTableCopy, l_rv.GetFilter);
            l_rv.Show();
        }


        /// <summary>
        /// Exports the PT stock list to the PCBA's Stock folder. It reuses the delivery-note export
        /// layout with its own header, column widths and an extra user-filter row.
        /// </summary>
        void PrintPreparePTStock(System.Data.DataTable x_DataTableToExport, string x_userFilter)
        {
            // Starts from the delivery-note export settings adapted through m_dictionary, so the
            // title rows and styles come from there.
            ExportExcel l_excelParam = Utils.ChangeExcelParam(m_Main.Params.ExportDeliveryNote, m_dictionary);
            l_excelParam.LeftHeaderPDF = "PT Stock Prepared for DN N°" + DN + " / ORDER N°" + MfgOrder;
            // Nine widths for column indices 0 to 8; the last two, DN N° and Boards Qty, get 0.
            l_excelParam.WidthColumn = new float[] { 25, 60, 10, 10, 11, 35, 20, 0, 0 };

            // Copies the existing title rows into an array two rows longer. The first extra row
            // gets the user filter and the second gets blanks. Example: a 3×2 title becomes 5×2
            // with the filter in row 3. Columns 0 and 1 of the new rows are written, so the title
            // needs at least two columns.
            string[,] l_newArgs = new string[l_excelParam.TitleText.GetLength(0) + 2, l_excelParam.TitleText.GetLength(1)];
            for (int i = 0; i < l_excelParam.TitleText.GetLength(0); i++)
            {
                for (int j = 0; j < l_excelParam.TitleText.GetLength(1); j++)
                    l_newArgs[i, j] = l_excelParam.TitleText[i, j];
            }
            l_newArgs[l_excelParam.TitleText.GetLength(0), 0] = "User filter :";
            l_newArgs[l_excelParam.TitleText.GetLength(0), 1] = x_userFilter == "1" ? "" : x_userFilter; ;
            l_newArgs[l_excelParam.TitleText.GetLength(0) + 1, 0] = "";
            l_newArgs[l_excelParam.TitleText.GetLength(0) + 1, 1] = "";
            l_excelParam.TitleText = l_newArgs;

            // Example: PCBA A1, order 12 and DN 34 give A1_PT_Stock_Prepared_ODR12_DN34.
            string l_filename = PCBA + "_PT_Stock_Prepared_ODR" + MfgOrder + "_DN" + DN;

            // Used only to look up the PCBA's folder path.
            RequestSimplifier l_request = new RequestSimplifier(m_Main.DVPELEC);

            if (l_excelParam != null)
            {
                if (x_DataTableToExport.Rows.Count > 0)
                {
                    // Rows are sorted by PN before export. The target folder is the PCBA path with
                    // trailing backslashes trimmed plus \Stock\, so the separator is never
                    // doubled.
                    ManageStock.ExportTable(x_DataTableToExport.Select(null, "PN").Any()?x_DataTableToExport.Select(null, "PN").CopyToDataTable<DataRow>():x_DataTableToExport.Clone(), l_excelParam, l_request.PathPCBA(PCBA).TrimEnd('\\') + "\\Stock\\", true, l_filename, true);
                }
                else
                {
                    MessageBox.Show("Nothing to export...", "Export list empty", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        #region autoCustomGenerated
        /// <summary>
        /// Disposes the container of form components together with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the labels and buttons, places them in a fixed 320×197 window and wires each
        /// button's Click to its handler. The constructor replaces the label texts set here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MfgOrderTools));
            this.lblPCBA = new System.Windows.Forms.Label();
            this.butAllInPrepPotReturn = new System.Windows.Forms.Button();
            this.butUpdatePotRet = new System.Windows.Forms.Button();
            this.butSetAllReturned = new System.Windows.Forms.Button();
            this.butSetAllReturnedDN = new System.Windows.Forms.Button();
            this.lblMfgOrder = new System.Windows.Forms.Label();
            this.lblDn = new System.Windows.Forms.Label();
            this.butPTStokReview = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblPCBA
            // 
            this.lblPCBA.AutoSize = true;
            this.lblPCBA.Location = new System.Drawing.Point(12, 9);
            this.lblPCBA.Name = "lblPCBA";
            this.lblPCBA.Size = new System.Drawing.Size(38, 13);
            this.lblPCBA.TabIndex = 0;
            this.lblPCBA.Text = "PCBA:";
            // 
            // butAllInPrepPotReturn
            // 
            this.butAllInPrepPotReturn.Location = new System.Drawing.Point(12, 59);
            this.butAllInPrepPotReturn.Name = "butAllInPrepPotReturn";
            this.butAllInPrepPotReturn.Size = new System.Drawing.Size(248, 28);
            this.butAllInPrepPotReturn.TabIndex = 1;
            this.butAllInPrepPotReturn.Text = "All In Prep / Pot. Return";
            this.butAllInPrepPotReturn.UseVisualStyleBackColor = true;
            this.butAllInPrepPotReturn.Click += new System.EventHandler(this.butAllInPrepPotReturn_Click);
            // 
            // butUpdatePotRet
            // 
            this.butUpdatePotRet.Location = new System.Drawing.Point(12, 159);
            this.butUpdatePotRet.Name = "butUpdatePotRet";
            this.butUpdatePotRet.Size = new System.Drawing.Size(121, 28);
            this.butUpdatePotRet.TabIndex = 2;
            this.butUpdatePotRet.Text = "Update Pot. Return";
            this.butUpdatePotRet.UseVisualStyleBackColor = true;
            this.butUpdatePotRet.Click += new System.EventHandler(this.butUpdatePotRet_Click);
            // 
            // butSetAllReturned
            // 
            this.butSetAllReturned.Location = new System.Drawing.Point(12, 125);
            this.butSetAllReturned.Name = "butSetAllReturned";
            this.butSetAllReturned.Size = new System.Drawing.Size(121, 28);
            this.butSetAllReturned.TabIndex = 3;
            this.butSetAllReturned.Text = "Set All Returned";
            this.butSetAllReturned.UseVisualStyleBackColor = true;
            this.butSetAllReturned.Click += new System.EventHandler(this.butSetAllReturned_Click);
            // 
            // butSetAllReturnedDN
            // 
            this.butSetAllReturnedDN.Location = new System.Drawing.Point(139, 125);
            this.butSetAllReturnedDN.Name = "butSetAllReturnedDN";
            this.butSetAllReturnedDN.Size = new System.Drawing.Size(121, 28);
            this.butSetAllReturnedDN.TabIndex = 4;
            this.butSetAllReturnedDN.Text = "Set All Returned (DN)";
            this.butSetAllReturnedDN.UseVisualStyleBackColor = true;
            this.butSetAllReturnedDN.Click += new System.EventHandler(this.butSetAllReturnedDN_Click);
            // 
            // lblMfgOrder
            // 
            this.lblMfgOrder.AutoSize = true;
            this.lblMfgOrder.Location = new System.Drawing.Point(12, 24);
            this.lblMfgOrder.Name = "lblMfgOrder";
            this.lblMfgOrder.Size = new System.Drawing.Size(54, 13);
            this.lblMfgOrder.TabIndex = 5;
            this.lblMfgOrder.Text = "MfgOrder:";
            // 
            // lblDn
            // 
            this.lblDn.AutoSize = true;
            this.lblDn.Location = new System.Drawing.Point(12, 39);
            this.lblDn.Name = "lblDn";
            this.lblDn.Size = new System.Drawing.Size(26, 13);
            this.lblDn.TabIndex = 6;
            this.lblDn.Text = "DN:";
            // 
            // butPTStokReview
            // 
            this.butPTStokReview.Location = new System.Drawing.Point(12, 91);
            this.butPTStokReview.Name = "butPTStokReview";
            this.butPTStokReview.Size = new System.Drawing.Size(248, 28);
            this.butPTStokReview.TabIndex = 7;
            this.butPTStokReview.Text = "PT Stock Review";
            this.butPTStokReview.UseVisualStyleBackColor = true;
            this.butPTStokReview.Click += new System.EventHandler(this.butPTStokReview_Click);
            // 
            // MfgOrderTools
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(320, 197);
            this.Controls.Add(this.butPTStokReview);
            this.Controls.Add(this.lblDn);
            this.Controls.Add(this.lblMfgOrder);
            this.Controls.Add(this.butSetAllReturnedDN);
            this.Controls.Add(this.butSetAllReturned);
            this.Controls.Add(this.butUpdatePotRet);
            this.Controls.Add(this.butAllInPrepPotReturn);
            this.Controls.Add(this.lblPCBA);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "MfgOrderTools";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Manufacturing Order Tools";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
