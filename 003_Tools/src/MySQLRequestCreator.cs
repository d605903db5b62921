using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Tools
{
    /// <summary>
    /// Static class for MySQL request automatic creation.
    /// Please read ManageDataBase.cs class before use that class
    /// That class is composed by different functions allow to do DataBase Procedure.
    /// TIPS 1 :
    /// !VOID is used for "is not NULL"
    /// VOID is used for = NULL
    /// TIPS 2 :
    /// - The 'Table' Class (see 14_ManageDataBaseInfos) is giving all tables of the Data Base. Based on the MySQL information Schema with a specific condition.
    ///   It allows using "$" as first char to define a free table name. That's mean that if it's specified, this table will not be considered as a SQL
    ///   Table but just as a description for the select function. Therefore, the user don't need to specify the "$" as the beginning of the selected table.
    /// - CheckCharOperation function will verify if the field is an operation of char or just a column of a SQL Table.
    /// - ManageCharOperation function work with that kind of char. Separately "And" operator will concatenate each Fields, "minus"
    ///   operator will be processed like this expression : (field1 - field2), "add" operator : (field1 + field2) etc.
    ///   CAREFUL : In the virtual table by default and for every operation the remaining will be the one from the first table. i.e : In the (minus)
    ///   operation for the remaining values will get the remaining of the first table but if the second table contain other real values they will be dropped.
    ///   Nevertheless for the SUM(field) operation the other values of the second table will be take.
    ///   For that reason a mandatory (confusing) order has been created inside a select multi function, it's :
    ///   1 View, (2 Expression) or (2 Function) or (2 simple column) or (2 Concat). "(" and ")" only for operation not for a simple column
    ///   - For the Concat :
    ///     if (SUM) is in the statement the Concat will be in it but before the view and after the Group By (but it's mandatory to put the (SUM) in the tablename properties)
    ///   - For Functions :
    ///     SUM Function need a "(" for its begin, and a "(SUM)" keyword in the middle and obviously an ")" at the end. (e.g (Fields(SUM)*))
    ///     COUNT Function is similar to SUM function. (e.g RESULT(COUNT)*) will be : "COUNT( * )"
    ///     IFNULL Function need the "(DEFAULT)" key word to make condition in the query : (e.g SQL_TABLE_1_NAME.SQL_TABLE_1_COLUMN_NAME = x_strField(DEFAULT)Value)
    ///     IF condition (like in Excel) is "(IF)"  : (e.g (IF)SQL_TABLE_1_NAME.SQL_TABLE_1_COLUMN_NAME = x_strField,ifTrue,ifFalse)
    /// - The Association is the "ON" value by the left join, it overloaded with single or multi couple
    /// - The Condition will be the "WHERE" value and overloaded with multiple condition and
    /// - For the multi-join, the use will be totally automatic.
    /// </summary>
    public class MySQLRequestCreator
    {

        #region Select all

        /// <summary>
        /// Generate a SQL Query for Selecting all on a single table
        /// </summary>
        /// <param name="x_strTable">Name of the table</param>
        /// <returns>SQL Query</returns>
        public static string SelectAllInTable(string x_strTable)
        {
            string l_strRequest = "SELECT * FROM `" + x_strTable + "`";
            return l_strRequest;
        }

        public static string SelectAllInTable(string x_strTable, string x_strCond)
        {
            // Passing "*" makes SelectInTable take its direct branch and keep the condition.
            return SelectInTable(x_strTable, new[] { "*" }, x_strCond);
        }

        #endregion

        #region Select selected field

        public static string SelectInTable(string x_strTable, string[] x_astrField, string x_strCondition)
        {
            Column[] l_columns = new Column[x_astrField.Length];
            string l_str = "";
            // When "*" is among the fields, every other entry is ignored.
            if (x_astrField.Contains("*"))
                l_str = "SELECT * FROM `" + x_strTable + "` WHERE " + x_strCondition;
            else
            {
                // Create the column structure
                for (int i = 0; i < x_astrField.Length; i++)
                {
                    l_columns[i] = new Column { Field = x_astrField[i] };
                }
                // A single table with no associations and no grouping. The condition is passed
                // through unchanged.
                l_str = SelectInMultitable(new Table[] {
                        new Table { TableName = x_strTable, Columns = l_columns }
                }, new string[0], x_strCondition, "", null);
            }

            return l_str;
        }

        public static string SelectInTable(string x_strTable, string[] x_astrField)
        {
            // "true" as WHERE keeps every row.
            return SelectInTable(x_strTable, x_astrField, "true");
        }

        #endregion

        #region Select multi table generealised

        public static string SelectInMultitable(ParamsSqlList x_Infos)
        {
            string l_strRequest = SelectInMultitable(x_Infos.Tables, x_Infos.Associations,
                x_Infos.Conditions, x_Infos.GroupBys, x_Infos.Havings, x_Infos.OrderBys);
            if (x_Infos.UnionList != null)
            {
                // The first SELECT ends in ";", which must go before UNION joins both into one
                // statement. Only one level of UnionList is followed, since the second call uses
                // the plain overload.
                l_strRequest = l_strRequest.TrimEnd(';');
                l_strRequest += " UNION " + SelectInMultitable(x_Infos.UnionList.Tables,
                    x_Infos.UnionList.Associations, x_Infos.UnionList.Conditions,
                    x_Infos.UnionList.GroupBys, x_Infos.UnionList.Havings, x_Infos.UnionList.OrderBys);
            }
            return l_strRequest;
        }

        /// <summary>
        /// x_strCondition applies only to the first SELECT and x_strUnionCondition only to the
        /// union part.
        /// </summary>
        public static string SelectInMultitable(ParamsSqlList x_Infos, string x_strCondition, string x_strUnionCondition = null)
        {
            string l_strRequest = SelectInMultitable(x_Infos.Tables, x_Infos.Associations,
                                x_Infos.Conditions, x_Infos.GroupBys, x_Infos.Havings, x_Infos.OrderBys, x_strCondition);
            if (x_Infos.UnionList != null)
            {
                l_strRequest = l_strRequest.TrimEnd(';');
                l_strRequest += " UNION " + SelectInMultitable(x_Infos.UnionList.Tables,
                    x_Infos.UnionList.Associations, x_Infos.UnionList.Conditions,
                    x_Infos.UnionList.GroupBys, x_Infos.UnionList.Havings, x_Infos.UnionList.OrderBys, x_strUnionCondition);
            }
            return l_strRequest;
        }

        /// <summary>
        /// Generalised function. The Other function is overloaded with the parameters.
        /// </summary>
        /// <param name="x_tTable">SQL Tables and Associated Fields to join</param>
        /// <param name="x_Association">The association between Tables</param>
        /// <param name="x_Condition">The WHERE condition</param>
        /// <param name="x_GroupBy">Columns for grouping</param>
        /// <returns>MySQL Request</returns>
        public static string SelectInMultitable(Table[] x_tTable,
            Association[] x_Association,
            Condition[] x_Condition,
            TableField[] x_GroupBy,
            Condition[] x_Having = null,
            OrderBy[] x_OrderBy = null,
            string x_strAdditionalCondition = null)
        {
            // Building the WHERE: with neither input it is "1". With only the extra condition it
            // is that condition, and with only conditions it is their AND. With both it is "extra
            // AND conditions".
            return SelectInMultitable(x_tTable, AssociationMultiTable(x_Association),
                ((x_strAdditionalCondition == null ? "" : (x_strAdditionalCondition + (x_Condition == null ? "" : " AND "))) +
                (x_Condition == null ? (x_strAdditionalCondition == null ? "1" : "") : CreateCondition(x_Condition))),
                CreateGroupBy(x_GroupBy) + CreateHaving(x_Having) + CreateOrderBy(x_OrderBy), AssociationMultiTable(x_Association, true));
        }

        /// <summary>
        /// Generalised function. The Other function is overloaded with the parameters.
        /// </summary>
        /// <param name="x_tTable">SQL Tables and Associated Fields to join</param>
        /// <param name="x_Association">The association between Tables</param>
        /// <param name="x_Condition">The WHERE condition</param>
        /// <returns>MySQL Request</returns>
        public static string SelectInMultitable(Table[] x_tTable,
            Association[] x_Association,
            Condition[] x_Condition)
        {
            // A null condition array becomes "1", which MySQL treats as true, so every row is
            // kept.
            return SelectInMultitable(x_tTable, x_Association, (x_Condition == null ? "1" : CreateCondition(x_Condition)));
        }

        /// <summary>
        /// Generalised function. The Other function is overloaded with the parameters.
        /// </summary>
        /// <param name="x_tTable">SQL Tables and Associated Fields to join</param>
        /// <param name="x_Association">The association between Tables</param>
        /// <param name="x_strCondition">The WHERE condition</param>
        /// <returns>MySQL Request</returns>
        public static string SelectInMultitable(Table[] x_tTable,
            Association[] x_Association,
            string x_strCondition)
        {
            // Aliases are built in step with the associations, so the length check in the target
            // overload always passes.
            string[] l_assocAlias = null;
            string[] l_assoc = null;
            if (x_Association != null)
            {
                l_assoc = new string[x_Association.Length];
                l_assocAlias = new string[x_Association.Length];
                for (int i = 0; i < l_assoc.Length; i++)
                {
                    l_assoc[i] = AssociationMultiTable(x_Association[i]);
                    l_assocAlias[i] = AssociationMultiTable(x_Association[i], true);
                }
            }
            return SelectInMultitable(x_tTable, l_assoc, x_strCondition, "", l_assocAlias);
        }

        /// <summary>
        /// Generate a SQL Query containing multiple Table with association link, conditions,
        /// Operation on columns and ordering the query by field and/or grouping by field
        /// </summary>
        /// <param name="x_tTable">Table object : 0 : TableName, 1 : table fields (null = all)</param>
        /// <param name="x_strAssociation">String array : multiple associations</param>
        /// <param name="x_strCondition">Mysql conditions</param>
        /// <param name="x_strGroupBy">Field group by</param>
        /// <returns>Mysql Query</returns>
        public static string SelectInMultitable(Table[] x_tTable,
            string[] x_strAssociation,
            string x_strCondition,
            string x_strGroupBy,
            string[] x_associationAlias = null)
        {
            // Aliases must pair one to one with associations. A length mismatch shows a dialog and
            // ends the process with exit code 0.
            if (x_associationAlias != null && x_associationAlias.Length != x_strAssociation.Length)
            {
                new ThreadExceptionDialog(new System.Exception("Association Join has not the same length of Association pair!\nApplication will exit")).ShowDialog();
                System.Environment.Exit(0);
            }

            int l_nAssIndex = 0;
            // An empty condition becomes "1" so the WHERE clause stays valid.
            if (string.IsNullOrEmpty(x_strCondition)) x_strCondition = "1";

            string x_strRequest = "SELECT ";
            // Create First Table columns to get
            for (int i = 0; i < x_tTable.Length; i++)
            {
                // Columns can be null, beacause for specific case only Table join contain the needed columns. In that case ONLY the first table will contain the columns required
                if (x_tTable[i].TableName[0] != '$' && x_tTable[i].Columns != null)
                {
                    for (int i2nd = 0; i2nd < x_tTable[i].Columns.Length; i2nd++)
                    {
                        // A plain column is written as `table`.`field`. A field holding an
                        // operation keyword is computed. A "$" field without an operation writes
                        // nothing, and the check below then adds no alias or comma for it.
                        if (x_tTable[i].Columns[i2nd].Field[0] != '$' && !CheckCharOperation(x_tTable[i].Columns[i2nd].Field))
                            x_strRequest += "`" + x_tTable[i].TableName + "`.`" + x_tTable[i].Columns[i2nd].Field + "`";
                        else if (CheckCharOperation(x_tTable[i].Columns[i2nd].Field)) // '$' is for alone column outter the table (e.g. table1.(IF)expression,table2.id1,table1.id1)
                            x_strRequest += ManageCharOperation(x_tTable[i].TableName, x_tTable[i].Columns[i2nd].Field);
                        if (x_tTable[i].Columns[i2nd].Field[0] != '$' || CheckCharOperation(x_tTable[i].Columns[i2nd].Field))
                        {
                            if (x_tTable[i].Columns[i2nd].Alias != "" && x_tTable[i].Columns[i2nd].Alias != null)
                                x_strRequest += " AS `" + x_tTable[i].Columns[i2nd].Alias + "`";
                            x_strRequest += ",";
                        }
                    }
                }
            }
            x_strRequest = x_strRequest.TrimEnd(',');

            // The first table is always the FROM source and is written as given, even when it
            // starts with "$".
            x_strRequest += "FROM `" + x_tTable[0].TableName + "`";
            for (int i = 1; i < x_tTable.Length; i++)
            {
                try
                {
                    // The association index advances only when a join is written. Tables starting
                    // with "$" consume no association, and a null entry is never consumed, so
                    // every later table is checked against that same null entry.
                    if (x_strAssociation[l_nAssIndex] != null) // No association between the second table and the first one
                    {
                        if (x_tTable[i].TableName[0] != '$')
                        {
                            // With an alias, the alias entry is the real table joined, and the
                            // Table's own name becomes the SQL alias, as in "LEFT JOIN `real` AS
                            // `name`".
                            if (x_associationAlias != null && x_associationAlias[l_nAssIndex] != null)
                                x_strRequest += "LEFT JOIN `" + x_associationAlias[l_nAssIndex] + "` AS `" + x_tTable[i].TableName + "` ON " + x_strAssociation[l_nAssIndex];
                            else
                                x_strRequest += "LEFT JOIN `" + x_tTable[i].TableName + "` ON " + x_strAssociation[l_nAssIndex];
                            l_nAssIndex++;
                        }
                    }
                }
                catch (System.IndexOutOfRangeException ee)
                {
                    // Reached when there are fewer associations than joinable tables. The dialog
                    // is shown, then the process ends with exit code 0.
                    new ThreadExceptionDialog(new System.Exception(ee.Message + "\nNot enough Association object as parameter\nApplication will exit")).ShowDialog();
                    System.Environment.Exit(0); // Plus de Table dans x_tTable que d'Association dans x_strAssociation()
                }
            }
            x_strRequest += " WHERE " + x_strCondition;

            // This string may already hold GROUP BY, HAVING and ORDER BY together. It is added
            // after one space.
            x_strRequest += (x_strGroupBy == null || x_strGroupBy == "" ? "" : (" " + x_strGroupBy));

            // The trailing ";" is added here. The callers that chain or nest this SELECT trim it
            // again.
            return x_strRequest + ";";
        }

        /// <summary>
        /// Determine if the column is an operator, e.g SUM(COLUMN)
        /// </summary>
        /// <param name="x_strField">Column name</param>
        /// <returns>Is it an operation</returns>
        public static bool CheckCharOperation(string x_strField)
        {
            return (x_strField.Contains("(minus)") || x_strField.Contains("(add)")
                    || x_strField.Contains("(multiply)") || x_strField.Contains("(divide)")
                    || x_strField.Contains("(SUM)") || x_strField.Contains("(COUNT)")
                    || x_strField.Contains("(DEFAULT)") || x_strField.Contains("(CONCAT)")
                    || x_strField.Contains("(IF)"));
        }

        /// <summary>
        /// This function calculate operations on tables's columns
        /// </summary>
        /// <param name="x_strTable">Table name</param>
        /// <param name="x_strField">Column name</param>
        /// <returns></returns>
        public static string ManageCharOperation(string x_strTable, string x_strField)
        {
            // Only the first "(SUM)" is consumed here. A second "(SUM)" marks where the SUM
            // closes; it is turned into "`)" further down. For example "t.a(SUM)(add)t.b(SUM)"
            // gives "SUM(`t`.`a`+`t`.`b`)".
            int index = x_strField.IndexOf("(SUM)");
            bool closeParenthesis = false;
            string x_strResult = "";
            if (index >= 0)
            {
                int removeLength = "(SUM)".Length;
                // An opening parenthesis directly before the keyword is taken into the output as
                // an outer parenthesis, so it is removed from the field together with the keyword.
                if (index > 0 && x_strField[index - 1] == '(')
                {
                    x_strResult = "(SUM(`";
                    index--;
                    removeLength++;
                }
                else
                    x_strResult = "SUM(`";
                x_strField = x_strField.Remove(index, removeLength);
                // The final ")" is added at the end only when a single "(SUM)" was given. For
                // example "t.price(SUM)" ends as "SUM(`t`.`price`)".
                closeParenthesis = !x_strField.Contains("(SUM)");
            }

            bool bDefault = false;
            string x_strDefault = "", x_strDefaultField = "";
            // The CONCAT result replaces whatever was built above, and none of the quoting steps
            // that follow are applied to it.
            if (x_strField.Contains("(CONCAT)"))
            {
                x_strResult = ManageConcat(x_strTable, x_strField);
            }
            else
            {
                if (x_strField.Contains("(DEFAULT)"))
                {
                    bDefault = true;
                    // Parts split on "(DEFAULT)": [0] is the column, [1] the default value and [2]
                    // an optional trailing operation. For example "t.a(DEFAULT)0" ends as
                    // "IFNULL(`t`.`a`,0)", and "a(DEFAULT)0" with table t gives the same.
                    x_strDefault = x_strField.Split(new string[] { "(DEFAULT)" }, System.StringSplitOptions.None)[1];
                    x_strResult += "IFNULL(";
                    // With a third part that is an operation, the IFNULL is closed at once on the
                    // first column. The third part then becomes the field processed below, and
                    // bDefault is cleared so no second ",default)" is appended.
                    if (x_strField.Split(new string[] { "(DEFAULT)" }, System.StringSplitOptions.None).Length > 2) // IFNULL and MINUS, ADD, ADD, MULTIPLY etc together
                    {
                        x_strDefaultField = x_strField.Split(new string[] { "(DEFAULT)" }, System.StringSplitOptions.None)[2];
                        if (CheckCharOperation(x_strDefaultField))
                        {
                            x_strDefaultField = ManageCharOperation(x_strTable, x_strDefaultField);
                            x_strResult += "`" + x_strField.Split(new string[] { "(DEFAULT)" }, System.StringSplitOptions.None)[0] +
                                "`," + x_strDefault + ")";
                            x_strField = x_strField.Split(new string[] { "(DEFAULT)" }, System.StringSplitOptions.None)[2];
                            bDefault = false;
                        }
                    }
                    x_strField = x_strField.Replace("(DEFAULT)", ""); // Dans le cas d'un 0 par defaut
                    // The Replace above joined the default value onto the column name ("t.a0").
                    // Its trailing copy is cut off with an ordinal comparison, giving back "t.a".
                    if (x_strDefault != "" && x_strField.EndsWith(x_strDefault, System.StringComparison.Ordinal))
                        x_strField = x_strField.Substring(0, x_strField.Length - x_strDefault.Length);
                }

                if (x_strField.Contains("(COUNT)"))
                {
                    // Split on "(COUNT)": [0] is kept as a prefix, [1] is the counted column,
                    // qualified with the table unless it is an operation, and every later part is
                    // processed and appended after it.
                    string[] lstrSplitAssociation = x_strField.Split(new string[] { "(COUNT)" }, System.StringSplitOptions.None);
                    x_strResult += (CheckCharOperation(lstrSplitAssociation[0]) ? "`" : "");
                    if (CheckCharOperation(lstrSplitAssociation[1])) // Si la Colonne à des opérations
                    {
                        x_strResult += lstrSplitAssociation[0] + "COUNT(" + ManageCharOperation(x_strTable, lstrSplitAssociation[1]) + ")";
                    }
                    else
                    {
                        x_strResult += lstrSplitAssociation[0] + "COUNT(`" + x_strTable + "." + lstrSplitAssociation[1] + "`)";
                    }
                    x_strResult = x_strResult.Replace("(COUNT)", "");
                    for (int i = 2; i < lstrSplitAssociation.Length; i++) // For the remaining
                    {
                        x_strResult += ManageCharOperation(x_strTable, lstrSplitAssociation[i]);
                    }
                }
                else if (x_strField.Contains("(IF)"))
                {
                    // Everything after the first "(IF)" is split on commas into condition,
                    // then-value and else-value, so at least three parts are required. A second
                    // "(IF)" replaces the else-value with a nested IF. For example
                    // "(IF)c,a,(IF)c2,b,d" nests IF(c2,b,d) as the else-value of IF(c,a,…).
                    string[] lstrSplitAssociation = x_strField.Split(new string[] { "(IF)" }, System.StringSplitOptions.None)[1].Split(',');
                    if (x_strField.Split(new string[] { "(IF)" }, System.StringSplitOptions.None).Length > 2)
                    {
                        lstrSplitAssociation[2] = "(IF)" + x_strField.Split(new string[] { "(IF)" }, System.StringSplitOptions.None)[2];
                    }

                    for (int i = 0; i < 3; i++)
                    {
                        if (CheckCharOperation(lstrSplitAssociation[i]))
                        {
                            lstrSplitAssociation[i] = ManageCharOperation(x_strTable, lstrSplitAssociation[i]);
                        }
                        else
                        {
                            // Quoting rule: if the right side of a comparison has no dot, the left
                            // side is a column and the right side is a literal ("a=5" gives
                            // "`a`='5'"). If the right side has a dot, both sides are columns
                            // ("t.a=t.b"). A bare value without a dot is a string literal unless
                            // it holds CONCAT.
                            if ((lstrSplitAssociation[i].Contains('=') && !lstrSplitAssociation[i].Split('=')[1].Contains('.')) ||
                                (lstrSplitAssociation[i].Contains('>') && !lstrSplitAssociation[i].Split('>')[1].Contains('.')) ||
                                (lstrSplitAssociation[i].Contains('<') && !lstrSplitAssociation[i].Split('<')[1].Contains('.')))
                            {
                                lstrSplitAssociation[i] = "`" + lstrSplitAssociation[i] + "'";
                                lstrSplitAssociation[i] = lstrSplitAssociation[i].Replace("=", "`='");
                                lstrSplitAssociation[i] = lstrSplitAssociation[i].Replace(">", "`>'");
                                lstrSplitAssociation[i] = lstrSplitAssociation[i].Replace("<", "`<'");
                            }
                            else if (lstrSplitAssociation[i].Contains('.'))
                            {
                                lstrSplitAssociation[i] = "`" + lstrSplitAssociation[i] + "`";
                                lstrSplitAssociation[i] = lstrSplitAssociation[i].Replace("=", "`=`");
                                lstrSplitAssociation[i] = lstrSplitAssociation[i].Replace(">", "`>`");
                                lstrSplitAssociation[i] = lstrSplitAssociation[i].Replace("<", "`<`");
                            }
                            else if (!lstrSplitAssociation[i].Contains("CONCAT"))
                            {
                                lstrSplitAssociation[i] = "'" + lstrSplitAssociation[i] + "'";
                            } // sinon c'est une chaine de caractère
                        }

                        // Elements will be manage like that
                        lstrSplitAssociation[i] = ManageCharCondition(lstrSplitAssociation[i]);
                    }

                    // Commas inside the else-value were split apart above. They are joined back
                    // here so a nested IF or a CONCAT argument list stays whole.
                    for (int i = 3; i < lstrSplitAssociation.Length; i++) // Concat the remaining if exists
                        lstrSplitAssociation[2] += "," + lstrSplitAssociation[i];
                    x_strResult += "IF(" + lstrSplitAssociation[0] + "," + lstrSplitAssociation[1] + "," + lstrSplitAssociation[2] + ")";
                }
                else if (x_strResult.Contains("IFNULL"))
                {
                    // The column is qualified with the table only when it has no dot of its own.
                    x_strResult += "`" + (x_strField.Contains('.') ? "" : (x_strTable + ".")) + x_strField.Replace("(DEFAULT)", "");
                }
                else if (x_strResult.Contains("SUM"))
                {
                    x_strResult += x_strField.Replace("(SUM)", "`)");
                }
                else
                {
                    x_strResult += "`" + x_strField;
                }

                // The order matters. Operators become backticked first so each operand gets its
                // own quotes. Then "." splits table and column, doubled backticks collapse, and
                // backticks stuck to COUNT, IFNULL or a closing parenthesis are removed. For
                // example "t.a(minus)t.b" ends as "`t`.`a`-`t`.`b`".
                x_strResult = x_strResult.Replace("(multiply)", "`*`");
                x_strResult = x_strResult.Replace("(minus)", "`-`");
                x_strResult = x_strResult.Replace("(add)", "`+`");
                x_strResult = x_strResult.Replace("(divide)", "`/`");
                x_strResult = x_strResult.Replace(".", "`.`");
                x_strResult = x_strResult.Replace("``", "`");
                x_strResult = x_strResult.Replace("`COUNT", "COUNT");
                x_strResult = x_strResult.Replace(")`", ")");
                x_strResult = x_strResult.Replace("`IFNULL", "IFNULL");
                // The closing backtick is added only when the text does not already end in ")" or
                // a backtick. The result must not be empty here, since its last character is read.
                if (x_strResult[x_strResult.Length - 1] != ')' && x_strResult[x_strResult.Length - 1] != '`')
                {
                    x_strResult += "`";
                }
                if (bDefault)
                {
                    x_strResult += "," + x_strDefault + ")" + x_strDefaultField;
                }

                x_strResult += (x_strResult.Contains("SUM") && closeParenthesis) ? ")" : "";
            }

            return x_strResult;
        }

        /// <summary>
        /// Text before the first "(CONCAT)" is kept only if it holds an operation. The CONCAT built
        /// is then appended to it and the whole is processed again.
        /// </summary>
        public static string ManageConcat(string x_strTable, string x_strRequestWithConcat)
        {
            // Try to find a char operation
            string concat = " CONCAT(";
            string tmp = "";
            if (CheckCharOperation(x_strRequestWithConcat.Split(new string[] { "(CONCAT)" }, System.StringSplitOptions.None)[0]))
            {
                tmp = x_strRequestWithConcat.Split(new string[] { "(CONCAT)" }, System.StringSplitOptions.None)[0];
            }

            // Values are split on commas, so a literal part cannot contain a comma. Values with an
            // operation or a dot are columns, and the rest are string literals. For example
            // "(CONCAT)t.a, - ,t.b" gives " CONCAT(`t`.`a`,' - ',`t`.`b`)".
            string[] ConcatedValues = x_strRequestWithConcat.Substring(x_strRequestWithConcat.IndexOf("(CONCAT)")).Replace("(CONCAT)", "").Split(',');
            for (int i = 0; i < ConcatedValues.Length; i++)
            {
                if (CheckCharOperation(ConcatedValues[i]) || ConcatedValues[i].Contains('.'))
                { // Char operation and column table name
                    concat += ManageCharOperation(x_strTable, ConcatedValues[i]);
                }
                else
                { // Simple string
                    concat += "'" + ConcatedValues[i] + "'";
                }

                if (i == ConcatedValues.Length - 1)
                {
                    concat += ")";
                }
                else
                {
                    concat += ",";
                }
            }

            if (tmp != "")
            {
                concat = ManageCharOperation(x_strTable, tmp + concat);
            }
            return concat;
        }

        /// <summary>
        /// This function composed association condition
        /// </summary>
        /// <param name="l_Association">Description of the association pair</param>
        /// <param name="x_alias">Take the alias or not</param>
        /// <returns></returns>
        public static string AssociationMultiTable(Association l_Association, bool x_alias = false)
        {
            // The alias overload returns the Alias field, which SelectInMultitable joins as the
            // real table name.
            if (x_alias) return l_Association.Alias;
            else return AssociationMultiTable(l_Association.TableName1, l_Association.Field1, l_Association.TableName2, l_Association.Field2);
        }

        /// <summary>
        /// This function composed association condition
        /// </summary>
        /// <param name="l_Association">Description of the associations pair</param>
        /// <param name="x_alias">Take the alias or not</param>
        /// <returns></returns>
        public static string[] AssociationMultiTable(Association[] l_Association, bool x_alias = false)
        {
            // A null array gives null, which SelectInMultitable reads as "no association" or "no
            // alias".
            string[] lstr_Association = null;
            if (l_Association != null)
            {
                lstr_Association = new string[l_Association.Length];
                for (int i = 0; i < lstr_Association.Length; i++)
                {
                    lstr_Association[i] = AssociationMultiTable(l_Association[i], x_alias);
                }
            }
            return lstr_Association;
        }

        /// <summary>
        /// This function composed association condition
        /// </summary>
        /// <param name="x_strTable1">SQL table input 1</param>
        /// <param name="x_strField1">Input field name 1</param>
        /// <param name="x_strTable2">SQL table input 2</param>
        /// <param name="x_strField2">Input field name 2</param>
        /// <returns></returns>
        public static string AssociationMultiTable(string x_strTable1, string x_strField1, string x_strTable2, string x_strField2)
        {
            string x_strAssociation = "";
            // "+" packs several pairs into one association. All four inputs need the same number
            // of parts, joined by AND. For example tables "a+a"/"b+b" with fields "x+y"/"x+y" give
            // "`a`.`x`=`b`.`x` AND `a`.`y`=`b`.`y`".
            if (x_strTable1.Contains('+')) // Multi Association
            {
                for (int i = 0; i < x_strTable1.Split('+').Length; i++)
                {
                    x_strAssociation += AssociationMultiTable(x_strTable1.Split('+')[i], x_strField1.Split('+')[i], x_strTable2.Split('+')[i], x_strField2.Split('+')[i]);
                    if (i != x_strTable1.Split('+').Length - 1)
                        x_strAssociation += " AND ";
                }
            }
            else
            {
                // If any of the four parts is null, the result is an empty string.
                if (x_strTable1 != null && x_strField1 != null && x_strTable2 != null && x_strField2 != null)
                {
                    // A side whose table starts with "$" is a value, not a column. It is either an
                    // operation evaluated on the table without the "$" or a quoted literal.
                    if (x_strTable1[0] == '$')
                        if (CheckCharOperation(x_strField1))
                            x_strAssociation += ManageCharOperation(x_strTable1.TrimStart('$'), x_strField1);
                        else
                            x_strAssociation += "'" + x_strField1 + "'";
                    else
                        x_strAssociation += "`" + x_strTable1 + "`.`" + x_strField1 + "`";
                    x_strAssociation += "=";
                    if (x_strTable2[0] == '$')
                        if (CheckCharOperation(x_strField2))
                            x_strAssociation += ManageCharOperation(x_strTable2.TrimStart('$'), x_strField2);
                        else
                            x_strAssociation += "'" + x_strField2 + "'";
                    else
                        x_strAssociation += "`" + x_strTable2 + "`.`" + x_strField2 + "`";
                }
            }

            return x_strAssociation;
        }
        #endregion

        #region Get info table

        /// <summary>
        /// Get the tables of a dataBase
        /// </summary>
        /// <returns>"SHOW TABLES"</returns>
        public static string GetTable()
        {
            return "SHOW TABLES";
        }

        /// <summary>
        /// return datatable columns, use "Field" in getQueryData details
        /// </summary>
        public static string GetColumn(string x_strTable)
        {
            return "SHOW COLUMNS FROM `" + x_strTable + "`;";
        }

        /// <summary>
        /// return datatable columns without primary key
        /// </summary>
        /// <param name="x_strTable"></param>
        /// <returns></returns>
        public static string GetColumnWithoutPrimaryKey(string x_strTable)
        {
            // `Key` holds "PRI" for primary key columns in SHOW COLUMNS output.
            return "SHOW COLUMNS FROM `" + x_strTable + "`  WHERE `KEY` != 'PRI'";
        }

        /// <summary>
        /// return datatable colummns with specific column name, use "Field" in getQueryData details
        /// </summary>
        public static string GetColumn(string x_strTable, string x_strField)
        {
            return "SHOW COLUMNS FROM `" + x_strTable + "`  WHERE `Field` = '" + x_strField + "'";
        }

        /// <summary>
        /// Get the total number of rows in a table
        /// </summary>
        /// <param name="x_strTable">Table's name</param>
        /// <returns>"SELECT COUNT(*) FROM Table;"</returns>
        public static string GetRows(string x_strTable)
        {
            return GetRows(x_strTable, "1");
        }

        /// <summary>
        /// Get the total number of rows in a table
        /// </summary>
        /// <param name="x_strTable">Table's name</param>
        /// <returns>"SELECT COUNT(*) FROM Table;"</returns>
        public static string GetRows(string x_strTable, string x_strCondition)
        {
            string l_strRequest = "SELECT COUNT(*) FROM `" + x_strTable +
                                   "` WHERE " + x_strCondition + ";";
            return l_strRequest;
        }
        #endregion

        #region Cond & Update

        /// <summary>
        /// Quote the condition value as a column when it names a known table field, otherwise as a string
        /// </summary>
        /// <param name="x_strCondition">Condition value</param>
        /// <returns>Quoted value</returns>
        public static string SetConditionField(string x_strCondition)
        {
            // A value counts as a column only when it has exactly one dot and
            // Global.DataTableField lists that table with that field. For example a known "t.id"
            // gives "`t`.`id`", while "O'Neil" gives "'O''Neil'" and "1.5" gives "'1.5'".
            bool l_bIsField = false;
            if (x_strCondition.Contains('.') && x_strCondition.Split('.').Length == 2 &&
                    Global.DataTableField != null &&
                    Global.DataTableField.Keys.Contains(x_strCondition.Split('.')[0]) &&
                    Global.DataTableField[x_strCondition.Split('.')[0]].Contains(x_strCondition.Split('.')[1]))
            {
                l_bIsField = true;
            }
            return l_bIsField ? "`" + x_strCondition.Replace(".", "`.`") + "`" : "'" + EscapeValue(x_strCondition) + "'";
        }

        private static string EscapeValue(string x_strValue)
        {
            // Doubles single quotes as in an SQL string literal, so "it's" becomes "it''s".
            // Nothing else is changed.
            return x_strValue.Replace("'", "''");
        }

        /// <summary>
        /// This function already manage a little bit characters
        /// </summary>
        /// <param name="x_strTable"></param>
        /// <param name="x_strField"></param>
        /// <param name="x_strCond"></param>
        /// <returns></returns>
        public static string CreateCondition(string x_strTable,
         string x_strField,
         string x_strCond)
        {
            // Instace
            string l_strInstance = "";

            // Charopertion
            bool bIsOperation = CheckCharOperation(x_strField);

            // Void management
            string l_strConditionManaged = x_strCond == null ? "" : x_strCond;
            // A plain "VOID" becomes "VOID|", an OR of NULL and the empty string. For example
            // field f of table t with "VOID" gives "(`t`.`f`IS NULL OR `t`.`f`='')". "!VOID" stays
            // one part and becomes IS NOT NULL in ManageOthersCondParams.
            bool isVoidPresent = l_strConditionManaged.Contains("VOID"), isNotVoidPresent = l_strConditionManaged.Contains("!VOID");
            if (isVoidPresent && !isNotVoidPresent)
                l_strConditionManaged = l_strConditionManaged.Replace("VOID", "VOID|");
            else if (isNotVoidPresent && !isVoidPresent)
                l_strConditionManaged = l_strConditionManaged.Replace("!VOID", "!VOID|!");
            // TIPS : | is for OR & is for AND

            // String condition manage
            string x_strRequestLine = "";
            // The field is taken as an already qualified column only when Global.DataTableField
            // lists its table and column. Otherwise it is quoted under x_strTable, or alone when
            // x_strTable is empty.
            if (x_strField.Contains('.') &&
                    Global.DataTableField != null &&
                    Global.DataTableField.Keys.Contains(x_strField.Split('.')[0]) &&
                    Global.DataTableField[x_strField.Split('.')[0]].Contains(x_strField.Split('.')[1]))
            {
                x_strRequestLine = "`" + x_strField.Replace(".", "`.`") + "`";
            }
            // giving TABLE to field : We can give SQL_TABLE_NAME.SQL_FIELD_TO_LOOK or Free-$(not in SQL_Table)_TABLE_NAME.EXP(CHAR OPERATON like "A+B")
            if (x_strRequestLine == "")
            {
                if (x_strTable == "")
                    x_strRequestLine = "`" + x_strField + "`";
                else
                    x_strRequestLine = "`" + x_strTable + "`.`" + x_strField + "`";
            }

            // If it's single condition ? Like for string ?
            bool check = true;
            try
            {
                // When the whole value names an existing file, it is written as one escaped
                // literal, and "&", "|", "*", "!", ">" and "<" are not interpreted. Any exception
                // leaves check true, so the value is parsed.
                check = !System.IO.File.Exists(x_strCond);
            }
            catch { }
            if (check)
            {
                // "&" separates AND parts and "|" separates OR alternatives inside one part. Each
                // OR group is wrapped in parentheses. For example "a|b&c" gives "(`t`.`f`='a' OR
                // `t`.`f`='b') AND `t`.`f`='c'".
                int size = l_strConditionManaged.Split('&').Length;
                for (int i = 0; i < size; i++)
                {
                    string l_strEachCondition = l_strConditionManaged.Split('&')[i];
                    if (l_strEachCondition.Contains('|')) // with or
                    {
                        string[] l_lstrRuleByField = l_strEachCondition.Split('|');
                        for (int j = 0; j < l_lstrRuleByField.Length; j++) // Lines for each OR condition
                        {
                            if (j == 0)
                                l_strInstance += "(";
                            if (CheckCharOperation(l_lstrRuleByField[j]))
                                l_strInstance += x_strRequestLine + "=" + ManageCharOperation(x_strTable, l_lstrRuleByField[j]);
                            else
                                l_strInstance += ManageOthersCondParams(x_strRequestLine + "=" + SetConditionField(l_lstrRuleByField[j])); // a|a*|b*|c
                            if (j == l_lstrRuleByField.Length - 1)
                            {
                                l_strInstance += ")";
                                if (i != size - 1)
                                    l_strInstance += " AND "; // No AND at the end
                            }
                            else l_strInstance += " OR "; // For OR linking 
                        }
                    }
                    else
                    {
                        if (CheckCharOperation(l_strEachCondition))
                            l_strInstance += x_strRequestLine + "=" + ManageCharOperation(x_strTable, l_strEachCondition); // e.g. Sexe.ID=TABLE1.ID1(minus)TABLE2.ID2
                        else
                            l_strInstance += ManageOthersCondParams(x_strRequestLine + "=" + SetConditionField(l_strEachCondition)) + ""; // Not Operator
                        if (i != size - 1)
                            l_strInstance += " AND "; // No AND for the last condition
                    }

                    // For operation with the same table we need to replace each table condition
                    if (bIsOperation)
                        l_strInstance = l_strInstance.Replace(x_strRequestLine, ManageCharOperation(x_strTable, x_strField));
                }
            }
            else
                l_strInstance = x_strRequestLine + "='" + EscapeValue(x_strCond) + "'";
            // Farewell ;)
            return l_strInstance;
        }

        /// <summary>
        /// Repairs the quote placement produced by the IF quoting. For example "a&gt;=5" becomes
        /// "`a&gt;`='5'", then "`a`&gt;'`='5'", and leaves here as "`a`&gt;='5'". Likewise "a!=5"
        /// ends as "`a`!='5'". A quoted 'NULL' becomes the NULL keyword.
        /// </summary>
        public static string ManageCharCondition(string x_strRequest)
        {
            // Managing formula
            string l_strRequest = x_strRequest;
            l_strRequest = l_strRequest.Replace("``", "`");
            l_strRequest = l_strRequest.Replace("'`", "'");
            l_strRequest = l_strRequest.Replace(">`=", ">=`");
            l_strRequest = l_strRequest.Replace("<`=", "<=`");
            l_strRequest = l_strRequest.Replace(">'=", ">='");
            l_strRequest = l_strRequest.Replace("<'=", "<='");
            l_strRequest = l_strRequest.Replace("'NULL'", "NULL");
            l_strRequest = l_strRequest.Replace("!`=", "`!=");
            l_strRequest = l_strRequest.Replace("=''", "='");
            return l_strRequest;
        }

        public static string CreateCondition(string x_strTable, string[] x_strCondition)
        {
            string l_strCond = "";
            for (int i = 0; i < x_strCondition.Length; i++)
            {
                // Each entry is split on "=": the last piece is the value and all earlier pieces
                // are joined back as the field. For example "a=b=c" gives field "a=b" and value
                // "c". An entry without "=" adds no condition.
                string[] x_strTabCond = x_strCondition[i].Split('=');
                if (x_strTabCond.Length > 1)
                {
                    for (int x = 1; x < x_strTabCond.Length - 1; x++)
                    {
                        x_strTabCond[0] += "=" + x_strTabCond[x];
                    }
                    l_strCond += CreateCondition(x_strTable, x_strTabCond[0],
                                       x_strTabCond[x_strTabCond.Length - 1]);
                    if (i != x_strCondition.Length - 1)
                    {
                        l_strCond += " AND ";
                    }
                }
            }
            if (Global.DebugMode)
            {
                CustomMessage.MessageDetails.ShowAsync("Debug mode", "Table : " + x_strTable +
                "\nSQL condition created : " + l_strCond + "\n" + Global.CurrentDateTime, x_strCondition, MessageBoxIcon.Asterisk, false);
            }

            return l_strCond;
        }

        /// <summary>
        /// Null entries are skipped. The trailing separator is removed by trimming its letters as a
        /// character set.
        /// </summary>
        public static string CreateCondition(Condition[] x_Condition, bool l_bAND = true)
        {
            string l_strCondition = "";
            string l_strSeparator = l_bAND ? "AND" : "OR";
            var lc_Separator = l_strSeparator.ToCharArray();
            if (x_Condition != null)
            {
                for (int i = 0; i < x_Condition.Length; i++)
                {
                    if (x_Condition[i] != null)
                    {
                        l_strCondition += CreateCondition(x_Condition[i].Table,
                                          new string[] { x_Condition[i].Restriction });
                        l_strCondition += " " + l_strSeparator + " ";
                    }
                }
            }

            return l_strCondition.TrimEnd().TrimEnd(lc_Separator).TrimEnd();
        }

        public static string CreateCondition(Condition x_Condition)
        {
            return CreateCondition(x_Condition.Table, new string[] { x_Condition.Restriction });
        }

        public static string CreateHaving(Condition[] x_conditions)
        {
            string l_Str = "";
            if (x_conditions != null)
                foreach (var x in x_conditions)
                {
                    // Each HAVING part begins with a space so it can follow GROUP BY directly.
                    l_Str += (l_Str == "" ? " HAVING " : " AND ") + CreateCondition(x).Substring(1) + " ";
                }
            return l_Str;
        }

        public static string CreateOrderBy(OrderBy[] x_orderbys)
        {
            string order = "";
            if (x_orderbys != null)
            {
                order = "ORDER BY ";
                for (int i = 0; i < x_orderbys.Length; i++)
                {
                    // A "$" table adds a term only when its field is an operation, evaluated on
                    // the table name without the "$".
                    if (x_orderbys[i].TableName[0] == '$')
                    {
                        if (CheckCharOperation(x_orderbys[i].Field))
                        {
                            order += ManageCharOperation(x_orderbys[i].TableName.TrimStart('$'), x_orderbys[i].Field);
                        }
                    }
                    else
                    {
                        order += "`" + x_orderbys[i].TableName + "`.`" + x_orderbys[i].Field + "`";
                    }
                    order += x_orderbys[i].Desc ? " DESC, " : " ASC, ";
                }
                order = order.Trim().TrimEnd(',');
            }
            return order;
        }

        public static string CreateGroupBy(TableField[] x_tableFields)
        {
            string groupby = "";
            if (x_tableFields != null)
            {
                groupby = "GROUP BY ";
                for (int i = 0; i < x_tableFields.Length; i++)
                {
                    // A "$" table adds a term only when its field is an operation, evaluated on
                    // the table name without the "$".
                    if (x_tableFields[i].TableName[0] == '$')
                    {
                        if (CheckCharOperation(x_tableFields[i].Field))
                        {
                            groupby += ManageCharOperation(x_tableFields[i].TableName.TrimStart('$'), x_tableFields[i].Field);
                        }
                    }
                    else
                    {
                        groupby += "`" + x_tableFields[i].TableName + "`.`" + x_tableFields[i].Field + "`";
                    }
                    groupby += ", ";
                }
                groupby = groupby.Trim().TrimEnd(',');
            }
            return groupby;
        }

        /// <summary>
        /// This function will check if the field from the table is null or a char operation
        /// </summary>
        /// <param name="x_strConditionWithParam">MySql request condition</param>
        /// <returns></returns>
        private static string ManageOthersCondParams(string x_strConditionWithParam)
        {
            // Checked in this order: "*" becomes "%" with LIKE, or NOT LIKE when "!" is present.
            // Otherwise VOID becomes IS NULL or IS NOT NULL, and a lone "!" turns "=" into "!=".
            // For example "*abc*" gives "`t`.`f`LIKE'%abc%'".
            if (x_strConditionWithParam.Contains('*'))
            {
                x_strConditionWithParam = x_strConditionWithParam.Replace("*", "%");
                if (x_strConditionWithParam.Contains('!'))
                {
                    x_strConditionWithParam = x_strConditionWithParam.Replace("!", "");
                    x_strConditionWithParam = x_strConditionWithParam.Replace("=", "NOT LIKE");
                }
                else
                {
                    x_strConditionWithParam = x_strConditionWithParam.Replace("=", "LIKE");
                }
            }
            else if (x_strConditionWithParam.Contains("VOID")) // Void without or / and
            {
                if (x_strConditionWithParam.Contains('!'))
                {
                    x_strConditionWithParam = x_strConditionWithParam.Replace("!", "");
                    x_strConditionWithParam = x_strConditionWithParam.Replace("='VOID'", "IS NOT NULL");
                }
                else
                {
                    x_strConditionWithParam = x_strConditionWithParam.Replace("='VOID'", "IS NULL");
                }
            }
            else if (x_strConditionWithParam.Contains('!'))
            {
                x_strConditionWithParam = x_strConditionWithParam.Replace("!", "");
                x_strConditionWithParam = x_strConditionWithParam.Replace("=", "!=");
            }

            // ">" or "<" in the value moves into the operator. For example "`t`.`f`='>5'" becomes
            // "`t`.`f`>'5'". Every "=" and every ">" or "<" in the whole string is replaced, the
            // value included.
            if (x_strConditionWithParam.Contains('>'))
            {
                x_strConditionWithParam = x_strConditionWithParam.Replace(">", "");
                x_strConditionWithParam = x_strConditionWithParam.Replace("=", ">");
            }
            else if (x_strConditionWithParam.Contains('<'))
            {
                x_strConditionWithParam = x_strConditionWithParam.Replace("<", "");
                x_strConditionWithParam = x_strConditionWithParam.Replace("=", "<");
            }

            return x_strConditionWithParam;
        }

        public static string UpdateTable(string x_strTable, string[] x_FieldValueKeys, string x_strCondition)
        {
            string l_strRequest = "UPDATE `" + x_strTable + "` SET ";
            for (int i = 0; i < x_FieldValueKeys.Length; i++)
            {
                // Split at the first "=", so a value may itself contain "=". Every entry must
                // contain "=", or Substring throws.
                int index = x_FieldValueKeys[i].IndexOf('=');
                string strField = x_FieldValueKeys[i].Substring(0, index);
                string strValue = x_FieldValueKeys[i].Substring(index + 1);
                // The literal text NULL is written as SQL NULL. Every other value is quoted and
                // escaped.
                if (strValue == "NULL")
                    l_strRequest += "`" + strField + "`=" + strValue + ",";
                else
                    l_strRequest += "`" + strField + "`='" + EscapeValue(strValue) + "',";
                if (i == x_FieldValueKeys.Length - 1)
                    l_strRequest = l_strRequest.TrimEnd(',');
            }
            l_strRequest += " WHERE " + x_strCondition + ";";
            return l_strRequest;
        }

        public static string UpdateTable(string x_strTable, string x_strField, string x_oldValue, string x_newValue)
        {
            string l_str = "";
            l_str = "UPDATE `" + x_strTable + "` SET `" + x_strField + "`= " + ((x_newValue == "NULL") ? "NULL" : "'" + EscapeValue(x_newValue) + "'");
            l_str += " WHERE `" + x_strField + "`";
            // The old value NULL must be matched with IS NULL, because "= NULL" is never true in
            // SQL.
            if (x_oldValue == "NULL")
                l_str += "IS NULL;";
            else
                l_str += "='" + EscapeValue(x_oldValue) + "'; ";
            return l_str;
        }

        /// <summary>
        /// Update a multi Table (Field from first table will be changed, the others can be joined)
        /// </summary>
        /// <param name="x_strSqlTable">The Sql Table which will be changed, followed by the joined tables</param>
        /// <param name="x_Association">The associations for the joined tables</param>
        /// <param name="x_fieldsToUpdate">The fields to set</param>
        /// <param name="x_strConditionString">Optionnal where condition</param>
        /// <returns>The MySql request</returns>
        public static string UpdateMultiTable(string[] x_strSqlTable,
                                              Association[] x_Association,
                                              Condition[] x_fieldsToUpdate,
                                              string x_strConditionString = "1")
        {
            // Update a Table from another

            string l_str = "UPDATE `" + x_strSqlTable[0] + "` ";

            string[] l_strAssociation = AssociationMultiTable(x_Association);

            #region Exceptions

            // For tables
            for (int i = 0; i < x_strSqlTable.Length; i++)
            {
                // Every table must be listed in Global.DataTableField, and there must be exactly
                // one association fewer than tables. Otherwise an exception is thrown.
                if (!Global.DataTableField.ContainsKey(x_strSqlTable[i]))
                {
                    throw new System.Exception("Table doesn't exist");
                }
            }

            #endregion

            // Creating the UPDATE for tables
            #region Tables

            if (x_Association.Length == x_strSqlTable.Length - 1)
            {
                for (int i = 0; i < x_Association.Length; i++)
                {
                    l_str += "LEFT JOIN `" + x_strSqlTable[i + 1] + "` ON " + l_strAssociation[i] + " ";
                }
            }
            else throw new System.Exception("Wrong association number");
            #endregion
            l_str += "SET ";
            #region fields to change
            for (int i = 0; i < x_fieldsToUpdate.Length; i++)
            {
                // SET entries reuse CreateCondition, so each "field=value" restriction becomes an
                // assignment like `t`.`f`='value'.
                l_str += CreateCondition(x_fieldsToUpdate[i]);
                if (i != x_fieldsToUpdate.Length - 1)
                    l_str += ", ";
            }
            #endregion

            return l_str + " WHERE " + x_strConditionString + ";";
        }

        /// <summary>
        /// Update a Table joined with a sub selection filtered by a Having condition
        /// </summary>
        /// <param name="x_strTable">The Sql Table which will be changed</param>
        /// <param name="x_Params">The sub selection description</param>
        /// <param name="x_HavingCondition">The Having condition</param>
        /// <param name="x_strAlias">Alias of the sub selection</param>
        /// <param name="x_Association">The association between the table and the sub selection</param>
        /// <param name="x_TableDotField">The field to change</param>
        /// <param name="x_newValue">The new value</param>
        /// <returns>The MySql request</returns>
        public static string UpdateMultiTable(string x_strTable, ParamsSqlList x_Params,
                                              Condition[] x_HavingCondition,
                                              string x_strAlias,
                                              Association x_Association,
                                              string x_TableDotField, string x_newValue)
        {
            // The sub-selection's ";" is trimmed so it can be wrapped in parentheses with its
            // HAVING clause. The HAVING conditions are joined by AND.
            string l_str2 = "UPDATE `" + x_strTable + "` " +
                "INNER JOIN (" + SelectInMultitable(x_Params).TrimEnd(';') + " HAVING " + CreateCondition(x_HavingCondition, true) + ") as `" + x_strAlias + "`";
            l_str2 += " ON " + AssociationMultiTable(x_Association) +
                " SET " + x_TableDotField + " = " + ((x_newValue == "NULL") ? "NULL" : "'" + x_newValue + "'") + ";";
            return l_str2;
        }

        #endregion

        #region Insert, Delete, Add Table

        /// <summary>
        /// Insert data into table from fields and values
        /// </summary>
        /// <param name="x_strTable">Table name where the data need to be inserted</param>
        /// <param name="x_DataToInsert">Rows to insert, the column names are the fields</param>
        /// <returns></returns>
        public static string InsertInTable(string x_strTable, System.Data.DataTable x_DataToInsert)
        {
            string l_strRequest = "INSERT INTO `" + x_strTable + "` (";

            #region Fields declaration
            for (int i = 0; i < x_DataToInsert.Columns.Count; i++)
            {
                l_strRequest += "`" + x_DataToInsert.Columns[i].ColumnName + "`,";
            }
            l_strRequest = l_strRequest.TrimEnd(',') + ") VALUES ";
            #endregion

            #region Values declaration
            // All rows go into one multi-row INSERT.
            for (int row = 0; row < x_DataToInsert.Rows.Count; row++)
            {
                l_strRequest += "(";
                for (int col = 0; col < x_DataToInsert.Columns.Count; col++)
                {
                    object l_oCell = x_DataToInsert.Rows[row][col];
                    // Null and DBNull cells become NULL. Dates are written as "yyyy-MM-dd
                    // HH:mm:ss". Other values use the invariant culture, so 1.5 stays "1.5"
                    // whatever the system locale, and are then escaped.
                    if (l_oCell == null || l_oCell == System.DBNull.Value)
                        l_strRequest += "NULL";
                    else if (l_oCell is System.DateTime)
                        l_strRequest += "'" + ((System.DateTime)l_oCell).ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) + "'";
                    else
                        l_strRequest += "'" + EscapeValue(System.Convert.ToString(l_oCell, System.Globalization.CultureInfo.InvariantCulture)) + "'";
                    if (col != x_DataToInsert.Columns.Count - 1)
                        l_strRequest += ",";
                }
                l_strRequest += "),";
            }
            #endregion
            l_strRequest = l_strRequest.TrimEnd(',');
            return (l_strRequest + ";");
        }

        /// <summary>
        /// Insert data into table from fields and values
        /// </summary>
        /// <param name="x_strTable">Table name where the data need to be inserted</param>
        /// <param name="x_ValueFieldKeys">"Field1=Value1;Field2=Value2"</param>
        /// <returns></returns>
        public static string InsertInTable(string x_strTable, string[] x_ValueFieldKeys)
        {
            string l_strRequest = "INSERT INTO `" + x_strTable + "` (";
            int[] index = new int[x_ValueFieldKeys.Length];

            #region Fields declaration
            for (int i = 0; i < x_ValueFieldKeys.Length; i++)
            {
                // The positions of "=" found here are reused in the values loop. Every entry must
                // contain "=".
                index[i] = x_ValueFieldKeys[i].IndexOf('=');
                string strField = x_ValueFieldKeys[i].Substring(0, index[i]);
                // Newlines in a field name become spaces.
                l_strRequest += "`" + strField.Replace("\n", " ") + "`";
                if (i < x_ValueFieldKeys.Length - 1)
                    l_strRequest += ",";
            }
            l_strRequest += ") VALUES (";
            #endregion

            #region Values declaration
            for (int i = 0; i < x_ValueFieldKeys.Length; i++)
            {
                string strValue = x_ValueFieldKeys[i].Substring(index[i] + 1);
                if (strValue == "NULL")
                    l_strRequest += strValue;
                else
                    l_strRequest += "'" + EscapeValue(strValue) + "'";
                if (i < x_ValueFieldKeys.Length - 1)
                    l_strRequest += ",";
            }
            #endregion
            l_strRequest += ");";

            return l_strRequest;
        }

        /// <summary>
        /// Delete the row from the value of remaining field
        /// </summary>
        /// <param name="x_strTable">Table name</param>
        /// <param name="x_strFieldValue">Condition, the row will be deleted only if the value of the field is the one in the condition
        /// e.g : Field1='Value1'</param>
        /// <returns>MySql Request</returns>
        public static string DeleteTableRowFromFieldValue(string x_strTable, string x_strFieldValue)
        {
            string l_strRequest = "DELETE FROM `" + x_strTable + "` WHERE ";
            // Only the text before the first "=" and the piece right after it are used, so the
            // entry needs an "=". The value goes through CreateCondition, so "*", "!", ">", "<"
            // and VOID keep their meaning.
            l_strRequest += CreateCondition(x_strTable, x_strFieldValue.Split('=')[0], x_strFieldValue.Split('=')[1]);
            return l_strRequest + ";";
        }

        /// <summary>
        /// Delete the row from the value of remaining field
        /// </summary>
        /// <param name="x_strTable">Table name</param>
        /// <param name="x_strCondition">Condition, the row will be deleted only if the value of the field is the one in the condition
        /// e.g : Field1=Value1</param>
        /// <returns>MySql Request</returns>
        public static string DeleteTableRowFromCond(string x_strTable, string x_strCondition)
        {
            string l_strRequest = "DELETE FROM `" + x_strTable + "` WHERE ";
            l_strRequest += x_strCondition;
            return l_strRequest + ";";
        }

        /// <summary>
        /// Delete the remaining column from the table.
        /// </summary>
        /// <param name="x_strTable">Table name who contain the column</param>
        /// <param name="x_strField">Column name</param>
        /// <returns>MySql Request</returns>
        public static string DeleteField(string x_strTable, string x_strField)
        {
            return "ALTER TABLE `" + x_strTable + "` DROP `" + x_strField + "`;";
        }

        public static string DeleteTable(string x_strTable)
        {
            return "DROP TABLE `" + x_strTable + "`";
        }

        public static string AddForeignKey(string x_strTable, string x_strField, string x_strRefTable, string x_strRefField)
        {
            string l_strAddFK = "ALTER TABLE ";
            // The constraint name is "fk_" followed by the referenced table and then this table,
            // so it is unique only per pair of tables.
            l_strAddFK += "`" + x_strTable +
                            "` ADD CONSTRAINT fk_" + x_strRefTable + x_strTable + " FOREIGN KEY (`" + x_strField + "`)" +
                            " REFERENCES `" + x_strRefTable + "` (`" + x_strRefField + "`) ON DELETE RESTRICT ON UPDATE CASCADE;";

            return l_strAddFK;
        }

        public static string AddForeignKey(Association l_Association)
        {
            // TableName1/Field1 is the referencing column and TableName2/Field2 the referenced
            // one.
            return AddForeignKey(l_Association.TableName1, l_Association.Field1, l_Association.TableName2, l_Association.Field2);
        }

        public static string DeleteForeignKey(string x_strTable, string x_strFKName)
        {
            // Two statements in one string: the foreign key first, then the index of the same
            // name.
            return "ALTER TABLE `" + x_strTable + "` DROP FOREIGN KEY `" + x_strFKName + "`;" +
                    "ALTER TABLE `" + x_strTable + "` DROP INDEX `" + x_strFKName + "`;";
        }

        public static string ChangeFieldToInt(string x_strTable, string x_strField)
        {
            // CHANGE with the same old and new name only changes the type, here to nullable INT.
            return "ALTER TABLE `" + x_strTable + "` CHANGE `" + x_strField + "` `" + x_strField + "` INT NULL DEFAULT NULL;";
        }

        public static string ClearTable(string x_strTable)
        {
            return "TRUNCATE `" + x_strTable + "`;";
        }

        public static string GetInfoPrimaryKey(string x_strTable)
        {
            // Key_name "PRIMARY" is the name MySQL gives the primary key index.
            return "SHOW INDEXES FROM `" + x_strTable + "` WHERE Key_name = 'PRIMARY';";
        }

        public static string GetInfoForeignKey(string x_strTable)
        {
            return "SHOW INDEXES FROM `" + x_strTable + "` WHERE Key_name != 'PRIMARY';";
        }

        public static string GetInfoRelation(string x_strTable)
        {
            return "SHOW INDEXES FROM `" + x_strTable + "`;";
        }

        public static string GetReferenceTable(string x_strFK)
        {
            // The lookup is limited to the schema in ManageDataBase.DataBaseName.
            return "SELECT REFERENCED_TABLE_NAME, REFERENCED_COLUMN_NAME FROM INFORMATION_SCHEMA.KEY_COLUMN_USAGE WHERE REFERENCED_TABLE_SCHEMA = '" + ManageDataBase.DataBaseName + "' AND CONSTRAINT_NAME = '" + x_strFK + "'";
        }

        public static string GetDetailsFK(string x_strFK)
        {
            return "SELECT * FROM INFORMATION_SCHEMA.KEY_COLUMN_USAGE WHERE REFERENCED_TABLE_SCHEMA ='" + ManageDataBase.DataBaseName + "' AND CONSTRAINT_NAME = '" + x_strFK + "'";
        }

        public static string NewField(string x_strTable, string x_strFieldName, string x_strType, bool l_bAllowNull, string x_strDefault)
        {
            // A default of "VOID" gives DEFAULT NULL. Any other default is quoted.
            return "ALTER TABLE `" + x_strTable + "` ADD `" + x_strFieldName + "` " + x_strType + " " + (l_bAllowNull ? "NULL" : "NOT NULL") + " DEFAULT " + (x_strDefault == "VOID" ? "NULL" : ("'" + x_strDefault + "'")) + ";";
        }

        public static string NewTable(string x_strTableName, string x_strFieldName, string x_strType, bool l_bAllowNull, string x_strDefault)
        {
            // The column definition is cut from NewField at its first "ADD". The placeholder table
            // name holds no "ADD", so the split falls on the keyword. For example
            // ("t","id","INT",false,"0") gives "CREATE TABLE `t`(`id` INT NOT NULL DEFAULT
            // '0')ENGINE=INNODB;".
            return "CREATE TABLE `" + x_strTableName + "`(" + NewField("Not important", x_strFieldName, x_strType, l_bAllowNull, x_strDefault).Split(new string[] { "ADD" }, 2, System.StringSplitOptions.None)[1].Trim().TrimEnd(';') + ")ENGINE=INNODB;";
        }

        public static string SetAutoIncrement(string x_strTable, string x_strField)
        {
            // MySQL accepts AUTO_INCREMENT only on an indexed column, such as the primary key.
            return "ALTER TABLE `" + x_strTable + "` CHANGE `" + x_strField + "` `" + x_strField + "` INT NOT NULL AUTO_INCREMENT ";
        }

        #endregion
    }
}
