namespace Tools
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Forms;

    /// <summary>
    /// Global parameters and objects
    /// </summary>
    /// 
    public static class Global
    {
        /// <summary>
        /// Data structure to control user access in database
        /// </summary>
        /// 
        public class TUserAccess
        {
            /// <summary>
            /// List in textf format user permission  
            /// </summary>
            /// <returns>
            /// String format of access structure
            /// </returns>
            public override string ToString()
            {
                string strAccess = "Permission for the user " + Username + " : ";

                // Reflection picks up every public bool field, so a new flag shows up here without
                // changes. It must still be read from its own column in InitUserAccess.
                foreach (var varFlag in GetType().GetFields().Where(x_Type => x_Type.FieldType == true.GetType()))
                {
                    // bool.ToString() yields "True", so only set flags are listed.
                    strAccess += varFlag.GetValue(this).ToString() == true.ToString() ? varFlag.Name + "," : "";
                }

                // A comma appears only when at least one flag was appended, so more than one split
                // part means some permission is set. For example, Select alone gives "Permission
                // for the user bob : Select," and then "... : Select" once trimmed.
                var varRet = strAccess.Split(',').Length > 1 ? strAccess.TrimEnd(',') : "The user " + Username + " has no permission";

                return varRet;
            }

            //*************** Variables ***************

            public string Username;         /// user name in MySQL table Users
            public string WindowsName;      /// user name on windows login
            public bool ArchiveProtect;     /// Force archive protection on form closed or 
            public bool Delete;             /// Delete row in table
            public bool Select;             /// Select from table
            public bool Update;             /// Update row in table
            public bool Insert;             /// Insert new row in table
            public bool Alter;              /// Alter MySQL table
            public bool Drop;               /// Delete MySQL table/schema

            public bool PCBA;               /// PCBA Protected form

            public bool ExportFile;         /// Export data(file)
            public bool AdminPanel;         /// Admin panel 
            public bool UserTools;          /// Access to user tools
            public bool TableTools;         /// Access to tabel manipulation
            public bool CryptTools;         /// Access to password cryting string

            public bool ExportTable;        /// Export Table in MySQL
            public bool ImportTable;        /// Import Table in MySQL

            public bool DeleteStock;        /// Delete BL AND Stock
            public bool UpdateStock;        /// Update Stock, automotive systeme etc...
            public bool InsertStock;        /// Insert from FabSpec/ BOM/ RaidLite/ DFM Rep...

            public bool DeleteBOM;          /// Delete bom line or section
            public bool UpdateBOM;          /// Update BOM
            public bool InsertBOM;          /// Insert BOM (lines)

            public bool Librarian;          /// Permission to form accessing library MySQL SCHEMA

            //*************** Debug ***************

            /// <summary>
            /// Initialize user with select access only
            /// </summary>
            public TUserAccess()
            {
                // PCBA and Librarian are not assigned here and keep the bool default false, so a
                // new instance grants Select only.
                Username = "";
                WindowsName = "";

                ArchiveProtect = false;

                Delete = false;
                Select = true;
                Update = false;
                Insert = false;
                Alter = false;
                Drop = false;

                ExportFile = false;

                AdminPanel = false;
                UserTools = false;
                TableTools = false;
                CryptTools = false;

                ExportTable = false;
                ImportTable = false;

                DeleteStock = false;
                UpdateStock = false;
                InsertStock = false;

                DeleteBOM = false;
                UpdateBOM = false;
                InsertBOM = false;
            }
        }

        /// <summary>
        /// Private attribut for <b>UserAccess</b> property
        /// </summary>
        private static TUserAccess PrivateUserAccess;

        /// <summary>
        /// Available database content (Schema;Tables;Fields)
        /// </summary>
        public static Dictionary<string, string[]> DataTableField { get; private set; }

        /// <summary>
        /// Debug mode flag for long computing action on project testing
        /// </summary>
        public static bool DebugMode { get; set; } = false;

        /// <summary>
        /// Current date in string format YYYY-MM-DD
        /// </summary>
        public static string CurrentDate
        {
            get
            {
                // This uses local time, not UTC.
                return DateTime.Now.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Current date and time in sortable string format
        /// </summary>
        public static string CurrentSQLDate
        {
            get
            {
                // The "s" format gives local time as yyyy-MM-ddTHH:mm:ss, with no time zone.
                return DateTime.Now.ToString("s");
            }
        }

        /// <summary>
        /// Current date and time in string format 
        /// </summary>
        public static string CurrentDateTime
        {
            get
            {
                return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            }
        }

        /// <summary>
        /// Table of the cases and its fields (case name, path of the footprint)
        /// </summary>
        public const string DVPCase = "Case";
        public const string DVPCaseFieldCase = "Case";
        public const string DVPCaseFieldPath = "Path";

        /// <summary>
        /// Global counter of opened MessageDetails
        /// </summary>
        public static int MessageDetailsOpened { get; private set; } = 0;

        /// <summary>
        /// Maximum MessageDetails opened
        /// </summary>
        public static int MaxMessageDetails { get; } = 30;

        /// <summary>
        /// Increment or decrement counter of opened forms
        /// </summary>
        /// <param name="l_bIncrement">Increment or decrement counter</param>
        public static void AddMessageDetails(bool l_bIncrement)
        {
            // There is no bound here and MaxMessageDetails is not checked. Each decrement must
            // pair with an earlier increment, or the count drops below zero.
            if (!l_bIncrement)
                MessageDetailsOpened--;
            else
                MessageDetailsOpened++;
        }

        /// <summary>
        /// Global counter of opened windows
        /// </summary>
        private static Dictionary<string, int> WindowsOpened { get; set; } = new Dictionary<string, int>();

        /// <summary>
        /// Maximum windows opened per form
        /// </summary>
        public static int MaxWindows { get; } = 3;

        /// <summary>
        /// Stock relative table lists
        /// </summary>
        public static string[] StockTable { get; } = { "Stock", "BL", "BOMorder", "MFGOrder" };

        /// <summary>
        /// MySQLType dropdownlist in table parent form
        /// </summary>
        public static string[] MySQLDataType { get; } = 
        { 
            "TINYINT",          // Integer 
            "SMALLINT", 
            "MEDIUMINT", 
            "INT",
            "BIGINT",

            "DECIMAL",          // Real number 
            "FLOAT", 
            "DOUBLE",
            "REAL",

            "BIT", 
            "BOOLEAN", 
            "SERIAL", 

            "DATE",             // Date
            "DATETIME",
            "TIMESTAMP",
            "TIME",
            "YEAR",

            #region String 
             
            "CHAR",             // Char string

            "VARCHAR",          // String char var len

            "TINYTEXT",         // Very long string
            "TEXT",
            "MEDIUMTEXT",
            "LONGTEXT",

            "BINARY",           // Bit string 

            "VARBINARY",        

            "TINYBLOB",         // Very long bit string
            "MEDIUMBLOB",
            "BLOB",
            "LONGBLOB",
            #endregion
        };

        /// <summary>
        /// MySQLLength dictionary in table parent form as ToolTip and login check <br/>
        /// <b>Warning: </b>Each key in dictionary must be defined in <b> MySQLDataType </b> <br/>
        /// See <see cref="MySQLDataType"/>
        /// </summary>
        public static Dictionary<string, string> MySQLDataTypeLength { get; } = new Dictionary<string, string>()
        {
            { "BIT", "Storing X bits per value, maximum is 64" },
            { "CHAR", "String length, maximum is 255" },
            { "VARCHAR", "Variable string length where X is the\neffective max length\nmaximum is 65,535" },

            { "BINARY", "Stores byte, maximum is 255" },
            { "VARBINARY", "Variable byte length where X is the\neffective max length\nmaximum is 65,535" },
        };

        /// <summary>
        /// Initialize used tables of current database and all columns
        /// </summary>
        /// <param name="x_DataBase">Actual database instance</param>
        /// <param name="x_bAdmin">Optionnal argument to initialize Admin user</param>
        public static void InitGlobalObject(ManageDataBase x_DataBase, bool x_bAdmin = false)
        {
            DataTableField = InitTableDictionnary(x_DataBase);
            // User access is set after DataTableField because its setter fires
            // ActionOnUserAccessReset, and handlers then already see the table dictionary filled.
            UserAccess = InitUserAccess(x_DataBase, x_bAdmin);
        }

        /// <summary>
        /// Debug, initialize global variables
        /// </summary>
        public static void InitGlobalObjectTest()
        {

            // Only DataTableField is filled here, so UserAccess keeps its current value.
            Dictionary<string, string[]> varTable = new Dictionary<string, string[]>();

            varTable.Add("TableA", new string[] { "FieldA", "FieldB", "FieldC", "FieldD", "FieldE", "FieldF" });
            varTable.Add("TableB", new string[] { "FieldA", "FieldB", "FieldC", "FieldD", "FieldE", "FieldF" });
            varTable.Add("TableC", new string[] { "FieldA", "FieldB", "FieldC", "FieldD", "FieldE", "FieldF" });
            varTable.Add("TableD", new string[] { "FieldA", "FieldB", "FieldC", "FieldD", "FieldE", "FieldF" });
            varTable.Add("TableE", new string[] { "FieldA", "FieldB", "FieldC", "FieldD", "FieldE", "FieldF" });
            varTable.Add("TableF", new string[] { "FieldA", "FieldB", "FieldC", "FieldD", "FieldE", "FieldF" });

            DataTableField = varTable;
        }

        /// <summary>
        /// Initialize all available columns in requiered database
        /// </summary>
        /// <param name="x_DataBase">Established connection with MySQL database</param>
        /// <returns>A dictionary where
        /// is stored table name and its colummns
        /// </returns>
        private static Dictionary<string, string[]> InitTableDictionnary(ManageDataBase x_DataBase)
        {
            Dictionary<string, string[]> varTableDictionnary = new Dictionary<string, string[]>();

            // Debug mode is switched off for the metadata requests and restored to its earlier
            // value afterwards.
            bool bActualDebugState = DebugMode;
            DebugMode = false;

            // The table name is read from the first column of each row.
            DataTable varTablesNameDataTable = x_DataBase.SendRequest(MySQLRequestCreator.GetTable(), ManageDataBase.Access.Read);
            string[] varTablesName = new string[varTablesNameDataTable.Rows.Count];

            for (int idTable = 0; idTable < varTablesName.Length; idTable++)
            {
                varTablesName[idTable] = varTablesNameDataTable.Rows[idTable][0].ToString();
            }

            for (int idxTableId = 0; idxTableId < varTablesName.Length; idxTableId++)
            {
                // One extra request is sent per table, so N tables cost N + 1 requests.
                DataTable varColumnDatatable = x_DataBase.SendRequest(MySQLRequestCreator.GetColumn(varTablesName[idxTableId]), ManageDataBase.Access.Read);
                string[] varColumns = new string[varColumnDatatable.Rows.Count];

                for (int idColumn = 0; idColumn < varColumns.Length; idColumn++)
                {
                    // Column names are read from the "Field" column of each result row.
                    varColumns[idColumn] = varColumnDatatable.Rows[idColumn]["Field"].ToString();
                }

                // Dictionary.Add throws ArgumentException if the same table name comes back twice.
                varTableDictionnary.Add(varTablesName[idxTableId], varColumns);
            }

            DebugMode = bActualDebugState;

            return varTableDictionnary;
        }

        /// <summary>
        /// Initialize global user access structure
        /// </summary>
        /// <param name="x_DataBase">Established connection with MySQL database</param>
        /// <param name="x_bAdmin">Optionnal parameter to initialize access variables as Admin</param>
        /// <returns>Instance of available user access</returns>
        private static TUserAccess InitUserAccess(ManageDataBase x_DataBase, bool x_bAdmin)
        {
            TUserAccess varRet = new TUserAccess(); 

            if (x_bAdmin)
            {
                // The admin path never touches the database, so x_DataBase may be null here.
                // WindowsName stays empty and ArchiveProtect stays false.
                varRet = new TUserAccess
                {
                    Username = LogIn.LastUserName,

                    Delete = true,
                    Select = true,
                    Update = true,
                    Insert = true,
                    Alter = true,
                    Drop = true,

                    ExportFile = true,

                    AdminPanel = true,
                    UserTools = true,
                    TableTools = true,
                    CryptTools = true,

                    ExportTable = true,
                    ImportTable = true,

                    DeleteStock = true,
                    InsertStock = true,
                    UpdateStock = true,

                    DeleteBOM = true,
                    InsertBOM = true,
                    UpdateBOM = true,

                    Librarian = true,

                    PCBA = true
                };
            }
            else
            {
                // With no database and no admin flag, the default Select-only instance with an
                // empty Username is returned.
                if (x_DataBase != null)
                {
                    // Each flag below is true only when its column exists and its text equals
                    // "True". A missing column gives false, even for Select, which the constructor
                    // defaults to true. A stored value rendered as "1" also reads as false.
                    DataTable varAccessDataTable = x_DataBase.SendRequest(MySQLRequestCreator.SelectAllInTable(
                        "Users",
                        MySQLRequestCreator.CreateCondition("Users", "Username", LogIn.LastUserName)),
                        ManageDataBase.Access.ForceRead);

                    // Zero rows and duplicate rows are both rejected. The error is shown and the
                    // default instance is returned with an empty Username and Select only.
                    if (varAccessDataTable.Rows.Count != 1)
                    {
                        Tools.CustomMessage.MessageDetails.Show("Error user", "The username was not found in the database\n",
                            new string[] { "User not found : " + LogIn.LastUserName
                            }, MessageBoxIcon.Error, true);
                    }
                    else
                    {
                        // Adapt here access name parameter to feet database
                        varRet = new TUserAccess
                        {
                            Username = LogIn.LastUserName,

                            WindowsName = varAccessDataTable.Columns.Contains("WindowsName") ? varAccessDataTable.Rows[0]["WindowsName"].ToString() : "",
                            ArchiveProtect = varAccessDataTable.Columns.Contains("ArchiveProtect") ? varAccessDataTable.Rows[0]["ArchiveProtect"].ToString() == true.ToString() : false,

                            Delete = varAccessDataTable.Columns.Contains("Delete") ? varAccessDataTable.Rows[0]["Delete"].ToString() == true.ToString() : false,
                            Select = varAccessDataTable.Columns.Contains("Select") ? varAccessDataTable.Rows[0]["Select"].ToString() == true.ToString() : false,
                            Update = varAccessDataTable.Columns.Contains("Update") ? varAccessDataTable.Rows[0]["Update"].ToString() == true.ToString() : false,
                            Insert = varAccessDataTable.Columns.Contains("Insert") ? varAccessDataTable.Rows[0]["Insert"].ToString() == true.ToString() : false,
                            Alter = varAccessDataTable.Columns.Contains("Alter") ? varAccessDataTable.Rows[0]["Alter"].ToString() == true.ToString() : false,
                            Drop = varAccessDataTable.Columns.Contains("Drop") ? varAccessDataTable.Rows[0]["Drop"].ToString() == true.ToString() : false,

                            ExportFile = varAccessDataTable.Columns.Contains("ExportFile") ? varAccessDataTable.Rows[0]["ExportFile"].ToString() == true.ToString() : false,

                            AdminPanel = varAccessDataTable.Columns.Contains("AdminPanel") ? varAccessDataTable.Rows[0]["AdminPanel"].ToString() == true.ToString() : false,
                            UserTools = varAccessDataTable.Columns.Contains("UserTools") ? varAccessDataTable.Rows[0]["UserTools"].ToString() == true.ToString() : false,
                            TableTools = varAccessDataTable.Columns.Contains("TableTools") ? varAccessDataTable.Rows[0]["TableTools"].ToString() == true.ToString() : false,
                            CryptTools = varAccessDataTable.Columns.Contains("CryptTools") ? varAccessDataTable.Rows[0]["CryptTools"].ToString() == true.ToString() : false,

                            ExportTable = varAccessDataTable.Columns.Contains("ExportTable") ? varAccessDataTable.Rows[0]["ExportTable"].ToString() == true.ToString() : false,
                            ImportTable = varAccessDataTable.Columns.Contains("ImportTable") ? varAccessDataTable.Rows[0]["ImportTable"].ToString() == true.ToString() : false,

                            DeleteStock = varAccessDataTable.Columns.Contains("DeleteStock") ? varAccessDataTable.Rows[0]["DeleteStock"].ToString() == true.ToString() : false,
                            InsertStock = varAccessDataTable.Columns.Contains("InsertStock") ? varAccessDataTable.Rows[0]["InsertStock"].ToString() == true.ToString() : false,
                            UpdateStock = varAccessDataTable.Columns.Contains("UpdateStock") ? varAccessDataTable.Rows[0]["UpdateStock"].ToString() == true.ToString() : false,

                            DeleteBOM = varAccessDataTable.Columns.Contains("DeleteBOM") ? varAccessDataTable.Rows[0]["DeleteBOM"].ToString() == true.ToString() : false,
                            InsertBOM = varAccessDataTable.Columns.Contains("InsertBOM") ? varAccessDataTable.Rows[0]["InsertBOM"].ToString() == true.ToString() : false,
                            UpdateBOM = varAccessDataTable.Columns.Contains("UpdateBOM") ? varAccessDataTable.Rows[0]["UpdateBOM"].ToString() == true.ToString() : false,

                            Librarian = varAccessDataTable.Columns.Contains("Librarian") ? varAccessDataTable.Rows[0]["Librarian"].ToString() == true.ToString() : false,

                            PCBA = varAccessDataTable.Columns.Contains("PCBA") ? varAccessDataTable.Rows[0]["PCBA"].ToString() == true.ToString() : false
                        };
                    }
                }
            }

            return varRet;
        }

        /// <summary>
        /// Reset user access after DB stuff (Add/Remove/Edit User)
        /// </summary>
        /// <param name="x_DataBase">Active connected database</param>
        public static void ResetUserAccess(ManageDataBase x_DataBase)
        {
            // This always reloads as a non-admin user, so a session started with x_bAdmin loses
            // those flags and takes whatever the Users row grants.
            UserAccess = InitUserAccess(x_DataBase, false);
        }

        /// <summary>
        /// Global Active User access structure
        /// </summary>
        public static TUserAccess UserAccess
        {
            get
            {
                // This is null until InitGlobalObject or ResetUserAccess has run, because
                // InitGlobalObjectTest never sets it.
                return PrivateUserAccess;
            } 
            private set
            {
                PrivateUserAccess = value;
                // Every assignment fires the callback, including the first one in
                // InitGlobalObject, so handlers also run at startup and not only on a reset.
                ActionOnUserAccessReset();
            }
        }

        /// <summary>
        /// Action in forms on UserAccess reset and call
        /// <br />
        /// /// <code>
        /// ActionOnUserAccessReset ... => new(() => {  }); <br />
        /// </code>
        /// </summary>
        public static Action ActionOnUserAccessReset = new Action(() => { });

        /// <summary>
        /// Add a new form to windows token list and close form if token overbypass setup token overbypass
        /// </summary>
        /// <param name="x_strForm">Active new windows</param>
        public static void NewFormOpened(Form x_strForm)
        {
            // Init count if not found
            if (!WindowsOpened.ContainsKey(x_strForm.Name))
                WindowsOpened.Add(x_strForm.Name, 1);
            
            // Else increment
            else
                WindowsOpened[x_strForm.Name]++;

            // If 3 more opened forms
            if (WindowsOpened[x_strForm.Name] > MaxWindows)
            {
                // The count is raised before the check, so the rejected form is counted too. With
                // MaxWindows 3, the fourth open of a form with the same Name makes the count 4 and
                // closes that form. The count falls back only through ClosedForm, which ignores
                // unknown names and never goes below zero. All forms that share a Name share one
                // counter.
                x_strForm.Close();
                MessageBox.Show($"Too many form '{x_strForm.Name}' has been opened" +
                    "\nClose one of them before re-opening a new form", "Form overflow", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Remove item from opened window collection on form closed
        /// </summary>
        /// <param name="x_strFormName"></param>
        public static void ClosedForm(string x_strFormName)
        {
            // If form key item is opened
            if (WindowsOpened.ContainsKey(x_strFormName))
            {
                // If token greater than 0
                WindowsOpened[x_strFormName] = WindowsOpened[x_strFormName] > 0 ? WindowsOpened[x_strFormName]-1 : 0;
            }
        }
    }
}
