/*
 * Wires the actions behind three windows of a part database application: editing one BOM
 * reference, and the button bars and double-click handlers of the mates and MPN detail windows.
 * Each class keeps the MainForm it was built with. It reaches the database through that form's
 * RequestSimplifier and DVPELEC, and the shared edit window through FormAdd. ModifyReference
 * builds the edit window and hooks OnBeforeUpdate and the revert buttons onto it. Those buttons
 * lead to SetBackPNProperties. Before the first edit of a reference, its value and short
 * description are saved in the OldFieldValue column so they can be restored later. The two detail
 * classes only return button and double-click definitions, and each of these reads its window's
 * current part number or case when it is clicked.
 */
namespace EPDB_GalbelorPartDataBase
{
    using GUI;
    using Properties;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;
    using Tools;
    using Tools.CustomMessage;
    using CustomMessage = Tools.CustomMessage;

    /// <summary>
    /// Edits a single BOM reference, or every reference matching it, and keeps enough of the old
    /// state to revert it later.
    /// </summary>
    public class MainActionBOMReference
    {
        /// <summary>
        /// Main window through which every database request and shared child window (FormAdd,
        /// FormPCBADetails) is reached.
        /// </summary>
        private MainForm m_Main;
        /// <summary>
        /// Set by the multi-reference revert, which closes the edit window itself. The
        /// after-closing handler still refreshes the PCBA lists when the flag is set, then clears
        /// it.
        /// </summary>
        private bool m_multiUpdated = false;

        public MainActionBOMReference(MainForm x_Main)
        {
            this.m_Main = x_Main;
        }

        /// <summary>
        /// OldFieldValue is stored as Val:&lt;value&gt;|SDesc:&lt;short description&gt;. For
        /// example, value 10k with description RES 10k is stored as "Val:10k|SDesc:RES 10k", and
        /// SetBackPNProperties splits on the separator and strips these prefixes.
        /// </summary>
        internal const string OldFieldValueValueKey = "Val:";
        internal const string OldFieldValueDescKey = "SDesc:";
        internal const char OldFieldValueSep = '|';

