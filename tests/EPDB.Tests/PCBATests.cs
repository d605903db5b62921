/*
 * Covers the PCBA tab and its BOM window. Helpers insert boards and BOM rows directly into the
 * database and select a board in the tab. Each test then clicks through record forms, revision and
 * project prompts, deletions, folder protection and archiving, BOM views and reference edits, and
 * placement export, checking database rows and the files written under App.RunDir. Tests that take
 * the next free board number delete that record at the end. Fixed-name tests each use their own
 * board number, so reruns and other tests don't meet their rows.
 */
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using EPDB_GalbelorPartDataBase;
using Tools;
using Xunit;

namespace EPDB.Tests
{
    /// <summary>
    /// PCB assemblies: records, revisions, protection, documents and BOM references
    /// </summary>
    public class PCBATests
    {
        /// <summary>
        /// Clears the Designer filter so boards of any designer show, narrows the PCB filter to the
        /// one board, selects it and returns the tab for further clicks.
        /// </summary>
        internal static TabPage SelectPCBA(string x_strPCB)
        {
            TabPage l_Tab = App.Tab("PCBA");
            App.Filter(l_Tab, "Designer", "");
            App.Filter(l_Tab, "PCB", x_strPCB);
            App.Select(l_Tab, "PCB", x_strPCB);
            return l_Tab;
        }

        /// <summary>
        /// The default path is built from the first 15 characters: JALVEVIK0005_01_01A gives
        /// V:\EnCours\JALVEVIK0005_01\A60\, so a name needs at least 15 characters unless a path is
        /// given. Revision 01A and designer admin are fixed.
        /// </summary>
        internal static void NewPCBA(string x_strPCB, string x_strPath = null)
        {
            Db.Exec($"INSERT INTO `PCBAssembly` (`PCB`, `Revision`, `Project`, `Designer`, `Path`, `Description`) VALUES ('{x_strPCB}', '01A', 'EPDB', 'admin', '{(x_strPath ?? "V:\\EnCours\\" + x_strPCB.Substring(0, 15) + "\\A60\\")}', 'Board {x_strPCB}')");
        }

        /// <summary>
        /// Writes one BOM row per reference, each with item 1, quantity 1, value 10k and footprint
        /// R0603_FP, so the number of references sets the quantity per board.
        /// </summary>
        internal static void NewBOM(string x_strPCB, string x_strPN, params string[] x_strRefs)
        {
            foreach (string l_strRef in x_strRefs)
                Db.Exec($"INSERT INTO `BOM` (`PCB`, `Item Number`, `Part Number`, `Part Reference`, `Short Description`, `Value`, `Quantity`, `PCB Footprint`, `ALT_SYMBOLS`) VALUES ('{x_strPCB}', 1, '{x_strPN}', '{l_strRef}', 'Resistor 10k', '10k', 1, 'R0603_FP', '')");
        }

