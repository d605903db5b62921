/*
 * Checks list and filter parameter objects against the connected database, loads those parameters
 * from a JSON file, and copies a summary of list designs to the clipboard. Each table, association
 * and text-box description is turned into a Table array and passed to CheckParamsTable(Table[]).
 * That method asks the database whether each table and field exists, reports each failure in a
 * message box, and fills zero column widths with a default. Results are combined with &=, which
 * evaluates every check, so all problems are reported and any single failure makes the result
 * false. The checks need the constructor that takes a ManageDataBase.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Tools;

namespace EPDB_GalbelorPartDataBase
{
    public class ManageParameters
    {
        /// <summary>
        /// Non-empty values override the matching Applications values of every file read by
        /// GetParams; empty keeps the file's value.
        /// </summary>
        public string CadenceInstallDir    { get; set; } = "";
        public string Allegro              { get; set; } = "";
        public string AllegroViewer        { get; set; } = "";

        // Connected database
        private ManageDataBase m_ConnectedDatabase;

        /// <summary>
        /// Given to any column whose Width is 0 once its field is confirmed to exist.
        /// </summary>
        private int m_iDefaultWidthSqlList = 100;

        #region Constructor
        /// <summary>
        /// Leaves m_ConnectedDatabase unset; use the other constructor before calling any table
        /// check, since they call methods on it.
        /// </summary>
        public ManageParameters()
        {
        } // End constructor

        public ManageParameters(ManageDataBase x_ConnectedDatabase)
        {
            m_ConnectedDatabase = x_ConnectedDatabase;
        } // End constructor

        #endregion

        #region Check methods
        public bool CheckParams(JSONParameters x_Params)
        {
            bool bHaveNoErreur = true;

            return bHaveNoErreur;
        }

        /// <summary>
        /// Checks the tables, and checks the associations only when there is exactly one table.
        /// With several tables the associations are only counted: three tables with two
        /// associations pass silently, but three with one show a warning. The warning leaves the
        /// returned value unchanged.
        /// </summary>
        public bool CheckParamsSqlList(SqlListParameters x_SqlListParams)
        {
            bool bHaveNoErreur = true;

            bHaveNoErreur &= CheckParamsTable(x_SqlListParams.SqlList.Tables);
            if (x_SqlListParams.SqlList.Tables.Length == 1 && x_SqlListParams.SqlList.Associations != null)
            {
                bHaveNoErreur &= CheckParamsTable(x_SqlListParams.SqlList.Associations);
            }

            if (x_SqlListParams.SqlList.Associations != null)
            {
                if (x_SqlListParams.SqlList.Tables.Length != (x_SqlListParams.SqlList.Associations.Length + 1) && x_SqlListParams.SqlList.Tables.Length > 1)
                {
                    MessageBox.Show("Number of association might be wrong.\nAn issue could occur.", "Warning SqlListDesign", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            return bHaveNoErreur;
        }

        /// <summary>
        /// Checks each text box's table and field, then that the filter's requested text-box count
        /// fits the described ones.
        /// </summary>
        public bool CheckParamsFilter(FilterParameters x_FilterParams)
        {
            bool bHaveNoErreur = true;

            bHaveNoErreur &= CheckParamsTable(x_FilterParams.TextBox);
            bHaveNoErreur &= CheckParamsFilter(x_FilterParams.Filter, x_FilterParams.TextBox);

            return bHaveNoErreur;
        }

        /// <summary>
        /// A missing table is reported once and its columns are skipped; in an existing table each
        /// missing field is reported separately. Default widths are written into the caller's
        /// Column array, so the parameter object itself changes. An empty array returns true.
        /// </summary>
        public bool CheckParamsTable(Table[] x_Table)
        {
            bool bErrFree = true;

            for (int iTable = 0; iTable < x_Table.Length; iTable++)
            {
                if (!m_ConnectedDatabase.TableExist(x_Table[iTable].TableName))
                {
                    bErrFree = false;
                    MessageBox.Show("Table \"" + x_Table[iTable].TableName + "\" doesn't exist", "Error table", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    for (int iField = 0; iField < x_Table[iTable].Columns.Length; iField++)
                    {
                        if (!m_ConnectedDatabase.FieldExist(x_Table[iTable].TableName, x_Table[iTable].Columns[iField].Field))
                        {
                            bErrFree = false;
                            MessageBox.Show("Field \"" + x_Table[iTable].Columns[iField].Field + "\" in the table \"" + x_Table[iTable].TableName + "\" doesn't exist", "Error field", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        else if (x_Table[iTable].Columns[iField].Width == 0)
                        {
                            x_Table[iTable].Columns[iField].Width = m_iDefaultWidthSqlList;
                        }
                    }
                }
            }
            return bErrFree;
        }

        /// <summary>
        /// Wraps each side of the association as a one-column table, so both TableName1.Field1 and
        /// TableName2.Field2 are checked for existence.
        /// </summary>
        public bool CheckParamsTable(Association x_Association)
        {
            Table[] tableName = new Table[]{   new Table{ 
                                                    Columns = new Column[]{  new Column {Field = x_Association.Field1}},
                                                    TableName = x_Association.TableName1
                                                   }, 
                                                   new Table{ 
                                                    Columns = new Column[]{  new Column {Field = x_Association.Field2}},
                                                    TableName = x_Association.TableName2
                                                   }
                                       };
            return CheckParamsTable(tableName);
        }

        public bool CheckParamsTable(Association[] x_Association)
        {
            bool bHaveNoErreur = true;

            for(int iAssociation = 0; iAssociation < x_Association.Length; iAssociation++)
            {
                bHaveNoErreur &= CheckParamsTable(x_Association[iAssociation]);
            }


            return bHaveNoErreur;
        }

        /// <summary>
        /// Same wrapping for the text box's single table and field.
        /// </summary>
        public bool CheckParamsTable(ParamsTextBox x_Params)
        {
            Table[] tableName = new Table[]{   new Table{ 
                                                    Columns = new Column[]{  new Column {Field = x_Params.Field}},
                                                    TableName = x_Params.TableName
                                                   } 
                                       };
            return CheckParamsTable(tableName);
        }

        public bool CheckParamsTable(ParamsTextBox[] x_Params)
        {
            bool bHaveNoErreur = true;

            for (int iParams = 0; iParams < x_Params.Length; iParams++)
            {
                bHaveNoErreur &= CheckParamsTable(x_Params[iParams]);
            }


            return bHaveNoErreur;
        }

        public bool CheckParamsFilter(ParamsFilter x_Params, ParamsTextBox[] x_ParamsLength)
        {
            bool bHaveNoErreur = true;

            // Example: NbTextBox 3 with two ParamsTextBox entries shows an error and returns
            // false.
            if (x_Params.NbTextBox > x_ParamsLength.Length)
            {
                MessageBox.Show("Number of TextBox is too low", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                bHaveNoErreur = false;
            }

            if (x_Params.NbColumn > x_Params.WidthColumn.Length)
            {
                MessageBox.Show("Number of columns width is too low", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return bHaveNoErreur;
        }
        #endregion

        #region Clipboard methods

        /// <summary>
        /// Builds tab-separated text with one line per top-level property of the serialized
        /// parameters whose name contains "SqlList". Each line holds the name, then True or False
        /// for each of the seven strings below, depending on whether it appears anywhere in that
        /// property's JSON text. The test is a plain substring match, so a string inside a longer
        /// name also counts.
        /// </summary>
        public void ClipBoardSqlList(JSONParameters x_Params)
        {
            JObject JObj = JObject.FromObject(x_Params);
            string strTextClipBoard = "";
            string strJObjValue = "";

            string[] strImportantTable = new string[] {
                "Part Number",
                "Case",
                "MfrPartNumber",
                "PCBAssembly",
                "PartNumberAssembly",
                "Stock",
                "MFGorder"
            };

            foreach (JProperty jprop in JObj.Properties())
            {
                if (jprop.Name.Contains("SqlList"))
                {
                    strTextClipBoard += jprop.Name;
                    strJObjValue = jprop.Value.ToString();

                    // Example: a value mentioning only Case and Stock among these gives False,
                    // True, False, False, False, True, False.
                    for (int i = 0; i < strImportantTable.Length; i++)
                    {
                        if (strJObjValue.Contains(strImportantTable[i]))
                        {
                            strTextClipBoard += "\tTrue";
                        }
                        else
                        {
                            strTextClipBoard += "\tFalse";
                        }
                    }

                    strTextClipBoard += "\n";
                }
            }
            Clipboard.SetText(strTextClipBoard);
        }

        #endregion

        #region JSON methods
        /// <summary>
        /// A JSON error is shown in a message box and null is returned; the overrides apply only to
        /// a parsed object. Errors from File.ReadAllText itself, such as a missing file, are not
        /// caught here and reach the caller.
        /// </summary>
        public JSONParameters GetParams(string x_strPath)
        {
            JSONParameters Params = null;
            try
            {
                Params = JsonConvert.DeserializeObject<JSONParameters>(File.ReadAllText(x_strPath));
            }
            catch (JsonException ex)
            {
                MessageBox.Show(ex.Message, ex.Source, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Example: with Allegro set and the other two empty, only Applications.Allegro is
            // replaced.
            if (Params != null && CadenceInstallDir != "") Params.Applications.CadenceInstallDir = CadenceInstallDir;
            if (Params != null && Allegro != "") Params.Applications.Allegro = Allegro;
            if (Params != null && AllegroViewer != "") Params.Applications.AllegroViewer = AllegroViewer;

            return  Params;
        }
        #endregion
    }
}