        /// <summary>
        /// Opens the edit window for the given BOM ID with NC/SC checkboxes, single/all update
        /// buttons and revert buttons. If the ID is not in the BOM table, it only shows an error.
        /// </summary>
        public void ModifyReference(string x_strBOMID)
        {
            if (this.m_Main.RequestSimplifier.FieldValueExists("BOM", "BOM ID", x_strBOMID))
            {
                // Get the original reference value, or the PN value if the reference is NC or SC
                string l_strValue = this.m_Main.RequestSimplifier.DataBOM(x_strBOMID, "Value");
                // NC and SC are placeholder values. For them, the part number's own value is used
                // instead, so that unchecking a box restores a real value rather than the
                // placeholder.
                bool l_bNC = l_strValue == "NC";
                bool l_bSC = l_strValue == "SC";
                if (l_bNC || l_bSC)
                    l_strValue = this.m_Main.RequestSimplifier.DataPartNumber(this.m_Main.RequestSimplifier.DataBOM(x_strBOMID, "Part Number"), "Value");

                // Create the form to modify the reference
                this.m_Main.FormAdd = new AddInDataBase(this.m_Main.DVPELEC, this.m_Main.Params.InsertBOMReference);
                // Switches the freshly created window to editing the row identified by this BOM
                // ID.
                this.m_Main.FormAdd.ChangeMode(x_strBOMID);
                // The SC part number box is editable only while the value is SC. The comparison
                // ignores case because both sides are upper-cased.
                this.m_Main.FormAdd.EnableTB("BOM", "SC_PN", this.m_Main.FormAdd.GetValue("BOM", "Value").ToUpper() == "SC".ToUpper());

                // Set the modified field to one as soon as one addition slot is modified
                this.m_Main.FormAdd.SetValue("BOM", "Modified", "1", false);

                // Add Check box optional features
                CheckBox l_chkNC = this.m_Main.FormAdd.AddCheckBox("Not Mounted", new Point(-100, 0));
                // While SC is checked, NC is disabled and the value is forced to SC. Unchecking
                // restores the value captured above and disables the SC_PN box again.
                CheckBox l_chkSC = this.m_Main.FormAdd.AddCheckBox("Short Circuit", new Point(50, -24), (x_en) =>
                {
                    l_chkNC.Enabled = !x_en;
                    this.m_Main.FormAdd.EnableTB("BOM", "SC_PN", x_en);
                    if (x_en)
                        this.m_Main.FormAdd.SetValue("BOM", "Value", "SC", false);
                    else
                        this.m_Main.FormAdd.SetValue("BOM", "Value", l_strValue, false);
                });
                // Mirror of the SC handler: checking NC disables SC and writes NC, and unchecking
                // restores the captured value. This way at most one of the two boxes can be
                // active.
                l_chkNC.CheckedChanged += (_, __) =>
                {
                    l_chkSC.Enabled = !l_chkNC.Checked;
                    if (l_chkNC.Checked)
                        this.m_Main.FormAdd.SetValue("BOM", "Value", "NC", false);
                    else
                        this.m_Main.FormAdd.SetValue("BOM", "Value", l_strValue, false);
                };
                // Assigned only after the handlers are attached, so a stored NC runs the NC
                // handler and disables the SC box from the start.
                l_chkNC.Checked = l_bNC;
                l_chkSC.Checked = l_bSC;

                // Add a button to Update the informations of all the identical references
                this.m_Main.FormAdd.AddButtonMultiModify(
                    new string[] { " This reference", "Set the reference with these ref. properties" },
                    new string[] { "Update All references", "Set all the references having the same PN & values with these ref. properties" });

                // Add button to Revert back the modifications
                this.m_Main.FormAdd.AddButtonArea(1, 150, this.InitListAddedButtonBOMReference(x_strBOMID));

                // Action after closing the Add in DB window
                this.m_Main.FormAdd.OnAfterClosing += () =>
                {
                    // Refreshes the PCBA details lists only if something was written, either by
                    // the window's own send or by the multi revert. The flag is reset so the next
                    // window does not refresh needlessly.
                    if (this.m_Main.FormAdd.HasBeenSentToDB || this.m_multiUpdated)
                    {
                        this.m_multiUpdated = false;
                        this.m_Main.FormPCBADetails?.RefreshLists();
                    }
                };

                // Action to do before updating the references
                this.m_Main.FormAdd.OnBeforeUpdate += (x_multi) => this.OnBeforeUpdate(x_strBOMID, x_multi);
            }
            else
            {
                // Reached when the BOM ID is not found, typically because no row was selected.
                MessageBox.Show("BOM reference not found, please select a row in the list", "Modify reference", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Runs before the edit window writes. It returns false when the SC part number is unknown
        /// or the user cancels the bulk update, and true otherwise. When x_multi is false, it only
        /// records the old values. When x_multi is true, it writes the new values into every
        /// matching reference itself.
        /// </summary>
        private bool OnBeforeUpdate(string x_strBOMID, bool x_multi)
        {
            // New value and SC part number are read from the window, not the database, because
            // they are what is about to be saved.
            string l_strNewValue = this.m_Main.FormAdd.GetValue("BOM", "Value");
            string l_strNewSCPN = this.m_Main.FormAdd.GetValue("BOM", "SC_PN");

            // Verify if the selected PN is existing
            if (l_strNewValue.ToUpper() == "SC") { 
                // Applies to both modes: a value of SC is accepted only if SC_PN names an existing
                // row in the PartNumber table.
                if (!this.m_Main.RequestSimplifier.PNExist(l_strNewSCPN))
                {
                    MessageBox.Show("The short circuit PN to be associated with the SC value is not existing in the PartNumber table\nPlease set an existing PN", "Wrong SC_PN", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return false;
                }
            }

            // Single mode writes only OldFieldValue here; the new field values are left to the
            // window's own update.
            if (!x_multi)
            {
                // Set the old field value if not set
                string l_strOldVals = this.m_Main.RequestSimplifier.DataBOM(x_strBOMID, "OldFieldValue");
                // Empty means the original state was never saved. Once filled, it is never
                // overwritten, so later edits keep pointing at the first state.
                if (string.IsNullOrEmpty(l_strOldVals))
                {
                    string[] l_strRequest = new string[1];
                    // Built from the database row, not the window, so the saved text is the state
                    // before this edit, for example "OldFieldValue=Val:10k|SDesc:RES 10k".
                    l_strRequest[0] = "OldFieldValue" + "=" + OldFieldValueValueKey + this.m_Main.RequestSimplifier.DataBOM(x_strBOMID, "Value");
                    l_strRequest[0] += OldFieldValueSep + OldFieldValueDescKey + this.m_Main.RequestSimplifier.DataBOM(x_strBOMID, "Short Description");
                    string l_Condition = Tools.MySQLRequestCreator.CreateCondition("BOM", "BOM ID", x_strBOMID);
                    this.m_Main.DVPELEC.SendRequest(MySQLRequestCreator.UpdateTable("BOM", l_strRequest, l_Condition), ManageDataBase.Access.Write);
                }
            }
            else
            {
                // Ask first if the references need to be updated with the "All references" button
                string l_condPCB = this.m_Main.RequestSimplifier.DataBOM(x_strBOMID, "PCB");
                // The filter uses the stored values of the selected reference, not the edited
                // ones, so it matches references still identical to it, including itself.
                string l_condPN = this.m_Main.RequestSimplifier.DataBOM(x_strBOMID, "Part Number");
                string l_condVal = this.m_Main.RequestSimplifier.DataBOM(x_strBOMID, "Value");
                string l_condShortDesc = this.m_Main.RequestSimplifier.DataBOM(x_strBOMID, "Short Description");
                // Selects only BOM ID, so column 0 of each result row is the ID used in the loop
                // below.
                DataTable l_BOMquest = this.m_Main.DVPELEC.SendRequest(MySQLRequestCreator.SelectInTable("BOM", new string[] { "BOM ID" }, MySQLRequestCreator.CreateCondition("BOM",
                    new string[] { "PCB" + "=" + l_condPCB, "Part Number" + "=" + l_condPN, "Short Description" + "=" + l_condShortDesc, "Value" + "=" + l_condVal })), ManageDataBase.Access.Read);
                // The count shown includes the selected reference. Cancel returns false, so
                // nothing is written.
                if (MessageBox.Show($"Do you want to update {l_BOMquest.Rows.Count} refs having the same PN & Short Description & Value in this PCB ?", "Update All ref.", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
                    return false;

                // Edit all the refs
                Tools.Utils.WaitCursor();
                // Read once before the loop, since every matching reference receives the same new
                // values.
                string l_strNewShortDesc = this.m_Main.FormAdd.GetValue("BOM", "Short Description");
                string l_strNewComment = this.m_Main.FormAdd.GetValue("BOM", "Comment");
                string l_strNewOutrefus = this.m_Main.FormAdd.GetValue("BOM", "NoExport");

                // One UPDATE per matching reference, each addressed by its own BOM ID.
                foreach (DataRow _rBOMID in l_BOMquest.Rows)
                {
                    // Change the value of the row
                    List<string> l_add = new List<string>();

                    // Set the old value only if it has not been saved yet
                    string l_strBOMID = _rBOMID[0].ToString();
                    string l_strOldVal = this.m_Main.RequestSimplifier.DataBOM(l_strBOMID, "OldFieldValue");
                    // Same rule as single mode: the original value and description are saved only
                    // for references that have none yet.
                    if (string.IsNullOrEmpty(l_strOldVal))
                    {
                        l_add.Add("OldFieldValue" + "=" + OldFieldValueValueKey + this.m_Main.RequestSimplifier.DataBOM(l_strBOMID, "Value") 
                            + OldFieldValueSep + OldFieldValueDescKey + this.m_Main.RequestSimplifier.DataBOM(l_strBOMID, "Short Description"));
                    }

                    // Modified is always set to 1, since these references now differ from their
                    // part number's properties.
                    l_add.Add("Short Description" + "=" + l_strNewShortDesc);
                    l_add.Add("Value" + "=" + l_strNewValue);
                    l_add.Add("Modified" + "=1");
                    l_add.Add("Comment" + "=" + l_strNewComment);
                    l_add.Add("NoExport" + "=" + l_strNewOutrefus);
                    // SC_PN is written only when the new value is SC. Otherwise the existing SC_PN
                    // column of each reference is left untouched.
                    if (l_strNewValue.ToUpper() == "SC")
                        l_add.Add("SC_PN" + "=" + l_strNewSCPN);

                    this.m_Main.DVPELEC.SendRequest(MySQLRequestCreator.UpdateTable("BOM", l_add.ToArray(), MySQLRequestCreator.CreateCondition("BOM", "BOM ID", l_strBOMID)), ManageDataBase.Access.Write);
                }

                // Restores the cursor set by WaitCursor before the loop, then reports how many
                // references were selected for the update.
                Tools.Utils.DefaultCursor();
                MessageBox.Show($"{l_BOMquest.Rows.Count} refs have been updated", "Update All ref.", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            // Reached for single mode, and for multi mode after every matching reference was
            // updated.
            return true;
        }

        /// <summary>
        /// Reverts a reference, or all references matching it, to its saved or part-number
        /// properties. Single mode restores through the window. Multi mode issues direct UPDATEs
        /// and closes the window.
        /// </summary>
        private void SetBackPNProperties(string x_strBOMID, bool x_multi)
        {
            if (!x_multi)
            {
                string l_strOldVals = this.m_Main.RequestSimplifier.DataBOM(x_strBOMID, "OldFieldValue");
                string l_strVal, l_strShortDesc;
                // A saved OldFieldValue takes priority over the part number's properties.
                if (!string.IsNullOrEmpty(l_strOldVals))
                {
                    // Split the old container into back ref. informations inside 'l_strOldVals' variable
                    string[] l_split1 = l_strOldVals.Split(OldFieldValueSep);
                    // Example: "Val:10k|SDesc:RES 10k" splits into "Val:10k" and "SDesc:RES 10k".
                    // Skipping the prefix lengths yields 10k and RES 10k.
                    l_strVal = l_split1[0].Substring(OldFieldValueValueKey.Length);
                    l_strShortDesc = l_split1[1].Substring(OldFieldValueDescKey.Length);
                }
                else
                {
                    // Ask for confirmation of getting back PN properties
                    if (MessageBox.Show("The old properties of this ref. has not been saved before, the application can set back this ref. to its PN properties, are you sure you want to do it ?", "Set Back Ref.", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
                        return;

                    // Get the ref. PN value
                    string l_strPN = this.m_Main.FormAdd.GetValue("BOM", "Part Number");
                    // Fallback when nothing was saved: reads the value and short description of
                    // the window's part number from the PartNumber table.
                    DataTable l_BOMval = this.m_Main.DVPELEC.SendRequest(MySQLRequestCreator.SelectInTable("PartNumber",
                        new string[] { "Short Description", "Value" },
                        MySQLRequestCreator.CreateCondition("PartNumber", "Part Number", l_strPN)),
                        ManageDataBase.Access.Read);
                    if (l_BOMval.Rows.Count > 0)
                    {
                        l_strVal = l_BOMval.Rows[0]["Value"].ToString();
                        l_strShortDesc = l_BOMval.Rows[0]["Short Description"].ToString();
                    }
                    else
                    {
                        // Without saved values or a matching part number there is nothing to
                        // revert to, so the window is left as it is.
                        MessageBox.Show("Initial PN not found, impossible to get back the ref. properties", "Set Back Ref.", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return;
                    }
                }

                // Puts the restored state into the window. Modified stays 1 only when the restored
                // value is SC, in which case SC_PN is kept. Comment and NoExport are reset.
                this.m_Main.FormAdd.SetValue("BOM", "Short Description", l_strShortDesc, false);
                this.m_Main.FormAdd.SetValue("BOM", "Value", l_strVal, false);
                bool l_isSC = l_strVal.ToUpper() == "SC";
                this.m_Main.FormAdd.SetValue("BOM", "Modified", l_isSC ? "1" : "0", false);
                if (!l_isSC) this.m_Main.FormAdd.SetValue("BOM", "SC_PN", "", false);
                this.m_Main.FormAdd.SetValue("BOM", "Comment", "", false);
                this.m_Main.FormAdd.SetValue("BOM", "NoExport", "0", false);
                // Single mode saves through the window's own send, unlike the multi path below,
                // which writes to the table directly.
                this.m_Main.FormAdd.SendToDataBase();
            }
            else
            {
                // Create the filter values for all refs
                string l_condPCB = this.m_Main.RequestSimplifier.DataBOM(x_strBOMID, "PCB");
                // Same matching rule as the bulk update: same PCB, part number, short description
                // and value as the selected reference's stored row.
                string l_condPN = this.m_Main.RequestSimplifier.DataBOM(x_strBOMID, "Part Number");
                string l_condVal = this.m_Main.RequestSimplifier.DataBOM(x_strBOMID, "Value");
                string l_condShortDesc = this.m_Main.RequestSimplifier.DataBOM(x_strBOMID, "Short Description");

                // Ask first if the refs must be set back to their original properties
                DataTable l_BOMquest = this.m_Main.DVPELEC.SendRequest(MySQLRequestCreator.SelectInTable("BOM", new string[] { "BOM ID" }, MySQLRequestCreator.CreateCondition("BOM",
                    new string[] { "PCB" + "=" + l_condPCB, "Part Number" + "=" + l_condPN, "Short Description" + "=" + l_condShortDesc, "Value" + "=" + l_condVal })), ManageDataBase.Access.Read);
                // Second confirmation, this time showing how many references match.
                if (MessageBox.Show($"Do you want to set back {l_BOMquest.Rows.Count} refs having the same PN & Short Description & Value in this PCB ?", "Set Back All ref.", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
                    return;

                // Set all the refs back to their original properties
                Tools.Utils.WaitCursor();
                // Counts only the references that were actually reverted, for the report below.
                int l_BOMedited = 0;
                foreach (DataRow _rBOMID in l_BOMquest.Rows)
                {
                    // Change the value of the row
                    List<string> l_add = new List<string>();
                    string l_strBOMID = _rBOMID[0].ToString();

                    // Set the old value only if existing
                    string l_strOldVals = this.m_Main.RequestSimplifier.DataBOM(l_strBOMID, "OldFieldValue");
                    // References without saved values are skipped rather than falling back to the
                    // part number, unlike single mode.
                    if (!string.IsNullOrEmpty(l_strOldVals))
                    {
                        string[] l_split1 = l_strOldVals.Split(OldFieldValueSep);
                        string l_strVal = l_split1[0].Substring(OldFieldValueValueKey.Length);
                        l_add.Add("Value" + "=" + l_strVal);
                        l_add.Add("Short Description" + "=" + l_split1[1].Substring(OldFieldValueDescKey.Length));
                        // Modified is 1 only when the restored value is SC. In that case SC_PN is
                        // kept, otherwise it is reset.
                        string l_strModFlag = l_strVal.ToUpper() == "SC" ? "1" : "0";
                        l_add.Add("Modified" + "=" + l_strModFlag);
                        if (l_strModFlag == "0")
                            l_add.Add("SC_PN" + "=" + "NULL");
                        l_add.Add("Comment" + "=" + "NULL");
                        l_add.Add("NoExport" + "=" + "0");

                        // Each UPDATE is addressed by the BOM ID from the query, so only these
                        // rows change.
                        this.m_Main.DVPELEC.SendRequest(MySQLRequestCreator.UpdateTable("BOM", l_add.ToArray(), MySQLRequestCreator.CreateCondition("BOM", "BOM ID", l_strBOMID)), ManageDataBase.Access.Write);
                        l_BOMedited++;
                    }
                }

                Tools.Utils.DefaultCursor();
                // Example: 5 matching references with 3 saved states give "3/5 refs have been set
                // back…". If all 5 had saved states, the message reads "5 refs have been set
                // back…".
                if (l_BOMedited == l_BOMquest.Rows.Count)
                    MessageBox.Show($"{l_BOMedited} refs have been set back with their initial properties", "Set Back All ref.", MessageBoxButtons.OK, MessageBoxIcon.Information);
                else
                    MessageBox.Show($"{l_BOMedited}/{l_BOMquest.Rows.Count} refs have been set back with their initial properties (remaining ones cannot be set back due to missing initial properties)", "Set Back All ref.", MessageBoxButtons.OK, MessageBoxIcon.Information);

                // The flag must be set before Close, because the after-closing handler reads it to
                // refresh the PCBA lists. The window is marked as unchanged before it is closed.
                this.m_multiUpdated = true;
                this.m_Main.FormAdd.DataChanged = false;
                this.m_Main.FormAdd.Close();
            }
        }

        /// <summary>
        /// Builds the two revert buttons placed by ModifyReference. Both capture the BOM ID and ask
        /// for confirmation before calling SetBackPNProperties. Index 0 reverts all matching
        /// references, and index 1 reverts only this one.
        /// </summary>
        private List<STParamsButton> InitListAddedButtonBOMReference(string x_strBOMID)
        {
            List<STParamsButton> l_list = new List<STParamsButton>();
            // Modify BOM Reference
            // Button 0
            STParamsButton l_AddBomRef_0 = new STParamsButton
            {
                m_ActButton = () => { if (MessageBox.Show("Are you sure you want to set back all the ref. to their initial properties ?", "Modify All Ref.", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK) this.SetBackPNProperties(x_strBOMID, true); },
                m_bEnable = true, m_iIndex = 0, m_strBtnText = "Back All to initial ref. prop.", m_strToolTipText = "Set all the references having the same PN & Short Description & values back to their inital ref. properties"
            };
            l_list.Add(l_AddBomRef_0);
            // Button 1
            STParamsButton l_AddBomRef_1 = new STParamsButton
            {
                m_ActButton = () => { if (MessageBox.Show("Are you sure you want to set back this ref. to its initial properties ?", "Modify Ref.", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK) this.SetBackPNProperties(x_strBOMID, false); },
                m_bEnable = true, m_iIndex = 1, m_strBtnText = "Back This to initial ref. prop.", m_strToolTipText = "Set this reference back to its initial ref. properties"
            };
            l_list.Add(l_AddBomRef_1);

            return l_list;
        }
    }

    /// <summary>
    /// Supplies the actions of the mates details window: adding and deleting mating part numbers,
    /// plus its bottom buttons and double-click handlers.
    /// </summary>
    public class MainActionMatesDetails
    {
        private MainForm m_Main;

        public MainActionMatesDetails(MainForm x_Main)
        {
            this.m_Main = x_Main;
        }

        /// <summary>
        /// Reloads every open MatesDetails window after a change, but only for users whose access
        /// includes Update.
        /// </summary>
        private void Refresh()
        {
            // If the update button exists, change the list in both forms PN details and mates (reverse)
            if (Global.UserAccess.Update)
            {
                // Refresh either Mates or Reverse Mates Details windows if opened
                foreach (Form _fIter in Application.OpenForms)
                {
                    // Every open MatesDetails window is refreshed, so all views of the mates stay
                    // in step.
                    if (_fIter is MatesDetails)
                    {
                        ((MatesDetails)_fIter).RefreshList();
                    }
                }
            }
        }

        #region Mates With
        /*************************************************
         * add
         *************************************************/
        private void AddMating(string x_PN)
        {
            // The input result is converted to an empty string when absent, so an empty answer
            // means nothing is added.
            string l_strMatePN = CustomMessage.InputMessage.Show("Enter the PN to added to mating list of the PN '" + x_PN, "", "Add Mating PN", false)?.ToString() ?? "";
            if (l_strMatePN != "" && l_strMatePN != null)
            {
                // Only the entered mate is checked against the PartNumber table. The pair is
                // stored as PartNumber1 = the current part number and PartNumber2 = the mate.
                if (!this.m_Main.RequestSimplifier.PNExist(l_strMatePN))
                {
                    MessageBox.Show("The PN '" + l_strMatePN + "' doesn not exist\nPlease create it or select an existing one", "Add Mates With", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else
                {
                    // Add the Mates with PN in the data base
                    m_Main.DVPELEC.SendRequest(MySQLRequestCreator.InsertInTable("MatesWith",
                        new string[] { "PartNumber1" + "=" + x_PN, "PartNumber2" + "=" + l_strMatePN }), ManageDataBase.Access.Write);

                    // Refresh is subject to the user's Update access, as described on Refresh.
                    this.Refresh();
                }
            }
        }

        /// <summary>
        /// Deletes a MatesWith row by its ID after confirmation. The part number is used only in
        /// the confirmation message.
        /// </summary>
        private void DeleteMating(string x_ID, string x_selPN)
        {
            if (MessageBox.Show("Are you sure you want to delete this 'Mates With' PN '" + x_selPN + "'", "Delete Mates With", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
                return;

            // Checked again in the database, so an ID from a stale selection only produces an
            // error message.
            if (this.m_Main.RequestSimplifier.MatesIDExist(x_ID))
            {
                this.m_Main.DVPELEC.SendRequest(MySQLRequestCreator.DeleteTableRowFromCond("MatesWith",
                    MySQLRequestCreator.CreateCondition("MatesWith", new string[] { "ID" + "=" + x_ID })), ManageDataBase.Access.Write);

                this.Refresh();
            }
            else
            {
                MessageBox.Show("Mates With ID '" + x_ID + "' not found\nPlease select a Mates With PN or check if it exists", "Delete Mates With", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        #endregion Mates With

        /// <summary>
        /// Builds the bottom bar of the mates window as nine entries at indexes 0–8. Index 7 is a
        /// hidden, disabled placeholder. Each action reads the window's selection when clicked, not
        /// when the list is built.
        /// </summary>
        public List<STParamsButton> InitListMatesDetailsBottom()
        {
            List<STParamsButton> l_MatesPNBtn = new List<STParamsButton>();
            // Add Button 1
            STParamsButton l_MatesPNBtn_1 = new STParamsButton();
            l_MatesPNBtn_1.m_ActButton = () =>
            {
                // An empty selection does nothing.
                if (this.m_Main.FormMatesDetails.SelPartNumber != "")
                {
                    // The after-closing hook is attached after this call, so it goes onto the edit
                    // window that ModifyPartNumber leaves in FormAdd. It refreshes the mates list
                    // only if that window sent data.
                    this.m_Main.m_ActTabPN.ModifyPartNumber(this.m_Main.FormMatesDetails.SelPartNumber);

                    // The added window is closed, update the main window
                    this.m_Main.FormAdd.OnAfterClosing += () =>
                    {
                        if (this.m_Main.FormAdd.HasBeenSentToDB)
                        {
                            // Refresh the Mates With PN list
                            this.m_Main.FormMatesDetails.RefreshList();
                        }
                    };
                }
            };
            l_MatesPNBtn_1.m_bEnable = true; l_MatesPNBtn_1.m_iIndex = 0; l_MatesPNBtn_1.m_strBtnText = "Modify PN (C+DClic)"; l_MatesPNBtn_1.m_strToolTipText = "Modify the selected PN"; l_MatesPNBtn_1.m_icon = Resources.EditDoc;
            l_MatesPNBtn.Add(l_MatesPNBtn_1);
            // Add Button 2
            STParamsButton l_MatesPNBtn_2 = new STParamsButton();
            // Opens the part number details using this window's list.
            l_MatesPNBtn_2.m_ActButton = () => { this.m_Main.m_ActTabPN.PNDetails(this.m_Main.FormMatesDetails.SelPartNumber, this.m_Main.FormMatesDetails.m_SqlListPN, true); };
            l_MatesPNBtn_2.m_bEnable = true; l_MatesPNBtn_2.m_iIndex = 1; l_MatesPNBtn_2.m_strBtnText = "View PN/MPNs (DClic)"; l_MatesPNBtn_2.m_strToolTipText = "View the MPNs attached to the selected PN"; l_MatesPNBtn_2.m_icon = Resources.ViewMPN;
            l_MatesPNBtn.Add(l_MatesPNBtn_2);
            // Add Button 3
            STParamsButton l_MatesPNBtn_3 = new STParamsButton();
            l_MatesPNBtn_3.m_ActButton = () => { this.m_Main.m_ActTabPN.ViewPartNumber(this.m_Main.FormMatesDetails.SelPartNumber); };
            l_MatesPNBtn_3.m_bEnable = true; l_MatesPNBtn_3.m_iIndex = 2; l_MatesPNBtn_3.m_strBtnText = "View PN"; l_MatesPNBtn_3.m_strToolTipText = "View the PN"; l_MatesPNBtn_3.m_icon = Resources.ViewDoc;
            l_MatesPNBtn.Add(l_MatesPNBtn_3);
            // Add Button 4
            STParamsButton l_MatesPNBtn_4 = new STParamsButton();
            // Copies the selected part number; the next two buttons copy the selected short
            // description and case.
            l_MatesPNBtn_4.m_ActButton = () => { Tools.Utils.SafeClipboard(this.m_Main.FormMatesDetails.SelPartNumber); };
            l_MatesPNBtn_4.m_bEnable = true; l_MatesPNBtn_4.m_iIndex = 3; l_MatesPNBtn_4.m_strBtnText = "Clipboard PN"; l_MatesPNBtn_4.m_strToolTipText = "Copy the selected PN Name to the clipboard"; l_MatesPNBtn_4.m_icon = Resources.Clipboard;
            l_MatesPNBtn.Add(l_MatesPNBtn_4);
            // Add Button 5
            STParamsButton l_MatesPNBtn_5 = new STParamsButton();
            l_MatesPNBtn_5.m_ActButton = () => { Tools.Utils.SafeClipboard(this.m_Main.FormMatesDetails.SelShortDesc); };
            l_MatesPNBtn_5.m_bEnable = true; l_MatesPNBtn_5.m_iIndex = 4; l_MatesPNBtn_5.m_strBtnText = "Clipboard Short Desc."; l_MatesPNBtn_5.m_strToolTipText = "Copy the selected PN Short Description to the clipboard"; l_MatesPNBtn_5.m_icon = Resources.Clipboard;
            l_MatesPNBtn.Add(l_MatesPNBtn_5);
            // Add Button 6
            STParamsButton l_MatesPNBtn_6 = new STParamsButton();
            l_MatesPNBtn_6.m_ActButton = () => { Tools.Utils.SafeClipboard(this.m_Main.FormMatesDetails.SelCase); };
            l_MatesPNBtn_6.m_bEnable = true; l_MatesPNBtn_6.m_iIndex = 5; l_MatesPNBtn_6.m_strBtnText = "Clipboard Case"; l_MatesPNBtn_6.m_strToolTipText = "Copy the selected PN Case to the clipboard"; l_MatesPNBtn_6.m_icon = Resources.Clipboard;
            l_MatesPNBtn.Add(l_MatesPNBtn_6);
            // Add Button 7
            STParamsButton l_MatesPNBtn_7 = new STParamsButton();
            // Opens the selected case, passing this window's list.
            l_MatesPNBtn_7.m_ActButton = () => { this.m_Main.m_ActTabCase.ViewCase(this.m_Main.FormMatesDetails.SelCase, this.m_Main.FormMatesDetails.m_SqlListPN); };
            l_MatesPNBtn_7.m_bEnable = true; l_MatesPNBtn_7.m_iIndex = 6; l_MatesPNBtn_7.m_strBtnText = "View Case (S+DClic)"; l_MatesPNBtn_7.m_strToolTipText = "View the selected PN Case"; l_MatesPNBtn_7.m_icon = Resources.ViewCase;
            l_MatesPNBtn.Add(l_MatesPNBtn_7);
            // Hidden btn
            STParamsButton l_MatesPNMPN8 = new STParamsButton();
            // Holds slot 7 without showing a button, so the search button sits at index 8.
            l_MatesPNMPN8.m_bEnable = false; l_MatesPNMPN8.m_iIndex = 7; l_MatesPNMPN8.m_strBtnText = "Hidden btn"; l_MatesPNMPN8.m_bHide = true;
            l_MatesPNBtn.Add(l_MatesPNMPN8);
            // Add Button 8
            STParamsButton l_MatesPNBtn_9 = new STParamsButton();
            // Searches the PCBAs containing the selected part number.
            l_MatesPNBtn_9.m_ActButton = () => { this.m_Main.m_ActTabPN.SearchPNinPCBA(this.m_Main.FormMatesDetails.SelPartNumber, this.m_Main.FormMatesDetails.m_SqlListPN, true); };
            l_MatesPNBtn_9.m_bEnable = true; l_MatesPNBtn_9.m_iIndex = 8; l_MatesPNBtn_9.m_strBtnText = "Search in PCBA"; l_MatesPNBtn_9.m_strToolTipText = "Search the PN in PCBAs"; l_MatesPNBtn_9.m_icon = Resources.Find;
            l_MatesPNBtn.Add(l_MatesPNBtn_9);

            return l_MatesPNBtn;
        }

        /// <summary>
        /// Builds the add/delete bar. Add uses the part number the window is showing mates for,
        /// while delete uses the selected row's ID.
        /// </summary>
        public List<STParamsButton> InitListMatesDetailsAdd()
        {
            List<STParamsButton> l_MatesPNBtnAdd = new List<STParamsButton>();
            // Add a line
            STParamsButton l_MatesPNBtnAdd_0 = new STParamsButton
            {
                m_ActButton = () => { this.AddMating(this.m_Main.FormMatesDetails.CurPartNumber); },
                m_bEnable = true, m_iIndex = 0, m_strBtnText = "Add Mating PN", m_strToolTipText = "Add a mating PN to the selected PN", m_icon = Resources.PlugAdd
            };
            // The delete action reads the ID column of the selected row and passes the selected
            // part number for the confirmation message.
            l_MatesPNBtnAdd.Add(l_MatesPNBtnAdd_0);
            // Delete a line
            STParamsButton l_MatesPNBtnAdd_1 = new STParamsButton
            {
                m_ActButton = () => { this.DeleteMating((this.m_Main.FormMatesDetails.m_SqlListPN as SqlList).GetData("ID"), this.m_Main.FormMatesDetails.SelPartNumber); },
                m_bEnable = true, m_iIndex = 1, m_strBtnText = "Delete Mating PN", m_strToolTipText = "Delete the mating PN of the selected PN", m_icon = Resources.PlugRemove
            };
            l_MatesPNBtnAdd.Add(l_MatesPNBtnAdd_1);

            return l_MatesPNBtnAdd;
        }

        /// <summary>
        /// Double-click mapping: Ctrl opens the part number editor, Shift opens the case, and a
        /// plain double click opens the part number details. Unlike button 0, the Ctrl path
        /// attaches no refresh on close.
        /// </summary>
        public ActionSQlList InitActionSqlListMatesDetails()
        {
            ActionSQlList l_Act = new ActionSQlList
            {
                // Double click + Control: Modify PN
                m_ActDClickControlSqlList = () => { this.m_Main.m_ActTabPN.ModifyPartNumber(this.m_Main.FormMatesDetails.SelPartNumber); },
                // Double click + Shift: View Case
                m_ActDClickShiftSqlList = () => { this.m_Main.m_ActTabCase.ViewCase(this.m_Main.FormMatesDetails.SelCase, this.m_Main.FormMatesDetails.m_SqlListPN); },
                // Double click: View PN
                m_ActDClickSqlList = () => { this.m_Main.m_ActTabPN.PNDetails(this.m_Main.FormMatesDetails.SelPartNumber, this.m_Main.FormMatesDetails.m_SqlListPN, true); }
            };
            return l_Act;
        }
    }

    /// <summary>
    /// Supplies the bottom buttons and double-click handlers of the MPN details window. These act
    /// on the single part number the window shows, rather than on a selected row.
    /// </summary>
    public class MainActionMPNDetails
    {
        private MainForm m_Main;

        public MainActionMPNDetails(MainForm x_Main)
        {
            this.m_Main = x_Main;
        }

        /// <summary>
        /// Same nine-slot layout as the mates bar, with a hidden placeholder at index 7. Values
        /// come from the window's PartNumber, ShortDesc and Case properties.
        /// </summary>
        public List<STParamsButton> InitListMPNDetailsBottom()
        {
            List<STParamsButton> l_MatesPNBtn = new List<STParamsButton>();
            // Add Button 1
            STParamsButton l_MatesPNBtn_1 = new STParamsButton();
            l_MatesPNBtn_1.m_ActButton = () =>
            {
                // An empty part number does nothing.
                if (this.m_Main.FormMPNDetails.PartNumber != "")
                {
                    // The refresh hook goes onto the edit window left in FormAdd by
                    // ModifyPartNumber. It reloads the MPN list only if that window sent data.
                    this.m_Main.m_ActTabPN.ModifyPartNumber(this.m_Main.FormMPNDetails.PartNumber);

                    // The added window is closed, update the main window
                    this.m_Main.FormAdd.OnAfterClosing += () =>
                    {
                        if (this.m_Main.FormAdd.HasBeenSentToDB)
                        {
                            // Refresh the MPN list
                            this.m_Main.FormMPNDetails.RefreshList();
                        }
                    };
                }
            };
            l_MatesPNBtn_1.m_bEnable = true; l_MatesPNBtn_1.m_iIndex = 0; l_MatesPNBtn_1.m_strBtnText = "Modify PN (C+DClic)"; l_MatesPNBtn_1.m_strToolTipText = "Modify the selected PN"; l_MatesPNBtn_1.m_icon = Resources.EditDoc;
            l_MatesPNBtn.Add(l_MatesPNBtn_1);
            // Add Button 2
            STParamsButton l_MatesPNBtn_2 = new STParamsButton();
            // Details, view, clipboard and case actions all read the window's current values at
            // click time.
            l_MatesPNBtn_2.m_ActButton = () => { this.m_Main.m_ActTabPN.PNDetails(this.m_Main.FormMPNDetails.PartNumber, this.m_Main.FormMPNDetails.m_SqlListMPN, true); };
            l_MatesPNBtn_2.m_bEnable = true; l_MatesPNBtn_2.m_iIndex = 1; l_MatesPNBtn_2.m_strBtnText = "View PN/MPNs (DClic)"; l_MatesPNBtn_2.m_strToolTipText = "View the MPNs attached to the selected PN"; l_MatesPNBtn_2.m_icon = Resources.ViewMPN;
            l_MatesPNBtn.Add(l_MatesPNBtn_2);
            // Add Button 3
            STParamsButton l_MatesPNBtn_3 = new STParamsButton();
            l_MatesPNBtn_3.m_ActButton = () => { this.m_Main.m_ActTabPN.ViewPartNumber(this.m_Main.FormMPNDetails.PartNumber); };
            l_MatesPNBtn_3.m_bEnable = true; l_MatesPNBtn_3.m_iIndex = 2; l_MatesPNBtn_3.m_strBtnText = "View PN"; l_MatesPNBtn_3.m_strToolTipText = "View the PN"; l_MatesPNBtn_3.m_icon = Resources.ViewDoc;
            l_MatesPNBtn.Add(l_MatesPNBtn_3);
            // Add Button 4
            STParamsButton l_MatesPNBtn_4 = new STParamsButton();
            l_MatesPNBtn_4.m_ActButton = () => { Tools.Utils.SafeClipboard(this.m_Main.FormMPNDetails.PartNumber); };
            l_MatesPNBtn_4.m_bEnable = true; l_MatesPNBtn_4.m_iIndex = 3; l_MatesPNBtn_4.m_strBtnText = "Clipboard PN"; l_MatesPNBtn_4.m_strToolTipText = "Copy the selected PN Name to the clipboard"; l_MatesPNBtn_4.m_icon = Resources.Clipboard;
            l_MatesPNBtn.Add(l_MatesPNBtn_4);
            // Add Button 5
            STParamsButton l_MatesPNBtn_5 = new STParamsButton();
            l_MatesPNBtn_5.m_ActButton = () => { Tools.Utils.SafeClipboard(this.m_Main.FormMPNDetails.ShortDesc); };
            l_MatesPNBtn_5.m_bEnable = true; l_MatesPNBtn_5.m_iIndex = 4; l_MatesPNBtn_5.m_strBtnText = "Clipboard Short Desc."; l_MatesPNBtn_5.m_strToolTipText = "Copy the selected PN Short Description to the clipboard"; l_MatesPNBtn_5.m_icon = Resources.Clipboard;
            l_MatesPNBtn.Add(l_MatesPNBtn_5);
            // Add Button 6
            STParamsButton l_MatesPNBtn_6 = new STParamsButton();
            l_MatesPNBtn_6.m_ActButton = () => { Tools.Utils.SafeClipboard(this.m_Main.FormMPNDetails.Case); };
            l_MatesPNBtn_6.m_bEnable = true; l_MatesPNBtn_6.m_iIndex = 5; l_MatesPNBtn_6.m_strBtnText = "Clipboard Case"; l_MatesPNBtn_6.m_strToolTipText = "Copy the selected PN Case to the clipboard"; l_MatesPNBtn_6.m_icon = Resources.Clipboard;
            l_MatesPNBtn.Add(l_MatesPNBtn_6);
            // Add Button 7
            STParamsButton l_MatesPNBtn_7 = new STParamsButton();
            l_MatesPNBtn_7.m_ActButton = () => { this.m_Main.m_ActTabCase.ViewCase(this.m_Main.FormMPNDetails.Case, this.m_Main.FormMPNDetails.m_SqlListMPN); };
            l_MatesPNBtn_7.m_bEnable = true; l_MatesPNBtn_7.m_iIndex = 6; l_MatesPNBtn_7.m_strBtnText = "View Case (S+DClic)"; l_MatesPNBtn_7.m_strToolTipText = "View the selected PN Case"; l_MatesPNBtn_7.m_icon = Resources.ViewCase;
            l_MatesPNBtn.Add(l_MatesPNBtn_7);
            // Hidden button
            STParamsButton l_MatesPNMPN8 = new STParamsButton();
            // Keeps slot 7 empty so the PCBA search stays at index 8.
            l_MatesPNMPN8.m_bEnable = false; l_MatesPNMPN8.m_iIndex = 7; l_MatesPNMPN8.m_strBtnText = "Hidden btn"; l_MatesPNMPN8.m_bHide = true;
            l_MatesPNBtn.Add(l_MatesPNMPN8);
            // Add Button 8
            STParamsButton l_MatesPNBtn_9 = new STParamsButton();
            // Lists every PCBA containing the window's part number.
            l_MatesPNBtn_9.m_ActButton = () => { this.m_Main.m_ActTabPN.SearchPNinPCBA(this.m_Main.FormMPNDetails.PartNumber, this.m_Main.FormMPNDetails.m_SqlListMPN, true); };
            l_MatesPNBtn_9.m_bEnable = true; l_MatesPNBtn_9.m_iIndex = 8; l_MatesPNBtn_9.m_strBtnText = "Associated PCBAs"; l_MatesPNBtn_9.m_strToolTipText = "Search all PCBAs containing the selected PN"; l_MatesPNBtn_9.m_icon = Resources.Find;
            l_MatesPNBtn.Add(l_MatesPNBtn_9);

            return l_MatesPNBtn;
        }

        /// <summary>
        /// Same double-click mapping as the mates window: Ctrl modifies, Shift views the case, and
        /// a plain double click opens the details. The Ctrl path attaches no refresh on close.
        /// </summary>
        public ActionSQlList InitActionSqlListMPNDetails()
        {
            ActionSQlList l_Act = new ActionSQlList
            {
                // Double click + Control: Modify PN
                m_ActDClickControlSqlList = () => { this.m_Main.m_ActTabPN.ModifyPartNumber(this.m_Main.FormMPNDetails.PartNumber); },
                // Double click + Shift: View Case
                m_ActDClickShiftSqlList = () => { this.m_Main.m_ActTabCase.ViewCase(this.m_Main.FormMPNDetails.Case, this.m_Main.FormMPNDetails.m_SqlListMPN); },
                // Double click: View PN
                m_ActDClickSqlList = () => { this.m_Main.m_ActTabPN.PNDetails(this.m_Main.FormMPNDetails.PartNumber, this.m_Main.FormMPNDetails.m_SqlListMPN, true); }
            };
            return l_Act;
        }
    }
}
