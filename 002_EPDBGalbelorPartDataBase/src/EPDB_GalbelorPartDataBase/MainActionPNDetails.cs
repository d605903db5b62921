/*
 * Handles the actions of the part-number detail view: attaching manufacturer part numbers (MPNs)
 * to a part number (PN) and detaching them, deleting MPNs, copying datasheet paths into a case
 * record, and building the button and double-click action sets that the detail form shows. The SQL
 * sent from this class goes through m_Main.DVPELEC, built by MySQLRequestCreator or
 * m_Main.RequestSimplifier. Confirmations are asked in message boxes only when a warning flag is
 * set. Bulk operations call the single-item methods with warnings and refreshing turned off, then
 * call UpdateMultiSourceStatusAndRefreshLists once at the end, which recomputes the multi-source
 * status and reloads the PN tab and every open PN and MPN details form. Button actions read the
 * current selection from m_Main.FormPNDetails when clicked, not when the lists are built.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GUI;
using Tools;
using Tools.CustomMessage;
using static Tools.Utils;

namespace EPDB_GalbelorPartDataBase
{

    public class MainActionPNDetails
    {
        /// <summary>
        /// Main form, set once by the constructor; the database, the tabs, the request helpers and
        /// the open PN details form are all reached through it.
        /// </summary>
        private MainForm m_Main;

        public MainActionPNDetails(MainForm x_Main)
        {
            m_Main = x_Main;
        }
        //-----------------------------------------------------------------------------------------
        //********************************Event functions at the bottom********************************
        //-----------------------------------------------------------------------------------------

        public void AttachNewMPN(string x_strPartNumber)
        {
            // Only an existing PN gets the add dialog, and both the insert and the attachment
            // happen inside callbacks, so nothing is attached if the user closes the add form
            // without sending the record.
            if (m_Main.RequestSimplifier.PNExist(x_strPartNumber))
            {
                // Callback handed to AddMPN to prepare its form. It captures the PN and the
                // quantity text box so the closing handler can use them later.
                Action<AddInDataBase> l_ActInitFields = delegate (AddInDataBase x_a)
                {
                    x_a.InitInsertFields();
                    TextBox l_TBQuantity = x_a.AddTextBox("Quantity :", "1");

                    // Subscribed here so the attach runs only after the add form closes; the
                    // HasBeenSentToDB test keeps a cancelled form from attaching anything.
                    x_a.OnAfterClosing += delegate ()
                    {
                        if (x_a.HasBeenSentToDB)
                        {
                            m_Main.m_ActTabMPN.UpdateMFRPurchAndQualityStatus(x_a.LastAutoInsertedId);
                            // The warning flag is false, so this freshly inserted MPN is attached
                            // with no confirmation and no duplicate check. If the user cleared the
                            // Quantity box, the empty text makes AttachMPNPN ask for a quantity.
                            AttachMPNPN(x_strPartNumber, x_a.GetValue("MfrPartNumber", "ID"), l_TBQuantity.Text, false, true);
                        }
                    };

                };
                m_Main.m_ActTabMPN.AddMPN(l_ActInitFields, false);
            }
            else
            {
                MessageBox.Show("Part Number '" + x_strPartNumber + "' not found\nPlease select a Part Number or check if it exists", "Attach new MPN", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <returns>false if the PN/MPN is already attached</returns>
        public bool AttachMPNPN(string x_strPN, string x_strMPNID, string x_strQuantity, bool l_bWarning, bool x_refreshList = true)
        {
            // Without a warning the insert goes ahead unconditionally. With a warning the flag
            // starts false and becomes true only when the MPN row is found, the user clicks OK and
            // the pair is not yet in PartNumberAssembly. So false is also returned on cancel or
            // when the MPN ID matches no row.
            bool l_bExecute = !l_bWarning;
            // Reads the MPN's ID, item number and manufacturer name (joined through MfrName) to
            // fill the confirmation text; this query runs even when no warning is shown.
            DataTable l_dtPNMPN = m_Main.DVPELEC.SendRequest(MySQLRequestCreator.SelectInMultitable(
                new ParamsSqlList()
                {
                    Tables = new[]{
                        new Table() { TableName = "MfrPartNumber", Columns=new[]{
                            new Column(){ Field="ID" },
                            new Column() { Field="Mfr Item No" },
                        } },
                        new Table() { TableName = "MfrName", Columns=new[]{
                            new Column() { Field="Manufacturer Name" },
                        } },
                    },
                    Associations = new Association[] { new Association() { TableName1 = "MfrPartNumber", Field1 = "Manufacturer Name" , TableName2 = "MfrName", Field2 = "ID" } },
                    Conditions = new Condition[] { new Condition() { Table = "MfrPartNumber", Restriction = "ID=" + x_strMPNID } },
                }));

            if (l_bWarning)
            {
                // No row means the MPN ID is unknown or empty. The message below then lists
                // whichever of the two values is null or empty, and it may list neither.
                if (l_dtPNMPN.Rows.Count > 0)
                {
                    if (MessageBox.Show(string.Format("Attach the MPN : ID={0}, MFR item ={1}, MFR={2}" + "\n" + "To the PN={3}",
                         l_dtPNMPN.Rows[0]["ID"], l_dtPNMPN.Rows[0]["Mfr Item No"], l_dtPNMPN.Rows[0]["Manufacturer Name"], x_strPN),
                         "MPN attach", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                    {
                        //Check if there is no already existance of the PN-MPN association
                        l_bExecute = (m_Main.DVPELEC.SendRequest(MySQLRequestCreator.SelectAllInTable("PartNumberAssembly",
                            MySQLRequestCreator.CreateCondition("PartNumberAssembly", "Part Number", x_strPN) + " AND " + MySQLRequestCreator.CreateCondition("PartNumberAssembly", "Mfr Part Number ID", x_strMPNID)))
                            .Rows.Count <= 0);
                        if (!l_bExecute)
                        {
                            MessageBox.Show("This MPN is already attached to this PN.\nRefresh the list if you don't see it", "Attach MPN", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
                else
                {
                    MessageBox.Show("Please select a PN and a MPN\n" + (!(x_strMPNID != "" && x_strMPNID != null) ? "MPN not found" + "\n" : "") + (!(x_strPN != "" && x_strPN != null) ? "PN not found" + "\n" : ""),
                                    "Wrong value", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }

            // Quantity rules: an empty quantity (the Attach MPN button passes "") makes the user
            // type one, with a default of "1", and appending "" turns the answer into a string and
            // a null answer into "". The text "NULL" is then turned into an empty string before
            // the insert.
            if (l_bExecute)
            {
                //For manually attached
                x_strQuantity = x_strQuantity == "" ? InputMessage.Show("Enter a quantity", "1", "Attach MPN", false) + "" : x_strQuantity;
                x_strQuantity = x_strQuantity == "NULL" ? "" : x_strQuantity; //In case of a copy the quantity value is null
                _ = m_Main.DVPELEC.SendRequest(MySQLRequestCreator.InsertInTable("PartNumberAssembly", new string[] {
                    "Part Number" + "=" + x_strPN,
                    "Mfr Part Number ID" + "=" + x_strMPNID,
                    "Quantity" + "=" + x_strQuantity }), ManageDataBase.Access.Write);
                // The workflow is told of the attachment after the row is inserted; the false flag
                // here contrasts with the true flag passed by DetachPNMPN.
                ManageWorkflow.AttachDetachMPN(x_strPN, x_strMPNID, false);
                // Bulk callers pass false here and refresh once themselves after their loop.
                if (x_refreshList)
                    UpdateMultiSourceStatusAndRefreshLists(x_strPN);
            }
            return l_bExecute;
        }

        //Update the multi-source status of the MPN and refresh lists in MPN and PN Tabs, and PN and MPN forms if opened
        public void UpdateMultiSourceStatusAndRefreshLists(string x_PN = null)
        {
            //Do not update if no right to do this
            if (Global.UserAccess.Update)
            {
                // Recomputes the status for one PN, or for every PN when x_PN is null, before the
                // lists reload, so the lists show the new status.
                UpdateMultiSourceStatus(x_PN);
                m_Main.MTabPN.RefreshList();
                // OfType picks the open forms by type, so every open PN details window reloads its
                // data and every open MPN details window reloads its list; when none are open,
                // nothing happens here.
                foreach (PNDetails l_Frm in Application.OpenForms.OfType<PNDetails>())
                {
                    l_Frm.InitData();
                }
                foreach (MPNDetails l_Frm in Application.OpenForms.OfType<MPNDetails>())
                {
                    l_Frm.RefreshList();
                }
            }
        }

        //x_PN null for all PN
        public void UpdateMultiSourceStatus(string x_PN)
        {
            // The WaitCursor call is matched by Utils.DefaultCursor on every branch of the chain
            // below, so the cursor is restored whichever update applies.
            Utils.WaitCursor();
            //Work with the full list of the DB
            if (x_PN == null)
                m_Main.DVPELEC.SendRequest("UPDATE `PartNumber` SET `Multi-Source Status`='4'", ManageDataBase.Access.Write);

            // Each SendUpdateRequest runs before the x_PN != null test is checked. For a single
            // PN, the chain therefore stops at the first request that changes at least one row,
            // and that status wins. With x_PN null the test is always false, so the first five
            // requests all run in order over the table that was just reset to '4', and a later
            // request overwrites an earlier one on any row both match. Example: a PN matched by
            // both the Approved "=>1" request and the Restricted "=>1" request keeps '2' in single
            // mode but ends with '7' in whole-table mode.
            if (m_Main.DVPELEC.SendUpdateRequest(m_Main.RequestSimplifier.RequestUpdateMultiSourceStatus(null, "=<1", "5", x_PN), ManageDataBase.Access.Write) > 0 && x_PN != null)//no MPN linked found
                Utils.DefaultCursor();
            else if (m_Main.DVPELEC.SendUpdateRequest(m_Main.RequestSimplifier.RequestUpdateMultiSourceStatus("Approved", "=>1", "2", x_PN), ManageDataBase.Access.Write) > 0 && x_PN != null)// both MPN and 2nd Source MPN selected
                Utils.DefaultCursor();
            else if (m_Main.DVPELEC.SendUpdateRequest(m_Main.RequestSimplifier.RequestUpdateMultiSourceStatus("Approved", "=1", "1", x_PN), ManageDataBase.Access.Write) > 0 && x_PN != null)// only MPN selected
                Utils.DefaultCursor();
            else if (m_Main.DVPELEC.SendUpdateRequest(m_Main.RequestSimplifier.RequestUpdateMultiSourceStatus("Restricted", "=>1", "7", x_PN), ManageDataBase.Access.Write) > 0 && x_PN != null)//no restriction
                Utils.DefaultCursor();
            else if (m_Main.DVPELEC.SendUpdateRequest(m_Main.RequestSimplifier.RequestUpdateMultiSourceStatus("Restricted", "=1", "6", x_PN), ManageDataBase.Access.Write) > 0 && x_PN != null)//MPN restricted
                Utils.DefaultCursor();
            else if (m_Main.DVPELEC.SendUpdateRequest(m_Main.RequestSimplifier.RequestUpdateMultiSourceStatus("Forbidden", "=>0", "3", x_PN), ManageDataBase.Access.Write) > 0) //MPN forbidden
                Utils.DefaultCursor();
            else
            {
                // For a single PN, this is reached only when none of the six requests changed a
                // row; that PN is then set to '4' explicitly, which whole-table mode already did
                // at the start.
                if (x_PN != null) //Unknown status
                {
                    _ = m_Main.DVPELEC.SendRequest(MySQLRequestCreator.UpdateTable(
                        "PartNumber",
                        new string[] { "Multi-Source Status" + "=4" },
                        MySQLRequestCreator.CreateCondition(new Condition[] { new Condition()
                        { Table = "PartNumber", Restriction = "Part Number" + "=" + x_PN } }, true)), ManageDataBase.Access.Write);
                }
                Utils.DefaultCursor();
            }
        }

        /// <summary>
        /// Removes the PN–MPN row from PartNumberAssembly and can also delete the MPN. Returns
        /// whether the detachment ran; with a warning, it is false when the user cancels or when
        /// the PN or MPN is not found.
        /// </summary>
        public bool DetachPNMPN(string x_strMPNID, string x_strPN, bool x_bWarning, bool x_refreshList = true)
        {
            bool l_bExecute = !x_bWarning, l_bDeleteMPN = false;
            // Counted before anything is deleted, so a count of 1 means this PN is the MPN's only
            // attachment and detaching would leave the MPN attached to no PN.
            int l_iAttachedPN = m_Main.RequestSimplifier.GetAttachedPN(x_strMPNID);

            // Both the PN and the MPN must exist before any prompt or delete is attempted.
            if (m_Main.RequestSimplifier.PNExist(x_strPN) && m_Main.RequestSimplifier.MPNExists(x_strMPNID))
            {
                if (x_bWarning)
                {
                    // When several PNs share the MPN, only a plain OK/Cancel detach is offered;
                    // with a count of 0 or 1, the three-way choice below also allows deleting the
                    // MPN.
                    if (l_iAttachedPN > 1)
                        l_bExecute = (DialogResult.OK == MessageBox.Show("Delete the attachment of the MPN '" + m_Main.RequestSimplifier.DataMfrPartNumber(x_strMPNID, "Mfr Item No") + "'" + "\n" + "with the PN " + x_strPN + "?", "Delete attachment", MessageBoxButtons.OKCancel, MessageBoxIcon.Question));
                    else
                    {
                        switch (MessageBox.Show("This MPN '" + m_Main.RequestSimplifier.DataMfrPartNumber(x_strMPNID, "Mfr Item No") + "' will not be attached to any PN.\nDo you want to delete it also (Yes), detach it only (No), or cancel?",
                                                "Delete attachment", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
                        {
                            case DialogResult.Yes:
                                l_bExecute = true;
                                l_bDeleteMPN = true;
                                break;
                            case DialogResult.No:
                                l_bExecute = true;
                                break;
                            // Cancel, or closing the box with any other result, leaves both flags
                            // false, so nothing is changed or refreshed.
                            default:
                                l_bExecute = false;
                                break;
                        }
                    }
                }
                if (l_bExecute)
                {
                    // The workflow is notified before the association row is deleted; the true
                    // flag marks a detach.
                    ManageWorkflow.AttachDetachMPN(x_strPN, x_strMPNID, true);
                    _ = m_Main.DVPELEC.SendRequest(MySQLRequestCreator.DeleteTableRowFromCond("PartNumberAssembly",
                    MySQLRequestCreator.CreateCondition("PartNumberAssembly",
                    new string[] { "Part Number" + "=" + x_strPN, "Mfr Part Number ID" + "=" + x_strMPNID })), ManageDataBase.Access.Read);
                }
                // MPN deletion only follows a Yes answer, so it happens only when a warning was
                // shown, and always after the association row has been removed.
                if (l_bDeleteMPN)
                    m_Main.m_ActTabMPN.DeleteMPN(x_strMPNID, false, x_refreshList);
                // l_bDeleteMPN is only ever set together with l_bExecute, so this refreshes
                // whenever the detach ran and the caller asked for a refresh.
                if ((l_bDeleteMPN | l_bExecute) & x_refreshList)
                    UpdateMultiSourceStatusAndRefreshLists(x_strPN);
            }
            else if (x_bWarning)
            {
                // Only the warning path reports missing data and forces a false result.
                MessageBox.Show("Data not found in the database\nPlease select a row in the list", "Detach MPN", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return l_bExecute;
        }

        public bool DetachAllMPN(string x_strPN, bool x_bWarning, bool x_refreshList = true)
        {
            // One MPN ID for each attachment of this PN; an empty array means nothing is attached.
            string[] l_strMPNIDs = m_Main.RequestSimplifier.GetMfrPartNumberID(x_strPN);
            // l_bResult stays false unless detaching actually starts, so declining or having no
            // MPNs returns false.
            bool l_bExecute = !x_bWarning, l_bResult = false;
            if (l_strMPNIDs.Length > 0)
            {
                if (x_bWarning)
                    l_bExecute = (MessageBox.Show(string.Format("Do you want to detach {0} MPN(s) attached to the PN '{1}'", l_strMPNIDs.Length, x_strPN), "Detach MPN", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes);
                if (l_bExecute)
                {
                    l_bResult = true;
                    for (int i = 0; i < l_strMPNIDs.Length; i++)
                    {
                        // Each detach runs without prompts or refresh, and the results are ANDed,
                        // so one false makes the whole result false. Example: three IDs give three
                        // DetachPNMPN calls and a single refresh afterwards.
                        l_bResult &= DetachPNMPN(l_strMPNIDs[i], x_strPN, false, false);
                    }
                    if (x_refreshList)
                        UpdateMultiSourceStatusAndRefreshLists(x_strPN);
                }
            }
            else if (x_bWarning)
                MessageBox.Show("No MPN attached found", "Detach all MPN", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return l_bResult;
        }
        public bool DeleteAllMPN(string x_strPN)
        {
            // The IDs are read before detaching, because DetachAllMPN removes the rows this lookup
            // reads.
            string[] l_strMPNIDs = m_Main.RequestSimplifier.GetMfrPartNumberID(x_strPN);
            List<string> l_lsMPNIDErrors = new List<string>();
            int l_iAttachedPN = 0;
            bool l_bExecute = false;
            if (l_strMPNIDs.Length > 0)
            {
                // This method always asks, unlike DetachAllMPN; its return value is this answer,
                // not whether every MPN was deleted.
                l_bExecute = (MessageBox.Show(string.Format("Do you want to delete {0} MPN(s) attached to the PN '{1}'", l_strMPNIDs.Length, x_strPN), "Detach MPN", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes);
                if (l_bExecute)
                {
                    // Detaching first means the count below only shows attachments to other PNs.
                    DetachAllMPN(x_strPN, false, false);
                    for (int i = 0; i < l_strMPNIDs.Length; i++)
                    {
                        // Example: an MPN also attached to one other PN counts 1 after the detach,
                        // so it is kept and listed; an MPN with a count of 0 is deleted.
                        l_iAttachedPN = m_Main.RequestSimplifier.GetAttachedPN(l_strMPNIDs[i]);
                        if (l_iAttachedPN > 0)
                            l_lsMPNIDErrors.Add(string.Format("The MPN with the ID : {0} has {1} attached PN(s)", l_strMPNIDs[i], l_iAttachedPN));
                        else
                            m_Main.m_ActTabMPN.DeleteMPN(l_strMPNIDs[i], false, false);
                    }
                    // One refresh covers all the detaches and deletes, which all ran with refresh
                    // turned off.
                    UpdateMultiSourceStatusAndRefreshLists(x_strPN);
                }
            }
            else
                MessageBox.Show("No MPN attached found", "Delete all MPN", MessageBoxButtons.OK, MessageBoxIcon.Error);

            // Kept MPNs are reported only after all deletions are done, and the wording switches
            // to plural when more than one MPN was kept.
            if (l_lsMPNIDErrors.Count > 0)
                MessageDetails.Show("Delete all MPN", "Warning : " + l_lsMPNIDErrors.Count + " MPN" + (l_lsMPNIDErrors.Count > 1 ? "s have" : " has") + " not been deleted since its" + "\n" + "still attached to other PN", l_lsMPNIDErrors.ToArray(),
                                    MessageBoxIcon.Warning, false);
            return l_bExecute;
        }

        /// <summary>
        /// Guard used before MPN actions: returns true only when both the MPN ID and the PN are
        /// non-null and non-empty. Otherwise it shows a warning that names whichever is missing,
        /// and returns false.
        /// </summary>
        public bool CheckMPNPNNull(string x_strMPNID, string x_strPN)
        {
            bool l_bResult = true;
            if (!(x_strMPNID != "" && x_strMPNID != null && x_strPN != "" && x_strPN != null))
            {
                l_bResult = false;
                MessageBox.Show("Please select a PN and a MPN\n" + (!(x_strMPNID != "" && x_strMPNID != null) ? "MPN not found" + "\n" : "") + (!(x_strPN != "" && x_strPN != null) ? "PN not found" + "\n" : ""),
                                 "Wrong value", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return l_bResult;
        }

        public void CopyDataSheet(string x_strMPNId, string x_strCase)
        {
            string[] l_DataSheetMPN;
            string[] l_DataSheetToUpdate = null;
            List<string> l_PDFNames = new List<string>();
            if (m_Main.RequestSimplifier.FieldValueExists("MfrPartNumber", "ID", x_strMPNId)
                && m_Main.RequestSimplifier.FieldValueExists("Case", "Case", x_strCase))
            {
                // Each datasheet path of the MPN that points to an existing file gets a label
                // numbered by its position in this array, so a missing file leaves a gap. Example:
                // if the first path is missing and the second exists, the only label is "PDF2
                // (path)".
                l_DataSheetMPN = m_Main.RequestSimplifier.DataSheetMPN(x_strMPNId);
                for (int i = 0; i < l_DataSheetMPN.Length; i++)
                {
                    if (File.Exists(l_DataSheetMPN[i]))
                    {
                        l_PDFNames.Add(string.Format("PDF{0} ({1})", i + 1, l_DataSheetMPN[i]));
                    }
                }
                if (l_PDFNames.Count > 0)
                {
                    // The labels the user ticks replace the path array; a null result skips the
                    // update.
                    l_DataSheetMPN = CheckListMessage.Show("Copy DataSheet",
                                "Please select the PDF you want to copy in the case" + "\n" + "The PDF1 is corresponding to the PDF1 in the case",
                                l_PDFNames.ToArray(), true);
                    if (l_DataSheetMPN != null)
                    {
                        l_DataSheetToUpdate = new string[l_DataSheetMPN.Length];
                        for (int i = 0; i < l_DataSheetMPN.Length; i++)
                        {
                            // Turns each label back into a "column=value" assignment: the text
                            // before the first '(' is trimmed and "PDF1" is renamed "PDF", then
                            // the text between the first '(' and the last ')' is added, so a path
                            // that itself contains parentheses stays whole. Example: "PDF1
                            // (C:\ds\a.pdf)" becomes "PDF=C:\ds\a.pdf", and "PDF2 (C:\ds\b.pdf)"
                            // becomes "PDF2=C:\ds\b.pdf".
                            l_DataSheetToUpdate[i] = l_DataSheetMPN[i].Split('(')[0].Trim().Replace("PDF1", "PDF")
                                            + "="
                                            + l_DataSheetMPN[i].Substring(l_DataSheetMPN[i].IndexOf('(') + 1, l_DataSheetMPN[i].LastIndexOf(')') - l_DataSheetMPN[i].IndexOf('(') - 1).Trim();
                        }

                        //Updating db
                        if (l_DataSheetToUpdate.Length > 0)
                        {
                            // Only the assignments built above are written, to the Case row
                            // matched by name; an empty selection fails the length check and
                            // leaves the row untouched.
                            _ = m_Main.DVPELEC.SendRequest(MySQLRequestCreator.UpdateTable("Case", l_DataSheetToUpdate,
                                    MySQLRequestCreator.CreateCondition("Case", "Case", x_strCase)), ManageDataBase.Access.Write);

                        }
                    }
                }
                else
                {
                    // Shown when no datasheet path of the MPN points to an existing file.
                    MessageBox.Show("No DataSheet found" + "\n" + "Check if the path is correct", "Copy DataSheet", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            else
            {
                MessageBox.Show("Data not found in the database(MPN or case or both)" + "\n" + "Please select a row", "Copy DataSheet", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        //************************************************INIT BUTTONS LIST FUNCTIONS***************************************

        public List<STParamsButton> InitListPNDetailsStock()
        {
            // A single button at index 0 that opens stock details for the PN shown in the details
            // form, read when clicked.
            List<STParamsButton> l_BottLeftList = new List<STParamsButton>();
            l_BottLeftList.Add(new STParamsButton() { m_ActButton = delegate () { m_Main.m_ActTabPN.ViewStockPn(m_Main.FormPNDetails.PNSelected, null, false, CheckState.Indeterminate, -1, false); }, m_bEnable = true, m_iIndex = 0, m_strBtnText = "Stock...", m_strToolTipText = "Open the stock details", m_icon = Properties.Resources.Stock });
            return l_BottLeftList;
        }

        /// <summary>
        /// Top-left buttons, indexed 0 to 7. Each one reads m_Main.FormPNDetails.PNSelected at
        /// click time, so it follows the current selection; the case and short description come
        /// from a database lookup on that PN, not from the form.
        /// </summary>
        public List<STParamsButton> InitListPNDetailsTools()
        {
            List<STParamsButton> l_TopLeftList = new List<STParamsButton>();
            l_TopLeftList.Add(new STParamsButton()
            {
                m_ActButton = delegate () { m_Main.m_ActTabPN.ViewPartNumber(m_Main.FormPNDetails.PNSelected); },
                m_bEnable = true,
                m_iIndex = 0,
                m_strBtnText = "View PN",
                m_strToolTipText = "View the PN properties",
                m_relWidth = -10,
                m_icon = Properties.Resources.ViewDoc
            });
            l_TopLeftList.Add(new STParamsButton()
            {
                m_ActButton = delegate () { m_Main.m_ActTabPN.ModifyPartNumber(m_Main.FormPNDetails.PNSelected); },
                m_bEnable = true,
                m_iIndex = 1,
                m_strBtnText = "Modify PN (C+DClic)",
                m_strToolTipText = "Modify the selected PN in the PN list",
                m_relWidth = -10,
                m_icon = Properties.Resources.EditDoc
            });
            l_TopLeftList.Add(new STParamsButton()
            {
                m_ActButton = delegate () { m_Main.m_ActTabPN.SearchPNinPCBA(m_Main.FormPNDetails.PNSelected, null, false); },
                m_bEnable = true,
                m_iIndex = 2,
                m_strBtnText = "Associated PCBAs",
                m_strToolTipText = "Search all PCBAs containing the selected PN",
                m_relWidth = -10,
                m_icon = Properties.Resources.Find
            });
            l_TopLeftList.Add(new STParamsButton()
            {
                m_ActButton = delegate () { m_Main.m_ActTabCase.ViewCase(m_Main.RequestSimplifier.DataPartNumber(m_Main.FormPNDetails.PNSelected, "Case"), null); },
                m_bEnable = true,
                m_iIndex = 3,
                m_strBtnText = "View Case (DClic)",
                m_strToolTipText = "View the Case of the selected PN in the PN list",
                m_relWidth = -10,
                m_icon = Properties.Resources.ViewCase
            });
            l_TopLeftList.Add(new STParamsButton()
            {
                m_ActButton = delegate () { m_Main.m_ActTabPN.DoMatesDetails(m_Main.FormPNDetails.PNSelected, null, false); },
                m_bEnable = true,
                m_iIndex = 4,
                m_strBtnText = "Mates With...",
                m_strToolTipText = "Show the list of 'mates with' PN of the selected PN in the PN list",
                m_relWidth = -10,
                m_icon = Properties.Resources.Plug
            });
            l_TopLeftList.Add(new STParamsButton() { m_ActButton = delegate () { Utils.SafeClipboard(m_Main.FormPNDetails.PNSelected); }, m_bEnable = true, m_iIndex = 5, m_strBtnText = "Clipboard PN", m_strToolTipText = "Copy the selected PN Name to the clipboard", m_icon = Properties.Resources.Clipboard });
            l_TopLeftList.Add(new STParamsButton() { m_ActButton = delegate () { Utils.SafeClipboard(m_Main.RequestSimplifier.DataPartNumber(m_Main.FormPNDetails.PNSelected, "Short Description")); }, m_bEnable = true, m_iIndex = 6, m_strBtnText = "Clipboard Short Desc.", m_strToolTipText = "Copy the selected PN Short Description to the clipboard", m_icon = Properties.Resources.Clipboard });
            l_TopLeftList.Add(new STParamsButton() { m_ActButton = delegate () { Utils.SafeClipboard(m_Main.RequestSimplifier.DataPartNumber(m_Main.FormPNDetails.PNSelected, "Case")); }, m_bEnable = true, m_iIndex = 7, m_strBtnText = "Clipboard Case", m_strToolTipText = "Copy the selected PN Case to the clipboard", m_icon = Properties.Resources.Clipboard });
            return l_TopLeftList;
        }

        public List<STParamsButton> InitListPNDetailsLastTools(GUI.SmartSqlList x_SqlSelectionList)
        {
            List<STParamsButton> l_TopRight = new List<STParamsButton>();
            // Picking another PN in x_SqlSelectionList closes the current details form (the ?.
            // skips this when none is open) and opens details for the chosen PN with the same
            // list. The numeric arguments are passed as they stand.
            l_TopRight.AddRange(m_Main.m_ActSearchPNinPCBA.InitActionSelectInList(delegate (string x_strPN)
            {
                m_Main.FormPNDetails?.Close();
                m_Main.m_ActTabPN.PNDetails(x_strPN, x_SqlSelectionList, true);
            }, x_SqlSelectionList, "Part Number", 0, 1, 4, 5, 0));
            // Hidden entries with no action take indices 2 and 6 of this list.
            l_TopRight.Add(new STParamsButton() { m_ActButton = null, m_bEnable = true, m_iIndex = 2, m_strBtnText = "Hidden button", m_bHide = true });
            l_TopRight.Add(new STParamsButton()
            {
                m_ActButton = delegate ()
                {
                    //Get path for footprint view
                    Utils.OpenFileWithApp(m_Main.RequestSimplifier.DataCase(m_Main.FormPNDetails.CurrentCase, "Path"), m_Main.Params.Applications.CadenceInstallDir + m_Main.Params.Applications.AllegroViewer);
                },
                m_bEnable = true,
                m_iIndex = 3,
                m_strBtnText = "Allegro...",
                m_strToolTipText = "Open the Allegro Footprint",
                m_icon = Properties.Resources.Allegro
            });
            l_TopRight.Add(new STParamsButton() { m_ActButton = null, m_bEnable = true, m_iIndex = 6, m_strBtnText = "Hidden button", m_bHide = true });
            l_TopRight.Add(new STParamsButton()
            {
                m_ActButton = delegate ()
                {
                    string l_strSchematicPart = m_Main.RequestSimplifier.DataPartNumber(m_Main.FormPNDetails.PNSelected, "Schematic part");
                    // The schematic part value is split at its last backslash: the part before it
                    // becomes the library file with ".olb" appended, and the part after it is the
                    // symbol name. Example: "C:\lib\conn\J1" opens symbol "J1" in
                    // "C:\lib\conn.olb". A value with no backslash shows a warning and opens
                    // nothing.
                    int l_iPosSlash = l_strSchematicPart.LastIndexOf("\\");
                    if (l_iPosSlash < 0)
                    {
                        MessageBox.Show("Schematic part not found", "Capture", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    Utils.OpenCaptureSymbol(l_strSchematicPart.Remove(l_iPosSlash) + ".olb", l_strSchematicPart.Substring(l_iPosSlash + 1), m_Main.Params.Applications.CadenceInstallDir + m_Main.Params.Applications.Capture, m_Main.Params.Applications.TempPath);
                },
                m_bEnable = true,
                m_iIndex = 7,
                m_strBtnText = "Capture",
                m_strToolTipText = "Open the Capture Symbol",
                m_icon = Properties.Resources.Capture
            });
            return l_TopRight;
        }

        /// <summary>
        /// Bottom-right MPN buttons, indexed 0 to 13, with a hidden entry that has no action at
        /// index 9.
        /// </summary>
        public List<STParamsButton> InitListPNDetailsBottom()
        {
            List<STParamsButton> l_BottRightList = new List<STParamsButton>();
            l_BottRightList.Add(new STParamsButton()
            {
                m_ActButton = delegate ()
                {
                    // Switches to the MPN tab, then focuses the details form again, and takes the
                    // ID from the MPN tab's selected row. The empty quantity makes AttachMPNPN ask
                    // for one, and the warning flag makes it confirm and check for an existing
                    // attachment.
                    m_Main.SetTabFocus("m_tabMPN");
                    m_Main.FormPNDetails.Focus();
                    AttachMPNPN(m_Main.FormPNDetails.PNSelected, m_Main.MTabMPN.GetSelectedValue("ID"), "", true, true);
                },
                m_bEnable = true,
                m_iIndex = 0,
                m_strBtnText = "Attach MPN",
                m_strToolTipText = "Attach the selected MPN (INDEX form) to the selected PN",
                m_icon = Properties.Resources.Attach
            });

            l_BottRightList.Add(new STParamsButton()
            {
                m_ActButton = delegate () { AttachNewMPN(m_Main.FormPNDetails.PNSelected); },
                m_bEnable = true,
                m_iIndex = 1,
                m_strBtnText = "Attach New MPN",
                m_strToolTipText = "Attach a new MPN to the selected PN",
                m_icon = Properties.Resources.AttachNew
            });

            l_BottRightList.Add(new STParamsButton()
            {
                m_ActButton = delegate ()
                {
                    // The buttons guarded by CheckMPNPNNull need both a selected MPN and a PN. So
                    // "Delete all Attached" and "Delete all MPNs" also need an MPN row selected,
                    // even though they act on every MPN of the PN.
                    if (CheckMPNPNNull(m_Main.FormPNDetails.CurrentMPN, m_Main.FormPNDetails.PNSelected))
                        DetachPNMPN(m_Main.FormPNDetails.CurrentMPN, m_Main.FormPNDetails.PNSelected, true);
                },
                m_bEnable = true,
                m_iIndex = 2,
                m_strBtnText = "Delete Attached",
                m_strToolTipText = "Delete the MPN attachment of the selected PN (MPN is not deleted)",
                m_icon = Properties.Resources.AttachRemove
            });
            l_BottRightList.Add(new STParamsButton()
            {
                m_ActButton = delegate ()
                {
                    if (CheckMPNPNNull(m_Main.FormPNDetails.CurrentMPN, m_Main.FormPNDetails.PNSelected))
                    {
                        // The detach runs silently without a refresh, then DeleteMPN is called
                        // with true; the single refresh happens if either call reports success.
                        bool l_bResult = m_Main.m_ActPNDetails.DetachPNMPN(m_Main.FormPNDetails.CurrentMPN, m_Main.FormPNDetails.PNSelected, false, false);
                        if ((m_Main.m_ActTabMPN.DeleteMPN(m_Main.FormPNDetails.CurrentMPN, true, false) | l_bResult))
                            UpdateMultiSourceStatusAndRefreshLists(m_Main.FormPNDetails.PNSelected);
                    }
                },
                m_bEnable = true,
                m_iIndex = 3,
                m_strBtnText = "Delete MPN",
                m_strToolTipText = "Delete the MPN and its attachment to the selected PN",
                m_icon = Properties.Resources.Remove
            });
            l_BottRightList.Add(new STParamsButton()
            {
                m_ActButton = delegate ()
                {
                    if (CheckMPNPNNull(m_Main.FormPNDetails.CurrentMPN, m_Main.FormPNDetails.PNSelected))
                    {
                        DetachAllMPN(m_Main.FormPNDetails.PNSelected, true);
                    }
                },
                m_bEnable = true,
                m_iIndex = 4,
                m_strBtnText = "Delete all Attached",
                m_strToolTipText = "Delete all the MPN attachments of the selected PN (MPNs are not deleted)",
                m_icon = Properties.Resources.AttachRemoveAll
            });
            l_BottRightList.Add(new STParamsButton()
            {
                m_ActButton = delegate ()
                {
                    if (CheckMPNPNNull(m_Main.FormPNDetails.CurrentMPN, m_Main.FormPNDetails.PNSelected))
                    {
                        DeleteAllMPN(m_Main.FormPNDetails.PNSelected);
                    }
                },
                m_bEnable = true,
                m_iIndex = 5,
                m_strBtnText = "Delete all MPNs",
                m_strToolTipText = "Delete all the MPN and their attachments to the selected PN",
                m_icon = Properties.Resources.RemoveAll
            });
            l_BottRightList.Add(new STParamsButton()
            {
                m_ActButton = delegate () { if (CheckMPNPNNull(m_Main.FormPNDetails.CurrentMPN, m_Main.FormPNDetails.PNSelected)) { m_Main.m_ActTabMPN.ModifyMPN(m_Main.FormPNDetails.CurrentMPN, m_Main.FormPNDetails.PNSelected, false); } },
                m_bEnable = true,
                m_iIndex = 6,
                m_strBtnText = "Modify MPN (C+DClic)",
                m_strToolTipText = "Modify the selected MPN in the MPN list",
                m_icon = Properties.Resources.EditDoc
            });
            l_BottRightList.Add(new STParamsButton()
            {
                m_ActButton = delegate () { if (CheckMPNPNNull(m_Main.FormPNDetails.CurrentMPN, m_Main.FormPNDetails.PNSelected)) { m_Main.m_ActTabMPN.ModifyMPN(m_Main.FormPNDetails.CurrentMPN, m_Main.FormPNDetails.PNSelected, true); } },
                m_iIndex = 7,
                m_bEnable = true,
                m_strBtnText = "View MPN",
                m_strToolTipText = "View the selected MPN in the MPN list",
                m_icon = Properties.Resources.ViewDoc
            });
            // These actions only check that CurrentMPN is not empty, rather than calling
            // CheckMPNPNNull, so no PN is required.
            l_BottRightList.Add(new STParamsButton()
            {
                m_ActButton = delegate () { if (m_Main.FormPNDetails.CurrentMPN != "") { m_Main.m_ActTabMPN.CopyMPN(m_Main.FormPNDetails.CurrentMPN); } },
                m_iIndex = 8,
                m_bEnable = true,
                m_strBtnText = "Copy MPN",
                m_strToolTipText = "Copy the selected MPN into a new one",
                m_icon = Properties.Resources.Copy
            });
            l_BottRightList.Add(new STParamsButton()
            {
                m_ActButton = null,
                m_iIndex = 9,
                m_bEnable = true,
                m_bHide = true,
                m_strBtnText = "Hidden button"
            });
            l_BottRightList.Add(new STParamsButton()
            {
                m_ActButton = delegate () { if (m_Main.FormPNDetails.CurrentMPN != "") { Utils.OpenFile(m_Main.RequestSimplifier.DataSheetMPN(m_Main.FormPNDetails.CurrentMPN)); } },
                m_iIndex = 10,
                m_bEnable = true,
                m_strBtnText = "DataSheet MPN (DClic)",
                m_strToolTipText = "Show the DataSheet(s) of the selected MPN",
                m_icon = Properties.Resources.Pdf
            });
            l_BottRightList.Add(new STParamsButton()
            {
                m_ActButton = delegate () { if (m_Main.FormPNDetails.CurrentMPN != "") { Utils.OpenFile(m_Main.RequestSimplifier.DataSheetFolderMPN(m_Main.FormPNDetails.CurrentMPN)); } },
                m_iIndex = 11,
                m_bEnable = true,
                m_strBtnText = "DataSheet MPN Folder",
                m_strToolTipText = "Show the DataSheet(s) Folder of the selected MPN",
                m_icon = Properties.Resources.Folder
            });
            // Copies CurrentMfrItemNo, the item number text, rather than the MPN ID used by the
            // other buttons.
            l_BottRightList.Add(new STParamsButton() { m_ActButton = delegate () { Utils.SafeClipboard(m_Main.FormPNDetails.CurrentMfrItemNo); }, m_bEnable = true, m_iIndex = 12, m_strBtnText = "Clipboard MPN", m_strToolTipText = "Copy the selected MPN to the clipboard", m_icon = Properties.Resources.Clipboard });
            l_BottRightList.Add(new STParamsButton()
            {
                m_ActButton = delegate () { if (m_Main.FormPNDetails.CurrentMPN != "") { CopyDataSheet(m_Main.FormPNDetails.CurrentMPN, m_Main.FormPNDetails.CurrentCase); } },
                m_iIndex = 13,
                m_bEnable = true,
                m_strBtnText = "Copy DataSheet to Case",
                m_strToolTipText = "Copy the MPN datasheet to the Case datasheet",
            });
            return l_BottRightList;
        }

        /// <summary>
        /// A double-click on the MPN list opens the MPN's datasheets. The control variant opens the
        /// MPN for editing after the CheckMPNPNNull guard, matching the "(DClic)" and "(C+DClic)"
        /// button labels.
        /// </summary>
        public ActionSQlList InitActionSqlListPNDetailsMPN()
        {
            ActionSQlList l_ActionSQlList = new ActionSQlList();
            l_ActionSQlList.m_ActDClickSqlList = delegate () { Utils.OpenFile(m_Main.RequestSimplifier.DataSheetMPN(m_Main.FormPNDetails.CurrentMPN)); };
            l_ActionSQlList.m_ActDClickControlSqlList = delegate () { if (m_Main.m_ActPNDetails.CheckMPNPNNull(m_Main.FormPNDetails.CurrentMPN, m_Main.FormPNDetails.PNSelected)) { m_Main.m_ActTabMPN.ModifyMPN(m_Main.FormPNDetails.CurrentMPN, m_Main.FormPNDetails.PNSelected, false); } };
            return l_ActionSQlList;
        }

        /// <summary>
        /// On the PN list, the control variant edits the selected PN, and a plain double-click
        /// views the case looked up for it.
        /// </summary>
        public ActionSQlList InitActionSqlListPNDetailsPN()
        {
            ActionSQlList l_ActionSQlList = new ActionSQlList();
            l_ActionSQlList.m_ActDClickControlSqlList = delegate () { m_Main.m_ActTabPN.ModifyPartNumber(m_Main.FormPNDetails.PNSelected); };
            l_ActionSQlList.m_ActDClickSqlList = delegate () { m_Main.m_ActTabCase.ViewCase(m_Main.RequestSimplifier.DataPartNumber(m_Main.FormPNDetails.PNSelected, "Case"), null); };
            return l_ActionSQlList;
        }
    }
}