        [Fact]
        public void AddPCBAWithItsRevisionsAndProject()
        {
            Ui.Run(() =>
            {
                MainForm l_Main = App.Main;
                // the next free board number, whatever the other tests added before
                string l_strBoard = "JALVEVIK" + (int.Parse(Db.Scalar("SELECT MAX(CAST(SUBSTRING(`PCB`, 9, 4) AS UNSIGNED)) FROM `PCBAssembly`")) + 1).ToString("D4");
                TabPage l_Tab = App.Tab("PCBA");
                App.Click(l_Tab, "Add PCBA");
                AddInDataBase l_Form = App.Window<AddInDataBase>();
                // The form proposes the next board with first number 01 and revision 01A.
                Assert.Equal(l_strBoard + "_01_01A", l_Form.GetValue("PCBAssembly", "PCB"));
                Assert.Equal("01A", l_Form.GetValue("PCBAssembly", "Revision"));
                Assert.Equal("admin", l_Form.GetValue("PCBAssembly", "Designer"));
                // The proposed folder is the board with _01 under V:\EnCours, and A60 for the
                // first revision.
                Assert.Equal("V:\\EnCours\\" + l_strBoard + "_01\\A60\\", l_Form.GetValue("PCBAssembly", "Path"));

                // "Set revisions ..." : a later PCBA revision of the board goes in C60_<rev>
                Ui.Expect(f => f is PCBRevision.PCBRevision, f =>
                {
                    // No revision of the new board exists yet.
                    Assert.Contains("none", Ui.Find<Label>(f, "m_lbExisting").Text);
                    Ui.Find<TextBox>(f, "m_TBPCBARev").Text = "02B";
                    // The label joins the board number and the revision typed just above.
                    Assert.Equal(l_strBoard + "_01_02B", Ui.Find<Label>(f, "m_lbPCBA").Text);
                    Ui.Button(f, "OK").PerformClick();
                });
                // The revision dialog opened by this click is handled by the Expect registered
                // above.
                App.Click(l_Form, "Set revisions ...");
                Assert.Equal(l_strBoard + "_01_02B", l_Form.GetValue("PCBAssembly", "PCB"));
                Assert.Equal("V:\\EnCours\\" + l_strBoard + "_01\\C60_02B\\", l_Form.GetValue("PCBAssembly", "Path"));

                // "Robot" is the text answer to the project prompt.
                Ui.Input("Add Project", "Robot");
                App.Click(l_Form, "Add project...");
                Assert.Equal("Robot", l_Form.GetValue("Projects", "Project"));

                l_Form.SetValue("PCBAssembly", "Description", "Robot controller");
                Ui.Click("New", "OK");
                Ui.Click("Add PCB", "No");      // the folder of the new revision is not created
                App.Click(l_Form, "Add");
                // Description, project and revision are stored together under the new PCB name.
                Assert.Equal("Robot controller|Robot|02B", Db.Scalar("SELECT CONCAT(`Description`, '|', `Project`, '|', `Revision`) FROM `PCBAssembly` WHERE `PCB`='" + l_strBoard + "_01_02B'"));
                Db.Exec("DELETE FROM `PCBAssembly` WHERE `PCB`='" + l_strBoard + "_01_02B'");     // the next number stays free for the boards of other tests
            });
        }

