/*
 * Turns SQL request text aimed at a fixed set of watched tables into audit-log rows, and also
 * writes explicit log entries. InitLog finds the request's type, table and leading field by
 * splitting on keywords and backticks. It hands a watched table to InsertTable, ModifyTable or
 * DeleteTable, which build Action, CommentN and OldCommentN entries from the request and the
 * table's current row, and it keeps the finished insert request in m_strRequest.
 * SetLog(ManageDataBase) then sends that request, so InitLog must come first. SetLog(string,
 * string[]) writes directly through the database given to InitDataBase, and GetAlias shortens
 * table and field names for display.
 */
using MySql.Data.MySqlClient;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace Tools
{
    public static class ManageLog
    {
        /// <summary>
        /// Database used only by SetLog(string, string[]); it stays null until InitDataBase runs,
        /// and until then that method writes nothing.
        /// </summary>
        private static ManageDataBase m_ConnectedDataBase { get; set; }
        /// <summary>
        /// Insert request built by the last InitLog call, or null when that request touched no
        /// watched table; SetLog(ManageDataBase) sends it but leaves it in place until the next
        /// InitLog replaces it.
        /// </summary>
        private static string m_strRequest { get; set; }

        /// <summary>
        /// Sets the database used by the log.
        /// </summary>
        /// <param name="x_ConnectedDataBase">The x connected data base.</param>
        public static void InitDataBase(ManageDataBase x_ConnectedDataBase)
        {
            m_ConnectedDataBase = x_ConnectedDataBase;
        }

        /// <summary>
        /// Initializes the log.
        /// </summary>
        /// <param name="x_ConnectedDataBase">The x connected data base.</param>
        /// <param name="x_strRequest">The x string request.</param>
        public static void InitLog(ManageDataBase x_ConnectedDataBase, string x_strRequest)
        {
            // InitLog has to run before the logged request itself is executed, because ModifyTable
            // and DeleteTable read the row's current values from the database to record what it
            // held.
            RequestSimplifier RS = new RequestSimplifier(x_ConnectedDataBase);
            List<string> strValue = new List<string>();
            string strTable;
            string strExpectedField;
            string strRealField;
            string alias;
            // The request type decides which keyword GetMainTable and GetFirstField split on, and
            // which handler runs below.
            ManageDataBase.RequestType requestType = ManageDataBase.GetRequestType(x_strRequest);

            // These three entries start every row, and the count check at the end relies on there
            // being exactly three of them.
            strValue.Add("N°=NULL");
            strValue.Add("DateLog=" + Global.CurrentDateTime);
            strValue.Add("User=" + Global.UserAccess.Username);

            strTable = GetMainTable(x_strRequest, requestType);
            // For an update, strExpectedField is the first column assigned after SET. strRealField
            // is always taken the Undefined way, from the first table-qualified column after
            // WHERE: "WHERE `Case`.`Case`='0603'" gives "Case".
            strExpectedField = GetFirstField(x_strRequest, requestType);
            strRealField = GetFirstField(x_strRequest, ManageDataBase.RequestType.Undefined);

            switch (requestType)
            {
                // Table names match case-insensitively; the first matching watch entry is handled
                // and the loop stops.
                case ManageDataBase.RequestType.Insert:
                    for (int i = 0; i < m_WatchTable.Length; i++)
                    {
                        if ((strTable).ToUpper() == m_WatchTable[i].TableName.ToUpper())
                        {
                            alias = GetAlias(m_WatchTable[i].TableName, 0);
                            strValue.AddRange(InsertTable(m_WatchTable[i].TableName, m_WatchTable[i].PrimaryKey, x_strRequest, m_WatchTable[i].WatchInsertString, alias, x_ConnectedDataBase));
                            break;
                        }
                    }
                    break;
                case ManageDataBase.RequestType.Update:
                    for (int i = 0; i < m_WatchTable.Length; i++)
                    {
                        if ((strTable).ToUpper() == m_WatchTable[i].TableName.ToUpper())
                        {
                            // A single FirstField filters on the first SET column: with "Part
                            // Number", a PartNumber update is logged only when it starts by
                            // assigning `Part Number`, while "*" logs any update of the table.
                            if (m_WatchTable[i].FirstField.Length == 1)
                            {
                                if (m_WatchTable[i].FirstField[0].ToUpper() == strExpectedField.ToUpper() || m_WatchTable[i].FirstField[0].ToUpper() == "*")
                                {
                                    alias = GetAlias(m_WatchTable[i].TableName, 0);
                                    strValue.AddRange(ModifyTable(m_WatchTable[i].TableName, m_WatchTable[i].PrimaryKey, x_strRequest, x_ConnectedDataBase, alias, m_WatchTable[i].WatchInsertString));
                                }
                            }
                            else
                            {
                                // With several FirstField names, the WHERE column picks the entry,
                                // and its position j selects which alias of the table name
                                // GetAlias uses; every alias list here holds one name, so for any
                                // j above zero the name stays unchanged.
                                for (int j = 0; j < m_WatchTable[i].FirstField.Length; j++)
                                {
                                    if (m_WatchTable[i].FirstField[j].ToUpper() == strRealField.ToUpper())
                                    {
                                        alias = GetAlias(m_WatchTable[i].TableName, j);
                                        strValue.AddRange(ModifyTable(m_WatchTable[i].TableName, m_WatchTable[i].PrimaryKey, x_strRequest, x_ConnectedDataBase, alias, m_WatchTable[i].WatchInsertString));
                                    }
                                }
                            }
                        }
                    }
                    break;
                case ManageDataBase.RequestType.Delete:
                    for (int i = 0; i < m_WatchTable.Length; i++)
                    {
                        if ((strTable).ToUpper() == m_WatchTable[i].TableName.ToUpper())
                        {
                            alias = GetAlias(m_WatchTable[i].TableName, 0);
                            strValue.AddRange(DeleteTable(m_WatchTable[i].TableName, m_WatchTable[i].PrimaryKey, x_strRequest, m_WatchTable[i].WatchInsertString, alias, x_ConnectedDataBase));
                            break;
                        }
                    }
                    break;
                // These types add nothing, so strValue keeps only its three common entries and no
                // request is stored.
                case ManageDataBase.RequestType.Select:
                case ManageDataBase.RequestType.Alter:
                case ManageDataBase.RequestType.Drop:
                case ManageDataBase.RequestType.Undefined:
                    //Don't care
                    break;
            }

            // More than three entries means a handler added at least its Action entry. Any entry
            // carrying the "$Stock" marker, which the aliases of Stock, BOMorder, MFGorder and BL
            // add, sends the row to LogStock instead of Log; a Stock update, for example, has the
            // Action "$StockStock Location Modify [12]".
            if (strValue.Count > 3)
                m_strRequest = MySQLRequestCreator.InsertInTable((strValue.Where((string x_strData) => x_strData.Contains("$Stock")).Count()) > 0 ? "LogStock" : "Log", strValue.ToArray());
            else
                m_strRequest = null;
        }

        /// <summary>
        /// Sets the log.
        /// </summary>
        /// <param name="x_ConnectedDataBase">The x connected data base.</param>
        public static void SetLog(ManageDataBase x_ConnectedDataBase)
        {
            // Null and empty both mean nothing to log. The "$Stock" marker has already chosen the
            // LogStock table in InitLog; here every occurrence is cut out of the whole text, so a
            // stored value reads "Stock Location".
            if (m_strRequest != "" && m_strRequest != null)
            {
                if (m_strRequest.Contains("$Stock"))
                {
                    m_strRequest = m_strRequest.Replace("$Stock", "");
                }
                x_ConnectedDataBase.SendRequest(m_strRequest, ManageDataBase.Access.ForceWrite);
            }
        }

        /// <summary>
        /// Manages the log.
        /// </summary>
        /// <param name="x_strAction">The x string action.</param>
        /// <param name="x_strData">The x string data.</param>
        public static void SetLog(string x_strAction, string[] x_strData)
        {
            // Manual entry that goes straight to the Log table without InitLog's parsing; the
            // "$Stock" marker is neither checked nor removed here.
            List<string> strValueToLog = new List<string>();

            strValueToLog.Add("N°=NULL");
            strValueToLog.Add("DateLog=" + Global.CurrentDateTime);
            strValueToLog.Add("User=" + Global.UserAccess.Username);
            strValueToLog.Add("Action=" + x_strAction);

            // Items 0–3 become Comment1..Comment4 and items 4–7 become OldComment1..OldComment4 (i
            // - 3 maps 4 to 1); items from the ninth on are dropped. A null array throws on
            // Length.
            for (int i = 0; i < x_strData.Length; i++)
            {
                if (i < 4)
                {
                    strValueToLog.Add(string.Format("Comment{0}={1}", i + 1, x_strData[i]));
                }
                else if (i < 8)
                {
                    strValueToLog.Add(string.Format("OldComment{0}={1}", i - 3, x_strData[i]));
                }
            }

            // The null-conditional call makes this a silent no-op until InitDataBase has supplied
            // a database.
            m_ConnectedDataBase?.SendRequest(MySQLRequestCreator.InsertInTable("Log", strValueToLog.ToArray()), ManageDataBase.Access.ForceWrite);
        }

        /// <summary>
        /// Returns the text between the first pair of backticks after the type's keyword, so table
        /// names must be backtick-quoted, and keywords must be uppercase because the split is
        /// case-sensitive. "UPDATE `Case` SET ..." splits on "UPDATE" into "" and " `Case` SET
        /// ..."; the backtick pieces of the second part are " ", "Case" and " SET ...", so piece 1,
        /// "Case", is returned. With no keyword, or no backtick after it, the result is "#?#".
        /// </summary>
        public static string GetMainTable(string x_strRequest, ManageDataBase.RequestType x_RequestType)
        {
            string ReperateString = "Not implemented";

            switch (x_RequestType)
            {
                case ManageDataBase.RequestType.Select:
                case ManageDataBase.RequestType.Delete:
                    ReperateString = "FROM";
                    break;
                case ManageDataBase.RequestType.Insert:
                    ReperateString = "INSERT";
                    break;
                case ManageDataBase.RequestType.Update:
                    ReperateString = "UPDATE";
                    break;
                case ManageDataBase.RequestType.Alter:
                    ReperateString = "TABLE";
                    break;
                case ManageDataBase.RequestType.Drop:
                // Drop and Undefined keep the "Not implemented" separator, so unless the request
                // contains that text they return "#?#".
                case ManageDataBase.RequestType.Undefined:
                    //Don't care
                    break;
                // Reached only for enum values not listed above; the modal message box waits to be
                // closed, and the method then goes on with the "Not implemented" separator.
                default:
                    MessageBox.Show("Error switch", "ManageLog l262", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    break;
            }

            string main = "#?#";
            string[] getMain = x_strRequest.Split(new string[] { ReperateString }, StringSplitOptions.None);
            if (getMain.Length > 1)
            {
                getMain = getMain[1].Split('`');
                if (getMain.Length > 1)
                {
                    main = getMain[1];
                }
            }
            return main;
        }

        /// <summary>
        /// For an update, returns the first backtick-quoted name after SET. For an insert or
        /// Undefined, returns piece 3 of the backtick split after WHERE, the column of a
        /// table-qualified condition: "WHERE `Case`.`Comment`='x'" splits into " ", "Case", ".",
        /// "Comment", ... and gives "Comment". Select, Delete, Alter and Drop return "#?#".
        /// </summary>
        private static string GetFirstField(string x_strRequest, ManageDataBase.RequestType x_RequestType)
        {
            string ReperateString = "FROM";
            string[] getFromString;
            string RealField = "#?#";

            switch (x_RequestType)
            {
                case ManageDataBase.RequestType.Select:
                case ManageDataBase.RequestType.Delete:
                    ReperateString = "SELECT";
                    break;
                case ManageDataBase.RequestType.Update:
                    ReperateString = "SET";
                    getFromString = x_strRequest.Split(new string[] { ReperateString }, StringSplitOptions.None);
                    if (getFromString.Length > 1)
                    {
                        getFromString = getFromString[1].Split('`');
                        if (getFromString.Length > 1)
                        {
                            RealField = getFromString[1];
                        }
                    }
                    break;
                case ManageDataBase.RequestType.Insert:
                case ManageDataBase.RequestType.Undefined:
                    ReperateString = "WHERE";
                    getFromString = x_strRequest.Split(new string[] { ReperateString }, StringSplitOptions.None);
                    if (getFromString.Length > 1)
                    {
                        getFromString = getFromString[1].Split('`');
                        if (getFromString.Length > 3)
                        {
                            RealField = getFromString[3];
                        }
                    }
                    break;
                case ManageDataBase.RequestType.Alter:
                case ManageDataBase.RequestType.Drop:
                    //Don't care
                    break;
                default:
                    MessageBox.Show("Error switch", "Manage Log l326", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    break;
            }
            return RealField;
        }

        /// <summary>
        /// Extracts the value a request gives a column, returning "#?#" when none is found and ""
        /// for SQL NULL.
        /// </summary>
        public static string GetValue(string x_strRequest, string x_strField, ManageDataBase.RequestType x_RequestType)
        {
            string strGetValue = "#?#";
            string[] strValue;
            switch (x_RequestType)
            {
                // Columns and values are matched by position. The column list after the first '('
                // and the text after VALUES are both split on commas, so this holds only while no
                // name or value contains a comma. In "INSERT INTO `Case` (`Case`,`Comment`) VALUES
                // ('0603','x');" the field "Comment" matches piece 1, "`Comment`)", once trimmed,
                // and value piece 1, "'x');", trims to "x".
                case ManageDataBase.RequestType.Insert:
                    strValue = x_strRequest.Split(new string[] { "VALUES" }, StringSplitOptions.None);
                    if (strValue.Length > 1)
                    {
                        string[] Aj = strValue[0].Substring(strValue[0].IndexOf('(') + 1).Split(',');
                        for (int i = 0; i < Aj.Length; i++)
                        {
                            if (Aj[i].Trim(new char[] { ' ', ';', ')', '(' }).ToUpper() == ("`" + x_strField + "`").ToUpper())
                            {
                                strGetValue = strValue[1].Split(',')[i].Trim(new char[] { ' ', ';', ')', '(', '\'' });
                                strGetValue = strGetValue.ToUpper() == "null".ToUpper() ? "" : strGetValue;
                            }
                        }
                    }
                    break;
                case ManageDataBase.RequestType.Update:
                    // The split takes the first "`field`=" anywhere in the text, so a column
                    // missing from SET is read from the WHERE clause; this is how ModifyTable gets
                    // "0603" from "... WHERE `Case`.`Case`='0603'". A quoted value is returned
                    // from between its quotes. An unquoted one is cut at WHERE, the first comma
                    // and the first space, so "`Qty`=5, `Box`='A'" gives "5".
                    strValue = x_strRequest.Split(new string[] { "`" + x_strField + "`=", "`" + x_strField + "` =" }, StringSplitOptions.None);
                    if (strValue.Length > 1)
                    {
                        if (strValue[1].StartsWith("NULL"))
                        {
                            strGetValue = "";
                        }
                        else
                        {
                            strValue = strValue[1].Split('\'');
                            if (strValue.Length > 1 && strValue[0].Trim() == "")
                                strGetValue = strValue[1];
                            else
                            {
                                strValue = strValue[0].Split(new string[] { "WHERE" }, StringSplitOptions.None);
                                strGetValue = strValue[0].Split(',')[0].Trim().Split(' ')[0];
                            }
                        }
                    }
                    break;
                case ManageDataBase.RequestType.Delete:
                    // Only a request with a WHERE clause is searched. The text after "`field`=" is
                    // split on quotes and the second piece is returned, which is the value when it
                    // is quoted; with no quote anywhere after it, the whole remainder, such as
                    // "12;", comes back.
                    strValue = x_strRequest.Split(new string[] { "WHERE" }, StringSplitOptions.None);
                    if (strValue.Length > 1)
                    {
                        strValue = x_strRequest.Split(new string[] { "`" + x_strField + "`=", "`" + x_strField + "` =" }, StringSplitOptions.None);
                        if (strValue.Length > 1)
                        {
                            strValue = strValue[1].Split('\'');
                            if (strValue.Length > 1)
                                strGetValue = strValue[1];
                            else
                                strGetValue = strValue[0];

                        }
                    }
                    break;
                case ManageDataBase.RequestType.Select:
                case ManageDataBase.RequestType.Alter:
                case ManageDataBase.RequestType.Drop:
                case ManageDataBase.RequestType.Undefined:
                    //Don't care
                    break;
            }
            return strGetValue;
        }

        /// <summary>
        /// Modifies the table.
        /// </summary>
        /// <param name="x_strTable">The x string table.</param>
        /// <param name="x_strPrimaryKey">The x string primary key.</param>
        /// <param name="x_strRequest">The x string request.</param>
        /// <param name="x_ConnectedDataBase">The x connected data base.</param>
        /// <returns></returns>
        private static string[] ModifyTable(string x_strTable, string x_strPrimaryKey, string x_strRequest, ManageDataBase x_ConnectedDataBase, string x_strAlias, string[] x_strDefault)
        {
            // Keys come from the ';'-separated PrimaryKey. Each key's value is appended to
            // strPrimaryValue, and the last comma piece of that running text forms the key's
            // condition. BOMorder keys "N°;DN N°;PN" with values 7, 12 and ABC give
            // strPrimaryValue "7, 12, ABC" and the conditions "N°=7", "DN N°=12" and "PN=ABC".
            string[] strPrimaryKey = x_strPrimaryKey.Split(';');
            string[] strDataBaseCondition = new string[strPrimaryKey.Length];
            string strPrimaryValue = "";
            for (int k = 0; k < strPrimaryKey.Length; k++)
            {
                strPrimaryValue += GetValue(x_strRequest, strPrimaryKey[k], ManageDataBase.RequestType.Update);
                strDataBaseCondition[k] = strPrimaryKey[k] + "=" + strPrimaryValue.Split(',')[strPrimaryValue.Split(',').Length - 1].Trim();
                if (k != strPrimaryKey.Length - 1)
                {
                    strPrimaryValue += ", ";
                }
            }

            int iNbValue = 0;

            // Reads the row as it stands before the update; only the first returned row is used as
            // the old state.
            DataTable dtTableOld = x_ConnectedDataBase.SendRequest(MySQLRequestCreator.SelectAllInTable(x_strTable, MySQLRequestCreator.CreateCondition(x_strTable, strDataBaseCondition)), ManageDataBase.Access.ForceRead);
            string strNewValue = "";
            string strFieldValue = "";

            List<string> strValueToLog = new List<string>();

            strValueToLog.Add("Action=" + x_strAlias + " Modify [" + strPrimaryValue + "]");

            // Each column of the existing row is compared with the value the update assigns,
            // case-insensitively, with DBNull read as "" through + "". Columns the request does
            // not mention return "#?#" and are skipped. At most four changes are kept, each as
            // CommentN "column: new", with its old value in OldCommentN.
            if (dtTableOld.Rows.Count > 0)
            {

                for (int i = 0; i < dtTableOld.Columns.Count; i++)
                {
                    strNewValue = GetValue(x_strRequest, dtTableOld.Columns[i].ColumnName, ManageDataBase.RequestType.Update);

                    if (iNbValue < 4 && strNewValue != "#?#")
                    {
                        if (strNewValue.ToUpper() != (dtTableOld.Rows[0][dtTableOld.Columns[i].ColumnName] + "").ToUpper())
                        {
                            strValueToLog.Add(string.Format("Comment{0}={1}: {2}", iNbValue + 1, dtTableOld.Columns[i].ColumnName, strNewValue));
                            strValueToLog.Add(string.Format("OldComment{0}={1}", iNbValue + 1, dtTableOld.Rows[0][dtTableOld.Columns[i].ColumnName]));
                            iNbValue++;
                        }
                    }
                }
            }
            else
            {
                // Without an old row, the watched default fields are logged instead, each as
                // "alias: value", with "#?#" for any field the request does not set; the first
                // four go to Comment1..4 and the next four to OldComment1..4. A null list adds
                // nothing, because i < null is false.
                for (int i = 0; i < x_strDefault?.Length; i++)
                {
                    strFieldValue = GetAlias(x_strDefault[i], 0);
                    if (i < 4)
                    {
                        strValueToLog.Add(string.Format("Comment{0}={1}: {2}", i + 1, strFieldValue, GetValue(x_strRequest, x_strDefault[i], ManageDataBase.RequestType.Update)));
                    }
                    else if (i < 8)
                    {
                        strValueToLog.Add(string.Format("OldComment{0}={1}: {2}", i - 3, strFieldValue, GetValue(x_strRequest, x_strDefault[i], ManageDataBase.RequestType.Update)));
                    }
                }
            }
            return strValueToLog.ToArray();
        }

        /// <summary>
        /// Insert in table.
        /// </summary>
        /// <param name="x_strTable">The x string table.</param>
        /// <param name="x_strPrimaryKey">The x string primary key.</param>
        /// <param name="x_strRequest">The x string request.</param>
        /// <returns></returns>
        private static string[] InsertTable(string x_strTable, string x_strPrimaryKey, string x_strRequest, string[] x_strWatchField, string x_strAlias, ManageDataBase x_ConnectedDataBase)
        {
            // Key values come from the insert's column list, so a key that is left out shows as
            // "#?#" in the Action text, and a key given as NULL shows as an empty slot.
            Condition[] strDataBaseCondition = new Condition[x_strWatchField.Length];
            string strPrimaryValue = "";
            string[] strPrimaryKey = x_strPrimaryKey.Split(';');
            string[] strWatchValue = new string[strPrimaryKey.Length];
            for (int k = 0; k < strPrimaryKey.Length; k++)
            {
                strPrimaryValue += GetValue(x_strRequest, strPrimaryKey[k], ManageDataBase.RequestType.Insert);
                strWatchValue[k] = strPrimaryKey[k] + "=" + strPrimaryValue.Split(',')[strPrimaryValue.Split(',').Length - 1].Trim();
                if (k != strPrimaryKey.Length - 1)
                {
                    strPrimaryValue += ", ";
                }
            }

            List<string> strValueToLog = new List<string>();

            string strNewValue = "";
            string strOldValue = "";

            string[] strAltAlias = m_strAlias.Keys.ToArray();

            strValueToLog.Add("Action=" + x_strAlias + " Add [" + strPrimaryValue + "]");

            //********************************************* CREATE WATCH *********************************************\\
            for (int i = 0; i < x_strWatchField.Length; i++)
            {
                // Each watched field is logged under its alias with the inserted value; fields
                // five to eight shift into OldComment1..4, and any further ones are not logged.
                strOldValue = GetAlias(x_strWatchField[i], 0);
                strNewValue = GetValue(x_strRequest, x_strWatchField[i], ManageDataBase.RequestType.Insert);

                if (i < 4)
                {
                    strValueToLog.Add(string.Format("Comment{0}={1}: {2}", i + 1, strOldValue, strNewValue));
                }
                else if (i < 8)
                {
                    strValueToLog.Add(string.Format("OldComment{0}={1}: {2}", i - 3, strOldValue, strNewValue));
                }

                strDataBaseCondition[i] = new Condition() { Table = x_strTable, Restriction = x_strWatchField[i] + "=" + (strNewValue == "" ? "VOID" : strNewValue) };
            }

            // The key counts as unknown when the Action text holds "#?#" or "[]", or starts its
            // list with an empty value: an insert with "ID" NULL gives "[]", and a BOMorder insert
            // with N° NULL gives "[, 12, ABC]". The key columns are then read from the row with
            // the highest first key, in column order.
            if (strValueToLog[0].Contains("#?#") || strValueToLog[0].Contains("[]") || strValueToLog[0].Contains("[,"))
            {
                DataTable table = x_ConnectedDataBase.SendRequest(MySQLRequestCreator.SelectInTable(x_strTable, strPrimaryKey).TrimEnd(';') + " ORDER BY `" + x_strTable + "`.`" + strPrimaryKey[0] + "` DESC;", ManageDataBase.Access.ForceRead);

                if (table.Rows.Count > 0)
                {
                    strPrimaryValue = "";
                    for (int k = 0; k < table.Columns.Count; k++)
                    {
                        strPrimaryValue += table.Rows[0][k].ToString();
                        if (k != table.Columns.Count - 1)
                        {
                            strPrimaryValue += ", ";
                        }
                    }
                    // Everything from the first '[' on is replaced, keeping the alias and the word
                    // "Add".
                    strValueToLog[0] = strValueToLog[0].Remove(strValueToLog[0].IndexOf('['));
                    strValueToLog[0] += "[" + strPrimaryValue + "]";
                }
            }
            //********************************************* END CREATE WATCHED *********************************************\\

            return strValueToLog.ToArray();
        }
        /// <summary>
        /// Delete in table.
        /// </summary>
        /// <param name="x_strTable">The x string table.</param>
        /// <param name="x_strPrimaryKey">The x string primary key.</param>
        /// <param name="x_strRequest">The x string request.</param>
        /// <returns></returns>
        private static string[] DeleteTable(string x_strTable, string x_strPrimaryKey, string x_strRequest, string[] x_strWatchField, string x_strAlias, ManageDataBase x_ConnectedDataBase)
        {
            // Key values are read from the WHERE clause the same way as in ModifyTable, and the
            // watched fields of the matching row are then read from the database. If no row
            // matches, only the Action entry is returned, which is still enough for InitLog to
            // write a log row.
            string[] strPrimaryKey = x_strPrimaryKey.Split(';');
            string[] strDataBaseCondition = new string[strPrimaryKey.Length];
            string strPrimaryValue = "";
            for (int k = 0; k < strPrimaryKey.Length; k++)
            {
                strPrimaryValue += GetValue(x_strRequest, strPrimaryKey[k], ManageDataBase.RequestType.Delete);
                strDataBaseCondition[k] = strPrimaryKey[k] + "=" + strPrimaryValue.Split(',')[strPrimaryValue.Split(',').Length - 1].Trim();
                if (k != strPrimaryKey.Length - 1)
                {
                    strPrimaryValue += ", ";
                }
            }
            List<string> strValueToLog = new List<string>();

            string strOldValue = "";

            string[] strAltAlias = m_strAlias.Keys.ToArray();

            strValueToLog.Add("Action=" + x_strAlias + " Delete [" + strPrimaryValue + "]");

            DataTable dt = x_ConnectedDataBase.SendRequest(MySQLRequestCreator.SelectInTable(x_strTable, x_strWatchField, MySQLRequestCreator.CreateCondition(x_strTable, strDataBaseCondition)), ManageDataBase.Access.ForceRead);
            if (dt.Rows.Count > 0)
            {
                // Result column i is logged under its alias with the stored value, using the same
                // four Comment and four OldComment slots as the other handlers.
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    strOldValue = GetAlias(dt.Columns[i].ColumnName, 0);
                    if (i < 4)
                    {
                        strValueToLog.Add(string.Format("Comment{0}={1}: {2}", i + 1, strOldValue, dt.Rows[0][i]));
                    }
                    else if (i < 8)
                    {
                        strValueToLog.Add(string.Format("OldComment{0}={1}: {2}", i - 3, strOldValue, dt.Rows[0][i]));
                    }
                }
            }
            return strValueToLog.ToArray();
        }

        /// <summary>
        /// Applies each m_strAlias entry as a substring replacement on the result of the previous
        /// ones, using the alias at x_iIndexRemplace and skipping entries with no alias at that
        /// index. Because matching is by substring, order matters: when the dictionary enumerates
        /// as listed, "PartNumberAssembly" is replaced by its own entry before the "PartNumber"
        /// entry can touch it.
        /// </summary>
        private static string GetAlias(string x_strOlderValue, int x_iIndexRemplace)
        {
            string[] strAltAlias = m_strAlias.Keys.ToArray();
            string strNewValue = x_strOlderValue;

            for (int i = 0; i < strAltAlias.Length; i++)
            {
                if (m_strAlias[strAltAlias[i]].Length > x_iIndexRemplace)
                {
                    strNewValue = strNewValue.Replace(strAltAlias[i], m_strAlias[strAltAlias[i]][x_iIndexRemplace]);
                }
            }
            return strNewValue;
        }
        #region GlobalVariables

        /// <summary>
        /// Display names for table and column names. Aliases starting with "$Stock" mark the stock
        /// tables. With the entries enumerated as listed, "BOMorder" first becomes "$StockB OM
        /// order", which the "BOM" key no longer matches, and the last entry then yields "$StockBOM
        /// order".
        /// </summary>
        private static Dictionary<string, string[]> m_strAlias { get; } = new Dictionary<string, string[]>
        {
            { "MfrPartNumber", new string[] {"MPN" } },
            { "PartNumberAssembly", new string[] {"MPN attach" } },
            { "PartNumber", new string[] {"PN" } },
            { "PCBAssembly", new string[] {"PCB" } },
            { "Tolerance", new string[] {"Tol." } },
            { "Description", new string[] {"Desc." } },
            { "Allegro_PCB_Footprint", new string[] {"PCB Footprint" } },
            { "Jedec Name", new string[] {"Jedec" } },
            { "Mfr Item No", new string[] {"MFR Item" } },
            { "Manufacturer Name", new string[] {"MFR" } },
            { "Part Reference", new string[] {"Ref" } },
            { "Part Number", new string[] { "PN" } },
            { "Mfr Part Number ID", new string[] { "MPN" } },
            { "Stock", new string[] { "$StockStock Location" } },
            { "Cabinet/Shelf", new string[] { "Cabinet" } },
            { "BOMorder", new string[] { "$StockB OM order" } },
            { "MFGorder", new string[] { "$StockMFG order" } },
            { "BL", new string[] { "$StockDelivery note" } },
            { "BOM", new string[] { "BOM Ref"} },
            { "B OM", new string[] { "BOM"} }
        };

        /// <summary>
        /// One watched table. TableName is matched case-insensitively against the request's table,
        /// PrimaryKey lists its key columns separated by ';', FirstField filters updates ("*" means
        /// any update), and WatchInsertString names the fields logged for inserts, for deletes, and
        /// for updates whose old row is not found.
        /// </summary>
        private struct TSetLog
        {
            public string TableName;
            public string PrimaryKey;
            public string[] FirstField;
            public string[] WatchInsertString;
        }

        /// <summary>
        /// Only requests on these tables are logged. Every entry has a single FirstField, so
        /// InitLog takes its single-field update branch, and no list has more than seven watched
        /// fields, so all of them fit the eight Comment/OldComment slots.
        /// </summary>
        private static TSetLog[] m_WatchTable { get; } = new TSetLog[]
        {
            new TSetLog
            {
                TableName = "PartNumber",
                FirstField = new string[] {"Part Number" },
                PrimaryKey = "Part Number",
                WatchInsertString = new string[] { "Short Description", "Part Type", "Case", "Value", "Schematic Part", "Rating", "Tolerance" }
            },
            new TSetLog
            {
                TableName = "Case",
                FirstField = new string[] {"Case" },
                PrimaryKey = "Case",
                WatchInsertString = new string[] { "Allegro_PCB_Footprint", "Comment", "Jedec Name", "Pin Number" }
            },
            new TSetLog
            {
                TableName = "MfrPartNumber",
                FirstField = new string[] {"*" },
                PrimaryKey = "ID",
                WatchInsertString = new string[] { "Mfr Item No", "Manufacturer Name", "Comment" }
            },
            new TSetLog
            {
                TableName = "PCBAssembly",
                FirstField = new string[] {"*" },
                PrimaryKey = "PCB",
                WatchInsertString = new string[] { "Description", "Project", "Remarks", "User" }
            },
            new TSetLog
            {
                TableName = "BOM",
                FirstField = new string[] {"*" },
                PrimaryKey = "BOM ID",
                WatchInsertString = new string[] { "PCB", "Part Reference", "BOM ID", "Part Number" }
            },
            new TSetLog
            {
                TableName = "PartNumberAssembly",
                FirstField = new string[] {"*" },
                PrimaryKey = "Part Number",
                WatchInsertString = new string[] { "Part Number", "Mfr Part Number ID" }
            },
            new TSetLog
            {
                TableName = "Stock",
                FirstField = new string[] {"*" },
                PrimaryKey = "ID",
                WatchInsertString = new string[] { "Part Number", "Stock", "Cabinet/Shelf", "Drawer", "Box", "Conditioning" }
            },
            new TSetLog
            {
                TableName = "BOMorder",
                FirstField = new string[] {"*" },
                PrimaryKey = "N°;DN N°;PN",
                WatchInsertString = new string[] { "DN N°", "Delivered Qty", "Returned", "SuppliedMFR", "PN", "Stock ID", "Unitary Qty" }
            },
            new TSetLog
            {
                TableName = "MFGorder",
                FirstField = new string[] {"*" },
                PrimaryKey = "MFG Order",
                WatchInsertString = new string[] { "Date", "PCBA", "Batch", "Boards Qty" }
            },
            new TSetLog
            {
                TableName = "BL",
                FirstField = new string[] {"*" },
                PrimaryKey = "DN N°",
                WatchInsertString = new string[] { "DN N°", "Sent", "Emission Date", "MFG Order" }
            },
            new TSetLog
            {
                TableName = "MatesWith",
                FirstField = new string[] {"ID" },
                PrimaryKey = "ID",
                WatchInsertString = new string[] { "PartNumber1", "PartNumber2" }
            }
        };

        #endregion GlobalVariables
    }
}
