/*
 * Carries out the actions of the manufacturing-order screen. It creates, modifies and deletes
 * orders; adds, edits, sends, resets and deletes delivery notes (BL rows); deletes BOM order
 * entries; marks parts as supplied by the manufacturer; and exports or imports those parts as
 * semicolon-separated files. Each action checks that the selected records exist through
 * m_Main.RequestSimplifier, asks for confirmation in message boxes and writes through
 * m_Main.DVPELEC, and many writes end with ActionRefreshMFGOrder so the open views reload. The
 * export writes the same "PN;Unitary Qty" header that the import requires. The InitList methods
 * and InitActionSqlListDelivery hand the screen lambdas that read the current selection from
 * m_Main.FormManufacturingOrder at click time, setting some of the public Index properties as they
 * are built.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Tools;
using Tools.CustomMessage;

namespace EPDB_GalbelorPartDataBase
{
    using GUI;

    // Class that contains all the actions of the action part
    public class MainActionMfrOrder   
    {
        // manage delivery access mgmt
        public int IndexButtonSendDN { get; private set; }
        /// <summary>
        /// These indexes record where particular buttons sit in the lists built below. Each is
        /// assigned inside a button's object initializer, as in m_iIndex =
        /// IndexButtonDeletePreparedPN = 8. It therefore reads 0 until the Init method that builds
        /// that button has run, and moving a button means changing the number in that one
        /// assignment.
        /// </summary>
        public int IndexButtonGetPNClearFilter { get; private set; }
        public int IndexButtonDeletePreparedPN { get; private set; }
        public int IndexButtonCheckPreparedPN { get; private set; }
        public int IndexButtonCheckPTPN { get; private set; }
        public int IndexButtonSetResetMFRSupply { get; private set; }
        public int IndexButtonReturnPN { get; private set; }
        public int IndexButtonImportMFRSupply { get; private set; }
        public int IndexButtonExportMFRSupply { get; private set; }
        // Delimiter used in csv files
        const string m_csvSeparator = ";";
        // Headers in MFRSupply.csv Import file
        const string m_importMfrSupplyPN = "PN";
        /// <summary>
        /// With m_importMfrSupplyPN and m_csvSeparator this gives the exact first line the import
        /// accepts, "PN;Unitary Qty". The export writes the same header because its query selects
        /// columns with those names. Both strings also serve as column keys for BOMorder rows and
        /// for the current BOM table, so changing either one changes the file format and the column
        /// lookups at once.
        /// </summary>
        const string m_importMfrSupplyUnitaryQty = "Unitary Qty";
        /// <summary>
        /// Main form through which every action reaches the database object, the request helpers,
        /// the parameters and the child forms it opens or refreshes; it is set once in the
        /// constructor.
        /// </summary>
        MainForm m_Main;

        // Constructor
        public MainActionMfrOrder(MainForm x_Main)
        {
            m_Main = x_Main;
        }
        #region Add/Modify/Delete Order region
        // Add a new Manufacturing Order to the PCBA selected. 
        // When a form appears, the user can select an existing offer file or create on first added of the same PCBA
        // The field Offer Link and Date are written in the database PCBA table once for same PCBA 
        private void AddMfgOrder(string x_strPCB)
        {
            // Check if the PCB exits in the database - required
            if (m_Main.RequestSimplifier.FieldValueExists("PCBAssembly", "PCB", x_strPCB))
            {
                // Initialization of the form
                Action<AddInDataBase> initAddMenu = (AddInDataBase x_a) =>
                {
                    // Get the directory path of the recovery project
                    string strPCBDirectory = m_Main.RequestSimplifier.PathPCBA(x_strPCB); 
                    // PathPCBA gives the PCB's project directory; when that is null or empty, the
                    // offer-file picker starts from the application's default project path
                    // instead.
                    if (string.IsNullOrEmpty(strPCBDirectory))
                        strPCBDirectory = m_Main.Params.Applications.DefaultProjectPath;
                    
                    // Init fields
                    x_a.AddPath("Offer link", false, strPCBDirectory, false, false);
                    x_a.AddCalendar("Date");

                    // Extra button attached to the Boards Qty field. Its lambda reads the form
                    // fields only when clicked, so it uses what the user has typed by then, not
                    // the values present when the form was built.
                    x_a.AddButton("MFGorder", "Boards Qty", "Update All MFG Supply Qty", () =>
                      {
                          int iBoardsQty = 0;
                          int iMfgOrder = 0;
                          // Both fields must parse as integers before anything is written. For
                          // example, Boards Qty "20" and MFG Order "42" call UpdateMFRSupply(20,
                          // 42), while an empty order field or "20 pcs" shows the conversion
                          // message and changes nothing.
                          if (int.TryParse(x_a.GetValue("MFGorder", "Boards Qty"), out iBoardsQty) && int.TryParse(x_a.GetValue("MFGorder", "MFG Order"), out iMfgOrder))
                              UpdateMFRSupply(iBoardsQty, iMfgOrder);
                          else
                              MessageBox.Show("Impossible to convert the quantity or MFG order value to an integer", "Update All MFG Supply parts quantity");
                      });
                    // Fills the PCBA field of the MFGorder group with the PCB that was just
                    // checked, so the order being added or modified is tied to that PCB.
                    x_a.SetValue("MFGorder", "PCBA", x_strPCB, false); // add the pcb as additional conditions
                };
                // Create an AddInDateBase form
                m_Main.FormAdd = new AddInDataBase(m_Main.DVPELEC, m_Main.Params.InsertFilterMFGOrder, initAddMenu);
                // Add a condition that allows to check the Qty and manage error (! must be an integer value)
                m_Main.FormAdd.OnAdditionalCondition = CheckBoardQty;
                // On closing, refresh the mfg. orders list
                m_Main.FormAdd.OnAfterClosing += () =>
                {
                    // Runs when the add form closes, reloading the stock and order views so the
                    // list reflects whatever was saved.
                    ActionRefreshMFGOrder();
                };
            }
            else
            {
                // When the PCB is not found, no form is created and m_Main.FormAdd keeps its
                // previous value.
                MessageBox.Show("PCBA not found, please select a PCB in the list", "Add MFGorder", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
        }
        
        // Check the board qty value entered
        private bool CheckBoardQty()
        {
            // res is set when conversion fails, and the method returns its negation, so true means
            // the quantity is acceptable. Convert.ToInt32 throws for text such as "", "3.5" or a
            // value beyond the int range, and the catch turns any of these into the error box and
            // a false result. A null value converts to 0 and is accepted.
            bool res = false;
            try
            {
                Convert.ToInt32(m_Main.FormAdd.GetValue("MFGorder", "Boards Qty"));
            }
            catch
            {
                res = true;
                MessageBox.Show("Boards quantity must be an integer value", "MFGorder", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return !res;
        }

        // Refresh the mgf. orders list
        private void ActionRefreshMFGOrder(bool x_BOMorderOnly = false)
        {
            // ask PNs for stock update on PN list view
            m_Main.FormViewStockPN?.RefreshAll();
            // Each dependent form is refreshed only when it is open, and a null reference is
            // skipped, so this can be called whatever windows exist. The flag reaches
            // RefreshMfgList only.
            if(m_Main.FormPCBAStockDetails!=null)
                m_Main.FormPCBAStockDetails.UpdateParams(false);
            // Refresh mgf list
            m_Main.FormManufacturingOrder?.RefreshMfgList(x_BOMorderOnly); // refresh BOM list
        }

        // Delete the Order selected
        private void DeleteMfgOrder(string x_strMFGOrderID)
        {
            // Counts the BL rows whose MFG Order equals the selected id by selecting that column
            // and taking Rows.Count. The order is deleted only when this count is 0 and the user
            // confirms. With 2 linked rows the box reads "There are 2 BL(s)..." and nothing
            // changes, so the delivery notes must first be removed with Delete DN.
            int iNbeDN = m_Main.DVPELEC.SendRequest(MySQLRequestCreator.SelectInTable("BL", new string[] { "MFG Order" }, // selected row
                                            MySQLRequestCreator.CreateCondition("BL", "MFG Order", x_strMFGOrderID)), Tools.ManageDataBase.Access.Read).Rows.Count; // look for BL belonging to the MFG Order selected

            // check order existence
            if (m_Main.RequestSimplifier.FieldValueExists("MFGorder", "MFG Order", x_strMFGOrderID))
            {
                // Check if there are some DN attached to this MFG order (if yes : user need to delete them before being able to delete the order and its BOM
                if (iNbeDN > 0) 
                {
                    MessageBox.Show(string.Format("There {0} {1} BL(s) attached to the order {2}\nPlease delete the DN first!", (iNbeDN>1)?"are":"is", iNbeDN, x_strMFGOrderID), "Delete order", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    // statement
                    if (MessageBox.Show(string.Format("Do you want to delete the order {0} ?", x_strMFGOrderID), "Delete order", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
                    {
                        // Request MFG Order deletion
                        m_Main.DVPELEC.SendRequest(MySQLRequestCreator.DeleteTableRowFromFieldValue("MFGorder", "MFG Order=" + x_strMFGOrderID), Tools.ManageDataBase.Access.Write);
                        // Action refresh mfg order list - BOM list not required -> false
                        ActionRefreshMFGOrder(false);
                    }
                }
            }
            else
            {
                MessageBox.Show("Manufacturing order does not exist, please select another or create a new one in the Mfg Order list", "Delete MFG Order", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
        }

        // Modify the manufacturing order
        private void ModifyMfgOrder(string x_strPCB, string x_strMFGOrderID)
        {
            // check pcb and order existence
            if (m_Main.RequestSimplifier.FieldValueExists("PCBAssembly", "PCB", x_strPCB) && 
                m_Main.RequestSimplifier.FieldValueExists("MFGorder" , "MFG order", x_strMFGOrderID))
            {
                // Reuses the add form. AddMfgOrder, with the PCB already checked above, assigns a
                // new m_Main.FormAdd, and the next two lines switch that same instance to the
                // selected order and set LockModify. The order of these calls matters: calling
                // ChangeMode before AddMfgOrder would act on the previous form, or on null.
                AddMfgOrder(x_strPCB);
                m_Main.FormAdd.ChangeMode(x_strMFGOrderID);
                m_Main.FormAdd.LockModify = true;
            }
            else
            {
                MessageBox.Show("Manufacturing order or PCBA does not exist, please select another or create a new one in the Mfg Order list", "Modify MFG order", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
        }
        
        // Update the all the quantity of supplied MFR part to x_quantity of a MFR manufacturing order
        public void UpdateMFRSupply(int x_quantity, int x_mfgOrder)
        {
            // The join pairs each BOMorder row with its BL row through DN N°, so the condition on
            // BL.MFG Order reaches the BOM entries of every delivery note of the order. Only rows
            // with SuppliedMFR = 1 qualify. The UPDATE below reuses the same table and condition
            // strings, so it targets the rows counted here.
            string strTables = "`BOMorder` INNER JOIN `BL` ON `BOMorder`.`DN N°` = `BL`.`DN N°` ";
            string strCondition = string.Format("WHERE `BOMorder`.`SuppliedMFR`= 1 AND `BL`.`MFG Order`={0}", x_mfgOrder);
            DataTable table = m_Main.DVPELEC.SendRequest("SELECT `N°` FROM "+ strTables + strCondition, Tools.ManageDataBase.Access.Read);

            // When no row matches, the method stops after an information box and sends no update.
            if (table.Rows.Count == 0)
            {
                MessageBox.Show(string.Format("No MFR Supply part found for the MFG Order '{0}'", x_mfgOrder), "Update All MFG Supply parts quantity", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            else
            {
                // After confirmation, every matching row gets Delivered Qty = Unitary Qty ×
                // boards. A part with Unitary Qty 3 on a 20-board order is set to 60 in each
                // delivery note where it is marked as supplied by the manufacturer. Cancel returns
                // before any write.
                if (MessageBox.Show(string.Format("'{0}' MFR Supply part(s) have been found, do you want to update their quantity associated to {1} boards for ALL DNs of the MFG order '{2}' ?", table.Rows.Count, x_quantity, x_mfgOrder), 
                                    "Update All MFG Supply parts quantity", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                    return;

                // Request Delivered Qty unitaryQty*x_quantity where BOM order is supplied by MFR for the manufacturing order
                int iNbeUpdate = m_Main.DVPELEC.SendUpdateRequest("UPDATE " + strTables +
                                                        string.Format("SET `BOMorder`.`Delivered Qty`= `BOMorder`.`Unitary Qty` * {0} ", x_quantity) +
                                                        strCondition, Tools.ManageDataBase.Access.Write);

                // Reports the count returned by SendUpdateRequest rather than the number found
                // above; no view refresh happens here.
                MessageBox.Show(string.Format("'{0}' MFR Supply part(s) have been set to their required quantity", iNbeUpdate), "Update All MFG Supply parts quantity", MessageBoxButtons.OK);
            }
        }
        #endregion

        #region DN action region
        // Reset a DN that has been sent with the button "Send DN" at true
        // In case of some PNs have been returned, the operator has to delete or change status of all the PN(s) first
        private bool ResetDeliveryNote(string x_strSelectedDN)
        {
            // bReset becomes true only when the user confirms and the update is sent; the Send DN
            // button refreshes the views only in that case.
            bool bReset = false;
            // Check if the DN exists
            if (m_Main.RequestSimplifier.FieldValueExists("BL", "DN N°", x_strSelectedDN))
            {
                // Get the data of the returned PN(s), if any returned, the user has to change/delete them to be able to reset and modify if it is needed the DN
                DataTable table = m_Main.DVPELEC.SendRequest(m_Main.RequestSimplifier.GetPNReturned(x_strSelectedDN), Tools.ManageDataBase.Access.Read);
                // GetPNReturned lists the parts of this DN that were already returned. Any such
                // row blocks the reset and the method returns false, so those entries must be
                // changed or deleted first.
                if (table.Rows.Count > 0)
                    MessageBox.Show(string.Format("There are {0} PN(s) that have been already returned.\nImpossible to change the DN status", table.Rows.Count), "Error reset DN", MessageBoxButtons.OK, MessageBoxIcon.Error);
                else
                {
                    // On confirmation the BL row gets Sent = 0 and Emission Date = NULL, the same
                    // state AddDN gives a new delivery note.
                    if (MessageBox.Show("Are you sure you want to set back the DN N°" + x_strSelectedDN + " to 'not sent' status ?", "Reset DN", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                    {
                        // Reset Sent and Emission Date fields for the Delivery Note selected
                        m_Main.DVPELEC.SendRequest(MySQLRequestCreator.UpdateTable("BL", new string[] { "Sent=0", "Emission Date=NULL" },
                            MySQLRequestCreator.CreateCondition("BL", "DN N°", x_strSelectedDN)), Tools.ManageDataBase.Access.Write);
                        bReset = true;
                    }
                }
            }
            else
            {
                MessageBox.Show("Delivery note does not exist, please select another or create a new one in the DN list", "Reset DN", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return bReset;
        }

        // Add a DN to the selected order
        private bool AddDN(string x_strMFGorder)
        {
            // bDNadded reports whether a row was inserted. The Add DN button ignores it because
            // the views are already refreshed inside.
            bool bDNadded = false;
            // check if mfg order exist
            if (m_Main.RequestSimplifier.FieldValueExists("MFGorder", "MFG Order", x_strMFGorder))
            {
                // An order whose Type field reads "2", which the message calls type 'PCB', cannot
                // receive delivery notes. The test compares the string returned by GetMFGData.
                if (m_Main.RequestSimplifier.GetMFGData(x_strMFGorder, "Type") == "2")
                {
                    MessageBox.Show("Manufacturing order type is 'PCB', can not add a Delivery Note", "Add DN", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                // Two questions follow: OK to add the note, then Yes or No for the ToPT flag,
                // stored as "1" or "0". Cancelling the first question leaves the database
                // unchanged; the second only chooses the flag.
                if (MessageBox.Show("Do you want to add a new delivery note to the Order " + x_strMFGorder + " ?", "New DN", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                {
                    // The new BL row is inserted with DN N° set to NULL, leaving the number to the
                    // database, plus Sent = 0 and no Emission Date. It therefore starts as an
                    // unsent note that the Send DN button can later send.
                    string ToPT = (MessageBox.Show("Do you want to set this DN to a SM902 PT preparation ?", "Add DN", MessageBoxButtons.YesNo) == DialogResult.Yes ? "1" : "0");
                    // Add a new BL entry, no date as unsent
                    m_Main.DVPELEC.SendRequest(MySQLRequestCreator.InsertInTable("BL",
                    new string[] { "DN N°=NULL", "MFG Order=" + x_strMFGorder,
                                    "Emission Date=NULL",  "Sent=0", "ToPT="+ToPT}), Tools.ManageDataBase.Access.Write);
                    // Refresh the lists :
                    ActionRefreshMFGOrder();
                    bDNadded = true;
                }
            }
            else
            {
                MessageBox.Show("Manufacturing order does not exist, please select another or create a new one in the Mfg Order list", "Add DN", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return bDNadded;
        }

        // Edit the DN
        private void EditDN(string x_strDN)
        { 
            // check if the DN exists
            if (m_Main.RequestSimplifier.FieldValueExists("BL", "DN N°", x_strDN))
            {
                // Ask for the DN Remark - get the previous value and display it in the Message Box
                string oldRemark = m_Main.RequestSimplifier.GetDNData(x_strDN, "Remark");
                // The dialog is pre-filled with the stored remark. Any non-null answer, even an
                // empty one, replaces the remark and the views reload.
                string remark = (string)InputMessage.Show("DN remark :", oldRemark, "Add DN", false);
                // Update the Remark only if the user has not aborded the form
                if (remark != null) 
                {
                    // Request Update
                    m_Main.DVPELEC.SendRequest(MySQLRequestCreator.UpdateTable("BL", new string[] { "Remark=" + remark },
                                                                            MySQLRequestCreator.CreateCondition("BL", "DN N°", x_strDN)), Tools.ManageDataBase.Access.Write);
                    
                    ActionRefreshMFGOrder();
                }
            }
            else
            {
                MessageBox.Show("Delivery note does not exist, please select another or create a new one in the DN list", "Edit DN", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
        }

        // Delete the DN selected
        private bool DeleteDN(string x_strDN)
        {
            // bDeleted is set only by a confirmation. iNbePN, counted through CountPNInPrep, feeds
            // only the wording of the unsent-note question: 1 gives "its 1 PN" and 3 gives "its 3
            // PNs".
            bool bDeleted = false;
            int iNbePN = 0;
            if (m_Main.RequestSimplifier.FieldValueExists("BL", "DN N°", x_strDN))
            {
                // Get the number of PN(s) in prep with several BOM orders of the DN on which the preparation are attached
                iNbePN = m_Main.RequestSimplifier.CountPNInPrep(x_strDN);

                // check if the DN has been sent
                if (m_Main.RequestSimplifier.IsDNSent(x_strDN) == 1)
                {
                    // A DN counted as sent (IsDNSent returns 1) gets the stronger warning about
                    // prepared, potential-return and returned parts. Any other value falls through
                    // to the ordinary question below.
                    if (MessageBox.Show("The DN " + x_strDN + " has already been sent, do you still want to delete it.\nAll prep./pot. return/returned PNs will be deleted and the stock might need to be updated manually", "Delete DN",
                        MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
                        bDeleted = true;
                }
                else if (MessageBox.Show(string.Format("Do you want to delete the DN {0} and its {1} PN{2} associated.\n", x_strDN, iNbePN, (iNbePN > 1) ? "s":"") +
                    string.Format("All prep.PNs will be deleted and the stock might need to be updated manually"), "Delete DN",
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
                    bDeleted = true;

                // BOMorder rows referencing the DN are removed before the BL row itself. Neither
                // delete touches stock quantities, which is why both prompts tell the user the
                // stock may need a manual update.
                if (bDeleted)
                {
                    // Request DN and prepared PNs deletion in the database
                    m_Main.DVPELEC.SendRequest(MySQLRequestCreator.DeleteTableRowFromFieldValue("BOMorder", "DN N°=" + x_strDN), Tools.ManageDataBase.Access.Write);
                    // Delete DN
                    m_Main.DVPELEC.SendRequest(MySQLRequestCreator.DeleteTableRowFromFieldValue("BL", "DN N°=" + x_strDN), Tools.ManageDataBase.Access.Write);

                    // Action refresh list
                    ActionRefreshMFGOrder();
                }
            }
            else
            {
                MessageBox.Show("Delivery note does not exist, please select another or create a new one in the DN list", "Delete DN", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return bDeleted;
        }
        #endregion

        // Delete a BOM order entry identified by its m_BOMorderID (ID in db)
        private bool DeleteBOMorderID(string x_strBOMorderID)
        {
            // BOMorderPTID starts at "0", meaning no linked BOMorderPT entry. Only the
            // in-preparation branches below look the link up, so for a part supplied by the
            // manufacturer no BOMorderPT row is deleted.
            bool bDeleted = false;
            string BOMorderPTID = "0";
            // Delivered Qty and PN are read through BOMorderData ahead of the existence check. The
            // quantity selects which confirmation is shown and is quoted in it.
            int iDeliveredQty = Utils.StringToInt(m_Main.RequestSimplifier.BOMorderData(x_strBOMorderID, "Delivered Qty"));
            string PN = m_Main.RequestSimplifier.BOMorderData(x_strBOMorderID, m_importMfrSupplyPN);

            // check if the BOM order reference exists
            if (m_Main.RequestSimplifier.FieldValueExists("BOMorder", "N°", x_strBOMorderID))
            {
                // BOMorderData returns a string, so a true SuppliedMFR value is matched against
                // true.ToString(), which is "True". Such entries get a plain confirmation quoting
                // the supplied quantity.
                if (m_Main.RequestSimplifier.BOMorderData(x_strBOMorderID, "SuppliedMFR") == true.ToString())
                {
                    if (MessageBox.Show(string.Format("Are you sure you want to delete the PN{0} supplied by MFR with a quantity = {1}", PN, iDeliveredQty), "Delete BOMorder", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                        bDeleted = true;
                }
                else if (iDeliveredQty > 0)
                {
                    // Entries with a delivered quantity above 0 count as parts in preparation.
                    // This message warns that deleting leaves the stock to be corrected by hand
                    // and points to the return mode of the check form instead.
                    string message = "Are you sure you want to delete the preparation associated to the PN " + PN + " ?\n";
                    message += string.Format("WARNING : if you press OK : check/update manually the stock due to {0} PN(s) in preparation.\n", iDeliveredQty);
                    message += "SUGGESTED : If you want to return the PN(s) automatically, press Cancel and use 'Check Prepared PN' button with Back in stock mode";
                    
                    // GetBOMMovedToPT gives the id of a linked BOMorderPT row. Null, empty or "0"
                    // means there is none; otherwise the user is told that row will be deleted
                    // too.
                    BOMorderPTID = m_Main.RequestSimplifier.GetBOMMovedToPT(x_strBOMorderID);
                    if (!string.IsNullOrEmpty(BOMorderPTID) && BOMorderPTID != "0")
                        message += ".\n\nNB: The BOM order moved to PT information will also be deleted ...";

                    if (MessageBox.Show(message, "Delete BOMorder", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
                        bDeleted = true;
                }
                else
                {
                    // With a delivered quantity of 0 or less, nothing is in preparation, so only a
                    // question is asked. It still mentions a linked BOMorderPT row when there is
                    // one.
                    string message = "Are you sure you want to delete the preparation associated to the PN " + PN + " ?\n";

                    BOMorderPTID = m_Main.RequestSimplifier.GetBOMMovedToPT(x_strBOMorderID);
                    if (!string.IsNullOrEmpty(BOMorderPTID) && BOMorderPTID != "0")
                        message += ".\n\nNB: The BOM order moved to PT information will also be deleted ...";

                    if (MessageBox.Show(message, "Delete BOMorder", 
                        MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                        bDeleted = true;
                }

                // Delete bOMorder Entry
                if (bDeleted)
                {
                    // The BOMorder row is deleted first, then the linked BOMorderPT row when its
                    // id is set, and the list is refreshed with the BOM-only flag.
                    m_Main.DVPELEC.SendRequest(MySQLRequestCreator.DeleteTableRowFromFieldValue("BOMorder", "N°=" + x_strBOMorderID), Tools.ManageDataBase.Access.Write);

                    // Delete BOMorderPT Entry
                    if (!string.IsNullOrEmpty(BOMorderPTID) && BOMorderPTID != "0")
                        m_Main.DVPELEC.SendRequest(MySQLRequestCreator.DeleteTableRowFromFieldValue("BOMorderPT", "N°=" + BOMorderPTID), Tools.ManageDataBase.Access.Write);

                    ActionRefreshMFGOrder(true);
                }
            }
            else
            {
                MessageBox.Show("Manufacturing order BOM reference not found, please select another one the PN list", "Reset DN", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return bDeleted;
        }

        // Insert the x_iSuppliedQty part PN identified by its order (x_strMFGOrder) and DN N° (x_strDN)
        // Called by 'Set MFR supply'
        // Add the MFR supply PN to the current preparation
        private bool InsertMFRSupply(string x_strPartNumber, string x_strDN, int x_iSuppliedQty, string x_strMFGOrder)
        {
            // Inserts one BOMorder row marking the part as supplied by the manufacturer for the
            // given DN; bInserted is true only after that insert is sent.
            bool bInserted = false;

            if (checkPN_MFG_DN(x_strPartNumber, x_strDN, x_strMFGOrder))
            {
                // Check if the DN has already been sent
                int iBLsended = m_Main.RequestSimplifier.IsDNSent(x_strDN);

                // IsDNSent returning -1 is treated as no usable delivery note. Values 0 and 1 both
                // let the insert go ahead, so the sent state does not block it.
                if (iBLsended == -1)
                {
                    MessageBox.Show("You must select or create a DN first to set the PN to be supplied", "Set MFR supply", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else if (x_iSuppliedQty <= 0)
                {
                    // Zero or negative quantities are refused: an answer of 0 in the quantity
                    // prompt shows this error and writes nothing.
                    MessageBox.Show("The quantity must be greater than 0", "Set MFR supply", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    // Insert the quantity for the PN for the DN refered as a supplied part from the manufacturer PN identified by its ID
                    m_Main.DVPELEC.SendRequest(MySQLRequestCreator.InsertInTable("BOMorder",
                        new string[] { "PN=" + x_strPartNumber, "N°=NULL", "DN N°=" + x_strDN, "Unitary Qty="+ m_Main.RequestSimplifier.GetUnitaryQty(x_strPartNumber, m_Main.RequestSimplifier.GetMFGData(x_strMFGOrder, "PCBA")), 
                        "Delivered Qty="+ x_iSuppliedQty, "Returned=0", "SuppliedMFR=1"}), Tools.ManageDataBase.Access.Write);

                    // The row just inserted takes Unitary Qty from GetUnitaryQty for the part on
                    // the order's PCBA and Delivered Qty from the caller. It also gets Returned =
                    // 0, SuppliedMFR = 1 and a NULL N°, after which the BOM list is refreshed.
                    ActionRefreshMFGOrder(true);
                    bInserted = true;
                }
            }
            return bInserted;
        }
        
        // Export the manufacturer supplied parts of the order (or of the DN only) to a CSV file
        private void ExportMfrSupply(string x_pcb, string x_mfgOrder, string x_dn = null)
        {
            // Open the save file dialog
            SaveFileDialog saveFileDialog = new SaveFileDialog();

            ManageExcel manageExcel = new ManageExcel();

            // set dialog box initial file name
            string conditions;
            string subject;

            // With a DN, rows are filtered on BOMorder.DN N° and the file is named, for example,
            // MFRsupply_A1_MFG42_DN7 for PCB "A1", order 42 and DN 7. Without a DN, the filter is
            // BL.MFG Order and the name drops the DN suffix; subject only feeds the messages.
            if (!string.IsNullOrEmpty(x_dn))
            {
                saveFileDialog.FileName = "MFRsupply_" + x_pcb + "_MFG" + x_mfgOrder + "_DN" + x_dn;
                conditions = "WHERE `BOMorder`.`SuppliedMFR`= 1 AND `BOMorder`.`DN N°`=" + x_dn;
                subject = "MFG Order '" + x_mfgOrder + "' / DN '" + x_dn + "'";
            }
            else
            {
                saveFileDialog.FileName = "MFRsupply_" + x_pcb + "_MFG" + x_mfgOrder;
                conditions = "WHERE `BOMorder`.`SuppliedMFR`= 1 AND `BL`.`MFG Order`=" + x_mfgOrder;
                subject = "MFG Order '" + x_mfgOrder + "'";
            }
            // set dialog box filter options
            saveFileDialog.Filter = "Import/Export Files|*.csv|All files|*.*";

            // set default paths
            string strPCBDirectory = m_Main.RequestSimplifier.DataPCBA(x_pcb, "Path"); // path in EPDB
            // Starts the dialog in the PCB's stored Path when that directory exists, otherwise in
            // a fixed fallback directory.
            saveFileDialog.InitialDirectory = (Directory.Exists(strPCBDirectory)) ? strPCBDirectory : "V:\\EnCours";

            // Display the file saving form
            if (saveFileDialog.ShowDialog() != DialogResult.OK)
                return;

            Utils.WaitCursor();

            // Request
            string strTables = "`BOMorder` INNER JOIN `BL` ON `BOMorder`.`DN N°` = `BL`.`DN N°` ";
            // Only PN and Unitary Qty are selected, so the DataTable's column names, and thus the
            // header line, are exactly what ImportMfrSupply checks for. The join with BL lets the
            // order-wide filter use BL.MFG Order.
            DataTable table = m_Main.DVPELEC.SendRequest("SELECT `PN`, `Unitary Qty` FROM " + strTables + conditions, Tools.ManageDataBase.Access.Read);

            // When no part matches, an information box appears and no file is written, even though
            // a file name was already chosen.
            if (table.Rows.Count == 0)
            {
                MessageBox.Show("No MFR Supply part found for the " + subject, "Export MFR Supply", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Create the csv string
            List<string> linesOut = new List<string>();

            // Add the column names as the first line
            string[] columnNames = table.Columns.Cast<DataColumn>().
                                   Select(column => column.ColumnName).
                                   ToArray();
            // The header is the column names joined by ";" and each row is its ItemArray joined
            // the same way, so a part R12 with Unitary Qty 4 becomes the line "R12;4".
            string headerLine = string.Join(m_csvSeparator, columnNames);
            linesOut.Add(headerLine);
            // Add the rows
            var rowsOut = table.AsEnumerable()
                    .Select(row => string.Join(m_csvSeparator, row.ItemArray));
            linesOut.AddRange(rowsOut);

            // Restores the normal cursor set before the query, ahead of the file write.
            Utils.DefaultCursor();
            // write in csv file
            try
            {
                // WriteAllLines creates the file or overwrites an existing one. Any exception,
                // such as a lock held by another program, lands in the catch below.
                File.WriteAllLines(saveFileDialog.FileName, linesOut);
                MessageBox.Show(string.Format("{0} MFR Supply items have been exported to {1} file for the {2}", table.Rows.Count, saveFileDialog.FileName, subject), "Export MFR Supply", MessageBoxButtons.OK);
            }
            catch
            {
                MessageBox.Show("Can't write in the Export file\nCheck if it's not already open", "Export MFR Supply", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
        }

        // Import the manufacturer part to set from a CSV DataTable exported file
        private bool ImportMfrSupply(string x_pcb, string x_mfgOrder, string x_dn)
        {
            // Open the open file dialog
            OpenFileDialog openFileDialog = new OpenFileDialog();
            // set default paths
            string strPCBDirectory = m_Main.RequestSimplifier.DataPCBA(x_pcb, "Path");// path in EPDB
            // Uses the same start-directory rule as the export: the PCB's stored Path if it
            // exists, otherwise the fixed fallback.
            if(!Directory.Exists(strPCBDirectory))
                strPCBDirectory = "V:\\EnCours";
            openFileDialog.InitialDirectory = strPCBDirectory;

            // set dialog box filter options
            openFileDialog.Filter = "Import/Export Files|*.csv|All files|*.*";

            // Display the file opening form
            if (openFileDialog.ShowDialog() != DialogResult.OK)
                return false;
            
            string[] linesInded;

            // read the import file
            try
            {
                linesInded = File.ReadAllLines(openFileDialog.FileName);
            }
            catch
            {
                MessageBox.Show("Can't read the MFR supply import file\nCheck if it's not already open", "Import MFR Supply", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // Header check
            string csvHeader = m_importMfrSupplyPN + m_csvSeparator + m_importMfrSupplyUnitaryQty; // Order is important (PN; unitaryqty)
            // The first line must equal "PN;Unitary Qty" exactly, with the same case and order and
            // no extra columns. An empty file or any other header stops the import before the
            // database is read.
            if (linesInded.Length == 0 || linesInded[0] != csvHeader)
            {
                MessageBox.Show("The columns in the import file does not correspond to the DataTable columns to be imported\nImpossible to Import", "Import MFR Supply", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            Utils.WaitCursor();

            // The report is built in memory throughout and written next to the import file at the
            // end, whether or not the import goes ahead.
            StringBuilder builderReport = new StringBuilder();
            builderReport.AppendLine("***************************************************");
            builderReport.AppendLine("************* MFR Supply Import report ************");
            builderReport.AppendLine("***************************************************");
            builderReport.AppendLine();
            builderReport.AppendLine("---------------------------------------------------");
            builderReport.AppendLine("Header Check OK:");
            builderReport.AppendLine(csvHeader);
            builderReport.AppendLine();
            builderReport.AppendLine("---------------------------------------------------");
            builderReport.AppendLine("Check Import criteria with Manufacturing order is based on: ");
            builderReport.AppendLine(" 1- PN found in MFG Order and in import file, then");
            builderReport.AppendLine(" 2- Report a warning message if more than 1 entry found (several prep. and/or MFR supply) for the same PN else");
            builderReport.AppendLine(" 3- Report a warning message if PN of current DN is already set in preparation or if more than 1 entry found (several prep. and/or MFR supply) for the same PN else");
            builderReport.AppendLine(" 4- Report a warning message if PN of current DN is already set as 'MFR Supply' else");
            builderReport.AppendLine(" 5- Report an info message if imported PN is not fond in the current manufacturing order BOM");
            builderReport.AppendLine(" 5- Report an info message if imported and current DN 'Unitary Qty' differs");
            builderReport.AppendLine(" 6- Set the imported PN found in current DN as a MFR supply for all Delivered Qty if NOT a warning (2, 3, 4) nor PN not found (5)");
            builderReport.AppendLine();
            builderReport.AppendLine("---------------------------------------------------");
            builderReport.AppendLine("Reading Import file with check:\n");

            // Counters for the summary. iNbImported counts lines queued for insertion, and
            // iNbWarning counts lines skipped because the order already has an entry for the part.
            // iNbMFGOrderPNnotFound counts lines skipped because the part is not in the order's
            // BOM, and iNbInfoUnitaryQty counts queued lines whose unitary quantity differs from
            // the BOM.
            int iNbImported = 0;
            int iNbWarning = 0;
            int iNbInfoUnitaryQty = 0;
            // DeliveryQtyTable, read next, holds the BOMorder rows of every DN of the order, not
            // only the target DN, so an entry anywhere in the order blocks a part.
            // currentBOMorderTable is the table built by the manufacturing-order form and is
            // searched by Part Number.
            int iNbMFGOrderPNnotFound = 0;

            // Get all the delivered qty values of the DN(s) related to the current manufacturing order
            string strCondition = "WHERE `BL`.`MFG Order`=" + x_mfgOrder;

            // get current delivered quantity entries
            DataTable DeliveryQtyTable = m_Main.DVPELEC.SendRequest("SELECT * FROM " + 
                                                                        "`BOMorder` INNER JOIN `BL` ON `BOMorder`.`DN N°` = `BL`.`DN N°` "
                                                                        + strCondition, Tools.ManageDataBase.Access.Read);

            // BOM Order current DataTable
            DataTable currentBOMorderTable = m_Main.FormManufacturingOrder.createMfgOrderDataTable(null);
            // Table containing the Delivered Qty, Unitary Qty and PN for all BOM order items to be created
            DataTable toAddTable = m_Main.DVPELEC.SendRequest(MySQLRequestCreator.SelectAllInTable("BOMorder", MySQLRequestCreator.CreateCondition("BOMorder", new string[] { "DN N°=0" })), Tools.ManageDataBase.Access.Read);
            // toAddTable is fetched with the condition DN N° = 0 only to obtain BOMorder's column
            // layout. Clear drops any rows that came back and keeps the columns, so NewRow below
            // yields rows with BOMorder's columns.
            toAddTable.Clear(); // Clear the columns data to use it only for adding
            // For each item in the import file, check if the same PN is found once in the
            for (int i = 1; i < linesInded.Length; i++)
            {
                // Each data line is split on ";", the first character of m_csvSeparator. Element 0
                // is taken as the part number and element 1 as the unitary quantity text.
                string[] filecolumns = linesInded[i].Split(m_csvSeparator[0]);

                // Find the BOM order entries of the current manufacturing order related to the imported PN
                DataRow[] row = DeliveryQtyTable.Select("`PN` = " + "'" + filecolumns[0] + "'");

                // If the same PN is found more than once, report a warning message
                if (row.Length > 1)
                {
                    // Two or more existing entries for the part in the order, whether in
                    // preparation or supplied by the manufacturer, skip the line with a warning.
                    iNbWarning++;
                    builderReport.AppendLine(string.Format("Warning : Skip Import, {0} BOM order entries (In prep. or MFR supply) have already been found for the same PN '{1}'", row.Length, filecolumns[0]));
                }
                // If only one item is found, let's check which type of 
                else if(row.Length == 1)
                {
                    // A single existing entry also skips the line; SuppliedMFR only chooses which
                    // warning text is written. A line is therefore queued only when the order has
                    // no BOMorder entry for that part.
                    if((bool)row[0]["SuppliedMFR"])
                    {
                        iNbWarning++;
                        builderReport.AppendLine("Warning : Skip Import, MFR Supply entry has already been found for the same PN '" + filecolumns[0] + "'");
                    }
                    else //if found as an in prep. entry - dpn't update it
                    {
                        iNbWarning++;
                        builderReport.AppendLine("Warning : Skip Import, In prep. entry has already been found for the same PN '" + filecolumns[0] + "'");
                    }
                }
                else // *) PN not found in the current delivery note
                {
                    // Check if PN import is found in current manufacturing order, if item not found in the current manufacturing order raise an 'info' message and continue
                    DataRow[] MFGOrderRow = currentBOMorderTable.Select("`Part Number` = " + "'" + filecolumns[0] + "'");
                    // A part absent from the order's BOM is reported as info, counted and skipped
                    // with continue, so it counts neither as a warning nor as imported.
                    if (MFGOrderRow.Length == 0)
                    {
                        // *) found item is not found in current manufacturing order, report them in the file to copy/paste to another manufacturing order
                        builderReport.AppendLine("Info    : Skip Import, imported PN '"+ filecolumns[0] + "' not found in current Manufacturing order");
                        iNbMFGOrderPNnotFound++;
                        continue;
                    }
                    // Check if 'Unitary Qty' is the same, else warning
                    else if (((long)MFGOrderRow[0][m_importMfrSupplyUnitaryQty]).ToString() != filecolumns[1])
                    {
                        // Unitary quantities are compared as text, with the BOM value cast to long
                        // and formatted: 2 matches "2", while "02" or "2.0" differ. A difference
                        // is only reported and the line is still queued.
                        builderReport.AppendLine(string.Format("Info    : Imported Unitary Qty ({0}) differs from current one : PN '{1}' Qty = {2}", filecolumns[1], filecolumns[0], MFGOrderRow[0][m_importMfrSupplyUnitaryQty]));
                        iNbInfoUnitaryQty++;
                    }

                    // else : ok, import and count new found supplied by MFR PN
                    // ... add into new row
                    DataRow newRow = toAddTable.NewRow();
                    // The queued row takes its DN from the selected delivery note and both
                    // quantities from the BOM row, not from the file. Delivered Qty is the BOM's
                    // Required Qty and Unitary Qty the BOM's value, so a file line "C5;1" for a
                    // part with Required Qty 40 queues Delivered Qty 40.
                    newRow["DN N°"] = x_dn;
                    newRow["Delivered Qty"] = MFGOrderRow[0]["Required Qty"];
                    newRow[m_importMfrSupplyUnitaryQty] = MFGOrderRow[0][m_importMfrSupplyUnitaryQty];
                    newRow[m_importMfrSupplyPN] = filecolumns[0];
                    toAddTable.Rows.Add(newRow); // add the row to the table of entries to add
                    iNbImported++;
                }
            }

            builderReport.AppendLine();
            // Not imported is the data-line count minus the queued lines, which equals warnings
            // plus not-found infos. With 10 lines after the header and 6 queued, it reports 4, for
            // example 3 warnings and 1 info.
            builderReport.AppendLine(string.Format("Not imported = {0}:", linesInded.Length - 1 - iNbImported));
            builderReport.AppendLine(string.Format("  {0} warning(s) found", iNbWarning));
            builderReport.AppendLine(string.Format("  {0} info(s) found", iNbMFGOrderPNnotFound));
            builderReport.AppendLine();
            builderReport.AppendLine(string.Format("Imported = {0}:", iNbImported));
            builderReport.AppendLine(string.Format("  {0} info(s) found", iNbInfoUnitaryQty));

            // The report path is built from the import file's folder and name, so parts.csv
            // produces parts_report.txt beside it.
            string strreportFile = Path.GetDirectoryName(openFileDialog.FileName) + "\\" + Path.GetFileNameWithoutExtension(openFileDialog.FileName) + "_report.txt";
            Utils.DefaultCursor();
            bool bAbortImport = false;
            // Any warning makes the user confirm. Cancel sets bAbortImport, which skips every
            // insert but still lets the report be written.
            if(iNbWarning>0)
            {
                if (MessageBox.Show(string.Format("{0} warnings ref(s) found.\nAre you sure you want to continue ?", iNbWarning), "Import MFR Supply", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
                    bAbortImport = true;
            }
            // Update ?
            if (!bAbortImport)
            {
                // Each queued row becomes one INSERT into BOMorder for the selected DN with
                // SuppliedMFR = 1, carrying the queued Delivered Qty, Unitary Qty and PN.
                Utils.WaitCursor();

                // the datatable now contains all the data to be imported (difference)
                builderReport.AppendLine();
                builderReport.AppendLine("---------------------------------------------------");
                builderReport.AppendLine(string.Format("Import {0} ref(s) into database...", toAddTable.Rows.Count));
                
                // Finally, add the new found supplied by MFR PN into the selected Delivery Note
                for (int i = 0; i < toAddTable.Rows.Count; i++)
                {
                    // Insert the imported PN as supplied by MFR into the selected DN
                    m_Main.DVPELEC.SendRequest(MySQLRequestCreator.InsertInTable("BOMorder",
                         new string[] { "DN N°=" + x_dn, "Delivered Qty=" + toAddTable.Rows[i]["Delivered Qty"],
                                        "Unitary Qty=" + toAddTable.Rows[i][m_importMfrSupplyUnitaryQty], "PN=" + toAddTable.Rows[i][m_importMfrSupplyPN], "SuppliedMFR=1"}), Tools.ManageDataBase.Access.Write);
                }

                builderReport.AppendLine();
                builderReport.AppendLine("---------------------------------------------------");
                // The message and the report give the data-line count and the queued count, for
                // example "read 10 ... imported 6".
                string strDoing = string.Format("Import succeeded : read {0} MFR supply items from import file and imported {1} ones to new BOM order", linesInded.Length - 1, iNbImported);
                builderReport.AppendLine(strDoing);
                Utils.DefaultCursor();
                MessageBox.Show(strDoing, "Import MFR Supply", MessageBoxButtons.OK);
            }
            // try to saving report file and open it
            try
            {
                // The report is written and opened whether or not the import ran. A
                // FileNotFoundException gets its own warning, and any other exception is treated
                // as the file being unwritable.
                File.WriteAllText(strreportFile, builderReport.ToString());
                Utils.OpenFile(strreportFile);
            }
            catch (FileNotFoundException)
            {
                // display message if txt file doesn't exists
                MessageBox.Show("'" + strreportFile + "' report file not found", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch
            {
                MessageBox.Show("Can't write in the report file " + strreportFile + "\nCheck if it's not already open", "Import MFR Supply.", MessageBoxButtons.OK,MessageBoxIcon.Error);
            }
            // False is returned when the dialog is cancelled, the file cannot be read, the header
            // does not match, or the user aborts after warnings. A run that queued nothing still
            // returns true, and the import button ignores the value.
            return (!bAbortImport);
        }

        // x_iRequiredQty must be replaced by the remain quantity of PN to prepare
        public void CheckPrepPN(string x_strPartNumber, int x_iRequiredQty, string x_strMFGOrder, string x_strDN, int x_iBOMorderID, ManageStock.ExtraFilter x_extraFilter, bool x_PNtoPT, string x_PCBAforPotReturn, bool x_previousSize = false)
        {
            // check PN, MFG and DN existence
            if (checkPN_MFG_DN(x_strPartNumber, x_strDN, x_strMFGOrder))
            {
                // Instantiate PN check box
                m_Main.FormPNCheckBox = new PNCheckBox(m_Main.DVPELEC, x_strPartNumber, x_strMFGOrder, x_strDN, m_Main.Params.SqlListStockPNCheckBox, m_Main.Params.SqlListPotReturnPNCheckBox, x_iRequiredQty, m_Main.m_ActPNCheckBox, x_iBOMorderID, x_extraFilter, x_PNtoPT, x_PCBAforPotReturn, x_previousSize);
            }
        }

        // Return the PNs from the manufacturer in x_iPotReturn, the location of sent PN to the manufacturer is defined in the variable location in the Params
        public void ReturnPNs(string x_strPartNumber, string x_strPCB, int x_iPotReturn, string x_strDN, string x_strMFGOrder, SmartSqlList x_strSqlListOpener, bool x_previousSize = false)
        {
            // Check the PCB existence
            bool blPCBExist = m_Main.RequestSimplifier.FieldValueExists("PCBAssembly", "PCB", x_strPCB);

            // Both checks are evaluated because & does not short-circuit, and the return form is
            // created only when both pass. It is stored in m_Main.FormPNReturnBox with button sets
            // built by m_Main.m_ActPNReturnBox for the list that opened it.
            if (checkPN_MFG_DN(x_strPartNumber, x_strDN, x_strMFGOrder) & blPCBExist)
                // Instantiate PN return box
                m_Main.FormPNReturnBox = new PNreturnBox(m_Main.DVPELEC, m_Main.Params.SqlListStockPNCheckBox, x_strPartNumber, x_strPCB, x_iPotReturn, x_strDN, x_strMFGOrder, m_Main.m_ActPNReturnBox.InitBtnPNReturnBoxTextBox(x_strSqlListOpener), m_Main.m_ActPNReturnBox.InitBtnPNReturnBoxBottom(), x_previousSize);
            else
            {
                MessageBox.Show("PCBA does not exist", "CheckPrepPN", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
        }

        #region Initialisation Methods
        // Check the PN, MFG order and DN existence
        // Allow to factorize these checks      
        // Used by CheckPrepPN, ReturnPNs and InsertMFRSupply methods
        private bool checkPN_MFG_DN(string x_strPartNumber, string x_strDN, string x_strMFGOrder)
        {
            // All three lookups run before any message. The results are tested in the order PN,
            // order, DN, so only the first missing item is reported, and blFound is true only when
            // all three exist.
            bool blFound = false;
            bool blPN = m_Main.RequestSimplifier.PNExist(x_strPartNumber);
            bool blMFG = m_Main.RequestSimplifier.FieldValueExists("MFGorder", "MFG Order", x_strMFGOrder);
            bool blDN = m_Main.RequestSimplifier.FieldValueExists("BL", "DN N°", x_strDN);

            if (!blPN)
                MessageBox.Show("PN does not exist, please select another one in the PN list", "CheckPrepPN", MessageBoxButtons.OK, MessageBoxIcon.Error);
            else if (!blMFG)
                MessageBox.Show("Manufacturing order does not exist, please select another or create a new one in the Mfg Order list", "CheckPrepPN", MessageBoxButtons.OK, MessageBoxIcon.Error);
            else if (!blDN)
                MessageBox.Show("Delivery note does not exist, please select another or create a new one in the DN list", "CheckPrepPN", MessageBoxButtons.OK, MessageBoxIcon.Error);
            else            
                blFound = true;
            return blFound;
        }

        // Init the manufacturing order button area list
        public List<STParamsButton> InitListMfgOrderBtnArea()
        {
            // The four buttons at indexes 0 to 3 act on the PCB and order selected in
            // FormManufacturingOrder at the moment of the click, not when the list is built.
            List<STParamsButton> areaListIni = new List<STParamsButton>();
            areaListIni.Add(new STParamsButton
            {
                m_ActButton = () => { AddMfgOrder(m_Main.FormManufacturingOrder.PCBASelected); },
                m_bEnable = true,
                m_iIndex = 0,
                m_strBtnText = "New Order",
                m_strToolTipText = "Add a new order to the PCBA",
                m_icon = Properties.Resources.Add
            });
            areaListIni.Add(new STParamsButton
            {
                m_ActButton = () => { ModifyMfgOrder(m_Main.FormManufacturingOrder.PCBASelected, m_Main.FormManufacturingOrder.SelectedMFGOrder); },
                m_bEnable = true,
                m_iIndex = 1,
                m_strBtnText = "Modify Order",
                m_strToolTipText = "Modify the selected order",
                m_icon = Properties.Resources.EditDoc
            });
            areaListIni.Add(new STParamsButton
            {
                m_ActButton = () => { DeleteMfgOrder(m_Main.FormManufacturingOrder.SelectedMFGOrder); },
                m_bEnable = true,
                m_iIndex = 2,
                m_strBtnText = "Delete Order",
                m_strToolTipText = "Delete the selected order",
                m_icon = Properties.Resources.Remove
            });
            // View Offer opens whatever path is stored in the selected order's Offer link field,
            // the field filled by the add form's path picker.
            areaListIni.Add(new STParamsButton
            {
                m_ActButton = () => { Utils.OpenFile(m_Main.RequestSimplifier.GetMFGData(m_Main.FormManufacturingOrder.SelectedMFGOrder, "Offer link")); },
                m_bEnable = true,
                m_iIndex = 3,
                m_strBtnText = "View Offer",
                m_strToolTipText = "View the associated offer",
                m_icon = Properties.Resources.ViewDoc
            });
            return areaListIni;
        }

        // Init the manufacturing rigth button area list 
        public List<STParamsButton> InitListMfgOrderBtnAreaRight()
        {
            // List for delivery-note buttons; only the Send DN index is recorded, in
            // IndexButtonSendDN.
            List<STParamsButton> areaListIni = new List<STParamsButton>();
            areaListIni.Add(new STParamsButton
            {
                m_ActButton = () => 
                {
                    // check if there is a DN selected
                    if (m_Main.FormManufacturingOrder.SelectedDN != null)
                    {
                        // Send DN toggles. An unsent DN is sent through
                        // StockManagement.SentDeliveryNote with the export parameters, and a sent
                        // one is reset through ResetDeliveryNote. In both cases the views refresh
                        // only when the call returns true, and with no DN selected the click does
                        // nothing.
                        if (!m_Main.FormManufacturingOrder.IsDNSent)
                        {
                            if (m_Main.StockManagement.SentDeliveryNote(m_Main.FormManufacturingOrder.SelectedDN, m_Main.Params.ExportDeliveryNote))
                                ActionRefreshMFGOrder();
                        }
                        else
                        {
                            if (ResetDeliveryNote(m_Main.FormManufacturingOrder.SelectedDN))
                                ActionRefreshMFGOrder();
                        }
                    }
                },
                m_bEnable = true,
                m_iIndex = IndexButtonSendDN = 0,
                m_strBtnText = "Send DN",
                m_strToolTipText = "Send or UnSend the delivery note",
                m_icon = Properties.Resources.DNsend
            });
            areaListIni.Add(new STParamsButton
            {
                m_ActButton = () => { EditDN(m_Main.FormManufacturingOrder.SelectedDN); },
                m_bEnable = true,
                m_iIndex = 1,
                m_strBtnText = "Edit DN",
                m_strToolTipText = "Edit the delivery note properties",
                m_icon = Properties.Resources.DNEdit
            });
            // Add DN uses the selected order, not the selected DN, and ignores the result because
            // AddDN refreshes the views itself.
            areaListIni.Add(new STParamsButton
            {
                m_ActButton = () => { AddDN(m_Main.FormManufacturingOrder.SelectedMFGOrder); },
                m_bEnable = true,
                m_iIndex = 2,
                m_strBtnText = "Add DN",
                m_strToolTipText = "Add a new delivery note to the selected order",
                m_icon = Properties.Resources.DNadd
            });
            // Delete DN also ignores the result; DeleteDN refreshes the views itself after a
            // deletion.
            areaListIni.Add(new STParamsButton
            {
                m_ActButton = () => { DeleteDN(m_Main.FormManufacturingOrder.SelectedDN); },
                m_bEnable = true,
                m_iIndex = 3,
                m_strBtnText = "Delete DN",
                m_strToolTipText = "Delete the selected delivery note",
                m_icon = Properties.Resources.DNremove
            });
            return areaListIni;
        }

        // Init the manufacturing order button area list
        public List<STParamsButton> InitListMfgOrderBtnAreaBottom()
        {
            // Bottom list. The Index properties assigned here record the positions of the get-PN,
            // import, export, delete, check, set/reset and return buttons.
            List<STParamsButton> BoxInOutBottomButtons = new List<STParamsButton>();
            // Refresh reloads only the BOM list (flag true) and leaves the stock views as they
            // are, unlike ActionRefreshMFGOrder.
            BoxInOutBottomButtons.Add(new STParamsButton
            {
                m_ActButton = () => { m_Main.FormManufacturingOrder.RefreshMfgList(true); },
                m_bEnable = true,
                m_iIndex = 0,
                m_strBtnText = "Refresh",
                m_strToolTipText = "Refresh the current BOM order list",
                m_relWidth = -55,
                m_icon = Properties.Resources.Refresh
            });
            // Tools opens a new MfgOrderTools window on each click. It passes the current PCB,
            // order and DN plus the dictionary from IniDictionnaryWildChar.
            BoxInOutBottomButtons.Add(new STParamsButton
            {
                m_ActButton = () => { MfgOrderTools fMfgOrderTools = new MfgOrderTools(m_Main, m_Main.FormManufacturingOrder.PCBASelected, m_Main.FormManufacturingOrder.SelectedMFGOrder, m_Main.FormManufacturingOrder.SelectedDN, m_Main.FormManufacturingOrder.IniDictionnaryWildChar()); fMfgOrderTools.Show(); },
                m_bEnable = true,
                m_iIndex = 1,
                m_relWidth = -55,
                m_strBtnText = "Tools",
                m_icon = Properties.Resources.Tools,
                m_strToolTipText = "Show the Tools dialog box for manufacturing orders"
            });
            // get PN runs FastSearchPN, the same action bound to shift-double-click in the
            // delivery grid.
            BoxInOutBottomButtons.Add(new STParamsButton
            {
                m_ActButton = () => { m_Main.FormManufacturingOrder.FastSearchPN(); },
                m_bEnable = true,
                m_iIndex = IndexButtonGetPNClearFilter = 2,
                m_relWidth = -25,
                m_strBtnText = "get PN(S+DClic)",
                m_strToolTipText = "Get The PN and put it in filter criteria",
                m_icon = Properties.Resources.DragHand
            });
            // Placeholders like this one occupy index slots 3, 5 and 13 with empty actions; they
            // are disabled, hidden and have no icon.
            BoxInOutBottomButtons.Add(new STParamsButton // Hidden button for shifting
            {
                m_ActButton = () => { },
                m_bEnable = false,
                m_iIndex = 3,
                m_relWidth = -25,
                m_strBtnText = "Hidden button",
                m_bHide = true
            });
         
            BoxInOutBottomButtons.Add(new STParamsButton
            {
                m_ActButton = () =>
                {
                    m_Main.FormManufacturingOrder.ExportCurrentTable(962);
                },
                m_bEnable = true,
                m_iIndex = 4,
                m_relWidth = -55,
                m_strBtnText = "Print...",
                m_strToolTipText = "Print the current DN or preparation",
                m_icon = Properties.Resources.Print
            });
            BoxInOutBottomButtons.Add(new STParamsButton // Hidden button for shifting
            {
                m_ActButton = () => { },
                m_bEnable = false,
                m_iIndex = 5,
                m_relWidth = -55,
                m_strBtnText = "Hidden button",
                m_bHide = true
            });

            BoxInOutBottomButtons.Add(new STParamsButton
            {
                m_ActButton = () =>
                {
                    // Asks before importing into the selected DN; ImportMfrSupply then opens its
                    // own file dialog and checks the order, DN and file itself.
                    DialogResult result = MessageBox.Show("Do you want to import the MFR Supply into this DN '" + m_Main.FormManufacturingOrder.SelectedDN + "' ?", "Export MFR supply", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                    if (result == DialogResult.OK)
                        ImportMfrSupply(m_Main.FormManufacturingOrder.PCBASelected, m_Main.FormManufacturingOrder.SelectedMFGOrder, m_Main.FormManufacturingOrder.SelectedDN);
                },
                m_bEnable = true,
                m_iIndex = IndexButtonImportMFRSupply = 6,
                m_relWidth = -30,
                m_strBtnText = "Import MFR supply",
                m_strToolTipText = "Import a CSV file containing the previously exported MFR supply set",
                m_icon = Properties.Resources.ImportMFR
            });
            BoxInOutBottomButtons.Add(new STParamsButton
            {
                m_ActButton = () =>
                {
                    // Yes exports the parts of all DNs of the order, No only those of the selected
                    // DN, and Cancel does nothing.
                    DialogResult result = MessageBox.Show("Do you want to export the MFR Supply of all DNs of this Manufacturing Order '" + m_Main.FormManufacturingOrder.SelectedMFGOrder + "' (Yes) or only this DN '" + m_Main.FormManufacturingOrder.SelectedDN + "' (No) ?", "Export MFR supply", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    if (result == DialogResult.Yes)
                        ExportMfrSupply(m_Main.FormManufacturingOrder.PCBASelected, m_Main.FormManufacturingOrder.SelectedMFGOrder);
                    else if (result == DialogResult.No)
                        ExportMfrSupply(m_Main.FormManufacturingOrder.PCBASelected, m_Main.FormManufacturingOrder.SelectedMFGOrder, m_Main.FormManufacturingOrder.SelectedDN);
                },
                m_bEnable = true,
                m_iIndex = IndexButtonExportMFRSupply =7,
                m_relWidth = -30,
                m_strBtnText = "Export MFR supply",
                m_strToolTipText = "Export a CSV file containing MFR supply set",
                m_icon = Properties.Resources.ExportMFR
            });
            BoxInOutBottomButtons.Add(new STParamsButton
            {
                m_ActButton = () =>
                {
                    // A BOMorderID of -1 means no BOM order row is selected. After a confirmed
                    // delete the list is refreshed once more here, on top of the refresh inside
                    // DeleteBOMorderID.
                    int iBOMorderID = m_Main.FormManufacturingOrder.BOMorderID;
                    if (iBOMorderID != -1)
                        if (DeleteBOMorderID(iBOMorderID.ToString()))
                            ActionRefreshMFGOrder(true);
                },
                m_bEnable = true,
                m_iIndex = IndexButtonDeletePreparedPN = 8,
                m_strBtnText = "Delete Prepared PN",
                m_strToolTipText = "Delete the selected prepared PN",
                m_icon = Properties.Resources.Delete
            });
            // Opens the preparation check for the selected part with its remaining quantity. This
            // button passes false for x_PNtoPT and the Check PNs to PT button passes true; the
            // other arguments are the same. CheckPrepPN creates the form only when the part, order
            // and DN exist.
            BoxInOutBottomButtons.Add(new STParamsButton
            {
                m_ActButton = () => { CheckPrepPN(m_Main.FormManufacturingOrder.PartNumberSelected, m_Main.FormManufacturingOrder.RemainQuantity, m_Main.FormManufacturingOrder.SelectedMFGOrder, m_Main.FormManufacturingOrder.SelectedDN, m_Main.FormManufacturingOrder.BOMorderID, m_Main.FormManufacturingOrder.getExtraFilter(), false, m_Main.FormManufacturingOrder.PCBAforPotReturn,  true); },
                m_bEnable = true,
                m_iIndex = IndexButtonCheckPreparedPN = 9,
                m_strBtnText = "Check prepared PNs",
                m_strToolTipText = "Check the prepared PNs (qty taken from stock & stock update)",
                m_icon = Properties.Resources.Check
            });
            BoxInOutBottomButtons.Add(new STParamsButton
            {
                m_ActButton = () =>
                {
                    // set or reset MFR supply
                    object o = null;
                    int iBOMorderID = m_Main.FormManufacturingOrder.BOMorderID;
                    string itemqty = m_Main.FormManufacturingOrder.m_CBQtyFilter.Text.ToUpper();
                    // Behaviour depends on the quantity filter text, compared in upper case. Under
                    // "Supplied by MFR" with a row selected, the entry is deleted through
                    // DeleteBOMorderID. Under "Remaining" or "Synthesis" the user enters a
                    // quantity, pre-filled with RemainQuantity, that InsertMFRSupply records. Any
                    // other filter, or "Supplied by MFR" with no row (id -1), does nothing.
                    if (iBOMorderID != -1 || itemqty == "Remaining".ToUpper() || itemqty == "Synthesis".ToUpper())
                    {
                        if (itemqty == "Supplied by MFR".ToUpper())
                            DeleteBOMorderID(iBOMorderID.ToString());
                        else if (itemqty == "Remaining".ToUpper() || itemqty == "Synthesis".ToUpper())
                        {
                            o = InputMessage.Show("Set the PN [" + m_Main.FormManufacturingOrder.PartNumberSelected + "] to be supplied by the\nmanufacturer for the following quantity :", string.Format("{0}", m_Main.FormManufacturingOrder.RemainQuantity), "PN supplied by MFR", true);
                            if (o != null)
                            {
                                // Convert.ToInt32 turns the dialog's answer into the quantity, and
                                // InsertMFRSupply then rejects values of 0 or less.
                                InsertMFRSupply(m_Main.FormManufacturingOrder.PartNumberSelected, m_Main.FormManufacturingOrder.SelectedDN, Convert.ToInt32(o), m_Main.FormManufacturingOrder.SelectedMFGOrder);
                            }
                        }
                    }
                },
                m_bEnable = true,
                m_iIndex = IndexButtonSetResetMFRSupply = 10,
                m_strBtnText = "Reset MFR supply",
                m_strToolTipText = "Set/Reset the PN to manufacturer supply",
                m_icon = Properties.Resources.SetReset
            });
            // Same call as Check prepared PNs except that x_PNtoPT is true.
            BoxInOutBottomButtons.Add(new STParamsButton
            {
                m_ActButton = () => { CheckPrepPN(m_Main.FormManufacturingOrder.PartNumberSelected, m_Main.FormManufacturingOrder.RemainQuantity, m_Main.FormManufacturingOrder.SelectedMFGOrder, m_Main.FormManufacturingOrder.SelectedDN, m_Main.FormManufacturingOrder.BOMorderID, m_Main.FormManufacturingOrder.getExtraFilter(), true, m_Main.FormManufacturingOrder.PCBAforPotReturn, true); },
                m_bEnable = true,
                m_iIndex = IndexButtonCheckPTPN = 11,
                m_strBtnText = "Check PNs to PT",
                m_strToolTipText = "Check the PNs to the SM902 Pater Noster (qty taken from stock & stock update to PT)",
                m_icon = Properties.Resources.CheckSM902
            });
            BoxInOutBottomButtons.Add(new STParamsButton
            {
                m_ActButton = () => 
                {
                    // Check if the return PN filter is set, if not change it and use it
                    if (m_Main.FormManufacturingOrder.m_CBQtyFilter.Text != "To return") 
                        m_Main.FormManufacturingOrder.m_CBQtyFilter.Text = "To return";
                    // The filter is switched to "To return" before ReturnPNs receives the part's
                    // PotentialReturned count and the delivery list as the opener.
                    ReturnPNs(m_Main.FormManufacturingOrder.PartNumberSelected, m_Main.FormManufacturingOrder.PCBASelected, m_Main.FormManufacturingOrder.PotentialReturned, m_Main.FormManufacturingOrder.SelectedDN, m_Main.FormManufacturingOrder.SelectedMFGOrder, m_Main.FormManufacturingOrder.m_SqlListDelivery, true); 
                },
                m_bEnable = true,
                m_iIndex = IndexButtonReturnPN = 12,
                m_relWidth = -20,
                m_strBtnText = "PNs return",
                m_strToolTipText = "Check the returned PNs from manufacturer",
                m_icon = Properties.Resources.Return                
            });
            BoxInOutBottomButtons.Add(new STParamsButton // Hidden button for shifting
            {
                m_ActButton = () => { },
                m_bEnable = false,
                m_iIndex = 13,
                m_relWidth = -20,
                m_strBtnText = "Hidden button",
                m_bHide = true
            });
            BoxInOutBottomButtons.Add(new STParamsButton
            {
                m_ActButton = () => { m_Main.m_ActTabPN.PNDetails(m_Main.FormManufacturingOrder.PartNumberSelected, m_Main.FormManufacturingOrder.m_SqlListDelivery, true); },
                m_bEnable = true,
                m_iIndex = 14,
                m_strBtnText = "View PN/MPNs (DClic)",
                m_strToolTipText = "Show the MPNs of the selected PN",
                m_icon = Properties.Resources.ViewMPN
            });
            // ViewStockPn receives the on-order state as a boolean, with any non-zero state
            // counting as checked, plus the reserved state and the required quantity. The same
            // call backs the control-double-click action below.
            BoxInOutBottomButtons.Add(new STParamsButton
            {
                m_ActButton = () => { m_Main.m_ActTabPN.ViewStockPn(m_Main.FormManufacturingOrder.PartNumberSelected, m_Main.FormManufacturingOrder.m_SqlListDelivery, m_Main.FormManufacturingOrder.OnOrderCheckedState != 0, m_Main.FormManufacturingOrder.ReservedCheckedState, m_Main.FormManufacturingOrder.RequiredQty, true); },
                m_bEnable = true,
                m_iIndex = 15,
                m_strBtnText = "Stock (C+DClic)",
                m_strToolTipText = "Show the current PN stock",
                m_icon = Properties.Resources.Stock
            });
            return BoxInOutBottomButtons;
        }

        // Encapsulate methods declared outside of the SQL list
        // Used in InitSqlListBoxWithFilter of the missing/prepared data grid
        public ActionSQlList InitActionSqlListDelivery()
        {
            // Binds the delivery grid's double-clicks to the same actions as three bottom buttons.
            // Shift-double-click runs FastSearchPN like "get PN", plain double-click shows
            // PNDetails like "View PN/MPNs", and control-double-click shows the stock like
            // "Stock".
            return new ActionSQlList()
            {
                // shift-double-click on DataGridView
                m_ActDClickShiftSqlList = () => m_Main.FormManufacturingOrder.FastSearchPN(),
                // double-click on DataGridView : display the MPNs of the selected PN
                m_ActDClickSqlList = () => m_Main.m_ActTabPN.PNDetails(m_Main.FormManufacturingOrder.PartNumberSelected, m_Main.FormManufacturingOrder.m_SqlListDelivery, true),
                // Control-double-click on DataGridView :
                m_ActDClickControlSqlList = () => m_Main.m_ActTabPN.ViewStockPn(m_Main.FormManufacturingOrder.PartNumberSelected, m_Main.FormManufacturingOrder.m_SqlListDelivery, m_Main.FormManufacturingOrder.OnOrderCheckedState != 0, m_Main.FormManufacturingOrder.ReservedCheckedState, m_Main.FormManufacturingOrder.RequiredQty, true)
            };
        }
        #endregion
    }
}
