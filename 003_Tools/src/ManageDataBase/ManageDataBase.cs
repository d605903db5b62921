/*
 * Wraps one MySQL connection for a WinForms tool and sends every SQL string through a single
 * private SendRequest. That method classifies the statement, checks the current user's rights,
 * runs it and records a log entry. The public Send methods differ only in which output of that
 * core they return. The schema helpers build their queries with MySQLRequestCreator and read the
 * results through the same path. Each operation opens the connection itself and closes it
 * afterwards, while ExportFile and ImportFile run MySqlBackup on that connection behind separate
 * export and import rights. Most errors are shown in message boxes and become empty or default
 * results instead of exceptions.
 */
using System;
using System.Data;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using System.Diagnostics;
using MySql.Data.Types;
using System.IO;
using System.Collections.Generic;

namespace Tools
{
    ///  MySQL.Data.dll
    /// MySQLBackup.net.dll   
    public class ManageDataBase
    {
        /// <summary>
        /// The only connection of the instance; each request opens it and closes it again, so
        /// between calls it is normally closed.
        /// </summary>
        private MySqlConnection m_MySQLConnect;

        /// <summary>
        /// Static, so it is shared by all instances and holds the database of whichever instance
        /// was constructed last.
        /// </summary>
        public static string DataBaseName
        {
            get;
            private set;
        }

        /// <summary>
        /// Read and ForceRead run the statement through a data adapter and return rows; Write and
        /// ForceWrite run it with ExecuteNonQuery. The Force values grant the request even when the
        /// user's rights check fails.
        /// </summary>
        public enum Access
        {
            Read,
            Write,
            ForceRead,
            ForceWrite
        }

        /// <summary>
        /// Chosen by GetRequestType from the first keyword of the statement; Undefined covers
        /// anything not recognised.
        /// </summary>
        public enum RequestType
        {
            Select,
            Insert,
            Update,
            Delete,
            Alter,
            Drop,
            Undefined
        }

        /// <summary>
        /// Returns the raw connection state, not a boolean; after any public call here it is
        /// normally Closed.
        /// </summary>
        public System.Data.ConnectionState IsOpen
        {
            get { return m_MySQLConnect.State; }
        }

        public ManageDataBase(string x_strServer, string x_strPort, string x_strDatabase, string x_strUser, string x_strPassword)
        {
            // Values are joined into key=value pairs separated by semicolons, in the order server,
            // port, database, user, password.
            var l_strConnection = "SERVER=" + x_strServer + ";PORT=" + x_strPort + ";DATABASE=" + x_strDatabase + ";UID=" + x_strUser + ";PASSWORD=" + x_strPassword + "";
            DataBaseName = x_strDatabase;
            m_MySQLConnect = new MySqlConnection(l_strConnection);

        }

        /// <summary>
        /// Only Database is read separately; the full connection string comes from
        /// LogInDataBase.ToString().
        /// </summary>
        public ManageDataBase(LogInDataBase x_LogInInformation)
        {
            DataBaseName = x_LogInInformation.Database;
            m_MySQLConnect = new MySqlConnection(x_LogInInformation.ToString());
        }
        
