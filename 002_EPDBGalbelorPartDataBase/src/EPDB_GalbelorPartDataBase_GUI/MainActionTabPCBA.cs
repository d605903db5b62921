/*
 * Drives the PCBA tab of the main form. It builds the tab's button and list actions, and each
 * action reads or writes the PCBAssembly, Projects and MFGorder tables through m_Main.DVPELEC and
 * m_Main.RequestSimplifier, asking the user through message boxes. Add, modify, view and copy all
 * go through AddPCBA, which stores a new AddInDataBase form in m_Main.FormAdd; the callers then
 * adjust that shared form, so their calls must come after AddPCBA returns. When that form closes
 * after an insert was sent, CreatePCB lays out the project folders and schematic files on disk,
 * and ActionOnRefreshPCBA refreshes the tab and any open detail windows. Archive, protect and
 * rights actions first walk the stored Path up to the board folder and only then act on it.
 */
using Tools;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Linq;
using System.Text.RegularExpressions;
using Tools.CustomMessage;

namespace EPDB_GalbelorPartDataBase
{
    /// <summary>
    /// Keeps no state of its own beyond the main form reference. Every database handle, parameter
    /// set and the current edit form come from m_Main, so these actions both depend on and change
    /// whatever m_Main.FormAdd holds at the time.
    /// </summary>
    public class MainActionTabPCBA
    {
        // Private members

        /// <summary>
        /// Pointer on main instance
        /// </summary>
        private MainForm m_Main;

        // Public methods

        /// <summary>
        /// Constructor for Main actions on TabPCBA
        /// </summary>
        /// <param name="x_Main"></param>
        public MainActionTabPCBA(MainForm x_Main)
        {
            // The main form is expected to expose DVPELEC, RequestSimplifier, Params and MTabPCBA
            // by the time any button action runs, because most methods here dereference them
            // directly.
            m_Main = x_Main;
        }

        #region Button action methods

        /// <summary>
        /// Adding a new PCBA to DB
        /// </summary>
        /// <param name="x_sourcePCBToCopy">PCB to copy if exits, copy action, if null, add PCBA action</param>
        private void AddPCBA(string x_sourcePCBToCopy = null, Action<AddInDataBase> x_addComponents = null)
        {
            // When GetParams returns false no form is created and m_Main.FormAdd is left as it
            // was, including for the callers that configure it right after this call.
            if (m_Main.GetParams())
            {
                // The suggested name comes from the database through Utils.GuessNextPCB and is
                // parsed once, so the revision and the formatted path written below both derive
                // from the same suggested PCB.
                string l_strLastPCB = Utils.GuessNextPCB(m_Main.DVPELEC);
                PCBRevision.PCBStruct l_PCBStruct = new PCBRevision.PCBStruct(l_strLastPCB);
                // Callback handed to AddInDataBase. It captures l_strLastPCB and l_PCBStruct from
                // this call, so the defaults it writes are the ones computed when the form was
                // opened. Extra fields from x_addComponents are added last, after all defaults are
                // set.
                Action<AddInDataBase> OnChangeMode = (AddInDataBase x_a) =>
                {
                    x_a.AddCalendar("Date Creation");
                    x_a.AddPath("Path", true, m_Main.Params.Applications.DefaultProjectPath);
                    // The revision button reads the PCB field at click time, so the revision
                    // dialog opens for whatever name is currently in the form rather than the
                    // guessed one.
                    x_a.AddButton("PCBAssembly", "PCB", "Set revisions ...", () => { SetRevision(x_a.GetValue("PCBAssembly", "PCB")); });
                 
                    // Defaults for a new assembly: the guessed name and its parsed revision, the
                    // current SQL-formatted date, the logged-in user as designer, and the standard
                    // folder that formatPath builds from the same parsed name.
                    x_a.SetValue("PCBAssembly", "PCB", l_strLastPCB);
                    x_a.SetValue("PCBAssembly", "Revision", l_PCBStruct.PCBARev);
                    x_a.SetValue("PCBAssembly", "Date Creation", Global.CurrentSQLDate);
                    x_a.SetValue("PCBAssembly", "Designer", Global.UserAccess.Username);
                    x_a.SetValue("PCBAssembly", "Path", formatPath(l_PCBStruct));

              
                    // A project is added only when AddProject returns a non-empty name. The list
                    // is refreshed before the value is set so the name is present when it is
                    // selected, and DataChanged marks the form as edited.
                    x_a.AddButton("Projects", "Project", "Add project...", () => { string l_strProject = AddProject(); if (l_strProject != null && l_strProject != "") { x_a.RefreshList("Projects", "Project"); x_a.SetValue("Projects", "Project", l_strProject); x_a.DataChanged = true; } });
                    // Lets ModifyPCBA append its extra fields; it is null for a plain add or a
                    // copy, and the null-conditional call then does nothing.
                    x_addComponents?.Invoke(x_a);
                };
                // The new form replaces whatever m_Main.FormAdd held before. ModifyPCBA, ViewPCBA
                // and CopyPCBA rely on this assignment to reach the form they configure
                // immediately after calling AddPCBA.
                m_Main.FormAdd = new AddInDataBase(m_Main.DVPELEC, m_Main.Params.InsertFilterPCBA, OnChangeMode);
                // CheckPCBAValue validates the name and path as the form's extra condition;
                // CopyPCBA later swaps it for CopyPCBACondition, which still calls CheckPCBAValue
                // first.
                m_Main.FormAdd.OnAdditionalCondition = new Func<bool>(CheckPCBAValue);
                // Runs after the form closes. The handler reads m_Main.FormAdd at that moment, so
                // it acts on the form stored there when closing happens.
                m_Main.FormAdd.OnAfterClosing += () =>
                {
                    // Nothing is done when the form closed without sending data.
                    if (m_Main.FormAdd.HasBeenSentToDB)
                    {
                        // Folders and project files are created only for inserts. When the form
                        // was not in insert mode, CreatePCB is skipped but the tab is still
                        // refreshed.
                        if (m_Main.FormAdd.CurrentDBAccessMode == AddInDataBase.DBAccessMode.Insert)
                        {
                            // The PCB name is taken from the form as sent, not the guessed one.
                            // x_sourcePCBToCopy is non-null only when reached through CopyPCBA,
                            // which makes CreatePCB copy that assembly's project files instead of
                            // the templates.
                            CreatePCB(m_Main.FormAdd.GetValue("PCBAssembly", "PCB"), x_sourcePCBToCopy);
                        }
                        // Refresh runs after CreatePCB, so an exception escaping CreatePCB
                        // prevents the refresh.
                        ActionOnRefreshPCBA();
                    }
                };

            }
            
        }