        [Fact]
        public void ModifyViewAndCopyPCBA()
        {
            Ui.Run(() =>
            {
                MainForm l_Main = App.Main;
                NewPCBA("JALVEVIK0005_01_01A");
                TabPage l_Tab = SelectPCBA("JALVEVIK0005_01_01A");
                App.Click(l_Tab, "Modify PCBA (C+DClic)");
                AddInDataBase l_Form = App.Window<AddInDataBase>();
                // The value is stored as text; no file is needed for the update.
                l_Form.SetValue("PCBAssembly", "Schematic PDF", "V:\\EnCours\\JALVEVIK0005_01\\A60\\sch.pdf");
                l_Form.SetValue("PCBAssembly", "Remarks", "checked");
                Ui.Click("Modify", "OK");
                // The update runs after the "Modify" confirmation registered above.
                App.Click(l_Form, "Update");
                Assert.Equal("checked", Db.Scalar("SELECT `Remarks` FROM `PCBAssembly` WHERE `PCB`='JALVEVIK0005_01_01A'"));
                Assert.Equal("V:\\EnCours\\JALVEVIK0005_01\\A60\\sch.pdf", Db.Scalar("SELECT `Schematic PDF` FROM `PCBAssembly` WHERE `PCB`='JALVEVIK0005_01_01A'"));

                App.Click(l_Tab, "View PCBA");
                // The view form shows the stored values.
                Assert.Equal("checked", App.Window<AddInDataBase>().GetValue("PCBAssembly", "Remarks"));
                // The open forms are closed so the later App.Window call finds the copy form
                // instead.
                App.CloseWindows();

                // the documents go to the desktop (the Windows path is a file name of the run folder here)
                File.WriteAllText(Path.Combine(App.RunDir, "V:\\EnCours\\JALVEVIK0005_01\\A60\\sch.pdf"), "%PDF-1.4");
                // Reset before the click so the later Desktop call returns only what this click
                // handed over.
                App.Desktop();
                App.Click(l_Tab, "Schematic PDF");
                Assert.Contains("A60\\sch.pdf", App.Desktop("sch.pdf"));
                // The folder is created so that Folder... has something to open.
                Directory.CreateDirectory(Path.Combine(App.RunDir, "V:\\EnCours\\JALVEVIK0005_01\\A60\\"));
                App.Click(l_Tab, "Folder...");     // a stored folder path ends with a backslash
                // The newline right after the backslash shows the path handed over ends with it.
                Assert.Contains("V:\\EnCours\\JALVEVIK0005_01\\A60\\\n", App.Desktop("A60\\\n"));

                // Copy opens a form with a new free board number and the source board's other
                // values.
                App.Click(l_Tab, "Copy PCBA");
                l_Form = App.Window<AddInDataBase>();
                string l_strCopy = l_Form.GetValue("PCBAssembly", "PCB");
                Assert.Matches("^JALVEVIK[0-9]{4}_01_01A$", l_strCopy);
                // The proposed copy is not in the table until Add.
                Assert.Equal("0", Db.Scalar($"SELECT COUNT(*) FROM `PCBAssembly` WHERE `PCB`='{l_strCopy}'"));
                Assert.Equal("Board JALVEVIK0005_01_01A", l_Form.GetValue("PCBAssembly", "Description"));
                Ui.Click("New", "OK");
                // "OK" answers the "Add PCB" question.
                Ui.Click("Add PCB", "OK");
                App.Click(l_Form, "Add");
                Assert.Equal("Board JALVEVIK0005_01_01A", Db.Scalar($"SELECT `Description` FROM `PCBAssembly` WHERE `PCB`='{l_strCopy}'"));
                Db.Exec($"DELETE FROM `PCBAssembly` WHERE `PCB`='{l_strCopy}'");     // the next number stays free for the boards of other tests
            });
        }

        [Fact]
        public void DeletePCBARefusedWhenArchivedOrProtectedAndTakesItsBOM()
        {
            Ui.Run(() =>
            {
                MainForm l_Main = App.Main;
                NewPCBA("JALVEVIK0007_01_01A");
                NewBOM("JALVEVIK0007_01_01A", "PN-X", "R1", "R2");
                // An archived board is refused first.
                Db.Exec("UPDATE `PCBAssembly` SET `Archived`=1 WHERE `PCB`='JALVEVIK0007_01_01A'");
                TabPage l_Tab = SelectPCBA("JALVEVIK0007_01_01A");
                // Matches the refusal only when its message has text, then closes it.
                Ui.Expect(f => f.Text == "Delete PCBA" && Ui.Describe(f).Length > 0, f => Ui.Button(f, "OK").PerformClick());
                App.Click(l_Tab, "Delete PCBA");
                // Then a protected board is refused too.
                Db.Exec("UPDATE `PCBAssembly` SET `Archived`=0, `Protected`=1 WHERE `PCB`='JALVEVIK0007_01_01A'");
                Ui.Click("Delete PCBA", "OK");
                App.Click(l_Tab, "Delete PCBA");
                // After both refusals the record is still there.
                Assert.Equal("1", Db.Scalar("SELECT COUNT(*) FROM `PCBAssembly` WHERE `PCB`='JALVEVIK0007_01_01A'"));

                Db.Exec("UPDATE `PCBAssembly` SET `Protected`=0 WHERE `PCB`='JALVEVIK0007_01_01A'");
                // Answering Yes deletes an unarchived, unprotected board.
                Ui.Click("Delete PCB", "Yes");
                App.Click(l_Tab, "Delete PCBA");
                Assert.Equal("0", Db.Scalar("SELECT COUNT(*) FROM `PCBAssembly` WHERE `PCB`='JALVEVIK0007_01_01A'"));
                // The board's BOM rows go with it.
                Assert.Equal("0", Db.Scalar("SELECT COUNT(*) FROM `BOM` WHERE `PCB`='JALVEVIK0007_01_01A'"));
            });
        }