        /// <summary>
        /// Returns true only if the connection opened; MySQL and system exceptions are shown to the
        /// user and give false instead of propagating. Error numbers 0 and 1045 get fixed messages,
        /// and other MySQL errors show the driver's message.
        /// </summary>
        public bool Open()
        {
            bool x_bRes = false;
            try
            {
                m_MySQLConnect.Open();
                x_bRes = true;
            }
            catch (MySqlException l_MySQLException)
            {
                switch (l_MySQLException.Number)
                {
                    case 0:
                        MessageBox.Show("Cannot connect to server.  Contact administrator", "Connection failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;
                    case 1045:
                        MessageBox.Show("Invalid UserName/password, please try again", "Connection failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;
                    default:
                        MessageBox.Show("Error: Failed to create a database connection.\n" + l_MySQLException.Message, "Connection failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;
                }
            }
            catch (SystemException l_System)
            {
                MessageBox.Show(l_System.Message);
            }

            return x_bRes;
        }

        public void Close()
        {
            m_MySQLConnect.Close();
        }

        /// <summary>
        /// Send a query of UPDATE request
        /// </summary>
        /// <param name="x_strRequest"> Request </param>
        public int SendUpdateRequest(string x_strRequest, Access x_TAccess)
        {
            // The row count is only filled on the Write and ForceWrite path; with Read access the
            // statement goes through the data adapter and this returns 0.
            int l_nbRows = 0;
            long l_lastAutoInsertedId;
            SendRequest(x_strRequest, out l_nbRows, out l_lastAutoInsertedId, x_TAccess);

            return l_nbRows;
        }
        
        /// <summary>
        /// Send a query of INSERT request
        /// </summary>
        /// <param name="x_strRequest"> Request</param>
        public long SendInsertRequest(string x_strRequest, Access x_TAccess)
        {
            // Returns -1 unless the statement is classified as Insert, runs with Write or
            // ForceWrite access and succeeds, in which case it is the driver's LastInsertedId.
            int l_nbRows = 0;
            long l_lastAutoInsertedId;
            SendRequest(x_strRequest, out l_nbRows, out l_lastAutoInsertedId, x_TAccess);

            return l_lastAutoInsertedId;
        }

        /// <summary>
        /// Send a query of SELECT request
        /// </summary>
        /// <param name="x_strRequest"> Request</param>
        /// <returns> DataTable </returns>
        public DataTable SendRequest(string x_strRequest, Access x_TAccess = Access.Read)
        {
            // Defaults to Read, so statements sent through this overload run via the data adapter
            // unless a write access is passed.
            int l_nbRows = 0;
            long l_lastAutoInsertedId;
            return SendRequest(x_strRequest, out l_nbRows, out l_lastAutoInsertedId, x_TAccess);

        }

        /// <summary>
        /// For the last major modification on the table
        /// </summary>
        private DataTable SendRequest(string x_strRequest, out int x_nbRows, out long x_lastAutoInsertedId, Access x_TAccess = Access.Read)
        {
            // Only the Read path fills this table; when access is denied, opening fails, the query
            // errors or the write path runs, the caller gets it empty.
            DataTable x_Table = new DataTable();
            x_nbRows = 0;
            x_lastAutoInsertedId = -1;
            // The transformed string is what gets classified and executed, while ManageLog parses
            // the untouched x_strRequest for the table, values and log.
            string l_strRequest = Utils.DoubleSlash(x_strRequest);

            ManageDataBase.RequestType l_RequestType = GetRequestType(l_strRequest);

            bool l_bSuccess = true;
            // Undefined statements, such as CREATE or anything with leading spaces, produce no
            // debug message.
            if (Global.DebugMode && l_RequestType != RequestType.Undefined)
            {
                CustomMessage.MessageDetails.ShowAsync("Debug mode", "Request sent to the database, request type : " + ManageDataBase.GetRequestType(l_strRequest).ToString() + "\nAt" + Global.CurrentDateTime, new string[] { l_strRequest }, MessageBoxIcon.Asterisk, false);
            }

            string l_strMainTab = ManageLog.GetMainTable(x_strRequest, l_RequestType);
            // Force access skips the per-table rights result entirely.
            bool l_bUserRight = Utils.CheckUserAccessRequest(l_RequestType, l_strMainTab) || x_TAccess == Access.ForceRead || x_TAccess == Access.ForceWrite;

            // Fallback for users with the PCBA flag on the PCBAssembly table. Any insert is
            // allowed, and other statements only when the current user is the designer recorded
            // for the PCB value found in the request.
            if (!l_bUserRight && Global.UserAccess.PCBA && l_strMainTab == "PCBAssembly")
            {
                if (l_RequestType == RequestType.Insert)
                {
                    l_bUserRight = true;
                }
                else
                {
                    string l_strPCB = ManageLog.GetValue(x_strRequest, "PCB", l_RequestType);
                    // The PCB value is bound as a parameter, but LIKE still treats % and _ in it
                    // as wildcards. Only the first matching row's DESIGNER is compared.
                    string l_strCheck = "SELECT `DESIGNER` FROM `PCBAssembly` WHERE `PCB` LIKE @pcb";
                    DataTable l_tDesigner = new DataTable();
                    MySqlCommand l_cmdCheck = new MySqlCommand(l_strCheck, m_MySQLConnect);
                    l_cmdCheck.Parameters.AddWithValue("@pcb", l_strPCB);
                    var l_DataAdapter = new MySqlDataAdapter(l_cmdCheck);
                    try
                    {

                        // The connection is not opened explicitly here; the adapter opens a closed
                        // connection for the fill and closes it again.
                        l_DataAdapter.Fill(l_tDesigner);

                        if (l_tDesigner.Rows.Count > 0)
                        {
                            if (l_tDesigner.Rows[0][0].ToString() == Global.UserAccess.Username)
                                l_bUserRight = true;
                        }
                    }
                    catch (MySqlException e)
                    {
                        CustomMessage.MessageDetails.Show("Error SQL", e.Message, new string[] { l_strRequest }, MessageBoxIcon.Error, false);
                    }
                    catch (MySqlConversionException e)
                    {
                        // Closes the connection and calls Utils.UpdateDateType before asking the
                        // user to restart; the right stays denied.
                        Close();
                        Utils.UpdateDateType(this);
                        CustomMessage.MessageDetails.Show("Error conversion SQL", "Restart the program, data field has been updated\nIf the error persists please contact an administrator" + e.Message, new string[] { l_strRequest }, MessageBoxIcon.Error, true);
                    }
                }
            }

            if (l_bUserRight)
            {
                MySqlCommand l_cmdRequest = new MySqlCommand(l_strRequest, m_MySQLConnect);

                // For every type except Insert the log is initialised before execution, so it sees
                // the data as it was.
                if (l_RequestType != RequestType.Insert)
                    ManageLog.InitLog(this, x_strRequest); //get the log before the request request type/main table

                // If Open fails it has already shown its own message, so nothing runs and no log
                // is written.
                if (!Open())
                    l_bSuccess = false;
                else
                switch (x_TAccess)
                {
                    // The access value, not the statement type, picks the execution path: a SELECT
                    // sent with Write access goes through ExecuteNonQuery and returns an empty
                    // table.
                    case Access.Read:
                    case Access.ForceRead:
                        MySqlDataAdapter l_DataAdapter = new MySqlDataAdapter(l_cmdRequest);
                        try
                        {
                            l_DataAdapter.Fill(x_Table);

                        }
                        catch (MySqlException e)
                        {

                            CustomMessage.MessageDetails.Show("Error SQL", e.Message, new string[] { l_strRequest }, MessageBoxIcon.Error, false);
                            l_bSuccess = false;
                        }
                        catch (MySqlConversionException e)
                        {
                            l_bSuccess = false;
                            Close();
                            Utils.UpdateDateType(this);
                            CustomMessage.MessageDetails.Show("Error conversion SQL", "Restart the program, data field has been updated\nIf the error persists please contact an administrator" + e.Message, new string[] { l_strRequest }, MessageBoxIcon.Error, true);
                        }
                        break;
                    case Access.Write:
                    case Access.ForceWrite:
                        l_cmdRequest.CommandText = l_strRequest;
                        try
                        {
                            x_nbRows = l_cmdRequest.ExecuteNonQuery();
                            // LastInsertedId is only copied for statements classified as Insert,
                            // so other writes leave it at -1.
                            if (l_RequestType == RequestType.Insert)
                                x_lastAutoInsertedId = l_cmdRequest.LastInsertedId;

                        }
                        catch (MySqlException e)
                        {

                            CustomMessage.MessageDetails.Show("Error SQL", e.Message, new string[] { l_strRequest }, MessageBoxIcon.Error, false);
                            l_bSuccess = false;
                        }
                        break;
                    default:
                        MessageBox.Show("Error switch ManageDataBase.cs l131");
                        l_bSuccess = false;
                        break;
                }
                // Closed on every path that reached Open, before any logging happens.
                Close();
                if (l_bSuccess)
                {
                    // Inserts call InitLog only at this point, after they succeeded; SetLog then
                    // writes the entry for every successful statement.
                    if(l_RequestType == RequestType.Insert)
                        ManageLog.InitLog(this, x_strRequest);
                    ManageLog.SetLog(this);
                }
            }
            else
            {
                // The user access string is split for display: "A:1,B:0" becomes "A:,1,B:,0" and
                // then ["A:", "1", "B:", "0"].
                CustomMessage.MessageDetails.Show("Access denied", "Sorry but you don't have the access for this request type", Global.UserAccess.ToString().Replace(":", ":,").Split(','), MessageBoxIcon.Error, false);
            }
            return x_Table;
        }

        /// <summary>
        /// Check if a table exists in the database
        /// </summary>
        /// <param name="x_sTable"> Table name</param>
        public bool TableExist(string x_sTable)
        {
            bool l_bFound = false;
            // Uses the default Read access and the user-rights check; an empty result, including
            // denied access, gives false.
            DataTable l_tListTable = SendRequest(MySQLRequestCreator.GetTable());
            for (int i = 0; i < l_tListTable.Rows.Count; i++)
            {
                // Exact, case-sensitive comparison on the first column; the loop does not stop at
                // the first match.
                if (l_tListTable.Rows[i][0].ToString() == x_sTable)
                {
                    l_bFound = true;
                }
            }

            return l_bFound;
        }

        /// <summary>
        /// Check if a field exists in the database
        /// </summary>
        /// <param name="x_strTable"> Table name</param>
        /// <param name="x_strField"> Field name (collumn) </param>
        public bool FieldExist(string x_strTable, string x_strField)
        {
            bool l_bFound = false;
            DataTable l_tListField = SendRequest(MySQLRequestCreator.GetColumn(x_strTable));
            for (int i = 0; i < l_tListField.Rows.Count; i++)
            {
                // Same rule as TableExist: exact match on the first column of the column listing.
                if (l_tListField.Rows[i][0].ToString() == x_strField)
                {
                    l_bFound = true;
                }
            }

            return l_bFound;
        }

        /// <summary>
        /// Get the number of rows in a table
        /// </summary>
        /// <param name="x_strTable"> Table Name </param>
        public int NumberRows(string x_strTable)
        {
            int l_ROWS = 0;
            DataTable l_tRows = SendRequest(MySQLRequestCreator.GetRows(x_strTable));
            if (l_tRows.Rows.Count > 0)
            {
                // Only the first cell of the first row counts; no rows gives 0.
                l_ROWS = Utils.StringToInt(l_tRows.Rows[0][0].ToString());
            }

            return l_ROWS;
        }

        /// <summary>
        /// Get type of column 
        /// </summary>
        /// <param name="x_strTable"> table Name </param>
        /// <param name="x_strField"> Field Name </param>
        public string TypeField(string x_strTable, string x_strField)
        {
            // Expects at least one row with a Type column; on an empty result Rows[0] throws to
            // the caller.
            return SendRequest(MySQLRequestCreator.GetColumn(x_strTable, x_strField)).Rows[0]["Type"].ToString();
        }

        /// <summary>
        /// Export a file .sql (MySQLBackup.NET.cs)
        /// </summary>
        /// <param name="x_strPath"> Path where the file is exported </param>
        /// <param name="x_strTableToExport"> List of the table to export, if <c>null</c> we export every tables </param>
        public void ExportFile( string x_strPath,  List<string> x_strTableToExport)
        {
            MySqlCommand l_Cmd = new MySqlCommand();
            l_Cmd.Connection = m_MySQLConnect;
            MySqlBackup x_Backup = new MySqlBackup(l_Cmd);
            try
            {
                // Checked before anything is opened; without the ExportTable right only the
                // access-denied message is shown.
                if (Global.UserAccess.ExportTable)
                {
                    Utils.WaitCursor();
                    Open();
                    // Trailing whitespace and backslashes are trimmed before one backslash and the
                    // database name are added. For example, a folder "out\" followed by a space,
                    // with database "tools", gives "out\tools.sql".
                    string path = x_strPath.TrimEnd().TrimEnd('\\') + "\\" + m_MySQLConnect.Database + ".sql";

                    // A null list becomes an empty one, which the library takes as every table.
                    x_Backup.ExportInfo.TablesToBeExportedList = x_strTableToExport == null ? new List<string>() : x_strTableToExport;
                    x_Backup.ExportInfo.AddCreateDatabase = true;
                    x_Backup.ExportCompleted += delegate (object sender, ExportCompleteArgs e) {
                        MessageBox.Show("File has been exported to\n" + path, "Export database", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    };
                    x_Backup.ExportToFile(path);
                    Close();
                    // The log arguments are built in the caller's own list, so a non-null list
                    // comes back with the path at index 0, plus "All data" if it was empty. A null
                    // list gives [path, "All data"].
                    if (x_strTableToExport == null)
                        x_strTableToExport = new List<string>();
                    if(x_strTableToExport.Count <= 0)
                    {
                        x_strTableToExport.Add("All data");
                    }
                    x_strTableToExport.Insert(0, path);
                    ManageLog.SetLog("Export database", x_strTableToExport.ToArray());
                }
                else
                {
                    CustomMessage.MessageDetails.Show("Access denied", "Sorry but you don't have the access for this action", Global.UserAccess.ToString().Replace(":", ":,").Split(','), MessageBoxIcon.Error, false);
                }
            }
            catch (MySqlException e)
            {
                CustomMessage.MessageDetails.Show(string.Format("Error SQL {0}", e.Number), e.Message, new string[] { x_strPath}, MessageBoxIcon.Error, false);
            }
            catch
            {
                // Any exception other than a MySqlException ends up in this generic message.
                MessageBox.Show("Error while exporting file", "Export table", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Cursor reset and Close run after both success and error; Close on an already closed
            // connection does nothing.
            Utils.DefaultCursor();
            Close();
        }

        /// <summary>
        /// Import file .sql in database (MySQLBackup.NET.cs)
        /// </summary>
        /// <param name="x_strPath">Path to the file where the file is stored </param>
        public bool ImportFile(string x_strPath)
        {
            bool x_bImportSuccess = false;
            string l_strHeader = "";
            string l_strCmd = "";
            string cut = "";
            string l_strTableName = "";
            string[] split;
            MySqlCommand l_Cmd = new MySqlCommand();
            l_Cmd.Connection = m_MySQLConnect;
            MySqlBackup x_Backup = new MySqlBackup(l_Cmd);
            try
            {
                if (Global.UserAccess.ImportTable)
                {
                    Utils.WaitCursor();
                    Open();
                    x_Backup.ImportInfo.TargetDatabase = m_MySQLConnect.Database;
                    // The whole dump is read into memory and cut at each "DROP TABLE". split[0]
                    // holds everything before the first table and is imported in one piece.
                    string cmdText = File.ReadAllText(x_strPath);
                    split = cmdText.Split(new string[] { "DROP TABLE" }, StringSplitOptions.None);

                    x_Backup.ImportFromString(split[0]);

                    for (int j = 1; j < split.Length; j++)
                    {
                        // The separator is put back so each piece starts with its own DROP TABLE
                        // statement.
                        cut = "DROP TABLE" + split[j];

                        string[] Header = cut.Split(new string[] { "INSERT INTO" }, StringSplitOptions.None);

                        // A table piece with no "INSERT INTO" is skipped entirely, including its
                        // DROP and CREATE statements.
                        if (Header.Length > 1)
                        {
                            l_strHeader = Header[0];

                            // Header[0] holds the table's DROP and CREATE part, which runs before
                            // any of its data.
                            x_Backup.ImportFromString(l_strHeader);

                            // The data of a large table stands in several INSERT
                            for (int k = 1; k < Header.Length; k++)
                            {
                                l_strTableName = Header[k].Split(new string[] { "/*" }, StringSplitOptions.None)[0];

                                // l_strCmd keeps "INSERT INTO" plus the table and column list up
                                // to ") VALUES", and every batch of this segment reuses it as its
                                // prefix.
                                l_strCmd = "INSERT INTO" + l_strTableName.Split(new string[] { ") VALUES" }, StringSplitOptions.None)[0] + ") VALUES";
                                // Splitting on ")," gives one element per row tuple with its
                                // closing ")," removed; the loop below adds it back.
                                string[] l_tAllValues = l_strTableName.Split(new string[] { "VALUES" }, StringSplitOptions.None)[1].Split(new string[] { ")," }, StringSplitOptions.None);

                                l_strHeader = l_strCmd;

                                // Request is too long, send 500 lines by 500 lines
                                for (int i = 0; i < l_tAllValues.Length; i++)
                                {
                                    l_strHeader += l_tAllValues[i] + "),";
                                    // A batch is sent when i reaches 500, 1000 and so on, and the
                                    // rest at the last index. With 1201 tuples the batches cover
                                    // indices 0–500 (501 rows), 501–1000 (500 rows) and 1001–1200
                                    // (200 rows). If the last index is a multiple of 500, this
                                    // branch wins.
                                    if (i == l_tAllValues.Length - 1)
                                    {
                                        x_Backup.ImportFromString(l_strHeader);
                                    }
                                    else if (i % 500 == 0 && i != 0)
                                    {
                                        // Mid-stream batches replace the trailing comma with ';'
                                        // and start again from the prefix; the final batch is sent
                                        // as accumulated.
                                        x_Backup.ImportFromString(l_strHeader.TrimEnd(',') + ";");
                                        l_strHeader = l_strCmd;
                                    }
                                }
                            }
                        }
                    }


                    // The success message and log entry are only reached if nothing threw along
                    // the way.
                    Close();
                    MessageBox.Show("File has been import from\n" + x_strPath, "Import database", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    ManageLog.SetLog("Import in database", new string[] { x_strPath });
                    x_bImportSuccess = true;
                }
                else
                {
                    CustomMessage.MessageDetails.Show("Access denied", "Sorry but you don't have the access for this action", Global.UserAccess.ToString().Replace(":", ":,").Split(','), MessageBoxIcon.Error, false);
                }
            }
            catch (MySqlException e)
            {
                CustomMessage.MessageDetails.Show(string.Format("Error SQL {0}", e.Number), e.Message, new string[] { x_strPath }, MessageBoxIcon.Error, false);
            }
            catch
            {
                MessageBox.Show("Error while importing file", "Import table", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Runs on every path, so the connection is closed even after an error.
            Close();
            Utils.DefaultCursor();
            return x_bImportSuccess;
        }

        /// <param name="x_strRequest">Request on database</param>
        /// <returns> Request<c>RequestType</c></returns>
        public static RequestType GetRequestType(string x_strRequest)
        {
            // Matching is on the upper-cased start of the string, so leading whitespace or a
            // leading comment gives Undefined.
            RequestType l_RequestType = RequestType.Undefined;

            if (x_strRequest.ToUpper().StartsWith("SELECT") || x_strRequest.ToUpper().StartsWith("SET")) //SET = SET SQL_SAFE_UPDATES = 0; -> Happend before an UPDATE or DELETE
            {
                l_RequestType = RequestType.Select;
            }
            else if (x_strRequest.ToUpper().StartsWith("INSERT"))
            {
                l_RequestType = RequestType.Insert;
            }
            else if (x_strRequest.ToUpper().StartsWith("UPDATE"))
            {
                l_RequestType = RequestType.Update;
            }
            else if (x_strRequest.ToUpper().StartsWith("DELETE"))
            {
                l_RequestType = RequestType.Delete;
            }
            else if (x_strRequest.ToUpper().StartsWith("DROP") || x_strRequest.ToUpper().StartsWith("TRUNCATE"))
            {
                // TRUNCATE is classified the same as DROP.
                l_RequestType = RequestType.Drop;
            }
            else if (x_strRequest.ToUpper().StartsWith("ALTER"))
            {
                l_RequestType = RequestType.Alter;
            }
            // Statements such as CREATE, SHOW or REPLACE fall through as Undefined.
            return l_RequestType;
        }
    }
}
