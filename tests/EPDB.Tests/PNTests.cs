/*
 * Drives the PN tab of the running main window through UI helpers, then checks the results in the
 * database. The tests cover adding, listing, modifying, deleting and copying part numbers, the
 * clipboard buttons, the PN details window with its MPN attachments, datasheet copying, the PCBA
 * lookup and mating PNs. Each [Fact] test runs inside Ui.Run, creates its own rows under its own
 * PN prefix, and reads them back with Db.Scalar or Db.Query. Ui.Click, Ui.Input and Ui.Expect are
 * called before the App.Click whose action shows a dialog, so the answer to that dialog is set up
 * before it appears.
 */
using System.Data;
using System.Linq;
using System.Windows.Forms;
using EPDB_GalbelorPartDataBase;
using Tools;
using Xunit;

namespace EPDB.Tests
{
    /// <summary>
    /// Part numbers: the lists and the PN jobs of the PN tab
    /// </summary>
    public class PNTests
    {
        /// <summary>Add a PN through the insert form, as the "Add PN" button opens it</summary>
        internal static void AddPN(string x_strPN, string x_strCase = "R0603", string x_strSchematic = "")
        {
            // INSERT IGNORE leaves an existing R0603 row in place, so repeated calls don't fail on
            // a duplicate key. The Case list of the form offers this row, and its footprint
            // r0603_fp is the one the modify test expects to find copied into the PN.
            Db.Exec("INSERT IGNORE INTO `Case` (`Case`, `Allegro_PCB_Footprint`) VALUES ('R0603', 'r0603_fp')");
            TabPage l_Tab = App.Tab("PN");
            App.Click(l_Tab, "Add PN");
            // App.Window returns the AddInDataBase form the button opened. SetValue addresses a
            // field by its group and its label.
            AddInDataBase l_Form = App.Window<AddInDataBase>();
            l_Form.SetValue("PartNumber", "Part Number", x_strPN);
            l_Form.SetValue("PartNumber", "Short Description", "Resistor 10k " + x_strPN);
            l_Form.SetValue("PartType", "Part Type", "Resistor");
            l_Form.SetValue("Case", "Case", x_strCase);
            l_Form.SetValue("PartNumber", "Value", "10k");
            // An empty Schematic Part is the default here, and the add test then expects ECAD
            // Status 2. The modify test passes a schematic part and expects ECAD Status 1 instead.
            l_Form.SetValue("PartNumber", "Schematic Part", x_strSchematic);
            // The confirmation titled New gets OK. It is set up before Add shows it.
            Ui.Click("New", "OK");
            App.Click(l_Form, "Add");
        }

        [Fact]
        public void AddPNStoresItAndItsWorkflow()
        {
            Ui.Run(() =>
            {
                MainForm l_Main = App.Main;
                AddPN("PN-ADD-1");
                // PN-ADD-* is a wildcard filter that matches every PN of this test.
                App.Filter(App.Tab("PN"), "Part Number", "PN-ADD-*");
                Assert.Equal("Resistor", Db.Scalar("SELECT `Part Type` FROM `PartNumber` WHERE `Part Number`='PN-ADD-1'"));
                Assert.Equal("2", Db.Scalar("SELECT `ECAD Status` FROM `PartNumber` WHERE `Part Number`='PN-ADD-1'"));
                // Creating the PN writes exactly one LogWorkflow row with NextStatus 1.
                Assert.Equal("1", Db.Scalar("SELECT COUNT(*) FROM `LogWorkflow` WHERE `Reference`='PN-ADD-1' AND `NextStatus`=1"));
                App.Tab("PN");
                // GetSelectedValue reads back the row selected here through the tab's list.
                App.Select(l_Main.MTabPN.GetList(), "Part Number", "PN-ADD-1");
                Assert.Equal("PN-ADD-1", l_Main.MTabPN.GetSelectedValue("Part Number"));

                // a PN with no case: the empty entry of the list
                AddPN("PN-ADD-2", "");
                // IFNULL folds a NULL or empty Case to an empty string. The grid cell must be
                // empty too.
                Assert.Equal("", Db.Scalar("SELECT IFNULL(`Case`, '') FROM `PartNumber` WHERE `Part Number`='PN-ADD-2'"));
                App.Filter(App.Tab("PN"), "Part Number", "PN-ADD-2");
                Assert.Equal("", App.Rows(App.Tab("PN")).Rows[0]["Case"].ToString());
            });
        }

