/*
 * Reads stock figures from a MySQL database, exports tables to Excel and sends delivery notes.
 * Stock is read per Stock row ID or per part number; quantities in preparation or possibly
 * returned come from BOMorder lines joined to BL rows on "DN N°". For the filtered sum per part
 * number, CreateExtraCondition appends tri-state filter conditions to a list and returns extra OR
 * clauses, and SumStockPN splices those into the built SQL. Instance methods use the database and
 * RequestSimplifier set by the one-argument constructor; the static methods take the database or
 * data as arguments. SentDeliveryNote checks the note, writes its BOM to an Excel file and only
 * then marks the BL row as sent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using System.IO;
using MySql.Data.MySqlClient;
using System.Runtime.InteropServices;


namespace Tools
{
    /// <summary>
    /// Wraps one ManageDataBase connection and a RequestSimplifier built over that same connection;
    /// with the parameterless constructor both fields stay null.
    /// </summary>
    public class ManageStock
    {   
        /// <summary>
        /// Every instance query goes through this connection with Read access; only
        /// SentDeliveryNote's final update uses Write.
        /// </summary>
        private ManageDataBase m_ConnectedDataBase;
        /// <summary>
        /// Used only by SentDeliveryNote, for its checks, paths and file name.
        /// </summary>
        private RequestSimplifier m_RequestSimplifier;

        /// <summary>
        /// Leaves both fields null, so only the static members can be used on an instance made this
        /// way; any instance query would dereference a null connection.
        /// </summary>
        public ManageStock()
        {
            
        }

        /// <summary>
        /// Both fields share the same database, so RequestSimplifier lookups and this class's
        /// queries hit the same data.
        /// </summary>
        public ManageStock(ManageDataBase x_DataBase)
        {
            m_ConnectedDataBase = x_DataBase;
            m_RequestSimplifier = new RequestSimplifier(m_ConnectedDataBase);
        }

        /// <summary>
        /// Returns a three-element array ordered cabinet/shelf, drawer, box, taken from the first
        /// Stock row whose ID matches; with no match all three are empty strings, which looks the
        /// same as a row with blank location fields.
        /// </summary>
        public static string[] GetLocation(ManageDataBase x_db, string x_id)
        {
            string[] l_strLocation = new string[3];
            DataTable l_dt = x_db.SendRequest(MySQLRequestCreator.SelectInTable("Stock",
                new string[] {
                    "Cabinet/Shelf",
                    "Drawer",
                    "Box"
                },
                MySQLRequestCreator.CreateCondition("Stock", new string[] {
                    "ID="+x_id
                })), ManageDataBase.Access.Read);
            // Only the first row is read even if several rows share the ID.
            if (l_dt.Rows.Count > 0)
            {
                l_strLocation[0] = l_dt.Rows[0][0].ToString();
                l_strLocation[1] = l_dt.Rows[0][1].ToString();
                l_strLocation[2] = l_dt.Rows[0][2].ToString();
            }
            else
            {
                l_strLocation[0] = "";
                l_strLocation[1] = "";
                l_strLocation[2] = "";
            }
            return l_strLocation;
        }

        /// <summary>
        /// Counts Stock rows that meet every non-empty argument and returns the first row's part
        /// number through l_pn. The ID is added in the "=!" form, the form CreateExtraCondition
        /// uses for the opposite of "=PT", rather than as a plain match. Example: cabinet "A1",
        /// drawer "3", empty ID and box gives two restrictions; all four empty returns 0 without
        /// querying and leaves l_pn as "".
        /// </summary>
        public static int GetStockIDNb(ManageDataBase x_db, string x_id, string x_cabinet, string x_drawer, string x_box, out string l_pn)
        {
            // Set first so every return path, including the early one, leaves a defined value.
            l_pn = "";
            List<string> l_strAdditionnalRestrictions = new List<string>();
            if (!String.IsNullOrEmpty(x_id))
                l_strAdditionnalRestrictions.Add("ID=!" + x_id);
            if (!String.IsNullOrEmpty(x_cabinet))
                l_strAdditionnalRestrictions.Add("Cabinet/Shelf=" + x_cabinet);
            if (!String.IsNullOrEmpty(x_drawer))
                l_strAdditionnalRestrictions.Add("Drawer=" + x_drawer);
            if (!String.IsNullOrEmpty(x_box))
                l_strAdditionnalRestrictions.Add("Box=" + x_box);
            // With no restriction the query would match the whole table, so 0 is returned instead.
            if (l_strAdditionnalRestrictions.Count == 0)
                return 0;

            DataTable l_dt = x_db.SendRequest(MySQLRequestCreator.SelectInTable("Stock",
                new string[] {
                    "Part Number"
                },
                MySQLRequestCreator.CreateCondition("Stock", l_strAdditionnalRestrictions.ToArray()
                )), ManageDataBase.Access.Read);
            if (l_dt.Rows.Count > 0)
                l_pn = (String)l_dt.Rows[0][0];
            return l_dt.Rows.Count;
        }

        /// <summary>
        /// Stock quantity of a single Stock row selected by ID, or 0 when no row matches.
        /// </summary>
        public int GetStock(string x_strStockID)
        {
            DataTable l_dt = m_ConnectedDataBase.SendRequest(MySQLRequestCreator.SelectInTable("Stock",
                new string[] {
                    "Stock"
                },
                MySQLRequestCreator.CreateCondition("Stock", "ID", x_strStockID)), ManageDataBase.Access.Read);
            return (l_dt.Rows.Count > 0 ? Convert.ToInt32(l_dt.Rows[0][0]) : 0);
        }

        /// <summary>
        /// True only when the row exists and its cabinet/shelf value is exactly "PT"; the
        /// comparison is ordinal and case-sensitive, and a missing ID gives false.
        /// </summary>
        public bool IsPTStock(string x_strStockID)
        {
            DataTable l_dt = m_ConnectedDataBase.SendRequest(MySQLRequestCreator.SelectInTable("Stock",
                new string[] {
                     "Cabinet/Shelf"
                },
                MySQLRequestCreator.CreateCondition("Stock", "ID", x_strStockID)), ManageDataBase.Access.Read);
            return (l_dt.Rows.Count > 0 ? (l_dt.Rows[0][0].ToString() == "PT" ? true : false) : false);
        }

        /// <summary>
        /// Works over every Stock row of a part number whose On Order flag equals x_onOrder.
        /// x_reserved set to Checked or Unchecked also requires Reserved=1 or 0; Indeterminate
        /// leaves Reserved unrestricted. With x_bRecord the row count is returned, otherwise the
        /// sum of Stock, e.g. rows of 5 and 3 give 2 or 8.
        /// </summary>
        public int GetStock(string x_strPartNumber, bool x_bRecord, bool x_onOrder = false, CheckState x_reserved = CheckState.Unchecked)
        {
            int l_iQty = 0;
            List<string> l_strAdditionnalRestrictions = new List<string>();
            l_strAdditionnalRestrictions.Add("Part Number=" + x_strPartNumber);
            l_strAdditionnalRestrictions.Add("On Order=" + (x_onOrder ? "1" : "0"));
            if (x_reserved != CheckState.Indeterminate)
                l_strAdditionnalRestrictions.Add("Reserved=" + (x_reserved == CheckState.Checked ? "1" : "0"));
            DataTable l_dt = m_ConnectedDataBase.SendRequest(MySQLRequestCreator.SelectInTable("Stock",
                new string[] {
                    "Stock"
                },
                MySQLRequestCreator.CreateCondition("Stock", l_strAdditionnalRestrictions.ToArray())), ManageDataBase.Access.Read);
            // The rows are only summed when a quantity is asked for; a record count needs just
            // Rows.Count.
            if (!x_bRecord)
            {
                for (int i = 0; i < l_dt.Rows.Count; i++)
                {
                    l_iQty += Convert.ToInt32(l_dt.Rows[i]["Stock"]);
                }
            }
            return (x_bRecord ? l_dt.Rows.Count : l_iQty);
        }
        /// <summary>
        /// Quantity of a part number that sits in delivery notes not yet sent. It sums Delivered
        /// Qty of BOMorder lines joined to their BL row, limited by GetConditionStockPrep;
        /// x_bRecord returns the line count instead.
        /// </summary>
        public int GetStockPrep(string x_strPartNumber, bool x_bRecord)
        {
            int l_iQty = 0;
            // Condition string: BL.Sent=0 AND BOMorder.SuppliedMFR=0 AND
            // BOMorder.PN=x_strPartNumber.
            string l_strCondition = GetConditionStockPrep(x_strPartNumber);
            DataTable l_dt = m_ConnectedDataBase.SendRequest(MySQLRequestCreator.SelectInMultitable(
                new Table[] {
                    new Table()
                    {
                        TableName = "BOMorder",
                        Columns = new Column[] {
                            new Column() { Field =  "Delivered Qty" }
                        }
                    },
                    new Table()
                    {
                        TableName = "BL",
                        Columns = new Column[] {
                            new Column() { Field =  "Sent" }
                        }
                    }
                },
                new Association[]
                {
                    new Association()
                    {
                        // The join key is "DN N°" on both sides, so each BOM line is paired with
                        // the BL row of its delivery note.
                        TableName1 = "BOMorder",
                        TableName2 = "BL",
                        Field1 = "DN N°",
                        Field2 = "DN N°",
                    }
                },
                l_strCondition), ManageDataBase.Access.Read);
            if (!x_bRecord)
            {
                for (int i = 0; i < l_dt.Rows.Count; i++)
                {
                    l_iQty += Convert.ToInt32(l_dt.Rows[i]["Delivered Qty"]);
                }
            }
            return (x_bRecord ? l_dt.Rows.Count : l_iQty);
        }
        /// <summary>
        /// Adds the part-number restriction to the shared base condition with a literal " AND ".
        /// </summary>
        public string GetConditionStockPrep(string x_strPartNumber)
        {
            string l_strCondition = GetConditionStockPrep();
            l_strCondition += " AND " + MySQLRequestCreator.CreateCondition("BOMorder", "PN", x_strPartNumber);
            return l_strCondition;
        }

        /// <summary>
        /// Base condition with no part number: delivery note not sent and line not supplied by the
        /// manufacturer. It is public so callers can reuse it across all part numbers.
        /// </summary>
        public string GetConditionStockPrep()
        {
            string l_strCondition = MySQLRequestCreator.CreateCondition("BL", "Sent", "0");
            l_strCondition += " AND " + MySQLRequestCreator.CreateCondition("BOMorder", "SuppliedMFR", "0");
            return l_strCondition;
        }
        /// <summary>
        /// Surplus of a part number delivered on sent notes beyond what their manufacturing orders
        /// consume. Rows are grouped per delivery note and part number, with Delivered Qty summed
        /// per group. Then the totals are compared on the client: e.g. groups (120 delivered,
        /// unitary 2, boards 50) and (30, 1, 20) give 150 - (100 + 20) = 30. If the need exceeds
        /// the delivery, the result is 0. x_bRecord returns the number of groups.
        /// </summary>
        public int GetStockPotRet(string x_strPartNumber, bool x_bRecord)
        {
            int l_iQty = 0, l_iCompQty = 0;
            DataTable l_dt = m_ConnectedDataBase.SendRequest(MySQLRequestCreator.SelectInMultitable(
                new Table[] {
                    new Table()
                    {
                        // The alias keeps the summed column named "Delivered Qty", which the loop
                        // below reads by name.
                        TableName = "BOMorder",
                        Columns = new Column[] {
                            new Column() { Field =  "(SUM)Delivered Qty(DEFAULT)0",
                                Alias = "Delivered Qty"},
                            new Column() { Field =  "Unitary Qty" }
                        }
                    },
                    new Table()
                    {
                        TableName = "BL",
                        Columns = new Column[] {
                            new Column() { Field =  "MFG Order" }
                        }
                    },
                    new Table()
                    {
                        TableName = "MFGorder",
                        Columns = new Column[] {
                            new Column() { Field =  "Boards Qty",
                                Index = 8,
                                Width = 60}
                        }
                    }
                },
                new Association[]
                {
                    new Association()
                    {
                        // The second join reaches MFGorder through the BL row's "MFG Order", so
                        // Boards Qty is the board count of the order each delivery note belongs
                        // to.
                        TableName1 = "BOMorder",
                        TableName2 = "BL",
                        Field1 = "DN N°",
                        Field2 = "DN N°",
                    },
                    new Association()
                    {
                        TableName1 = "MFGorder",
                        TableName2 = "BL",
                        Field1 = "MFG Order",
                        Field2 = "MFG Order",
                    }
                },
                new Condition[]
                {
                    new Condition()
                    {
                        // Only lines not supplied by the manufacturer, not returned, of this part
                        // number and on a BL already sent are kept; sending a note
                        // (SentDeliveryNote) moves its lines from GetStockPrep's scope into this
                        // one.
                        Table = "BOMorder",
                        Restriction = "SuppliedMFR=0"
                    },
                    new Condition()
                    {
                        Table = "BOMorder",
                        Restriction = "Returned=0"
                    },
                    new Condition()
                    {
                        Table = "BOMorder",
                        Restriction = "PN=" + x_strPartNumber
                    },
                    new Condition()
                    {
                        Table = "BL",
                        Restriction = "Sent=1"
                    }
                },
                new TableField[]
                {
                    new TableField()
                    {
                        // Grouping by "DN N°" and PN makes each result row one delivery note's
                        // total for the part, matched with that note's unitary and board
                        // quantities.
                        TableName = "BOMorder",
                        Field = "DN N°"
                    },
                    new TableField()
                    {
                        TableName = "BOMorder",
                        Field = "PN"
                    }
                },
                new Condition[]
                {
                    new Condition()
                    {
                        // Group-level condition with no table prefix, comparing the summed
                        // delivered quantity with Unitary Qty times Boards Qty; the expression is
                        // written in the request builder's own notation and passed through as is.
                        Table = "",
                        Restriction = "SUM(IFNULL(`BOMorder`.`Delivered Qty`,0))-`BOMorder`.`Unitary Qty`(multiply)`MFGorder`.`Boards Qty`=>0"
                    }
                }), ManageDataBase.Access.Read);
            if (!x_bRecord)
            {
                for (int i = 0; i < l_dt.Rows.Count; i++)
                {
                    // Each group adds its delivered total and its need (unitary quantity times
                    // boards) to two running totals.
                    l_iQty += Convert.ToInt32(l_dt.Rows[i]["Delivered Qty"]);
                    l_iCompQty += Convert.ToInt32(l_dt.Rows[i]["Unitary Qty"]) * Convert.ToInt32(l_dt.Rows[i]["Boards Qty"]);
                }
                // Clamped at zero, so a shortfall is reported as 0 and never negative.
                l_iQty = (l_iQty > l_iCompQty ? l_iQty - l_iCompQty : 0);
            }
            return (x_bRecord ? l_dt.Rows.Count : l_iQty);
        }
        /// <summary>
        /// Returns the Conditioning text of the given ID; the first row is read without a row-count
        /// check, so the ID must exist in the Conditioning table.
        /// </summary>
        public string Conditioning(string x_strID)
        {
            return m_ConnectedDataBase.SendRequest(MySQLRequestCreator.SelectInTable("Conditioning",
                new string[] {
                    "Conditioning"
                },
                MySQLRequestCreator.CreateCondition("Conditioning", "ID", x_strID)), ManageDataBase.Access.Read).Rows[0][0].ToString();
        }

        /// <summary>
        /// Turns the three tri-state filters into Stock restrictions, appending required ones to
        /// x_cond and returning optional alternatives as a string. Checked requires the flag at 1
        /// plus the criterion if given. Unchecked requires the flag at 0. Indeterminate with a
        /// criterion requires 0 but also returns an alternative " OR (flag=1 AND criterion) ".
        /// Indeterminate without one behaves like Unchecked, except the PT filter, where it adds
        /// nothing.
        /// </summary>
        public string CreateExtraCondition(List<Condition> x_cond, ExtraFilter x_extraFilter)
        {
            // Collects the parenthesized alternatives from the Indeterminate cases, at most one
            // for on-order and one for reserved.
            List<string> l_strAddtionnalRes = new List<string>();

            switch (x_extraFilter.m_onOrder)
            {
                case CheckState.Checked:
                    x_cond.Add(new Condition()
                    {
                        Table = "Stock",
                        Restriction = "On Order=1"
                    });
                    // The on-order criterion is matched against the Remark column.
                    if (!String.IsNullOrEmpty(x_extraFilter.m_onOrderCriteria))
                        x_cond.Add(new Condition()
                        {
                            Table = "Stock",
                            Restriction = "Remark=" + x_extraFilter.m_onOrderCriteria
                        });
                    break;
                case CheckState.Unchecked:
                    x_cond.Add(new Condition()
                    {
                        Table = "Stock",
                        Restriction = "On Order=0"
                    });
                    break;
                case CheckState.Indeterminate:
                    // Example: Indeterminate with criterion X adds "On Order=0" to x_cond and
                    // returns an alternative allowing rows that are on order with Remark X.
                    if (!String.IsNullOrEmpty(x_extraFilter.m_onOrderCriteria))
                    {
                        x_cond.Add(new Condition()
                        {
                            Table = "Stock",
                            Restriction = "On Order=0"
                        });
                        string l_strTemp = " (" + MySQLRequestCreator.CreateCondition("Stock", "On Order", "1");
                        l_strTemp += " AND " + MySQLRequestCreator.CreateCondition("Stock", "Remark", x_extraFilter.m_onOrderCriteria) + ") ";
                        l_strAddtionnalRes.Add(l_strTemp);
                    }
                    else
                        x_cond.Add(new Condition()
                        {
                            Table = "Stock",
                            Restriction = "On Order=0"
                        });
                    break;
            }
            switch (x_extraFilter.m_reserved)
            {
                case CheckState.Checked:
                    x_cond.Add(new Condition()
                    {
                        Table = "Stock",
                        Restriction = "Reserved=1"
                    });
                    // The reserved criterion is matched against Cabinet/Shelf, not a dedicated
                    // reservation column.
                    if (!String.IsNullOrEmpty(x_extraFilter.m_reservedCriteria))
                        x_cond.Add(new Condition()
                        {
                            Table = "Stock",
                            Restriction = "Cabinet/Shelf=" + x_extraFilter.m_reservedCriteria
                        });
                    break;
                case CheckState.Unchecked:
                    x_cond.Add(new Condition()
                    {
                        Table = "Stock",
                        Restriction = "Reserved=0"
                    });
                    break;
                case CheckState.Indeterminate:
                    // Same pattern as on-order: unreserved rows are required, and reserved rows in
                    // the given cabinet/shelf come back as an OR alternative.
                    if (!String.IsNullOrEmpty(x_extraFilter.m_reservedCriteria))
                    {
                        x_cond.Add(new Condition()
                        {
                            Table = "Stock",
                            Restriction = "Reserved=0"
                        });
                        string l_strTemp = " (" + MySQLRequestCreator.CreateCondition("Stock", "Reserved", "1");
                        l_strTemp += " AND " + MySQLRequestCreator.CreateCondition("Stock", "Cabinet/Shelf", x_extraFilter.m_reservedCriteria) + ") ";
                        l_strAddtionnalRes.Add(l_strTemp);
                    }
                    else
                        x_cond.Add(new Condition()
                        {
                            Table = "Stock",
                            Restriction = "Reserved=0"
                        });
                    break;
            }
            // Selects rows whose cabinet/shelf is "PT", excludes them with the "=!" form, or
            // leaves it open when Indeterminate.
            switch (x_extraFilter.m_paterNoster)
            {
                case CheckState.Checked:
                    x_cond.Add(new Condition()
                    {
                        Table = "Stock",
                        Restriction = "Cabinet/Shelf=PT"
                    });
                    break;
                case CheckState.Unchecked:
                    x_cond.Add(new Condition()
                    {
                        Table = "Stock",
                        Restriction = "Cabinet/Shelf=!PT"
                    });
                    break;
                case CheckState.Indeterminate:
                    break;
            }
            // Each alternative gets a leading " OR "; with none the result is "", which SumStockPN
            // tests before splicing.
            string l_strAdditionnalRestrict = "";
            foreach (string l_strRestric in l_strAddtionnalRes)
            {
                l_strAdditionnalRestrict += " OR " + l_strRestric;
            }
            return l_strAdditionnalRestrict;
        }

        /// <summary>
        /// Sums Stock per part number for a set of part numbers under the given filters, returning
        /// one row per part number with "Stock Qty" and "Part Number". The part numbers go into one
        /// restriction, the filters are appended, and any OR alternatives are inserted into the
        /// finished SQL before its GROUP clause.
        /// </summary>
        public DataTable SumStockPN(string[] x_strPartNumber, ExtraFilter x_extraFilter)
        {
            DataTable l_dt = new DataTable();
            string l_strPartNumbersID = "";
            string l_strCommand = "";
            // Joins the part numbers with "|" into one restriction value, e.g. {"A","B","C"} gives
            // "A|B|C"; an empty array gives "Part Number=".
            for (int i = 0; i < x_strPartNumber.Length; i++)
            {
                l_strPartNumbersID += x_strPartNumber[i];
                if (i != x_strPartNumber.Length - 1)
                {
                    l_strPartNumbersID += "|";
                }
            }
            List<Condition> l_conditions = new List<Condition>();
            l_conditions.Add(new Condition()
            {
                Table = "Stock",
                Restriction = "Part Number=" + l_strPartNumbersID
            });
            // l_conditions[0] is still the part-number condition afterwards, because
            // CreateExtraCondition only appends to the list.
            string l_strExtraCondition = CreateExtraCondition(l_conditions, x_extraFilter);
            l_strCommand = MySQLRequestCreator.SelectInMultitable(new Table[]
                {
                    new Table()
                    {
                        TableName = "Stock",
                        Columns = new Column[] {
                            new Column()
                            {
                                Field = "(SUM)Stock(DEFAULT)0",
                                Alias = "Stock Qty"
                            },
                            new Column()
                            {
                                Field = "Part Number"
                            }
                        }
                    }
                }, null,
                l_conditions.ToArray(),
                new TableField[]
                {
                    new TableField()
                    {
                        TableName = "Stock",
                        Field = "Part Number"
                    }
                });
            // The alternatives go in just before the first "GROUP". Each " OR " becomes " OR
            // <part-number condition> AND ", and since SQL binds AND tighter than OR, every
            // alternative branch is also limited to the requested part numbers.
            if (l_strExtraCondition != "")
                l_strCommand = l_strCommand.Insert(l_strCommand.IndexOf("GROUP"), l_strExtraCondition.Replace(" OR ",
                    " OR " + MySQLRequestCreator.CreateCondition(l_conditions[0]) + " AND "));

            l_dt = m_ConnectedDataBase.SendRequest(l_strCommand, ManageDataBase.Access.Read);
            return l_dt;
        }
        /// <summary>
        /// Builds and returns, without running it, a query summing Delivered Qty per PN of BOMorder
        /// for the given part numbers, with no Sent or SuppliedMFR filter. PN is aliased "Part
        /// Number", the same column name SumStockPN returns.
        /// </summary>
        public string SumSentInPrepRqst(string[] x_strPartNumber)
        {
            string l_strCommand = "";
            string l_strPartNumbersID = "";
            // Same "|" joining as SumStockPN.
            for (int i = 0; i < x_strPartNumber.Length; i++)
            {
                l_strPartNumbersID += x_strPartNumber[i];
                if (i != x_strPartNumber.Length - 1)
                {
                    l_strPartNumbersID += "|";
                }
            }
            l_strCommand = MySQLRequestCreator.SelectInMultitable(new Table[]
                {
                    new Table()
                    {
                        TableName = "BOMorder",
                        Columns = new Column[] {
                            new Column()
                            {
                                Field = "(SUM)Delivered Qty(DEFAULT)0",
                                Alias = "In prep/Sent Qty"
                            },
                            new Column()
                            {
                                Field = "PN",
                                Alias = "Part Number"
                            },
                        }
                    },
                },
                null,
                new Condition[]
                {
                    new Condition()
                    {
                        Table = "BOMorder",
                        Restriction = "PN=" + l_strPartNumbersID
                    }
                },
                new TableField[]
                {
                    new TableField()
                    {
                        TableName = "BOMorder",
                        Field = "PN",
                    }
                });
            return l_strCommand;
        }

        /// <summary>
        /// Lets the user pick a file and writes x_DataTable to it as Excel, optionally to PDF as
        /// well, with the titles, styles and PDF headers and footers from x_Params. A missing
        /// folder is created only when x_bCreateDirectory is set; otherwise the dialog simply
        /// starts at that path. Returns true only when the write finishes; a cancelled dialog or
        /// any error gives false, errors after a message box.
        /// </summary>
        public static bool ExportTable(DataTable x_DataTable, ExportExcel x_Params, string x_strPath,
            bool x_bCreateDirectory, string x_strFileName, bool x_bExportToPDF)
        {
            bool l_bRet = false;
            SaveFileDialog l_SaveFile = new SaveFileDialog();
            ManageExcel l_ManageExcel = new ManageExcel();
            // Creates the stream use to write the excel file
            FileStream l_ExcelOutStream = null;
            if (!Directory.Exists(x_strPath) &&
                x_bCreateDirectory)
            {
                try
                {
                    Directory.CreateDirectory(x_strPath);
                }
                catch
                {
                    MessageBox.Show("Impossible to create the directory, the PCBA might be protected/archived", "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            l_SaveFile.InitialDirectory = x_strPath;
            l_SaveFile.FileName = x_strFileName;
            // Filter
            l_SaveFile.Filter = "Excel Files|*.xls;*.xlsx;*.xlsm|All files|*.*";
            // A cancelled dialog skips all file work and the method returns false.
            if (l_SaveFile.ShowDialog() == DialogResult.OK)
            {
                x_strPath = l_SaveFile.FileName;
                try
                {
                    // Creates or truncates the file and closes the stream at once so ManageExcel
                    // can open the path itself; a failure here goes to the outer catch.
                    l_ExcelOutStream = File.Create(x_strPath);
                    l_ExcelOutStream.Close();
                    try
                    {
                        // Column headers come from the DataTable's own column names.
                        l_ManageExcel.Open(x_strPath);
                        l_ManageExcel.WriteDataTable(
                            new DataTable[] {
                                x_DataTable
                            }, x_strPath,
                            x_Params.WidthColumn,
                            x_Params.TitleText,
                            x_Params.StyleTitle,
                            ManageDataTable.GetColumnName(x_DataTable),
                            x_Params.StyleHeader,
                            x_Params.StyleHeaderTable,
                            x_bExportToPDF,
                            x_Params.RightHeaderPDF,
                            x_Params.LeftHeaderPDF,
                            x_Params.RightFooterPDF,
                            x_Params.LeftFooterPDF);
                        l_ManageExcel.Close();
                        l_bRet = true;
                    }
                    catch
                    {
                        MessageBox.Show("Can't write in the excel file\nCheck if it's not already open", "Error",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                        // ManageExcel is closed on the failure path too, before the method returns
                        // false.
                        l_ManageExcel.Close();
                    }
                }
                catch
                {
                    // The stream is null if File.Create itself threw, hence the check before
                    // closing.
                    if (l_ExcelOutStream != null)
                        l_ExcelOutStream.Close();
                    MessageBox.Show("Can't create the excel file\nCheck if it's not already open or if the PCBA is protected/archived", "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            return l_bRet;
        }
        /// <summary>
        /// Sends a delivery note in a fixed order. First it checks that the note has prepared PNs
        /// and none with a delivered quantity of 0, then that the PCBA folder is not protected.
        /// Next it asks for a file, writes the note's BOM to Excel with the PDF flag set, and only
        /// after a successful write sets BL.Sent=1 and the emission date. Every failure or a
        /// cancelled dialog returns false without touching the database.
        /// </summary>
        public bool SentDeliveryNote(string x_strDN, ExportExcel x_Params)
        {
            bool l_bRet = false;
            // Computed before the checks; a value above 0 is the number of prepared PNs whose
            // delivered quantity is 0, and it blocks the send.
            int l_iCheckDeliveredQty = m_RequestSimplifier.CheckDeliveredQty(x_strDN);
            string l_strPath = "";
            SaveFileDialog l_SaveFile = new SaveFileDialog();
            ManageExcel l_ManageExcel = new ManageExcel();
            // Creates the stream use to write the excel file
            FileStream l_ExcelOutStream = null;
            DataTable l_dtOut = null;
            ExportExcel l_ExportParam = x_Params;
            string l_strRequest = "";

            // A note with no prepared PN is rejected first, before the delivered-quantity check.
            if (m_RequestSimplifier.CountPNInPrep(x_strDN) == 0)
            {
                MessageBox.Show("The DN n°" + x_strDN + " has no associated PNs prepared, impossible to sent", 
                    "Error Send Delivery Note",
                     MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            else if (l_iCheckDeliveredQty > 0)
            {
                // The message picks "them" or "it" from the count, e.g. 3 gives "3 prepared PN(s)
                // ... delete them".
                MessageBox.Show(string.Format("{0} prepared PN(s) have a delivered Qty = 0\nPlease delete {1} before !",
                    l_iCheckDeliveredQty, 
                    l_iCheckDeliveredQty > 1 ? "them" : "it"),
                    "Error Send Delivery Note",
                     MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // When this folder does not exist, the protection check and the Delivery_Notes
            // subfolder are skipped, and the dialog just starts at that path.
            l_strPath = m_RequestSimplifier.GetPCBPathDN(x_strDN);
            if (Directory.Exists(l_strPath))
            {
                // The PCBA is looked up from the note; a Protected value of "1" stops the send
                // before any file is created.
                if (m_RequestSimplifier.DataPCBA(m_RequestSimplifier.GetMFGDataFromDN(x_strDN, "PCBA"), "Protected") == "1")
                {
                    MessageBox.Show("The folder is protected, you must unprotect or unarchive before to sent the DN", "Error Send Delivery Note",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                // Trailing backslashes are trimmed first so the joined path has a single separator
                // before "Delivery_Notes".
                l_strPath = l_strPath.TrimEnd(new char[] { '\\' }) + "\\Delivery_Notes";
                if (!Directory.Exists(l_strPath))
                {
                    try
                    {
                        Directory.CreateDirectory(l_strPath);
                    }
                    catch
                    {
                        MessageBox.Show("Impossible to create the directory, the PCBA might be protected/archived", 
                            "Error",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                }
            }
            l_SaveFile.InitialDirectory = l_strPath;
            // Default name is <PCBA>_ODR<manufacturing order>_DN<note number>.
            l_SaveFile.FileName = m_RequestSimplifier.GetMFGDataFromDN(x_strDN, "PCBA") + "_ODR" + m_RequestSimplifier.GetMFGOrderOfDN(x_strDN) + "_DN" + x_strDN;
            // Filter
            l_SaveFile.Filter = "Excel Files|*.xls;*.xlsx;*.xlsm|All files|*.*";
            if (l_SaveFile.ShowDialog() == DialogResult.OK)
            {
                l_strPath = l_SaveFile.FileName;
                try
                {
                    l_ExcelOutStream = File.Create(l_strPath);
                    l_ExcelOutStream.Close();
                    try
                    {
                        //Modify all header and footer with dates and so on that are in the ExportExcel param
                        l_ExportParam = Utils.ChangeCharAllParamExportDeliveryNote(l_ExportParam, x_strDN, m_ConnectedDataBase);
                        // The BOM query comes from the export settings, after their placeholders
                        // were filled for this note.
                        l_strRequest = MySQLRequestCreator.SelectInMultitable(l_ExportParam.BOMTable);
                        //Replaces $CurrentDNN° with the current DN
                        l_strRequest = l_strRequest.Replace("$CurrentDNN°", x_strDN);
                        //Remove the ";" at the end
                        l_strRequest = l_strRequest.Remove(l_strRequest.Length - 1);
                        // The user variable is reset to 0 and raised by one per row, adding an
                        // Item column numbered 1, 2, 3... in front of all the subquery's columns;
                        // both statements are sent as one request.
                        l_strRequest = "SET @`item_num`=0; SELECT @`item_num` := @`item_num` + 1 AS Item, A.* FROM (" + l_strRequest + ") A;";
                        l_dtOut = m_ConnectedDataBase.SendRequest(l_strRequest, ManageDataBase.Access.Read);
                        //Sort the columns in the right order (because of the join)
                        string[] l_arrstrColumnName;
                        // For the select in Table we need to order manually the selected columns
                        Table[] l_arrtblsTables = ManageDataTable.OrdereringTable(ManageDataTable.InitDictionnary(l_ExportParam.BOMTable.Tables));
                        // Position 0 keeps the Item column from the wrapper query.
                        l_arrstrColumnName = new string[l_dtOut.Columns.Count];
                        l_arrstrColumnName[0] = l_dtOut.Columns[0].ColumnName;
                        // The first column of each ordered table is moved to position i, found by
                        // its alias when it has one, since the result column carries the alias.
                        // E.g. ordered tables whose first columns are "PN" and alias "Qty" put PN
                        // at 1 and Qty at 2.
                        for (int i = 1; i < l_arrtblsTables.Length + 1; i++)
                        {
                            l_dtOut.Columns[(l_arrtblsTables[i - 1].Columns[0].Alias == null ? l_arrtblsTables[i - 1].Columns[0].Field : l_arrtblsTables[i - 1].Columns[0].Alias)].SetOrdinal(i);
                            l_arrstrColumnName[i] = l_dtOut.Columns[i].ColumnName;
                        }
                        // The names collected in the loop, starting with Item, become the sheet's
                        // column headers.
                        l_ManageExcel.Open(l_strPath);
                        l_ManageExcel.WriteDataTable(
                            new DataTable[] {
                                l_dtOut
                            }, l_strPath,
                            l_ExportParam.WidthColumn,
                            l_ExportParam.TitleText,
                            l_ExportParam.StyleTitle,
                            l_arrstrColumnName,
                            l_ExportParam.StyleHeader,
                            l_ExportParam.StyleHeaderTable,
                            true,
                            l_ExportParam.RightHeaderPDF,
                            l_ExportParam.LeftHeaderPDF,
                            l_ExportParam.RightFooterPDF,
                            l_ExportParam.LeftFooterPDF);
                        l_ManageExcel.Close();
                    }
                    catch
                    {
                        MessageBox.Show("Can't write in the excel file\nCheck if it's not already open", "Error",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                        l_ManageExcel.Close();
                        return false;
                    }
                }
                catch
                {
                    if (l_ExcelOutStream != null)
                        l_ExcelOutStream.Close();
                    MessageBox.Show("Can't create the excel file\nCheck if it's not already open", "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                // Reached only when both try blocks succeeded, so a note is never marked sent
                // without its file being written. Sent=1 removes its lines from GetStockPrep's
                // unsent scope and puts them into GetStockPotRet's.
                m_ConnectedDataBase.SendRequest(MySQLRequestCreator.UpdateTable(
                    "BL",
                    new string[] {
                        "Sent=1",
                        "Emission Date=" + Global.CurrentSQLDate
                    }, 
                    MySQLRequestCreator.CreateCondition(
                        "BL", "DN N°", x_strDN)), ManageDataBase.Access.Write);
                l_bRet = true;
            }
            return l_bRet;
        }

        /// <summary>
        /// Tri-state filter settings read by CreateExtraCondition; each criterion string counts
        /// only when its state is Checked or Indeterminate and it is not empty.
        /// </summary>
        public struct ExtraFilter
        {
            /// <summary>
            /// Reserved flag state; Checked requires reserved rows, Unchecked unreserved ones.
            /// </summary>
            public CheckState m_reserved;
            /// <summary>
            /// Matched against Cabinet/Shelf when reserved rows are wanted.
            /// </summary>
            public string m_reservedCriteria;
            /// <summary>
            /// On Order flag state, handled the same way as m_reserved.
            /// </summary>
            public CheckState m_onOrder;
            /// <summary>
            /// Matched against the Remark column of rows that are on order.
            /// </summary>
            public string m_onOrderCriteria;
            /// <summary>
            /// Checked keeps only Cabinet/Shelf "PT", Unchecked excludes it, Indeterminate adds no
            /// condition.
            /// </summary>
            public CheckState m_paterNoster;
        }
    }
}
