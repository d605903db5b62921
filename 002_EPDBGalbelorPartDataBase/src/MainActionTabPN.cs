/*
 * Implements the Part Number tab actions of the main form: adding, modifying, viewing, copying and
 * deleting part numbers, and opening the detail, stock, PCBA-search and mates windows for a
 * selected PN. The add, modify, view and copy paths all build an AddInDataBase form through
 * AddPartNumber, store it on the main form as FormAdd, and hook its closing event. Once that form
 * has sent data to the database, ActionOnRefreshPN recomputes derived columns and workflow state,
 * and the copy modes also attach or duplicate the source PN's MPNs through CopyMPN. The post-save
 * update and deletion end by refreshing every open PN-related window through
 * refreshAllOpenedPNLists. The two Init methods at the end wire these actions to the tab's buttons
 * and to list double-clicks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using Tools;
using CustomMessage = Tools.CustomMessage;

using GUI;

using EPDB_GalbelorPartDataBase.Properties;

namespace EPDB_GalbelorPartDataBase
{
    /// <summary>
    /// Keeps no state of its own beyond the main form reference; every form it opens is stored on
    /// MainForm, so each new call replaces the previous reference held there.
    /// </summary>
    public class MainActionTabPN
    {
        /// <summary>
        /// Main form providing the database connection (DVPELEC), the parameters, the PN tab list
        /// and the slots for opened child forms; every method here reads and writes through it.
        /// </summary>
        private MainForm m_Main = null;

        public MainActionTabPN(MainForm x_Main)
        {
            m_Main = x_Main;
        }

        /// <summary>
        /// Creates a new add form and stores it in m_Main.FormAdd. When x_noOnAfterClosingAction is
        /// false, closing the form after a save runs ActionOnRefreshPN with no MPN copy.
        /// x_addComponents lets Modify and View append their own fields after the standard ones.
        /// </summary>
        public void AddPartNumber(bool x_noOnAfterClosingAction = false, Action<AddInDataBase> x_addComponents = null)
        {
            // Wraps the caller's builder so that the Schematic Part path field, defaulting to the
            // configured schematic library path, is added before any extra fields the caller
            // supplies.
            Action<AddInDataBase> addComponents = delegate (AddInDataBase x_a)
            {
                x_a.AddPath("Schematic Part", false, m_Main.Params.Applications.DefaultSchematicLibPath, false, true);

                if (x_addComponents != null)
                    x_addComponents(x_a);
            };

            // Assigning here replaces any earlier FormAdd, so the closing handler and the checks
            // below always refer to this new instance.
            m_Main.FormAdd = new AddInDataBase(m_Main.DVPELEC, m_Main.Params.InsertFilterPartNumber, addComponents);

            // CopyPartNumber passes true and attaches its own closing handler that carries the
            // copy mode and source PN; with both handlers attached, the post-save update would run
            // twice.
            if (!x_noOnAfterClosingAction)
            {
                m_Main.FormAdd.OnAfterClosing += delegate
                {
                    // Closing without saving leaves HasBeenSentToDB false, so a cancelled add
                    // changes nothing in the database.
                    if (m_Main.FormAdd.HasBeenSentToDB)
                        ActionOnRefreshPN(MPNCopyMODE.None);
                };
            }

            // Extra validation run by the form before it accepts the data; CopyPartNumber later
            // replaces it with CopyPNCondition, which includes this same check.
            m_Main.FormAdd.OnAdditionalCondition = CheckPNandPartType;
        }

        /// <summary>
        /// Opens the add form in modify mode for an existing PN, with ECAD status, multi-source
        /// status and workflow status shown as read-only boxes and a workflow user box added after
        /// them. An unknown PN only shows an error.
        /// </summary>
        public void ModifyPartNumber(string x_strPartNumber)
        {
            if (m_Main.RequestSimplifier.PNExist(x_strPartNumber))
            {
                // Captured by the delegate below and set inside it. The read-only loop reads it
                // after AddPartNumber returns, so it holds the real index only if the form has run
                // addComponents by then; otherwise it stays 0.
                int l_indexStart = 0;
                
                Action<AddInDataBase> addComponents = delegate (AddInDataBase x_a)
                {
                    // First throws InvalidOperationException if no association has this Field1, so
                    // the parameter lists must contain "ECAD Status", "Multi-Source Status" and
                    // "WorkflowStatus".
                    Association newAssociation = m_Main.Params.SqlListPNDesign.SqlList.Associations.First(x_as => x_as.Field1 == "ECAD Status");
                    newAssociation.Field2 = "ECAD status";

                    // Records the index returned for the first of the three status boxes; the next
                    // two are assumed to follow at consecutive indexes.
                    l_indexStart = x_a.AddTextBoxWithParam("", false, newAssociation, true);

                    newAssociation = m_Main.Params.SqlListPNQuality.SqlList.Associations.First(x_as => x_as.Field1 == "Multi-Source Status");
                    newAssociation.Field2 = "Multi-source status";

                    x_a.AddTextBoxWithParam("", false, newAssociation, true);

                    newAssociation = m_Main.Params.SqlListPNDesign.SqlList.Associations.First(x_as => x_as.Field1 == "WorkflowStatus");
                    newAssociation.Field2 = "Workflow Status";

                    x_a.AddTextBoxWithParam("", false, newAssociation, true);

                    x_a.AddTextBoxWithParam("WorkflowUser$Workflow User:", false, null, false);

                    // Called after all extra boxes have been added, so the insert fields include
                    // them.
                    x_a.InitInsertFields();
                };

                AddPartNumber(false, addComponents);

                // Locks exactly the three status boxes, l_indexStart, +1 and +2. For example, if
                // the first box came back at index 20, boxes 20, 21 and 22 become read-only and
                // the workflow user box after them stays editable.
                for (int i = 0; i < 3; i++)
                    m_Main.FormAdd.SetReadOnly(i + l_indexStart);
        
                // ChangeMode loads the given PN into the form; LockModify is set only after the
                // form is built and filled.
                m_Main.FormAdd.ChangeMode(x_strPartNumber);
                m_Main.FormAdd.LockModify = true;
            }
            else
            {
                MessageBox.Show("Part Number '" + x_strPartNumber + "' not found\nPlease select a Part Number or check if it exists", "Modify PN", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Returns false and shows an error when the Part Number or Part Type field is empty;
        /// otherwise returns true. A value made only of spaces passes, because only "" is tested.
        /// </summary>
        private bool CheckPNandPartType()
        {
            bool l_bReturn = true;

            string strPN = m_Main.FormAdd.GetValue("PartNumber", "Part Number");

            if ((strPN == "") || (m_Main.FormAdd.GetValue("PartType", "Part Type") == ""))
            {
                l_bReturn = false;

                MessageBox.Show("Part Number and Part Type must be filled", "Add PN", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return (l_bReturn);
        }

        /// <summary>
        /// Recomputes ECAD Status for every PartNumber row in two writes: first every row is set to
        /// 2, then rows meeting the conditions are set to 1. The order matters, because rows
        /// matching no condition must be left at 2. Static, so it can run with any ManageDataBase
        /// instance.
        /// </summary>
        public static void ECADStatusAllUpdate(ManageDataBase x_db)
        {
            Utils.WaitCursor();

            string l_strResult = "UPDATE `PartNumber` SET `ECAD Status`='2'";

            x_db.SendRequest(l_strResult, ManageDataBase.Access.Write);

            // The restrictions correspond to the per-row test in ActionOnRefreshPN: the schematic
            // part must not be the bare library folder, "NONE" or void, and the case and footprint
            // must not be void.
            x_db.SendRequest(MySQLRequestCreator.UpdateTable("PartNumber",
                new string[] { "ECAD Status=1" },
                MySQLRequestCreator.CreateCondition(new Condition[]
                {
                    new Condition() { Table = "PartNumber", Restriction = "Schematic Part=!L:\\CAPTURE_LIB\\"},
                    new Condition() { Table = "PartNumber", Restriction = "Schematic Part=!NONE" },
                    new Condition() { Table = "PartNumber", Restriction = "Schematic Part=!VOID" },
                    new Condition() { Table = "PartNumber", Restriction = "Case=!VOID" },
                    new Condition() { Table = "PartNumber", Restriction = "PCB_Footprint=!VOID" },
                }, true)), ManageDataBase.Access.Write);

            Utils.DefaultCursor();
        }

        /// <summary>
        /// Post-save step for the PN just written through FormAdd. It optionally copies MPNs from
        /// x_PNsource, rewrites the footprint, alternate symbols, ECAD status and multi-source
        /// status derived from the case, and advances the workflow state. It does nothing, not even
        /// a refresh, for users without update rights.
        /// </summary>
        public void ActionOnRefreshPN(MPNCopyMODE x_TCopyMPN, String x_PNsource = null)
        {
            if (Global.UserAccess.Update)
            {
                if ((m_Main.FormAdd != null) && (m_Main.FormAdd?.HasBeenSentToDB == true))
                {
                    // Reads the saved values back from the form; the footprint and alternate
                    // symbols come from the Case table row matching the chosen case, not from the
                    // form.
                    string strCase = m_Main.FormAdd.GetValue("Case", "Case");
                    string strSchComponent = m_Main.FormAdd.GetValue("PartNumber", "Schematic Part");
                    string strPN = m_Main.FormAdd.GetValue("PartNumber", "Part Number");
                    string strPcbFootprint = m_Main.RequestSimplifier.DataCase(strCase, "Allegro_PCB_Footprint");
                    string strAlt_Symbols = m_Main.RequestSimplifier.DataCase(strCase, "ALT_SYMBOLS");
     
                    // MPNs are copied before the update below, so the multi-source status computed
                    // for this PN already counts the copied MPNs.
                    if (x_TCopyMPN == MPNCopyMODE.Copy)
                        CopyMPN(x_PNsource, strPN, false);
                    else if (x_TCopyMPN == MPNCopyMODE.CopyNew)
                        CopyMPN(x_PNsource, strPN, true);

                    // ECAD status is 1 only when a case, a footprint and a schematic part are all
                    // present and the schematic part is neither the bare library folder nor
                    // "NONE". For example, case "X" with a footprint but schematic part "NONE"
                    // gives 2.
                    string l_strStatusECAD = "2";

                    if (!string.IsNullOrEmpty(strCase) && !string.IsNullOrEmpty(strPcbFootprint) 
                        && !string.IsNullOrEmpty(strSchComponent) 
                        && (strSchComponent != "L:\\CAPTURE_LIB\\") && (strSchComponent != "NONE"))
                        l_strStatusECAD = "1";

                    List<string> l_Fields = new List<string>();

                    l_Fields.Add("PCB_Footprint=" + strPcbFootprint);
                    l_Fields.Add("ALT_SYMBOLS=" + strAlt_Symbols);
                    l_Fields.Add("ECAD Status=" + l_strStatusECAD);
                    l_Fields.Add("Multi-Source Status=" + m_Main.RequestSimplifier.GetMultiSourceStatus(strPN));

                    // Workflow transitions: with status 1 and no workflow user yet, the current
                    // user is recorded and log code 1 is appended. With status 2 or 3, the current
                    // user is recorded, the status moves to 4 and log code 4 is appended. Any
                    // other status leaves both workflow columns unchanged.
                    string strWorkflowStatus = m_Main.RequestSimplifier.DataPartNumber(strPN, "WorkflowStatus");

                    switch (strWorkflowStatus)
                    {
                        case "1":
                            if (string.IsNullOrEmpty(m_Main.RequestSimplifier.DataPartNumber(strPN, "WorkflowUser")))
                            {
                                l_Fields.Add("WorkflowUser=" + Global.UserAccess.Username);
                                ManageWorkflow.LogAppend(ManageWorkflow.Type.PN, strPN, 1);
                            }
                            break;

                        case "2":
                        case "3":
                            {
                                l_Fields.Add("WorkflowUser=" + Global.UserAccess.Username);
                                l_Fields.Add("WorkflowStatus=4");
                                ManageWorkflow.LogAppend(ManageWorkflow.Type.PN, strPN, 4);
                            }
                            break;
                    }

                    strAlt_Symbols = (strAlt_Symbols == "") ? "NULL" : strAlt_Symbols;
                    strPcbFootprint = (strPcbFootprint == "") ? "NULL" : strPcbFootprint;

                    // A single UPDATE writes all collected fields to the row whose Part Number
                    // matches strPN.
                    m_Main.DVPELEC.SendRequest(MySQLRequestCreator.UpdateTable("PartNumber", l_Fields.ToArray(),
                        MySQLRequestCreator.CreateCondition("PartNumber", "Part Number", strPN)), ManageDataBase.Access.Write);
                }

                // Runs even when no save happened, as long as the user has update rights.
                refreshAllOpenedPNLists(m_Main);
            }
        }

        /// <summary>
        /// Refreshes the main PN tab list and then every open window that shows PN data. Each
        /// window type has its own refresh call and arguments. Static, so code without an instance
        /// of this class can call it with the main form.
        /// </summary>
        public static void refreshAllOpenedPNLists(MainForm x_main)
        {
            x_main.MTabPN.RefreshList();

            foreach (PNDetails l_Form in Application.OpenForms.OfType<PNDetails>())
                l_Form.InitData();

            foreach (PNStockView l_Form in Application.OpenForms.OfType<PNStockView>())
                l_Form.RefreshAll();

            foreach (SearchPNinPCBA l_Form in Application.OpenForms.OfType<SearchPNinPCBA>())
                l_Form.RefreshList("1");

            foreach (PCBADetails l_Form in Application.OpenForms.OfType<PCBADetails>())
                l_Form.RefreshLists();

            foreach (PCBAStockDetails l_Form in Application.OpenForms.OfType<PCBAStockDetails>())
                l_Form.UpdateParams(true);

            foreach (ManufacturingOrder l_Form in Application.OpenForms.OfType<ManufacturingOrder>())
                l_Form.RefreshMfgList(false, true);

            foreach (MPNDetails l_Form in Application.OpenForms.OfType<MPNDetails>())
                l_Form.RefreshList();

            foreach (PNCheckBox l_Form in Application.OpenForms.OfType<PNCheckBox>())
                l_Form.RefreshData(false);
        }

        /// <summary>
        /// Opens the add form prefilled from an existing PN so the user can save it under a new
        /// number. Depending on x_TCopyMPN, the source PN's MPNs are then not copied, attached, or
        /// duplicated. An unknown source PN only shows an error.
        /// </summary>
        private void CopyPartNumber(string x_PNsource, MPNCopyMODE x_TCopyMPN)
        {
            if (m_Main.RequestSimplifier.PNExist(x_PNsource))
            {
                // Passing true skips the default closing handler; the one attached below carries
                // the copy mode instead.
                AddPartNumber(true);
                m_Main.FormAdd.FillWithPK(x_PNsource);

                // Turned off before the values below are overwritten, presumably so a mode change
                // cannot refill them; the form's own handling decides this.
                m_Main.FormAdd.AutoFillOnChangeMode = false;

                m_Main.FormAdd.SetValue("PartNumber", "Part Number", "$Last", false);

                // Prefixes "Copied " to Value and Short Description, so the new row is easy to
                // tell apart from its source until the user edits it.
                m_Main.FormAdd.SetValue("PartNumber", "Value", "Copied " + m_Main.FormAdd.GetValue("PartNumber", "Value"), false);
                m_Main.FormAdd.SetValue("PartNumber", "Short Description", "Copied " + m_Main.FormAdd.GetValue("PartNumber", "Short Description"), false);

                m_Main.FormAdd.OnAdditionalCondition = CopyPNCondition;
                // The source PN is read from the tab's current selection when the form closes, not
                // from x_PNsource, so changing the selection while the form is open changes which
                // PN the MPNs come from.
                m_Main.FormAdd.OnAfterClosing += delegate
                {
                    if (m_Main.FormAdd.HasBeenSentToDB)
                        ActionOnRefreshPN(x_TCopyMPN, m_Main.MTabPN.GetSelectedValue("Part Number"));
                };
            }
            else
            {
                MessageBox.Show("Part Number source '" + x_PNsource + "' not found\nPlease select a Part Number or check if it exists", "Copy PN", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Validation for a copy. The required-field check runs first, then, if the target PN
        /// already exists, the user must confirm replacing it; OK returns true and Cancel returns
        /// false.
        /// </summary>
        private bool CopyPNCondition()
        {
            string strPN = "";
            bool bOverwriteChecked = CheckPNandPartType();

            if (bOverwriteChecked)
            {
                strPN = m_Main.FormAdd.GetValue("PartNumber", "Part Number");

                if (m_Main.RequestSimplifier.PNExist(strPN))
                    bOverwriteChecked = MessageBox.Show("WARNING: The PN " + strPN + " already exist, are you sure you want to replace it with this new data ?", "Copy PN", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK;
            }

            return (bOverwriteChecked);
        }

        /// <summary>
        /// Deletes a PN only if it exists, has no attached MPNs and the user confirms. A workflow
        /// log entry with code 5 is written before the row is removed, and all PN windows are
        /// refreshed afterwards. Returns true only when the delete was sent.
        /// </summary>
        private bool DeletePN(string x_strPartNumber)
        {
            bool l_bReturn = false;

            // The MPN IDs are fetched before the existence check so that they can be listed in the
            // refusal message.
            string[] itemRows = m_Main.RequestSimplifier.GetMfrPartNumberID(x_strPartNumber);
            
            if (m_Main.RequestSimplifier.PNExist(x_strPartNumber))
            {
                if (itemRows.Length != 0)
                {
                    CustomMessage.MessageDetails.Show("Delete PN", $"You can't delete this PN because it has {itemRows.Length} attached MPNs", itemRows, icon: MessageBoxIcon.Error);
                }
                else
                {
                    if (MessageBox.Show("Do you want to delete the PN " + x_strPartNumber, "Delete PN", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                        l_bReturn = true;
                }

                if (l_bReturn)
                {
                    ManageWorkflow.LogAppend(ManageWorkflow.Type.PN, x_strPartNumber, 5);
                    m_Main.DVPELEC.SendRequest(MySQLRequestCreator.DeleteTableRowFromFieldValue("PartNumber",
                        "Part Number=" + x_strPartNumber), ManageDataBase.Access.Write);

                    refreshAllOpenedPNLists(m_Main);
                }
            }
            else
            {
                MessageBox.Show("Part Number '" + x_strPartNumber + "' not found\nPlease select a Part Number or check if it exists", "Delete PN", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return (l_bReturn);
        }

        /// <summary>
        /// Attaches the source PN's MPNs to the destination PN. With x_bCreateNewMPN false, the
        /// existing MPNs are linked; with true, each MPN row is duplicated and the copy is linked.
        /// Only MPNs whose purchasing and quality status is 1 qualify, plus status 4 when the user
        /// chooses to include restricted ones.
        /// </summary>
        private bool CopyMPN(string x_PNsource, string x_PNdest, bool x_bCreateNewMPN)
        {
            string[] itemRows = m_Main.RequestSimplifier.GetMfrPartNumberID(x_PNsource);
            // Counts the MPNs already attached to the destination, which decides whether the keep,
            // replace or cancel prompt appears.
            int l_iRowCount = m_Main.RequestSimplifier.GetMfrPartNumberID(x_PNdest).Length;
            string l_PnQuantity = "";
            DataTable dt;
            string[] l_PnQuantities;
            string strIDMfrString = "";

            if (m_Main.RequestSimplifier.PNExist(x_PNsource) && m_Main.RequestSimplifier.PNExist(x_PNdest))
            {
                if (l_iRowCount > 0)
                {
                    // Yes keeps the existing links and adds to them, No detaches every MPN from
                    // the destination first, and Cancel or closing the box returns false without
                    // copying anything.
                    switch (MessageBox.Show($"{l_iRowCount} MPN(s) already attached to this source PN '{x_PNsource}'\nDo you want to add them (Yes), detach and replace the older MPN(s) (No) or Cancel ?", "Copy MPN", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation))
                    {
                        case DialogResult.Yes:
                            break;

                        case DialogResult.No:
                            m_Main.m_ActPNDetails.DetachAllMPN(x_PNdest, false);
                            break;

                        default:
                            return false;
                    }
                }

                bool bIncludeRestricted = MessageBox.Show("Do you want to copy also restricted MPNs ?", "Copy MPN", MessageBoxButtons.YesNo) == DialogResult.Yes;

                int iCount = 0;
                // Holds quantities only for MPNs accepted in create-new mode, in the same order as
                // the IDs appended to strIDMfrString; l_iesIndex counts those entries.
                l_PnQuantities = new string[itemRows.Length];
                int l_iesIndex = 0;

                for (int i = 0; i < itemRows.Length; i++)
                {
                    string strQualityStatus = m_Main.RequestSimplifier.DataMfrPartNumber(itemRows[i], "Purchasing & Quality Status");
                    bool bStatusAllowed = strQualityStatus == "1";

                    if (bIncludeRestricted)
                        bStatusAllowed |= (strQualityStatus == "4");


                    if (!x_bCreateNewMPN)
                    {
                        // In attach mode an MPN is linked only if it qualifies and has no
                        // PartNumberAssembly row for the destination yet, so running the copy
                        // again creates no duplicate links.
                        if (bStatusAllowed && (m_Main.DVPELEC.SendRequest(MySQLRequestCreator.SelectAllInTable("PartNumberAssembly",
                            MySQLRequestCreator.CreateCondition("PartNumberAssembly", "Part Number", x_PNdest) + " AND " +
                            MySQLRequestCreator.CreateCondition("PartNumberAssembly", "Mfr Part Number ID", itemRows[i])),
                            ManageDataBase.Access.Read).Rows.Count <= 0))
                        {
                            l_PnQuantity = m_Main.RequestSimplifier.GetQuantity(itemRows[i], x_PNsource);
                    
                            // A missing quantity on the source link defaults to "1".
                            if (string.IsNullOrEmpty(l_PnQuantity))
                                l_PnQuantity = "1";
                    
                            m_Main.m_ActPNDetails.AttachMPNPN(x_PNdest, itemRows[i], l_PnQuantity, false);

                            iCount++;
                        }
                    }
                    else
                    {
                        if (bStatusAllowed)
                        {
                            strIDMfrString += itemRows[i] + "|";
                            l_PnQuantities[l_iesIndex] = m_Main.RequestSimplifier.GetQuantity(itemRows[i], x_PNsource);
                    
                            if (string.IsNullOrEmpty(l_PnQuantities[l_iesIndex]))
                                l_PnQuantities[l_iesIndex] = "1";
                    
                            l_iesIndex++;
                        }
                    }
                }

                if (x_bCreateNewMPN)
                {
                    // Removes the trailing separator, so IDs 12 and 30 become "12|30"; that string
                    // is passed as the ID condition value, and the loop below handles whichever
                    // rows come back.
                    strIDMfrString = strIDMfrString.TrimEnd('|');
                    dt = m_Main.DVPELEC.SendRequest(MySQLRequestCreator.SelectAllInTable("MfrPartNumber",
                        MySQLRequestCreator.CreateCondition("MfrPartNumber", "ID", strIDMfrString)), ManageDataBase.Access.Read);

                    for (int ii = 0; ii < dt.Rows.Count; ii++)
                    {
                        // Each row is cloned into a one-row table without the ID column, so the
                        // insert lets the database assign a new ID.
                        DataTable l_dtTemp = dt.Clone();
                        l_dtTemp.ImportRow(dt.Rows[ii]);
                        l_dtTemp.Columns.Remove("ID");

                        l_dtTemp.Rows[0]["Mfr Item No"] = $"Copied {l_dtTemp.Rows[0]["Mfr Item No"]}";
                        l_dtTemp.Rows[0]["WorkflowUser"] = Global.UserAccess.Username;

                        // SendInsertRequest returns the new row's ID, which is used for the
                        // workflow log entry and for the link to the destination PN.
                        string l_strInsertedMPNID = m_Main.DVPELEC.SendInsertRequest(MySQLRequestCreator.InsertInTable("MfrPartNumber", l_dtTemp),
                            ManageDataBase.Access.Write).ToString();

                        ManageWorkflow.LogAppend(ManageWorkflow.Type.MPN, l_strInsertedMPNID, 1,
                            $"MFR Item = [{m_Main.RequestSimplifier.DataMfrPartNumber(l_strInsertedMPNID, "Mfr Item No")}]");

                        // The quantity is found by locating the original row's ID in the
                        // pipe-separated list. For example, with "12|30" and quantities ["2","1"],
                        // the row with ID 30 is at index 1 and gets quantity "1", whatever order
                        // the query returned the rows in.
                        m_Main.m_ActPNDetails.AttachMPNPN(x_PNdest, l_strInsertedMPNID, l_PnQuantities[Array.IndexOf(strIDMfrString.Split('|'), dt.Rows[ii]["ID"].ToString())], false);
                    }

                    // The reported count is the number of rows returned and inserted; in attach
                    // mode it is iCount, the number of links actually created.
                    MessageBox.Show($"{dt.Rows.Count} MPN(s) from PN '{x_PNsource}' copied to PN '{x_PNdest}'",
                        "Copy MPN", MessageBoxButtons.OK);
                }
                else
                    MessageBox.Show($"{iCount} MPN(s) from PN '{x_PNsource}' attached to PN '{x_PNdest}'", "Copy MPN", MessageBoxButtons.OK);
            }
            else
            {
                MessageBox.Show("Source PN '" + x_PNsource + "' or Destination PN '" + x_PNdest + "' is not found while trying to attach or attach new MPN(s)",
                    "Copy MPN", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return (true);
        }

        /// <summary>
        /// Opens the add form in view mode with the same status and workflow fields as the modify
        /// form, but none are set read-only here; SetViewMode loads the PN for display.
        /// </summary>
        public void ViewPartNumber(string x_strPartNumber)
        {
            if (m_Main.RequestSimplifier.PNExist(x_strPartNumber))
            {
                Action<AddInDataBase> addComponents = delegate (AddInDataBase x_a)
                {
                    Association newAssociation = m_Main.Params.SqlListPNDesign.SqlList.Associations.First(x_as => x_as.Field1 == "ECAD Status");
                    newAssociation.Field2 = "ECAD status";

                    x_a.AddTextBoxWithParam("", false, newAssociation, true);

                    newAssociation = m_Main.Params.SqlListPNQuality.SqlList.Associations.First(x_as => x_as.Field1 == "Multi-Source Status");
                    newAssociation.Field2 = "Multi-source status";

                    x_a.AddTextBoxWithParam("", false, newAssociation, true);

                    newAssociation = m_Main.Params.SqlListPNDesign.SqlList.Associations.First(x_as => x_as.Field1 == "WorkflowStatus");
                    newAssociation.Field2 = "Workflow Status";

                    x_a.AddTextBoxWithParam("", false, newAssociation, true);

                    x_a.AddTextBoxWithParam("WorkflowUser$Workflow User:", false, null, false);

                    x_a.InitInsertFields();
                };

                AddPartNumber(false, addComponents);
                m_Main.FormAdd.SetViewMode(x_strPartNumber);
            }
            else
            {
                MessageBox.Show("Part Number '" + x_strPartNumber + "' not found\nPlease select a Part Number or check if it exists", "Delete PN", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Opens the mates window for a PN, replacing the reference in FormMatesDetails. Selecting
        /// another PN in that window closes it and calls this method again with the same selection
        /// list and size flag.
        /// </summary>
        public void DoMatesDetails(string x_PN, SmartSqlList x_SqlSelectionList, bool x_previousSize = false)
        {
            if (m_Main.RequestSimplifier.PNExist(x_PN))
            {
                m_Main.FormMatesDetails = new MatesDetails(
                    m_Main.DVPELEC,
                    x_PN,
                    m_Main.Params.SqlListMatesDetails,
                    m_Main.m_ActMatesDetails.InitActionSqlListMatesDetails(),
                    m_Main.m_ActMatesDetails.InitListMatesDetailsAdd(),
                    m_Main.m_ActSearchPNinPCBA.InitActionSelectInList(delegate (string x_strPN)
                    {
                        m_Main.FormMatesDetails?.Close();
                        DoMatesDetails(x_strPN, x_SqlSelectionList, x_previousSize);
                    }, x_SqlSelectionList, "Part Number"),
                    m_Main.m_ActMatesDetails.InitListMatesDetailsBottom(),
                    delegate (string x_case)
                    {
                        // FormMatesDetails is read when the case callback runs, so it refers to
                        // whichever mates window is current at that moment.
                        m_Main.m_ActTabCase.ViewCase(x_case, m_Main.FormMatesDetails.m_SqlListPN);
                    }, x_previousSize);
            }
            else
            {
                MessageBox.Show("Part Number not found\nPlease select a PN or check if it exists", "MatesDetails", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Opens the PN details window listing stock and attached MPNs. The case callback reads
        /// CurrentCase at click time, so it follows whichever PN the window is showing.
        /// </summary>
        public void PNDetails(string x_PN, SmartSqlList x_SqlSelectionList, bool x_previousSize = false)
        {
            if (m_Main.RequestSimplifier.PNExist(x_PN))
            {
                m_Main.FormPNDetails = new PNDetails(m_Main.DVPELEC,
                    m_Main.Params.SqlListPNDetailsStock,
                    m_Main.Params.SqlListPNDetailsMPN,
                    x_PN,
                    m_Main.m_ActPNDetails.InitListPNDetailsStock(),
                    m_Main.m_ActPNDetails.InitListPNDetailsTools(),
                    m_Main.m_ActPNDetails.InitListPNDetailsLastTools(x_SqlSelectionList),
                    m_Main.m_ActPNDetails.InitListPNDetailsBottom(),
                    m_Main.m_ActPNDetails.InitActionSqlListPNDetailsPN(),
                    m_Main.m_ActPNDetails.InitActionSqlListPNDetailsMPN(),
                    () => m_Main.m_ActTabCase.ViewCase(m_Main.FormPNDetails.CurrentCase, null),
                    x_previousSize);
            }
            else
            {
                MessageBox.Show("Part Number '" + x_PN + "' not found\nPlease select a Part Number or check if it exists", "PNDetails", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Opens the window listing PCBAs that contain the PN. Picking a PN inside it closes that
        /// window and reopens the search for the new PN, keeping the same list and filter settings.
        /// </summary>
        public void SearchPNinPCBA(string x_PN, SmartSqlList x_SqlSelectionList, bool x_previousSize = false)
        {
            if (m_Main.RequestSimplifier.PNExist(x_PN))
            {
                m_Main.FormSearchPNinPCBA = new SearchPNinPCBA(m_Main.DVPELEC, x_PN,
                    m_Main.Params.SqlListSearchPNinPCBA,
                 m_Main.m_ActSearchPNinPCBA.InitActionSelectInList(delegate (string x_strPN)
                 {
                     m_Main.FormSearchPNinPCBA?.Close();
                     SearchPNinPCBA(x_strPN, x_SqlSelectionList, x_previousSize);
                 }, x_SqlSelectionList, "Part Number"),
                    m_Main.m_ActSearchPNinPCBA.InitListSearchInPCBABottomBtn(),
                    () => m_Main.m_ActTabCase.ViewCase(m_Main.FormSearchPNinPCBA.CurrentCase, null),
                    m_Main.m_ActSearchPNinPCBA.InitActionSqlListSearchPNinPCBA(),
                    m_Main.Params.FilterSearchPNinPCBA,
                    x_previousSize);
            }
            else
            {
                MessageBox.Show("Part Number '" + x_PN + "' not found\nPlease select a Part Number or check if it exists", "SearchPNinPCBA", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Opens the stock window for a PN with optional filters: on-order only, reservation state
        /// (Indeterminate shows both) and a required quantity, where -1 is the default.
        /// </summary>
        public void ViewStockPn(string x_PN, SmartSqlList x_SqlSelectionList, bool x_onOrder = false, CheckState x_reserved = CheckState.Indeterminate,
            int x_requiredQty = -1, bool x_previousSize = false)
        {
            if (m_Main.RequestSimplifier.PNExist(x_PN))
            {
                m_Main.FormViewStockPN = new PNStockView(m_Main.DVPELEC, x_PN,
                    m_Main.Params.SqlListStockDetailsStock,
                    m_Main.Params.SqlListStockDetailsInPrep,
                    m_Main.Params.SqlListStockDetailsPotRet,
                    m_Main.Params.SqlListStockDetailsOnOrder,
                    m_Main.m_ActStockView.InitListStockView(),
                 m_Main.m_ActSearchPNinPCBA.InitActionSelectInList(delegate (string x_strPN)
                 {
                     m_Main.FormViewStockPN?.Close();
                     // Reopens with previousSize true and keeps the current filters, so moving to
                     // another PN keeps the window size.
                     ViewStockPn(x_strPN, x_SqlSelectionList, x_onOrder, x_reserved, x_requiredQty, true);
                 }, x_SqlSelectionList, "Part Number"),
                    m_Main.m_ActStockView.InitActionList(),
                    x_onOrder, x_reserved, x_requiredQty, x_previousSize);

                // Set after construction; like the other case callbacks, it reads CurrentCase when
                // clicked.
                m_Main.FormViewStockPN.ActDClickPicture = delegate ()
                {
                    m_Main.m_ActTabCase.ViewCase(m_Main.FormViewStockPN.CurrentCase, null);
                };
            }
            else
            {
                MessageBox.Show("Part Number '" + x_PN + "' not found\nPlease select a Part Number or check if it exists", "SearchPNinPCBA", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #region List init methods

        /// <summary>
        /// Builds the tab's button bar in display order, m_iIndex 0 to 14. Each action reads the
        /// tab's selected row when clicked, not when the list is built. A negative m_relWidth is
        /// passed to the button layout; its effect depends on that component.
        /// </summary>
        public List<STParamsButton> InitListPNTabButtonArea()
        {
            List<STParamsButton> l_Temp = new List<STParamsButton>();

            l_Temp.Add(new STParamsButton()
            {
                m_ActButton = delegate ()
                {
                    AddPartNumber();
                },
                m_bEnable = true,
                m_iIndex = 0,
                m_strBtnText = "Add PN",
                m_strToolTipText = "Add a new PN",
                m_icon = Resources.Add
            });

            l_Temp.Add(new STParamsButton()
            {
                m_ActButton = delegate ()
                {
                    ModifyPartNumber(m_Main.MTabPN.GetSelectedValue("Part Number"));
                },
                m_bEnable = true,
                m_iIndex = 1,
                m_strBtnText = "Modify PN (C+DClic)",
                m_strToolTipText = "Modify the selected PN",
                m_icon = Resources.EditDoc
            });

            l_Temp.Add(new STParamsButton()
            {
                m_ActButton = delegate ()
                {
                    DeletePN(m_Main.MTabPN.GetSelectedValue("Part Number"));
                },
                m_bEnable = true,
                m_iIndex = 2,
                m_strBtnText = "Delete PN",
                m_strToolTipText = "Delete the selected PN",
                m_icon = Resources.Remove
            });

            l_Temp.Add(new STParamsButton()
            {
                m_ActButton = delegate ()
                {
                    PNDetails(m_Main.MTabPN.GetSelectedValue("Part Number"), m_Main.MTabPN.GetList(), true);
                },
                m_bEnable = true,
                m_iIndex = 3,
                m_strBtnText = "View PN/MPNs (DClic)",
                m_strToolTipText = "View the MPN attached to the selected PN",
                m_relWidth = -10,
                m_icon = Resources.ViewMPN
            });

            l_Temp.Add(new STParamsButton()
            {
                m_ActButton = delegate ()
                {
                    ViewPartNumber(m_Main.MTabPN.GetSelectedValue("Part Number"));
                },
                m_bEnable = true,
                m_iIndex = 4,
                m_strBtnText = "View PN",
                m_strToolTipText = "View the selected PN properties",
                m_relWidth = -10,
                m_icon = Resources.ViewDoc
            });

            l_Temp.Add(new STParamsButton()
            {
                m_ActButton = delegate ()
                {
                    SearchPNinPCBA(m_Main.MTabPN.GetSelectedValue("Part Number"), m_Main.MTabPN.GetList(), true);
                },
                m_bEnable = true,
                m_iIndex = 5,
                m_strBtnText = "Associated PCBAs",
                m_strToolTipText = "Search all PCBAs containing the selected PN",
                m_relWidth = -10,
                m_icon = Resources.Find
            });

            l_Temp.Add(new STParamsButton()
            {
                m_ActButton = delegate ()
                {
                    CopyPartNumber(m_Main.MTabPN.GetSelectedValue("Part Number"), MPNCopyMODE.None);
                },
                m_bEnable = true,
                m_iIndex = 6,
                m_strBtnText = "Copy PN",
                m_strToolTipText = "Copy the selected PN to a new one without its MPNs attached",
                m_relWidth = -8,
                m_icon = Resources.Copy
            });

            l_Temp.Add(new STParamsButton()
            {
                m_ActButton = delegate ()
                {
                    CopyPartNumber(m_Main.MTabPN.GetSelectedValue("Part Number"), MPNCopyMODE.Copy);
                },
                m_bEnable = true,
                m_iIndex = 7,
                m_strBtnText = "Copy PN + MPNs",
                m_strToolTipText = "Copy the selected PN to a new one and attach the same MPNs of the source PN",
                m_relWidth = -8,
                m_icon = Resources.Copy
            });

            l_Temp.Add(new STParamsButton()
            {
                m_ActButton = delegate ()
                {
                    CopyPartNumber(m_Main.MTabPN.GetSelectedValue("Part Number"), MPNCopyMODE.CopyNew);
                },
                m_bEnable = true,
                m_iIndex = 8,
                m_strBtnText = "Copy PN + new MPNs",
                m_strToolTipText = "Copy the selected PN to a new one, create new MPNs from those attached to the source PN and attached them to the new PN",
                m_relWidth = -8,
                m_icon = Resources.Copy
            });

            l_Temp.Add(new STParamsButton()
            {
                m_ActButton = delegate ()
                {
                    Utils.SafeClipboard(m_Main.MTabPN.GetSelectedValue("Part Number"));
                },
                m_bEnable = true,
                m_iIndex = 9,
                m_strBtnText = "Clipboard PN",
                m_strToolTipText = "Copy the selected PN Name to the clipboard",
                m_relWidth = -15,
                m_icon = Resources.Clipboard
            });

            l_Temp.Add(new STParamsButton()
            {
                m_ActButton = delegate ()
                {
                    Utils.SafeClipboard(m_Main.MTabPN.GetSelectedValue("Short Description"));
                },
                m_bEnable = true,
                m_iIndex = 10,
                m_strBtnText = "Clipboard Short Desc.",
                m_strToolTipText = "Copy the selected PN Short Description to the clipboard",
                m_relWidth = -15,
                m_icon = Resources.Clipboard
            });

            l_Temp.Add(new STParamsButton()
            {
                m_ActButton = delegate ()
                {
                    Utils.SafeClipboard(m_Main.MTabPN.GetSelectedValue("Case"));
                },
                m_bEnable = true,
                m_iIndex = 11,
                m_strBtnText = "Clipboard Case",
                m_strToolTipText = "Copy the selected PN Case to the clipboard",
                m_relWidth = -15,
                m_icon = Resources.Clipboard
            });

            l_Temp.Add(new STParamsButton()
            {
                m_ActButton = delegate ()
                {
                    m_Main.m_ActTabCase.ViewCase(m_Main.MTabPN.GetSelectedValue("Case"), m_Main.MTabPN.GetList());
                },
                m_bEnable = true,
                m_iIndex = 12,
                m_strBtnText = "View Case (S+DClic)",
                m_strToolTipText = "View the selected PN Case",
                m_icon = Resources.ViewCase
            });

            l_Temp.Add(new STParamsButton()
            {
                m_ActButton = delegate ()
                {
                    ViewStockPn(m_Main.MTabPN.GetSelectedValue("Part Number"), m_Main.MTabPN.GetList(), false, CheckState.Indeterminate, -1, true);
                },
                m_bEnable = true,
                m_iIndex = 13,
                m_strBtnText = "Show stock",
                m_strToolTipText = "Show the selected PN stock",
                m_icon = Resources.Stock
            });

            l_Temp.Add(new STParamsButton()
            {
                m_ActButton = delegate ()
                {
                    DoMatesDetails(m_Main.MTabPN.GetSelectedValue("Part Number"), m_Main.MTabPN.GetList(), true);
                },
                m_bEnable = true,
                m_iIndex = 14,
                m_strBtnText = "Mates With...",
                m_strToolTipText = "Show the Mates with PNs of the selected PN",
                m_icon = Resources.Plug
            });

            return (l_Temp);
        }

        /// <summary>
        /// Maps list double-clicks to the same actions as the labelled buttons: a plain
        /// double-click opens PN details, Shift opens the case, and Control opens the modify form.
        /// </summary>
        public ActionSQlList InitActionSqlListMainPN()
        {
            return (new ActionSQlList()
            {
                m_ActDClickSqlList = delegate ()
                {
                    m_Main.m_ActTabPN.PNDetails(m_Main.MTabPN.GetSelectedValue("Part Number"), m_Main.MTabPN.GetList(), true);
                },
                m_ActDClickShiftSqlList = delegate ()
                {
                    m_Main.m_ActTabCase.ViewCase(m_Main.MTabPN.GetSelectedValue("Case"), m_Main.MTabPN.GetList());
                },
                m_ActDClickControlSqlList = delegate ()
                {
                    m_Main.m_ActTabPN.ModifyPartNumber(m_Main.MTabPN.GetSelectedValue("Part Number"));
                }
            });
        }

        #endregion
    }
}