        /// <summary>
        /// Inserts an MPN with manufacturer ID 1 and the given status and PDF path, then returns
        /// its ID as a string. MAX(ID) picks the newest row if the same item number exists more
        /// than once.
        /// </summary>
        internal static string NewMPN(string x_strItem, string x_strStatus = "1", string x_strPDF = "")
        {
            Db.Exec($"INSERT INTO `MfrPartNumber` (`Mfr Item No`, `Manufacturer Name`, `Purchasing & Quality Status`, `PDF`) VALUES ('{x_strItem}', 1, {x_strStatus}, '{x_strPDF}')");
            return Db.Scalar($"SELECT MAX(`ID`) FROM `MfrPartNumber` WHERE `Mfr Item No`='{x_strItem}'");
        }

        /// <summary>
        /// Links a PN to an MPN ID by writing the PartNumberAssembly row directly, without going
        /// through the details window.
        /// </summary>
        internal static void Attach(string x_strPN, string x_strMPN, string x_strQty = "1")
        {
            Db.Exec($"INSERT INTO `PartNumberAssembly` (`Part Number`, `Mfr Part Number ID`, `Quantity`) VALUES ('{x_strPN}', {x_strMPN}, {x_strQty})");
        }

        [Fact]
        public void ListsFilterAndSwitchViews()
        {
            Ui.Run(() =>
            {
                MainForm l_Main = App.Main;
                AddPN("PN-LIST-1");
                AddPN("PN-LIST-2");
                TabPage l_Tab = App.Tab("PN");

                // The filter combines patterns with & for and, ! for not and | for or.
                // PN-LIST-*&!*2 keeps PN-LIST-1 and drops PN-LIST-2, while the next filter matches
                // both.
                App.Filter(l_Tab, "Part Number", "PN-LIST-*&!*2");
                Assert.Equal(new[] { "PN-LIST-1" }, App.Rows(l_Tab).AsEnumerable().Select(r => r["Part Number"].ToString()));
                App.Filter(l_Tab, "Part Number", "PN-LIST-1|PN-LIST-2");
                Assert.Equal(2, App.Rows(l_Tab).Rows.Count);

                // Last and First move the selection within the two filtered rows.
                App.Click(l_Tab, "Last");
                Assert.Equal("PN-LIST-2", l_Main.MTabPN.GetSelectedValue("Part Number"));
                App.Click(l_Tab, "First");
                Assert.Equal("PN-LIST-1", l_Main.MTabPN.GetSelectedValue("Part Number"));

                // Each view radio button swaps the grid's columns. DoEvents lets the pending UI
                // messages run before the columns are read. All is checked only in passing, with
                // no assertion.
                Ui.All(l_Tab).OfType<RadioButton>().First(r => r.Text == "Quality").Checked = true;
                Application.DoEvents();
                Assert.Contains("Multi-source status", App.Rows(l_Tab).Columns.Cast<DataColumn>().Select(c => c.ColumnName));
                Ui.All(l_Tab).OfType<RadioButton>().First(r => r.Text == "Stock").Checked = true;
                Application.DoEvents();
                Assert.Contains("Cabinet/Shelf", App.Rows(l_Tab).Columns.Cast<DataColumn>().Select(c => c.ColumnName));
                Ui.All(l_Tab).OfType<RadioButton>().First(r => r.Text == "All").Checked = true;
                Application.DoEvents();
                Ui.All(l_Tab).OfType<RadioButton>().First(r => r.Text == "Design").Checked = true;
                Application.DoEvents();
                Assert.Contains("ECAD status", App.Rows(l_Tab).Columns.Cast<DataColumn>().Select(c => c.ColumnName));

                App.Click(l_Tab, "Clear All Filters");
                Assert.True(App.Rows(l_Tab).Rows.Count >= 2);
                // The row is added straight to the table, so it must appear after Refresh re-reads
                // the database.
                Db.Exec("INSERT INTO `PartNumber` (`Part Number`) VALUES ('PN-LIST-3')");
                App.Click(l_Tab, "Refresh");
                Assert.Contains(App.Rows(l_Tab).AsEnumerable(), r => r["Part Number"].ToString() == "PN-LIST-3");
                App.Tab("Case");
                App.Tab("PN");
            });
        }