        [Fact]
        public void ProtectHandsTheBatchToCmdAndArchiveFollowsTheRow()
        {
            Ui.Run(() =>
            {
                MainForm l_Main = App.Main;
                // The admin user gets a Windows name so the protect and archive buttons apply to
                // it.
                Db.Exec("UPDATE `Users` SET `WindowsName`='designer' WHERE `Username`='admin'");
                // Access is recomputed so the changed user row is read.
                Global.ResetUserAccess(l_Main.DVPELEC);
                string l_strFolder = "V:\\EnCours\\JALVEVIK0008_01";
                // The board's folder under the run folder, for the archive to move.
                Directory.CreateDirectory(Path.Combine(App.RunDir, l_strFolder));
                // An archive folder left by an earlier run is removed, or the Exists check below
                // could pass without this run.
                if (Directory.Exists(Path.Combine(App.RunDir, "V:\\Archives\\JALVEVIK0008_01")))
                    Directory.Delete(Path.Combine(App.RunDir, "V:\\Archives\\JALVEVIK0008_01"), true);
                // The log is cleared so the commands read back come only from this run.
                File.Delete(Path.Combine(App.RunDir, "cmd.log"));
                NewPCBA("JALVEVIK0008_01_01A", l_strFolder);
                // An archived board shows the button as "Unarchive PCBA".
                Db.Exec("UPDATE `PCBAssembly` SET `Archived`=1 WHERE `PCB`='JALVEVIK0008_01_01A'");
                TabPage l_Tab = SelectPCBA("JALVEVIK0008_01_01A");
                Assert.Equal("Protect Folder", Ui.Button(l_Tab, "Protect Folder").Text);
                Assert.True(Ui.Button(l_Tab, "Protect Folder").Enabled);
                Assert.Equal("Unarchive PCBA", Ui.Button(l_Tab, "Unarchive PCBA").Text);

                // the file server's answer doesn't come here: the program's own error, the state unchanged
                Ui.Click("Toggle protect", "Yes");
                // With no server reply, the program shows its SSH error, which this answers.
                SSHError("protecting");
                App.Click(l_Tab, "Protect Folder");
                // The commands written to cmd.log by the protect attempt.
                string l_strCmd = MPNCaseTests.Log("cmd.log");
                Assert.Contains("cmd.exe /c tmp/dramedor_protect_folder.bat", l_strCmd);
                // The V:\EnCours folder of the board appears as /projects/EnCours in the command
                // that removes write rights.
                Assert.Contains("sudo chmod -R a-w /projects/EnCours/JALVEVIK0008_01", l_strCmd);
                // A failed protect leaves Protected False.
                Assert.Equal("False", Db.Scalar("SELECT `Protected` FROM `PCBAssembly` WHERE `PCB`='JALVEVIK0008_01_01A'"));

                // archiving moves the folder to V:\Archives and the paths of the record follow
                Db.Exec("UPDATE `PCBAssembly` SET `Archived`=0 WHERE `PCB`='JALVEVIK0008_01_01A'");
                // Refresh and reselect so the buttons read the changed Archived value.
                App.Click(l_Tab, "Refresh");
                App.Select(l_Tab, "PCB", "JALVEVIK0008_01_01A");
                Ui.Click("Toggle archive", "Yes");
                Ui.Click("Archive", "OK");
                Ui.Click("Archive", "No");      // no clean up
                Ui.Click("Archive", "OK");
                SSHError("protecting");         // the protection that follows, as above
                // The four answers above cover the prompts in order; the folder move goes through
                // even though the protect that follows fails.
                App.Click(l_Tab, "Archive PCBA");
                Assert.True(Directory.Exists(Path.Combine(App.RunDir, "V:\\Archives\\JALVEVIK0008_01")));
                Assert.Equal("True", Db.Scalar("SELECT `Archived` FROM `PCBAssembly` WHERE `PCB`='JALVEVIK0008_01_01A'"));
                // The stored path follows the folder to V:\Archives, with no trailing backslash,
                // as given to NewPCBA.
                Assert.Equal("V:\\Archives\\JALVEVIK0008_01", Db.Scalar("SELECT `Path` FROM `PCBAssembly` WHERE `PCB`='JALVEVIK0008_01_01A'"));

                // a protected board is unprotected first: with no answer the unarchiving stops there
                Db.Exec("UPDATE `PCBAssembly` SET `Protected`=1 WHERE `PCB`='JALVEVIK0008_01_01A'");
                App.Click(l_Tab, "Refresh");
                App.Select(l_Tab, "PCB", "JALVEVIK0008_01_01A");
                Ui.Click("Toggle archive", "Yes");
                Ui.Click("Archive", "OK");
                // The unprotect fails, so unarchiving stops before the folder moves.
                SSHError("unprotecting");
                App.Click(l_Tab, "Unarchive PCBA");
                // The folder and the Archived flag stay as they were.
                Assert.True(Directory.Exists(Path.Combine(App.RunDir, "V:\\Archives\\JALVEVIK0008_01")));
                Assert.Equal("True", Db.Scalar("SELECT `Archived` FROM `PCBAssembly` WHERE `PCB`='JALVEVIK0008_01_01A'"));

                // an unprotected board goes straight back to V:\EnCours, left unprotected
                Db.Exec("UPDATE `PCBAssembly` SET `Protected`=0 WHERE `PCB`='JALVEVIK0008_01_01A'");
                App.Click(l_Tab, "Refresh");
                App.Select(l_Tab, "PCB", "JALVEVIK0008_01_01A");
                Ui.Click("Toggle archive", "Yes");
                Ui.Click("Archive", "OK");
                // Not protected, so no server step runs and no SSH error handler is needed.
                App.Click(l_Tab, "Unarchive PCBA");
                // This row matches only when the board is back in EnCours, unarchived and
                // unprotected.
                Assert.Equal("V:\\EnCours\\JALVEVIK0008_01", Db.Scalar("SELECT `Path` FROM `PCBAssembly` WHERE `PCB`='JALVEVIK0008_01_01A' AND NOT `Archived` AND NOT `Protected`"));
                // The user and the board are put back so reruns start from the same state.
                Db.Exec("UPDATE `Users` SET `WindowsName`=NULL WHERE `Username`='admin'");
                Db.Exec("UPDATE `PCBAssembly` SET `Archived`=0, `Protected`=0 WHERE `PCB`='JALVEVIK0008_01_01A'");
            });
        }

