/*
 * Drives the MPN and Case tabs of the shared main window as a user would: adding, modifying,
 * copying, viewing and deleting manufacturer part numbers and cases, and listing the PNs that use
 * them. Each step is checked in the tables, in the LogWorkflow entries, in the clipboard or in the
 * windows it opens. The last two tests hand files to outside programs and read what is recorded in
 * the run folder, through Log for cad.log and App.Desktop for the calls to xdg-open. AddCase fills
 * the case form for the tests that need a case.
 */
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using EPDB_GalbelorPartDataBase;
using Tools;
using Xunit;

namespace EPDB.Tests
{
    /// <summary>
    /// Manufacturer part numbers and cases, their files and CAD views
    /// </summary>
    public class MPNCaseTests
    {
        /// <summary>
        /// Polls up to 20 times at 100 ms, about 2 s, for the file to appear, and returns an empty
        /// string when it never does, so a caller's Contains check fails instead of throwing.
        /// </summary>
        internal static string Log(string x_strFile)
        {
            string l_strPath = Path.Combine(App.RunDir, x_strFile);
            for (int i = 0; i < 20 && !File.Exists(l_strPath); i++)
                Thread.Sleep(100);
            return File.Exists(l_strPath) ? File.ReadAllText(l_strPath) : "";
        }

        /// <summary>
        /// The library path is built from the case name, e.g. QFN32 gives library/cases/QFN32.dra;
        /// by default the footprint is "fp" and there are no alternate symbols.
        /// </summary>
        internal static void AddCase(string x_strCase, string x_strFootprint = "fp", string x_strAlt = "")
        {
            TabPage l_Tab = App.Tab("Case");
            App.Click(l_Tab, "Add CASE");
            AddInDataBase l_Form = App.Window<AddInDataBase>();
            l_Form.SetValue("Case", "Case", x_strCase);
            l_Form.SetValue("Case", "Allegro_PCB_Footprint", x_strFootprint);
            l_Form.SetValue("Case", "ALT_SYMBOLS", x_strAlt);
            l_Form.SetValue("Case", "Path", "library/cases/" + x_strCase + ".dra");
            Ui.Click("New", "OK");
            App.Click(l_Form, "Add");
        }

