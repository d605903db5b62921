/*
 * Builds BOM workbooks with ClosedXML in the run folder, drives the PCBA tab of the shared main
 * window to import or export them, and checks the result in the database, the BOM_IMPORT.txt
 * report or the exported workbooks. Each test runs on the UI thread and starts from App.Main,
 * which closes leftover windows and resets the administrator's rights before handing back the
 * shared window. The tests share one database, so each uses its own PN and PCB names, and every
 * count or list query is filtered by that PCB.
 */
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ClosedXML.Excel;
using EPDB_GalbelorPartDataBase;
using Tools;
using Xunit;

namespace EPDB.Tests
{
    /// <summary>
    /// BOM import and export through Excel workbooks
    /// </summary>
    public class BOMExcelTests
    {
        /// <summary>A CIS BOM workbook: headers on the first row</summary>
        private static string Workbook(string x_strName, params string[][] x_Rows)
        {
            // The file goes into the run folder, the working directory set by App.LaySettings, and
            // the full path is returned for the file dialog.
            string l_strPath = Path.Combine(App.RunDir, x_strName);
            using (var l_Book = new XLWorkbook())
            {
                var l_Sheet = l_Book.AddWorksheet("BOM");
                // Array row r and column c go to the 1-based cell (r+1, c+1), so the first array,
                // the header, lands on row 1; every value is a string, so a Quantity of 1 is
                // written as the text "1".
                for (int r = 0; r < x_Rows.Length; r++)
                    for (int c = 0; c < x_Rows[r].Length; c++)
                        l_Sheet.Cell(r + 1, c + 1).Value = x_Rows[r][c];
                l_Book.SaveAs(l_strPath);
            }
            return l_strPath;
        }

        /// <summary>
        /// Column order of the CIS layout used by the first two tests; each data row given to
        /// Workbook lists its values in this same order.
        /// </summary>
        private static readonly string[] s_Header = { "Item Number", "Quantity", "Part Reference", "Value", "Part Number", "Short Description", "PCB Footprint" };

        /// <summary>Answer the dialogs of an import: a result message, then the question to open the report</summary>
        private static void AnswerImport()
        {
            // Clicks No when the dialog has a No button, which declines to open the report, and OK
            // otherwise, so one answer covers both the result message and the question that
            // follows it.
            Ui.Expect(f => f.Text.Contains("BOM Import"), f => Ui.Button(f, Ui.All(f).OfType<Button>().Any(b => b.Text == "No") ? "No" : "OK").PerformClick());
        }

        [Fact]
        public void ImportBOMInsertsTheRowsAndWritesTheReport()
        {
            Ui.Run(() =>
            {
                MainForm l_Main = App.Main;
                PNTests.AddPN("PN-IMP-1");
                PCBATests.NewPCBA("JALVEVIK0031_01_01A");
                // Three rows of one PN: R2's description still contains "Resistor" but its
                // footprint differs from the others, which gives the single warning, and R3 has
                // the value NC, which gives the NC count; all three rows are still inserted.
                string l_strBook = Workbook("bom_ok.xlsx", s_Header,
                    new[] { "1", "1", "R1", "10k", "PN-IMP-1", "Resistor", "r0603_fp" },
                    new[] { "1", "1", "R2", "10k", "PN-IMP-1", "Resistor 10k", "other_fp" },
                    new[] { "2", "1", "R3", "NC", "PN-IMP-1", "Resistor", "r0603_fp" });
                TabPage l_Tab = PCBATests.SelectPCBA("JALVEVIK0031_01_01A");
                Ui.FileDialog(l_strBook);
                AnswerImport();
                App.Click(l_Tab, "Import BOM PN");
                // GROUP_CONCAT ordered by reference folds all BOM rows of this PCB into one
                // string, so a missing or extra row changes it.
                Assert.Equal("R1,R2,R3", Db.Scalar("SELECT GROUP_CONCAT(`Part Reference` ORDER BY `Part Reference`) FROM `BOM` WHERE `PCB`='JALVEVIK0031_01_01A'"));
                Assert.Equal("True", Db.Scalar("SELECT `Import OK` FROM `PCBAssembly` WHERE `PCB`='JALVEVIK0031_01_01A'"));
                string l_strReport = File.ReadAllText(App.RunDir + "\\BOM_IMPORT.txt");
                Assert.Contains("Import OK", l_strReport);
                Assert.Contains("1 Warning", l_strReport);       // the footprint of R2 differs from the PN's
                Assert.Contains(" 1 NC read", l_strReport);

                // a BOM already there: refused
                Ui.Expect(f => f.Text.Contains("Import"), f => Ui.Button(f, "OK").PerformClick());
                // The PCB now has BOM rows, so a second import must raise the refusal message;
                // only its answer is set up, and nothing here checks the database again.
                App.Click(l_Tab, "Import BOM PN");
            });
        }