        private static void SSHError(string x_strAction)
        {
            // Closes the next message whose text names the SSH error for the given action, such as
            // "protecting" or "unprotecting".
            Ui.Expect(f => Ui.Describe(f).Contains("SSH Error while " + x_strAction + " project"), f => Ui.Button(f, "OK").PerformClick());
        }

        [Fact]
        public void BOMWindowViewsAndReferences()
        {
            Ui.Run(() =>
            {
                MainForm l_Main = App.Main;
                PNTests.AddPN("PN-REF-1");
                PNTests.AddPN("PN-REF-2");
                NewPCBA("JALVEVIK0019_01_01A");
                // Four references with R4 missing, to test both condensed views.
                NewBOM("JALVEVIK0019_01_01A", "PN-REF-1", "R1", "R2", "R3", "R5");
                TabPage l_Tab = SelectPCBA("JALVEVIK0019_01_01A");
                App.Click(l_Tab, "View BOM  (DClic)");
                PCBADetails l_BOM = App.Window<PCBADetails>();
                // The detailed view has one row per reference.
                Assert.Equal(4, App.Rows(l_BOM, "BOM ID").Rows.Count);

                App.Click(l_BOM, "View Condensed");
                // The condensed view joins the references of one PN with ", ".
                Assert.Equal("R1, R2, R3, R5", App.Rows(l_BOM, "Part Reference").Rows[0]["Part Reference"]);
                App.Click(l_BOM, "View Dash condensed\n(R1-R10)");
                // Runs of consecutive numbers collapse: R1, R2, R3 become R1-R3, and R5 stays
                // alone because R4 is missing.
                Assert.Equal("R1-R3, R5", App.Rows(l_BOM, "Part Reference").Rows[0]["Part Reference"]);
                // Back to one row per reference, so a single reference can be selected below.
                App.Click(l_BOM, "View Detailed");

                // Add Reference: a new part, added and modified
                Ui.Input("Add BOM reference", "PN-REF-2");
                // The answers follow the prompts: the PN, then the references separated by a
                // space, then two Yes confirmations.
                Ui.Input("Add BOM reference", "C7 C8");
                Ui.Click("Add part reference", "Yes");
                Ui.Click("Add part reference", "Yes");
                App.Click(l_BOM, "Add Reference");
                // One row for each of C7 and C8, flagged both Added and Modified.
                Assert.Equal("2", Db.Scalar("SELECT COUNT(*) FROM `BOM` WHERE `PCB`='JALVEVIK0019_01_01A' AND `Part Number`='PN-REF-2' AND `Added`=1 AND `Modified`=1"));

                App.Click(l_BOM, "View Added/Modified Ref.");
                // The filter keeps only the two added rows.
                Assert.Equal(2, App.Rows(l_BOM, "BOM ID").Rows.Count);
                App.Click(l_BOM, "View All Ref.");

                // Modify Reference: not mounted
                App.Select(l_BOM, "Part Reference", "R2");
                App.Click(l_BOM, "Modify Reference(s)\n(C+DClic)");
                AddInDataBase l_Form = App.Window<AddInDataBase>();
                // The Not Mounted box is found by its text among all the form's controls.
                Ui.All(l_Form).OfType<CheckBox>().First(c => c.Text == "Not Mounted").Checked = true;
                Ui.Click("Modify", "OK");
                App.Click(l_Form, "Update This reference");
                // Not mounted sets the value to NC and flags the reference Modified.
                Assert.Equal("NC|True", Db.Scalar("SELECT CONCAT(`Value`, '|', IF(`Modified`, 'True', 'False')) FROM `BOM` WHERE `PCB`='JALVEVIK0019_01_01A' AND `Part Reference`='R2'"));

                // Delete Reference: only the added ones
                App.Select(l_BOM, "Part Reference", "R1");
                Ui.Expect(f => f.Text.Contains("Delete"), f => Ui.Button(f, "OK").PerformClick());
                // R1 came with the BOM, not added, so the delete is refused and OK closes the
                // message.
                App.Click(l_BOM, "Delete Reference");
                Assert.Equal("1", Db.Scalar("SELECT COUNT(*) FROM `BOM` WHERE `PCB`='JALVEVIK0019_01_01A' AND `Part Reference`='R1'"));
                App.Select(l_BOM, "Part Reference", "C7");
                Ui.Expect(f => f.Text.Contains("Delete"), f => Ui.Button(f, "Yes").PerformClick());
                // C7 was added, so answering Yes deletes it.
                App.Click(l_BOM, "Delete Reference");
                Assert.Equal("0", Db.Scalar("SELECT COUNT(*) FROM `BOM` WHERE `PCB`='JALVEVIK0019_01_01A' AND `Part Reference`='C7'"));
            });
        }

