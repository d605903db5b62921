/*
 * Static helpers that reshape System.Data DataTables. They group rows that share values in chosen
 * columns and join one column's values into a list, turn such lists into dash ranges, and order
 * column metadata by index. They also merge tables, convert types, fill defaults, subtract
 * columns, format dates as text, filter rows and place columns. CondenseList returns the grouped
 * table paired with a column-to-width dictionary, and the Tuple overload of DashCondensed passes
 * that dictionary through unchanged, so the two can be chained. Most table-returning methods work
 * on a Copy of their input, while DashCondensed, the integer ComputeSubstract, AddColumnIndex and
 * AddEmptyColumn change the table they are given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace Tools
{
    /// <summary>
    /// Holds only static methods and no fields, so no state is shared between calls.
    /// </summary>
    public class ManageDataTable
    {
        /// <remarks>
        /// This function is the construction of a list of column to ensure a fixed width
        /// </remarks>
        public static Tuple<DataTable, Dictionary<string, int>> CondenseList(DataTable x_dataTableToCondense, CondensedList x_Params)
        {
            // Unpacks the parameter object, and its CoutingColumn becomes the optional count
            // column of the main overload.
            return CondenseList(x_dataTableToCondense, x_Params.ColumnToCondense, x_Params.ColumnConsistence, x_Params.CoutingColumn);
        }

        /// <remarks>
        /// This function is the construction of a list of column to ensure a fixed width
        /// </remarks>
        public static Tuple<DataTable, Dictionary<string, int>> CondenseList(DataTable x_dataTableToCondense, Column x_ColumnToCondense, Column[] x_ColumnConsistence, Column x_ColumnCountCondensed = null)
        {
            DataTable dtCondensed = new DataTable();
            // Rows are removed from this copy as they are grouped, so the caller's table is
            // untouched and the grouping loop below ends when the copy is empty.
            DataTable dtToCondense = x_dataTableToCondense.Copy();
            int j = 0;
            int nbrows = dtToCondense.Rows.Count;
            string strValuesToCondense = "";
            string strCondensingParams = "";
            string[] strCondenseValues;
            DataRow[] rowToCondense;

            Dictionary<string, int> dicWidth = new Dictionary<string, int>();

            // With no grouping columns given, every column except the one to condense is grouped
            // on, in table order. The array is one shorter when a condense column is set, and j
            // fills it without gaps.
            if (x_ColumnConsistence == null)
            {
                x_ColumnConsistence = new Column[dtToCondense.Columns.Count - ((x_ColumnToCondense == null) ? 0 : 1)];

                for (int i = 0; i < dtToCondense.Columns.Count; i++)
                {
                    if (x_ColumnToCondense != null)
                    {
                        if (dtToCondense.Columns[i].ColumnName != x_ColumnToCondense.Alias) { x_ColumnConsistence[j] = new Column(); x_ColumnConsistence[j].Alias = dtToCondense.Columns[i].ColumnName; j++; }
                    }
                    else { x_ColumnConsistence[i] = new Column(); x_ColumnConsistence[i].Alias = dtToCondense.Columns[i].ColumnName; }
                }
            }

            // Slot 0 holds the condensed column (null when there is none) and slots 1..n hold the
            // grouping aliases. Output columns are created in that order, followed by an Int32
            // count column when one is requested.
            string[] CondensingParams = new string[x_ColumnConsistence.Length + 1];

            if (x_ColumnToCondense != null) {
                CondensingParams[0] = x_ColumnToCondense.Alias;
                dtCondensed.Columns.Add(CondensingParams[0]);
            }

            for (int k = 0; k < x_ColumnConsistence.Length; k++)
            {
                CondensingParams[k + 1] = x_ColumnConsistence[k].Alias;
                dtCondensed.Columns.Add(CondensingParams[k + 1]);
            }

            if (x_ColumnCountCondensed != null)
            {
                dtCondensed.Columns.Add(x_ColumnCountCondensed.Alias, Type.GetType("System.Int32"));
            }

            j = 0;
            // Each pass takes the first remaining row as the key of a new group and builds a
            // Select filter matching all of its grouping values.
            while (dtToCondense.Rows.Count > 0)
            {
                strCondensingParams = "";
                for (int i = 1; i < CondensingParams.Length; i++)
                {
                    // Empty values match both '' and NULL, other values have single quotes
                    // doubled, and names are quoted with backticks. For Name O'Brien and an empty
                    // City the filter is `Name` = 'O''Brien' AND (`City` = '' OR `City` IS NULL).
                    if (dtToCondense.Rows[0][CondensingParams[i]].ToString() == "")
                        strCondensingParams += string.Format("(`{0}` = '{1}' OR `{2}` IS NULL)", CondensingParams[i], dtToCondense.Rows[0][CondensingParams[i]], CondensingParams[i]);
                    else
                        strCondensingParams += string.Format("`{0}` = '{1}'", CondensingParams[i], dtToCondense.Rows[0][CondensingParams[i]].ToString().Replace("'", "''"));

                    if (i != CondensingParams.Length - 1) strCondensingParams += " AND ";

                }

                // The filter is built from row 0, so the matches are the rows sharing row 0's
                // grouping values.
                rowToCondense = dtToCondense.Select(strCondensingParams);
                strCondenseValues = new string[rowToCondense.Length];

                // Grouping values are read from Rows[0] before the matching rows are deleted
                // below. After deletion, Rows[0] is the key of the next group.
                if (rowToCondense.Length > 0 && CondensingParams[0] != null)
                {
                    dtCondensed.Rows.Add();
                    for (int i = 1; i < CondensingParams.Length; i++) dtCondensed.Rows[j][CondensingParams[i]] = dtToCondense.Rows[0][CondensingParams[i]];
                     
                    if (x_ColumnCountCondensed != null)
                    {
                        dtCondensed.Rows[j][x_ColumnCountCondensed.Alias] = rowToCondense.Length;
                    }

                    for (int i = 0; i < rowToCondense.Length; i++)
                    {
                        // The array slots start as null, so += simply stores the cell's text.
                        strCondenseValues[i] += rowToCondense[i][CondensingParams[0]].ToString();
                        dtToCondense.Rows.Remove(rowToCondense[i]);
                    } 

                    // The collected values are ordered by Utils.SortData, then joined with ", "
                    // into the single cell of the condensed column.
                    strCondenseValues = Utils.SortData(strCondenseValues);

                    strValuesToCondense = "";
                    for (int i = 0; i < strCondenseValues.Length; i++)
                    {
                        strValuesToCondense += strCondenseValues[i];
                        if (i != strCondenseValues.Length - 1) strValuesToCondense += ", ";
                    }
                    dtCondensed.Rows[j][CondensingParams[0]] = strValuesToCondense;
            
                }
                else
                {
                    // Taken when no column is condensed. Each group still yields one row with its
                    // values and its count, so identical rows collapse into one.
                    dtCondensed.Rows.Add();

                    if (x_ColumnCountCondensed != null)
                    {
                        dtCondensed.Rows[j][x_ColumnCountCondensed.Alias] = rowToCondense.Length;
                    }

                    for (int i = 1; i < CondensingParams.Length; i++)
                    {
                        dtCondensed.Rows[j][CondensingParams[i]] = dtToCondense.Rows[0][CondensingParams[i]];
                    }

                    for (int i = 0; i < rowToCondense.Length; i++)
                    {
                        dtToCondense.Rows.Remove(rowToCondense[i]);
                    }
                }
                // j counts output rows, so Rows[j] is always the row added in this pass.
                j++;
            }

            j = 0;

            // Index and strCols pair each output column with its Column.Index. Grouping columns
            // come first, the count column is next to last and the condensed column is last; when
            // nothing is condensed, the count column is last.
            int[] Index = new int[x_ColumnConsistence.Length + ((x_ColumnCountCondensed == null) ? 0 : 1) + ((x_ColumnToCondense == null) ? 0 : 1)];
            string[] strCols = new string[x_ColumnConsistence.Length + ((x_ColumnCountCondensed == null) ? 0 : 1) + ((x_ColumnToCondense == null) ? 0 : 1)];
            for (int i = 0; i < x_ColumnConsistence.Length; i++)
            {
                // A width below zero drops the column from the output, and a width above zero is
                // recorded in the returned dictionary. A width of zero does neither.
                if (x_ColumnConsistence[i].Width < 0) dtCondensed.Columns.Remove(x_ColumnConsistence[i].Alias);
                else if (x_ColumnConsistence[i].Width != 0) dicWidth.Add(x_ColumnConsistence[i].Alias, x_ColumnConsistence[i].Width); 
                Index[i] = x_ColumnConsistence[i].Index;
                strCols[i] = x_ColumnConsistence[i].Alias;
            }

            if (x_ColumnToCondense != null)
            {
                if (x_ColumnToCondense.Width < 0) dtCondensed.Columns.Remove(x_ColumnToCondense.Alias);
                else if (x_ColumnToCondense.Width != 0) dicWidth.Add(x_ColumnToCondense.Alias, x_ColumnToCondense.Width); 
                Index[Index.Length - 1] = x_ColumnToCondense.Index;
                strCols[strCols.Length - 1] = x_ColumnToCondense.Alias;
            }
            if (x_ColumnCountCondensed != null)
            {
                Index[Index.Length - (x_ColumnToCondense == null ? 1 : 2)] = x_ColumnCountCondensed.Index;
                strCols[strCols.Length - (x_ColumnToCondense == null ? 1 : 2)] = x_ColumnCountCondensed.Alias;
            }

            // Array.Sort reorders the names by their Index keys. Example: grouping A (Index 2) and
            // B (0), condensed C (1) and count N (3) give Index [2,0,3,1] and names [A,B,N,C],
            // sorted to B, C, A, N.
            Array.Sort(Index, strCols);

            j = 0;
            // Columns removed for a negative width are skipped, so j keeps the remaining ordinals
            // contiguous from zero.
            for (int i = 0; i < strCols.Length; i++)
            {
                if (dtCondensed.Columns.Contains(strCols[i]))
                {
                    dtCondensed.Columns[strCols[i]].SetOrdinal(j);
                    j++;
                }
            }

            return Tuple.Create(dtCondensed, dicWidth);
        }

        /// <remarks>
        /// This function condenses consecutive values of a column into ranges
        /// </remarks>
        public static Tuple<DataTable, Dictionary<string, int>> DashCondensed(Tuple<DataTable, Dictionary<string, int>> x_DataToCondense, string x_strColumnToDashCondensed)
        {
            // Only the table is changed, and the width dictionary from CondenseList is passed
            // through as is.
            return Tuple.Create(DashCondensed(x_DataToCondense.Item1, x_strColumnToDashCondensed), x_DataToCondense.Item2);
        }

        /// <remarks>
        /// This function condenses consecutive values of a column into ranges
        /// </remarks>
        public static DataTable DashCondensed(DataTable x_DataToCondense, string x_strColumnToDashCondensed)
        {
            // The same table instance is edited and returned, not a copy.
            DataTable dtToCondense = x_DataToCondense;
            string[] SplitString; ;
            string strNewValue = "";
            string[] strSorted;

            for (int i = 0; i < dtToCondense.Rows.Count; i++)
            {
                // Each cell is read as a comma-separated list, such as a condensed cell from
                // CondenseList, and each item is trimmed of spaces before sorting.
                SplitString = dtToCondense.Rows[i][x_strColumnToDashCondensed].ToString().Split(',');
                strNewValue = "";
                strSorted = new string[SplitString.Length];
                for (int k = 0; k < SplitString.Length; k++) SplitString[k] = SplitString[k].Trim(' ');

                    strSorted = Utils.SortData(SplitString);

                // If a value's Utils.GuessNextValue is also in the list, either a range is opened
                // or the value inside strNewValue is replaced by that next value; values already
                // inside strNewValue are not added again. If GuessNextValue yields the successor,
                // 1, 2, 3, 5 give '1-2, ', then '1-3, ', 3 adds nothing, and 5 gives '1-3, 5, '.
                for (int j = 0; j < strSorted.Length; j++)
                {
                    if (strSorted.Contains(Utils.GuessNextValue(strSorted[j])))
                    {
                        if (strNewValue.Contains(strSorted[j]))
                            strNewValue = strNewValue.Replace(strSorted[j], Utils.GuessNextValue(strSorted[j]));
                        else
                            strNewValue += strSorted[j] + "-" + Utils.GuessNextValue(strSorted[j]) + ", ";
                    }
                    else if (!strNewValue.Contains(strSorted[j])) strNewValue += strSorted[j] + ", ";
                }
                // The trailing ", " left by the last entry is trimmed before the cell is written
                // back.
                dtToCondense.Rows[i][x_strColumnToDashCondensed] = strNewValue.TrimEnd(' ', ',');
            }
            return dtToCondense;
        }

        /// <remarks>
        /// This function is orderinng the different tables.
        /// <para>Really needed only if a table is cutted into multiple table.</para>
        /// </remarks>
        public static Table[] OrdereringTable(SortedDictionary<int, Table> x_DataToOrder)
        {
            List<Table> newTable = new List<Table>();
            x_DataToOrder.OrderBy(x_Key => x_Key.Key);
            // SortedDictionary enumerates its Values in ascending key order, so the array comes
            // out ordered by column Index.
            newTable.AddRange(x_DataToOrder.Values);
            return newTable.ToArray();
        }

        /// <remarks>
        /// This function is returning the name of the different columns. 
        /// </remarks>
        public static string[] GetColumnName(Table[] x_Tables)
        {
            string[] strCOlumnname;
            // Each column becomes its own one-column table keyed by Index, so names come out in
            // Index order across all tables, and columns with a negative Index are left out.
            Table[] ToOrder = OrdereringTable(InitDictionnary(x_Tables));
            strCOlumnname = new string[ToOrder.Length];
            for (int i = 0; i < ToOrder.Length; i++)
            {
                // Alias is used when set, otherwise Field. Leading '$' characters are trimmed in
                // both cases, so Field '$$Name' and Alias '$Name' both give 'Name'.
                strCOlumnname[i] = (ToOrder[i].Columns[0].Alias ?? ToOrder[i].Columns[0].Field.TrimStart('$')).TrimStart('$');
            }
            return strCOlumnname;
        }

        /// <remarks>
        /// This function is returning the name of the different columns.
        /// </remarks>
        public static string[] GetColumnName(DataTable x_DataTable)
        {
            // Names come out in the table's current ordinal order.
            string[] strColumn = new string[x_DataTable.Columns.Count];
            for (int i = 0; i < strColumn.Length; i++)
            {
                strColumn[i] = x_DataTable.Columns[i].ColumnName;
            }
            return strColumn;
        }

        /// <remarks>
        /// This function is converting a "Table[]" structure into a sorted dictionnary.
        /// This function is needed to ordening the tables in case of table cutting.
        /// </remarks>
        public static SortedDictionary<int, Table> InitDictionnary(Table[] x_Table)
        {
            // Keys are Column.Index values, so iteration follows column position rather than table
            // order.
            SortedDictionary<int, Table> DataToOrder = new SortedDictionary<int, Table>();
            for (int i = 0; i < x_Table.Length; i++)
            {
                // Tables without a Columns array are skipped, and columns whose Index is below
                // zero are excluded from ordering.
                if (x_Table[i].Columns != null)
                {
                    for (int j = 0; j < x_Table[i].Columns.Length; j++)
                    {
                        if (x_Table[i].Columns[j].Index > -1)
                        {
                            // Index must be unique across all tables, because SortedDictionary.Add
                            // throws ArgumentException on a repeated key.
                            DataToOrder.Add(x_Table[i].Columns[j].Index, new Table() { TableName = x_Table[i].TableName, Columns = new Column[] { x_Table[i].Columns[j] } });
                        }
                    }
                }
            }
            return DataToOrder;
        }

        /// <remarks>
        /// This is a special function that will safely execute the action if the columns is existing
        /// </remarks>
        public static void SafeActionColumn(DataTable x_DataTable, string x_strColumn, Action x_Action)
        {
            // When the column is absent the action is skipped silently.
            if (x_DataTable.Columns.Contains(x_strColumn)) x_Action();
        }

        /// <remarks>
        /// This is a special function that safely execute the action if there's exception
        /// </remarks>
        public static void SafeActionColumn(Action x_Action)
        {
            // Only ArgumentException and its derived types, such as ArgumentNullException or
            // ArgumentOutOfRangeException, are swallowed, and any other exception reaches the
            // caller. Changes the action made before throwing are kept.
            try
            {
                x_Action();
            }
            catch(System.ArgumentException)
            {

            }
            
        }

        /// <remarks>
        /// This is a special function that will safely execute the action if the columns array is existing
        /// </remarks>
        public static void SafeActionColumn(DataTable x_DataTable, string[] x_strColumns, Action x_Action)
        {
            // Every listed column must exist for the action to run, and an empty array runs it.
            bool Continue = true;
            for (int i = 0; i < x_strColumns.Length; i++)
                Continue &= x_DataTable.Columns.Contains(x_strColumns[i]);
            if (Continue) x_Action();
        }

        /// <remarks>
        /// This function will extract data of string array type from a column
        /// </remarks>
        public static string[] DataColumn(DataTable x_DataTable, string x_strColumnName)
        {
            // Cells are converted with ToString, so DBNull becomes an empty string. A column name
            // that does not exist makes the row indexer throw.
            string[] strData = new string[x_DataTable.Rows.Count];
            for (int i = 0; i < strData.Length; i++)
                strData[i] = x_DataTable.Rows[i][x_strColumnName].ToString();
            return strData;
        }

        /// <remarks>
        /// This is a function to merge a datatable with another one if they don't have the same column names available
        /// </remarks>
        public static DataTable MergeDataTable(DataTable x_DataTable1, DataTable x_DataTable2, object x_DefaultValue)
        {
            // Works on a copy of the first table, and the second table is only read.
            DataTable dataTable = x_DataTable1.Copy();
            string[] strColumn = new string[x_DataTable2.Columns.Count];
            List<String> strAddedColumn = new List<string>();
            bool Import = true;

            for (int i = 0; i < strColumn.Length; i++)
            {
                strColumn[i] = x_DataTable2.Columns[i].ColumnName;
                // A single shared column name sets Import to false and switches from side-by-side
                // filling to appending. Columns not yet present are added with the second table's
                // type and x_DefaultValue as their default.
                if (dataTable.Columns.Contains(strColumn[i])) Import = false;
                else
                {
                    dataTable.Columns.Add(strColumn[i], x_DataTable2.Columns[i].DataType);
                    dataTable.Columns[strColumn[i]].DefaultValue = x_DefaultValue;
                }
            }

            if (Import)
            {
                // Side by side: row i of the second table fills the new columns of row i. The
                // first table's row count bounds the loop, so extra rows of the second table are
                // ignored. Example: {A,B} with {C} gives {A,B,C}.
                for (int i = 0; i < dataTable.Rows.Count; i++)
                    if (i < x_DataTable2.Rows.Count)
                    {
                        for (int j = 0; j < strColumn.Length; j++)
                        {
                            dataTable.Rows[i][strColumn[j]] = x_DataTable2.Rows[i][strColumn[j]];
                        }
                    }
            }
            else
            {
                // Appending: ImportRow copies each row of the second table, matching columns by
                // name. Example: {A,B} with {B,C} gives {A,B,C} with the second table's rows added
                // below.
                for (int i = 0; i < x_DataTable2.Rows.Count; i++) dataTable.ImportRow(x_DataTable2.Rows[i]);
            }

            return dataTable;
        }

        /// <remarks>
        /// This function will set default value if cell is empty
        /// </remarks>
        public static DataTable SetDefaultValue(DataTable x_DataTable)
        {
            // The input table is left unchanged and the filled copy is returned.
            DataTable dataTable = x_DataTable.Copy();

            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                for (int j = 0; j < dataTable.Columns.Count; j++)
                {
                    // A DBNull cell is set to 0 only in Int32, Int16, Int64, Single, Double,
                    // Decimal or Boolean columns. Cells of other types, such as strings or dates,
                    // stay DBNull.
                    if (dataTable.Rows[i][j] == DBNull.Value && (dataTable.Columns[j].DataType == 0.GetType()
                    || (dataTable.Columns[j].DataType == ((short)0).GetType())
                    || (dataTable.Columns[j].DataType == 0L.GetType())
                    || (dataTable.Columns[j].DataType == 0f.GetType())
                    || (dataTable.Columns[j].DataType == 0d.GetType())
                    || (dataTable.Columns[j].DataType == 0L.GetType())
                    || (dataTable.Columns[j].DataType == 0M.GetType())
                    || (dataTable.Columns[j].DataType == false.GetType())
                    || dataTable.Columns[j].DataType == false.GetType())) dataTable.Rows[i][j] = 0;
                }
            }
            return dataTable;
        }

        /// <remarks>
        /// This function will convert all the numeric columns into Int64 format
        /// </remarks>
        public static DataTable ConvertToInt64(DataTable x_DataTable)
        {
            DataTable dataTable = x_DataTable.Copy();
            List<String> strAddedColumn = new List<string>();

            // Int32, Int16, Single, Double, Int64 and Decimal columns are collected, so columns
            // that are already Int64 are rebuilt too.
            for (int i = 0; i < dataTable.Columns.Count; i++) if (dataTable.Columns[i].DataType == 0.GetType()
                     || (dataTable.Columns[i].DataType == ((short)0).GetType())
                     || (dataTable.Columns[i].DataType == 0f.GetType())
                     || (dataTable.Columns[i].DataType == 0d.GetType())
                     || (dataTable.Columns[i].DataType == 0L.GetType())
                     || (dataTable.Columns[i].DataType == 0M.GetType())
                    ) strAddedColumn.Add(dataTable.Columns[i].ColumnName);

            for (int i = 0; i < strAddedColumn.Count; i++)
            {
                // Removing and re-adding moves each converted column to the end of the column
                // list, keeping the converted columns in their original relative order. Values are
                // then read by name from the untouched input table.
                dataTable.Columns.Remove(strAddedColumn[i]);
                dataTable.Columns.Add(strAddedColumn[i], 0L.GetType());
                for (int j = 0; j < x_DataTable.Rows.Count; j++)
                {
                    // Convert.ToInt64 rounds fractional values to the nearest integer with ties to
                    // even, so 2.5 gives 2 and 3.5 gives 4. DBNull, overflow or any other failed
                    // conversion stores 0.
                    try { dataTable.Rows[j][strAddedColumn[i]] = Convert.ToInt64(x_DataTable.Rows[j][strAddedColumn[i]]); }
                    catch { dataTable.Rows[j][strAddedColumn[i]] = 0; };
                }
            }

            return dataTable;
        }

        /// <remarks>
        /// This function is a special function to substract a array of string values from the first column
        /// </remarks>
        public static DataTable ComputeSubstract(DataTable x_DataTable, string x_strColumnToSubtract, string[] x_strSubstractingColumn, string x_strColumnResName)
        {
            // Unless the source column and every subtracting column exist and the result column
            // does not, nothing is computed and an unchanged copy is returned.
            DataTable dataTable = x_DataTable.Copy();
            bool Continue = dataTable.Columns.Contains(x_strColumnToSubtract);
            int value = 0;
            for (int i = 0; i < x_strSubstractingColumn.Length; i ++) Continue &= dataTable.Columns.Contains(x_strSubstractingColumn[i]);
            Continue &= !dataTable.Columns.Contains(x_strColumnResName);
            if (Continue)
            {
                // The result column takes the source column's type. Example: Total 10, A 3 and B 2
                // give 10 - 3 - 2 = 5. With no subtracting columns, the result equals Total as
                // read by Utils.GetInt.
                dataTable.Columns.Add(x_strColumnResName, x_DataTable.Columns[x_strColumnToSubtract].DataType);
                for (int i = 0; i < dataTable.Rows.Count; i++) {
                value = Utils.GetInt(dataTable.Rows[i][x_strColumnToSubtract]);
                    for (int j = 0; j < x_strSubstractingColumn.Length; j++)
                    {
                        value -= Utils.GetInt(dataTable.Rows[i][x_strSubstractingColumn[j]]);
                    }
                    dataTable.Rows[i][x_strColumnResName] = value;
                }
            }
            return dataTable;
        }

        /// <remarks>
        /// This is special function to substract value in a datatable
        /// </remarks>
        public static DataTable ComputeSubstract(DataTable x_dataTable, string x_column, int x_value)
        {
            DataTable dtBuffer = x_dataTable.Copy();
            // Works on the table passed in and returns that same table. Each cell becomes x_value
            // minus the cell, so x_value 100 and a cell of 30 give 70. A DBNull cell makes
            // Convert.ToInt32 throw InvalidCastException.
            if (x_dataTable.Columns.Contains(x_column))
            {
                for (int i = 0; i < x_dataTable.Rows.Count; i++)
                {
                    x_dataTable.Rows[i][x_column] = x_value - Convert.ToInt32(x_dataTable.Rows[i][x_column]);
                }
            }
            return x_dataTable;
        }

        /// <remarks>
        /// This is a function to standardize the format of dates, converting them into string type
        /// </remarks>
        public static DataTable AdjustFormat(DataTable x_DataTable)
        {
            // The input table is left unchanged and is used as the source of the original DateTime
            // values.
            DataTable dataTable = x_DataTable.Copy();
            string strColonne = "";
            string strData = "";
            for (int i = 0; i < dataTable.Columns.Count; i++)
            {
                Type type = dataTable.Columns[i].DataType;
                if(type == new DateTime().GetType())
                {
                    strColonne = dataTable.Columns[i].ColumnName;
                    // The DateTime column is removed and re-added as String at the end of the
                    // column list. Values are formatted from the input table by name, with DBNull
                    // written as an empty string.
                    dataTable.Columns.RemoveAt(i);
                    dataTable.Columns.Add(strColonne, Type.GetType("System.String"));
                    for (int j = 0; j < dataTable.Rows.Count; j ++)
                    {
                        strData = (x_DataTable.Rows[j][strColonne] != DBNull.Value) ? ((DateTime)x_DataTable.Rows[j][strColonne]).ToString("yyyy-MM-dd HH:mm:ss") : "" ;
                        dataTable.Rows[j][strColonne] = strData;
                    }
                    // i is stepped back because the removal shifted the next column into position
                    // i. The re-added String column at the end is skipped when the loop reaches
                    // it.
                    i--;
                }
            }
            return dataTable;
        }

        /// <remarks>
        /// This function is to remove rows from a columns with matching a given criteria
        /// </remarks>
        public static DataTable RemoveRows(DataTable x_DataTable, string x_strColumn, string[] x_strValue)
        {
            // Clone copies only the schema, so the kept rows are added back one by one.
            DataTable dtBuffer = x_DataTable.Clone();
            if (dtBuffer.Columns.Contains(x_strColumn))
            {
                for (int i = 0; i < x_DataTable.Rows.Count; i++)
                {
                    // Each cell is compared by equality with the given strings, and only rows
                    // whose cell equals one of them are left out. Example: values {"X"} drop the
                    // rows whose cell is "X".
                    if (!x_strValue.Contains(x_DataTable.Rows[i][x_strColumn])) dtBuffer.ImportRow(x_DataTable.Rows[i]);
                }
            }
            else dtBuffer = x_DataTable.Copy();     // no such column: nothing to remove
            return dtBuffer;
        }

        /// <remarks>
        /// This function is adding a columns containing the index of each rows, it has also the columns to first index postion if it was absent
        /// </remarks>
        public static void AddColumnIndex(DataTable x_DataTable)
        {
            // Names are captured before N° is added, and N° is left out of them, so the other
            // columns can be put back in their prior order after it.
            string[] strColumns = GetColumnName(x_DataTable);

            List<string> lisColumn = new List<string>(strColumns);
            lisColumn.Remove("N°");
            strColumns = lisColumn.ToArray();

            if (!x_DataTable.Columns.Contains("N°"))
            {
                // An existing N° column is reused with its type kept, and its values are
                // overwritten.
                x_DataTable.Columns.Add("N°", 0.GetType());
            }

            for (int i = 0; i < x_DataTable.Rows.Count; i++)
            {
                // Row numbers start at 0 and follow the current row order.
                x_DataTable.Rows[i]["N°"] = i;
            }
            x_DataTable.Columns["N°"].SetOrdinal(0);

            // Example: columns [A, N°, B] end as [N°, A, B], with N° holding 0, 1, 2 and so on.
            for (int i = 0; i < strColumns.Length; i++)
                x_DataTable.Columns[strColumns[i]].SetOrdinal(i + 1);

        }
        /// <remarks>
        /// This is to add an empty column into a position with a given index
        /// </remarks>
        public static void AddEmptyColumn(DataTable x_DataTable, string x_strColumnName, int x_iIndex)
        {
            // The snapshot is taken before the new column is added, so it lists the existing
            // columns in their prior order.
            string[] strColumns = GetColumnName(x_DataTable);

            // If there is not already a columns called x_strColumnName we will create it
            if (!x_DataTable.Columns.Contains(x_strColumnName))
            {
                x_DataTable.Columns.Add(x_strColumnName);
            }

            x_DataTable.Columns[x_strColumnName].SetOrdinal(x_iIndex);

            // Columns from x_iIndex on are shifted one place to the right. Example: [A, B, C] with
            // X at 1 gives [A, X, B, C].
            for (int i = x_iIndex; i < strColumns.Length; i++)
                x_DataTable.Columns[strColumns[i]].SetOrdinal(i + 1);
        }
    }
}