        [Fact]
        public void ModifyAndViewPNUpdateTheRecordAndItsWorkflow()
        {
            Ui.Run(() =>
            {
                MainForm l_Main = App.Main;
                // With a schematic part the PN starts at ECAD Status 1, and the footprint of its
                // case is copied into PCB_Footprint.
                AddPN("PN-MOD-1", "R0603", "library/capture/res.olb\\R");
                Assert.Equal("1", Db.Scalar("SELECT `ECAD Status` FROM `PartNumber` WHERE `Part Number`='PN-MOD-1'"));
                Assert.Equal("r0603_fp", Db.Scalar("SELECT `PCB_Footprint` FROM `PartNumber` WHERE `Part Number`='PN-MOD-1'"));
                // Forcing WorkflowStatus 2 sets up the transition checked after Update: the status
                // moves to 4, and 2 is logged as PreviousStatus.
                Db.Exec("UPDATE `PartNumber` SET `WorkflowStatus`=2 WHERE `Part Number`='PN-MOD-1'");

                TabPage l_Tab = App.Tab("PN");
                App.Filter(l_Tab, "Part Number", "PN-MOD-1");
                App.Select(l_Tab, "Part Number", "PN-MOD-1");
                App.Click(l_Tab, "Modify PN (C+DClic)");
                AddInDataBase l_Form = App.Window<AddInDataBase>();
                l_Form.SetValue("PartNumber", "Short Description", "Modified description");
                // The Modify confirmation is answered OK before Update shows it.
                Ui.Click("Modify", "OK");
                App.Click(l_Form, "Update");

                Assert.Equal("Modified description", Db.Scalar("SELECT `Short Description` FROM `PartNumber` WHERE `Part Number`='PN-MOD-1'"));
                Assert.Equal("4", Db.Scalar("SELECT `WorkflowStatus` FROM `PartNumber` WHERE `Part Number`='PN-MOD-1'"));
                Assert.Equal("2", Db.Scalar("SELECT `PreviousStatus` FROM `LogWorkflow` WHERE `Reference`='PN-MOD-1' AND `NextStatus`=4"));

                App.Click(l_Tab, "View PN");
                l_Form = App.Window<AddInDataBase>();
                Assert.Equal("Modified description", l_Form.GetValue("PartNumber", "Short Description"));
                App.Click(l_Form, "Close");
                // Close must dispose the view form, not just hide it.
                Assert.True(l_Form.IsDisposed);

                // a quote in a value is stored as typed
                App.Click(l_Tab, "Modify PN (C+DClic)");
                l_Form = App.Window<AddInDataBase>();
                l_Form.SetValue("PartNumber", "Short Description", "Resistor 10k, Vishay's thin film");
                Ui.Click("Modify", "OK");
                App.Click(l_Form, "Update");
                Assert.Equal("Resistor 10k, Vishay's thin film", Db.Scalar("SELECT `Short Description` FROM `PartNumber` WHERE `Part Number`='PN-MOD-1'"));
            });
        }