        [Fact]
        public void DeleteBOMKeepsTheAddedReferencesOnRequest()
        {
            Ui.Run(() =>
            {
                MainForm l_Main = App.Main;
                NewPCBA("JALVEVIK0021_01_01A");
                NewBOM("JALVEVIK0021_01_01A", "PN-X", "R1", "R2");
                // R2 is marked as added to the BOM.
                Db.Exec("UPDATE `BOM` SET `Added`=1, `Modified`=1 WHERE `PCB`='JALVEVIK0021_01_01A' AND `Part Reference`='R2'");
                // Set beforehand, so the check below shows that Delete BOM clears it.
                Db.Exec("UPDATE `PCBAssembly` SET `Import OK`=1 WHERE `PCB`='JALVEVIK0021_01_01A'");
                TabPage l_Tab = SelectPCBA("JALVEVIK0021_01_01A");
                Ui.Click("Delete BOM", "Yes");
                // The first answer confirms the deletion; No to the second keeps the added
                // references.
                Ui.Click("Delete BOM", "No");      // the added references stay
                App.Click(l_Tab, "Delete BOM");
                // Only the added R2 is left.
                Assert.Equal("R2", Db.Scalar("SELECT GROUP_CONCAT(`Part Reference`) FROM `BOM` WHERE `PCB`='JALVEVIK0021_01_01A'"));
                // Deleting the BOM clears Import OK.
                Assert.Equal("False", Db.Scalar("SELECT `Import OK` FROM `PCBAssembly` WHERE `PCB`='JALVEVIK0021_01_01A'"));

                Db.Exec("UPDATE `PCBAssembly` SET `Archived`=1 WHERE `PCB`='JALVEVIK0021_01_01A'");
                Ui.Click("Delete BOM", "OK");      // refused: archived
                App.Click(l_Tab, "Delete BOM");
                // The single row left is kept.
                Assert.Equal("1", Db.Scalar("SELECT COUNT(*) FROM `BOM` WHERE `PCB`='JALVEVIK0021_01_01A'"));
                Db.Exec("UPDATE `PCBAssembly` SET `Archived`=0 WHERE `PCB`='JALVEVIK0021_01_01A'");
            });
        }

