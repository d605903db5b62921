/*
 * Wraps the application's recurring database lookups and updates behind short methods keyed by
 * case, part number, PCB, MPN, BOM, MFG order and DN values. Each query is assembled as SQL text
 * by MySQLRequestCreator, run through the ManageDataBase given to the constructor, and the
 * returned DataTable is reduced to a string, number, array or flag. Single-value lookups read only
 * the first row and fall back to an empty string, null, 0 or -1 when nothing matches. A few
 * methods only return SQL text for the caller to run, and some combine query results with files
 * found on disk.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Tools.CustomMessage;

namespace Tools
{
    #region Simplified requests

    /// <summary>
    /// Apart from the two members below it keeps no state between calls; each method builds and
    /// sends its own requests, so the methods can be called in any order.
    /// </summary>
    public class RequestSimplifier
    {
        #region Attributes

        /// <summary>
        /// Connection that the database requests go through; it is set once in the constructor and
        /// cannot be replaced afterwards, since the property has no setter.
        /// </summary>
        private ManageDataBase ConnectedDataBase
        {
            get;
        }

        /// <summary>
        /// Created with the instance and used only for GetConditionStockPrep, whose returned SQL
        /// condition is the starting point of the DN counts and of GetBOMorderID.
        /// </summary>
        private ManageStock m_StockManagement = new ManageStock();

        #endregion
        #region Constructor

        /// <summary>
        /// The wrapper is stored as given without a check, so a null here only shows up as an
        /// exception when the first database request is sent.
        /// </summary>
        public RequestSimplifier(ManageDataBase x_DataBase)
        {
            ConnectedDataBase = x_DataBase;
        }

        #endregion

        #region Public methods

        #region Case specific

        /// <summary>
        /// Existence test through FieldValueExists: true when the count read for Case rows whose
        /// Case column matches is above zero.
        /// </summary>
        public bool CaseExist(string x_strCase)
        {
            return FieldValueExists("Case", "Case", x_strCase);
        }

        /// <summary>
        /// Joins PartNumber to Case on their Case columns, filters on the part number and reads the
        /// Image field of the first row; an empty string comes back when the query returns no row.
        /// </summary>
        public string GetCaseImagePathFromPN(string x_strPartNumber)
        {
            DataTable r_data;

            r_data = ConnectedDataBase.SendRequest(
                MySQLRequestCreator.SelectInMultitable(new Table[]
                {
                    new Table() { TableName = "Case", Columns = new Column[] { new Column() { Field = "Image" } } },
                    new Table() { TableName = "PartNumber", Columns = new Column[] { new Column() { Field = "Part Number" } } },
                }, new Association[] { new Association() { TableName1 = "PartNumber", TableName2 = "Case", Field1 = "Case", Field2 = "Case" } }, MySQLRequestCreator.CreateCondition("PartNumber", "Part Number", x_strPartNumber)),
                ManageDataBase.Access.Read
            );

            return r_data.Rows.Count > 0 ? r_data.Rows[0]["Image"].ToString() : "";
        }

        /// <summary>
        /// Same Image lookup as GetCaseImagePathFromPN, but read straight from the Case table by
        /// case name and sent with Access.ForceRead instead of Access.Read.
        /// </summary>
        public string GetCaseImagePathFromCase(string x_strCase)
        {
            DataTable r_data;

            r_data = ConnectedDataBase.SendRequest(
                MySQLRequestCreator.SelectInTable("Case", new string[] { "Image" },
                MySQLRequestCreator.CreateCondition("Case", "Case", x_strCase)),
                ManageDataBase.Access.ForceRead
            );

            return r_data.Rows.Count > 0 ? r_data.Rows[0]["Image"].ToString() : "";
        }

        /// <summary>
        /// Looks on disk rather than in the database: lists files in x_defaultPath named after the
        /// case with any extension, e.g. case SOT23 matches SOT23.png or SOT23.bmp, and returns the
        /// first one or an empty string.
        /// </summary>
        public string GuessImagePath(string x_case, string x_defaultPath)
        {
            // Directory.GetFiles throws when x_defaultPath does not exist, and the order of its
            // results is not guaranteed, so with several matches the file returned depends on the
            // file system.
            string[] listPaths = Directory.GetFiles(x_defaultPath, x_case + ".*");
            return listPaths.Length > 0 ? listPaths[0] : "";
        }

        /// <summary>
        /// Returns the case's PDF, PDF2 and PDF3 fields as path strings in column order; NULL
        /// fields come back as empty strings because DBNull.ToString() is empty.
        /// </summary>
        public string[] DataSheetCase(string x_strCase)
        {
            DataTable r_data;

            List<string> r_paths = new List<string>();

            r_data = ConnectedDataBase.SendRequest(
                MySQLRequestCreator.SelectInTable(
                    "Case",
                    new string[] { "PDF", "PDF2", "PDF3" },
                    MySQLRequestCreator.CreateCondition("Case", "Case", x_strCase)
                ),
                ManageDataBase.Access.ForceRead
            );

            // The Rows.Count test sits in the loop condition so that an unknown case yields an
            // empty array instead of indexing a missing row; only the first row is ever read.
            for (int i = 0; r_data.Rows.Count > 0 && i < r_data.Columns.Count; i++)
            {
                r_paths.Add(r_data.Rows[0][i].ToString());
            }

            return r_paths.ToArray();
        }

        /// <summary>
        /// Generic single-field reader for the Case table: x_strField names the selected column and
        /// is also used to read it back from the row, so it must match the column name as returned.
        /// </summary>
        public string DataCase(string x_strCase, string x_strField)
        {
            DataTable r_data;

            r_data = ConnectedDataBase.SendRequest(
                MySQLRequestCreator.SelectInTable(
                    "Case",
                    new string[] { x_strField },
                    MySQLRequestCreator.CreateCondition("Case", "Case", x_strCase)
                ),
                ManageDataBase.Access.Read
            );

            return r_data.Rows.Count > 0 ? r_data.Rows[0][x_strField].ToString() : "";
        }

        /// <summary>
        /// Builds the path of the alternate symbol file from the directory part of the case's Path
        /// plus its ALT_SYMBOLS value and '.dra'. Example: Path C:\lib\SOT23.dra with ALT_SYMBOLS
        /// SOT23_ALT gives C:\lib\SOT23_ALT.dra. An empty ALT_SYMBOLS returns an empty string.
        /// </summary>
        public string AltCasePath(string x_strCase)
        {
            string r_path = DataCase(x_strCase, "Path");
            string r_alt = DataCase(x_strCase, "ALT_SYMBOLS");
            string r_res = "";

            if (r_alt != "")
            {
                // Re-joins every backslash-separated segment except the last, each followed by a
                // backslash, which drops the file name but keeps the trailing separator; a Path
                // with no backslash contributes nothing, leaving only the alternate file name.
                for (int i = 0; i < r_path.Split('\\').Length - 1; i++)
                {
                    r_res = r_res + r_path.Split('\\')[i] + "\\";
                }
                r_res = r_res + DataCase(x_strCase, "ALT_SYMBOLS") + ".dra";
            }

            return r_res;
        }

        /// <summary>
        /// Counts the PartNumber rows attached to a case: GetRows is sent for PartNumber filtered
        /// on Case and the first cell of the first row is parsed with Utils.StringToInt. Rows[0] is
        /// read without a check, so the request is relied on to return a row.
        /// </summary>
        public int GetPNsCase(string x_strCase)
        {
            return Utils.StringToInt(
                    ConnectedDataBase.SendRequest(
                        MySQLRequestCreator.GetRows(
                            "PartNumber",
                            MySQLRequestCreator.CreateCondition("PartNumber", "Case", x_strCase)
                        ),
                        ManageDataBase.Access.Read
                    ).Rows[0][0].ToString()
                );
        }

        #endregion
        #region Part number specific

        /// <summary>
        /// Reads one column of the PartNumber row whose Part Number equals x_strPartNumber; the
        /// column name doubles as the key into the returned row, and an unknown part number yields
        /// an empty string.
        /// </summary>
        public string DataPartNumber(string x_strPartNumber, string x_strField)
        {
            DataTable r_data;

            r_data = ConnectedDataBase.SendRequest(
                    MySQLRequestCreator.SelectInTable(
                        "PartNumber",
                        new string[] { x_strField },
                        MySQLRequestCreator.CreateCondition("PartNumber", "Part Number", x_strPartNumber)
                    ),
                    ManageDataBase.Access.Read
                );

            return r_data.Rows.Count > 0 ? r_data.Rows[0][x_strField].ToString() : "";
        }

        /// <summary>
        /// Multi-column variant: selects every field in x_strField in one request and returns the
        /// values read by name from the first row, in the order of the names; with no matching row
        /// each entry is an empty string.
        /// </summary>
        public string[] DataPartNumber(string x_strPartNumber, string[] x_strField)
        {
            DataTable r_data;

            r_data = ConnectedDataBase.SendRequest(
                    MySQLRequestCreator.SelectInTable(
                        "PartNumber",
                        x_strField,
                        MySQLRequestCreator.CreateCondition("PartNumber", "Part Number", x_strPartNumber)
                    ),
                    ManageDataBase.Access.Read
                );

            // The array is sized by the columns the query returned, and index i is used both for
            // the array and for x_strField, so entries line up with the names when one column
            // comes back per requested name.
            string[] r_value = new string[r_data.Columns.Count];

            for (int i = 0; i < r_value.Length; i++)
            {
                r_value[i] = r_data.Rows.Count > 0 ? r_data.Rows[0][x_strField[i]].ToString() : "";
            }

            return r_value;
        }

        /// <summary>
        /// True when at least one PartNumber row has this Part Number; it counts the rows of the
        /// returned table instead of going through FieldValueExists.
        /// </summary>
        public bool PNExist(string x_strPartNumber)
        {
            DataTable r_data;

            r_data = ConnectedDataBase.SendRequest(
                    MySQLRequestCreator.SelectInTable(
                        "PartNumber",
                        new string[] { "Part Number" },
                        MySQLRequestCreator.CreateCondition("PartNumber", "Part Number", x_strPartNumber)
                    ),
                    ManageDataBase.Access.Read
                );

            return r_data.Rows.Count > 0;
        }

        /// <summary>
        /// Same existence pattern on MatesWith, keyed by its ID column.
        /// </summary>
        public bool MatesIDExist(string x_matesID)
        {
            DataTable r_data;

            r_data = ConnectedDataBase.SendRequest(
                    MySQLRequestCreator.SelectInTable(
                        "MatesWith",
                        new string[] { "ID" },
                        MySQLRequestCreator.CreateCondition("MatesWith", "ID", x_matesID)
                    ),
                    ManageDataBase.Access.Read
                );

            return r_data.Rows.Count > 0;
        }

        #endregion
        #region PCB Assembly specific

        /// <summary>
        /// True when at least one BOM row carries this PCB value.
        /// </summary>
        public bool IsBOMAttachedToPCBA(string x_pcba)
        {
            DataTable r_data;

            r_data = ConnectedDataBase.SendRequest(
                    MySQLRequestCreator.SelectInTable(
                        "BOM",
                        new string[] { "PCB" },
                        MySQLRequestCreator.CreateCondition("BOM", "PCB", x_pcba)
                    ),
                    ManageDataBase.Access.Read
                );

            return r_data.Rows.Count > 0;
        }

        /// <summary>
        /// Single-field reader for PCBAssembly keyed by PCB; the PCBA path helpers below all start
        /// from its Path field. An unknown PCB gives an empty string rather than null.
        /// </summary>
        public string DataPCBA(string x_strPCB, string x_strField)
        {
            DataTable r_data;

            r_data = ConnectedDataBase.SendRequest(
                    MySQLRequestCreator.SelectInTable(
                        "PCBAssembly",
                        new string[] { x_strField },
                        MySQLRequestCreator.CreateCondition("PCBAssembly", "PCB", x_strPCB)
                    ),
                    ManageDataBase.Access.Read
                );

            return r_data.Rows.Count > 0 ? r_data.Rows[0][x_strField].ToString() : "";
        }

        /// <summary>
        /// Finds the first .opj file directly inside the assembly's Path folder and returns its
        /// full path, or null when the Path is empty, the folder is missing or it holds no .opj
        /// file; subfolders are not searched.
        /// </summary>
        public string CapturePathPCBA(string x_strPCB)
        {
            string r_pathPcba = DataPCBA(x_strPCB, "Path");
            string[] r_OPJfile;
            // Directory.Exists is checked before GetFiles, which would throw on a missing folder.
            if (r_pathPcba == null || r_pathPcba == "" || !Directory.Exists(r_pathPcba)) return null;

            r_OPJfile = Directory.GetFiles(r_pathPcba, "*.opj");
            if (r_OPJfile.Length == 0 || r_OPJfile[0] == null || !File.Exists(r_OPJfile[0])) return null;
            return r_OPJfile[0];
        }

        /// <summary>
        /// Locates the board file in an 'allegro' folder beside the assembly's Path folder.
        /// Example: Path D:\proj\B1\capture\ is trimmed to D:\proj\B1\capture, its parent
        /// D:\proj\B1 is taken and D:\proj\B1\allegro is searched for *.brd. One file is returned
        /// directly, several make the user pick one, and none, a missing folder or no choice give
        /// an empty string.
        /// </summary>
        public string AllegroBoardPathPCBA(string x_strPCB)
        {
            // Trailing backslashes are removed first so that Directory.GetParent climbs from the
            // folder itself; with a trailing separator GetParent would return that same folder.
            string r_pathBrd = DataPCBA(x_strPCB, "Path").TrimEnd('\\');
            string[] r_brdFile;
            string r_toOpen = "";
            int r_openAnswer = -1;
            Dictionary<int, string> r_dicFiles = new Dictionary<int, string>();

            if (Directory.Exists(r_pathBrd))
            {
                r_pathBrd = Directory.GetParent(r_pathBrd).FullName;
                r_pathBrd = r_pathBrd.TrimEnd('\\')+ "\\allegro";

                // A missing allegro folder is treated like an empty one instead of letting
                // GetFiles throw.
                r_brdFile = Directory.Exists(r_pathBrd) ? Directory.GetFiles(r_pathBrd, "*.brd") : new string[0];

                if (r_brdFile.Length > 0)
                {
                    if (r_brdFile.Length == 1)
                    {
                        r_toOpen = r_brdFile[0];
                    }
                    else
                    {
                        // Full paths are stored in r_dicFiles under their list index before the
                        // array entries are overwritten with bare file names for display, so the
                        // index the user picks maps back to a full path.
                        for (int i = 0; i < r_brdFile.Length; i++)
                        {
                            r_dicFiles.Add(i, r_brdFile[i]);
                            r_brdFile[i] = Path.GetFileName(r_brdFile[i]);
                        }

                        // Only answers above -1 are looked up in r_dicFiles; any other answer
                        // leaves r_toOpen empty.
                        r_openAnswer = ListMessage.Show("PCB.brd", "Please choose which file you want to open", r_brdFile, MessageBoxIcon.Question);
                        if (r_openAnswer > -1)
                        {
                            r_toOpen = r_dicFiles[r_openAnswer];
                        }
                    }
                }
            }

            return r_toOpen;
        }

        /// <summary>
        /// Assembly Path with trailing backslashes removed; an unknown PCB gives an empty string.
        /// </summary>
        public string PathPCBA(string x_strPCB)
        {
            return DataPCBA(x_strPCB, "Path").TrimEnd('\\');
        }

        /// <summary>
        /// Selects PCB from PCBAssembly with the conditions Designer=x_designer, Protected=0 and
        /// Archived=1. With an empty x_strCustomMessage each entry is the bare PCB value; otherwise
        /// every '$PCB' in the message is replaced by it. Example: 'Protect $PCB now' with PCB A12
        /// gives 'Protect A12 now'.
        /// </summary>
        public string[] WarningPCBAnotProtected(string x_strCustomMessage, string x_designer)
        {
            DataTable r_data;
            string[] r_pcb;

            r_data = ConnectedDataBase.SendRequest(
                    MySQLRequestCreator.SelectInTable(
                        "PCBAssembly",
                        new string[] { "PCB" },
                        MySQLRequestCreator.CreateCondition(new Condition[]
                        {
                            new Condition() { Table = "PCBAssembly", Restriction = "Designer=" + x_designer },
                            new Condition() { Table = "PCBAssembly", Restriction = "Protected=0" },
                            new Condition() { Table = "PCBAssembly", Restriction = "Archived=1" }
                        }, true)
                    ),
                    ManageDataBase.Access.Read
                );

            // One entry per returned row, kept in the order the database returned them.
            r_pcb = new string[r_data.Rows.Count];

            for (int i = 0; i < r_pcb.Length; i++)
            {
                if (x_strCustomMessage == "")
                {
                    r_pcb[i] = r_data.Rows[i][0].ToString();
                }
                else
                {
                    r_pcb[i] = x_strCustomMessage.Replace("$PCB", r_data.Rows[i][0].ToString());
                }
            }
            return r_pcb;
        }

        #endregion
        #region Manufacturer part number specific

        /// <summary>
        /// Returns every Mfr Part Number ID linked to the part number through PartNumberAssembly,
        /// one per row; an unknown part number gives an empty array, which GetMultiSourceStatus
        /// reads as no attached MPN.
        /// </summary>
        public string[] GetMfrPartNumberID(string x_strPartNumber)
        {
            DataTable r_data;
            string[] r_strReturn;

            r_data = ConnectedDataBase.SendRequest(
                        MySQLRequestCreator.SelectInTable(
                            "PartNumberAssembly",
                            new string[] { "Mfr Part Number ID" },
                            MySQLRequestCreator.CreateCondition("PartNumberAssembly", "Part Number", x_strPartNumber)
                        ),
                        ManageDataBase.Access.Read
                    );

            r_strReturn = new string[r_data.Rows.Count];

            for (int i = 0; i < r_strReturn.Length; i++)
            {
                r_strReturn[i] = r_data.Rows[i][0].ToString();
            }

            return r_strReturn;
        }

        /// <summary>
        /// Joins MfrPartNumber to MfrName on MfrPartNumber.Manufacturer Name = MfrName.ID and
        /// selects the MPN ID and the MfrName Manufacturer Name. The name is read at index 1, the
        /// second selected column, so the position depends on the order of the Table entries.
        /// </summary>
        public string GetMfrPartNumberName(string x_strMfrPNID)
        {
            DataTable r_data;

            r_data = ConnectedDataBase.SendRequest(
                MySQLRequestCreator.SelectInMultitable(new Table[]
                {
                    new Table() { TableName = "MfrPartNumber", Columns = new Column[] { new Column() { Field = "ID" } } },
                    new Table() { TableName = "MfrName", Columns = new Column[] { new Column() { Field = "Manufacturer Name" } } }
                }, new Association[] { new Association() { TableName1 = "MfrPartNumber", TableName2 = "MfrName", Field1 = "Manufacturer Name", Field2 = "ID" } }, MySQLRequestCreator.CreateCondition("MfrPartNumber", "ID", x_strMfrPNID)),
                ManageDataBase.Access.Read
            );

            return r_data.Rows.Count > 0 ? r_data.Rows[0][1].ToString() : "";
        }

        /// <summary>
        /// Array form: one query per ID with results in input order; a null array returns null
        /// rather than an empty array, and an ID with no match gives an empty string at its
        /// position.
        /// </summary>
        public string[] GetMfrPartNumberName(string[] x_strMfrPNID)
        {
            String[] r_strReturn = null;

            if (x_strMfrPNID != null)
            {
                r_strReturn = new string[x_strMfrPNID.Length];

                for (int i = 0; i < x_strMfrPNID.Length; i++)
                {
                    r_strReturn[i] = GetMfrPartNumberName(x_strMfrPNID[i]);
                }
            }

            return r_strReturn;
        }

        /// <summary>
        /// Quantity of one MPN within a part number, matched in PartNumberAssembly on both Mfr Part
        /// Number ID and Part Number; an empty string when the pair is not linked.
        /// </summary>
        public string GetQuantity(string x_strMfrPNID, string x_strPartNumber)
        {
            DataTable r_data;

            r_data = ConnectedDataBase.SendRequest(
                        MySQLRequestCreator.SelectInTable(
                            "PartNumberAssembly",
                            new string[] { "Quantity" },
                            MySQLRequestCreator.CreateCondition("PartNumberAssembly", new string[] { "Mfr Part Number ID=" + x_strMfrPNID, "Part Number=" + x_strPartNumber })
                        ),
                        ManageDataBase.Access.Read
                    );

            return r_data.Rows.Count > 0 ? r_data.Rows[0][0].ToString() : "";
        }

        /// <summary>
        /// Derives a numeric multi-source status, returned as text, from how many of the part
        /// number's MPNs sit in each purchasing and quality state. No attached MPN gives 5.
        /// Otherwise Approved is checked first (1 for one, 2 for several), then Restricted (6 for
        /// one, 7 for several), then 3 when the Forbidden count equals the attached count.
        /// </summary>
        public string GetMultiSourceStatus(string x_strPartNumber)
        {
            // 4 is the value kept when MPNs are attached but none are Approved or Restricted and
            // the Forbidden count differs from the attached count.
            int r_status = 4;
            // Attached MPNs are counted through GetMfrPartNumberID with no manufacturer filter,
            // while the state counts below come from RequestGetMPNnumberFromPurchasingState, which
            // keeps only MfrName rows with Distributor=0.
            int r_attachedMPN = GetMfrPartNumberID(x_strPartNumber).Length;
            int r_nbState = 0;

            if (r_attachedMPN > 0)
            {

                // Each state count is the first cell of the first row, parsed with
                // Utils.StringToInt; the states are queried one at a time and a later query is
                // sent only when the earlier count is zero.
                r_nbState = Utils.StringToInt(ConnectedDataBase.SendRequest(
                        RequestGetMPNnumberFromPurchasingState(x_strPartNumber, "Approved"),
                        ManageDataBase.Access.Read
                    ).Rows[0][0].ToString());

                if (r_nbState > 0)
                {
                    if (r_nbState > 1)
                        r_status = 2;
                    else
                        r_status = 1;
                }
                else
                {
                    r_nbState = Utils.StringToInt(ConnectedDataBase.SendRequest(
                            RequestGetMPNnumberFromPurchasingState(x_strPartNumber, "Restricted"),
                            ManageDataBase.Access.Read
                        ).Rows[0][0].ToString());

                    if (r_nbState > 0)
                    {
                        if (r_nbState > 1)
                            r_status = 7;
                        else
                            r_status = 6;

                    }
                    else
                    {
                        r_nbState = Utils.StringToInt(ConnectedDataBase.SendRequest(
                            RequestGetMPNnumberFromPurchasingState(x_strPartNumber, "Forbidden"),
                            ManageDataBase.Access.Read
                        ).Rows[0][0].ToString());

                        // Example: three attached MPNs, none Approved or Restricted, three
                        // Forbidden gives 3; with two Forbidden the status stays 4.
                        if (r_nbState == r_attachedMPN)
                            r_status = 3;
                    }
                }
            }
            else r_status = 5;


            return r_status.ToString();
        }

        /// <summary>
        /// Returns, without running it, the SQL that counts a part number's PartNumberAssembly
        /// links whose MPN has the given purchasing and quality status text, e.g. 'Approved'. It
        /// follows PartNumberAssembly to MfrPartNumber, then to PurchasingQualityStatus and to
        /// MfrName, and keeps only manufacturers with Distributor=0.
        /// </summary>
        public string RequestGetMPNnumberFromPurchasingState(string x_strPartNumber, string x_strPurchasingStatusState)
        {
            return MySQLRequestCreator.SelectInMultitable(new ParamsSqlList()
            {
                Tables = new Table[] {
                    new Table()
                    {
                        // The '(COUNT)' prefix travels to MySQLRequestCreator as part of the field
                        // text; callers read the outcome as one number in the first cell.
                        TableName = "PartNumberAssembly",
                        Columns= new Column[] { new Column() { Field = "(COUNT)Part Number" } }
                    },
                    new Table() { TableName = "MfrPartNumber" },
                    new Table() { TableName = "PurchasingQualityStatus" },
                    new Table() { TableName = "MfrName" }
                },
                Associations = new Association[]
                {
                        new Association() { TableName1="PartNumberAssembly", Field1="Mfr Part Number ID", TableName2="MfrPartNumber", Field2="ID" },
                        new Association() { TableName1="MfrPartNumber", Field1="Purchasing & Quality Status", TableName2="PurchasingQualityStatus", Field2="ID"},
                        new Association() { TableName1="MfrPartNumber", Field1="Manufacturer Name", TableName2 = "MfrName", Field2="ID" }
                },
                Conditions = new Condition[]
                {
                    new Condition(){ Table="PartNumberAssembly", Restriction="Part Number="+x_strPartNumber },
                    new Condition(){ Table="PurchasingQualityStatus", Restriction="Purchasing and quality status="+x_strPurchasingStatusState} ,
                    new Condition(){ Table="MfrName", Restriction="Distributor=0"}
                }
            });
        }

        /// <summary>
        /// Builds, without running it, an UPDATE that writes x_strMultiSourceStatus into
        /// PartNumber.Multi-Source Status for the part numbers picked by a grouped sub-select over
        /// PartNumberAssembly, MfrPartNumber, PurchasingQualityStatus and MfrName. The sub-select
        /// is named 'Select' and joined back to PartNumber on Part Number.
        /// </summary>
        public string RequestUpdateMultiSourceStatus(string x_strPurchasingAndQualityStatus, string x_strAttachedMPN, string x_strMultiSourceStatus, string x_PN)
        {
            string tableName = "PartNumber";
            List<Condition> cond = new List<Condition>();

            // A null status adds neither the Distributor=0 filter nor the status filter, so MPNs
            // of every state and manufacturer are counted.
            if (x_strPurchasingAndQualityStatus != null)
            {
                cond.Add(new Condition() { Table = "MfrName", Restriction = "Distributor=0" });
                cond.Add(new Condition() { Table = "PurchasingQualityStatus", Restriction = "Purchasing and quality status=" + x_strPurchasingAndQualityStatus });
            }

            // The Part Number filter is added only when x_PN is non-null and PNExist finds it,
            // which sends one read request while the statement is being built; otherwise no Part
            // Number filter is applied.
            if (x_PN != null)
                if (PNExist(x_PN))
                    cond.Add(new Condition() { Table = tableName, Restriction = "Part Number=" + x_PN });

            // x_strAttachedMPN is appended straight after the '(COUNT)Part Number' field with
            // nothing in between, so the value passed in has to carry its own comparison.
            return MySQLRequestCreator.UpdateMultiTable(tableName,
                    new ParamsSqlList()
                    {
                        Tables = new Table[]
                        {
                                    new Table() { TableName = "PartNumber", Columns = new Column[] {
                                            new Column() { Field = "Part Number" }
                                    } },
                                    new Table() {
                                        TableName = "PartNumberAssembly",
                                        Columns = new Column[] {
                                            new Column() { Field = "(COUNT)Part Number" }
                                        }
                                    },
                                    new Table() { TableName = "MfrPartNumber" },
                                    new Table() { TableName = "PurchasingQualityStatus" },
                                    new Table() { TableName = "MfrName" }
                        },
                        Associations = new Association[]
                            {
                                    new Association() { TableName1="PartNumberAssembly", Field1="Part Number", TableName2="PartNumber", Field2="Part Number" },
                                    new Association() { TableName1="PartNumberAssembly", Field1="Mfr Part Number ID", TableName2="MfrPartNumber", Field2="ID" },
                                    new Association() { TableName1="MfrPartNumber", Field1="Purchasing & Quality Status", TableName2="PurchasingQualityStatus", Field2 ="ID" },
                                    new Association() { TableName1="MfrPartNumber", Field1="Manufacturer Name", TableName2="MfrName", Field2 = "ID" }
                        },
                        Conditions = cond.ToArray(),
                        GroupBys = new TableField[] { new TableField() { TableName = "PartNumber", Field = "Part Number" } }
                    },
                    new Condition[] { new Condition() { Table = "PartNumberAssembly", Restriction = "(COUNT)Part Number" + x_strAttachedMPN } }, "Select", new Association() { TableName1 = "PartNumber", TableName2 = "Select", Field1 = "Part Number", Field2 = "Part Number" }, "`PartNumber`.`Multi-Source Status`", x_strMultiSourceStatus
                    );
        }


        /// <summary>
        /// Recomputes Purchasing &amp; Quality Status on MfrPartNumber rows with four writes whose
        /// order matters, since each later UPDATE overwrites rows the earlier ones set. Example:
        /// quality 2 with purchasing 1 is reset to 3, skips the first rule and ends at 2; quality 3
        /// with purchasing 1 is reset to 3 and ends at 4.
        /// </summary>
        public void UpdateAllMFRPurchAndQualityStatus()
        {
            // Wait cursor is shown during the four writes; DefaultCursor at the end puts the
            // normal cursor back.
            Utils.WaitCursor();
            // No WHERE clause: every row is set to 3 first, so a row matched by none of the three
            // rules below keeps 3.
            ConnectedDataBase.SendRequest("UPDATE `MfrPartNumber` SET `Purchasing & Quality Status`='3'", ManageDataBase.Access.Write);
            ConnectedDataBase.SendRequest(MySQLRequestCreator.UpdateTable("MfrPartNumber", new string[] { "Purchasing & Quality Status=1" },
                        MySQLRequestCreator.CreateCondition(new Condition[] { new Condition() { Table = "MfrPartNumber", Restriction = "Quality Status (1st Level)=1" },
                                                                              new Condition() { Table = "MfrPartNumber", Restriction = "Purchasing Status=1" } }, true)),
                        ManageDataBase.Access.Write);
            // The OR joins two separately built conditions into one text: the '|' list on
            // Purchasing Status and Quality Status (1st Level) equal to 2.
            ConnectedDataBase.SendRequest(MySQLRequestCreator.UpdateTable("MfrPartNumber", new string[] { "Purchasing & Quality Status=2" },
                        MySQLRequestCreator.CreateCondition(new Condition[] { new Condition() { Table = "MfrPartNumber", Restriction = "Purchasing Status=2|3|4" } }, true) +
                                " OR " + MySQLRequestCreator.CreateCondition("MfrPartNumber", "Quality Status (1st Level)", "2")),
                        ManageDataBase.Access.Write);
            ConnectedDataBase.SendRequest(MySQLRequestCreator.UpdateTable("MfrPartNumber", new string[] { "Purchasing & Quality Status=4" },
                        MySQLRequestCreator.CreateCondition(new Condition[] { new Condition() { Table = "MfrPartNumber", Restriction = "Quality Status (1st Level)=3" },
                                                                              new Condition() { Table = "MfrPartNumber", Restriction = "Purchasing Status=1" } }, true)),
                        ManageDataBase.Access.Write);
            Utils.DefaultCursor();
        }

        #endregion
        #region Bill of materials specific

        /// <summary>
        /// BOM ID of the BOM line tying a part number to a PCB; when several lines match only the
        /// first row's ID is returned, and no match gives an empty string.
        /// </summary>
        public string GetBOMID(string x_strPCB, string x_strPartNumber)
        {
            DataTable r_data;

            r_data = ConnectedDataBase.SendRequest(
                        MySQLRequestCreator.SelectInTable(
                            "BOM",
                            new string[] { "BOM ID" },
                            MySQLRequestCreator.CreateCondition("BOM", new string[] { "Part Number=" + x_strPartNumber, "PCB=" + x_strPCB })
                        ),
                        ManageDataBase.Access.Read
                    );

            return r_data.Rows.Count > 0 ? r_data.Rows[0][0].ToString() : "";
        }

        /// <summary>
        /// Reads one field of a BOM line by BOM ID; the value is taken at index 0 because the query
        /// selects only that field.
        /// </summary>
        public string DataBOM(string x_strBOMID, string x_strField)
        {
            DataTable r_data;

            r_data = ConnectedDataBase.SendRequest(
                        MySQLRequestCreator.SelectInTable(
                            "BOM",
                            new string[] { x_strField },
                            MySQLRequestCreator.CreateCondition("BOM", new string[] { "BOM ID=" + x_strBOMID })
                        ),
                        ManageDataBase.Access.Read
                    );

            return r_data.Rows.Count > 0 ? r_data.Rows[0][0].ToString() : "";
        }

        /// <summary>
        /// Two lookups in sequence: the BOM line for the PCB and part number, then its SC_PN field.
        /// </summary>
        public string GetSC_PN(string x_strPCB, string x_strPartNumber)
        {
            string r_scPN = DataBOM(GetBOMID(x_strPCB, x_strPartNumber), "SC_PN");
            return r_scPN;
        }

        /// <summary>
        /// Shorthand for the plain form, which lists the missing SC_PN values themselves rather
        /// than sentences.
        /// </summary>
        public string[] GetAllWrongSC_PN(string x_strPCB)
        {
            return GetAllWrongSC_PN(x_strPCB, false);
        }

        /// <summary>
        /// Finds SC_PN replacements named on the PCB's BOM lines with Value=SC that have no row in
        /// PartNumber. The SC_PN values are joined into one '|'-separated value for a single
        /// PartNumber lookup, and lines are checked one by one only when the found count differs
        /// from the BOM line count. With x_bCustomMessage each entry is a sentence naming SC_PN,
        /// Part Reference and Part Number.
        /// </summary>
        public string[] GetAllWrongSC_PN(string x_strPCB, bool x_bCustomMessage)
        {
            List<string> r_invalidPN = new List<string>();
            string r_listPN = "";
            bool r_PNfind = true;
            DataTable r_dataBOM;
            DataTable r_dataPN;

            // The casts on the null arguments select which SelectInMultitable overload is called.
            r_dataBOM = ConnectedDataBase.SendRequest(
                MySQLRequestCreator.SelectInMultitable(new Table[]
                {
                    new Table() { TableName = "BOM", Columns = new Column[] { new Column() { Field = "SC_PN" }, new Column() { Field = "Part Reference" }, new Column() { Field = "Part Number" } } },
                },
                        (string[])null,
                        MySQLRequestCreator.CreateCondition("BOM", new string[] { "PCB=" + x_strPCB, "Value=SC" }),
                        (string)null,
                        (string[])null
                    ),
                    ManageDataBase.Access.Read
                );

            for (int i = 0; i < r_dataBOM.Rows.Count; i++)
            {
                // Example: SC_PN values P100 and P200 give '|P100|P200'; the string starts with
                // the separator.
                r_listPN = r_listPN + "|" + r_dataBOM.Rows[i]["SC_PN"].ToString();
            }

            r_dataPN = ConnectedDataBase.SendRequest(MySQLRequestCreator.SelectInTable("PartNumber", new string[] { "Part Number" }, MySQLRequestCreator.CreateCondition("PartNumber", "Part Number", r_listPN)), ManageDataBase.Access.Read);

            // Equal counts end the check here with an empty result.
            if (r_dataPN.Rows.Count != r_dataBOM.Rows.Count)
            {
                for (int i = 0; i < r_dataBOM.Rows.Count; i++)
                {
                    r_PNfind = false;
                    // A BOM line counts as found when any returned Part Number equals its SC_PN,
                    // compared case-insensitively through ToUpper on both sides.
                    for (int j = 0; j < r_dataPN.Rows.Count; j++)
                    {
                        if (r_dataPN.Rows[j][0].ToString().ToUpper() == r_dataBOM.Rows[i]["SC_PN"].ToString().ToUpper())
                        {
                            r_PNfind = true;
                        }
                    }

                    if (!r_PNfind)
                    {
                        // DBNull fields are written as NULL in the sentence, and the Part Number
                        // is wrapped in single quotes.
                        if (x_bCustomMessage)
                            r_invalidPN.Add("Short Circuit PN replacement not found (" + (r_dataBOM.Rows[i]["SC_PN"] == DBNull.Value ? "NULL" : r_dataBOM.Rows[i]["SC_PN"].ToString()) + ") " +
                                  "for the Part Reference " + (r_dataBOM.Rows[i]["Part Reference"] == DBNull.Value ? "NULL" : r_dataBOM.Rows[i]["Part Reference"].ToString()) + ", " +
                                  "and the PN " + (r_dataBOM.Rows[i]["Part Number"] == DBNull.Value ? "NULL" : string.Format("'{0}'", r_dataBOM.Rows[i]["Part Number"])));
                        else
                            r_invalidPN.Add(r_dataBOM.Rows[i]["SC_PN"].ToString());
                    }
                }
            }


            return r_invalidPN.ToArray();
        }

        /// <summary>
        /// Counts the PCB's BOM lines that place the part number, excluding lines restricted by
        /// Value=!NC. The number compared for each line comes from the '(IF)' expression, picking
        /// SC_PN when Value is SC and Part Number otherwise, used both in the counted column and in
        /// the condition.
        /// </summary>
        public int GetUnitaryQty(string x_strPartNumber, string x_strPCB)
        {
            DataTable n_dataInfoBOM;

            n_dataInfoBOM = ConnectedDataBase.SendRequest(MySQLRequestCreator.SelectInMultitable(new ParamsSqlList()
            {
                Tables = new Table[]
                {
                    new Table()
                    {
                        TableName = "BOM",
                        Columns = new Column[]{ new Column() { Field = "(COUNT)(IF)BOM.Value=SC,BOM.SC_PN,BOM.Part Number" } },
                    }},
                Conditions = new Condition[]
                    {
                        new Condition() { Table="BOM", Restriction="PCB="+x_strPCB},
                        new Condition() { Table="BOM", Restriction="(IF)BOM.Value=SC,BOM.SC_PN,BOM.Part Number="+x_strPartNumber},
                        new Condition() { Table="BOM", Restriction="BOM.Value=!NC"}
                    }
            }), ManageDataBase.Access.Read);

            // The count is returned only when exactly one row comes back, otherwise 0;
            // Convert.ToInt32 accepts whatever integral type the provider gives for the count.
            return n_dataInfoBOM.Rows.Count == 1 ? Convert.ToInt32(n_dataInfoBOM.Rows[0][0]) : 0;
        }

        #endregion
        #region MFGOrder/DN specific

        /// <summary>
        /// DN N° values of the BL rows of an MFG order; x_strCondition is raw SQL appended with AND
        /// when non-empty, so it must be a complete condition on the BL table.
        /// </summary>
        public string[] GetDNFromMfgOrder(string x_strMFGOrder, string x_strCondition = "")
        {
            DataTable r_data;

            r_data = ConnectedDataBase.SendRequest(
                        MySQLRequestCreator.SelectInTable("BL", new string[] { "DN N°" }, MySQLRequestCreator.CreateCondition("BL", "MFG Order", x_strMFGOrder) +
                                                                    (x_strCondition == "" ? "" : " AND " + x_strCondition)),
                        ManageDataBase.Access.Read
                    );

            string[] r_DN = new string[r_data.Rows.Count];
            for (int i = 0; i < r_DN.Length; i++)
            {
                r_DN[i] = r_data.Rows[i][0].ToString();
            }
            return r_DN;
        }

        /// <summary>
        /// Follows BL to MFGorder by MFG Order and MFGorder to PCBAssembly by PCBA = PCB to read
        /// the assembly Path for a DN; an empty string when the query returns no row.
        /// </summary>
        public string GetPCBPathDN(string x_strDN)
        {
            DataTable r_data;

            r_data = ConnectedDataBase.SendRequest(
                        MySQLRequestCreator.SelectInMultitable(new Table[]
                        {
                        new Table() { TableName = "BL" },
                        new Table() { TableName = "MFGorder" },
                        new Table() { TableName = "PCBAssembly", Columns = new Column[] { new Column() { Field = "Path" } } }
                        }, MySQLRequestCreator.AssociationMultiTable(
                            new Association[] {
                                    new Association(){ TableName1="MFGorder", Field1="MFG Order", TableName2="BL", Field2="MFG Order" },
                                    new Association(){ TableName1="MFGorder", Field1="PCBA", TableName2="PCBAssembly", Field2="PCB" }
                            }
                            , false),

                            MySQLRequestCreator.CreateCondition("BL", "DN N°", x_strDN),
                            (string)null,
                            (string[])null
                        ),
                        ManageDataBase.Access.Read
                    );

            return r_data.Rows.Count > 0 ? r_data.Rows[0][0].ToString() : "";
        }

        /// <summary>
        /// MFG order type as text: MFGorder.Type is matched to TypeMFGOrder.ID and that table's
        /// Type column is returned.
        /// </summary>
        public string MfgType(string x_strMFGorder)
        {
            DataTable r_data;

            r_data = ConnectedDataBase.SendRequest(
                        MySQLRequestCreator.SelectInMultitable(new Table[]
                        {
                        new Table() { TableName = "MFGorder" },
                        new Table() { TableName = "TypeMFGOrder", Columns = new Column[] { new Column() { Field = "Type" } } }
                        }, MySQLRequestCreator.AssociationMultiTable(new Association[] { new Association() { TableName1 = "MFGorder", Field1 = "Type", TableName2 = "TypeMFGOrder", Field2 = "ID" } }, false),
                            MySQLRequestCreator.CreateCondition("MFGorder", "MFG Order", x_strMFGorder),
                            (string)null,
                            (string[])null
                        ),
                        ManageDataBase.Access.Read
                    );

            return r_data.Rows.Count > 0 ? r_data.Rows[0][0].ToString() : "";
        }

        /// <summary>
        /// Manufacturer name of an MFG order, following MFGorder.MFG ID to Manufacturer.ID and
        /// returning MFG Name.
        /// </summary>
        public string MfgName(string x_strMFGorder)
        {
            DataTable r_data;

            r_data = ConnectedDataBase.SendRequest(
                        MySQLRequestCreator.SelectInMultitable(new Table[]
                        {
                        new Table() { TableName = "MFGorder" },
                        new Table() { TableName = "Manufacturer", Columns = new Column[] { new Column() { Field = "MFG Name" } } }
                        }, MySQLRequestCreator.AssociationMultiTable(new Association[] { new Association() { TableName1 = "MFGorder", Field1 = "MFG ID", TableName2 = "Manufacturer", Field2 = "ID" } }, false),
                            MySQLRequestCreator.CreateCondition("MFGorder", "MFG Order", x_strMFGorder),
                            (string)null,
                            (string[])null
                        ),
                        ManageDataBase.Access.Read
                    );

            return r_data.Rows.Count > 0 ? r_data.Rows[0][0].ToString() : "";
        }

        /// <summary>
        /// MFG Order stored on the BL row of a DN, or an empty string when the DN is unknown.
        /// </summary>
        public string GetMFGOrderOfDN(string x_strDN)
        {
            DataTable r_data;

            r_data = ConnectedDataBase.SendRequest(
                        MySQLRequestCreator.SelectInTable("BL",
                                new string[] { "MFG Order" },
                                MySQLRequestCreator.CreateCondition("BL", "DN N°", x_strDN)
                        ),
                        ManageDataBase.Access.Read
                    );

            return r_data.Rows.Count > 0 ? r_data.Rows[0][0].ToString() : "";
        }

        /// <summary>
        /// Two-step read of an MFGorder field from a DN; an unknown DN returns an empty string
        /// before the second query is sent.
        /// </summary>
        public string GetMFGDataFromDN(string x_DN, string x_field)
        {
            string mfg = GetMFGOrderOfDN(x_DN);
            if (mfg == "") return "";
            return GetMFGData(mfg, x_field);
        }

        /// <summary>
        /// Generic one-field reader on BL keyed by DN N°; x_field is the column name.
        /// </summary>
        public string GetDNData(string x_DN, string x_field)
        {
            DataTable r_data;

            r_data = ConnectedDataBase.SendRequest(
                        MySQLRequestCreator.SelectInTable("BL",
                                    new string[] { x_field },
                                    MySQLRequestCreator.CreateCondition("BL", "DN N°", x_DN)
                        ),
                        ManageDataBase.Access.Read
                    );

            return r_data.Rows.Count > 0 ? r_data.Rows[0][0].ToString() : "";
        }

        /// <summary>
        /// Generic one-field reader on MFGorder keyed by MFG Order.
        /// </summary>
        public string GetMFGData(string x_mfgOrder, string x_field)
        {
            DataTable r_data;

            r_data = ConnectedDataBase.SendRequest(
                        MySQLRequestCreator.SelectInTable("MFGorder",
                                    new string[] { x_field },
                                    MySQLRequestCreator.CreateCondition("MFGorder", "MFG Order", x_mfgOrder)
                        ),
                        ManageDataBase.Access.Read
                    );

            return r_data.Rows.Count > 0 ? r_data.Rows[0][0].ToString() : "";
        }

        /// <summary>
        /// Number of distinct PNs in preparation for a DN. It starts from the stock-prep condition
        /// of ManageStock, adds BOM filters (NoExport=0 and the Value restrictions !TP, !VIS and
        /// !NC) and the DN, then joins BL, MFGorder, BOMorder and BOM. Grouping by BOMorder.PN
        /// makes the row count the number of different PNs, not of BOMorder rows.
        /// </summary>
        public int CountPNInPrep(string x_strDN)
        {
            string prepCondition = m_StockManagement.GetConditionStockPrep();
            DataTable r_dataMFGorder;

            // Conditions are joined as text with ' AND ', so each piece must be a complete
            // condition on its own.
            prepCondition = prepCondition + " AND " + MySQLRequestCreator.CreateCondition("BOM",
                                                            new string[] { "NoExport=0", "Value=!TP", "Value=!VIS", "Value=!NC", "NoExport=0" });
            prepCondition = prepCondition + " AND " + MySQLRequestCreator.CreateCondition("BL", "DN N°", x_strDN);

            // The third association pairs fields positionally across '+': MFGorder.PCBA with
            // BOM.PCB, and BOMorder.PN with the BOM line's number chosen by the same '(IF)'
            // expression as in GetUnitaryQty.
            r_dataMFGorder = ConnectedDataBase.SendRequest(MySQLRequestCreator.SelectInMultitable(new Table[] {
                            new Table() { TableName = "BL", Columns = new Column[] { new Column() { Field = "DN N°" } } },
                            new Table() { TableName = "MFGorder" },
                            new Table() { TableName = "BOMorder" },
                            new Table() { TableName = "BOM" },
                            },
                                    MySQLRequestCreator.AssociationMultiTable(new Association[] {
                                    new Association() { TableName1 = "MFGorder", Field1 = "MFG Order", TableName2 = "BL", Field2 = "MFG Order" },
                                    new Association() { TableName1 = "BOMorder", Field1 = "DN N°", TableName2 = "BL", Field2 = "DN N°" },
                                    new Association() { TableName1 = "MFGorder+BOMorder", Field1 = "PCBA+PN", TableName2 = "BOM+$BOM", Field2 = "PCB+(IF)BOM.Value=SC,BOM.SC_PN,BOM.Part Number" }
                            }, false),

                                    prepCondition,
                                    MySQLRequestCreator.CreateGroupBy(new TableField[] { new TableField() { TableName = "BOMorder", Field = "PN" } }),
                                    (string[])null
                ), ManageDataBase.Access.Read);

            return r_dataMFGorder.Rows.Count;
        }

        /// <summary>
        /// Same join and grouping as CountPNInPrep, narrowed to BL rows with Sent=1 and BOMorder
        /// rows with SuppliedMFR=0 and Returned=1, giving the number of distinct returned PNs for
        /// the DN.
        /// </summary>
        public int CountPNReturned(string x_strDN)
        {
            string prepCondition = m_StockManagement.GetConditionStockPrep();
            DataTable r_dataMFGorder;

            prepCondition = prepCondition + " AND " + MySQLRequestCreator.CreateCondition("BOM",
                                                            new string[] { "NoExport=0", "Value=!TP", "Value=!VIS", "Value=!NC" });
            prepCondition = prepCondition + " AND " + MySQLRequestCreator.CreateCondition("BL",
                                                            new string[] { "DN N°=" + x_strDN, "Sent=1" });
            prepCondition = prepCondition + " AND " + MySQLRequestCreator.CreateCondition("BOMorder",
                                                            new string[] { "SuppliedMFR=0", "Returned=1" });

            r_dataMFGorder = ConnectedDataBase.SendRequest(MySQLRequestCreator.SelectInMultitable(new Table[] {
                            new Table() { TableName = "BL", Columns = new Column[] { new Column() { Field = "DN N°" } } },
                            new Table() { TableName = "MFGorder" },
                            new Table() { TableName = "BOMorder" },
                            new Table() { TableName = "BOM" },
                            },
                                    MySQLRequestCreator.AssociationMultiTable(new Association[] {
                                    new Association() { TableName1 = "MFGorder", Field1 = "MFG Order", TableName2 = "BL", Field2 = "MFG Order" },
                                    new Association() { TableName1 = "BOMorder", Field1 = "DN N°", TableName2 = "BL", Field2 = "DN N°" },
                                    new Association() { TableName1 = "MFGorder+BOMorder", Field1 = "PCBA+PN", TableName2 = "BOM+$BOM", Field2 = "PCB+(IF)BOM.Value=SC,BOM.SC_PN,BOM.Part Number" }
                            }, false),

                                    prepCondition,
                                    MySQLRequestCreator.CreateGroupBy(new TableField[] { new TableField() { TableName = "BOMorder", Field = "PN" } }),
                                    (string[])null
                ), ManageDataBase.Access.Read);

            Clipboard.SetText(
                MySQLRequestCreator.SelectInMultitable(new Table[] {
                            new Table() { TableName = "BL", Columns = new Column[] { new Column() { Field = "DN N°" } } },
                            new Table() { TableName = "MFGorder" },
                            new Table() { TableName = "BOMorder" },
                            new Table() { TableName = "BOM" },
                            },
                                    MySQLRequestCreator.AssociationMultiTable(new Association[] {
                                    new Association() { TableName1 = "MFGorder", Field1 = "MFG Order", TableName2 = "BL", Field2 = "MFG Order" },
                                    new Association() { TableName1 = "BOMorder", Field1 = "DN N°", TableName2 = "BL", Field2 = "DN N°" },
                                    new Association() { TableName1 = "MFGorder+BOMorder", Field1 = "PCBA+PN", TableName2 = "BOM+$BOM", Field2 = "PCB+(IF)BOM.Value=SC,BOM.SC_PN,BOM.Part Number" }
                            }, false),

                                    prepCondition,
                                    MySQLRequestCreator.CreateGroupBy(new TableField[] { new TableField() { TableName = "BOMorder", Field = "PN" } }),
                                    (string[])null
                )
            );

            return r_dataMFGorder.Rows.Count;
        }

        /// <summary>
        /// Same join and grouping as CountPNInPrep with an extra Delivered Qty restriction of
        /// '&lt;1' on BOMorder, counting the DN's distinct PNs that meet it.
        /// </summary>
        public int CheckDeliveredQty(string x_strDN)
        {
            string prepCondition = m_StockManagement.GetConditionStockPrep();
            DataTable r_dataMFGorder;

            prepCondition = prepCondition + " AND " + MySQLRequestCreator.CreateCondition("BOM",
                                                            new string[] { "NoExport=0", "Value=!TP", "Value=!VIS", "Value=!NC", "NoExport=0" });
            prepCondition = prepCondition + " AND " + MySQLRequestCreator.CreateCondition("BL", "DN N°", x_strDN);
            prepCondition = prepCondition + " AND " + MySQLRequestCreator.CreateCondition("BOMorder", "Delivered Qty", "<1");

            r_dataMFGorder = ConnectedDataBase.SendRequest(MySQLRequestCreator.SelectInMultitable(new Table[] {
                            new Table() { TableName = "BL", Columns = new Column[] { new Column() { Field = "DN N°" } } },
                            new Table() { TableName = "MFGorder" },
                            new Table() { TableName = "BOMorder" },
                            new Table() { TableName = "BOM" },
                            },
                                    MySQLRequestCreator.AssociationMultiTable(new Association[] {
                                    new Association() { TableName1 = "MFGorder", Field1 = "MFG Order", TableName2 = "BL", Field2 = "MFG Order" },
                                    new Association() { TableName1 = "BOMorder", Field1 = "DN N°", TableName2 = "BL", Field2 = "DN N°" },
                                    new Association() { TableName1 = "MFGorder+BOMorder", Field1 = "PCBA+PN", TableName2 = "BOM+$BOM", Field2 = "PCB+(IF)BOM.Value=SC,BOM.SC_PN,BOM.Part Number" }
                            }, false),

                                    prepCondition,
                                    MySQLRequestCreator.CreateGroupBy(new TableField[] { new TableField() { TableName = "BOMorder", Field = "PN" } }),
                                    (string[])null

                ), ManageDataBase.Access.Read);

            Clipboard.SetText(
                MySQLRequestCreator.SelectInMultitable(new Table[] {
                            new Table() { TableName = "BL", Columns = new Column[] { new Column() { Field = "DN N°" } } },
                            new Table() { TableName = "MFGorder" },
                            new Table() { TableName = "BOMorder" },
                            new Table() { TableName = "BOM" },
                            },
                                    MySQLRequestCreator.AssociationMultiTable(new Association[] {
                                    new Association() { TableName1 = "MFGorder", Field1 = "MFG Order", TableName2 = "BL", Field2 = "MFG Order" },
                                    new Association() { TableName1 = "BOMorder", Field1 = "DN N°", TableName2 = "BL", Field2 = "DN N°" },
                                    new Association() { TableName1 = "MFGorder+BOMorder", Field1 = "PCBA+PN", TableName2 = "BOM+$BOM", Field2 = "PCB+(IF)BOM.Value=SC,BOM.SC_PN,BOM.Part Number" }
                            }, false),

                                    prepCondition,
                                    MySQLRequestCreator.CreateGroupBy(new TableField[] { new TableField() { TableName = "BOMorder", Field = "PN" } }),
                                    (string[])null
                )
            );

            return r_dataMFGorder.Rows.Count;
        }

        /// <summary>
        /// Returns SQL text rather than results: the PNs of a DN's BOMorder rows with Returned=1,
        /// with PN exposed under the alias 'Part Number' for whoever runs it.
        /// </summary>
        public string GetPNReturned(string x_strDN)
        {
            return MySQLRequestCreator.SelectInMultitable(new ParamsSqlList()
            {
                Tables = new Table[] {
                    new Table() { TableName = "BL" },
                    new Table()
                    {
                    TableName = "BOMorder",
                    Columns = new Column[]{new Column() { Field = "PN", Alias = "Part Number" } }
                    }
                },
                Associations = new Association[]
                {
                    new Association() { TableName1="BL", Field1="DN N°", TableName2="BOMorder", Field2="DN N°" }
                },
                Conditions = new Condition[]
                {
                    new Condition() { Table="BOMorder", Restriction="Returned=1" },
                    new Condition() { Table="BOMorder", Restriction="DN N°="+ x_strDN }
                }
            });
        }

        /// <summary>
        /// Three-way answer: 1 when the DN's Sent value prints as 'True', 0 for any other value and
        /// -1 when the DN has no BL row.
        /// </summary>
        public int IsDNSent(string x_strDN)
        {
            int r_isSent = -1;
            string sqlSent = MySQLRequestCreator.SelectInTable("BL", new string[] { "Sent" }, MySQLRequestCreator.CreateCondition("BL", "DN N°", x_strDN));
            DataTable r_data = ConnectedDataBase.SendRequest(sqlSent, ManageDataBase.Access.Read);
            if (r_data.Rows.Count > 0)
            {
                // The comparison is on text, against true.ToString(), which is 'True'.
                r_isSent = r_data.Rows[0][0].ToString() == true.ToString() ? 1 : 0;
            }
            return r_isSent;
        }

        /// <summary>
        /// DN N° values with Sent=0 for the MFG orders of a PCBA. A non-empty x_strMFGorder adds
        /// the '!' restriction on that MFG Order; null or empty adds nothing, leaving every order
        /// of the PCBA in the query.
        /// </summary>
        public string[] GetDNNotSent(string x_strPCB, string x_strMFGorder)
        {
            string[] r_dnNotSent;
            List<Condition> r_condition = new List<Condition>();
            r_condition.Add(new Condition() { Table = "MFGorder", Restriction = "PCBA=" + x_strPCB });
            if (!string.IsNullOrEmpty(x_strMFGorder))
                r_condition.Add(new Condition() { Table = "MFGorder", Restriction = "MFG Order=!" + x_strMFGorder });
            r_condition.Add(new Condition() { Table = "BL", Restriction = "Sent=0" });
            DataTable n_dtDNNotSent = ConnectedDataBase.SendRequest(MySQLRequestCreator.SelectInMultitable(new ParamsSqlList()
            {
                Tables = new Table[] {
                    new Table() { TableName = "BL", Columns=new Column[]{new Column() { Field = "DN N°" } }},
                    new Table() { TableName = "MFGorder" }
                },
                Associations = new Association[] { new Association() { TableName1 = "BL", TableName2 = "MFGorder", Field1 = "MFG Order", Field2 = "MFG Order" } },
                Conditions = r_condition.ToArray()
            }), ManageDataBase.Access.Read);

            r_dnNotSent = new string[n_dtDNNotSent.Rows.Count];
            for (int i = 0; i < r_dnNotSent.Length; i++)
            {
               r_dnNotSent[i] = n_dtDNNotSent.Rows[i][0].ToString();
            }
            return r_dnNotSent;
        }
        #endregion
        #region BOM order id specific

        /// <summary>
        /// Numeric N° IDs of BOMorder rows for a part number within an MFG order, from the
        /// stock-prep condition for that part number plus the order. With x_blSent, the text
        /// `Sent`='0' inside that condition is swapped for `Sent`='1'.
        /// </summary>
        public int[] GetBOMorderID(string x_strPartNumber, string x_strMFGorder, bool x_blSent = false)
        {
            int[] r_BOMid;
            string strSqlBOMorderId = m_StockManagement.GetConditionStockPrep(x_strPartNumber) + " AND " +
                      MySQLRequestCreator.CreateCondition("MFGorder", "Mfg Order", x_strMFGorder);

            if (x_blSent)
            {
                // Plain text replacement: it takes effect only where the condition holds exactly
                // `Sent`='0' with these backticks and quotes; otherwise the condition is sent
                // unchanged.
                strSqlBOMorderId = strSqlBOMorderId.Replace("`Sent`='0'", "`Sent`='1'");
            }

            DataTable n_dataInfoBOMorder = ConnectedDataBase.SendRequest(MySQLRequestCreator.SelectInMultitable(new Table[] {
                new Table() { TableName = "BOMorder", Columns = new Column[] { new Column() { Field = "N°" } } },
                new Table() { TableName = "BL" },
                new Table() { TableName = "MFGorder" } },
                new Association[] { new Association() { TableName1 = "BOMorder", TableName2 = "BL", Field1 = "DN N°", Field2 = "DN N°" },
                                          new Association() { TableName1 = "MFGorder", TableName2 = "BL", Field1 = "MFG Order", Field2 = "MFG Order" } },
                strSqlBOMorderId
            ), ManageDataBase.Access.Read);
            r_BOMid = new int[n_dataInfoBOMorder.Rows.Count];
            for (int i = 0; i < r_BOMid.Length; i++)
            {
                r_BOMid[i] = Convert.ToInt32(n_dataInfoBOMorder.Rows[i][0]);
            }

            return r_BOMid;
        }

        /// <summary>
        /// MovedToPT of a BOMorder row, or null rather than an empty string when the N° is unknown,
        /// which keeps a missing row apart from an empty field.
        /// </summary>
        public string GetBOMMovedToPT(string x_BOMID)
        {
            DataTable r_data;

            r_data = ConnectedDataBase.SendRequest(
                        MySQLRequestCreator.SelectInTable("BOMorder",
                                    new string[] { "MovedToPT" },
                                    MySQLRequestCreator.CreateCondition("BOMorder", "N°", x_BOMID)),
                        ManageDataBase.Access.Read
                    );

            return r_data.Rows.Count > 0 ? r_data.Rows[0][0].ToString() : null;
        }

        /// <summary>
        /// Reads a BOMorderPT row by N° and returns MovedToPTStockID when x_stockPT is true, Stock
        /// ID otherwise; both columns are fetched and the index picks one. Null when no row
        /// matches.
        /// </summary>
        public string GetMovedToPTStockID(string x_MovedToPTID, bool x_stockPT)
        {
            DataTable r_data;
            r_data = ConnectedDataBase.SendRequest(
                        MySQLRequestCreator.SelectInTable("BOMorderPT", new string[] { "Stock ID", "MovedToPTStockID" },
                            MySQLRequestCreator.CreateCondition("BOMorderPT", "N°", x_MovedToPTID)),
                        ManageDataBase.Access.Read
                    );
            int i = x_stockPT ? 1 : 0;
            return r_data.Rows.Count > 0 ? r_data.Rows[0][i].ToString() : null;
        }

        /// <summary>
        /// Delivered Qty of one BOMorder row as an int, or -1 when the N° is unknown;
        /// Convert.ToInt32 throws on a NULL quantity.
        /// </summary>
        public int GetBOMDeliveredQty(string x_strBOMID)
        {
            DataTable r_data;

            r_data = ConnectedDataBase.SendRequest(
                        MySQLRequestCreator.SelectInTable("BOMorder",
                                new string[] { "Delivered Qty" },
                                MySQLRequestCreator.CreateCondition("BOMorder", "N°", x_strBOMID)
                        ),
                        ManageDataBase.Access.Read
                    );

            return r_data.Rows.Count > 0 ? Convert.ToInt32(r_data.Rows[0][0]) : -1;
        }

        /// <summary>
        /// Sum of Delivered Qty over a part number's BOMorder rows, further limited by a
        /// caller-supplied SQL condition on DNs. Returns 0 when nothing matches, because SQL SUM
        /// over no rows yields NULL, which arrives here as DBNull.
        /// </summary>
        public int GetInPrepSentTot(string x_strPartNumber, string x_strConditionSQLDN)
        {
            int r_tot = 0;
            // The caller's condition is spliced in by replacing the text 'WHERE' in the generated
            // query with 'WHERE <condition> AND'; String.Replace changes every occurrence, and the
            // condition can only use columns of BOMorder, the single table in this query.
            DataTable n_dataSent = ConnectedDataBase.SendRequest(MySQLRequestCreator.SelectInMultitable(new ParamsSqlList()
            {
                Tables = new Table[] {
                    new Table()
                    {
                        TableName = "BOMorder",
                        Columns = new Column[] { new Column() { Field = "(SUM)Delivered Qty" } }
                    }
                },
                Conditions = new Condition[] { new Condition() { Table = "BOMorder", Restriction = "PN=" + x_strPartNumber } }
            }).Replace("WHERE", "WHERE " + x_strConditionSQLDN + " AND "), ManageDataBase.Access.Read);

            if (n_dataSent.Rows.Count > 0)
            {
                if (n_dataSent.Rows[0][0] != DBNull.Value)
                {
                    r_tot = Convert.ToInt32(n_dataSent.Rows[0][0]);
                }
            }

            return r_tot;
        }

        /// <summary>
        /// Generic one-field reader on BOMorder keyed by N°, with an empty string for an unknown
        /// ID.
        /// </summary>
        public string BOMorderData(string x_strBOMorderID, string x_strField)
        {
            string r_data = "";
            DataTable r_datatable = ConnectedDataBase.SendRequest(MySQLRequestCreator.SelectInTable(
                "BOMorder", new string[] { x_strField },
                MySQLRequestCreator.CreateCondition("BOMorder", "N°", x_strBOMorderID)), ManageDataBase.Access.Read);
            if (r_datatable.Rows.Count > 0)
            {
                r_data = r_datatable.Rows[0][0].ToString();
            }
            return r_data;
        }

        /// <summary>
        /// Looks for the BOMorder row matching part number, DN and delivered quantity together and
        /// returns its N° only when exactly one row matches; zero or several matches give null.
        /// </summary>
        public string GuessBOMorderID(string x_strPartNumber, string x_strDN, string x_strDeliveredQty)
        {
            DataTable r_dt = ConnectedDataBase.SendRequest(MySQLRequestCreator.SelectInTable("BOMorder", new string[] { "N°" },
                MySQLRequestCreator.CreateCondition("BOMorder", "PN", x_strPartNumber) + " AND " +
                        MySQLRequestCreator.CreateCondition("BOMorder", "DN N°", x_strDN) + " AND " +
                        MySQLRequestCreator.CreateCondition("BOMorder", "Delivered Qty", x_strDeliveredQty)), ManageDataBase.Access.Read);
            return r_dt.Rows.Count == 1 ? r_dt.Rows[0][0].ToString() : null;
        }

        #endregion
        #region PN's Attached specific
        /// <summary>
        /// Number of part numbers linked to an MPN ID through PartNumberAssembly, parsed from the
        /// first cell of the GetRows result; 0 when the result has no row.
        /// </summary>
        public int GetAttachedPN(string x_strMPNID)
        {
            DataTable n_dtAttachedPN = ConnectedDataBase.SendRequest(MySQLRequestCreator.GetRows("PartNumberAssembly", MySQLRequestCreator.CreateCondition("PartNumberAssembly", "Mfr Part Number ID", x_strMPNID)), ManageDataBase.Access.Read);
            return n_dtAttachedPN.Rows.Count > 0 ? Utils.StringToInt(n_dtAttachedPN.Rows[0][0].ToString()) : 0;
        }
        #endregion
        #region PN via MPN specific
        /// <summary>
        /// Generic one-field reader on MfrPartNumber keyed by ID; null rather than an empty string
        /// when the ID is unknown.
        /// </summary>
        public string DataMfrPartNumber(string x_strMPNID, string x_strField)
        {
            DataTable r_data;

            r_data = ConnectedDataBase.SendRequest(
                        MySQLRequestCreator.SelectInTable(
                            "MfrPartNumber",
                            new string[] { x_strField },
                            MySQLRequestCreator.CreateCondition("MfrPartNumber", "ID", x_strMPNID)
                        ),
                        ManageDataBase.Access.Read
                    );

            return r_data.Rows.Count > 0 ? r_data.Rows[0][0].ToString() : null;
        }

        /// <summary>
        /// PDF, PDF2 and PDF3 paths of an MPN. Unlike DataSheetCase the array always has one slot
        /// per returned column, filled with empty strings when the ID is unknown.
        /// </summary>
        public string[] DataSheetMPN(string x_strMPNID)
        {
            DataTable r_data;

            r_data = ConnectedDataBase.SendRequest(
                        MySQLRequestCreator.SelectInTable(
                            "MfrPartNumber",
                            new string[] { "PDF", "PDF2", "PDF3" },
                            MySQLRequestCreator.CreateCondition("MfrPartNumber", "ID", x_strMPNID)
                        ),
                        ManageDataBase.Access.Read
                    );

            string[] r_paths = new string[r_data.Columns.Count];

            for (int i = 0; i < r_data.Columns.Count; i++)
            {
                r_paths[i] = r_data.Rows.Count > 0 ? r_data.Rows[0][i].ToString() : "";
            }
            return r_paths;
        }

        /// <summary>
        /// Folders holding the MPN's PDF, PDF2 and PDF3 files: each entry is the parent directory
        /// of a path that exists as a file, or an empty string when the field is empty, the file is
        /// missing on disk or the ID is unknown.
        /// </summary>
        public string[] DataSheetFolderMPN(string x_strMPNID)
        {
            DataTable r_data;

            r_data = ConnectedDataBase.SendRequest(
                        MySQLRequestCreator.SelectInTable(
                            "MfrPartNumber",
                            new string[] { "PDF", "PDF2", "PDF3" },
                            MySQLRequestCreator.CreateCondition("MfrPartNumber", "ID", x_strMPNID)
                        ),
                        ManageDataBase.Access.Read
                    );

            string[] r_paths = new string[r_data.Columns.Count];

            for (int i = 0; i < r_data.Columns.Count; i++)
            {
                if (r_data.Rows.Count > 0 && File.Exists(r_data.Rows[0][i].ToString()))
                {
                    // Trailing backslashes are trimmed before GetParent; since File.Exists passed,
                    // the path names a file and its parent is the folder containing it.
                    r_paths[i] = Directory.GetParent((r_data.Rows[0][i].ToString()).TrimEnd('\\')).FullName;
                }
                else
                {
                    r_paths[i] = "";
                }
            }

            return r_paths;
        }

        /// <summary>
        /// Existence test on MfrPartNumber.ID through the count-based FieldValueExists.
        /// </summary>
        public bool MPNExists(string x_strMPNID)
        {
            return FieldValueExists("MfrPartNumber", "ID", x_strMPNID);
        }
        #endregion
        #region Mfr name specific

        /// <summary>
        /// Existence test on MfrName by Manufacturer Name, using SelectAllInTable and counting the
        /// returned rows.
        /// </summary>
        public bool MfrNameExists(string x_strMfrName)
        {
            DataTable r_data;

            r_data = ConnectedDataBase.SendRequest(
                        MySQLRequestCreator.SelectAllInTable(
                            "MfrName",
                            MySQLRequestCreator.CreateCondition("MfrName", "Manufacturer Name", x_strMfrName)
                        ),
                        ManageDataBase.Access.Read
                    );

            return r_data.Rows.Count > 0;
        }

        #endregion
        #region the rest

        /// <summary>
        /// Sends GetRows for the table and condition and treats the first cell of the first row,
        /// parsed with Utils.StringToInt, as a count; existence means that number is above zero,
        /// and a result with no row reads as 0.
        /// </summary>
        public bool FieldValueExists(string x_strTable, string x_strField, string x_strValue)
        {
            DataTable r_data = ConnectedDataBase.SendRequest(
                                    MySQLRequestCreator.GetRows(
                                        x_strTable,
                                        MySQLRequestCreator.CreateCondition(x_strTable, x_strField, x_strValue)
                                    ),
                                    ManageDataBase.Access.Read
                                );
            return (r_data.Rows.Count > 0 ? Utils.StringToInt(r_data.Rows[0][0].ToString()) : 0) > 0;
        }

        /// <summary>
        /// Name of the table's primary key column, taken from the Column_name field of the
        /// GetInfoPrimaryKey result; only the first row is used, so a key made of several columns
        /// yields one name. Empty string when no row is returned.
        /// </summary>
        public string GetNamePrimaryKey(string x_strTable)
        {
            DataTable n_dataPK = ConnectedDataBase.SendRequest(MySQLRequestCreator.GetInfoPrimaryKey(x_strTable), ManageDataBase.Access.Read);
            return n_dataPK.Rows.Count > 0 ? n_dataPK.Rows[0]["Column_name"].ToString() : "";
        }

        /// <summary>
        /// Highest value of the table's primary key: the trailing ';' of the SELECT text is trimmed
        /// so ORDER BY ... DESC can be appended, and the first row of the sorted result is
        /// returned.
        /// </summary>
        public string LastPKValue(string x_table)
        {
            string strPK = GetNamePrimaryKey(x_table);
            DataTable r_dataTable = ConnectedDataBase.SendRequest(MySQLRequestCreator.SelectInTable(x_table, new string[] { strPK }).TrimEnd(';') +
                " ORDER BY `" + x_table + "`.`" + strPK + "` DESC", ManageDataBase.Access.Read);
            return r_dataTable.Rows.Count > 0 ? r_dataTable.Rows[0][strPK].ToString() : "";
        }


        /// <summary>
        /// Color stored in the Color column of the first row where x_field equals x_value;
        /// SystemColors.WindowText when nothing matches or the field is empty, otherwise whatever
        /// Utils.TryConvertColor makes of the text.
        /// </summary>
        public Color GetColor(string x_table, string x_field, string x_value)
        {
            string rgb_val;
            Color r_color = SystemColors.WindowText;
            DataTable r_dataTable = ConnectedDataBase.SendRequest(MySQLRequestCreator.SelectAllInTable(x_table, MySQLRequestCreator.CreateCondition(x_table, x_field, x_value)), ManageDataBase.Access.Read);
            if (r_dataTable.Rows.Count > 0)
            {
                rgb_val = r_dataTable.Rows[0]["Color"].ToString();
                if (!string.IsNullOrEmpty(rgb_val)) r_color = Utils.TryConvertColor(rgb_val);
            }
            return r_color;
        }

        #endregion

        #endregion
    }

    #endregion
}