        [Fact]
        public void DeletePNIsRefusedWhileMPNsAreAttached()
        {
            Ui.Run(() =>
            {
                MainForm l_Main = App.Main;
                AddPN("PN-DEL-1");
                string l_strMPN = NewMPN("MPN-DEL-1");
                Attach("PN-DEL-1", l_strMPN);
                TabPage l_Tab = App.Tab("PN");
                App.Filter(l_Tab, "Part Number", "PN-DEL-1");
                App.Select(l_Tab, "Part Number", "PN-DEL-1");

                // Ui.Expect waits for a window matching the first predicate. The refusal titled
                // Delete PN must name the attached MPN's ID, and the handler dismisses it with OK.
                Ui.Expect(f => f.Text == "Delete PN" && Ui.Describe(f).Contains(l_strMPN), f => Ui.Button(f, "OK").PerformClick());
                App.Click(l_Tab, "Delete PN");
                Assert.Equal("1", Db.Scalar("SELECT COUNT(*) FROM `PartNumber` WHERE `Part Number`='PN-DEL-1'"));

                // Once the attachment is gone, deletion asks for confirmation. No keeps the PN;
                // Yes deletes it and logs NextStatus 5.
                Db.Exec("DELETE FROM `PartNumberAssembly` WHERE `Part Number`='PN-DEL-1'");
                Ui.Click("Delete PN", "No");
                App.Click(l_Tab, "Delete PN");
                Assert.Equal("1", Db.Scalar("SELECT COUNT(*) FROM `PartNumber` WHERE `Part Number`='PN-DEL-1'"));
                Ui.Click("Delete PN", "Yes");
                App.Click(l_Tab, "Delete PN");
                Assert.Equal("0", Db.Scalar("SELECT COUNT(*) FROM `PartNumber` WHERE `Part Number`='PN-DEL-1'"));
                Assert.Equal("1", Db.Scalar("SELECT COUNT(*) FROM `LogWorkflow` WHERE `Reference`='PN-DEL-1' AND `NextStatus`=5"));
            });
        }

        [Fact]
        public void CopyPNTakesTheNextValueAndCopiesItsMPNs()
        {
            Ui.Run(() =>
            {
                MainForm l_Main = App.Main;
                // Copying offers the next PN after the numeric suffix: from PNC-0001 it proposes
                // PNC-0002, then PNC-0003 and PNC-0004 as each copy is stored.
                AddPN("PNC-0001");
                // The three MPNs get statuses 1, 4 and 2. The copies below show that status 1 is
                // always copied, status 4 only when the question is answered Yes, and status 2
                // never.
                string l_strApproved = NewMPN("MPN-CPY-A", "1"), l_strRestricted = NewMPN("MPN-CPY-R", "4"), l_strForbidden = NewMPN("MPN-CPY-F", "2");
                Attach("PNC-0001", l_strApproved, "3");
                Attach("PNC-0001", l_strRestricted, "2");
                Attach("PNC-0001", l_strForbidden);
                TabPage l_Tab = App.Tab("PN");
                App.Filter(l_Tab, "Part Number", "PNC-*");
                App.Select(l_Tab, "Part Number", "PNC-0001");

                App.Click(l_Tab, "Copy PN + MPNs");
                AddInDataBase l_Form = App.Window<AddInDataBase>();
                Assert.Equal("PNC-0002", l_Form.GetValue("PartNumber", "Part Number"));
                // The copied form prefixes Value with Copied, and the stored Short Description
                // gets the same prefix.
                Assert.Equal("Copied 10k", l_Form.GetValue("PartNumber", "Value"));
                Ui.Click("New", "OK");
                // The question is answered No and the notice that follows is answered OK.
                Ui.Click("Copy MPN", "No");      // restricted MPNs not copied
                Ui.Click("Copy MPN", "OK");
                App.Click(l_Form, "Add");
                Assert.Equal("Copied Resistor 10k PNC-0001", Db.Scalar("SELECT `Short Description` FROM `PartNumber` WHERE `Part Number`='PNC-0002'"));
                // GROUP_CONCAT returns only the status-1 MPN's ID, so the other two were not
                // linked. Its quantity of 3 comes across with it.
                Assert.Equal(l_strApproved, Db.Scalar("SELECT GROUP_CONCAT(`Mfr Part Number ID`) FROM `PartNumberAssembly` WHERE `Part Number`='PNC-0002'"));
                Assert.Equal("3", Db.Scalar("SELECT `Quantity` FROM `PartNumberAssembly` WHERE `Part Number`='PNC-0002'"));

                App.Select(l_Tab, "Part Number", "PNC-0001");
                // This button creates new MPN rows named with the Copied prefix instead of linking
                // the originals. The quantities 3 and 2 are kept.
                App.Click(l_Tab, "Copy PN + new MPNs");
                l_Form = App.Window<AddInDataBase>();
                Assert.Equal("PNC-0003", l_Form.GetValue("PartNumber", "Part Number"));
                Ui.Click("New", "OK");
                Ui.Click("Copy MPN", "Yes");     // restricted MPNs too
                Ui.Click("Copy MPN", "OK");
                App.Click(l_Form, "Add");
                var l_Copied = Db.Query("SELECT M.`Mfr Item No`, A.`Quantity` FROM `PartNumberAssembly` A JOIN `MfrPartNumber` M ON M.`ID`=A.`Mfr Part Number ID` WHERE A.`Part Number`='PNC-0003' ORDER BY 1")
                    .AsEnumerable().Select(r => r[0] + ":" + r[1]).ToArray();
                Assert.Equal(new[] { "Copied MPN-CPY-A:3", "Copied MPN-CPY-R:2" }, l_Copied);

                App.Select(l_Tab, "Part Number", "PNC-0001");
                App.Click(l_Tab, "Copy PN");
                l_Form = App.Window<AddInDataBase>();
                // With Part Type cleared, Add is refused with a dialog titled Add PN and nothing
                // is stored. Refilling the field lets the same form add PNC-0004.
                l_Form.SetValue("PartType", "Part Type", "");
                Ui.Click("Add PN", "OK");        // Part Type must be filled: nothing stored
                App.Click(l_Form, "Add");
                Assert.Equal("0", Db.Scalar("SELECT COUNT(*) FROM `PartNumber` WHERE `Part Number`='PNC-0004'"));
                l_Form.SetValue("PartType", "Part Type", "Resistor");
                Ui.Click("New", "OK");
                App.Click(l_Form, "Add");
                Assert.Equal("PNC-0004", Db.Scalar("SELECT MAX(`Part Number`) FROM `PartNumber` WHERE `Part Number` LIKE 'PNC-%'"));
                // Plain Copy PN links no MPNs to the new PN.
                Assert.Equal("0", Db.Scalar("SELECT COUNT(*) FROM `PartNumberAssembly` WHERE `Part Number`='PNC-0004'"));
            });
        }