        [Fact]
        public void ModifiedReferencesExportedAndImportedBack()
        {
            Ui.Run(() =>
            {
                MainForm l_Main = App.Main;
                NewPCBA("JALVEVIK0022_01_01A");
                NewBOM("JALVEVIK0022_01_01A", "PN-X", "R1", "R2");
                // R1 is marked modified with a changed value, a comment and a footprint.
                Db.Exec("UPDATE `BOM` SET `Modified`=1, `Value`='NC', `Comment`='not fitted', `PCB Footprint`='r0603' WHERE `PCB`='JALVEVIK0022_01_01A' AND `Part Reference`='R1'");
                TabPage l_Tab = SelectPCBA("JALVEVIK0022_01_01A");
                App.Click(l_Tab, "View BOM  (DClic)");
                PCBADetails l_BOM = App.Window<PCBADetails>();
                string l_strCsv = Path.Combine(App.RunDir, "modref.csv");
                File.Delete(l_strCsv);
                Ui.FileDialog(l_strCsv);
                Ui.Click("Export Modified Ref.", "OK");
                App.Click(l_BOM, "Export Modified Ref.");
                string[] l_strLines = File.ReadAllLines(l_strCsv);
                // A header line plus the one modified reference.
                Assert.Equal(2, l_strLines.Length);
                Assert.StartsWith("BOM ID;PCB;", l_strLines[0]);
                // Text fields are written in double quotes.
                Assert.Contains("\"not fitted\"", l_strLines[1]);

                // the BOM imported again: the modification is taken back
                Db.Exec("UPDATE `BOM` SET `Modified`=0, `Value`='10k', `Comment`=NULL WHERE `PCB`='JALVEVIK0022_01_01A'");
                Ui.FileDialog(l_strCsv);
                App.Desktop();
                for (int i = 0; i < 2; i++)     // NC against 10k: accepted; the result
                    Ui.Expect(f => f.Text.Contains("Import") || f.Text.Contains("Value") || f.Text.Contains("Warning"), f => Ui.Button(f, Ui.All(f).OfType<Button>().Any(b => b.Text == "Yes") ? "Yes" : "OK").PerformClick());
                App.Click(l_BOM, "Import modified Ref.");
                // The import brings back R1's value, comment and Modified flag.
                Assert.Equal("NC|not fitted|1", Db.Scalar("SELECT CONCAT(`Value`, '|', `Comment`, '|', `Modified`) FROM `BOM` WHERE `PCB`='JALVEVIK0022_01_01A' AND `Part Reference`='R1'"));
                // The report is named after the CSV with "_report" added.
                Assert.Contains("IMPORTED", File.ReadAllText(App.RunDir + "\\modref_report.txt"));
                Assert.Contains("modref_report.txt", App.Desktop("modref_report.txt"));
                App.CloseWindows();
            });
        }