        [Fact]
        public void AddModifyCopyAndDeleteMPN()
        {
            Ui.Run(() =>
            {
                MainForm l_Main = App.Main;
                TabPage l_Tab = App.Tab("MPN");
                App.Click(l_Tab, "Add MPN");
                AddInDataBase l_Form = App.Window<AddInDataBase>();
                l_Form.SetValue("MfrPartNumber", "Mfr Item No", "CRCW0603-10K");
                // A manufacturer not yet known brings up a prompt for its name and then a question
                // about distributors; No stores Distributor as False, as the first assertion
                // checks.
                Ui.Input("Add new MFR", "Yageo");
                Ui.Click("Add new MFR", "No");     // not a distributor
                App.Click(l_Form, "New Mfr Name");
                Assert.Equal("False", Db.Scalar("SELECT `Distributor` FROM `MfrName` WHERE `Manufacturer Name`='Yageo'"));
                Assert.Equal("Yageo", l_Form.GetValue("MfrName", "Manufacturer Name"));
                // The two statuses set here are stored together in the single Purchasing & Quality
                // Status column checked below.
                l_Form.SetValue("MfrPartNumber", "Purchasing Status", "1");
                l_Form.SetValue("MfrPartNumber", "Quality Status (1st Level)", "3");
                Ui.Click("New", "OK");
                App.Click(l_Form, "Add");
                // The new row's ID is read back by its item number and used by every later query,
                // filter and selection in this test.
                string l_strId = Db.Scalar("SELECT `ID` FROM `MfrPartNumber` WHERE `Mfr Item No`='CRCW0603-10K'");
                Assert.Equal("4", Db.Scalar($"SELECT `Purchasing & Quality Status` FROM `MfrPartNumber` WHERE `ID`={l_strId}"));
                Assert.Equal("admin", Db.Scalar($"SELECT `WorkflowUser` FROM `MfrPartNumber` WHERE `ID`={l_strId}"));
                Assert.Equal("1", Db.Scalar($"SELECT COUNT(*) FROM `LogWorkflow` WHERE `Type`='MPN' AND `Reference`='{l_strId}' AND `NextStatus`=1"));

                // a modification warns when several PNs use the MPN, then updates the statuses of these PNs
                PNTests.AddPN("PN-MPN-1");
                PNTests.AddPN("PN-MPN-2");
                PNTests.Attach("PN-MPN-1", l_strId);
                PNTests.Attach("PN-MPN-2", l_strId);
                l_Tab = App.Tab("MPN");
                // App.Select searches only the rows the grid holds, so the list is first filtered
                // down to this ID.
                App.Filter(l_Tab, "ID", l_strId);
                App.Select(l_Tab, "ID", l_strId);
                // OK answers the warning that several PNs use this MPN.
                Ui.Click("Modify MPN", "OK");
                App.Click(l_Tab, "Modify MPN (C+DClic)");
                l_Form = App.Window<AddInDataBase>();
                l_Form.SetValue("MfrPartNumber", "Quality Status (1st Level)", "1");
                Ui.Click("Modify", "OK");
                App.Click(l_Form, "Update");
                Assert.Equal("1", Db.Scalar($"SELECT `Purchasing & Quality Status` FROM `MfrPartNumber` WHERE `ID`={l_strId}"));
                // The status change of the MPN reaches PN-MPN-2 through its attachment, setting
                // its Multi-Source Status to 1.
                Assert.Equal("1", Db.Scalar("SELECT `Multi-Source Status` FROM `PartNumber` WHERE `Part Number`='PN-MPN-2'"));

                App.Click(l_Tab, "View MPN");
                Assert.Equal("CRCW0603-10K", App.Window<AddInDataBase>().GetValue("MfrPartNumber", "Mfr Item No"));
                App.CloseWindows();

                // Copy opens the add form filled from the selected MPN; adding it unchanged makes
                // a second row with the same item number, hence the count of 2.
                App.Click(l_Tab, "Copy MPN");
                l_Form = App.Window<AddInDataBase>();
                Ui.Click("New", "OK");
                App.Click(l_Form, "Add");
                Assert.Equal("2", Db.Scalar("SELECT COUNT(*) FROM `MfrPartNumber` WHERE `Mfr Item No`='CRCW0603-10K'"));

                // delete: refused while attached
                Ui.Click("Delete MPN", "OK");
                App.Click(l_Tab, "Delete MPN");
                Assert.Equal("1", Db.Scalar($"SELECT COUNT(*) FROM `MfrPartNumber` WHERE `ID`={l_strId}"));
                // Removing the PN links straight in the database lifts the refusal, so the next
                // delete removes the row and logs NextStatus 5.
                Db.Exec($"DELETE FROM `PartNumberAssembly` WHERE `Mfr Part Number ID`={l_strId}");
                Ui.Click("Delete MPN", "OK");
                App.Click(l_Tab, "Delete MPN");
                Assert.Equal("0", Db.Scalar($"SELECT COUNT(*) FROM `MfrPartNumber` WHERE `ID`={l_strId}"));
                Assert.Equal("1", Db.Scalar($"SELECT COUNT(*) FROM `LogWorkflow` WHERE `Type`='MPN' AND `Reference`='{l_strId}' AND `NextStatus`=5"));
            });
        }