        [Fact]
        public void ImportBOMWithErrorsInsertsNothing()
        {
            Ui.Run(() =>
            {
                MainForm l_Main = App.Main;
                PNTests.AddPN("PN-IMP-2");
                PCBATests.NewPCBA("JALVEVIK0032_01_01A");
                // One row failing two checks at once, a Quantity of 2 and a Short Description the
                // report flags; both errors are listed and the BOM table gets no row for this PCB.
                string l_strBook = Workbook("bom_err.xlsx", s_Header,
                    new[] { "1", "2", "R1", "10k", "PN-IMP-2", "Capacitor", "r0603_fp" });
                TabPage l_Tab = PCBATests.SelectPCBA("JALVEVIK0032_01_01A");
                Ui.FileDialog(l_strBook);
                AnswerImport();
                App.Click(l_Tab, "Import BOM PN");
                Assert.Equal("0", Db.Scalar("SELECT COUNT(*) FROM `BOM` WHERE `PCB`='JALVEVIK0032_01_01A'"));
                string l_strReport = File.ReadAllText(App.RunDir + "\\BOM_IMPORT.txt");
                Assert.Contains("Import failed", l_strReport);
                Assert.Contains("has not Quantity=1", l_strReport);
                Assert.Contains("doesn't contain the Short Description", l_strReport);

                // an unknown PN stops the import at once
                l_strBook = Workbook("bom_pn.xlsx", s_Header, new[] { "1", "1", "R1", "10k", "PN-UNKNOWN", "Resistor", "r0603_fp" });
                Ui.FileDialog(l_strBook);
                // The predicate holds for any window, since a length is never below zero, so
                // whatever message the unknown PN raises gets OK.
                Ui.Expect(f => Ui.Describe(f).Length >= 0, f => Ui.Button(f, "OK").PerformClick());
                App.Click(l_Tab, "Import BOM PN");
                // Still zero rows: the unknown PN ends the import before anything is inserted.
                Assert.Equal("0", Db.Scalar("SELECT COUNT(*) FROM `BOM` WHERE `PCB`='JALVEVIK0032_01_01A'"));
            });
        }