        [Fact]
        public void PlacementExportForTheSM902()
        {
            Ui.Run(() =>
            {
                MainForm l_Main = App.Main;
                NewPCBA("JALVEVIK0023_01_01A");
                NewBOM("JALVEVIK0023_01_01A", "PN-X", "R1", "R2", "R3");
                // R3 is set to not mounted.
                Db.Exec("UPDATE `BOM` SET `Value`='NC' WHERE `PCB`='JALVEVIK0023_01_01A' AND `Part Reference`='R3'");
                string l_strPlace = Path.Combine(App.RunDir, "place.txt");
                // The output folder of an earlier run is removed so the files read below are this
                // run's.
                if (Directory.Exists(Path.Combine(App.RunDir, "sm902")))
                    Directory.Delete(Path.Combine(App.RunDir, "sm902"), true);
                // The placement file has five header lines, then one line per reference: name, X,
                // Y, rotation, side, footprint and a last field.
                File.WriteAllLines(l_strPlace, new[] { "VERSION = 2.0", "UUNITS = MILLIMETERS", "header", "header", "header",
                    "R1! 10.00! 5.00! 90! t! R0603_FP! x", "R2! 20.00! 5.00! 0! m! R0603_FP! x", "R3! 30.00! 5.00! 0! t! R0603_FP! x" });
                TabPage l_Tab = SelectPCBA("JALVEVIK0023_01_01A");
                App.Click(l_Tab, "View BOM  (DClic)");
                PCBADetails l_BOM = App.Window<PCBADetails>();
                Ui.FileDialog(l_strPlace);
                Ui.Click("Placement Export", "OK");
                App.Desktop();      // the log is then handed to the desktop
                App.Click(l_BOM, "Export placement");
                // Output goes to sm902\<board with _01>\<board>\<board>_SM902Place plus a suffix
                // for each file.
                string l_strOut = Path.Combine(App.RunDir, "sm902", "JALVEVIK0023_01\\JALVEVIK0023_01_01A\\JALVEVIK0023_01_01A_SM902Place");
                // R3 is dropped. The side letter t stays t and m becomes b, and the last field is
                // replaced by the PN.
                Assert.Equal(new[] { "R1! 10.00! 5.00! 90!t! R0603_FP! PN-X", "R2! 20.00! 5.00! 0!b! R0603_FP! PN-X" }, File.ReadAllLines(l_strOut + ".txt"));
                // The bottom file holds R2 mirrored: X 20.00 becomes -20.00 and rotation 0 becomes
                // 180.
                Assert.Equal(new[] { "R2!-20.00 ! 5.00!180 !t! R0603_FP! PN-X" }, File.ReadAllLines(l_strOut + "_Bottom.txt"));
                // The one dropped reference, R3, is counted in the log.
                Assert.Contains("1 ref. des. not found in filtered BOM", File.ReadAllText(l_strOut + "_Log.txt"));
                App.CloseWindows();
            });
        }
    }
}