        [Fact]
        public void AssociatedPNsOfAnMPN()
        {
            Ui.Run(() =>
            {
                MainForm l_Main = App.Main;
                PNTests.AddPN("PN-ASSO-1");
                string l_strId = PNTests.NewMPN("MPN-ASSO-1");
                // Attached with a quantity of 2, which the details list shows as PN-ASSO-1:2.
                PNTests.Attach("PN-ASSO-1", l_strId, "2");
                TabPage l_Tab = App.Tab("MPN");
                // Refresh reloads the list so the MPN just made can be filtered and selected.
                App.Click(l_Tab, "Refresh");
                App.Filter(l_Tab, "ID", l_strId);
                App.Select(l_Tab, "ID", l_strId);
                App.Click(l_Tab, "Associated PNs (DClic)");
                MPNDetails l_Details = App.Window<MPNDetails>();
                Assert.Equal(new[] { "PN-ASSO-1:2" }, App.Rows(l_Details, "Part Number").AsEnumerable().Select(r => r["Part Number"] + ":" + r["Quantity"]));
                App.Select(l_Details, "Part Number", "PN-ASSO-1");
                App.Click(l_Details, "Clipboard PN");
                Assert.Equal("PN-ASSO-1", Clipboard.GetText());
                App.Click(l_Details, "View PN/MPNs (DClic)");
                // PNSelected is the PN the details window was opened for.
                Assert.Equal("PN-ASSO-1", App.Window<PNDetails>().PNSelected);
            });
        }

        [Fact]
        public void CaseAddModifyCopiesFootprintToItsPNs()
        {
            Ui.Run(() =>
            {
                MainForm l_Main = App.Main;
                string l_strImage = Path.Combine(App.RunDir, "library", "images", "SOT23.png");
                // Get Image... is expected to store library/images/SOT23.png, the image path
                // relative to the run folder, in both the Image field and the picture's location,
                // so a file is copied there first.
                File.Copy(Path.Combine(App.Root, "003_Tools", "Resources", "Blank.ico"), l_strImage, true);
                TabPage l_Tab = App.Tab("Case");
                App.Click(l_Tab, "Add CASE");
                AddInDataBase l_Form = App.Window<AddInDataBase>();
                l_Form.SetValue("Case", "Case", "SOT23");
                l_Form.SetValue("Case", "Allegro_PCB_Footprint", "sot23_fp");
                App.Click(l_Form, "Get Image...");
                Assert.Equal("library/images/SOT23.png", l_Form.GetValue("Case", "Image"));
                Assert.Equal("library/images/SOT23.png", Ui.Find<PictureBox>(l_Form, "m_Picture").ImageLocation);
                Ui.Click("New", "OK");
                App.Click(l_Form, "Add");
                Assert.Equal("sot23_fp", Db.Scalar("SELECT `Allegro_PCB_Footprint` FROM `Case` WHERE `Case`='SOT23'"));

                PNTests.AddPN("PN-SOT-1", "SOT23");
                // WorkflowStatus is set to 2 straight in the table; the modification then moves it
                // to 4 and logs that move.
                Db.Exec("UPDATE `Case` SET `WorkflowStatus`=2 WHERE `Case`='SOT23'");
                l_Tab = App.Tab("Case");
                App.Filter(l_Tab, "Case", "SOT23");
                App.Select(l_Tab, "Case", "SOT23");
                App.Click(l_Tab, "Modify CASE (C+DClic)");
                l_Form = App.Window<AddInDataBase>();
                l_Form.SetValue("Case", "Allegro_PCB_Footprint", "sot23_new");
                l_Form.SetValue("Case", "ALT_SYMBOLS", "sot23_alt");
                Ui.Click("Modify", "OK");
                App.Click(l_Form, "Update");
                // The new footprint and the alternate symbols both reach PN-SOT-1, which uses the
                // case; the query joins them with a bar.
                Assert.Equal("sot23_new|sot23_alt", Db.Scalar("SELECT CONCAT(`PCB_Footprint`, '|', `ALT_SYMBOLS`) FROM `PartNumber` WHERE `Part Number`='PN-SOT-1'"));
                Assert.Equal("4", Db.Scalar("SELECT `WorkflowStatus` FROM `Case` WHERE `Case`='SOT23'"));
                Assert.Equal("1", Db.Scalar("SELECT COUNT(*) FROM `LogWorkflow` WHERE `Type`='Case' AND `Reference`='SOT23' AND `NextStatus`=4"));

                // delete refused while a PN uses the case
                Ui.Click("Delete case", "OK");
                App.Click(l_Tab, "Delete CASE");
                Assert.Equal("1", Db.Scalar("SELECT COUNT(*) FROM `Case` WHERE `Case`='SOT23'"));
            });
        }