        /// <summary>
        /// Deleting a PCBA into DB
        /// </summary>
        /// <param name="x_strPCB">PCBA to remove</param>
        private bool DeletePCBA(string x_strPCB)
        {
            // Returns true only when the user confirmed and the delete requests were sent; every
            // refusal, missing row or No answer returns false.
            bool l_bDeleted = false;
            // Archived and Protected are read before the existence check; if the PCB does not
            // exist this result is simply not used.
            DataTable l_dtDataTable = m_Main.DVPELEC.SendRequest(MySQLRequestCreator.SelectInTable("PCBAssembly",
                new string[] { "Archived", "Protected"},
                MySQLRequestCreator.CreateCondition("PCBAssembly", "PCB", x_strPCB)), ManageDataBase.Access.Read);
            // The existence check decides between the error message below and the
            // archived/protected checks.
            if (m_Main.RequestSimplifier.FieldValueExists("PCBAssembly", "PCB", x_strPCB))
            {
                // Both flags come from the first returned row. When no row came back the user is
                // asked to select an assembly and nothing is deleted.
                if (l_dtDataTable.Rows.Count > 0)
                {
                    // Flags are compared as upper-cased text against "TRUE", so "True" or "true"
                    // match; any other text, including "1", counts as false.
                    if (l_dtDataTable.Rows[0]["Archived"].ToString().ToUpper() == true.ToString().ToUpper())
                    {
                        MessageBox.Show("The PCBA " + x_strPCB + " is archived: can not delete PCBA", "Delete PCBA", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else if (l_dtDataTable.Rows[0]["Protected"].ToString().ToUpper() == true.ToString().ToUpper())
                    {
                        MessageBox.Show("The PCBA " + x_strPCB + " is protected: can not delete PCBA", "Delete PCBA", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        DialogResult l_result;
                        // Answering No returns false before any request is sent; only Yes reaches
                        // the delete steps.
                        if ((l_result = MessageBox.Show("Do you want to delete the PCB " + x_strPCB + ".\nIt will also delete its attached BOM.", "Delete PCB",
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question)) == DialogResult.No) return l_bDeleted;
                        l_bDeleted = true;
                    }
                }
                else
                {
                    MessageBox.Show("PCBA not found\nPlease select a PCBA", "Delete PCB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                // Order: the attached BOM is removed through m_ActPCBADetails.DeleteBom first,
                // then the PCBAssembly row, then the tab is refreshed so the row disappears from
                // the list.
                if (l_bDeleted)
                {
                    // Clean up the bom too
                    m_Main.m_ActPCBADetails.DeleteBom(x_strPCB, false);

                    // The row condition is passed as a "PCB=" plus name string, the same
                    // field=value form used for other arguments in this class.
                    m_Main.DVPELEC.SendRequest(MySQLRequestCreator.DeleteTableRowFromFieldValue("PCBAssembly", "PCB=" + x_strPCB), ManageDataBase.Access.Write);

                    ActionOnRefreshPCBA();
                }
            }
            else
            {
                MessageBox.Show("PCBA '" + x_strPCB + "' not found\nPlease select a PCBA in the list", "Delete PCBA", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // l_bDeleted stays false on every path that shows an error.
            return l_bDeleted;
        }

        /// <summary>
        /// Modify a PCBA in DB
        /// </summary>
        /// <param name="x_strPCB">PCBA to modify</param>
        private void ModifyPCBA(string x_strPCB)
        {
            // Modify reuses the add form: AddPCBA builds it with extra archive, protect and PDF
            // fields, then ChangeMode is given the PCB and LockModify is set. These calls must
            // stay in this order, since the last two act on the form AddPCBA just stored in
            // m_Main.FormAdd.
            if (m_Main.RequestSimplifier.FieldValueExists("PCBAssembly", "PCB", x_strPCB))
            {
                // Extra fields for editing. The browse pickers start in the assembly's stored
                // path, or in the default project folder when that path is null or empty.
                Action<AddInDataBase> l_addComponents = (AddInDataBase x_a) =>
                {
                    x_a.AddTextBoxWithParam("Archived", false);
                    x_a.AddTextBoxWithParam("Protected", false);
                    x_a.AddTextBoxWithParam("Schematic PDF");
                    x_a.AddTextBoxWithParam("Layout PDF");
                    x_a.AddTextBoxWithParam("PCB tech file$Tech. file :                    ");
                    x_a.InitInsertFields();
                    string l_strPath = m_Main.RequestSimplifier.PathPCBA(x_strPCB);
                    if (string.IsNullOrEmpty(l_strPath))
                        l_strPath = m_Main.Params.Applications.DefaultProjectPath;
                    x_a.AddPath("Schematic PDF", false, l_strPath);
                    x_a.AddPath("Layout PDF", false, l_strPath);
                    x_a.AddPath("PCB tech file", false, l_strPath);
                    x_a.AddPath("Path", true, l_strPath);
                    // Each Get PDF button reads the PCB from the form when clicked, and the Guess
                    // methods then search folders derived from the Path already stored in the
                    // database for that name, not an unsaved path typed in the form.
                    x_a.AddButton("PCBAssembly", "Schematic PDF", "Get PDF ...", () => { GuessSchematicPDF(x_a.GetValue("PCBAssembly", "PCB")); });
                    x_a.AddButton("PCBAssembly", "Layout PDF", "Get PDF ...", () => { GuessLayoutPDF(x_a.GetValue("PCBAssembly", "PCB")); });
                    x_a.AddButton("PCBAssembly", "PCB tech file", "Get PDF ...", () => { GuessTechFilePDF(x_a.GetValue("PCBAssembly", "PCB")); });
                };
                AddPCBA(null, l_addComponents);
                m_Main.FormAdd.ChangeMode(x_strPCB);
                m_Main.FormAdd.LockModify = true;
            }
            else
            {
                MessageBox.Show("PCBA '" + x_strPCB + "' not found\nPlease select a PCBA in the list", "Modify PCBA", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Viewing a PCBA of the DB
        /// </summary>
        /// <param name="x_strPCB">PCBA to view</param>
        public void ViewPCBA(string x_strPCB)
        {
            // Viewing is modifying followed by SetViewMode, which needs ModifyPCBA to have stored
            // the form first. ModifyPCBA repeats the same existence check.
            if (m_Main.RequestSimplifier.FieldValueExists("PCBAssembly", "PCB", x_strPCB))
            {
                ModifyPCBA(x_strPCB);
                // SetViewMode is applied after ModifyPCBA has added its fields and set LockModify
                // on the same form.
                m_Main.FormAdd.SetViewMode(x_strPCB);
            }
            else
            {
                MessageBox.Show("PCBA '" + x_strPCB + "' not found\nPlease select a PCBA in the list", "Delete PCBA", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Copying the PCB
        /// </summary>
        /// <param name="x_strPCB">PCBA to copy</param>
        private void CopyPCBA(string x_strPCB)
        {
            // Copying builds an add form for a new assembly and passes the source name along, so
            // the closing handler later copies the source's project files in CreatePCB.
            if (m_Main.RequestSimplifier.FieldValueExists("PCBAssembly", "PCB", x_strPCB))
            {
                AddPCBA(x_strPCB);
                // AutoFillOnChangeMode is cleared before FillWithPK is given the source name. The
                // PCB, Path and Date Creation fields are then set explicitly, so those three never
                // keep what FillWithPK wrote.
                m_Main.FormAdd.AutoFillOnChangeMode = false;
                m_Main.FormAdd.FillWithPK(x_strPCB);
                // The next free name is guessed again in the same way as in AddPCBA and parsed, so
                // the path written next matches the new name.
                string l_strPCB = Utils.GuessNextPCB(m_Main.DVPELEC);
                m_Main.FormAdd.SetValue("PCBAssembly", "PCB", l_strPCB);
                PCBRevision.PCBStruct l_PCBStruct = new PCBRevision.PCBStruct(l_strPCB);
                m_Main.FormAdd.SetValue("PCBAssembly", "Path", formatPath(l_PCBStruct));
                m_Main.FormAdd.SetValue("PCBAssembly", "Date Creation", Global.CurrentSQLDate);
                // Replaces CheckPCBAValue as the form's extra condition with one that also asks
                // before overwriting an existing assembly.
                m_Main.FormAdd.OnAdditionalCondition = new Func<bool>(CopyPCBACondition);
            }
            else
            {
                MessageBox.Show("PCBA '" + x_strPCB + "' not found\nPlease select a PCBA in the list", "Delete PCBA", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Filtering before doing the copying action
        /// </summary>
        /// <returns></returns>
        private bool CopyPCBACondition()
        {
            // Returns true only when CheckPCBAValue accepts the form and either the name is new or
            // the user answers OK to replacing the existing assembly; Cancel or any other result
            // leaves false.
            bool l_bAnswer = false;
            string l_strPCB = "";

            if (CheckPCBAValue())
            {
                // The name is read after CheckPCBAValue, which may have rewritten the Path field
                // but leaves the PCB field as entered.
                l_strPCB = m_Main.FormAdd.GetValue("PCBAssembly", "PCB");
                if (m_Main.RequestSimplifier.FieldValueExists("PCBAssembly", "PCB", l_strPCB))
                {
                    switch (MessageBox.Show("WARNING: The PCBA " + l_strPCB + " already exist, are you sure you want to replace it with this new data ?", "Copy PCB", MessageBoxButtons.OKCancel, MessageBoxIcon.Question))
                    {
                        case DialogResult.OK:
                            l_bAnswer = true;
                            break;
                        case DialogResult.Cancel:
                            l_bAnswer = false;
                            break;
                    }
                }
                else
                {
                    // A name not yet in PCBAssembly needs no confirmation.
                    l_bAnswer = true;
                }
            }
            return l_bAnswer;
        }

        /// <summary>
        /// Creation of all PCB related files
        /// </summary>
        /// <param name="x_newPCB">PCBA name of the PCBA to create</param>
        private void CreatePCB(string x_newPCB, string x_sourcePCBToCopy)
        {
            // Lays out the new assembly's folders and schematic project files on disk, asking
            // before each step; it changes no database row.
            PCBRevision.PCBStruct l_updatePCBStruct = new PCBRevision.PCBStruct(x_newPCB);

            // Names that do not parse stop here without any message; a name that parses but is not
            // in its normalised full form reaches the warning at the end instead.
            if (!l_updatePCBStruct.IsValid) return;

            // Default schematic path of the new PCB
            string l_strDefaultTemplateSchPath = x_newPCB == l_updatePCBStruct.PCBAFullName ? "V:\\EnCours\\JALVEVIK" + l_updatePCBStruct.PCBNumber + "_" + l_updatePCBStruct.PCBMajRev + "\\A60\\" : "";
            string l_strDestination = "";
            bool l_bStop = false;

            // Create the new PCB directory with his capture file
            if (l_strDefaultTemplateSchPath != "")
            {
                // Taking the parent of the trimmed template path drops the A60 segment:
                // "<root>\<board>\A60\" becomes "<root>\<board>". For a first revision this board
                // folder is the one created; later revisions require it to exist and add a "C60_"
                // plus revision folder inside it.
                l_strDestination = Directory.GetParent(l_strDefaultTemplateSchPath.TrimEnd('\\')).FullName;
                // Later revisions never create the board folder themselves; a missing board folder
                // stops the method with an error.
                if (!l_updatePCBStruct.IsFirstRev)
                {
                    if (!Directory.Exists(l_strDestination))
                    {
                        MessageBox.Show("The folder '" + l_strDestination + "' doesn't exists : can not create folder C60 neither copy Capture project.\nPlease do it manually", "Add PCB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        l_bStop = true;
                    }
                    else
                    {
                        // Example: with PCBARev "R" the destination becomes
                        // "<root>\<board>\C60_R".
                        l_strDestination = l_strDestination.TrimEnd('\\') + "\\C60_" + l_updatePCBStruct.PCBARev;
                    }
                }
                // l_bStop is only set by the missing board folder case above.
                if (!l_bStop)
                {

                    // Create main directory
                    if (Directory.Exists(l_strDestination))
                    {
                        MessageBox.Show("Folder : '" + l_strDestination + "' already exists, sub-folders can not be created", "Add PCB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        DialogResult l_dialogResult;
                        // Answering No returns without touching the disk.
                        if ((l_dialogResult = MessageBox.Show("Do you want to create the folder '" + l_strDestination + "' with its sub-folder", "Add PCB", MessageBoxButtons.YesNo, MessageBoxIcon.Question)) == DialogResult.No) return;
                        Directory.CreateDirectory(l_strDestination);

                        // Create sub-directories
                        if (l_updatePCBStruct.IsFirstRev)
                        {
                            Directory.CreateDirectory(l_strDestination + "\\A60");
                            Directory.CreateDirectory(l_strDestination + "\\allegro");
                        }

                        // Query to create 
                        string l_strQuestion = (x_sourcePCBToCopy == null) ? "Do you want to create the Capture source project ?" :
                            "Do you want to copy the Capture source project from " + x_sourcePCBToCopy + " (you will have to update the Title Block Manually)?";
                        // Answering No keeps the folders already created but adds no project
                        // files.
                        if ((l_dialogResult = MessageBox.Show(l_strQuestion, "Add PCBA", MessageBoxButtons.YesNo, MessageBoxIcon.Question)) == DialogResult.Yes)
                        {
                            // Add Capture files
                            if (l_updatePCBStruct.IsFirstRev)
                            {
                                #region Capture A60 files
                                // Only FileNotFoundException is caught here; any other I/O
                                // exception from File.Copy, such as a target file that already
                                // exists, leaves CreatePCB.
                                try
                                {
                                    if (x_sourcePCBToCopy == null)
                                    {
                                        // Template project: the .dsn and .opj are copied under the
                                        // new name, then the .opj text has the template's longer
                                        // assembly token replaced before its shorter base token.
                                        // Replacing the longer token first keeps the base
                                        // replacement from splitting it into a name that no longer
                                        // matches.
                                        File.Copy(@"L:\PCB_lib\pcbenv\capture\new_jalvevik_pcb_01a_A60.DSN", l_strDestination + "\\A60\\" + l_updatePCBStruct.PCBAFullName + "_A60.dsn");
                                        File.Copy(@"L:\PCB_lib\pcbenv\capture\new_jalvevik_pcb_01a_A60.opj", l_strDestination + "\\A60\\" + l_updatePCBStruct.PCBAFullName + "_A60.opj");
                                        Utils.FindAndReplace(l_strDestination + "\\A60\\" + l_updatePCBStruct.PCBAFullName + "_A60.opj", "new_jalvevik_pcb_01A", l_updatePCBStruct.PCBAFullName);
                                        Utils.FindAndReplace(l_strDestination + "\\A60\\" + l_updatePCBStruct.PCBAFullName + "_A60.opj", "new_jalvevik_pcb", l_updatePCBStruct.PCBFullName);
                                    }
                                    else
                                    {
                                        // Copy from another project
                                        PCBRevision.PCBStruct l_sourcePCBStruct = new PCBRevision.PCBStruct(x_sourcePCBToCopy);
                                        // The source folder comes from the source assembly's
                                        // stored Path and is concatenated directly with the file
                                        // name, so it has to end with a backslash, as paths
                                        // produced by formatPath do.
                                        DataTable l_dtResult = m_Main.DVPELEC.SendRequest(MySQLRequestCreator.SelectInTable("PCBAssembly",
                                            new string[] { "Path" },
                                            MySQLRequestCreator.CreateCondition("PCBAssembly", "PCB", x_sourcePCBToCopy)), ManageDataBase.Access.Read);
                                        if (l_dtResult.Rows.Count > 0)
                                        {
                                            string l_strSourceFolder = l_dtResult.Rows[0]["Path"].ToString();
                                            string l_strDestFile = l_strDestination + "\\A60\\" + l_updatePCBStruct.PCBAFullName + "_A60.dsn";
                                            // Source files are looked for with the _A60 suffix
                                            // first and, when that .dsn is absent, with _C60, so
                                            // either a first or a later revision can serve as
                                            // source. The .opj is taken with the same suffix as
                                            // the .dsn chosen.
                                            string l_strSourceFile = l_strSourceFolder + l_sourcePCBStruct.PCBAFullName + "_A60";
                                            if (!File.Exists(l_strSourceFile + ".dsn"))
                                                l_strSourceFile = l_strSourceFolder + l_sourcePCBStruct.PCBAFullName + "_C60";
                                            File.Copy(l_strSourceFile + ".dsn", l_strDestFile);
                                            // Each copy is reset to Normal attributes, so a
                                            // read-only flag carried over from the source is
                                            // cleared before FindAndReplace rewrites the .opj.
                                            File.SetAttributes(l_strDestFile, FileAttributes.Normal);
                                            l_strDestFile = l_strDestination + "\\A60\\" + l_updatePCBStruct.PCBAFullName + "_A60.opj";
                                            File.Copy(l_strSourceFile + ".opj", l_strDestFile);
                                            File.SetAttributes(l_strDestFile, FileAttributes.Normal);
                                            // References to both possible source suffixes are
                                            // mapped to the new _A60 name, then the base name is
                                            // swapped, and finally every "Archives" becomes
                                            // "EnCours", so paths copied from an archived source
                                            // point into the working tree.
                                            Utils.FindAndReplace(l_strDestination + "\\A60\\" + l_updatePCBStruct.PCBAFullName + "_A60.opj", l_sourcePCBStruct.PCBAFullName + "_A60", l_updatePCBStruct.PCBAFullName + "_A60");
                                            Utils.FindAndReplace(l_strDestination + "\\A60\\" + l_updatePCBStruct.PCBAFullName + "_A60.opj", l_sourcePCBStruct.PCBAFullName + "_C60", l_updatePCBStruct.PCBAFullName + "_A60");
                                            Utils.FindAndReplace(l_strDestination + "\\A60\\" + l_updatePCBStruct.PCBAFullName + "_A60.opj", l_sourcePCBStruct.PCBFullName, l_updatePCBStruct.PCBFullName);
                                            Utils.FindAndReplace(l_strDestination + "\\A60\\" + l_updatePCBStruct.PCBAFullName + "_A60.opj", "Archives", "EnCours");
                                        }
                                        else
                                            MessageBox.Show("Source path for '" + x_sourcePCBToCopy + "' does not not exist in database, impossible to copy the Capture files", "Add PCB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }

                                    // Others
                                    File.Copy(@"L:\PCB_lib\templates\artwork\params\art_param.txt", l_strDestination + "\\allegro\\art_param.txt");
                                    // The allegro folder gets three parameter files from the
                                    // shared library plus an empty Symbols folder. This runs for
                                    // templates and copies alike, even after the source path
                                    // lookup failed, and a missing file jumps to the catch and
                                    // skips the copies after it.
                                    File.Copy(@"L:\PCB_lib\templates\artwork\params\ncroutebits.txt", l_strDestination + "\\allegro\\ncroutebits.txt");
                                    File.Copy(@"L:\PCB_lib\templates\artwork\params\nc_param.txt", l_strDestination + "\\allegro\\nc_param.txt");
                                    Directory.CreateDirectory(l_strDestination + "\\allegro\\Symbols");
                                }
                                catch (FileNotFoundException l_e)
                                {
                                    // FileName names the missing file; folders and files created
                                    // before the failure stay in place.
                                    MessageBox.Show("File '" + l_e.FileName + "' not found.\n" + l_e.Message + "'",
                                        "File not found", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                                #endregion
                            }
                            else
                            {
                                #region Capture C60 files
                                try
                                {
                                    if (x_sourcePCBToCopy == null)
                                    {
                                        // A later revision from the template uses the same
                                        // template files renamed with _C60, and the template's
                                        // assembly-plus-A60 token in the .opj becomes the new name
                                        // with _C60.
                                        File.Copy(@"L:\PCB_lib\pcbenv\capture\new_jalvevik_pcb_01a_A60.DSN", l_strDestination + "\\" + l_updatePCBStruct.PCBAFullName + "_C60.dsn");
                                        File.Copy(@"L:\PCB_lib\pcbenv\capture\new_jalvevik_pcb_01a_A60.opj", l_strDestination + "\\" + l_updatePCBStruct.PCBAFullName + "_C60.opj");
                                        Utils.FindAndReplace(l_strDestination + "\\" + l_updatePCBStruct.PCBAFullName + "_C60.opj", "new_jalvevik_pcb_01A_A60", l_updatePCBStruct.PCBAFullName + "_C60");
                                        Utils.FindAndReplace(l_strDestination + "\\" + l_updatePCBStruct.PCBAFullName + "_C60.opj", "new_jalvevik_pcb", l_updatePCBStruct.PCBFullName);
                                    }
                                    else
                                    {
                                        // Same source lookup as the first-revision branch, but the
                                        // files land directly in the C60 folder and no allegro
                                        // files are added.
                                        PCBRevision.PCBStruct l_sourcePCBStruct = new PCBRevision.PCBStruct(x_sourcePCBToCopy);
                                        DataTable l_dtResult = m_Main.DVPELEC.SendRequest(MySQLRequestCreator.SelectInTable("PCBAssembly",
                                            new string[] { "Path" },
                                            MySQLRequestCreator.CreateCondition("PCBAssembly", "PCB", x_sourcePCBToCopy)), ManageDataBase.Access.Read);
                                        if (l_dtResult.Rows.Count > 0)
                                        {
                                            string l_strSourceFolder = l_dtResult.Rows[0]["Path"].ToString();
                                            string l_strDestFile = l_strDestination + "\\" + l_updatePCBStruct.PCBAFullName + "_C60.dsn";
                                            string l_strSourceFile = l_strSourceFolder + l_sourcePCBStruct.PCBAFullName + "_A60";
                                            if (!File.Exists(l_strSourceFile + ".dsn"))
                                                l_strSourceFile = l_strSourceFolder + l_sourcePCBStruct.PCBAFullName + "_C60";
                                            File.Copy(l_strSourceFile + ".dsn", l_strDestFile);
                                            File.SetAttributes(l_strDestFile, FileAttributes.Normal);
                                            l_strDestFile = l_strDestination + "\\" + l_updatePCBStruct.PCBAFullName + "_C60.opj";
                                            File.Copy(l_strSourceFile + ".opj", l_strDestFile);
                                            File.SetAttributes(l_strDestFile, FileAttributes.Normal);
                                            // Both source suffixes map to the new _C60 name, then
                                            // the base name is swapped and "Archives" is turned
                                            // into "EnCours" as in the first-revision branch.
                                            Utils.FindAndReplace(l_strDestination + "\\" + l_updatePCBStruct.PCBAFullName + "_C60.opj", l_sourcePCBStruct.PCBAFullName + "_A60", l_updatePCBStruct.PCBAFullName + "_C60");
                                            Utils.FindAndReplace(l_strDestination + "\\" + l_updatePCBStruct.PCBAFullName + "_C60.opj", l_sourcePCBStruct.PCBAFullName + "_C60", l_updatePCBStruct.PCBAFullName + "_C60");
                                            Utils.FindAndReplace(l_strDestination + "\\" + l_updatePCBStruct.PCBAFullName + "_C60.opj", l_sourcePCBStruct.PCBFullName, l_updatePCBStruct.PCBFullName);
                                            Utils.FindAndReplace(l_strDestination + "\\" + l_updatePCBStruct.PCBAFullName + "_C60.opj", "Archives", "EnCours");
                                        }
                                        else
                                            MessageBox.Show("Source path for '" + x_sourcePCBToCopy + "' does not not exist in database, impossible to copy the Capture files", "Add PCB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }
                                }
                                catch (FileNotFoundException l_e)
                                {
                                    MessageBox.Show("File '" + l_e.FileName + "' not found.\n" + l_e.Message + "'",
                                        "File not found", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                                #endregion
                            }

                        }
                    }
                }
            }
            else
                MessageBox.Show("Directory and files copy is not created due to non standard PCB name, you'll have to do it manually", "Add PCB", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Action done after refresh event on Tab page
        /// </summary>
        /// <param name="x_displayWarningPCBAnotprotected">True if we want to display the protected warning, False otherwise</param>
        public void ActionOnRefreshPCBA(bool x_displayWarningPCBAnotprotected = true)
        {
            // Refresh work runs only for users with Update rights, or with PCBA rights who are the
            // Designer of the row selected in the tab; for anyone else the call does nothing, not
            // even a list refresh.
            if (Global.UserAccess.Update || (Global.UserAccess.PCBA && Global.UserAccess.Username == m_Main.MTabPCBA.GetSelectedValue("Designer")))
            {
                // The Import BOM button passes false to skip this notification.
                if (x_displayWarningPCBAnotprotected)
                {
                    string[] x_result;
                    // A non-empty array from WarningPCBAnotProtected triggers one summary listing
                    // its entries. With 1 entry it reads "There is 1 PCBA which is archived ...
                    // re-protect it"; with 3 entries "There are 3 PCBAs which are archived ...
                    // re-protect them".
                    if ((x_result = m_Main.RequestSimplifier.WarningPCBAnotProtected("The PCBA '$PCB' is archived but not protected", Global.UserAccess.Username)).Length > 0)
                        MessageDetails.Show("Notification PCBA", string.Format("There {0} {1} PCBA{2} which {3} archived\nand left unprotected, don't forget to re-protect {4}", x_result.Length > 1 ? "are" : "is", x_result.Length, x_result.Length > 1 ? "s" : "", x_result.Length > 1 ? "are" : "is", x_result.Length > 1 ? "them" : "it"), x_result, MessageBoxIcon.Warning, false);
                }
                
                // The tab list is refreshed first, then every open PCBADetails and
                // PCBAStockDetails window, so the detail views match the refreshed list.
                m_Main.MTabPCBA?.RefreshList();

                foreach (PCBADetails l_PCBADetail in Application.OpenForms.OfType<PCBADetails>()) // refresh any opened PCBA details form
                {
                    l_PCBADetail.RefreshLists();
                }
                foreach (PCBAStockDetails l_PCBAStockDetail in Application.OpenForms.OfType<PCBAStockDetails>()) // update any opened PCBA stock form
                {
                    l_PCBAStockDetail.UpdateParams();
                }
            }
        }

        /// <summary>
        /// Retrieving the Schematic file automatically
        /// </summary>
        /// <param name="x_strPCB">PCBA name</param>
        private void GuessSchematicPDF(string x_strPCB)
        {
            // Searches folders derived from the assembly's stored Path, not the form's Path field,
            // so a newly typed path is not used until it has been saved.
            if (m_Main.RequestSimplifier.FieldValueExists("PCBAssembly", "PCB", x_strPCB))
            {
                string l_strPath = m_Main.RequestSimplifier.DataPCBA(x_strPCB, "Path").TrimEnd('\\');
                if (Directory.Exists(l_strPath))
                {
                    // PDFs containing a60 are preferred; c60 ones are searched only when none
                    // match, so a folder holding both offers only the a60 set.
                    string[] l_strFilePDF = Directory.GetFiles(l_strPath, "*a60*.pdf");
                    string l_strFileToAdd = "";
                    int l_iSelIndex = -1;
                    Dictionary<int, string> l_dictPaths = new Dictionary<int, string>();
                    if (l_strFilePDF.Length == 0)
                    {
                        l_strFilePDF = Directory.GetFiles(l_strPath, "*c60*.pdf");
                        if (l_strFilePDF.Length == 0)
                        {
                            MessageBox.Show("No schematics PDF found in " + l_strPath, "Get schematic", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    // Also reached after the c60 search succeeds; with no file at all the error
                    // above is the only effect.
                    if (l_strFilePDF.Length != 0)
                    {
                        if (l_strFilePDF.Length > 1)
                        {
                            // Full paths are kept in the dictionary by index while the array is
                            // rewritten to bare file names for the list dialog. The index
                            // ListMessage returns maps back to the full path, and -1 means nothing
                            // was chosen.
                            for (int i = 0; i < l_strFilePDF.Length; i++)
                            {
                                l_dictPaths.Add(i, l_strFilePDF[i]);
                                l_strFilePDF[i] = Path.GetFileName(l_strFilePDF[i]);
                            }
                            l_iSelIndex = ListMessage.Show("Get schematic", "Please choose one schematic PDF", l_strFilePDF, MessageBoxIcon.Question);
                            if (l_iSelIndex > -1)
                            {
                                l_strFileToAdd = l_dictPaths[l_iSelIndex];
                            }
                        }
                        else
                        {
                            DialogResult l_result;
                            // With a single match the user confirms with OK; Cancel returns
                            // without touching the form.
                            if ((l_result = MessageBox.Show("Get the file " + Path.GetFileName(l_strFilePDF[0]) + " ?", "Get schematic", MessageBoxButtons.OKCancel, MessageBoxIcon.Question)) == DialogResult.Cancel)
                                return;
                            l_strFileToAdd = l_strFilePDF[0];
                        }
                        // l_strFileToAdd stays empty when the list dialog was cancelled, leaving
                        // the form unchanged.
                        if (l_strFileToAdd != "")
                        {
                            // The form field gets the full path, and DataChanged marks the form as
                            // edited.
                            m_Main.FormAdd.SetValue("PCBAssembly", "Schematic PDF", l_strFileToAdd);
                            m_Main.FormAdd.DataChanged = true;
                        }
                    }
                }
                else
                {
                    MessageBox.Show("Path '" + l_strPath + "' not found", "Get schematic", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                MessageBox.Show("PCBA not found in database", "Get schematic", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Guessing the Layout file automatically
        /// </summary>
        /// <param name="x_strPCB">PCB to guess from</param>
        private void GuessLayoutPDF(string x_strPCB)
        {
            // Locates the board's allegro folder beside the schematic folder, lets the user choose
            // a board subfolder, and offers the first layout PDF found in its PDF subfolder.
            if (m_Main.RequestSimplifier.FieldValueExists("PCBAssembly", "PCB", x_strPCB))
            {
                // Both "<root>\<board>\A60\" and "<root>\<board>\C60_R\" trim and take their
                // parent to "<root>\<board>", so the search always happens in
                // "<root>\<board>\allegro".
                string l_strPath = Directory.GetParent(m_Main.RequestSimplifier.DataPCBA(x_strPCB, "Path").TrimEnd('\\')).FullName.TrimEnd('\\');
                PCBRevision.PCBStruct l_PCBStruct = new PCBRevision.PCBStruct(x_strPCB);
                l_strPath += "\\allegro";
                // Subfolders whose names start with the base PCB name are candidates; a missing
                // allegro folder gives an empty list and the not-found message.
                string[] l_strDirPath = Directory.Exists(l_strPath) ? Directory.GetDirectories(l_strPath, l_PCBStruct.PCBFullName + "*") : new string[0];
                if (l_strDirPath.Length != 0)
                {
                    string l_strDirToSearch = "";
                    int l_iSelIndex = -1;
                    Dictionary<int, string> l_dictPaths = new Dictionary<int, string>();
                    // With several candidates the user picks one; closing the list returns without
                    // a message.
                    if (l_strDirPath.Length > 1)
                    {
                        for (int i = 0; i < l_strDirPath.Length; i++)
                            l_dictPaths.Add(i, l_strDirPath[i]);
                        l_iSelIndex = ListMessage.Show("Get layout PDF", "Please choose a board directory", l_strDirPath, MessageBoxIcon.Question);
                        if (l_iSelIndex > -1)
                            l_strDirToSearch = l_dictPaths[l_iSelIndex];
                        else
                            return;
                    }
                    else
                        l_strDirToSearch = l_strDirPath[0];
                    // Only the PDF subfolder is searched; a missing subfolder counts as no match.
                    string[] l_strPDFPaths = Directory.Exists(l_strDirToSearch + "\\PDF") ? Directory.GetFiles(l_strDirToSearch + "\\PDF", l_PCBStruct.PCBFullName + "*.pdf") : new string[0];
                    if (l_strPDFPaths.Length == 0)
                    {
                        MessageBox.Show("No layout PDF found in " + l_strDirToSearch + "\\PDF", "Get layout PDF", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        // Only the first matching file is offered; any further matches are never
                        // shown.
                        if (MessageBox.Show("Get the file " + Path.GetFileName(l_strPDFPaths[0]) + " ?", "Get layout PDF", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
                            return;
                        m_Main.FormAdd.SetValue("PCBAssembly", "Layout PDF", l_strPDFPaths[0]);
                        m_Main.FormAdd.DataChanged = true;
                    }
                }
                else
                {
                    MessageBox.Show("No directory '" + l_strPath + "\\" + l_PCBStruct.PCBFullName + "*' has been found", "Get layout PDF", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                MessageBox.Show("PCBA not found in database", "Get Tech. File", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Guessing the Techical file automatically
        /// </summary>
        /// <param name="x_strPCB">PCB to guess from</param>
        private void GuessTechFilePDF(string x_strPCB)
        {
            // Finds the board subfolder the same way as GuessLayoutPDF, but looks for files
            // containing a56 directly in it rather than in a PDF subfolder.
            if (m_Main.RequestSimplifier.FieldValueExists("PCBAssembly", "PCB", x_strPCB))
            {
                string l_strPath = Directory.GetParent(m_Main.RequestSimplifier.DataPCBA(x_strPCB, "Path").TrimEnd('\\')).FullName.TrimEnd('\\');
                PCBRevision.PCBStruct l_PCBStruct = new PCBRevision.PCBStruct(x_strPCB);
                l_strPath += "\\allegro";
                string[] l_strDirPath = Directory.Exists(l_strPath) ? Directory.GetDirectories(l_strPath, l_PCBStruct.PCBFullName + "*") : new string[0];
                if (l_strDirPath.Length != 0)
                {
                    string l_strDirToSearch = "";
                    int l_iSelIndex = -1;
                    Dictionary<int, string> l_dictPaths = new Dictionary<int, string>();
                    if (l_strDirPath.Length > 1)
                    {
                        for (int i = 0; i < l_strDirPath.Length; i++)
                            l_dictPaths.Add(i, l_strDirPath[i]);
                        l_iSelIndex = ListMessage.Show("Get Tech. File", "Please choose a board directory", l_strDirPath, MessageBoxIcon.Question);
                        if (l_iSelIndex > -1)
                            l_strDirToSearch = l_dictPaths[l_iSelIndex];
                        else
                            return;
                    }
                    else
                        l_strDirToSearch = l_strDirPath[0];
                    // The search runs directly in the chosen board subfolder.
                    string[] l_strPDFPaths = Directory.GetFiles(l_strDirToSearch, "*a56*.pdf");
                    if (l_strPDFPaths.Length == 0)
                    {
                        MessageBox.Show("No tech file found in " + l_strDirToSearch, "Get Tech. File", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        // As in GuessLayoutPDF, only the first match is offered and Cancel leaves
                        // the form unchanged.
                        if (MessageBox.Show("Get the file " + Path.GetFileName(l_strPDFPaths[0]) + " ?", "Get Tech. File", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
                            return;
                        m_Main.FormAdd.SetValue("PCBAssembly", "PCB tech file", l_strPDFPaths[0]);
                        m_Main.FormAdd.DataChanged = true;
                    }
                }
                else
                    MessageBox.Show("No directory '" + l_strPath + "\\" + l_PCBStruct.PCBFullName + "*' has been found", "Get Tech. File", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                MessageBox.Show("PCBA not found in database", "Get Tech. File", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Adding a new project for a PCB
        /// </summary>
        /// <returns></returns>
        private string AddProject()
        {
            // A null reply from InputMessage is turned into an empty string, which is treated as
            // cancel.
            string l_strProject = (InputMessage.Show("Enter the new name for the project", "", "Add Project", false) ?? "").ToString();
            if (l_strProject != "" && l_strProject != null)
            {
                // Check if already exits
                if (m_Main.RequestSimplifier.FieldValueExists("Projects", "Project", l_strProject))
                {
                    MessageBox.Show("This project already exist\nCan't add it", "Error project", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    m_Main.DVPELEC.SendRequest(MySQLRequestCreator.InsertInTable("Projects", new string[] { "Project=" + l_strProject }), ManageDataBase.Access.Write);
                }
            }
            // Returns the typed name whether inserted or already present, and an empty string when
            // nothing was entered.
            return l_strProject;
        }

        /// <summary>
        /// Setting the revision of the PCBA
        /// </summary>
        /// <param name="x_strDefaultPCB">PCBA name</param>
        private void SetRevision(string x_strDefaultPCB)
        {
            // PCBRevision.Show returns null when no revision was chosen, leaving the form
            // unchanged.
            PCBRevision.PCBStruct l_PCBStruct = PCBRevision.PCBRevision.Show(x_strDefaultPCB, m_Main.DVPELEC);
            if (l_PCBStruct != null)
            {
                // Name, revision and path are all rewritten from the same returned structure, so
                // they stay consistent with one another.
                m_Main.FormAdd.SetValue("PCBAssembly", "PCB", l_PCBStruct.PCBAFullName);
                m_Main.FormAdd.SetValue("PCBAssembly", "Revision", l_PCBStruct.PCBARev);
                m_Main.FormAdd.SetValue("PCBAssembly", "Path", formatPath(l_PCBStruct));
                m_Main.FormAdd.DataChanged = true;
            }
        }

        /// <summary>
        /// Formatting the path of PCBA according to its revision
        /// </summary>
        /// <param name="x_pcb">PCB structur info</param>
        /// <returns>PCBA formmatted path</returns>
        private static string formatPath(PCBRevision.PCBStruct x_pcb)
        {
            // Builds the standard working folder: a first revision gives "<root>\N\A60\", a later
            // one "<root>\N\C60_R\", where N is PCBFullName and R is PCBARev. A null structure
            // returns the bare root. The result ends with a backslash, which CreatePCB relies on
            // when appending file names to a stored Path.
            string l_strPath = "V:\\EnCours\\";

            if (x_pcb != null)
            {
                l_strPath += x_pcb.IsFirstRev ? x_pcb.PCBFullName + "\\A60\\" : x_pcb.PCBFullName + "\\C60_" + x_pcb.PCBARev + "\\";
            }

            return l_strPath;
        }

        /// <summary>
        /// Checking the validity of the PCB Value
        /// </summary>
        /// <returns></returns>
        private bool CheckPCBAValue()
        {
            // Returns false when the name is empty or the user cancels one of the prompts; true
            // otherwise, possibly after rewriting the Path field.
            string l_strPCB = m_Main.FormAdd.GetValue("PCBAssembly", "PCB");
            if (l_strPCB == "")
            {
                MessageBox.Show("PCBA must be filled", "Add PCB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            else
            {
                PCBRevision.PCBStruct l_PCBStruct = new PCBRevision.PCBStruct(l_strPCB);
                // Nonstandard covers both unparsable names and names that parse but differ from
                // their normalised full form. OK accepts them as they are and skips the path check
                // for them.
                if (!l_PCBStruct.IsValid || l_strPCB != l_PCBStruct.PCBAFullName)
                {
                    if (MessageBox.Show("The PCBA name does not meet the standard syntax.\n" +
                        "The standard syntax is : DPNCAAA_BB_CCD.\n" +
                        "Folders and Capture/Allegro files will not be created.\nCheck also taht path is correct.\nContinue anymway ?", "Add/Modify PCB", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel) return false;
                }
                else
                {
                    // For a standard name the form's Path must equal formatPath's result exactly,
                    // as a case-sensitive string comparison.
                    string l_strPathFromForm = m_Main.FormAdd.GetValue("PCBAssembly", "Path");
                    string l_strFormattedPath = formatPath(l_PCBStruct);
                    if (l_strFormattedPath != l_strPathFromForm)
                    {
                        // Yes overwrites Path with the standard one, No keeps the typed path, and
                        // Cancel or closing the box returns false.
                        switch (MessageBox.Show("The PCBA path '" + l_strPathFromForm + "' differs from the PCBA structure of '" + l_strPCB + "', do you want to replace the current path with the PCBA correct one (Yes), continue with the current path (No) or cancel ?", "Add/Modify PCB", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
                        {
                            case DialogResult.Yes:
                                m_Main.FormAdd.SetValue("PCBAssembly", "Path", l_strFormattedPath);
                                break;
                            case DialogResult.No:
                                break;
                            default:
                                return false;
                        }
                    }
                }
                // Reached after an accepted nonstandard name or after the path check passed.
                return true;
            }
        }

        /// <summary>
        /// Toggle protection of PCBA
        /// </summary>
        /// <param name="x_strPCB">PCBA to protect or not</param>
        /// <param name="x_bWarning">True if should display info messages, False otherwise</param>
        /// <returns></returns>
        private bool ToggleProtect(string x_strPCB, bool x_bWarning)
        {
            // Returns true only after ProtectPath succeeded and the database update was sent.
            // x_bWarning false suppresses the confirmation and the not-found messages, letting
            // ToggleArchive call this silently; the access-denied and SSH error messages still
            // appear.
            bool l_bChanged = false;

            if (!Global.UserAccess.ArchiveProtect)
            {
                // The access text gets a comma after each colon and is split on commas, so an
                // access text "X:1,Y:0" is shown as the lines "X:", "1", "Y:", "0".
                MessageDetails.Show("Access denied", "Sorry but you don't have the access for this request type", Global.UserAccess.ToString().Replace(":", ":,").Split(','), MessageBoxIcon.Error, false);
                return false;
            }

            bool l_bProceedWithProtection = true;

            if (m_Main.RequestSimplifier.FieldValueExists("PCBAssembly", "PCB", x_strPCB))
            {
                PCBRevision.PCBStruct l_PCBStruct = new PCBRevision.PCBStruct(x_strPCB);
                // Starred name built from the number and major revision. The Protected update is
                // keyed on it rather than on x_strPCB, so which rows change depends on how
                // CreateCondition handles the trailing star.
                string l_strPCBName = "JALVEVIK" + l_PCBStruct.PCBNumber + "_" + l_PCBStruct.PCBMajRev + "*";

                DataTable l_dtDataTable = m_Main.DVPELEC.SendRequest(MySQLRequestCreator.SelectInTable("PCBAssembly",
                    new string[] { "Protected", "Path" },
                    MySQLRequestCreator.CreateCondition("PCBAssembly", "PCB", x_strPCB)), ManageDataBase.Access.Read);

                if (l_dtDataTable.Rows.Count > 0)
                {
                    // Uses the same upper-cased "TRUE" comparison as DeletePCBA.
                    bool l_bProtected = l_dtDataTable.Rows[0]["Protected"].ToString().ToUpper() == true.ToString().ToUpper();
                    // The loop after this drops trailing segments until the last one contains the
                    // fixed board prefix: "<root>\<board>\C60_R\" first loses its empty last
                    // segment, then "C60_R", stopping at "<root>\<board>". If no segment matches,
                    // GetParent eventually yields null and the path becomes empty.
                    string l_strPath = l_dtDataTable.Rows[0]["Path"].ToString();

                    // Removing the C60_X.X
                    while (l_strPath.Length > 1 && !l_strPath.Split('\\')[(l_strPath.Split('\\').Length) - 1].Contains("JALVEVIK"))
                        l_strPath = Directory.GetParent(l_strPath)?.FullName ?? "";

                    // The stored state is inverted here, so l_bProtected now holds the target
                    // state used in the prompt, in ProtectPath and in the update.
                    l_bProtected = !l_bProtected;
                    // A path that no longer exists or has a single segment, including the empty
                    // path left by the loop, is refused.
                    if (Directory.Exists(l_strPath) && l_strPath.Split('\\').Length > 1)
                    {
                        if (x_bWarning)
                        {
                            if (MessageBox.Show("Do you want to " + (l_bProtected ? "protect" : "unprotect") + " the path : " + l_strPath + "?", "Toggle protect", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) 
                                l_bProceedWithProtection = false;
                        }

                        if (l_bProceedWithProtection)
                        {
                            // ProtectPath gets the board folder, temp and SSH settings and the
                            // configured delay. The database flag changes only when it reports
                            // success, so a failed call leaves the stored state unchanged.
                            if (Utils.ProtectPath(l_strPath, m_Main.Params.Applications.TempPath, Global.UserAccess.WindowsName, l_bProtected, m_Main.Params.Applications.SSHPath, m_Main.Params.Applications.LinuxProjectPath, false, m_Main.IniParameters.Path.ProtectDelay))
                            {
                                // The target state is written as "1" or "0".
                                m_Main.DVPELEC.SendRequest(MySQLRequestCreator.UpdateTable("PCBAssembly", new string[] { "Protected=" + (l_bProtected ? "1" : "0") },
                                    MySQLRequestCreator.CreateCondition("PCBAssembly", "PCB", l_strPCBName)), ManageDataBase.Access.Write);
                                l_bChanged = true;
                            }
                            else
                                MessageBox.Show("SSH Error while " + (l_bProtected ? "protecting" : "unprotecting") + " project.\nCan't change protect state", "Toggle protect", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    else
                    {
                        if (x_bWarning)
                            MessageBox.Show("PCBA path not found\nprotect\\unprotect action can't be done", "Toggle protect", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else if (x_bWarning)
                {
                    MessageBox.Show("PCBA not found\nPlease select a PCBA", "Toggle protect", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else if (x_bWarning)
            {
                MessageBox.Show("PCBA '" + x_strPCB + "' not found\nPlease select a PCBA in the list", "Toggle protect status", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return l_bChanged;
        }

        /// <summary>
        /// Setting Grelec rights to the selected PCB
        /// </summary>
        /// <param name="x_strPCB">PCB that we want to set the Grelec rights</param>
        /// <returns></returns>
        private bool SetGrelecRights(string x_strPCB)
        {
            // Same access check and board-folder search as ToggleProtect, but it always asks
            // before acting and changes only rights on disk through Utils.ChangeRights; no
            // database row is updated. Returns true only when ChangeRights reports success.
            bool l_bChanged = false;

            if (!Global.UserAccess.ArchiveProtect)
            {
                MessageDetails.Show("Access denied", "Sorry but you don't have the access for this request type", Global.UserAccess.ToString().Replace(":", ":,").Split(','), MessageBoxIcon.Error, false);
                return false;
            }

            if (m_Main.RequestSimplifier.FieldValueExists("PCBAssembly", "PCB", x_strPCB))
            {
                PCBRevision.PCBStruct l_PCBStruct = new PCBRevision.PCBStruct(x_strPCB);
                string l_strPCBName = "JALVEVIK" + l_PCBStruct.PCBNumber + "_" + l_PCBStruct.PCBMajRev + "*";

                DataTable l_dtDataTable = m_Main.DVPELEC.SendRequest(MySQLRequestCreator.SelectInTable("PCBAssembly",
                    new string[] { "Protected", "Path" },
                    MySQLRequestCreator.CreateCondition("PCBAssembly", "PCB", x_strPCB)), ManageDataBase.Access.Read);
                if (l_dtDataTable.Rows.Count > 0)
                {
                    // The trimming loop that follows is the same as in ToggleProtect and stops at
                    // the folder whose name contains the board prefix.
                    string l_strPath = l_dtDataTable.Rows[0]["Path"].ToString();
                    // Removing the C60_X.X
                    while (l_strPath.Length > 1 && !l_strPath.Split('\\')[(l_strPath.Split('\\').Length) - 1].Contains("JALVEVIK"))
                        l_strPath = Directory.GetParent(l_strPath)?.FullName ?? "";
                    if (Directory.Exists(l_strPath) && l_strPath.Split('\\').Length > 1)
                    {
                        // Answering No returns false with no change.
                        if (MessageBox.Show("Do you want to set GRELEC rights for the path : " + l_strPath + "?", "Change Rights", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return false;
                        // The user's AdminPanel flag is passed to ChangeRights together with the
                        // same temp, SSH and delay settings used for protection.
                        if (Utils.ChangeRights(l_strPath, m_Main.Params.Applications.TempPath, Global.UserAccess.WindowsName, m_Main.Params.Applications.SSHPath, m_Main.Params.Applications.LinuxProjectPath, false, Global.UserAccess.AdminPanel, m_Main.IniParameters.Path.ProtectDelay))
                            l_bChanged = true;
                        else
                            MessageBox.Show("SSH Error while changing rights for project", "Change Rights", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        MessageBox.Show("PCBA path not found, can't change rights", "Change Rights", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                    MessageBox.Show("PCBA not found\nPlease select a PCBA", "Change Rights", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
                MessageBox.Show("PCBA '" + x_strPCB + "' not found\nPlease select a PCBA in the list", "Change Rights", MessageBoxButtons.OK, MessageBoxIcon.Error);
            
            return l_bChanged;
        }

        /// <summary>
        /// Toggle Archive of PCBA
        /// </summary>
        /// <param name="x_strPCB">PCBA to Archive/Unarchive</param>
        /// <returns></returns>
        private bool ToggleArchive(string x_strPCB)
        {
            // Moves the board folder between the EnCours and Archives trees and rewrites the
            // stored paths to match. It reads the row, counts related rows, finds the board
            // folder, confirms, then either offers cleanup (archive) or unprotects (unarchive),
            // moves the folder, updates the related PCBAssembly and MFGorder rows, and on archive
            // protects the board again. An unknown PCB returns false without any message.
            bool l_bChanged = false;

            if (!Global.UserAccess.ArchiveProtect)
            {
                MessageDetails.Show("Access denied", "Sorry but you don't have the access for this request type", Global.UserAccess.ToString().Replace(":", ":,").Split(','), MessageBoxIcon.Error, false);
                return false;
            }

            // All columns needed later are read here: the flags for the toggle and protection
            // decisions, Path for the folder move.
            DataTable l_dtDataTable = m_Main.DVPELEC.SendRequest(MySQLRequestCreator.SelectInTable("PCBAssembly",
                new string[] { "Archived", "Protected", "Path", "PCB", "Schematic PDF", "Layout PDF", "PCB tech file" },
                MySQLRequestCreator.CreateCondition("PCBAssembly", "PCB", x_strPCB)), ManageDataBase.Access.Read);
            if (l_dtDataTable.Rows.Count > 0)
            {
                PCBRevision.PCBStruct l_PCBStruct = new PCBRevision.PCBStruct(x_strPCB);
                string l_strPCBName = "JALVEVIK" + l_PCBStruct.PCBNumber + "_" + l_PCBStruct.PCBMajRev + "*";
                // The first cell of the count query's first row is parsed with Utils.StringToInt;
                // the number only feeds the confirmation text, where 0 shows "No" and more than 1
                // adds an "s".
                int l_iNumBoards = Utils.StringToInt(m_Main.DVPELEC.SendRequest(MySQLRequestCreator.GetRows("PCBAssembly",
                    MySQLRequestCreator.CreateCondition("PCBAssembly", "PCB", l_strPCBName)), ManageDataBase.Access.Read).Rows[0][0].ToString());
                if (l_dtDataTable.Rows.Count > 0)
                {
                    // Same upper-cased "TRUE" comparison as elsewhere; after the inversion below
                    // l_bArchived holds the target state.
                    bool l_bArchived = l_dtDataTable.Rows[0]["Archived"].ToString().ToUpper() == true.ToString().ToUpper();
                    string l_strPath = l_dtDataTable.Rows[0]["Path"].ToString();
                    string l_strNewPath = "";

                    // Removing the C60_X.X
                    while (l_strPath.Length > 1 && !l_strPath.Split('\\')[(l_strPath.Split('\\').Length) - 1].Contains("JALVEVIK"))
                        l_strPath = Directory.GetParent(l_strPath)?.FullName ?? "";

                    l_bArchived = !l_bArchived;
                    // Regex.Replace swaps every case-insensitive occurrence of the tree name in
                    // the path: archiving turns "...\EnCours\<board>" into "...\Archives\<board>",
                    // unarchiving does the reverse.
                    l_strNewPath = l_bArchived ? Regex.Replace(l_strPath, "EnCours", "Archives", RegexOptions.IgnoreCase) :
                        Regex.Replace(l_strPath, "Archives", "EnCours", RegexOptions.IgnoreCase);
                    // Same existence and segment-count guard as ToggleProtect; a failing guard
                    // shows an error and changes nothing.
                    if (Directory.Exists(l_strPath) && l_strPath.Split('\\').Length > 1)
                    {
                        DialogResult l_result;
                        // Answering No returns false before anything on disk or in the database
                        // changes.
                        if ((l_result = MessageBox.Show(string.Format("Do you want to {0} the file '{1}' with {2} attached BOM{3} to '{4}'", l_bArchived ? "archive" : "unarchive", l_strPath, l_iNumBoards == 0 ? "No" : l_iNumBoards.ToString(), l_iNumBoards > 1 ? "s" : "", l_strNewPath), "Toggle archive",
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question)) == DialogResult.No) return false;
                        MessageBox.Show("Please close all Allegro and Capture windows opened on the board path and click OK", "Archive", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        if (l_bArchived)
                        {
                            // The cleanup question mentions c60 only when the board folder has C60
                            // subfolders.
                            DialogResult l_dialogResult = MessageBox.Show("Do you want to clean up the 'a60" + 
                                (Directory.GetDirectories(l_strPath, "C60*").Length == 0 ? "" : "/c60") + "' and allegro directories under '" + l_strPath + "'", 
                                "Archive", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                            // Yes runs Utils.CleanUpDirectory and stops on failure, No continues
                            // without cleanup, and Cancel stops before anything is moved.
                            switch (l_dialogResult)
                            {
                                case DialogResult.Yes:
                                    {
                                        if (!Utils.CleanUpDirectory(l_strPath))
                                        {
                                            MessageBox.Show("Something wrong happened when cleaning up file, stop process", "Archive", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                            return false;
                                        }
                                        break;
                                    }
                                case DialogResult.Cancel:
                                    return false;
                            }
                            MessageBox.Show("Please clean up Pspice simulations .dat files if you have them and click OK", "Archive", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            // Unarchiving a protected board first unprotects it silently through
                            // ToggleProtect; if that fails the method stops before moving
                            // anything.
                            if (l_dtDataTable.Rows[0]["Protected"].ToString().ToUpper() == true.ToString().ToUpper() && !ToggleProtect(x_strPCB, false))
                                return false; // Error while unprotecting the board
                        }
                        string l_strResult;
                        // MoveDirectory reports its error text through l_strResult, which is shown
                        // when the move fails; no database row is changed in that case.
                        if (Utils.MoveDirectory(l_strPath, l_strNewPath, out l_strResult))
                        {
                            // Updating PDFs
                            DataTable l_dtResult = m_Main.DVPELEC.SendRequest(MySQLRequestCreator.SelectInTable("PCBAssembly",
                                new string[] { "Archived", "Protected", "Path", "PCB", "Schematic PDF", "Layout PDF", "PCB tech file" },
                                MySQLRequestCreator.CreateCondition("PCBAssembly", "PCB", l_strPCBName)), ManageDataBase.Access.Read);
                            // After the move, every row returned for the starred name is
                            // rewritten: the Archived flag, the three PDF paths and Path get the
                            // same tree-name swap as the folder, and each manufacturing order
                            // linked to that assembly has its Offer link rewritten, so stored
                            // links follow the moved files.
                            if (l_bArchived)
                            {
                                for (int i = 0; i < l_dtResult.Rows.Count; i++)
                                {
                                    string l_strPCBA = l_dtResult.Rows[i]["PCB"].ToString();
                                    m_Main.DVPELEC.SendRequest(MySQLRequestCreator.UpdateTable("PCBAssembly",
                                        new string[] { "Archived=1",
                                            "Schematic PDF=" + Regex.Replace(l_dtResult.Rows[i]["Schematic PDF"].ToString(), "EnCours", "Archives", RegexOptions.IgnoreCase),
                                            "Layout PDF=" + Regex.Replace(l_dtResult.Rows[i]["Layout PDF"].ToString(), "EnCours", "Archives", RegexOptions.IgnoreCase),
                                            "PCB tech file=" + Regex.Replace(l_dtResult.Rows[i]["PCB tech file"].ToString(), "EnCours", "Archives", RegexOptions.IgnoreCase),
                                            "Path=" + Regex.Replace(l_dtResult.Rows[i]["Path"].ToString(), "EnCours", "Archives", RegexOptions.IgnoreCase)
                                        }, MySQLRequestCreator.CreateCondition("PCBAssembly", "PCB", l_strPCBA)), ManageDataBase.Access.Write);
                                    // Orders are looked up by the PCBA column and updated one by
                                    // one by their MFG Order key.
                                    DataTable l_dtAllMFD = m_Main.DVPELEC.SendRequest(MySQLRequestCreator.SelectInTable("MFGorder", new string[] { "Offer link", "MFG Order" }, MySQLRequestCreator.CreateCondition("MFGorder", "PCBA", l_strPCBA)), ManageDataBase.Access.Read);
                                    for (int j = 0; j < l_dtAllMFD.Rows.Count; j++)
                                    {
                                        m_Main.DVPELEC.SendRequest(MySQLRequestCreator.UpdateTable("MFGorder",
                                            new string[] { "Offer link=" + Regex.Replace(l_dtAllMFD.Rows[j]["Offer link"].ToString(), "EnCours", "Archives", RegexOptions.IgnoreCase) },
                                            MySQLRequestCreator.CreateCondition("MFGorder", "MFG Order", l_dtAllMFD.Rows[j]["MFG Order"].ToString())), ManageDataBase.Access.Write);
                                    }
                                }
                                // Archiving re-protects the board only when the first read showed
                                // Protected as the exact text "False". If protection fails, false
                                // is returned although the folder and rows have already been moved
                                // and updated.
                                if (l_dtDataTable.Rows[0]["Protected"].ToString() == false.ToString())
                                {
                                    if (!ToggleProtect(x_strPCB, false))
                                        return false; // Error while protecting the board
                                }
                            }   
                            else
                            {
                                // Unarchiving applies the reverse swap, turning "Archives" back
                                // into "EnCours", and sets Archived to 0 on the same rows and
                                // orders.
                                for (int i = 0; i < l_dtResult.Rows.Count; i++)
                                {
                                    string l_strPCBA = l_dtResult.Rows[i]["PCB"].ToString();
                                    m_Main.DVPELEC.SendRequest(MySQLRequestCreator.UpdateTable("PCBAssembly",
                                        new string[] { "Archived=0",
                                            "Schematic PDF=" + Regex.Replace(l_dtResult.Rows[i]["Schematic PDF"].ToString(), "Archives", "EnCours", RegexOptions.IgnoreCase),
                                            "Layout PDF=" + Regex.Replace(l_dtResult.Rows[i]["Layout PDF"].ToString(), "Archives", "EnCours", RegexOptions.IgnoreCase),
                                            "PCB tech file=" + Regex.Replace(l_dtResult.Rows[i]["PCB tech file"].ToString(), "Archives", "EnCours", RegexOptions.IgnoreCase),
                                            "Path=" + Regex.Replace(l_dtResult.Rows[i]["Path"].ToString(), "Archives", "EnCours", RegexOptions.IgnoreCase)
                                        }, MySQLRequestCreator.CreateCondition("PCBAssembly", "PCB", l_strPCBA)), ManageDataBase.Access.Write);
                                    DataTable l_dtAllMFD = m_Main.DVPELEC.SendRequest(MySQLRequestCreator.SelectInTable("MFGorder", new string[] { "Offer link", "MFG Order" }, MySQLRequestCreator.CreateCondition("MFGorder", "PCBA", l_strPCBA)), ManageDataBase.Access.Read);
                                    for (int j = 0; j < l_dtAllMFD.Rows.Count; j++)
                                    {
                                        m_Main.DVPELEC.SendRequest(MySQLRequestCreator.UpdateTable("MFGorder",
                                            new string[] { "Offer link=" + Regex.Replace(l_dtAllMFD.Rows[j]["Offer link"].ToString(), "Archives", "EnCours", RegexOptions.IgnoreCase) },
                                            MySQLRequestCreator.CreateCondition("MFGorder", "MFG Order", l_dtAllMFD.Rows[j]["MFG Order"].ToString())), ManageDataBase.Access.Write);
                                    }
                                }
                            }
                            // Reached only when MoveDirectory succeeded; the row updates above are
                            // sent without checking their results.
                            l_bChanged = true;
                        }
                        else
                        {
                            MessageBox.Show("Error while moving folder (" + l_strResult + ")\nCheck if the destination is empty", "Toggle archive", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    else
                        MessageBox.Show("PCBA path not found\nArchive/Unarchive action can't be done", "Toggle archive", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                    MessageBox.Show("PCBA not found\nPlease select a PCBA", "Toggle archive", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return l_bChanged;
        }

        /// <summary>
        /// Opening the PCB technical file
        /// </summary>
        /// <param name="x_strPCB">PCBA to open</param>
        private void OpenPCBTechFile(string x_strPCB)
        {
            // Opens the tech file path stored for the assembly unless several .brd files sit in
            // its allegro folder. Then Yes lets the user pick a board whose spec PDF path is built
            // from its name, No keeps the stored path, and Cancel or closing the list opens
            // nothing.
            string l_strFile = "", l_strPath = "";
            int l_iIndex = 0;

            if (m_Main.RequestSimplifier.FieldValueExists("PCBAssembly", "PCB", x_strPCB))
            {
                l_strFile = m_Main.RequestSimplifier.DataPCBA(x_strPCB, "PCB tech file");
                // Two GetParent calls climb from the stored Path to the board folder:
                // "<root>\<board>\A60\" gives "<root>\<board>\A60", then "<root>\<board>", so
                // allegro is looked for beside the schematic folder.
                l_strPath = Directory.GetParent(Directory.GetParent(m_Main.RequestSimplifier.DataPCBA(x_strPCB, "Path")).FullName).FullName + "\\allegro";
                if (Directory.Exists(l_strPath))
                {
                    string[] l_strDirectories = Directory.GetFiles(l_strPath, "*.brd");
                    // With zero or one .brd file, or no allegro folder, the stored value is opened
                    // as it is.
                    if (l_strDirectories.Length > 1)
                    {
                        switch (MessageBox.Show("More than 1 board files found for the PCBA " + x_strPCB + "\nDo you want to choose one of them (YES), or open the default path (NO)", "Tech. file", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
                        {
                            case DialogResult.Yes:
                                {
                                    string[] l_strFileNames = new string[l_strDirectories.Length];
                                    for (int i = 0; i < l_strDirectories.Length; i++)
                                    {
                                        l_strFileNames[i] = Path.GetFileNameWithoutExtension(l_strDirectories[i]);
                                    }
                                    // A negative index from the list dialog means nothing was
                                    // chosen and nothing is opened.
                                    l_iIndex = ListMessage.Show("Tech file.", "Please select a PCB in the list", l_strFileNames, MessageBoxIcon.Question);
                                    if (l_iIndex < 0)
                                    {
                                        l_strFile = null;
                                        break;
                                    }
                                    // The built path expects a subfolder named like the chosen
                                    // .brd file containing "<name>-A56-PCB technical
                                    // specification.pdf"; it is passed to Utils.OpenFile without
                                    // an existence check.
                                    l_strFile = l_strPath + "\\" + l_strFileNames[l_iIndex] + "\\" + l_strFileNames[l_iIndex] + "-A56-PCB technical specification.pdf";
                                    break;
                                }
                            case DialogResult.No:
                                break;
                            default:
                                l_strFile = null;
                                break;
                        }
                    }
                }
                // A null value marks a cancelled choice.
                if (l_strFile != null)
                {
                    Utils.OpenFile(l_strFile);
                }
            }
            else
            {
                MessageBox.Show("PCB not found, please select a PCB in the list", "Open PDF", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Opening the PDF Layout
        /// </summary>
        /// <param name="x_strPCB">PCBA to open</param>
        private void OpenPCBLayout(string x_strPCB)
        {
            // Same selection flow as OpenPCBTechFile, starting from the stored Layout PDF value
            // instead of the tech file.
            string l_strFile = "", l_strPath = "";
            int l_iIndex = 0;

            if (m_Main.RequestSimplifier.FieldValueExists("PCBAssembly", "PCB", x_strPCB))
            {
                l_strFile = m_Main.RequestSimplifier.DataPCBA(x_strPCB, "Layout PDF");
                // The allegro folder is found through the same two GetParent steps as in
                // OpenPCBTechFile.
                l_strPath = Directory.GetParent(Directory.GetParent(m_Main.RequestSimplifier.DataPCBA(x_strPCB, "Path")).FullName).FullName + "\\allegro";
                if (Directory.Exists(l_strPath))
                {
                    string[] l_strDirectories = Directory.GetFiles(l_strPath, "*.brd");
                    if (l_strDirectories.Length > 1)
                    {
                        switch (MessageBox.Show("More than 1 board files found for the PCBA " + x_strPCB + "\nDo you want to choose one of them (YES), or open the default path (NO)", "Tech. file", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
                        {
                            case DialogResult.Yes:
                                {
                                    string[] l_strFileNames = new string[l_strDirectories.Length];
                                    for (int i = 0; i < l_strDirectories.Length; i++)
                                    {
                                        l_strFileNames[i] = Path.GetFileNameWithoutExtension(l_strDirectories[i]);
                                    }
                                    l_iIndex = ListMessage.Show("Layout", "Please select a PCB in the list", l_strFileNames, MessageBoxIcon.Question);
                                    if (l_iIndex < 0)
                                    {
                                        l_strFile = null;
                                        break;
                                    }
                                    // A chosen board maps to "<name>\pdf\<name>.pdf" under the
                                    // allegro folder.
                                    l_strFile = l_strPath + "\\" + l_strFileNames[l_iIndex] + "\\pdf\\" + l_strFileNames[l_iIndex] + ".pdf";
                                    break;
                                }
                            case DialogResult.No:
                                break;
                            default:
                                l_strFile = null;
                                break;
                        }
                    }
                }
                if (l_strFile != null)
                {
                    Utils.OpenFile(l_strFile);
                }
            }
            else
            {
                MessageBox.Show("PCB not found, please select a PCB in the list", "Open PDF", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        /// <summary>
        /// To initiate the button area
        /// </summary>
        /// <returns>List of actions and texts</returns>
        public List<STParamsButton> InitListPCBATabButtonArea()
        {
            // Builds 21 button descriptors with m_iIndex values 0 to 20. Every action that needs
            // an assembly reads the PCB of the row selected in MTabPCBA when the button is
            // clicked, not when this list is built.
            List<STParamsButton> l_actionButtonInfo = new List<STParamsButton>();

            l_actionButtonInfo.Add(new STParamsButton
            {
                m_ActButton = () => AddPCBA(),
                m_bEnable = true,
                m_iIndex = 0,
                m_strBtnText = "Add PCBA",
                m_strToolTipText = "Add a new PCBA",
                m_icon = EPDB_GalbelorPartDataBase.Properties.Resources.Add
            });
            l_actionButtonInfo.Add(new STParamsButton
            {
                m_ActButton = () => ModifyPCBA(m_Main.MTabPCBA.GetSelectedValue("PCB")),
                m_bEnable = true,
                m_iIndex = 1,
                m_strBtnText = "Modify PCBA (C+DClic)",
                m_strToolTipText = "Modify the selected PCBA",
                m_icon = EPDB_GalbelorPartDataBase.Properties.Resources.EditDoc
            });
            l_actionButtonInfo.Add(new STParamsButton
            {
                m_ActButton = () => DeletePCBA(m_Main.MTabPCBA.GetSelectedValue("PCB")),
                m_bEnable = true,
                m_iIndex = 2,
                m_strBtnText = "Delete PCBA",
                m_strToolTipText = "Delete the selected PCBA",
                m_icon = EPDB_GalbelorPartDataBase.Properties.Resources.Remove
            });
            l_actionButtonInfo.Add(new STParamsButton
            {
                m_ActButton = () => ViewPCBA(m_Main.MTabPCBA.GetSelectedValue("PCB")),
                m_bEnable = true,
                m_iIndex = 3,
                m_strBtnText = "View PCBA",
                m_strToolTipText = "View the selected PCBA properties",
                m_relWidth = -5,
                m_icon = EPDB_GalbelorPartDataBase.Properties.Resources.ViewDoc
            });
            l_actionButtonInfo.Add(new STParamsButton
            {
                m_ActButton = () => CopyPCBA(m_Main.MTabPCBA.GetSelectedValue("PCB")),
                m_bEnable = true,
                m_iIndex = 4,
                m_strBtnText = "Copy PCBA",
                m_strToolTipText = "Copy the selected PCBA to a new one",
                m_relWidth = -5,
                m_icon = EPDB_GalbelorPartDataBase.Properties.Resources.Copy
            });
            l_actionButtonInfo.Add(new STParamsButton
            {
                m_ActButton = () => m_Main.m_ActSearchPNinPCBA.PCBADetails(m_Main.MTabPCBA.GetSelectedValue("PCB")),
                m_bEnable = true,
                m_iIndex = 5,
                m_strBtnText = "View BOM  (DClic)",
                m_strToolTipText = "View the BOM of the selected PCBA",
                m_relWidth = -5,
                m_icon = EPDB_GalbelorPartDataBase.Properties.Resources.ViewBOM
            });
            // ActionOnRefreshPCBA runs without the unprotected-archive notification, and only when
            // ImportBom returns false.
            l_actionButtonInfo.Add(new STParamsButton
            {
                m_ActButton = () => { if (!m_Main.m_ActPCBADetails.ImportBom(m_Main.MTabPCBA.GetSelectedValue("PCB"))) ActionOnRefreshPCBA(false); },
                m_bEnable = true,
                m_iIndex = 6,
                m_strBtnText = "Import BOM PN",
                m_strToolTipText = "Import a new PN BOM issued from ORCAD CIS into the selected PCBA",
                m_relWidth = -5,
                m_icon = EPDB_GalbelorPartDataBase.Properties.Resources.Import
            });
            l_actionButtonInfo.Add(new STParamsButton
            {
                m_ActButton = () => m_Main.m_ActPCBADetails.ExportBom(m_Main.MTabPCBA.GetSelectedValue("PCB")),
                m_bEnable = true,
                m_iIndex = 7,
                m_strBtnText = "Export BOM PN/MPN",
                m_strToolTipText = "Export the full MPN BOM (production use) of the selected PCBA",
                m_relWidth = -5,
                m_icon = EPDB_GalbelorPartDataBase.Properties.Resources.Export
            });
            // Unlike DeletePCBA, which passes false, this button calls DeleteBom with true.
            l_actionButtonInfo.Add(new STParamsButton
            {
                m_ActButton = () => m_Main.m_ActPCBADetails.DeleteBom(m_Main.MTabPCBA.GetSelectedValue("PCB"), true),
                m_bEnable = true,
                m_iIndex = 8,
                m_strBtnText = "Delete BOM",
                m_strToolTipText = "Delete the BOM attached to the selected PCBA",
                m_relWidth = -5,
                m_icon = EPDB_GalbelorPartDataBase.Properties.Resources.DeleteBOM
            });
            l_actionButtonInfo.Add(new STParamsButton
            {
                m_ActButton = () => m_Main.m_ActPCBAStockDetails.MfrOrderPCBA(m_Main.MTabPCBA.GetSelectedValue("PCB")),
                m_bEnable = true,
                m_iIndex = 9,
                m_strBtnText = "Manufacturing order",
                m_strToolTipText = "Open the manufacturing order window",
                m_relWidth = -15,
                m_icon = EPDB_GalbelorPartDataBase.Properties.Resources.Manufacturing
            });
            l_actionButtonInfo.Add(new STParamsButton
            {
                m_ActButton = () => m_Main.m_ActPCBADetails.PCBAStockView(m_Main.MTabPCBA.GetSelectedValue("PCB")),
                m_bEnable = true,
                m_iIndex = 10,
                m_strBtnText = "Stock view",
                m_strToolTipText = "Open the current stock view for the selected PCBA",
                m_relWidth = -15,
                m_icon = EPDB_GalbelorPartDataBase.Properties.Resources.Stock
            });
            // Disabled, hidden placeholder that takes index 11, so the protect, archive and rights
            // buttons keep indexes 12 to 14.
            l_actionButtonInfo.Add(new STParamsButton
            {
                m_ActButton = () => { },
                m_bEnable = false,
                m_iIndex = 11,
                m_strBtnText = "Hidden button",
                m_bHide = true
            });
            // The list is refreshed only when the toggle reports a change; a cancelled or failed
            // toggle leaves the list as it is.
            l_actionButtonInfo.Add(new STParamsButton
            {
                m_ActButton = () => { if (ToggleProtect(m_Main.MTabPCBA.GetSelectedValue("PCB"), true)) { m_Main.MTabPCBA.RefreshList(); } },
                m_bEnable = true,
                m_iIndex = 12,
                m_strBtnText = "Protect Folder",
                m_strToolTipText = "Unprotect/Reprotect the selected archived PCBA folder",
                m_icon = EPDB_GalbelorPartDataBase.Properties.Resources.padlock,
                m_relWidth = -5
            });
            // Same rule as the protect button: refresh only on a reported change.
            l_actionButtonInfo.Add(new STParamsButton
            {
                m_ActButton = () => { if (ToggleArchive(m_Main.MTabPCBA.GetSelectedValue("PCB"))) { m_Main.MTabPCBA.RefreshList(); } },
                m_bEnable = true,
                m_iIndex = 13,
                m_strBtnText = "Archive PCBA",
                m_strToolTipText = "Archive/Unarchive the PCBA",
                m_icon = EPDB_GalbelorPartDataBase.Properties.Resources.safe,
                m_relWidth = -5
            });
            // The result of SetGrelecRights is not used, so no refresh follows.
            l_actionButtonInfo.Add(new STParamsButton
            {
                m_ActButton = () => SetGrelecRights(m_Main.MTabPCBA.GetSelectedValue("PCB")),
                m_bEnable = true,
                m_iIndex = 14,
                m_strBtnText = "Set Rights",
                m_strToolTipText = "Set GRELEC rights to the PCBA",
                m_relWidth = -5
            });
            // The schematic button opens the stored Schematic PDF directly, while the layout and
            // tech buttons go through helpers that may offer a board choice.
            l_actionButtonInfo.Add(new STParamsButton
            {
                m_ActButton = () => { Utils.OpenFile(m_Main.RequestSimplifier.DataPCBA(m_Main.MTabPCBA.GetSelectedValue("PCB"), "Schematic PDF")); },
                m_bEnable = true,
                m_iIndex = 15,
                m_strBtnText = "Schematic PDF",
                m_strToolTipText = "Open the Schematic PDF",
                m_relWidth = -20,
                m_icon = EPDB_GalbelorPartDataBase.Properties.Resources.Pdf
            });
            l_actionButtonInfo.Add(new STParamsButton
            {
                m_ActButton = () => OpenPCBLayout(m_Main.MTabPCBA.GetSelectedValue("PCB")),
                m_bEnable = true,
                m_iIndex = 16,
                m_strBtnText = "Layout PDF",
                m_strToolTipText = "Open the Layout PDF",
                m_relWidth = -20,
                m_icon = EPDB_GalbelorPartDataBase.Properties.Resources.Pdf
            });
            l_actionButtonInfo.Add(new STParamsButton
            {
                m_ActButton = () => OpenPCBTechFile(m_Main.MTabPCBA.GetSelectedValue("PCB")),
                m_bEnable = true,
                m_iIndex = 17,
                m_strBtnText = "Tech. file",
                m_strToolTipText = "Open the technical file PDF",
                m_relWidth = -20,
                m_icon = EPDB_GalbelorPartDataBase.Properties.Resources.Pdf
            });
            // The project path comes from a RequestSimplifier lookup for the selected PCB; the
            // executable is the configured install folder concatenated with the configured tool
            // name, so the install folder needs its own trailing separator.
            l_actionButtonInfo.Add(new STParamsButton
            {
                m_ActButton = () => Utils.OpenCaptureProject(m_Main.RequestSimplifier.CapturePathPCBA(m_Main.MTabPCBA.GetSelectedValue("PCB")), m_Main.Params.Applications.CadenceInstallDir + m_Main.Params.Applications.Capture, m_Main.Params.Applications.TempPath),
                m_bEnable = true,
                m_iIndex = 18,

                m_strBtnText = "Capture...",
                m_strToolTipText = "Open Schematics with Capture",
                m_relWidth = -40,
                m_icon = EPDB_GalbelorPartDataBase.Properties.Resources.Capture
            });
            // Same pattern as the button above, with the board path lookup and the other
            // configured tool name.
            l_actionButtonInfo.Add(new STParamsButton
            {
                m_ActButton = () => Utils.OpenFileWithApp(m_Main.RequestSimplifier.AllegroBoardPathPCBA(m_Main.MTabPCBA.GetSelectedValue("PCB")), m_Main.Params.Applications.CadenceInstallDir + m_Main.Params.Applications.Allegro),
                m_bEnable = true,
                m_iIndex = 19,

                m_strBtnText = "Allegro...",
                m_strToolTipText = "Open PCB with Allegro editor",
                m_relWidth = -40,
                m_icon = EPDB_GalbelorPartDataBase.Properties.Resources.Allegro
            });
            l_actionButtonInfo.Add(new STParamsButton
            {
                m_ActButton = () => Utils.OpenFile(m_Main.RequestSimplifier.DataPCBA(m_Main.MTabPCBA.GetSelectedValue("PCB"), "Path")),
                m_bEnable = true,
                m_iIndex = 20,
                m_strBtnText = "Folder...",
                m_strToolTipText = "Open the schematics folder",
                m_relWidth = -40,
                m_icon = EPDB_GalbelorPartDataBase.Properties.Resources.Folder
            });

            return l_actionButtonInfo;
        }

        /// <summary>
        /// Initiating the action on SQlList
        /// </summary>
        /// <returns>List of actions</returns>
        public ActionSQlList InitActionListTabPCBA()
        {
            // m_ActDClickControlSqlList opens the modify form and the plain double-click opens the
            // BOM details, matching the Modify PCBA and View BOM buttons; data binding and
            // selection changes both update button states through ChangeButtonStatePCBA.
            return new ActionSQlList()
            {
                m_ActDClickControlSqlList = () => ModifyPCBA(m_Main.MTabPCBA.GetSelectedValue("PCB")),
                m_ActDClickSqlList = () => m_Main.m_ActSearchPNinPCBA.PCBADetails(m_Main.MTabPCBA.GetSelectedValue("PCB")),
                m_ActDataBinded = () => m_Main.ChangeButtonStatePCBA(),
                m_ActSelectedIndexChanged = () => m_Main.ChangeButtonStatePCBA()
            };
        }
    }
}