        [Fact]
        public void ClipboardButtonsCopyTheSelectedPN()
        {
            Ui.Run(() =>
            {
                MainForm l_Main = App.Main;
                AddPN("PN-CLIP-1");
                TabPage l_Tab = App.Tab("PN");
                App.Filter(l_Tab, "Part Number", "PN-CLIP-1");
                App.Select(l_Tab, "Part Number", "PN-CLIP-1");
                // Each clipboard button puts one field of the selected row on the system
                // clipboard, replacing the previous text.
                App.Click(l_Tab, "Clipboard PN");
                Assert.Equal("PN-CLIP-1", Clipboard.GetText());
                App.Click(l_Tab, "Clipboard Short Desc.");
                Assert.Equal("Resistor 10k PN-CLIP-1", Clipboard.GetText());
                App.Click(l_Tab, "Clipboard Case");
                Assert.Equal("R0603", Clipboard.GetText());
            });
        }

        /// <summary>Open the PN details window of a PN from the PN tab</summary>
        internal static PNDetails OpenDetails(string x_strPN)
        {
            // Filtering to the single PN and selecting it makes the details window open on that
            // PN.
            TabPage l_Tab = App.Tab("PN");
            App.Filter(l_Tab, "Part Number", x_strPN);
            App.Select(l_Tab, "Part Number", x_strPN);
            App.Click(l_Tab, "View PN/MPNs (DClic)");
            // The caller is left holding the details window and must close it, as the tests do
            // with App.CloseWindows.
            return App.Window<PNDetails>();
        }