        [Fact]
        public void CopyViewAndDeleteCase()
        {
            Ui.Run(() =>
            {
                MainForm l_Main = App.Main;
                AddCase("QFN32", "qfn32_fp");
                TabPage l_Tab = App.Tab("Case");
                // The wildcard keeps QFN32 and, once added, its copy in the list, which the Next
                // step below relies on.
                App.Filter(l_Tab, "Case", "QFN*");
                App.Select(l_Tab, "Case", "QFN32");
                App.Click(l_Tab, "Copy CASE");
                AddInDataBase l_Form = App.Window<AddInDataBase>();
                Assert.Equal("qfn32_fp", l_Form.GetValue("Case", "Allegro_PCB_Footprint"));
                l_Form.SetValue("Case", "Case", "QFN32-EP");
                Ui.Click("New", "OK");
                App.Click(l_Form, "Add");
                Assert.Equal("qfn32_fp", Db.Scalar("SELECT `Allegro_PCB_Footprint` FROM `Case` WHERE `Case`='QFN32-EP'"));

                App.Click(l_Tab, "Refresh");
                App.Select(l_Tab, "Case", "QFN32");
                App.Click(l_Tab, "View Case (DClic)");
                l_Form = App.Window<AddInDataBase>();
                Assert.Equal("qfn32_fp", l_Form.GetValue("Case", "Allegro_PCB_Footprint"));
                // Next moves the view form to the following row of the filtered list, the copy
                // QFN32-EP.
                App.Click(l_Form, "Next");
                Assert.Equal("QFN32-EP", App.Window<AddInDataBase>().GetValue("Case", "Case"));
                App.CloseWindows();

                App.Select(l_Tab, "Case", "QFN32-EP");
                // Yes confirms the deletion; no PN uses the copy, so it is removed and logged with
                // NextStatus 5.
                Ui.Click("Delete case", "Yes");
                App.Click(l_Tab, "Delete CASE");
                Assert.Equal("0", Db.Scalar("SELECT COUNT(*) FROM `Case` WHERE `Case`='QFN32-EP'"));
                Assert.Equal("1", Db.Scalar("SELECT COUNT(*) FROM `LogWorkflow` WHERE `Type`='Case' AND `Reference`='QFN32-EP' AND `NextStatus`=5"));
            });
        }

        [Fact]
        public void AssociatedPNsOfACase()
        {
            Ui.Run(() =>
            {
                MainForm l_Main = App.Main;
                AddCase("SOD123");
                PNTests.AddPN("PN-SOD-1", "SOD123");
                TabPage l_Tab = App.Tab("Case");
                App.Filter(l_Tab, "Case", "SOD123");
                App.Select(l_Tab, "Case", "SOD123");
                App.Click(l_Tab, "Associated PNs (S+DClic)");
                SearchCaseInPN l_Search = App.Window<SearchCaseInPN>();
                Assert.Equal(new[] { "PN-SOD-1" }, App.Rows(l_Search, "Part Number").AsEnumerable().Select(r => r["Part Number"].ToString()));
                App.Click(l_Search, "Clipboard PN");
                Assert.Equal("PN-SOD-1", Clipboard.GetText());
            });
        }

