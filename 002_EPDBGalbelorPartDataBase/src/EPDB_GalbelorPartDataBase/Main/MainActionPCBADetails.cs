/*
 * Handles the BOM actions on the PCBA details screen: deleting a manually added reference,
 * importing or deleting a whole BOM, exporting it, and round-tripping modified references through
 * a ';'-separated CSV file. Every action goes through the MainForm passed to the constructor.
 * Database access uses m_Main.DVPELEC with requests built by MySQLRequestCreator, and single
 * lookups use m_Main.RequestSimplifier. The two button-list builders and InitActionSqlListBOM wrap
 * these methods in Actions for the details form. Each Action reads the selected PCBA, part number
 * or BOM ID from m_Main.FormPCBADetails when it runs, so nothing about the selection is stored
 * here. Export writes free-text columns in quotes, and CheckCsvLine/quotesLogic undo that quoting
 * on import, so the two sides must stay in step.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Tools;
using Tools.CustomMessage;

namespace EPDB_GalbelorPartDataBase
{
    /// <summary>
    /// Holds no state of its own besides the MainForm reference. Every method works on whichever
    /// PCB or BOM ID the caller passes in.
    /// </summary>
    public class MainActionPCBADetails
    {
        #region private members
        /// <summary>
        /// Used both as a string, to join columns on export, and as its first character, to split
        /// lines on import. CheckCsvLine also rebuilds split quoted fields with a literal ";", so
        /// that literal must match this value.
        /// </summary>
        private const string m_csvSeparator = ";";
        /// <summary>
        /// Gives access to the database connection, request helpers, parameters, other action
        /// classes and the PCBA details form. All methods depend on it being set by the
        /// constructor.
        /// </summary>
        private MainForm m_Main;
        #endregion

        #region public methods

        // Constructor
        public MainActionPCBADetails(MainForm x_Main)
        {
            // Only the reference is kept; MainForm must outlive this object because every action
            // dereferences it.
            m_Main = x_Main;
        }

        /// <summary>
        /// Returns true only when the row was found, marked as added, and the user confirmed the
        /// delete. An unknown BOM ID returns false with no message, and so does a declined or
        /// refused delete. The caller refreshes the lists only on true.
        /// </summary>
        public bool DeleteSelectedRef(string x_strBOMID)
        {
            bool bOk = false;
            // Reads just the three columns needed for the check and the confirmation text,
            // filtered on the single BOM ID.
            var dtRef = m_Main.DVPELEC.SendRequest(MySQLRequestCreator.SelectInTable("BOM", new[] { "Part Number", "Part Reference", "Added" },
                                                            MySQLRequestCreator.CreateCondition("BOM", "BOM ID", x_strBOMID)), ManageDataBase.Access.Read);
            if (dtRef.Rows.Count > 0)
            {
                // Added is compared as upper-cased text against "TRUE", so it matches whether the
                // column comes back as a bool or as a "True"/"true" string. Only references
                // created by hand (Added set) may be deleted here; imported ones must go through
                // DeleteBom.
                if (dtRef.Rows[0]["Added"].ToString().ToUpper() == true.ToString().ToUpper())
                {
                    DialogResult res = MessageBox.Show(string.Format("Do you want to delete the reference : {0}, corresponding to the PN : {1}",
                                                       dtRef.Rows[0]["Part Reference"], dtRef.Rows[0]["Part Number"]), "Delete reference", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (res != DialogResult.Yes)
                    {
                        // bOk is still false here, so a "No" answer leaves the database untouched.
                        return bOk;
                    }
                    else
                        bOk = true;
                }
                else
                {
                    // bOk stays false, so the delete step below is skipped after this error
                    // message.
                    MessageBox.Show("This is not a manual added reference : impossible to delete the reference", "Delete reference", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            if (bOk)
            {
                // Deletes by a raw "BOM ID=<id>" condition, the same key used for the lookup
                // above.
                m_Main.DVPELEC.SendRequest(MySQLRequestCreator.DeleteTableRowFromFieldValue("BOM", "BOM ID=" + x_strBOMID), ManageDataBase.Access.Write);
            }
            return bOk;
        }

        /// <summary>
        /// Writes every row of this PCB that has Modified=1 to a CSV file. ImportModifiedRef can
        /// read that file back into a newer BOM of a board. The header line is the exact list of
        /// BOM table column names, which the import checks byte for byte.
        /// </summary>
        private void ExportModifiedRef(string x_pcb)
        {
            SaveFileDialog sfdExportFile_PCB = new SaveFileDialog();
            ManageExcel excel = new ManageExcel();

            // Default name is "BOM_ModRef_" plus the PCB, e.g. PCB 1234 gives BOM_ModRef_1234; the
            // dialog's filter adds .csv.
            sfdExportFile_PCB.FileName = "BOM_ModRef_" + x_pcb;
            sfdExportFile_PCB.Filter = "Import/Export Files|*.csv|All files|*.*";
            string strPath = m_Main.RequestSimplifier.DataPCBA(x_pcb, "Path");
            // Opens in the PCBA's own folder when that path exists on disk, otherwise in a fixed
            // fallback folder.
            sfdExportFile_PCB.InitialDirectory = Directory.Exists(strPath) ? strPath : "V:\\EnCours"; 
            if (sfdExportFile_PCB.ShowDialog() != DialogResult.OK)
                return;
            Utils.WaitCursor();
            // Takes all columns, so the export layout follows the BOM table schema. Adding or
            // renaming a BOM column changes the header, and files exported before that change will
            // no longer import.
            DataTable dt = m_Main.DVPELEC.SendRequest(MySQLRequestCreator.SelectAllInTable("BOM", MySQLRequestCreator.CreateCondition("BOM", new[] { "PCB=" + x_pcb, "Modified=1" })), ManageDataBase.Access.Read);

            List<string> lstrLines = new List<string>();
            // Header is the column names joined by ';', e.g. "PCB;Item Number;...".
            // ImportModifiedRef rebuilds the same string from the live table to validate the file.
            var column_names = dt.Columns.Cast<DataColumn>().Select(column => column.ColumnName).ToArray();
            var column_Headers = string.Join(m_csvSeparator, column_names);
            lstrLines.Add(column_Headers);

            // Only the in-memory result table is changed; nothing is written back to the database.
            // Each of the five free-text columns is wrapped in quotes, with inner quotes doubled,
            // so a ';' or '"' inside them survives CheckCsvLine on import. For example, a value of
            // 4"7 becomes "4""7". Other columns are written as plain text.
            foreach (DataRow row in dt.Rows) // add quotes to export
            {
                row["Value"] = "\"" + row["Value"]?.ToString().Replace("\"", "\"\"") + "\"";
                row["Short Description"] = "\"" + row["Short Description"]?.ToString().Replace("\"", "\"\"") + "\"";
                row["PCB Footprint"] = "\"" + row["PCB Footprint"]?.ToString().Replace("\"", "\"\"") + "\"";
                row["ALT_SYMBOLS"] = "\"" + row["ALT_SYMBOLS"]?.ToString().Replace("\"", "\"\"") + "\"";
                row["Comment"] = "\"" + row["Comment"]?.ToString().Replace("\"", "\"\"") + "\"";
            }

            // ItemArray keeps column order, so each data line lines up with the header written
            // above.
            EnumerableRowCollection<string> data = dt.AsEnumerable().Select(row => string.Join(m_csvSeparator, row.ItemArray));
            lstrLines.AddRange(data);

            // The cursor is reset before the write so that the result or error message box shows
            // with a normal cursor.
            Utils.DefaultCursor();

            try
            {
                // Overwrites an existing file of the same name. A file locked by another program
                // raises an exception and lands in the catch below.
                File.WriteAllLines(sfdExportFile_PCB.FileName, lstrLines);
                MessageBox.Show(string.Format("{0} modified ref(s) have been exported to {1} file", dt.Rows.Count, sfdExportFile_PCB.FileName), "Export Modified Ref.", MessageBoxButtons.OK);
            }
            catch
            {
                MessageBox.Show("Can't write in the Export file\nCheck if it's not already open", "Export Modified Ref.", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Reads a CSV produced by ExportModifiedRef and matches each line against the current BOM
        /// of x_pcb, using the rules written into the report. It then writes the accepted lines,
        /// unless errors exist or the user cancels at one of the prompts. Returns true only when
        /// the database writes were done, which makes the caller refresh its lists. A report file
        /// is written next to the import file in every path past the header check.
        /// </summary>
        private bool ImportModifiedRef(string x_pcb)
        {
            OpenFileDialog fdExportFile_PCB = new OpenFileDialog();
            string strPath = m_Main.RequestSimplifier.DataPCBA(x_pcb, "Path");
            // Same folder choice as the export: the PCBA path if it exists, else the fixed
            // fallback folder.
            if (!Directory.Exists(strPath)) strPath = "V:\\EnCours";
            fdExportFile_PCB.InitialDirectory = strPath;
            fdExportFile_PCB.Filter = "Import/Export Files|*.csv|All files|*.*";
            if (fdExportFile_PCB.ShowDialog() != DialogResult.OK)
                return false;

            // This query is only used for its columns. The rows are cleared at the loop start, and
            // the schema supplies both the expected header and typed DataRows to hold imported
            // lines.
            var dtBOM = m_Main.DVPELEC.SendRequest(MySQLRequestCreator.SelectAllInTable("BOM", MySQLRequestCreator.CreateCondition("BOM", new[] { "PCB=1" })), ManageDataBase.Access.Read);
            var column_names = dtBOM.Columns.Cast<DataColumn>().Select(column => column.ColumnName).ToArray();
            var column_Headers = string.Join(m_csvSeparator, column_names);

            string[] importFile;
            try
            {
                importFile = File.ReadAllLines(fdExportFile_PCB.FileName);
            }
            catch
            {
                MessageBox.Show("Can't read the modified ref. import file\nCheck if it's not already open", "Import Modified Ref.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            
           // Check columns in imported file 
            if (importFile.Length == 0 || importFile[0] != column_Headers)
            {
                MessageBox.Show("The columns in the import file does not correspond to the DataTable columns to be imported\nImpossible to Import", "Import Modified Ref.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            Utils.WaitCursor();
            
            //
            // Init Report
            //
            StringBuilder sbReport = new StringBuilder();
            // The report is built in memory and written only at the end. The text it accumulates
            // here documents the matching rules that the loop below implements, numbered 1 to 4b.
            sbReport.AppendLine("***************************************************");
            sbReport.AppendLine("****** BOM modified references Import report ******");
            sbReport.AppendLine("***************************************************");
            sbReport.AppendLine();
            sbReport.AppendLine("---------------------------------------------------");
            sbReport.AppendLine("Header Check OK:");
            sbReport.AppendLine(column_Headers);
            sbReport.AppendLine();


            sbReport.AppendLine("---------------------------------------------------");
            sbReport.AppendLine("Check Import match criteria with new BOM is based on: ");
            sbReport.AppendLine(" 1- PN AND Part Reference AND PCB_Footprint AND Quantity match, then");
            sbReport.AppendLine(" 2a- if 1- returns a number of matches >1, ERROR: user must fix the error (BOM incoherence with multiple records) else");
            sbReport.AppendLine(" 2b- if 1- returns 0 match and the imported ref. is not marked as' added', the import ref. is not imported in the new BOM (NOT MATCH) else");
            sbReport.AppendLine(" 2c- if 1- returns 0 match and the imported ref. is marked as 'added' then goto 4a else");
            sbReport.AppendLine(" 2d- if 1- returns 1 match then");
            sbReport.AppendLine(" 3a- if value match => the import ref. is imported (IMPORTED) else");
            sbReport.AppendLine(" 3b- if value mismatch but Import or BOM Value = NC OR SC => the import ref. can be imported (WARNING) if user accepts else");
            sbReport.AppendLine(" 3c- if value mismatch => ERROR: user must fix the error (VALUE incoherence)");
            sbReport.AppendLine(" 4a- if added ref exists : the import ref. is not imported in the new BOM (REF EXISTS) else");
            sbReport.AppendLine(" 4b- if added ref does not exist : the import ref. is imported (IMPORTED) in the new BOM with same ref and current DB PN (not import PN properties)");
            sbReport.AppendLine();
            sbReport.AppendLine("Columns imported (if not empty in import file): Short Description, Comment, NoExport, Added, SC_PN");
            sbReport.AppendLine();

            //
            // start matching
            //
            sbReport.AppendLine("---------------------------------------------------");
            sbReport.AppendLine("Reading Import file with matching check:");
            // Tallies for the summary and the decision step. iNotImport counts blocking errors
            // (2a, 3c and an unknown PN for an added ref). iMismatch counts 2b. iRefExists counts
            // 4a. iImportOk counts 3a and 4b. iImportWarning counts 3b.
            int iImportOk = 0;
            int iImportWarning = 0;
            int iNotImport = 0;
            int iMismatch = 0;
            int iRefExists = 0;
            // Runs parallel to dtBOM.Rows: entry k is the BOM ID to update for accepted row k, or
            // "*NEW*" for an added reference to insert. Rows and IDs are always added together, so
            // the indexes stay aligned for the write loop.
            List<string> strBOMID = new List<string>();

            // Empties the schema-only table so that, after the loop, it holds only accepted import
            // lines.
            dtBOM.Clear();
            // Starts at 1 to skip the header. i is reported as the line number, so the first data
            // line shows as 1.
            for (int i = 1; i < importFile.Length; i++)
            {
                // Returns one string per column, with quoted fields rejoined and unquoted. The
                // column count of the live table sizes the result.
                string[] strField = CheckCsvLine(importFile[i], column_names.Length);
                DataRow dr = dtBOM.NewRow();
                for (int column = 0; column < dtBOM.Columns.Count; column++)
                {
                    dr[column] = strField[column];
                }

                // These values come from the typed row, so Added is read back from the Added
                // column of that row.
                string part_number = dr["Part Number"].ToString();
                string part_reference = dr["Part Reference"].ToString();
                string pcb_footprint = dr["PCB Footprint"].ToString();
                string short_description = dr["Short Description"].ToString();
                string value = dr["Value"].ToString();
                string quantity = dr["Quantity"].ToString();
                bool added = (bool)dr["Added"];
                // Rule 1: an exact match on PCB, Part Number, Quantity, Part Reference and PCB
                // Footprint in the current BOM of the target PCB.
                var dtRef = m_Main.DVPELEC.SendRequest(MySQLRequestCreator.SelectAllInTable("BOM",
                                                                                             MySQLRequestCreator.CreateCondition("BOM", new[] { "PCB=" + x_pcb,
                                                                                                                                                "Part Number=" + part_number,
                                                                                                                                                "Quantity=" + quantity,
                                                                                                                                                "Part Reference=" + part_reference,
                                                                                                                                                "PCB Footprint=" + pcb_footprint })), ManageDataBase.Access.Read);

                // Rule 2a: two or more identical rows in the new BOM make the target ambiguous.
                // The line is counted as a blocking error.
                if (dtRef.Rows.Count > 1)  // more than one identical ref
                {
                    sbReport.AppendLine(string.Format("Error          : import ref. has been found more than once in current BOM, import ref=Ref:{0}, PN:{1}, Desc:{2}, Value:{3} on import file line {4}", part_reference, part_number, short_description, value, i));
                    iNotImport++;
                }
                else if (dtRef.Rows.Count == 0) // no identical ref
                {
                    if (added) // ref is'added'
                    {
                        // Rules 4a/4b: an added reference is searched by part reference alone,
                        // because its other fields may not line up with the new BOM.
                        var dtRef2 = m_Main.DVPELEC.SendRequest(MySQLRequestCreator.SelectAllInTable("BOM",
                                                                                                     MySQLRequestCreator.CreateCondition("BOM", new[] { "PCB=" + x_pcb,
                                                                                                                                                        "Part reference=" + part_reference })), ManageDataBase.Access.Read);
                        if (dtRef2.Rows.Count == 0)
                        {
                            // An added reference is inserted later with the properties of its PN
                            // read from the PartNumber table. The PN must therefore exist, or that
                            // later lookup would have no row.
                            if (m_Main.RequestSimplifier.PNExist(part_number))
                            {
                                sbReport.AppendLine(string.Format("Import Added OK: import line {0}, ref:{1}, PN:{2}, value:{3}", i, part_reference, part_number, value));
                                sbReport.AppendLine("               : (info) current DB PN properties will be imported");
                                dtBOM.Rows.Add(dr);
                                // Marks this row for insertion instead of update in the write
                                // loop.
                                strBOMID.Add("*NEW*");
                                iImportOk++;
                            }
                            else // part_numbner not exists in DB
                            {
                                sbReport.AppendLine(string.Format("Error          : Added import ref. PN does not exists, import line {0}, ref:{1}, PN:{2}, value:{3}", i, part_reference, part_number, value));
                                iNotImport++;
                            }
                        }
                        else
                        {
                            sbReport.AppendLine(string.Format("Add Ref Exists : import ref. already exists in BOM, import line {0}, ref:{1}, PN:{2}, value:{3}", i, part_reference, part_number, value));
                            iRefExists++;
                        }
                    }
                    else // not 'added'
                    {
                        // Rule 2b: a non-added reference with no exact match is dropped but does
                        // not block the import. The user is asked about it later.
                        sbReport.AppendLine(string.Format("Not Match      : import ref. does not match in new BOM, import line {0}, ref:{1}, PN:{2}, value:{3}", i, part_reference, part_number, value));
                        iMismatch++;
                    }
                }
                else // found one ref
                {
                    string value_BOM = dtRef.Rows[0]["Value"].ToString();
                    // The compare is exact and case-sensitive. Example: import "10k" against BOM
                    // "10K" differs, and neither is SC or NC, so it is an error (3c). Import "NC"
                    // against BOM "10k" differs, but one side is NC, so it becomes a warning (3b)
                    // and the line is kept.
                    if (value != value_BOM)
                    {
                        string A = value.ToUpper();
                        string B = value_BOM.ToUpper();
                        // SC/NC are compared upper-cased, so "nc" or "Sc" count too. Any one of
                        // the two values being SC or NC is enough for a warning.
                        if (A != "SC" && A != "NC" && B != "SC" && B != "NC")
                        {
                            sbReport.AppendLine(string.Format("Error          : import ref. value differs from BOM value, import line {0}, ref:{1}, PN:{2}, value:{3}", i, part_reference, part_number, value));
                            iNotImport++;
                        }
                        else
                        {
                            sbReport.AppendLine(string.Format("Warning        : import or BOM ref. is SC or NC and differs from the other value, import line {0}, ref:{1}, PN:{2}, value:{3}", i, part_reference, part_number, value));
                            if (short_description != dtRef.Rows[0]["Short Description"].ToString())
                            {
                                sbReport.AppendLine("               : (info) import short description is different and will be imported: " + short_description);
                            }
                            // Accepted with a warning: kept for update against the single matching
                            // BOM ID, subject to the warning prompt later.
                            dtBOM.Rows.Add(dr);
                            strBOMID.Add(dtRef.Rows[0]["BOM ID"].ToString());
                            iImportWarning++;
                        }
                    }
                    else // found one ref
                    {
                        // Rule 3a: value identical, so the line updates the matched BOM row. A
                        // different short description is only reported here; the write loop
                        // applies it.
                        sbReport.AppendLine(string.Format("Import OK      : import line {0}, ref:{1}, PN:{2}, value:{3}", i, part_reference, part_number, value));
                        if (short_description != dtRef.Rows[0]["Short Description"].ToString()) {
                            sbReport.AppendLine("               : (info) import short description different and will be imported: " + short_description);
                        }
                        dtBOM.Rows.Add(dr);
                        strBOMID.Add(dtRef.Rows[0]["BOM ID"].ToString());
                        iImportOk++;
                    }

                }
            }
            sbReport.AppendLine();
            sbReport.AppendLine("Pre-Matching check between Import & current BOM:");
            // Length-1 removes the header from the line count.
            sbReport.AppendLine(string.Format("  {0} ref(s) read in import file", importFile.Length-1));
            sbReport.AppendLine();
            sbReport.AppendLine(string.Format("Not imported = {0}:", iNotImport + iMismatch + iRefExists));
            sbReport.AppendLine(string.Format("  {0} error(s) found (2a/3c- condition)", iNotImport));
            sbReport.AppendLine(string.Format("  {0} mismatching ref(s) found (2b- condition)", iMismatch));
            sbReport.AppendLine(string.Format("  {0} already existing ref(s) for added ref(s) found (4a- condition)", iRefExists));
            sbReport.AppendLine();
            sbReport.AppendLine(string.Format("Potential imported = {0}:", iImportWarning+iImportOk));
            sbReport.AppendLine(string.Format("  {0} warning(s) found (3b condition)", iImportWarning));
            sbReport.AppendLine(string.Format("  {0} potential ref(s) to import found (3a/4b- condition)",iImportOk));

            // Example: an import file dir\BOM_ModRef_1234.csv gives
            // dir\BOM_ModRef_1234_report.txt.
            var strReportPath = Path.GetDirectoryName(fdExportFile_PCB.FileName) + "\\" + Path.GetFileNameWithoutExtension(fdExportFile_PCB.FileName) + "_report.txt";
            // bOk means "stop" in this method: once set, no database write is done. The method
            // returns its negation.
            var bOk = false;
            Utils.DefaultCursor();
            // Any blocking error stops the import outright, with no prompt, and only the report is
            // written.
            if (iNotImport > 0)
            {
                // stop
                MessageBox.Show(string.Format("{0} errors where found during the import, import is impossible, please first fix errors by checking the report file {1}",
                                iNotImport, strReportPath), "Import Modified Ref.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                bOk = true;
            }
            else if (iMismatch > 0 || iRefExists > 0)
            {
                if(MessageBox.Show(string.Format("{0} mismatching ref(s) / {1} already existing ref(s) where found during the import.\nAre you sure you want to continue (OK) or cancel and check the report file {2} ?",
                                iMismatch, iRefExists, strReportPath), "Import Modified Ref.", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.Cancel)
                    bOk = true;
            }
            // Asked only if nothing has stopped the import yet, so the user never sees a warning
            // prompt after cancelling or after errors.
            if (iImportWarning > 0 && !bOk)
            {
                DialogResult reponse = MessageBox.Show(string.Format("{0} warnings ref(s) will be imported.\nAre you sure you want to continue ?",
                                   iImportWarning), "Import Modified Ref.", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
                if (reponse == DialogResult.Cancel)
                    bOk = true;
            }

            if (!bOk)
            {
                Utils.WaitCursor();
                sbReport.AppendLine();
                sbReport.AppendLine("---------------------------------------------------");
                sbReport.AppendLine(string.Format("Import {0} ref(s) into database...", dtBOM.Rows.Count));

                //
                // Write all new modified ref in the current BOM
                //
                for (int i = 0; i < dtBOM.Rows.Count; i++)
                {
                    if (strBOMID[i] == "*NEW*")
                    {
                        // New added reference: most fields come from the current PartNumber record
                        // rather than the file (rule 4b). Part Reference and Comment are taken
                        // from the import line.
                        string part_number = dtBOM.Rows[i]["Part Number"].ToString();
                        var dtPN = m_Main.DVPELEC.SendRequest(MySQLRequestCreator.SelectInTable("PartNumber",
                                                                                               new[] { "Part Number",
                                                                                                       "Value",
                                                                                                       "Short Description",
                                                                                                       "PCB_Footprint",
                                                                                                       "ALT_SYMBOLS" },
                                                                                               MySQLRequestCreator.CreateCondition(new[]{ new Condition{ Table = "PartNumber",
                                                                                                                                                          Restriction = "Part Number=" + part_number} }, true)),
                                                                                                ManageDataBase.Access.Read);

                        // BOM ID=NULL leaves the key to the database. Quantity is fixed at 1 and
                        // Item Number at 0. The flags mark the row both Modified and Added, so a
                        // later ExportModifiedRef includes it.
                        m_Main.DVPELEC.SendRequest(MySQLRequestCreator.InsertInTable("BOM", new[] { "PCB=" + x_pcb,
                                                                                              "Item Number=0",
                                                                                              "Quantity=1",
                                                                                              string.Format("Value={0}", dtPN.Rows[0]["Value"]),
                                                                                              string.Format("Short Description={0}", dtPN.Rows[0]["Short Description"]),
                                                                                              "Part Number=" + part_number,
                                                                                              string.Format("Part Reference={0}",dtBOM.Rows[i]["Part Reference"] ),
                                                                                              "BOM ID=NULL",
                                                                                              string.Format("PCB Footprint={0}", dtPN.Rows[0]["PCB_Footprint"]),
                                                                                              string.Format("ALT_SYMBOLS={0}", dtPN.Rows[0]["ALT_SYMBOLS"]),
                                                                                              string.Format("Comment={0}", dtBOM.Rows[i]["Comment"]),
                                                                                              "NoExport=0",
                                                                                              "Modified=1",
                                                                                              "Added=1",
                                                                                              "SC_PN=NULL"
                                                                                              }), ManageDataBase.Access.Write);
                    }
                    else
                    {
                        // Builds the SET list for an existing row. Value, Modified and NoExport
                        // are always written. Short Description and Comment are written only when
                        // non-empty, so blanks in the file do not erase database text.
                        List<string> strAdd = new List<string>();
                        string value = dtBOM.Rows[i]["Value"].ToString();
                        string short_description = dtBOM.Rows[i]["Short Description"].ToString();
                        string comment = dtBOM.Rows[i]["Comment"].ToString();
                        string bNoExport = (bool)dtBOM.Rows[i]["NoExport"] ? "1" : "0";

                        if (!string.IsNullOrEmpty(short_description)) strAdd.Add("Short Description=" + short_description);
                        strAdd.Add("Value=" + value);
                        strAdd.Add("Modified=1");
                        if (!string.IsNullOrEmpty(comment)) strAdd.Add("Comment=" + comment);
                        strAdd.Add("NoExport=" + bNoExport);
                        // SC_PN is copied only when the imported value is SC, upper-cased, e.g.
                        // "sc" qualifies.
                        if (value.ToUpper() == "SC") strAdd.Add("SC_PN=" + dtBOM.Rows[i]["SC_PN"].ToString());

                        // set old field value if necessary
                        string strOldFieldValue = m_Main.RequestSimplifier.DataBOM(strBOMID[i],"OldFieldValue");
                        if (string.IsNullOrEmpty(strOldFieldValue))
                        {
                            // Both parts are read from the database before the update below is
                            // sent, so they hold the values being replaced.
                            strAdd.Add("OldFieldValue=Val:" + m_Main.RequestSimplifier.DataBOM(strBOMID[i], "Value") +
                                       "|SDesc:" + m_Main.RequestSimplifier.DataBOM(strBOMID[i], "Short Description"));
                        }

                        m_Main.DVPELEC.SendRequest(MySQLRequestCreator.UpdateTable("BOM", strAdd.ToArray(),
                                                                                   MySQLRequestCreator.CreateCondition("BOM", "BOM ID", strBOMID[i])),
                                                                                   ManageDataBase.Access.Read);
                    }
                }
                sbReport.AppendLine();
                sbReport.AppendLine("---------------------------------------------------");
                // The count shown is iImportOk. Rows accepted with a warning are also written
                // above but are counted in iImportWarning.
                string strInfo = string.Format("Import succeeded : read {0} references from import file and imported {1} references to new BOM",
                                                importFile.Length-1, iImportOk);
                sbReport.AppendLine(strInfo);
                Utils.DefaultCursor();
                MessageBox.Show(strInfo, "Import Modified Ref.", MessageBoxButtons.OK);
            }

            // Runs whether the import was written, refused or cancelled, so the user always gets
            // the report. The file is then opened with its default application.
            try
            {
                File.WriteAllText(strReportPath, sbReport.ToString());
                Utils.OpenFile(strReportPath);
            }
            catch (FileNotFoundException)
            {
                MessageBox.Show("'" + strReportPath + "' report file not found", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch
            {
                MessageBox.Show("Can't write in the report file " + strReportPath + "\nCheck if it's not already open", "Import Modified Ref.", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // True only when no stop condition was hit and the write loop ran.
            return !bOk;
        }

        // modified to manage also quote containing separator
        private string[] CheckCsvLine(string x_row, int x_nbColumns)
        {
            string[] Valeur = x_row.Split(new[] { m_csvSeparator[0] });
            string[] strNewValeur = new string[x_nbColumns];
            StringBuilder sbNewValeur = new StringBuilder();

            // iCountValeur walks the raw split pieces and iCountField walks the output columns.
            // They drift apart whenever a quoted field spans several pieces.
            int iCompt = 0;
            int iCountValeur = 0;
            int iCountField = 0;

            while (iCountValeur < Valeur.Count())
            {
                // An even quote count, including zero, means the piece is a complete field on its
                // own.
                if (Valeur[iCountValeur].Count(x => x == '"') % 2 == 0)
                {
                    strNewValeur[iCountField] = quotesLogic(Valeur[iCountValeur]);
                    iCountValeur++;
                    iCountField++;
                    continue;
                }
                else if (Valeur[iCountValeur].Count(x => x == '"') % 2 != 0)
                {
                    var i = Valeur[iCountValeur].Count(x => x == '"');
                    // An odd count opens a quoted field that continues into the next pieces.
                    iCompt = iCountValeur;
                    sbNewValeur.Clear();

                    // Each consumed piece is appended with the ';' that Split removed. The last
                    // piece closes the field and is appended without one.
                    while (i % 2 != 0)
                    {
                        sbNewValeur.Append(Valeur[iCountValeur] + ";");
                        iCountValeur++;
                        i += Valeur[iCountValeur].Count(x => x == '"');
                    }
                    sbNewValeur.Append(Valeur[iCountValeur]);
                    strNewValeur[iCountField] = quotesLogic(sbNewValeur.ToString());
                }
                // iCountValeur still points at the last piece of the joined field, so this step
                // moves past it. The even branch skips this by its continue.
                iCountValeur++;
                iCountField++;
            }
            return strNewValeur;
        }

        /// <summary>
        /// Reverses the export quoting: when the text both starts and ends with a quote, those two
        /// are removed and each doubled quote is collapsed to one. Example: "4""7" becomes 4"7.
        /// Text not wrapped in quotes is returned unchanged.
        /// </summary>
        private string quotesLogic(string x_strIn)
        {
            var destination = new StringBuilder(x_strIn);

            if (destination.ToString().StartsWith("\"") &&
                destination.ToString().EndsWith("\""))   // remove first quote and last quote
            {
                destination.Remove(0, 1);
                destination.Remove(destination.Length - 1, 1);

                // Scans from the end so that removing a character does not shift the positions
                // still to be checked.
                int i = destination.Length - 1;

                while (i > 0)
                {
                    // Keeps the first quote of a pair and drops the second, e.g. a""b becomes a"b.
                    // Index 0 is only ever checked as the left half of a pair.
                    if (destination[i] == '"' && destination[i - 1] == '"') // remove double quote
                        destination.Remove(i, 1);

                    i--;
                }
            }

            return destination.ToString();
        }

        /// <summary>
        /// Same gatekeeping as ImportBom, but the import itself goes through ToolsBOM.ImportExtBOM
        /// for an external BOM file. Returns true when nothing was imported (CANCELED) or the
        /// result was a Warning. The caller refreshes the lists only when this returns false.
        /// </summary>
        public bool ImportExtBom(string x_strPCB)
        {
            // Starts as CANCELED, so every refusal path below returns true without calling the
            // importer.
            ErrorType enErr = ErrorType.CANCELED;

            if (m_Main.RequestSimplifier.FieldValueExists("PCBAssembly", "PCB", x_strPCB))
            {
                // Archived is compared with "True" exactly. A PCB that is not archived may receive
                // a BOM only if none is attached yet.
                if (m_Main.RequestSimplifier.DataPCBA(x_strPCB, "Archived") != Boolean.TrueString)
                {
                    if (m_Main.RequestSimplifier.IsBOMAttachedToPCBA(x_strPCB))
                        MessageBox.Show("A BOM is already attached to this PCBA\nPlease delete it first before importing a new one", "Import BOM", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    else
                    {
                        Utils.WaitCursor();
                        enErr = m_Main.ToolsBOM.ImportExtBOM(x_strPCB);
                        Utils.DefaultCursor();
                    }
                }
                else
                    MessageBox.Show("The PCB " + x_strPCB + " is archived : can not import BOM", "Import BOM", MessageBoxButtons.OK, MessageBoxIcon.Warning);

            }
            else
                MessageBox.Show("PCBA not found, please select a PCB in the list", "Import BOM", MessageBoxButtons.OK, MessageBoxIcon.Error);

            // Any other ErrorType from the importer, such as NoError, gives false and triggers the
            // caller's refresh.
            return enErr == ErrorType.CANCELED || enErr == ErrorType.Warning;
        }

        /// <summary>
        /// Imports a BOM for the PCB through ToolsBOM.ImportBOM, using the ImportBOM parameters of
        /// the application. The PCBA must exist, not be archived and have no BOM attached yet. The
        /// return value follows the same CANCELED/Warning rule as ImportExtBom.
        /// </summary>
        public bool ImportBom(string x_strPCB)
        {
            ErrorType enErr = ErrorType.CANCELED;

            if (m_Main.RequestSimplifier.FieldValueExists("PCBAssembly", "PCB", x_strPCB))
            {
                if (m_Main.RequestSimplifier.DataPCBA(x_strPCB, "Archived") != Boolean.TrueString)
                {
                    if (m_Main.RequestSimplifier.IsBOMAttachedToPCBA(x_strPCB))
                        MessageBox.Show("A BOM is already attached to this PCBA\nPlease delete it first before importing a new one", "Import BOM", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    else
                    {
                        Utils.WaitCursor();
                        enErr = m_Main.ToolsBOM.ImportBOM(x_strPCB, m_Main.Params.ImportBOM);
                        Utils.DefaultCursor();
                    }
                }
                else
                    MessageBox.Show("The PCB " + x_strPCB + " is archived : can not import BOM", "Import BOM", MessageBoxButtons.OK, MessageBoxIcon.Warning);

            }
            else
                MessageBox.Show("PCBA not found, please select a PCB in the list", "Import BOM", MessageBoxButtons.OK, MessageBoxIcon.Error);

            return enErr == ErrorType.CANCELED || enErr == ErrorType.Warning;
        }

        /// <summary>
        /// Deletes every BOM row of the PCB. With x_bWarning it first asks the user, and can keep
        /// manually added rows. Without x_bWarning it deletes everything without asking. Returns
        /// false only when the PCB is archived or the user declined. After a delete, the import
        /// status of the PCBA is reset and the PCBA tab refreshed.
        /// </summary>
        public bool DeleteBom(string x_strPCB, bool x_bWarning)
        {
            bool bOk = true;
            string strCond = "";

            if (m_Main.RequestSimplifier.FieldValueExists("PCBAssembly", "PCB", x_strPCB))
            {
                // Unlike the import methods, Archived is compared case-insensitively here.
                if (m_Main.RequestSimplifier.DataPCBA(x_strPCB, "Archived").ToUpper() == Boolean.TrueString.ToUpper())
                {
                    MessageBox.Show("The PCB " + x_strPCB + " is archived : can not delete BOM", "Delete BOM", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    bOk = false;
                }
                else if (x_bWarning)
                {
                    if (m_Main.RequestSimplifier.IsBOMAttachedToPCBA(x_strPCB))
                    {

                        // Asked only when a BOM is attached. With none attached the method goes on
                        // to the delete step without a prompt.
                        switch (MessageBox.Show("Do you want to delete the BOM attached to the PCBA " + x_strPCB + " ?", "Delete BOM", MessageBoxButtons.YesNo, MessageBoxIcon.Warning))
                        {
                            case DialogResult.Yes:
                                // Looks for modified references that came from the imported BOM,
                                // not hand-added ones, because deleting them loses their edits.
                                // ExportModifiedRef is the way to keep them.
                                var dt = m_Main.DVPELEC.SendRequest(MySQLRequestCreator.SelectInTable("BOM", new[] { "PCB" },
                                                                                                        MySQLRequestCreator.CreateCondition("BOM", new[] { "PCB=" + x_strPCB, "Modified=1", "Added=0" })), ManageDataBase.Access.Read);
                                if (dt.Rows.Count > 0)
                                {
                                    DialogResult resultat = MessageBox.Show("There is some modified references into this BOM, do you want to continue ?", "Delete BOM", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

                                    // Any answer but No exits the switch with bOk still true, so
                                    // the delete goes ahead.
                                    if (resultat != DialogResult.No)
                                        break;
                                    else
                                        bOk = false;
                                }
                                break;

                            case DialogResult.No:
                                bOk = false;
                                break;
                        }
                    }
                }

                if (bOk)
                {
                    // Base condition is every row of this PCB; the optional Added=0 below narrows
                    // it.
                    strCond = MySQLRequestCreator.CreateCondition("BOM", "PCB", x_strPCB); ;

                    if (x_bWarning)
                    {
                        var dt = m_Main.DVPELEC.SendRequest(MySQLRequestCreator.SelectInTable("BOM", new[] { "PCB" },
                                                                                                    MySQLRequestCreator.CreateCondition("BOM", new[] { "PCB=" + x_strPCB, "Added=1" })), ManageDataBase.Access.Read);
                        if (dt.Rows.Count > 0)
                        {
                            // Answering No keeps hand-added rows by deleting only rows with
                            // Added=0. Yes keeps the base condition and removes them too.
                            DialogResult resultat = MessageBox.Show("There is some manual added references in this BOM, do you want to remove them also ?", "Delete BOM", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

                            if (resultat != DialogResult.No)
                            {
                            }
                            else
                                strCond += " AND " + MySQLRequestCreator.CreateCondition("BOM", "Added", "0");
                        }
                    }
                    // The log entry is written before the delete request is sent.
                    ManageLog.SetLog("Delete all BOM references", new[] { "PCBA:" + x_strPCB });
                    m_Main.DVPELEC.SendRequest(MySQLRequestCreator.DeleteTableRowFromCond("BOM", strCond), ManageDataBase.Access.Write);
                    // Reset BOM CRC to avoid bad import result
                    m_Main.DVPELEC.SendRequest(MySQLRequestCreator.UpdateTable("PCBAssembly", new[] { "Date Import=NULL", "Import OK=0" },
                                                    MySQLRequestCreator.CreateCondition("PCBAssembly", "PCB", x_strPCB)), ManageDataBase.Access.Write);
                    // Refreshes the PCBA tab in MainForm. The details form lists are refreshed
                    // separately by the button that calls this.
                    m_Main.m_ActTabPCBA.ActionOnRefreshPCBA(false);

                }
            }
            else
            {
                MessageBox.Show("PCBA not found, please select a PCB in the list", "Delete BOM", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return bOk;
        }

        /// <summary>
        /// Queries the BOM of the PCB with the configured multi-table request, refuses to export if
        /// any SC_PN is wrong, then asks for the condensed format and hands the table to
        /// ToolsBOM.ExportBOM. Returns NoError when nothing was exported: on a protected PCB, on
        /// SC_PN errors, on Cancel, or when the PCBA is unknown.
        /// </summary>
        public ErrorType ExportBom(string x_strPCB)
        {
            DataTable dt;
            string strSqlRequest = "";
            List<string> lstrConditions = new List<string>();
            List<string> lstrLocalisations = new List<string>();
            List<string> lstrPN = new List<string>();
            List<Tools.Condition> lstCond = new List<Tools.Condition>();
            ErrorType enErr = ErrorType.NoError;

            lstCond.AddRange(m_Main.Params.ExportBOM.BOMTable.Conditions);

            if (m_Main.RequestSimplifier.FieldValueExists("PCBAssembly", "PCB", x_strPCB))
            {
                // A protected PCB stops the export before any query is sent.
                if (m_Main.RequestSimplifier.DataPCBA(x_strPCB, "Protected").ToUpper() == Boolean.TrueString.ToUpper())
                {
                    MessageBox.Show("The PCB " + x_strPCB + " is protected : can not unprotect archive directory : export aborted", "BOM Export", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    strSqlRequest = MySQLRequestCreator.SelectInMultitable(m_Main.Params.ExportBOM.BOMTable);
                    // The configured request contains the placeholder $CurrentPCB, replaced here
                    // by the PCB text.
                    strSqlRequest = strSqlRequest.Replace("$CurrentPCB", x_strPCB);
                    dt = m_Main.DVPELEC.SendRequest(strSqlRequest, ManageDataBase.Access.Read);

                    // trow message box when wrong SC-PN 
                    var strWrongSC_PN = m_Main.RequestSimplifier.GetAllWrongSC_PN(x_strPCB, true);
                    if (strWrongSC_PN.Length != 0)
                    {
                        MessageDetails.Show("Error SC_PN", string.Format("There {0} {1} wrong SC_PN\nCan't export BOM",
                                            strWrongSC_PN.Length > 1 ? "are" : "is",
                                            strWrongSC_PN.Length),
                                            strWrongSC_PN, MessageBoxIcon.Error, false);
                    }
                    else
                    {
                        // Cancel is the default button and matches neither case, so it ends the
                        // method with enErr still NoError.
                        switch (MessageBox.Show("Would you like to have a dash condensed BOM [e.g. R1-R10](Yes)\nOr an expended BOM [e.g. R1,R2,R3...](No)", "BOM Export", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button3))
                        {
                            case DialogResult.No:
                                // "No" (expanded) still groups rows with CondenseList using the
                                // BOMTableCondensed settings; only the dash step is skipped.
                                dt = ManageDataTable.CondenseList(dt, m_Main.Params.ExportBOM.BOMTableCondensed).Item1;
                                enErr = m_Main.ToolsBOM.ExportBOM(x_strPCB, dt, m_Main.Params.ExportBOM, m_Main.Params.ExportBOMAssembly);
                                break;

                            case DialogResult.Yes:
                                dt = ManageDataTable.CondenseList(dt, m_Main.Params.ExportBOM.BOMTableCondensed).Item1;
                                // "Yes" additionally collapses the Part Reference column, in the
                                // R1-R10 form the prompt describes.
                                dt = ManageDataTable.DashCondensed(dt, "Part Reference");
                                enErr = m_Main.ToolsBOM.ExportBOM(x_strPCB, dt, m_Main.Params.ExportBOM, m_Main.Params.ExportBOMAssembly);
                                break;
                        }
                    }
                }
            }
            else
            {
                MessageBox.Show("PCBA not found, please select a PCB in the list", "PCBAStockView", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return enErr;
        }

        /// <summary>
        /// Exports a placement file for the PCBA through ToolsBOM.ExportPlacement, into the SM902
        /// path set in the application parameters. The PCBA must exist, not be archived (compared
        /// with "True" exactly) and already have a BOM attached.
        /// </summary>
        private void ExportPlacement(string x_pcba)
        {
            if (m_Main.RequestSimplifier.FieldValueExists("PCBAssembly", "PCB", x_pcba))
            {
                if (m_Main.RequestSimplifier.DataPCBA(x_pcba, "Archived") != Boolean.TrueString)
                {
                    if (!m_Main.RequestSimplifier.IsBOMAttachedToPCBA(x_pcba))
                        MessageBox.Show("A BOM is not already attached to this PCBA\nPlease attach one before exporting a placement file", "Export Placement", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    else
                    {
                        Utils.WaitCursor();
                        m_Main.ToolsBOM.ExportPlacement(x_pcba, m_Main.Params.Applications.SM902Path);
                        Utils.DefaultCursor();
                    }
                }
                else
                    MessageBox.Show("The PCB " + x_pcba + " is archived : can not export placement file", "Export Placement", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
                MessageBox.Show("PCBA not found, please select a PCB in the list", "Export Placements", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Creates the stock details form for an existing PCBA and stores it in
        /// m_Main.FormPCBAStockDetails. The form gets the connection, the SQL list and export
        /// parameters, and the stock-details action object. An unknown PCB shows an error instead.
        /// </summary>
        public void PCBAStockView(string x_strPCB)
        {
            if (m_Main.RequestSimplifier.FieldValueExists("PCBAssembly", "PCB", x_strPCB))
            {
                m_Main.FormPCBAStockDetails = new PCBAStockDetails(m_Main.DVPELEC, x_strPCB, m_Main.Params.SqlListPCBAStockDetails, m_Main.m_ActPCBAStockDetails.InitActionSqlListPCBA(), m_Main.Params.SqlListPCBAStockDetailsAll,
                                                                    m_Main.Params.SqlListPCBAStockDetailsDetails,
                                                                    m_Main.Params.SqlListPCBAStockDetailsSum, m_Main.Params.SqlListPCBAStockDetailsInPrep, m_Main.Params.SqlListPCBAStockDetailsPotRet,
                                                                    m_Main.m_ActPCBAStockDetails, m_Main.Params.ExportPCBAStockDetails, m_Main.Params.ExportPCBAStockSum, m_Main.Params.ExportPCBAStockInPrep, m_Main.Params.ExportPCBAStockPotRet, m_Main.Params.ExportPCBAStockAll);
            }
            else
            {
                MessageBox.Show("PCBA not found, please select a PCB in the list", "PCBAStockView", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        
        /// <summary>
        /// Builds the top button bar of the PCBA details form. m_iIndex sets each button's slot, 0
        /// to 6 here. Every action reads PCBASelected when clicked, so it always works on the
        /// current selection.
        /// </summary>
        public List<STParamsButton> InitListPCBADetailsButtonAreaTitle()
        {
            List<STParamsButton> lstButtonParams = new List<STParamsButton>();

            // Opens the Capture project path of the PCBA with the Capture executable under the
            // Cadence install folder, passing the temp path from the parameters.
            lstButtonParams.Add(new STParamsButton
            {
                m_ActButton = new Action(() => { Utils.OpenCaptureProject(m_Main.RequestSimplifier.CapturePathPCBA(m_Main.FormPCBADetails.PCBASelected), m_Main.Params.Applications.CadenceInstallDir + m_Main.Params.Applications.Capture, m_Main.Params.Applications.TempPath); }),
                m_bEnable = true,
                m_iIndex = 0,
                m_strBtnText = "Capture...",
                m_strToolTipText = "Open the schematics with Capture",
                m_icon = Properties.Resources.Capture,
            });

            lstButtonParams.Add(new STParamsButton
            {
                m_ActButton = new Action(() => { Utils.OpenFileWithApp(m_Main.RequestSimplifier.AllegroBoardPathPCBA(m_Main.FormPCBADetails.PCBASelected), m_Main.Params.Applications.CadenceInstallDir + m_Main.Params.Applications.Allegro); }),
                m_bEnable = true,
                m_iIndex = 1,
                m_strBtnText = "Allegro...",
                m_strToolTipText = "Open the PCB with Allegro",
                m_icon = Properties.Resources.Allegro,
            });

            // Opens the PCBA "Path" folder; Folder, Schem. PDF, Layout PDF and Tech. file PDF all
            // read one PCBA field and hand it to Utils.OpenFile.
            lstButtonParams.Add(new STParamsButton
            {
                m_ActButton = new Action(() => { Utils.OpenFile(m_Main.RequestSimplifier.DataPCBA(m_Main.FormPCBADetails.PCBASelected, "Path")); }),
                m_bEnable = true,
                m_iIndex = 2,
                m_strBtnText = "Folder...",
                m_strToolTipText = "Open the schematics folder",
                m_icon = Properties.Resources.Folder,
            });

            lstButtonParams.Add(new STParamsButton
            {
                m_ActButton = new Action(() => { Utils.OpenFile(m_Main.RequestSimplifier.DataPCBA(m_Main.FormPCBADetails.PCBASelected, "Schematic PDF")); }),
                m_bEnable = true,
                m_iIndex = 3,
                m_strBtnText = "Schem. PDF",
                m_strToolTipText = "Open the schematics PDF",
                m_icon = Properties.Resources.Pdf,
            });

            lstButtonParams.Add(new STParamsButton
            {
                m_ActButton = new Action(() => { Utils.OpenFile(m_Main.RequestSimplifier.DataPCBA(m_Main.FormPCBADetails.PCBASelected, "Layout PDF")); }),
                m_bEnable = true,
                m_iIndex = 4,
                m_strBtnText = "Layout PDF",
                m_strToolTipText = "Open the layout PDF",
                m_icon = Properties.Resources.Pdf,

            });

            lstButtonParams.Add(new STParamsButton
            {
                m_ActButton = new Action(() => { Utils.OpenFile(m_Main.RequestSimplifier.DataPCBA(m_Main.FormPCBADetails.PCBASelected, "PCB tech file")); }),
                m_bEnable = true,
                m_iIndex = 5,
                m_strBtnText = "Tech. file PDF",
                m_strToolTipText = "Open the technical file PDF",
                m_icon = Properties.Resources.Pdf,
            });

            // Opens the PCBA properties through the PCBA tab actions instead of this class.
            lstButtonParams.Add(new STParamsButton
            {
                m_ActButton = new Action(() => { m_Main.m_ActTabPCBA.ViewPCBA(m_Main.FormPCBADetails.PCBASelected); }),
                m_bEnable = true,
                m_iIndex = 6,
                m_strBtnText = "View PCBA",
                m_strToolTipText = "View the PCBA properties",
                m_icon = Properties.Resources.ViewDoc,
            });
            return lstButtonParams;
        }
        
        /// <summary>
        /// Builds the bottom button bar, slots 0 to 17. Slots 8 and 11 are filled with disabled,
        /// hidden buttons with empty actions, so the indexes of the buttons after them stay fixed.
        /// Buttons that change the BOM refresh the form lists only on the result their method uses
        /// to signal a change.
        /// </summary>
        public List<STParamsButton> InitListPCBADetailsButtonAreaBottom()
        {
            List<STParamsButton> lstButtonParams = new List<STParamsButton>();

            lstButtonParams.Add(new STParamsButton
            {
                m_ActButton = new Action(() => { if(!ImportBom(m_Main.FormPCBADetails.PCBASelected))m_Main.FormPCBADetails.RefreshLists(); }),
                m_bEnable = true,
                m_iIndex = 0,
                m_strBtnText = "Import BOM",
                m_strToolTipText = "Import a new PN BOM issued from ORCAD CIS into the selected PCBA",
                m_icon = Properties.Resources.Import,
            });

            lstButtonParams.Add(new STParamsButton
            {
                m_ActButton = new Action(() => { ExportBom(m_Main.FormPCBADetails.PCBASelected); }),
                m_bEnable = true,
                m_iIndex = 1,
                m_strBtnText = "Export BOM",
                m_strToolTipText = "Export the full MPN BOM (production use) of the selected PCBA",
                m_icon = Properties.Resources.Export,
            });

            lstButtonParams.Add(new STParamsButton
            {
                m_ActButton = new Action(() => { DeleteBom(m_Main.FormPCBADetails.PCBASelected, true); m_Main.FormPCBADetails.RefreshLists(); }),
                m_bEnable = true,
                m_iIndex = 2,
                m_strBtnText = "Delete BOM",
                m_strToolTipText = "Delete the BOM attached to the selected PCBA",
                m_icon = Properties.Resources.DeleteBOM,
            });

            lstButtonParams.Add(new STParamsButton
            {
                m_ActButton = new Action(() => { PCBAStockView(m_Main.FormPCBADetails.PCBASelected); }),
                m_bEnable = true,
                m_iIndex = 3,
                m_strBtnText = "Stock details",
                m_strToolTipText = "Open the stock details window",
                m_icon = Properties.Resources.Stock,
            });

            lstButtonParams.Add(new STParamsButton
            {
                m_ActButton = new Action(() => { m_Main.m_ActPCBAStockDetails.MfrOrderPCBA(m_Main.FormPCBADetails.PCBASelected); }),
                m_bEnable = true,
                m_iIndex = 4,
                m_strBtnText = "Manufacturing orders",
                m_strToolTipText = "Open the manufacturing order window",
                m_icon = Properties.Resources.Manufacturing,

            });

            lstButtonParams.Add(new STParamsButton
            {
                m_ActButton = new Action(() => { ExportPlacement(m_Main.FormPCBADetails.PCBASelected); }),
                m_bEnable = true,
                m_iIndex = 5,
                m_strBtnText = "Export placement",
                m_strToolTipText = "Export SM902 Placement file from Allegro 'SM902Placement.txt' v2 file",
                m_icon = Properties.Resources.ExportSM902,

            });

            lstButtonParams.Add(new STParamsButton
            {
                m_ActButton = new Action(() => { m_Main.m_ActTabPN.PNDetails(m_Main.FormPCBADetails.PartNumberSelected, m_Main.FormPCBADetails.m_SqlListBOM, true); }),
                m_bEnable = true,
                m_iIndex = 6,
                m_strBtnText = "View PN/MPNs (DClic)",
                m_strToolTipText = "Show the MPNs of th selected PN",
                m_icon = Properties.Resources.ViewMPN,
            });

            lstButtonParams.Add(new STParamsButton
            {
                m_ActButton = new Action(() => { m_Main.m_ActTabPN.SearchPNinPCBA(m_Main.FormPCBADetails.PartNumberSelected, m_Main.FormPCBADetails.m_SqlListBOM, true); }),
                m_bEnable = true,
                m_iIndex = 7,
                m_strBtnText = "Associated PCBAs",
                m_strToolTipText = "Search all PCBAs containing the selected PN",
                m_icon = Properties.Resources.Find,
            });

            lstButtonParams.Add(new STParamsButton
            {
                m_ActButton = new Action(() => { }),
                m_bEnable = false,
                m_iIndex = 8,
                m_strBtnText = "Hidden button",
                m_bHide = true,
            });

            lstButtonParams.Add(new STParamsButton
            {
                m_ActButton = new Action(() => { m_Main.FormPCBADetails.ChangeView(9); }),
                m_bEnable = true,
                m_iIndex = 9,
                m_strBtnText = "View Condensed",
                m_strToolTipText = "Show a condensed list of the BOM",
                m_icon = Properties.Resources.ViewCondensed,
            });

            lstButtonParams.Add(new STParamsButton
            {
                m_ActButton = new Action(() => { m_Main.FormPCBADetails.UpdateCustomFilterAddModify(10); }),
                m_bEnable = true,
                m_iIndex = 10,
                m_strBtnText = "View Added/Modified Ref.",
                m_strToolTipText = "Show only modified/added or all references",
                m_icon = Properties.Resources.ViewDoc,
            });

            lstButtonParams.Add(new STParamsButton
            {
                m_ActButton = new Action(() => { }),
                m_bEnable = false,
                m_iIndex = 11,
                m_strBtnText = "Hidden button",
                m_bHide = true,
            });

            lstButtonParams.Add(new STParamsButton
            {
                m_ActButton = new Action(() => { if (m_Main.FormPCBADetails.AddReference()) m_Main.FormPCBADetails.RefreshLists(); }),
                m_bEnable = true,
                m_iIndex = 12,
                m_strBtnText = "Add Reference",
                m_strToolTipText = "Add manually a reference to the BOM",
                m_icon = Properties.Resources.Add,
            });

            lstButtonParams.Add(new STParamsButton
            {
                m_ActButton = new Action(() => { m_Main.m_ActBOMReference.ModifyReference(m_Main.FormPCBADetails.SelectedBOMID); }),
                m_bEnable = true,
                m_iIndex = 13,
                m_strBtnText = "Modify Reference(s)\n(C+DClic)",
                m_strToolTipText = "Modify the selected reference",
                m_icon = Properties.Resources.EditDoc,
            });

            lstButtonParams.Add(new STParamsButton
            {
                m_ActButton = new Action(() => {
                    // DeleteSelectedRef returns true only after an actual delete, so a refused or
                    // cancelled delete leaves the lists as they are.
                    if (DeleteSelectedRef(m_Main.FormPCBADetails.SelectedBOMID))
                    {
                        m_Main.FormPCBADetails.RefreshLists();
                    }
                }),
                m_bEnable = true,
                m_iIndex = 14,
                m_strBtnText = "Delete Reference",
                m_strToolTipText = "Delete a manually added reference of the BOM",
                m_icon = Properties.Resources.Remove,
            });

            lstButtonParams.Add(new STParamsButton
            {
                m_ActButton = new Action(() => { if (ImportModifiedRef(m_Main.FormPCBADetails.PCBASelected)) m_Main.FormPCBADetails.RefreshLists(); }),
                m_bEnable = true,
                m_iIndex = 15,
                m_strBtnText = "Import modified Ref.",
                m_strToolTipText = "Import a XLS file containing all modified references of a previous BOM",
                m_icon = Properties.Resources.ImportRef,
            });

            lstButtonParams.Add(new STParamsButton
            {
                m_ActButton = new Action(() => { ExportModifiedRef(m_Main.FormPCBADetails.PCBASelected); }),
                m_bEnable = true,
                m_iIndex = 16,
                m_strBtnText = "Export Modified Ref.",
                m_strToolTipText = "Export a XLS file containing all modified references of this BOM",
                m_icon = Properties.Resources.ExportRef,
            });

            lstButtonParams.Add(new STParamsButton
            {
                m_ActButton = new Action(() => { if(!ImportExtBom(m_Main.FormPCBADetails.PCBASelected))m_Main.FormPCBADetails.RefreshLists(); }),
                m_bEnable = true,
                m_iIndex = 17,
                m_strBtnText = "Import external BOM",
                m_strToolTipText = "Import an XLS file containing an external BOM with 2 columns format ('Ref. Des.' / 'PN' / 'NC')",
                m_icon = Properties.Resources.ImportExtBom,
            });
            return lstButtonParams;
        }


        /// <summary>
        /// Mouse actions for the BOM list of the details form: double-click opens the PN details of
        /// the selected part, control+double-click opens the modify dialog for the selected BOM ID.
        /// These are the same actions as buttons 6 and 13.
        /// </summary>
        public Tools.ActionSQlList InitActionSqlListBOM()
        {
            return new Tools.ActionSQlList()
            {
                m_ActDClickSqlList = new Action(() => { m_Main.m_ActTabPN.PNDetails(m_Main.FormPCBADetails.PartNumberSelected, m_Main.FormPCBADetails.m_SqlListBOM, true); }),
                m_ActDClickControlSqlList = new Action(() => { m_Main.m_ActBOMReference.ModifyReference(m_Main.FormPCBADetails.SelectedBOMID); })
            };
        }

        /// <summary>
        /// The PCBA list gets an ActionSQlList with no actions set.
        /// </summary>
        public Tools.ActionSQlList InitActionSqlListPCBA()
        {
            return new Tools.ActionSQlList();
        }
        #endregion
    }
}