        [Fact]
        public void PNDetailsAttachAndDetachMPNs()
        {
            Ui.Run(() =>
            {
                MainForm l_Main = App.Main;
                AddPN("PN-DET-1");
                string l_strMPN = NewMPN("MPN-DET-1", "1"), l_strOther = NewMPN("MPN-DET-2", "1");
                // WorkflowStatus 3 is set so the attach can be seen moving it to 4.
                Db.Exec("UPDATE `PartNumber` SET `WorkflowStatus`=3 WHERE `Part Number`='PN-DET-1'");
                PNDetails l_Details = OpenDetails("PN-DET-1");
                Assert.Equal("PN-DET-1", l_Details.PNSelected);

                // "Attach MPN" takes the MPN selected on the MPN tab
                TabPage l_TabMPN = App.Tab("MPN");
                App.Filter(l_TabMPN, "ID", l_strMPN);
                App.Select(l_TabMPN, "ID", l_strMPN);
                // The MPN attach dialog is answered OK, and the quantity prompt titled Attach MPN
                // is given 4, both before the click.
                Ui.Click("MPN attach", "OK");
                Ui.Input("Attach MPN", "4");
                App.Click(l_Details, "Attach MPN");
                Assert.Equal("4", Db.Scalar($"SELECT `Quantity` FROM `PartNumberAssembly` WHERE `Part Number`='PN-DET-1' AND `Mfr Part Number ID`={l_strMPN}"));
                // One attached MPN of status 1 gives Multi-Source Status 1. The attach is logged
                // as a PNAssembly workflow row for that MPN ID.
                Assert.Equal("1", Db.Scalar("SELECT `Multi-Source Status` FROM `PartNumber` WHERE `Part Number`='PN-DET-1'"));
                Assert.Equal("4", Db.Scalar("SELECT `WorkflowStatus` FROM `PartNumber` WHERE `Part Number`='PN-DET-1'"));
                Assert.Equal("1", Db.Scalar($"SELECT COUNT(*) FROM `LogWorkflow` WHERE `Type`='PNAssembly' AND `Reference`='PN-DET-1' AND `MPNID`={l_strMPN} AND `NextStatus`=1"));

                // the same MPN twice is refused
                Ui.Click("MPN attach", "OK");
                // The refusal of the duplicate is answered OK, and the count stays at one
                // attachment.
                Ui.Click("Attach MPN", "OK");
                App.Click(l_Details, "Attach MPN");
                Assert.Equal("1", Db.Scalar("SELECT COUNT(*) FROM `PartNumberAssembly` WHERE `Part Number`='PN-DET-1'"));

                Attach("PN-DET-1", l_strOther);
                // The second MPN is attached straight in the database, so InitData has to reload
                // the window's grid before both rows show.
                l_Details.InitData();
                Assert.Equal(2, App.Rows(l_Details, "Mfr Item No").Rows.Count);

                // "Delete Attached" of an MPN left without PN: detach only (No)
                App.Select(l_Details, "ID", l_strOther);
                // Answering No detaches only. The MPN row stays, and the detach is logged with
                // NextStatus 5.
                Ui.Click("Delete attachment", "No");
                App.Click(l_Details, "Delete Attached");
                Assert.Equal("1", Db.Scalar("SELECT COUNT(*) FROM `PartNumberAssembly` WHERE `Part Number`='PN-DET-1'"));
                Assert.Equal("1", Db.Scalar($"SELECT COUNT(*) FROM `MfrPartNumber` WHERE `ID`={l_strOther}"));
                Assert.Equal("1", Db.Scalar($"SELECT COUNT(*) FROM `LogWorkflow` WHERE `Reference`='PN-DET-1' AND `MPNID`={l_strOther} AND `NextStatus`=5"));

                // "Delete all MPNs" deletes the attached MPNs too
                App.Select(l_Details, "ID", l_strMPN);
                // Yes on the Detach MPN question deletes the MPN row itself along with its
                // attachment.
                Ui.Click("Detach MPN", "Yes");
                App.Click(l_Details, "Delete all MPNs");
                Assert.Equal("0", Db.Scalar("SELECT COUNT(*) FROM `PartNumberAssembly` WHERE `Part Number`='PN-DET-1'"));
                Assert.Equal("0", Db.Scalar($"SELECT COUNT(*) FROM `MfrPartNumber` WHERE `ID`={l_strMPN}"));
                // With no MPN left attached, Multi-Source Status becomes 5.
                Assert.Equal("5", Db.Scalar("SELECT `Multi-Source Status` FROM `PartNumber` WHERE `Part Number`='PN-DET-1'"));
                App.CloseWindows();
            });
        }