        [Fact]
        public void CADViewsAreHandedToAllegroAndCapture()
        {
            Ui.Run(() =>
            {
                MainForm l_Main = App.Main;
                // cad.log is deleted first so Log waits for the entries of this test instead of
                // reading older ones.
                File.Delete(Path.Combine(App.RunDir, "cad.log"));
                string l_strPDF = Path.Combine(App.RunDir, "library", "datasheets", "sod.pdf");
                File.WriteAllText(l_strPDF, "%PDF-1.4");
                AddCase("SOD323", "sod323_fp", "sod323_alt");
                // An empty file is written at the .dra path AddCase stored, and the view is handed
                // that same relative path.
                File.WriteAllText(Path.Combine(App.RunDir, "library", "cases", "SOD323.dra"), "");
                Db.Exec($"UPDATE `Case` SET `PDF`='{l_strPDF}' WHERE `Case`='SOD323'");
                TabPage l_Tab = App.Tab("Case");
                App.Filter(l_Tab, "Case", "SOD323");
                App.Select(l_Tab, "Case", "SOD323");
                App.Click(l_Tab, "Allegro view...");
                Assert.Contains("allegro_viewer library/cases/SOD323.dra", Log("cad.log"));

                // The symbol reference joins the library path and the part name with a backslash;
                // the log is expected to show the library opened and D1 selected as two separate
                // entries.
                PNTests.AddPN("PN-CAD-1", "SOD323", "library/capture/diodes.olb\\D1");
                File.WriteAllText(Path.Combine(App.RunDir, "library", "capture", "diodes.olb"), "");
                PNDetails l_Details = PNTests.OpenDetails("PN-CAD-1");
                App.Click(l_Details, "Capture");
                string l_strLog = Log("cad.log");
                // The selection can be logged after the library opening, so the log is read again
                // every 100 ms, up to 3 s, until SelectPMItem appears.
                for (int i = 0; i < 30 && !l_strLog.Contains("SelectPMItem"); i++) { Thread.Sleep(100); l_strLog = Log("cad.log"); }
                Assert.Contains("Open library/capture/diodes.olb", l_strLog);
                Assert.Contains("SelectPMItem \"D1\"", l_strLog);
            });
        }

        [Fact]
        public void DataSheetAndImageAreHandedToTheDesktop()
        {
            Ui.Run(() =>
            {
                MainForm l_Main = App.Main;
                // The first call puts the recording xdg-open ahead of the others in PATH, before
                // any file is opened.
                App.Desktop();
                // The PDF name holds a space; xdg-open's arguments are written as one line, and
                // the check below looks for the full path followed by a newline.
                string l_strPDF = Path.Combine(App.RunDir, "library", "datasheets", "so8 doc.pdf");
                string l_strImage = Path.Combine(App.RunDir, "library", "datasheets", "so8.png");
                File.WriteAllText(l_strPDF, "%PDF-1.4");
                File.WriteAllText(l_strImage, "");
                AddCase("SO8DOC");
                Db.Exec($"UPDATE `Case` SET `PDF`='{l_strPDF}', `Image`='{l_strImage}' WHERE `Case`='SO8DOC'");
                TabPage l_Tab = App.Tab("Case");
                App.Filter(l_Tab, "Case", "SO8DOC");
                App.Select(l_Tab, "Case", "SO8DOC");
                App.Click(l_Tab, "DataSheet");
                App.Click(l_Tab, "Image");
                // Passing the image path makes Desktop wait until the second click is recorded
                // too, so both calls are in the log read here.
                Assert.Contains(l_strPDF + "\n", App.Desktop(l_strImage));
                Assert.Contains(l_strImage, App.Desktop());

                // a path that isn't there is refused by the program's own box
                Db.Exec("UPDATE `Case` SET `Image`='library/none.png' WHERE `Case`='SO8DOC'");
                // The program's own 404 file not found box is answered with OK when the Image
                // click finds no file at the stored path.
                Ui.Click("404 file not found", "OK");
                App.Click(l_Tab, "Image");
            });
        }
    }
}
