/*
 * Checks the Tools library directly against the test database. It covers the filter syntax of
 * CreateCondition, how InsertInTable and UpdateTable quote values and keep NULL, CryptPassword
 * against the stored admin hash, the condensing of BOM rows and an Excel round trip. Most tests
 * call the library without the UI, but the Excel test runs its steps inside Ui.Run and then reads
 * the Log table for the export it wrote.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using Tools;
using Xunit;

namespace EPDB.Tests
{
    /// <summary>
    /// The rules of the Tools part that every list, form and import rests on
    /// </summary>
    public class ToolsTests
    {
        /// <summary>
        /// Builds a SELECT of Part Type with the filter turned into its condition, and returns the
        /// values sorted so each assert can compare a fixed order.
        /// </summary>
        private static string[] PartTypes(string x_strFilter)
        {
            string l_strSql = MySQLRequestCreator.SelectInTable("PartType", new[] { "Part Type" },
                MySQLRequestCreator.CreateCondition("PartType", "Part Type", x_strFilter));
            return Db.Query(l_strSql).AsEnumerable().Select(r => r[0].ToString()).OrderBy(x => x).ToArray();
        }

        [Fact]
        public void FilterSyntaxBuildsTheConditionOfTheList()
        {
            // C* matches by prefix and Diode|IC is an or. In C*&*tor&!Con*, & joins the conditions
            // and !Con* drops Connector, leaving only Capacitor.
            Assert.Equal(new[] { "Capacitor", "Connector" }, PartTypes("C*"));
            Assert.Equal(new[] { "Diode", "IC" }, PartTypes("Diode|IC"));
            Assert.Equal(new[] { "Capacitor" }, PartTypes("C*&*tor&!Con*"));
            // > and < compare as strings: >S gives Transistor, and <Co gives Capacitor along with
            // the empty entry.
            Assert.Equal(new[] { "Transistor" }, PartTypes(">S"));
            Assert.Equal(new[] { "", "Capacitor" }, PartTypes("<Co"));     // with the empty entry of the lists
            // VOID matches the empty entry only.
            Assert.Equal(new[] { "" }, PartTypes("VOID"));
            Assert.Equal(8, PartTypes("!VOID").Length);     // the seven types, and the empty entry as the rule reads it
        }

        [Fact]
        public void InsertAndUpdateQuoteValuesAndKeepNull()
        {
            // Backslashes in a value are stored as typed.
            Db.Exec(MySQLRequestCreator.InsertInTable("Projects", new[] { "Project=V:\\EnCours\\P1" }));
            Assert.Equal("V:\\EnCours\\P1", Db.Scalar("SELECT `Project` FROM `Projects` WHERE `Project` LIKE 'V:%'"));
            // The text NULL becomes SQL NULL. ID NULL leaves the number to the table, read back
            // with MAX. PartNumber2 is stored as NULL, which Scalar reads as an empty string, so
            // the IS NULL count is checked as well.
            Db.Exec(MySQLRequestCreator.InsertInTable("MatesWith", new[] { "ID=NULL", "PartNumber1=A", "PartNumber2=NULL" }));
            string l_strId = Db.Scalar("SELECT MAX(`ID`) FROM `MatesWith`");
            Assert.Equal("", Db.Scalar("SELECT `PartNumber2` FROM `MatesWith` WHERE `ID`=" + l_strId));
            Assert.Equal("1", Db.Scalar("SELECT COUNT(*) FROM `MatesWith` WHERE `PartNumber2` IS NULL AND `ID`=" + l_strId));
            // Only the first = splits field from value, so PartNumber2=B=C stores B=C.
            Db.Exec(MySQLRequestCreator.UpdateTable("MatesWith", new[] { "PartNumber2=B=C" }, MySQLRequestCreator.CreateCondition("MatesWith", "ID", l_strId)));
            Assert.Equal("B=C", Db.Scalar("SELECT `PartNumber2` FROM `MatesWith` WHERE `ID`=" + l_strId));
            Db.Exec(MySQLRequestCreator.DeleteTableRowFromFieldValue("MatesWith", "ID=" + l_strId));
            Assert.Equal("0", Db.Scalar("SELECT COUNT(*) FROM `MatesWith` WHERE `ID`=" + l_strId));
        }

        [Fact]
        public void CryptPasswordIsTheHashTheUsersTableHolds()
        {
            // The second argument is the user name. The stored admin hash is for password admin
            // with user admin, and changing the case of the name changes the hash.
            Assert.Equal(Db.Scalar("SELECT `Password` FROM `Users` WHERE `Username`='admin'"), LogIn.CryptPassword("admin", "admin"));
            Assert.NotEqual(LogIn.CryptPassword("admin", "admin"), LogIn.CryptPassword("admin", "Admin"));
            // The hash is 128 characters long even for an empty password.
            Assert.Equal(128, LogIn.CryptPassword("", "x").Length);
        }

        [Fact]
        public void CondenseListGroupsReferencesOfTheSamePart()
        {
            DataTable l_Bom = new DataTable();
            l_Bom.Columns.Add("Part Reference");
            l_Bom.Columns.Add("Part Number");
            l_Bom.Columns.Add("Value");
            foreach (var r in new[] { "R3|PN1|10k", "R1|PN1|10k", "R2|PN1|10k", "C1|PN2|1u", "R5|PN1|10k", "X1|PN3|" })
                l_Bom.Rows.Add(r.Split('|'));

            // Rows are grouped by Part Number and Value: PN1 with 10k has R3, R1, R2 and R5, PN2
            // with 1u has C1, and PN3 with no value has X1, giving 3 rows. The references of a
            // group are sorted and counted into Quantity. Item2 maps the reference column to the
            // width 50 given here.
            var l_Result = ManageDataTable.CondenseList(l_Bom, new Column { Alias = "Part Reference", Width = 50 },
                new[] { new Column { Alias = "Part Number", Index = 1 }, new Column { Alias = "Value", Index = 2 } },
                new Column { Alias = "Quantity", Index = 3 });
            DataTable l_Condensed = l_Result.Item1;

            Assert.Equal(3, l_Condensed.Rows.Count);
            DataRow l_Row = l_Condensed.Select("[Part Number]='PN1'").Single();
            Assert.Equal("R1, R2, R3, R5", l_Row["Part Reference"]);
            Assert.Equal(4, l_Row["Quantity"]);
            Assert.Equal(50, l_Result.Item2["Part Reference"]);
            // DashCondensed turns the run R1, R2, R3 into R1-R3 and leaves R5 on its own.
            Assert.Equal("R1-R3, R5", ManageDataTable.DashCondensed(l_Condensed, "Part Reference").Select("[Part Number]='PN1'").Single()["Part Reference"]);
            Assert.Equal(6, ManageDataTable.RemoveRows(l_Bom, "Reference", new[] { "R1" }).Rows.Count);     // no such column: nothing removed
        }

        [Fact]
        public void ExcelWorkbookWrittenIsReadBack()
        {
            var l_Admin = Db.Admin;
            // A unique temp file name, created empty before Open is called on it.
            string l_strPath = Path.Combine(Path.GetTempPath(), "epdb_excel_" + Guid.NewGuid().ToString("N") + ".xls");
            File.Create(l_strPath).Close();
            DataTable l_Data = new DataTable();
            l_Data.Columns.Add("PN");
            l_Data.Columns.Add("Qty");
            l_Data.Rows.Add("PN1", "4");
            l_Data.Rows.Add("PN2", "");

            Ui.Run(() =>
            {
                ManageExcel l_Excel = new ManageExcel();
                l_Excel.Open(l_strPath);
                // The two-row title array and the header list are written above the data rows.
                l_Excel.WriteDataTable(new[] { l_Data }, l_strPath, new float[] { 20, 10 }, new string[,] { { "BOM", "title" }, { "Board", "X" } },
                    null, new[] { "PN", "Qty" }, new ExcelStyle(), null, false, "", "", "", "");
                l_Excel.Close();

                l_Excel.Open(l_strPath);
                DataTable l_Read = l_Excel.GetAllData();
                l_Excel.Close();

                // When read back, the first title row becomes the column names. The second title
                // row is the first row, followed by the header row and the data, and an empty cell
                // reads back as an empty string.
                Assert.Equal(new[] { "BOM", "title" }, l_Read.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
                Assert.Equal(new[] { "Board", "X" }, l_Read.Rows[0].ItemArray);
                Assert.Equal(new[] { "PN", "Qty" }, l_Read.Rows[1].ItemArray);
                Assert.Equal(new[] { "PN1", "4" }, l_Read.Rows[2].ItemArray);
                Assert.Equal(new[] { "PN2", "" }, l_Read.Rows[3].ItemArray);
            });
            // The export writes a Log row holding the path, which is checked after the UI block.
            Assert.Contains(Db.Query("SELECT `Comment1` FROM `Log` WHERE `Action`='Export excel file'").AsEnumerable(), r => r[0].ToString() == "Path:" + l_strPath);
        }
    }
}
