/*
 * Moves bill-of-materials data for one PCB assembly between the database and files. It builds
 * SM902 placement files from a placement text file, checking each line against the BOM. It imports
 * BOM rows from Excel in two ways, and exports the BOM to two Excel workbooks, each part followed
 * by the rows its export query returns. Each import and export operation opens a Windows file
 * dialog whose starting folder comes from the assembly's Path field through the RequestSimplifier,
 * with a fixed fallback folder, and writes a text log or report at the end. Database reads and
 * writes go through the shared ManageDataBase instance, with requests built by
 * MySQLRequestCreator. ExportBOM depends on CreateDataTableExcel and InitHeaderText to build one
 * small table per BOM row, while the two byte helpers stand alone.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Tools
{
    /// <summary>
    /// The only state is the database connection and a RequestSimplifier built on it, so one
    /// instance can serve several operations in turn. Each operation runs on the calling thread and
    /// shows its own dialogs and message boxes, so callers get an ErrorType back, or nothing, for
    /// the failures the code checks.
    /// </summary>
    public class ManageBOM
    {
        /// <summary>
        /// Connection used for every BOM, PartNumber and PCBAssembly request; the RequestSimplifier
        /// is created from the value it holds at construction time.
        /// </summary>
        public ManageDataBase m_ConnectedDataBase;
        /// <summary>
        /// Helper for single-value lookups (assembly fields, part-number existence and part-number
        /// fields) used by all the import and export methods.
        /// </summary>
        private RequestSimplifier m_RequestSimplifier;

        /// <summary>
        /// Both fields are built from the one database object passed in, so direct requests and
        /// simplifier lookups start from the same ManageDataBase.
        /// </summary>
        public ManageBOM(ManageDataBase x_DataBase)
        {
            m_ConnectedDataBase = x_DataBase;
            m_RequestSimplifier = new RequestSimplifier(m_ConnectedDataBase);
        }

        /// <summary>
        /// Reads a placement text file chosen by the user and keeps only the reference designators
        /// that match exactly one row of the filtered BOM for x_pcba. It replaces each kept line's
        /// part-number field with the BOM part number and writes four files under x_SM902Path: the
        /// full placement sorted by part number, a top-only file, a bottom-only file with mirrored
        /// coordinates, and a log. Any structural mismatch (header, duplicate reference, footprint,
        /// empty SC_PN, non-integer orientation) aborts with a message before any file is written.
        /// x_SM902Path is concatenated directly, so it must end with a path separator.
        /// </summary>
        public void ExportPlacement(string x_pcba, string x_SM902Path)
        {
            // Start folder for the dialog: the assembly's Path field, rewritten below to a sibling
            // Allegro folder when one can be found.
            string strDefaultPath = m_RequestSimplifier.DataPCBA(x_pcba, "Path");
            int indexC60;
            OpenFileDialog ofd;
            if (Directory.Exists(strDefaultPath))
            {
                // Looks for the last A60 segment first and falls back to C60 only when there is
                // none; e.g. '...\Board\C60\Rev' becomes '...\Board\Allegro'. Any missing folder
                // along the way falls back to the fixed folder.
                indexC60 = strDefaultPath.LastIndexOf("\\A60");
                if (indexC60 == -1)
                    indexC60 = strDefaultPath.LastIndexOf("\\C60");
                if (indexC60 != -1)
                {
                    strDefaultPath = strDefaultPath.Remove(indexC60) + "\\Allegro";
                    if (!Directory.Exists(strDefaultPath))
                        strDefaultPath = "V:\\EnCours";
                }
                else
                    strDefaultPath = "V:\\EnCours";
            }
            else
                strDefaultPath = "V:\\EnCours";

            // Only .txt placement files are offered; cancelling the dialog ends the method with
            // nothing created or written.
            ofd = new OpenFileDialog();
            ofd.InitialDirectory = strDefaultPath;
            ofd.Filter = "Placement Files|*.txt";
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                // The output folder is x_SM902Path plus the assembly name cut at its last
                // underscore, e.g. 'AB_03' gives folder 'AB' and then subfolder 'AB_03'. x_pcba
                // must contain an underscore, because Remove(-1) throws
                // ArgumentOutOfRangeException.
                string exportPath = x_SM902Path + x_pcba.Remove(x_pcba.LastIndexOf("_"));
                if (!Directory.Exists(exportPath))
                    Directory.CreateDirectory(exportPath);

                exportPath = exportPath + "\\" + x_pcba;
                if (!Directory.Exists(exportPath))
                    Directory.CreateDirectory(exportPath);

                // Base name shared by the four outputs; '.txt', '_Top.txt', '_Bottom.txt' and
                // '_Log.txt' are appended when writing.
                exportPath = exportPath + "\\" + x_pcba + "_SM902Place";

                StringBuilder sbData = new StringBuilder();
                // Keys are whole placement lines and values are their part numbers, so each file
                // can later be sorted by part number; Add throws if an identical line is added
                // twice to the same dictionary.
                Dictionary<string, string> dicPlaceFileEntries = new Dictionary<string, string>();
                Dictionary<string, string> dicTopPlaceFileEntries = new Dictionary<string, string>();
                Dictionary<string, string> dicBottomPlaceFileEntries = new Dictionary<string, string>();

                // An existing log file is taken as the sign of an earlier export; declining the
                // overwrite prompt returns before the placement file is read.
                if (File.Exists(exportPath + "_Log.txt"))
                {
                    if (MessageBox.Show("Placement file '" + exportPath + "' already exists, do you want to replace it ?",
                        "Placement Export", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                        return;
                }

                // The wait cursor is set here, which is why each early return below resets it with
                // DefaultCursor before showing its message.
                Utils.WaitCursor();       
                string[] allPlaceLines = File.ReadAllLines(ofd.FileName);
                // Filtered BOM for this assembly: rows flagged NoExport and rows whose Value is
                // TP, VIS or NC are left out, so such references later count as 'not found'
                // instead of failing the export.
                DataTable dtBOM = m_ConnectedDataBase.SendRequest(MySQLRequestCreator.SelectInTable("BOM", new string[] { "Part Number", "Part Reference", "PCB Footprint", "ALT_SYMBOLS", "Value", "SC_PN" },
                                                                                                   MySQLRequestCreator.CreateCondition("BOM", new string[] { "PCB=" + x_pcba, "NoExport=0", "Value=!TP", "Value=!VIS", "Value=!NC" })),
                                                                                            ManageDataBase.Access.Read);

                // The first two lines must match these header texts exactly; an empty file makes
                // allPlaceLines[0] throw IndexOutOfRangeException.
                if (allPlaceLines[0] != "VERSION = 2.0")
                {
                    Utils.DefaultCursor();
                    MessageBox.Show("Error: Placement Header Format error encountered while reading placement file", "Placement Export");
                    return;
                }

                if (allPlaceLines[1] != "UUNITS = MILLIMETERS")
                {
                    Utils.DefaultCursor();
                    MessageBox.Show("Error: Placement Unit Format error encountered while reading placement file", "Placement Export");
                    return;
                }

                // After the loop, nbExported equals nbTopExported plus nbBottomExported.
                // ncNotFound counts skipped references, and ncSC counts exported references whose
                // BOM Value is SC, a subset of nbExported.
                int nbExported = 0;
                int ncNotFound = 0;
                int ncSC = 0;
                int nbTopExported = 0;
                int nbBottomExported = 0;

                // The log header records the export time and the filtering and mirroring rules
                // applied in the loop.
                sbData.AppendLine(x_pcba + " SM902 Placement export on " + DateTime.Now.ToString());
                sbData.AppendLine("");
                sbData.AppendLine("BOM is read and filtered by removing all TP, VIS, NC and noExport, then checked with placement file");
                sbData.AppendLine("Bottom references are modified wrt X coordinates : X location is inverted and orientation is mirrored wrt X (0=>180, 180=>0)");
                sbData.AppendLine("");

                // Records start at index 5, and indexes 2 to 4 are not read. Each record is split
                // on '!', and the code uses field 0 as reference, 1 as X, 3 as orientation, 4 as
                // side, 5 as footprint and 6 as part number, so every record needs at least seven
                // fields.
                for (int indexPlace = 5; indexPlace < allPlaceLines.Length; indexPlace++)
                {
                    string[] strTabDataPlaceLine = allPlaceLines[indexPlace].Split('!');

                    // The reference is used as a LIKE pattern on the BOM's Part reference column.
                    // No match logs and skips the reference; more than one match aborts the whole
                    // export.
                    DataRow[] data = dtBOM.Select("`Part reference` LIKE '" + strTabDataPlaceLine[0] + "'");

                    if (data.Length == 0)
                    {
                        // The footprint is logged with its spaces removed so the skipped part can
                        // be identified in the log.
                        sbData.AppendLine(strTabDataPlaceLine[0] + " (" + strTabDataPlaceLine[5].Replace(" ", string.Empty) + ") not found in filtered BOM");
                        ncNotFound++; 
                        continue;
                    }

                    if (data.Length > 1)
                    // Repetition of the same reference
                    {
                        Utils.DefaultCursor();
                        // Line numbers in messages are one-based (indexPlace + 1), matching the
                        // count shown by a text editor.
                        MessageBox.Show(String.Format("Error: RefDes from placement file (line {0}) is found more than 1 in BOM", indexPlace + 1), "Placement Export");
                        return;
                    }

                    // Accepted footprints are the BOM PCB Footprint plus each ';'-separated
                    // ALT_SYMBOLS entry, all upper-cased. Entries are not trimmed, so 'A; B'
                    // yields ' B', which never equals the space-stripped placement value 'B'.
                    List<string> patternList = new List<string>();
                    patternList.Add(((string)data[0]["PCB Footprint"]).ToUpper());

                    string string_altsymbols = ((string)data[0]["ALT_SYMBOLS"]).ToUpper();
                    if (!String.IsNullOrEmpty(string_altsymbols))
                    {
                        string[] AltSymbolsArray = string_altsymbols.Split(';');
                        patternList.AddRange(AltSymbolsArray);
                    }

                    // The placement footprint is compared after removing spaces and tabs and
                    // upper-casing, e.g. ' soic8 ' matches BOM 'SOIC8'; any mismatch aborts.
                    if (!patternList.Contains(strTabDataPlaceLine[5].Replace(" ", string.Empty).Replace("\t", string.Empty).ToUpper()))
                    //footprint don't match, null reference entry in BOM or assgined footprint in BOM not used
                    {
                        Utils.DefaultCursor();
                        MessageBox.Show(String.Format("Error: PCB footprint/ALT_SYMBOLS from placement file (line {0}) differs from BOM", indexPlace + 1), "Placement Export");
                        return;
                    }

                    string strPN;
                    string value = data[0]["Value"].ToString();
                    // A Value of SC, in any case, takes its part number from SC_PN instead of Part
                    // Number and must have one; an empty SC_PN aborts.
                    if (value.ToUpper() == "SC")
                    {
                        strPN = data[0]["SC_PN"].ToString();
                        if (String.IsNullOrEmpty(strPN))
                        {
                            Utils.DefaultCursor();
                            MessageBox.Show(String.Format("Error: SC_PN replacement part is EMPTY from placement file (line {0}) differs from BOM", indexPlace + 1), "Placement Export");
                            return;
                        }
                        ncSC++;
                    }
                    else
                        strPN = data[0]["Part Number"].ToString();

                    // The part-number field is overwritten with a space followed by the part
                    // number; the other fields keep their original padding.
                    strTabDataPlaceLine[6] = " " + strPN;
                    // Side 'm', ignoring spaces and tabs, is treated as bottom; any other side
                    // value is written as top.
                    if (strTabDataPlaceLine[4].Replace(" ", string.Empty).Replace("\t", string.Empty) == "m")
                    {
                        // The bottom-file copy is built first, with side 't', negated X and
                        // mirrored orientation. The fields are then restored and the side set to
                        // 'b', so the main file keeps the original coordinates.
                        strTabDataPlaceLine[4] = "t";
                        string strRef = strTabDataPlaceLine[1];
                        string strOrient = strTabDataPlaceLine[3];
                        // Negates X while keeping the field width: '  12.5 ' becomes '-12.5 ', and
                        // PadLeft gives ' -12.5 '. An already negative ' -3.0 ' becomes '--3.0 ',
                        // and replacing '--' with two spaces yields '  3.0 '. PadLeft never
                        // truncates, so a longer result widens the field.
                        strTabDataPlaceLine[1] = "-" + strTabDataPlaceLine[1].Replace(" ", string.Empty) + " ";
                        strTabDataPlaceLine[1] = strTabDataPlaceLine[1].Replace("--", "  ");
                        strTabDataPlaceLine[1] = strTabDataPlaceLine[1].PadLeft(strRef.Length, ' ');
                        int pos;
                        // The orientation must parse as an integer once spaces are removed; e.g.
                        // '90.0' aborts the export.
                        if (!Int32.TryParse(strTabDataPlaceLine[3].Replace(" ", string.Empty), out pos))
                        {
                            Utils.DefaultCursor();
                            MessageBox.Show(String.Format("Error: Orientation is not an integer (line {0})", indexPlace + 1), "Placement Export");
                            return;
                        }
                        // Mirrors the angle as the log header states: 0 gives 540 % 360 = 180, 180
                        // gives 0, and 90 and 270 stay unchanged. Inputs from 0 to 540 land in
                        // 0..359, while larger inputs give negative results because C# % keeps the
                        // sign.
                        pos = (540 - pos) % 360;
                        // The new angle is right-aligned to the original field width, with one
                        // trailing space.
                        strTabDataPlaceLine[3] = ((pos.ToString() + " ").PadLeft(strOrient.Length, ' '));
                        // The transformed line is joined back with '!', so the bottom file keeps
                        // the same field layout as the input.
                        dicBottomPlaceFileEntries.Add(string.Join("!", strTabDataPlaceLine), strPN);
                        strTabDataPlaceLine[4] = "b";
                        strTabDataPlaceLine[1] = strRef;
                        strTabDataPlaceLine[3] = strOrient;
                        nbBottomExported++;
                    }
                    else
                    {
                        strTabDataPlaceLine[4] = "t";
                        dicTopPlaceFileEntries.Add(string.Join("!", strTabDataPlaceLine), strPN);
                        nbTopExported++;
                    }
                    // Every exported reference, top or bottom, also goes into the main dictionary
                    // with its original coordinates and side 't' or 'b'.
                    dicPlaceFileEntries.Add(string.Join("!", strTabDataPlaceLine), strPN);
                    nbExported++;
                }

                sbData.AppendLine("");
                // The total of records read equals ncNotFound plus nbExported, because each record
                // is either skipped, exported or ends the method.
                sbData.AppendLine(String.Format("{0} ref. des. found in placement file", allPlaceLines.Length - 5));
                sbData.AppendLine(String.Format("{0} ref. des. not found in filtered BOM and not exported", ncNotFound));
                sbData.AppendLine(String.Format("{0} short circuit ref. des. found in BOM and exported", ncSC));
                sbData.AppendLine(String.Format("=> {0} ref. des. found in BOM and exported in SM902 placement file", nbExported));
                sbData.AppendLine("");
                sbData.AppendLine(String.Format("{0} Top ref. des. exported in '_Top' file", nbTopExported));
                sbData.AppendLine(String.Format("{0} Bottom ref. des. exported in '_Bottom' file", nbBottomExported));

                // Place files are sorted with PN as key
                var sorted_place_entries = from entry in dicPlaceFileEntries orderby entry.Value select entry.Key;
                // Each output is ordered by part number with the default string comparer, so the
                // ordering follows the current culture.
                var sorted_top_place_entries = from entry in dicTopPlaceFileEntries orderby entry.Value select entry.Key;
                var sorted_bottom_place_entries = from entry in dicBottomPlaceFileEntries orderby entry.Value select entry.Key;

                // write main place file and log file
                File.WriteAllText(exportPath + "_Log.txt", sbData.ToString());
                // The log was written just before with the header and counters; all four files
                // overwrite any earlier export of the same name.
                File.WriteAllLines(exportPath + ".txt", sorted_place_entries);
                File.WriteAllLines(exportPath + "_Top.txt", sorted_top_place_entries);
                File.WriteAllLines(exportPath + "_Bottom.txt", sorted_bottom_place_entries);

                Utils.DefaultCursor();
                // The log opens automatically only when references were skipped, and the warning
                // count shown is ncNotFound.
                if (ncNotFound > 0)
                {
                    MessageBox.Show(String.Format("SM902 Placement file successfully written in '{0}' with {1} warnings (NoExport, NC...), check log file", exportPath, ncNotFound),
                        "Placement Export");
                    Utils.OpenFile(exportPath + "_Log.txt");
                }
                else
                    MessageBox.Show("SM902 Placement file successfully written in '" + exportPath + "' (no warning)", "Placement Export");
            }
        }

        /// <summary>
        /// Adds individual part references to the BOM of x_strPCB from an Excel sheet whose first
        /// three columns are 'Ref. Des.', 'PN' and 'NC', in that order. A row is inserted only if
        /// its PN exists in the database and its reference is not yet in this assembly's BOM; other
        /// rows become warnings, not aborts. Returns Error if the dialog is cancelled, Critical for
        /// an unreadable or malformed file, Warning when any row was skipped, and otherwise
        /// NoError.
        /// </summary>
        public ErrorType ImportExtBOM(string x_strPCB)
        {
            // Stays Error only when the user cancels the file dialog; every other path assigns or
            // returns its own result.
            ErrorType result = ErrorType.Error;
            string strFilename = "";
            string strLocalPath = "";
            StringBuilder strSB = new StringBuilder();
            List<string> strListErrors = new List<string>();
            bool excelError = false;
            DataTable dt = new DataTable();
            OpenFileDialog ofd = new OpenFileDialog();
            ManageExcel excelManager = new ManageExcel();

            strLocalPath = m_RequestSimplifier.DataPCBA(x_strPCB, "Path");
            // Unlike ExportPlacement, the assembly folder itself is the start folder when it
            // exists.
            if (!Directory.Exists(strLocalPath))
                strLocalPath = "V:\\EnCours";

            ofd.InitialDirectory = strLocalPath;
            ofd.Filter = "Excel Files|*.xls;*.xlsx;*.xlsm";
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                Utils.WaitCursor();

                strFilename = ofd.FileName;
                try
                {
                    // Close is called on both the success and the failure path, so the workbook is
                    // not left open by this method.
                    excelManager.Open(strFilename);
                    dt = excelManager.GetAllData();
                    excelManager.Close();
                }
                catch
                {
                    excelError = true;
                    excelManager.Close();
                    MessageBox.Show("Error reading Excel file", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Utils.DefaultCursor();
                    return ErrorType.Critical;
                }


                // At least three columns are required, and the loop below checks that the first
                // three names match exactly and in order; any extra columns are ignored.
                if (dt.Columns.Count < 3)
                {
                    MessageBox.Show("The 3 columns 'Ref. Des.', 'PN' and 'NC' doesn't exist");
                    Utils.DefaultCursor();
                    return ErrorType.Critical;
                }

                string[] strRefItems = new string[] {"Ref. Des.", "PN", "NC"};
                for (int i = 0; i < strRefItems.Length; i++)
                {
                    // Names are compared case-sensitively, and a single wrong name rejects the
                    // file.
                    excelError |= (dt.Columns[i].ColumnName != strRefItems[i]);
                }
                if (excelError)
                {
                    MessageBox.Show("The 3 columns 'Ref. Des.', 'PN' and 'NC' doesn't exist");
                    Utils.DefaultCursor();
                    return ErrorType.Critical;
                }

                int count = 0;
                // Row numbers in the messages are the zero-based DataTable row index, not the
                // spreadsheet row.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    bool error = false;
                    string strPn = "";
                    string strRef = "";
                    string strNC = "";
                    try
                    {
                        strPn = dt.Rows[i][1].ToString();
                    }
                    catch
                    {
                        strListErrors.Add(string.Format("The 'PN' does not exist in the BOM Import Excel file at Row #{0}", i));
                        error = true;
                    }
                    try
                    {
                        strRef = dt.Rows[i][0].ToString();
                    }
                    catch
                    {
                        strListErrors.Add(string.Format("The 'Ref. Des.' does not exist in the BOM Import Excel file at Row #{0}.", i));
                        error = true;
                    }
                    try
                    {
                        // A missing NC value leaves strNC empty, so the part's own Value is used.
                        strNC = dt.Rows[i][2].ToString();
                    }
                    catch
                    {	// Fichier CSV OU pas de NC
                    }

                    if (!error)
                    {
                        // An unknown PN skips the row with a warning and inserts nothing.
                        if (!m_RequestSimplifier.PNExist(strPn))
                            strListErrors.Add(string.Format("The PN '{0}' defined in the BOM Import Excel file for part reference '{1}' at Row #{2} does not exist in the DB. PN is skipped", strPn, strRef, i));
                        else
                        {
                            // Looks for the same Part Reference already in this assembly's BOM;
                            // any match skips the row, so references are not duplicated.
                            DataTable dtitem = m_ConnectedDataBase.SendRequest(MySQLRequestCreator.SelectInTable("BOM", new string[] { "Part Number", "Item Number", "Short Description" },
                                                                                                             MySQLRequestCreator.CreateCondition(new Condition[] { new Condition() { Table = "BOM", Restriction = "PCB=" + x_strPCB },
                                                                                                                                                     new Condition() { Table = "BOM", Restriction = "Part Reference=" + strRef } }, true)),
                                                                                        ManageDataBase.Access.Read);
                            if (dtitem.Rows.Count > 0)
                                strListErrors.Add(string.Format("The part reference '{0}' corresponding to the PN '{1}' already exists at row #{2}", strRef, strPn, i));
                            else
                            {
                                DataTable dtdata = m_ConnectedDataBase.SendRequest(MySQLRequestCreator.SelectInTable("PartNumber", new string[] { "Part Number", "Value", "Short Description", "PCB_Footprint", "ALT_SYMBOLS" },
                                                                                                                 MySQLRequestCreator.CreateCondition(new Condition[] { new Condition() { Table = "PartNumber", Restriction = "Part Number=" + strPn } }, true)),
                                                                                            ManageDataBase.Access.Read);
                                // Value becomes 'NC' only for an exact, case-sensitive 'NC' in the
                                // third column, and otherwise takes the PartNumber Value; this
                                // relies on the PartNumber query returning at least one row for
                                // the PN.
                                string strValue = (strNC == "NC" ? "NC" : dtdata.Rows[0]["Value"].ToString());
                                // The new row gets Quantity 1, Item Number 0 and NoExport 0, so
                                // ExportPlacement picks it up unless its Value is TP, VIS or NC.
                                // The description, footprint and ALT_SYMBOLS are copied from the
                                // PartNumber row.
                                m_ConnectedDataBase.SendRequest(MySQLRequestCreator.InsertInTable("BOM", new string[] { ("PCB=" + x_strPCB), "Item Number=0", String.Format("Quantity={0}", 1),
                                                                                     ("Value=" + strValue), String.Format("Short Description={0}", dtdata.Rows[0]["Short Description"]), ("Part Number=" + strPn),
                                                                                     ("Part Reference=" + strRef), "BOM ID=NULL", String.Format("PCB Footprint={0}", dtdata.Rows[0]["PCB_Footprint"]),
                                                                                     String.Format("ALT_SYMBOLS={0}", dtdata.Rows[0]["ALT_SYMBOLS"]),
                                                                                     "Comment=NULL", "NoExport=0", "Modified=0", "Added=0", "SC_PN=NULL" }), 
                                                                                     ManageDataBase.Access.Write);
                                // count tracks inserted rows only, and the report shows it next to
                                // the number of rows read.
                                count++;
                            }
                        }
                    }
                }

                // The assembly is marked imported with the current date whether or not rows were
                // skipped, even when no row was inserted.
                m_ConnectedDataBase.SendRequest(MySQLRequestCreator.UpdateTable("PCBAssembly", new string[] { "Import OK=1", "Date Import=" + Global.CurrentSQLDate },
                                                                                MySQLRequestCreator.CreateCondition("PCBAssembly", "PCB", x_strPCB)),
                                                ManageDataBase.Access.Read);

                strSB.AppendLine("* * * * * * * * * * * * * * * * * * * * * * * * * * *");
                strSB.AppendLine("*          IMPORT REPORT FOR BOM PN                 *");
                strSB.AppendLine("* * * * * * * * * * * * * * * * * * * * * * * * * * *");
                strSB.AppendLine("PCBA : " + x_strPCB);
                strSB.AppendLine("Date : " + Global.CurrentDateTime);
                strSB.AppendLine();
                strSB.AppendLine("Excel File import");
                strSB.AppendLine("File name : " + ofd.SafeFileName);
                strSB.AppendLine("Excel File import : OK");
                strSB.AppendLine(string.Format(" {0} records read", dt.Rows.Count));
                strSB.AppendLine();
                strSB.AppendLine(string.Format(" {0} records imported in database BOM", count));
                strSB.AppendLine();
                strSB.AppendLine(string.Format("Warnings detected : {0}", strListErrors.Count));
                strSB.AppendLine();
                for (int i = 0; i < strListErrors.Count; i++)
                {
                    strSB.AppendLine(strListErrors[i]);
                }
                strSB.AppendLine();
                if (strListErrors.Count == 0)
                    strSB.AppendLine("Import OK");
                else
                    strSB.AppendLine("Partial Import OK");


                // The report is written next to the chosen Excel file as BOM_IMPORT.txt and
                // overwrites any earlier report; ImportBOM uses the same name.
                strFilename = Path.GetDirectoryName(strFilename) + "\\BOM_IMPORT.txt";
                StreamWriter stream_writer_report = new StreamWriter(strFilename);
                stream_writer_report.Write(strSB.ToString());
                stream_writer_report.Close();

                bool open_file_report = false;
                if (strListErrors.Count > 0)
                {
                    // Any skipped row makes the result Warning; the report's counts show how many
                    // rows were still inserted.
                    result = ErrorType.Warning;
                    open_file_report = MessageBox.Show("Warning : Partial import of BOM\nMore details in the report with the path : " + strFilename + "\nOpen the report ?",
                                         "BOM Import",
                                         MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.Yes;
                }
                else
                {
                    result = ErrorType.NoError;
                    open_file_report = MessageBox.Show("Import OK\nMore details in the report with the path : " + strFilename + "\nOpen the report ?",
                                         "Warning",
                                         MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes;
                }

                if (open_file_report)
                {
                    try
                    {
                        // Only FileNotFoundException is caught here; any other exception from
                        // OpenFile propagates to the caller.
                        Utils.OpenFile(strFilename);
                    }
                    catch (System.IO.FileNotFoundException)
                    {
                        MessageBox.Show("'" + strFilename + "' File not found", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                Utils.DefaultCursor();
            }

            return result;
        }

        /// <summary>
        /// Imports a whole BOM for x_strPCB from an Excel sheet whose column names must all be BOM
        /// table fields, and validates every row before inserting any. Each Part Number must exist,
        /// configured fields (CheckInfoPN) are compared with the PartNumber table, and each
        /// CheckValues rule 'Field=Value' must hold. Rows are inserted in one request only when no
        /// error was counted; warnings and infos are reported but do not block. An unknown PN, a
        /// missing checked column or an unhandled error type returns Critical at once, without a
        /// report.
        /// </summary>
        public ErrorType ImportBOM(string x_strPCB, ImportBomParameters x_ParamsBOM)
        {
            // Returned unchanged only when the file dialog is cancelled; every other path assigns
            // Error, Warning or NoError, or returns Critical.
            ErrorType result = ErrorType.Error;
            string strFilename = "";
            string strLocalPath = "";
            StringBuilder strSB = new StringBuilder();
            string strWrongPN = "";
            int[] nbPN = null;
            int nbErrors = 0;
            int nbWarnings = 0;
            int nbInfo = 0;
            List<string> strListErrors = new List<string>();
            // One message list per CheckValues rule, so the report can group failures under each
            // rule.
            List<string>[] listCountingValues = new List<string>[x_ParamsBOM.CheckValues.Length];
            for (int i = 0; i < listCountingValues.Length; i++)
            {
                listCountingValues[i] = new List<string>();
            }

            List<string> stringListAllValues = new List<string>();
            // Flattens CountValues, e.g. {'TP|VIS', 'NC'} gives TP, VIS and NC; rows with these
            // values are exempt from the PartNumber field checks.
            for (int i = 0; i < x_ParamsBOM.CountValues.Length; i++)
            {
                if (x_ParamsBOM.CountValues[i].Contains('|'))
                    stringListAllValues.AddRange(x_ParamsBOM.CountValues[i].Split('|'));
                else
                    stringListAllValues.Add(x_ParamsBOM.CountValues[i]);
            }

            string strCurrentPN = "";
            // Set when the Excel read fails or when any column name is not a BOM field; either
            // case counts as one error and blocks the import.
            bool excelError = false;
            DataTable dt = new DataTable();
            OpenFileDialog ofd = new OpenFileDialog();
            ManageExcel excelManager = new ManageExcel();

            strLocalPath = m_RequestSimplifier.DataPCBA(x_strPCB, "Path");
            if (!Directory.Exists(strLocalPath))
                strLocalPath = "V:\\EnCours";

            ofd.InitialDirectory = strLocalPath;
            ofd.Filter = "Excel Files|*.xls;*.xlsx;*.xlsm";
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                Utils.WaitCursor();

                strFilename = ofd.FileName;
                try
                {
                    excelManager.Open(strFilename);
                    dt = excelManager.GetAllData();
                    excelManager.Close();
                }
                catch
                {
                    excelError = true;
                    excelManager.Close();
                    // After a read failure dt stays an empty table, so the column check adds
                    // nothing and the report shows zero records.
                    MessageBox.Show("Error reading Excel file", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    // Every sheet column must exist in the BOM table, since the whole DataTable is
                    // later passed to InsertInTable.
                    excelError |= !m_ConnectedDataBase.FieldExist("BOM", dt.Columns[i].ColumnName);
                }
                if (excelError)
                {
                    nbErrors++;
                }
                else
                {
                    // Add Default PCB
                    dt.Columns.Add("PCB");
                    // A PCB column holding x_strPCB is added to every row so the inserted rows
                    // belong to this assembly; a sheet that already has a PCB column makes
                    // Columns.Add throw DuplicateNameException.
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        dt.Rows[i]["PCB"] = x_strPCB;

                        try
                        {
                            // A missing Part Number column is caught on the first row and aborts
                            // the whole import.
                            strCurrentPN = dt.Rows[i]["Part Number"].ToString();
                        }
                        catch
                        {
                            MessageBox.Show("The Column 'PartN Number' does not exist in the BOM Import Excel file. BOM cannot be imported");
                            Utils.DefaultCursor();
                            return ErrorType.Critical;
                        }

                        // Unlike ImportExtBOM, one unknown PN aborts the import instead of
                        // skipping the row.
                        if (!m_RequestSimplifier.PNExist(strCurrentPN))
                        {
                            MessageBox.Show("The PN '" + strCurrentPN + "' defined in the BOM Import Excel file does not exist in the DB. BOM cannot be imported");
                            Utils.DefaultCursor();
                            return ErrorType.Critical;
                        }

                        // Ignore counting the values
                        if (!stringListAllValues.Contains(dt.Rows[i]["Value"].ToString()))
                        {
                            // Each CheckInfoPN entry compares an Excel column (BOMFieldName) with
                            // a PartNumber field (PNFieldName), both upper-cased. The exemption
                            // test on Value just above is case-sensitive, while the counting
                            // further down ignores case.
                            foreach (CheckInfoPN infoPN in x_ParamsBOM.CheckInfoPN)
                            {
                                if (dt.Columns.Contains(infoPN.BOMFieldName))
                                {
                                    string excel_field_data = dt.Rows[i][infoPN.BOMFieldName].ToString().ToUpper();
                                    string db_field_data = m_RequestSimplifier.DataPartNumber(strCurrentPN, infoPN.PNFieldName).ToUpper();
                                    if (excel_field_data != db_field_data)
                                    {
                                        // With CheckContain, a difference counts only as an Info
                                        // when the DB text contains the Excel text, e.g. Excel
                                        // '10K' and DB '10K 1%'; an empty Excel value is always
                                        // contained, so it is always just an Info.
                                        if (infoPN.CheckContain)
                                        {
                                            if (!db_field_data.Contains(excel_field_data))
                                            {
                                                strListErrors.Add(string.Format("{0} : the Part number {1} with value {2} ", infoPN.TErrorBOM, strCurrentPN, dt.Rows[i]["Value"])
                                                                + string.Format("and Part reference {0} doesn't contain the {1} ", dt.Rows[i]["Part Reference"], infoPN.BOMFieldName)
                                                                + "(" + excel_field_data + ") present in DB PartNumber table (" + db_field_data + ")");
                                                // The entry's TErrorBOM sets the weight: NoError
                                                // only records the message, Warning and Error
                                                // increment their counters, and any other ErrorType
                                                // aborts the import as Critical.
                                                switch (infoPN.TErrorBOM)
                                                {
                                                    case ErrorType.NoError:
                                                        break;
                                                    case ErrorType.Warning:
                                                        nbWarnings++;
                                                        break;
                                                    case ErrorType.Error:
                                                        nbErrors++;
                                                        break;
                                                    default:
                                                        MessageBox.Show("Error is defined in Parameters.Json for " + infoPN.BOMFieldName
                                                            + " but is not processed in the code. BOM cannot be imported");
                                                        Utils.DefaultCursor();
                                                        return ErrorType.Critical;
                                                }
                                            }
                                            else
                                            {
                                                strListErrors.Add(string.Format("Info : the Part number {0} with value {1} ", strCurrentPN, dt.Rows[i]["Value"])
                                                                + string.Format("and Part reference {0} is different but contains the {1} ", dt.Rows[i]["Part Reference"], infoPN.BOMFieldName)
                                                                + "(" + excel_field_data + ") present in DB PartNumber table (" + db_field_data + ")");
                                                nbInfo++;
                                            }
                                        }
                                        else
                                        {
                                            // Without CheckContain any difference is a mismatch,
                                            // weighted by TErrorBOM in the same way.
                                            strListErrors.Add(string.Format("{0} : the Part number {1} with value {2} ", infoPN.TErrorBOM, strCurrentPN, dt.Rows[i]["Value"])
                                                            + string.Format("and Part reference {0} has not the same {1}", dt.Rows[i]["Part Reference"], infoPN.BOMFieldName)
                                                            + "(" + excel_field_data + ") than in DB PartNumber table (" + db_field_data + ")");

                                            switch (infoPN.TErrorBOM)
                                            {
                                                case ErrorType.NoError:
                                                    break;
                                                case ErrorType.Warning:
                                                    nbWarnings++;
                                                    break;
                                                case ErrorType.Error:
                                                    nbErrors++;
                                                    break;
                                                default:
                                                    MessageBox.Show("Error is defined in Parameters.Json for " + infoPN.BOMFieldName
                                                        + " but is not processed in the code. BOM cannot be imported");
                                                    Utils.DefaultCursor();
                                                    return ErrorType.Critical;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Configured columns are mandatory; the abort happens on the
                                    // first row whose Value is not exempt.
                                    MessageBox.Show("The field " + infoPN.BOMFieldName + " is not present in the BOM Import Excel file. BOM cannot be imported");
                                    Utils.DefaultCursor();
                                    return ErrorType.Critical;
                                }
                            }
                        }

                        // Each rule is split on '=', e.g. 'NoExport=0' flags any row whose
                        // NoExport text is not exactly '0'. Rules apply to every row, exempt
                        // values included. A field absent from the sheet makes the row indexer
                        // throw ArgumentException, which is not caught here.
                        for (int j = 0; j < x_ParamsBOM.CheckValues.Length; j++)
                        {
                            if (dt.Rows[i][x_ParamsBOM.CheckValues[j].Split('=')[0]].ToString() != x_ParamsBOM.CheckValues[j].Split('=')[1])
                            {
                                listCountingValues[j].Add(string.Format("Error : the Part number {0} with value {1} ", strCurrentPN, dt.Rows[i]["Value"])
                                                       + string.Format("and Part reference {0} has not {1} but", dt.Rows[i]["Part Reference"], x_ParamsBOM.CheckValues[j])
                                                       + string.Format(" {0}={1}", x_ParamsBOM.CheckValues[j].Split('=')[0], dt.Rows[i][x_ParamsBOM.CheckValues[j].Split('=')[0]]));
                                nbErrors++;
                            }
                        }
                    }

                    strWrongPN = strWrongPN.TrimEnd('\\');
                    // Counts rows per CountValues entry, ignoring case; e.g. 'TP|VIS' counts rows
                    // whose Value is TP or VIS. nbPN stays null when the sheet was rejected, and
                    // the report handles that case.
                    nbPN = new int[x_ParamsBOM.CountValues.Length];
                    for (int l_i = 0; l_i < nbPN.Length; l_i++)
                    {
                        nbPN[l_i] = (from l_dataRow in dt.AsEnumerable() 
                                     where x_ParamsBOM.CountValues[l_i].Split('|').Contains(l_dataRow.Field<string>("Value"), StringComparer.OrdinalIgnoreCase) 
                                    select l_dataRow).Count();
                    }


                    // Only an error-free validation inserts the rows; the log entry, the insert
                    // and the Import OK flag all happen together here.
                    if (nbErrors == 0)
                    {
                        ManageLog.SetLog("Import BOM references", new string[] { "PCBA:" + x_strPCB, "File:" + strFilename, string.Format("XLS Records read:{0}", dt.Rows.Count) });

                        // All rows go in one InsertInTable request built from dt, including the
                        // added PCB column.
                        m_ConnectedDataBase.SendRequest(MySQLRequestCreator.InsertInTable("BOM", dt), ManageDataBase.Access.Read);

                        m_ConnectedDataBase.SendRequest(MySQLRequestCreator.UpdateTable("PCBAssembly", new string[] { "Import OK=1", "Date Import=" + Global.CurrentSQLDate },
                                                                                        MySQLRequestCreator.CreateCondition("PCBAssembly", "PCB", x_strPCB)),
                                                        ManageDataBase.Access.Read);
                    }
                    else
                    {
                        // Any error clears the assembly's import flag and date, so a failed
                        // attempt also overwrites an earlier successful status.
                        m_ConnectedDataBase.SendRequest(MySQLRequestCreator.UpdateTable("PCBAssembly", new string[] { "Import OK=0", "Date Import=NULL" },
                                                                                        MySQLRequestCreator.CreateCondition("PCBAssembly", "PCB", x_strPCB)),
                                                        ManageDataBase.Access.Read);
                    }
                }

                // generate report
                strSB.AppendLine("* * * * * * * * * * * * * * * * * * * * * * * * * * *");
                strSB.AppendLine("*          IMPORT REPORT FOR BOM PN                 *");
                strSB.AppendLine("* * * * * * * * * * * * * * * * * * * * * * * * * * *");
                strSB.AppendLine("PCBA : " + x_strPCB);
                strSB.AppendLine("Date : " + Global.CurrentDateTime);
                strSB.AppendLine();
                strSB.AppendLine("Excel File import");
                strSB.AppendLine("File name : " + ofd.SafeFileName);
                strSB.AppendLine("Excel File import : " + (excelError ? "Something wrong happened while reading the Excel file (check the column name)" : "OK"));
                strSB.AppendLine();
                strSB.AppendLine("-- PN test according to DB --");
                strSB.AppendLine("PN test according to DB : " + (strWrongPN == "" ? "OK" : string.Format("{0} wrong PN deleted : ", strWrongPN.Split('\\').Length) + strWrongPN));
                strSB.AppendLine(string.Format(" {0} records read", dt.Rows.Count));
                strSB.AppendLine();

                strSB.AppendLine("-- Value test according to DB --");
                strSB.AppendLine("Value test according to DB : Done");
                strSB.AppendLine(string.Format(" {0} records read", dt.Rows.Count));
                for (int i = 0; i < strListErrors.Count; i++)
                {
                    strSB.AppendLine(strListErrors[i]);
                }


                for (int i = 0; i < x_ParamsBOM.CountValues.Length; i++)
                {
                    // Shows 0 for each count when validation never ran; alternatives are printed
                    // joined by a backslash, e.g. 'TP|VIS' appears as 'TP\VIS'.
                    strSB.AppendLine(string.Format(" {0} {1} read", (nbPN == null ? 0 : nbPN[i]), x_ParamsBOM.CountValues[i].Replace('|','\\')));
                }

                // One report section per rule, listing the rows collected for that rule during
                // validation.
                for (int i = 0; i < x_ParamsBOM.CheckValues.Length; i++)
                {
                    strSB.AppendLine();
                    strSB.AppendLine("-- " + x_ParamsBOM.CheckValues[i].Split('=')[0] + " test according to the rule " + x_ParamsBOM.CheckValues[i] + " --");
                    strSB.AppendLine(x_ParamsBOM.CheckValues[i].Split('=')[0] + " test according to the rule " + x_ParamsBOM.CheckValues[i] + " : Done");
                    strSB.AppendLine(string.Format(" {0} records read", dt.Rows.Count));
                    for (int j = 0; j < listCountingValues[i].Count; j++)
                    {
                        strSB.AppendLine(listCountingValues[i][j]);
                    }
                }
                strSB.AppendLine();
                // The import status depends on nbErrors alone; warnings and infos are only
                // counted.
                if (nbErrors <= 0)
                    strSB.AppendLine("Import OK");
                else
                    strSB.AppendLine("Import failed");
                strSB.AppendLine(string.Format("{0} Info{1}", nbInfo, (nbInfo > 1 ? "s" : "")));
                strSB.AppendLine(string.Format("{0} Warning{1}", nbWarnings, (nbWarnings > 1 ? "s" : "")));
                strSB.AppendLine(string.Format("{0} Error{1}", nbErrors, (nbErrors > 1 ? "s" : "")));


                // The report sits next to the source workbook, overwrites any earlier
                // BOM_IMPORT.txt, and is written even when nothing was imported.
                strFilename = Path.GetDirectoryName(strFilename) + "\\BOM_IMPORT.txt";
                StreamWriter stream_writer_report = new StreamWriter(strFilename);
                stream_writer_report.Write(strSB.ToString());
                stream_writer_report.Close();

                bool open_file_report = false;
                // Result priority is Error over Warning over NoError, which matches whether the
                // rows were inserted.
                if (nbErrors > 0)
                {
                    result = ErrorType.Error;
                    open_file_report = MessageBox.Show("Error can't import BOM\nMore details in the report with the path : " + strFilename + "\nOpen the report ?",
                                         "BOM Import",
                                         MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.Yes;
                }                
                else if (nbWarnings > 0)
                {
                    result = ErrorType.Warning;
                    open_file_report = MessageBox.Show(string.Format("Import OK with {0} Warning{1}\nMore details in the report with the path : {2}\nOpen the report ?", nbWarnings, (nbWarnings > 1 ? "s" : ""), strFilename),
                                         "BOM Import",
                                         MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes;
                }
                else
                {
                    result = ErrorType.NoError;
                    open_file_report = MessageBox.Show(string.Format("Import OK ({0} Infos)\nMore details in the report with the path : {1}\nOpen the report ?", nbInfo, strFilename),
                                         "BOM Import",
                                         MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes;
                }

                if (open_file_report)
                {
                    try
                    {
                        Utils.OpenFile(strFilename);
                    }
                    catch (System.IO.FileNotFoundException)
                    {
                        MessageBox.Show("'" + strFilename + "' File not found", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                Utils.DefaultCursor();
            }

            return result;
        }

        /// <summary>
        /// Writes two Excel workbooks for x_strPCB from x_BOMTable: '&lt;name&gt;.xls' laid out by
        /// x_Params and '&lt;name&gt;_ASSEMBLY.xls' laid out by x_ParamsAssembly, then a
        /// BOM_Export.txt report in the same folder. Each BOM row becomes a block of its own row
        /// plus the rows CreateDataTableExcel fetches, which the report counts as MPNs. A failure
        /// in either workbook or the report sets Error, but the remaining steps still run. Returns
        /// NoError if the user cancels the save dialog.
        /// </summary>
        public ErrorType ExportBOM(string x_strPCB, DataTable x_BOMTable, ExportExcel x_Params, ExportExcel x_ParamsAssembly)
        {
            string strFilename = "";
            string[,] strTitleText = x_Params.TitleText;
            SaveFileDialog sfd = new SaveFileDialog();
            ManageExcel excelManager = new ManageExcel();
            FileStream file_stream = null;
            List<Condition> list_cdt = new List<Condition>();
            DataTable[] dt = null;
            StringBuilder strSB = new StringBuilder();
            int nbPN = 0;
            int nbNoMPN = 0;
            string strErrorText = "";
            ErrorType result = ErrorType.NoError;

            // Title cells containing '$' are replaced by the assembly field named after the
            // leading '$' is stripped, e.g. '$Name' becomes DataPCBA(x_strPCB, "Name"); the same
            // resolved titles serve both workbooks.
            for (int i = 0; i < strTitleText.GetLength(1); i++)
            {
                for (int j = 0; j < strTitleText.GetLength(0); j++)
                {
                    if (strTitleText[j, i].Contains('$'))
						strTitleText[j, i] = m_RequestSimplifier.DataPCBA(x_strPCB,strTitleText[j, i].TrimStart('$'));
                }
            }

            sfd.FileName = x_strPCB + "_C70";
            sfd.Filter = "Excel Files|*.xls;*.xlsx;*.xlsm|All files|*.*";
            string strPCBPath = m_RequestSimplifier.DataPCBA(x_strPCB, "Path");
            sfd.InitialDirectory = Directory.Exists(strPCBPath) ? strPCBPath : "V:\\EnCours";
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                // The extension is dropped, so '.xls' is used whatever extension the user chose.
                strFilename = Path.GetDirectoryName(sfd.FileName) + "\\" + Path.GetFileNameWithoutExtension(sfd.FileName);

                // C70 excel creation
                try
                {
                    // Delete old doc
                    file_stream = File.Create(strFilename + ".xls");
                    // File.Create empties any existing workbook before it is reopened for writing;
                    // a file locked by another program fails here and is reported as 'can't
                    // create'.
                    file_stream.Close();

                    try
                    {
                        // dt keeps the first workbook's blocks, and the report counts below use
                        // only these, not the assembly workbook's blocks.
                        dt = CreateDataTableExcel(x_BOMTable, x_Params, x_strPCB);
                        excelManager.Open(strFilename + ".xls");
                        // The PDF header and footer texts get $CurrentPCB replaced by the assembly
                        // name.
                        excelManager.WriteDataTable(dt, strFilename + ".xls", x_Params.WidthColumn,
                                                    strTitleText, x_Params.StyleTitle, InitHeaderText(x_Params),
                                                    x_Params.StyleHeader, x_Params.StyleHeaderTable, true, x_Params.RightHeaderPDF.Replace("$CurrentPCB", x_strPCB),
                                                    x_Params.LeftHeaderPDF.Replace("$CurrentPCB", x_strPCB), x_Params.RightFooterPDF.Replace("$CurrentPCB", x_strPCB), x_Params.LeftFooterPDF.Replace("$CurrentPCB", x_strPCB));
                        excelManager.Close();
                    }
                    catch
                    {
                        MessageBox.Show("Can't write in the excel file\nCheck if it's not already open", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        result = ErrorType.Error;
                        excelManager.Close();
                    }
                }
                catch
                {
                    if (file_stream != null)
                        file_stream.Close();
                    MessageBox.Show("Can't create the excel file\nCheck if it's not already open", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    result = ErrorType.Error;
                }

                // C70 ASSEMBLY
                strFilename += "_ASSEMBLY.xls";
                try
                {
                    // Delete old doc
                    file_stream = File.Create(strFilename);
                    // The same truncate-then-write sequence for the assembly workbook, named
                    // '<name>_ASSEMBLY.xls'.
                    file_stream.Close();

                    try
                    {
                        excelManager.Open(strFilename);
                        // Column layout, widths and styles come from x_ParamsAssembly, while the
                        // title text and the PDF header and footer come from x_Params.
                        excelManager.WriteDataTable(CreateDataTableExcel(x_BOMTable, x_ParamsAssembly, x_strPCB), strFilename, x_ParamsAssembly.WidthColumn,
                                                    strTitleText, x_ParamsAssembly.StyleTitle, InitHeaderText(x_ParamsAssembly),
                                                    x_ParamsAssembly.StyleHeader, x_ParamsAssembly.StyleHeaderTable, true, x_Params.RightHeaderPDF.Replace("$CurrentPCB", x_strPCB),
                                                    x_Params.LeftHeaderPDF.Replace("$CurrentPCB", x_strPCB), x_Params.RightFooterPDF.Replace("$CurrentPCB", x_strPCB), x_Params.LeftFooterPDF.Replace("$CurrentPCB", x_strPCB));
                        excelManager.Close();
                    }
                    catch
                    {
                        MessageBox.Show("Can't write in the excel file\nCheck if it's not already open", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        result = ErrorType.Error;
                        excelManager.Close();
                    }
                }
                catch
                {
                    if (file_stream != null)
                        file_stream.Close();
                    MessageBox.Show("Can't create the excel file\nCheck if it's not already open", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    result = ErrorType.Error;
                }
                
                // Generate report
                strSB.AppendLine("* * * * * * * * * * * * * * * * * * * * * * * * * * *");
                strSB.AppendLine("*          EXPORT REPORT FOR BOM PN /MPN            *");
                strSB.AppendLine("* * * * * * * * * * * * * * * * * * * * * * * * * * *");
                strSB.AppendLine("PCBA : " + x_strPCB);
                strSB.AppendLine("Date : " + Global.CurrentDateTime);
                strSB.AppendLine();
                strSB.AppendLine("Construct temporary compressed BOM");
                if (dt != null)
                {
                    for (int i = 0; i < dt.Length; i++)
                    {
                        // Sums the 'PN Qty' of each block's first row to get the number of part
                        // references; blocks without that column or without rows add nothing.
                        if (dt[i].Columns.Contains("PN Qty") && dt[i].Rows.Count > 0)
                            nbPN += Utils.StringToInt(dt[i].Rows[0]["PN Qty"].ToString());
                    }
                }
                strSB.AppendLine(string.Format(" {0} Part references read", nbPN));
                strSB.AppendLine(string.Format(" {0} different Part Number", (dt == null ? 0 : dt.Length)));
                // Lists the fixed BOM-table filters from x_Params; restrictions with '$'
                // placeholders are left out.
                for (int i = 0; i < x_Params.BOMTable.Conditions.Length; i++)
                {
                    if (!x_Params.BOMTable.Conditions[i].Restriction.Contains('$') && x_Params.BOMTable.Conditions[i].Table == "BOM")
                        strSB.AppendLine(" With " + x_Params.BOMTable.Conditions[i].Restriction + " in the BOM table");
                }
                strSB.AppendLine();
                strSB.AppendLine("Construct temporary BOM PN/MPN");
                if (dt != null)
                {
                    for (int i = 0; i < dt.Length; i++)
                    {
                        strErrorText = "";

                        if (strErrorText == "")
                        {
                            // Each block line shows the item index, its part number and the number
                            // of extra rows; a leading '!' marks a block with none.
                            strSB.AppendLine(string.Format(" {0}Item :{1}, PN : ", (dt[i].Rows.Count == 1 ? "!" : ""), i)
                                + string.Format("{0}, MPN added :  {1}", dt[i].Rows[0]["Part Number"], dt[i].Rows.Count - 1));
                            // A block with only its BOM row counts as a PN without MPN unless it
                            // is 'Not Mounted'. It lowers NoError to Warning but never replaces an
                            // Error.
                            if (dt[i].Rows.Count == 1 && dt[i].Rows[0]["Part Number"].ToString() != "Not Mounted")
                            {
                                nbNoMPN++;
                                if (result != ErrorType.Error)
                                {
                                    result = ErrorType.Warning;
                                }
                            }
                        }
                        else
                            strSB.AppendLine(strErrorText);
                    }
                }
                strSB.AppendLine();
                strSB.AppendLine("------------------------------------------------------------------------------");

                // The report wording follows result, so a Warning still reads as written OK.
                if (result == ErrorType.Error)
                {
                    strSB.AppendLine("Can't write in Excel File");
                    strSB.AppendLine("Exportation failed");
                }
                else
                {
                    strSB.AppendLine("Write to Excel File OK");
                    strSB.AppendLine(string.Format("Exportation OK with {0} PN{1} without MPNs", nbNoMPN, (nbNoMPN > 1 ? "s" : "")));
                }


                // strFilename ends in '_ASSEMBLY.xls' here, so the report lands in the folder
                // chosen in the save dialog.
                strFilename = Path.GetDirectoryName(strFilename) + "\\BOM_Export.txt";
                StreamWriter stream_writer_report = null;
                try
                {
                    stream_writer_report = new StreamWriter(strFilename);
                    stream_writer_report.Write(strSB.ToString());
                    stream_writer_report.Close();
                }
                catch
                {
                    MessageBox.Show("Error while writting the report\nCheck path access permission\nCheck if the file already exist", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    result = ErrorType.Error;
                    if (stream_writer_report != null)
                        stream_writer_report.Close();
                    if (file_stream != null)
                        file_stream.Close();
                }
                bool openReport = false;
                // Error has no case, so the earlier error message boxes are the only notice and
                // the report is not offered.
                switch (result)
                {
                    case ErrorType.NoError:
                        openReport = MessageBox.Show("Exportation OK.\nDo you want to open the report file\n" + strFilename + " ?", "ExportBOM",
                            MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes;
                        break;
                    case ErrorType.Warning:
                        openReport = MessageBox.Show(string.Format("Exportation OK with {0} PN{1}", nbNoMPN, (nbNoMPN > 1 ? "s" : "")) + " without MPN(s)\nDo you want to open the report file\n" + strFilename + " ?", "ExportBOM",
                            MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes;
                        break;
                }

                if (openReport)
                {
                    try
                    {
                        Utils.OpenFile(strFilename);
                    }
                    catch (System.IO.FileNotFoundException)
                    {
                        MessageBox.Show("File not found", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Builds the column headers for one export: 'ID' first, then one header per table from
        /// BOMTable and TableToExport after ManageDataTable orders them. Each header is the first
        /// column's Alias, or its Field when there is no Alias, with any leading '$' removed. The
        /// array always has one more entry than the table count. The names serve both as the
        /// columns of each block and as the lookup keys into the BOM data.
        /// </summary>
        private string[] InitHeaderText(ExportExcel x_Params)
        {
            Table[] tables;
            string[] Headers;
            List<Table> Lst_tables = new List<Table>();

            Lst_tables.AddRange(x_Params.BOMTable.Tables);
            Lst_tables.AddRange(x_Params.TableToExport.Tables);

            tables = ManageDataTable.OrdereringTable(ManageDataTable.InitDictionnary(Lst_tables.ToArray()));
            Headers = new string[tables.Length + 1];
            Headers[0] = "ID";
            for (int i = 0; i < tables.Length; i++)
            {
                // Only the first column of each table supplies a header; e.g. Field '$Value' with
                // no Alias gives 'Value'.
                Headers[i + 1] = (tables[i].Columns[0].Alias == null ? tables[i].Columns[0].Field : tables[i].Columns[0].Alias).TrimStart('$');
            }
            return Headers;
        }

        /// <summary>
        /// Turns each row of x_FullDataTable into its own DataTable using the headers from
        /// InitHeaderText. The first row is copied from the BOM row for headers that exist there,
        /// followed by the rows the TableToExport query returns for that row's Part Number. IDs run
        /// consecutively across all blocks of one call. A 'Part Number' column is needed when any
        /// condition uses $CurrentPN.
        /// </summary>
        public DataTable[] CreateDataTableExcel(DataTable x_FullDataTable, ExportExcel x_Params, string x_strPCB)
        {
            List<DataTable> l_TablesToReturn = new List<DataTable>();
            DataTable l_TableToSend;
            string[] Tab_Title = InitHeaderText(x_Params);
            List<Condition> list_cdt = new List<Condition>();

            int ID = 1;
            for (int i = 0; i < x_FullDataTable.Rows.Count; i++)
            {
                //copies the lines of one row to another 
                l_TableToSend = new DataTable();
                // Columns added by name only are string-typed, so the copied values are stored as
                // text.
                for (int j = 0; j < Tab_Title.Length; j++)
                {
                    l_TableToSend.Columns.Add(Tab_Title[j]);
                }
                l_TableToSend.Rows.Add();
                for (int j = 0; j < Tab_Title.Length; j++)
                {
                    // Headers missing from the BOM data, such as those that come only from the
                    // export query, stay empty in the first row.
                    if (x_FullDataTable.Columns.Contains(Tab_Title[j]))
                    {
                        l_TableToSend.Rows[0][Tab_Title[j]] = x_FullDataTable.Rows[i][Tab_Title[j]];
                    }
                }

                // Conditions are rebuilt for every row: $CurrentPN becomes this row's Part Number,
                // and the other conditions are reused unchanged.
                list_cdt.Clear();
                for (int j = 0; j < x_Params.TableToExport.Conditions.Length; j++)
                {
                    if (x_Params.TableToExport.Conditions[j].Restriction.Contains("$CurrentPN"))
                    {
                        list_cdt.Add(new Condition()
                        {
                            Table = x_Params.TableToExport.Conditions[j].Table,
                            Restriction = x_Params.TableToExport.Conditions[j].Restriction.Replace("$CurrentPN", x_FullDataTable.Rows[i]["Part Number"].ToString())
                        });
                    }
                    else
                    {
                        list_cdt.Add(x_Params.TableToExport.Conditions[j]);
                    }
                }

                // Fetches the extra rows for this part from the TableToExport tables, joined
                // through its Associations.
                dynamic l_TestOfOurLord = m_ConnectedDataBase.SendRequest(MySQLRequestCreator.SelectInMultitable(x_Params.TableToExport.Tables, x_Params.TableToExport.Associations, list_cdt.ToArray()), ManageDataBase.Access.Read);

                // Without a primary key, Merge appends the fetched rows after the BOM row, and
                // MissingSchemaAction.Ignore drops any fetched column not among the headers.
                l_TableToSend.Merge(l_TestOfOurLord, true, MissingSchemaAction.Ignore);
                // ****************************************Insert ID******************************************
                for (int j = 0; j < l_TableToSend.Rows.Count; j++)
                {
                    // Numbering continues across blocks; e.g. a first part with two extra rows
                    // takes IDs 1 to 3, and the next block starts at 4.
                    l_TableToSend.Rows[j]["ID"] = ID;
                    ID++;
                }
                l_TablesToReturn.Add(l_TableToSend);
            }
            return l_TablesToReturn.ToArray();
        }

        /// <summary>
        /// Encodes the text as ASCII and appends the newline bytes, e.g. 'OK' gives 79, 75, 13, 10
        /// on Windows; characters outside ASCII become '?'.
        /// </summary>
        public static byte[] NewLineToByte(string x_strDataTaConvert)
        {
            List<byte> ByteList = new List<byte>();
            ByteList.AddRange(Encoding.ASCII.GetBytes(x_strDataTaConvert));
            ByteList.AddRange(NewLineToByte());
            return ByteList.ToArray();
        }

        /// <summary>
        /// The bytes of Environment.NewLine in ASCII, which are 13 and 10 on Windows.
        /// </summary>
        public static byte[] NewLineToByte()
        {
            return Encoding.ASCII.GetBytes(Environment.NewLine);
        }
    }
}