        [Fact]
        public void ExportBOMWritesTheProductionAndAssemblyWorkbooks()
        {
            Ui.Run(() =>
            {
                MainForm l_Main = App.Main;
                PNTests.AddPN("PN-EXP-1");
                string l_strMPN = PNTests.NewMPN("MPN-EXP-1");
                PNTests.Attach("PN-EXP-1", l_strMPN);
                PCBATests.NewPCBA("JALVEVIK0033_01_01A");
                // One PN with one attached MPN placed at R1, R2 and R3 makes a single export line
                // whose references are folded into the range R1-R3, as asserted below.
                PCBATests.NewBOM("JALVEVIK0033_01_01A", "PN-EXP-1", "R1", "R2", "R3");
                TabPage l_Tab = PCBATests.SelectPCBA("JALVEVIK0033_01_01A");
                // The save path carries the .xls extension; the assembly workbook is expected
                // beside it, with _ASSEMBLY added before the extension.
                string l_strOut = Path.Combine(App.RunDir, "JALVEVIK0033_01_01A_C70");
                Ui.Click("BOM Export", "Yes");          // dash condensed
                Ui.FileDialog(l_strOut + ".xls");
                Ui.Expect(f => f.Text.Contains("BOM Export") || f.Text.Contains("Export"), f => Ui.Button(f, Ui.All(f).OfType<Button>().Any(b => b.Text == "No") ? "No" : "OK").PerformClick());
                App.Click(l_Tab, "Export BOM PN/MPN");

                string l_strBook = App.RunDir + "\\JALVEVIK0033_01_01A_C70.xls";
                string[][] l_Rows;
                // The workbook is opened from a copy of its bytes in memory, so ClosedXML does not
                // keep the file open; RangeUsed starts at the first used cell, so row 0 is the
                // title row.
                using (var l_Book = new XLWorkbook(new MemoryStream(File.ReadAllBytes(l_strBook))))
                    l_Rows = l_Book.Worksheet(1).RangeUsed().Rows().Select(r => r.Cells().Select(c => c.GetString()).ToArray()).ToArray();
                Assert.Equal(new[] { "Production BOM", "JALVEVIK0033_01_01A" }, l_Rows[0].Take(2));
                Assert.Equal(new[] { "Description", "Board JALVEVIK0033_01_01A" }, l_Rows[1].Take(2));
                // Row 2 is the column header and data rows follow, so the checks below find cells
                // by position: 1 Part Number, 4 Part Reference, 6 Mfr Item No, 7 Manufacturer
                // Name.
                Assert.Equal(new[] { "ID", "Part Number", "Value", "Short Description", "Part Reference", "PCB Footprint", "Mfr Item No", "Manufacturer Name" }, l_Rows[2]);
                Assert.Contains(l_Rows, r => r[1] == "PN-EXP-1" && r[4] == "R1-R3");
                Assert.Contains(l_Rows, r => r[6] == "MPN-EXP-1" && r[7] == "Vishay");
                Assert.True(File.Exists(App.RunDir + "\\JALVEVIK0033_01_01A_C70_ASSEMBLY.xls"));
            });
        }

        [Fact]
        public void ImportExternalBOMSkipsUnknownPNs()
        {
            Ui.Run(() =>
            {
                MainForm l_Main = App.Main;
                PNTests.AddPN("PN-EXT-1");
                PCBATests.NewPCBA("JALVEVIK0034_01_01A");
                // External layout with reference, PN and NC columns: R1 is kept with its PN's
                // value, R2 is kept with the value NC because its NC cell is set, and R3's PN is
                // unknown, so it is skipped and named in the report instead of ending the import
                // as in the CIS test.
                string l_strBook = Workbook("bom_ext.xlsx", new[] { "Ref. Des.", "PN", "NC" },
                    new[] { "R1", "PN-EXT-1", "" }, new[] { "R2", "PN-EXT-1", "NC" }, new[] { "R3", "PN-NOPE", "" });
                TabPage l_Tab = PCBATests.SelectPCBA("JALVEVIK0034_01_01A");
                // The external import is started from the BOM details window, opened here from the
                // tab, and App.Window finds that window for the click below.
                App.Click(l_Tab, "View BOM  (DClic)");
                Ui.FileDialog(l_strBook);
                Ui.Click("BOM Import", "No");      // partial import: the report is not opened
                App.Click(App.Window<PCBADetails>(), "Import external BOM");
                Assert.Equal("R1:10k,R2:NC", Db.Scalar("SELECT GROUP_CONCAT(CONCAT(`Part Reference`, ':', `Value`) ORDER BY `Part Reference`) FROM `BOM` WHERE `PCB`='JALVEVIK0034_01_01A'"));
                Assert.Contains("PN-NOPE", File.ReadAllText(App.RunDir + "\\BOM_IMPORT.txt"));
                App.CloseWindows();
            });
        }
    }
}