        [Fact]
        public void PNDetailsAttachNewMPNWithItsQuantity()
        {
            Ui.Run(() =>
            {
                MainForm l_Main = App.Main;
                AddPN("PN-NEW-1");
                PNDetails l_Details = OpenDetails("PN-NEW-1");
                App.Click(l_Details, "Attach New MPN");
                AddInDataBase l_Form = App.Window<AddInDataBase>();
                l_Form.SetValue("MfrPartNumber", "Mfr Item No", "MPN-NEW-1");
                l_Form.SetValue("MfrName", "Manufacturer Name", "Vishay");
                l_Form.SetValue("MfrPartNumber", "Purchasing Status", "1");
                l_Form.SetValue("MfrPartNumber", "Quality Status (1st Level)", "1");
                // Picks the last plain TextBox still showing 1 that is not inside a SmartTextBox,
                // and sets it to 2. The assertions below read that 2 back as the attachment
                // quantity, while the MPN status stays 1.
                Ui.All(l_Form).OfType<TextBox>().Last(t => t.Text == "1" && !(t.Parent is GUI.SmartTextBox)).Text = "2";
                Ui.Click("New", "OK");
                App.Click(l_Form, "Add");
                var l_Row = Db.Query("SELECT A.`Quantity`, M.`Purchasing & Quality Status` FROM `PartNumberAssembly` A JOIN `MfrPartNumber` M ON M.`ID`=A.`Mfr Part Number ID` WHERE M.`Mfr Item No`='MPN-NEW-1' AND A.`Part Number`='PN-NEW-1'").Rows[0];
                Assert.Equal("2", l_Row[0].ToString());
                Assert.Equal("1", l_Row[1].ToString());
                App.CloseWindows();
            });
        }

        [Fact]
        public void CopyDataSheetToCaseTakesTheCheckedFiles()
        {
            Ui.Run(() =>
            {
                MainForm l_Main = App.Main;
                AddPN("PN-DS-1");
                // A small file with a PDF header is written so that PDF points at an existing
                // file. PDF2 gets a path that does not exist.
                string l_strPDF = System.IO.Path.Combine(App.RunDir, "library", "datasheets", "res.pdf");
                System.IO.File.WriteAllText(l_strPDF, "%PDF-1.4");
                string l_strMPN = NewMPN("MPN-DS-1", "1", l_strPDF);
                Db.Exec($"UPDATE `MfrPartNumber` SET `PDF2`='{l_strPDF}.missing' WHERE `ID`={l_strMPN}");
                Attach("PN-DS-1", l_strMPN);
                PNDetails l_Details = OpenDetails("PN-DS-1");
                App.Select(l_Details, "ID", l_strMPN);
                // The check-list must offer only the existing file, labelled PDF1 with its path;
                // the missing PDF2 is left out. OK copies the checked file into the Case row of
                // the PN's case, R0603.
                Ui.Expect(f => f is Tools.CustomMessage.CheckListMessage, f =>
                {
                    CheckedListBox l_List = Ui.Find<CheckedListBox>(f, "m_CLBItems");
                    Assert.Equal(new[] { "PDF1 (" + l_strPDF + ")" }, l_List.Items.Cast<object>().Select(x => x.ToString()));
                    Ui.Button(f, "OK").PerformClick();
                });
                App.Click(l_Details, "Copy DataSheet to Case");
                Assert.Equal(l_strPDF, Db.Scalar("SELECT `PDF` FROM `Case` WHERE `Case`='R0603'"));
                App.CloseWindows();
            });
        }

        [Fact]
        public void AssociatedPCBAsListsTheBoardsUsingThePN()
        {
            Ui.Run(() =>
            {
                MainForm l_Main = App.Main;
                AddPN("PN-BOM-1");
                // Four BOM lines of one board use the PN, under references R1, R2, R3 and R7.
                foreach (string l_strRef in new[] { "R1", "R2", "R3", "R7" })
                    Db.Exec($"INSERT INTO `BOM` (`PCB`, `Part Number`, `Part Reference`, `Short Description`, `Value`) VALUES ('JALVEVIK0001_01_01A', 'PN-BOM-1', '{l_strRef}', 'Resistor', '10k')");
                TabPage l_Tab = App.Tab("PN");
                App.Filter(l_Tab, "Part Number", "PN-BOM-1");
                App.Select(l_Tab, "Part Number", "PN-BOM-1");
                App.Click(l_Tab, "Associated PCBAs");
                SearchPNinPCBA l_Search = App.Window<SearchPNinPCBA>();
                Assert.Equal(4, App.Rows(l_Search).Rows.Count);
                // The window also shows the PN's case through a single InfoCase control.
                Assert.Equal("R0603", Ui.All(l_Search).OfType<GUI.InfoCase>().Single().Case);

                // The condensed list merges the lines into one row with comma-separated
                // references. View Detailed goes back to one row per reference.
                App.Click(l_Search, "Condensed list");
                Assert.Equal("R1, R2, R3, R7", App.Rows(l_Search).Rows.Cast<DataRow>().Single()["Part Reference"]);
                App.Click(l_Search, "View Detailed");
                Assert.Equal(4, App.Rows(l_Search).Rows.Count);

                App.Select(l_Search, "Part Reference", "R2");
                // Opening the PCBA of the selected line shows its PCB name in the assembly form.
                App.Click(l_Search, "View PCBA (DClic)");
                Assert.Equal("JALVEVIK0001_01_01A", App.Window<AddInDataBase>().GetValue("PCBAssembly", "PCB"));
                App.CloseWindows();
            });
        }

        [Fact]
        public void MatesWithAddsAndDeletesMatingPNs()
        {
            Ui.Run(() =>
            {
                MainForm l_Main = App.Main;
                AddPN("PN-MATE-1");
                AddPN("PN-MATE-2");
                TabPage l_Tab = App.Tab("PN");
                App.Filter(l_Tab, "Part Number", "PN-MATE-1");
                App.Select(l_Tab, "Part Number", "PN-MATE-1");
                App.Click(l_Tab, "Mates With...");
                MatesDetails l_Mates = App.Window<MatesDetails>();

                // A PN not in the database is refused with a dialog titled Add Mates With, and no
                // row is stored.
                Ui.Input("Add Mating PN", "PN-NOT-EXISTING");
                Ui.Click("Add Mates With", "OK");
                App.Click(l_Mates, "Add Mating PN");
                Assert.Equal("0", Db.Scalar("SELECT COUNT(*) FROM `MatesWith`"));

                // No answer is set up this time, because this add is expected to succeed.
                Ui.Input("Add Mating PN", "PN-MATE-2");
                App.Click(l_Mates, "Add Mating PN");
                // The pair is stored once, with the window's PN as PartNumber1. The mate's own
                // window still lists PN-MATE-1, so the list is found from either side.
                Assert.Equal("PN-MATE-2", Db.Scalar("SELECT `PartNumber2` FROM `MatesWith` WHERE `PartNumber1`='PN-MATE-1'"));
                Assert.Equal(new[] { "PN-MATE-2" }, App.Rows(l_Mates).AsEnumerable().Select(r => r["Part Number"].ToString()));

                // the mate sees it from the other side
                App.Select(l_Tab, "Part Number", "PN-MATE-1");
                App.Filter(l_Tab, "Part Number", "PN-MATE-2");
                App.Select(l_Tab, "Part Number", "PN-MATE-2");
                App.Click(l_Tab, "Mates With...");
                Assert.Equal(new[] { "PN-MATE-1" }, App.Rows(App.Window<MatesDetails>()).AsEnumerable().Select(r => r["Part Number"].ToString()));

                // l_Mates is still the first window, so deleting here removes the single stored
                // pair and leaves the table empty.
                App.Select(l_Mates, "Part Number", "PN-MATE-2");
                Ui.Click("Delete Mates With", "OK");
                App.Click(l_Mates, "Delete Mating PN");
                Assert.Equal("0", Db.Scalar("SELECT COUNT(*) FROM `MatesWith`"));
                App.CloseWindows();
            });
        }
    }
}
