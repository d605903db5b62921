/*
 * Drives the Admin tab of the running program through its own controls, then checks the database
 * after each step. Each test runs its steps inside Ui.Run. Dialogs the program will raise are
 * answered ahead of time with Ui.Expect, Ui.Click, Ui.Input and the file and folder dialog
 * helpers, and only then does App.Click press the button that raises them. The tests share one
 * database and one main form, so several first delete the rows or tables they are about to create,
 * and most end by going back to the PN tab.
 */
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GUI;
using EPDB_GalbelorPartDataBase;
using Tools;
using Xunit;

namespace EPDB.Tests
{
    /// <summary>
    /// Admin tab, change of user
    /// </summary>
    public class AdminTests
    {
        /// <summary>Double-click the "Log as : user" label of the PN tab, as a user changes of user</summary>
        private static void DoubleClickUserLabel()
        {
            // Finds the label by its control name among all controls of the PN tab; First throws
            // if no label of that name is there.
            Label l_Label = Ui.All(App.Tab("PN")).OfType<Label>().First(l => l.Name == "m_lbUserName");
            // OnDoubleClick is protected on Control, so it is reached by reflection. Invoking it
            // with an empty EventArgs runs the handlers attached to the label's DoubleClick event,
            // as a real double-click would.
            typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(l_Label, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// Creates a user with only Select and Insert rights through the Register form, logs in as
        /// that user and checks that the Admin tab is gone. It then logs back in as admin to set
        /// the user's Windows name, compares the crypt tool with the stored hash and deletes the
        /// user.
        /// </summary>
        [Fact]
        public void NewUserWithItsRightsLogsInWithoutTheAdminTab()
        {
            Ui.Run(() =>
            {
                MainForm l_Main = App.Main;
                // Removes an operator user left by an earlier run, so that Register creates it
                // anew and the count checked at the end can reach zero.
                Db.Exec("DELETE FROM `Users` WHERE `Username`='operator'");
                TabPage l_Admin = App.Tab("Admin");
                // These answers are registered before the 'Add user' click at the end of this
                // block, because the Register form and the messages after it come up while that
                // click is handled.
                Ui.Expect(f => f is Register, f =>
                {
                    Ui.Find<TextBox>(f, "m_TBUsername").Text = "operator";
                    Ui.Find<TextBox>(f, "m_TBPassword").Text = "pw";
                    Ui.Find<TextBox>(f, "m_TBPasswordConfirm").Text = "pw";
                    Ui.Button(f, "Sign up").PerformClick();
                });
                Ui.Click("New User", "Yes");
                Ui.Expect(f => f.Text == "User permission", f =>
                {
                    CheckedListBox l_List = Ui.Find<CheckedListBox>(f, "m_CLBItems");
                    for (int i = 0; i < l_List.Items.Count; i++)
                        l_List.SetItemChecked(i, l_List.Items[i].ToString() == "Select" || l_List.Items[i].ToString() == "Insert");
                    Ui.Button(f, "OK").PerformClick();
                });
                Ui.Click("User permission", "OK");
                App.Click(l_Admin, "Add user");
                // The stored password is the hash of the password together with the user name, as
                // CryptPassword computes it from both arguments.
                Assert.Equal(LogIn.CryptPassword("pw", "operator"), Db.Scalar("SELECT `Password` FROM `Users` WHERE `Username`='operator'"));
                // CONCAT_WS joins the three flags in the order Insert, Select, AdminPanel, each
                // turned into True or False by IF.
                Assert.Equal("True|True|False", Db.Scalar("SELECT CONCAT_WS('|', IF(`Insert`, 'True', 'False'), IF(`Select`, 'True', 'False'), IF(`AdminPanel`, 'True', 'False')) FROM `Users` WHERE `Username`='operator'"));

                // log off, a wrong password is asked again, the new user has no Admin tab
                Ui.Click("Log off", "Yes");
                // Two answers are queued for the one log-in flow. The wrong one is used first, so
                // the log-in has to be asked again for the second answer to log in.
                App.AnswerLogIn("operator", "wrong");
                App.AnswerLogIn("operator", "pw");
                DoubleClickUserLabel();
                Assert.Equal("operator", Global.UserAccess.Username);
                // The Admin page is compared by object with the control's TabPages, so this passes
                // only if the page is taken out of the collection, not merely hidden or disabled.
                Assert.DoesNotContain(l_Main.m_TabPageAdmin, l_Main.m_tabControl.TabPages.Cast<TabPage>());
                Assert.Equal("Log as : operator", Ui.All(App.Tab("PN")).OfType<Label>().First(l => l.Name == "m_lbUserName").Text);

                // back to the administrator, who gives the user a Windows name and deletes it
                Ui.Click("Log off", "Yes");
                App.AnswerLogIn("admin", "admin");
                DoubleClickUserLabel();
                Assert.Contains(l_Main.m_TabPageAdmin, l_Main.m_tabControl.TabPages.Cast<TabPage>());
                // The user to modify is named in this Admin tab box before the button is pressed.
                l_Main.m_TBUsernameGBUser.Text = "operator";
                App.Click(App.Tab("Admin"), "Modify user");
                AddInDataBase l_Form = App.Window<AddInDataBase>();
                // Only WindowsName is changed among the Users fields of the form, and the 'Modify'
                // message is answered before Update is pressed.
                l_Form.SetValue("Users", "WindowsName", "op");
                Ui.Click("Modify", "OK");
                App.Click(l_Form, "Update");
                Assert.Equal("op", Db.Scalar("SELECT `WindowsName` FROM `Users` WHERE `Username`='operator'"));
                // Typing a user name and password in the crypt group fills the crypted box with no
                // button pressed. That box must hold the same hash as the one stored for operator
                // at sign-up.
                l_Main.m_TBUsernameGBCrypt.Text = "operator";
                l_Main.m_TBPasswordGBCrypt.Text = "pw";
                Assert.Equal(Db.Scalar("SELECT `Password` FROM `Users` WHERE `Username`='operator'"), l_Main.m_TBPasswordCryptedGBCrypt.Text);
                // The 'Delete user' message is answered before 'Delete users' is pressed, and the
                // count of 0 that follows shows the operator row is gone.
                Ui.Click("Delete user", "OK");
                App.Click(App.Tab("Admin"), "Delete users");
                Assert.Equal("0", Db.Scalar("SELECT COUNT(*) FROM `Users` WHERE `Username`='operator'"));
                App.Tab("PN");      // Mono fails to remove a selected tab, as a later log-in of another user does
            });
        }

        /// <summary>
        /// Runs the Admin tab's bulk buttons on one part number and its one manufacturer part
        /// number and checks the values they write. Each button is pressed after its 'Admin'
        /// confirmation is queued. The test then covers the latest version, the request log and
        /// debug mode.
        /// </summary>
        [Fact]
        public void BulkUpdatesLogAndLatestVersion()
        {
            Ui.Run(() =>
            {
                MainForm l_Main = App.Main;
                PNTests.AddPN("PN-BULK-1", "R0603", "library/capture/r.olb\\R");
                PNTests.Attach("PN-BULK-1", PNTests.NewMPN("BULK-MPN-1", "1"));
                // Statuses are set by hand to values the bulk updates must change: ECAD 2 and
                // Multi-Source 0 on the PN, and Purchasing 1, Quality 3 and a combined status of 1
                // on the MPN.
                Db.Exec("UPDATE `PartNumber` SET `ECAD Status`=2, `Multi-Source Status`=0 WHERE `Part Number`='PN-BULK-1'");
                Db.Exec("UPDATE `MfrPartNumber` SET `Purchasing Status`=1, `Quality Status (1st Level)`=3, `Purchasing & Quality Status`=1 WHERE `Mfr Item No`='BULK-MPN-1'");
                TabPage l_Admin = App.Tab("Admin");
                Ui.Click("Admin", "OK");
                App.Click(l_Admin, "Update All MPN purch. && qual. status");
                // From Purchasing 1 and Quality 3, the combined Purchasing & Quality Status is
                // recomputed as 4.
                Assert.Equal("4", Db.Scalar("SELECT `Purchasing & Quality Status` FROM `MfrPartNumber` WHERE `Mfr Item No`='BULK-MPN-1'"));
                // Quality and the combined status are both put back to 1 before the two PN updates
                // run, so those updates see the MPN in that state.
                Db.Exec("UPDATE `MfrPartNumber` SET `Quality Status (1st Level)`=1, `Purchasing & Quality Status`=1 WHERE `Mfr Item No`='BULK-MPN-1'");
                Ui.Click("Admin", "OK");
                App.Click(l_Admin, "Update All PN ECAD status");
                Ui.Click("Admin", "OK");
                App.Click(l_Admin, "Update All PN Multi-source status");
                // ECAD Status goes from 2 to 1 and Multi-Source Status from 0 to 1.
                Assert.Equal("1|1", Db.Scalar("SELECT CONCAT(`ECAD Status`, '|', `Multi-Source Status`) FROM `PartNumber` WHERE `Part Number`='PN-BULK-1'"));

                // the footprint and alternative symbols of each PN taken from its case, with no case form open
                Db.Exec("UPDATE `PartNumber` SET `PCB_Footprint`='old_fp', `ALT_SYMBOLS`='old' WHERE `Part Number`='PN-BULK-1'");
                Ui.Click("Admin", "OK");
                App.Click(l_Admin, "Update All PN PCB_FootPrint");
                // The footprint comes from the R0603 case as r0603_fp, and the alternative symbols
                // are cleared. IFNULL lets either NULL or an empty string pass as the empty part
                // after the bar.
                Assert.Equal("r0603_fp|", Db.Scalar("SELECT CONCAT(`PCB_Footprint`, '|', IFNULL(`ALT_SYMBOLS`, '')) FROM `PartNumber` WHERE `Part Number`='PN-BULK-1'"));

                // the designer's archived boards left unprotected
                Db.Exec("INSERT INTO `PCBAssembly` (`PCB`, `Designer`, `Archived`, `Protected`) VALUES ('JALVEVIK0014_01_01A', 'admin', 1, 0)");
                // The notification is matched on its title and on text inside it, so a box with
                // the same title but other text is not answered by this handler.
                Ui.Expect(f => f.Text == "Notification PCBA" && Ui.Describe(f).Contains("don't forget to re-protect"), f => Ui.Button(f, "OK").PerformClick());
                Ui.Click("Admin", "OK");
                App.Click(l_Admin, "Show Arch. and unprot. PCBA");
                // The board row is removed once the list has been shown, so it cannot turn up in
                // other tests.
                Db.Exec("DELETE FROM `PCBAssembly` WHERE `PCB`='JALVEVIK0014_01_01A'");

                Db.Exec("UPDATE `DBProperties` SET `LatestVersion`='0.9' WHERE `ID`=0");
                Ui.Click("Update", "OK");
                App.Click(l_Admin, "Set Latest Version");
                // The stored 0.9 is replaced by 1.0.0.0.
                Assert.Equal("1.0.0.0", Db.Scalar("SELECT `LatestVersion` FROM `DBProperties` WHERE `ID`=0"));

                // the log of the requests, as a table
                App.Click(l_Admin, "Log");
                // The log window must hold at least one request row.
                Assert.NotEqual(0, App.Rows(App.Window<TableViewer>()).Rows.Count);
                App.CloseWindows();

                // in debug mode every request is shown in its own details box
                Ui.Click("Admin info", "OK");
                // Each click toggles debug mode, and the button's text follows the state. It is
                // pressed as [False] to switch the mode on and as [True] to switch it off.
                App.Click(l_Admin, "Debug Mode : [False]");
                App.Click(l_Admin, "Log stock");
                // The debug box is looked up right after Log stock, while debug mode is still on.
                // FirstOrDefault gives null if no box is open, which the NotNull check below
                // rejects.
                Form l_Debug = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Debug mode");
                Ui.Click("Admin info", "OK");
                App.Click(l_Admin, "Debug Mode : [True]");
                // Debug mode is switched back off and checked, so the tests that follow do not get
                // a details box for each request.
                Assert.False(Global.DebugMode);
                Assert.NotNull(l_Debug);
                // The request name is searched both in the form's described text and in the items
                // of every list box on it, all joined into one string.
                Assert.Contains("LogStock", Ui.Describe(l_Debug) + string.Join(" ", Ui.All(l_Debug).OfType<ListBox>().SelectMany(l => l.Items.Cast<object>())));
                App.CloseWindows();
                App.Tab("PN");
            });
        }

        /// <summary>
        /// Presses four tool buttons of the PN tab and checks in the desktop log that each one
        /// handed its document or program path to the desktop.
        /// </summary>
        [Fact]
        public void ToolButtonsHandTheirDocumentsToTheDesktop()
        {
            Ui.Run(() =>
            {
                MainForm l_Main = App.Main;
                // App.Desktop() is called once before the clicks, and App.Desktop with a name
                // afterwards returns the text searched below.
                App.Desktop();
                TabPage l_Tab = App.Tab("PN");
                foreach (string l_strButton in new[] { "PCB Tools", "User Guide", "Versions...", "Bug Report..." })
                    App.Click(l_Tab, l_strButton);
                string l_strLog = App.Desktop("Bug report");
                // Each path is only checked to appear somewhere in the log, not in order.
                foreach (string l_strPath in new[] { "docs/PCB tools", "docs/User guide", "net48/EPDB.exe", "docs/Bug report" })
                    Assert.Contains(l_strPath, l_strLog);
            });
        }

        /// <summary>
        /// Exports one table to an SQL file, rewrites the file so its data spans two INSERT
        /// statements, changes a row and imports the file back. It then checks that the row is
        /// restored and that no row is doubled.
        /// </summary>
        [Fact]
        public void TableExportedToSqlAndImportedBack()
        {
            Ui.Run(() =>
            {
                MainForm l_Main = App.Main;
                string l_strFolder = System.IO.Path.Combine(App.RunDir, "backup");
                System.IO.Directory.CreateDirectory(l_strFolder);
                string l_strFile = l_strFolder + "\\DVPELEC.sql";     // the folder joined with a backslash: one file name here
                // The old file is deleted so the read below sees only what this export wrote.
                System.IO.File.Delete(l_strFile);
                TabPage l_Admin = App.Tab("Admin");
                Ui.Expect(f => f.Text == "Tables", f =>
                {
                    CheckedListBox l_List = Ui.Find<CheckedListBox>(f, "m_CLBItems");
                    for (int i = 0; i < l_List.Items.Count; i++)       // all are checked at first
                        l_List.SetItemChecked(i, l_List.Items[i].ToString() == "Manufacturer");
                    Ui.Button(f, "OK").PerformClick();
                });
                Ui.FolderDialog(l_strFolder);
                Ui.Click("Export database", "OK");
                App.Click(l_Admin, "Export tables");
                string l_strSql = System.IO.File.ReadAllText(l_strFile);
                Assert.Contains("Assembly House", l_strSql);
                Assert.DoesNotContain("INSERT INTO `PartNumber`", l_strSql);

                // as the exporter writes a table too large for one statement: the data in two INSERT
                System.IO.File.WriteAllText(l_strFile, l_strSql.Replace("),(2,", ");\nINSERT INTO `Manufacturer`(`ID`,`MFG Name`) VALUES(2,"));
                // Row 1 is changed so the import has to overwrite it. The checks below then find
                // its exported name again and row 2 present exactly once.
                Db.Exec("UPDATE `Manufacturer` SET `MFG Name`='Changed' WHERE `ID`=1");
                Ui.FileDialog(l_strFile);
                Ui.Click("Import file", "Yes");
                Ui.Click("Import database", "OK");
                App.Click(l_Admin, "Import table");
                Assert.Equal("Assembly House", Db.Scalar("SELECT `MFG Name` FROM `Manufacturer` WHERE `ID`=1"));
                Assert.Equal("1", Db.Scalar("SELECT COUNT(*) FROM `Manufacturer` WHERE `ID`=2"));
                App.Tab("PN");
            });
        }

        /// <summary>Answer the next list message with that item</summary>
        private static void Choose(string x_strTitle, string x_strItem)
        {
            // Registers a handler for the next form with that title. The handler selects the item
            // in the form's list box, which must hold an equal item for the selection to take,
            // then presses OK.
            Ui.Expect(f => f.Text == x_strTitle, f =>
            {
                Ui.Find<ListBox>(f, "m_LBItems").SelectedItem = x_strItem;
                Ui.Button(f, "OK").PerformClick();
            });
        }

        /// <summary>
        /// Builds a table with two fields through the Admin dialogs, reads it back, adds a row and
        /// a foreign key, shows its views and drops it. The test ends by handing phpMyAdmin to the
        /// desktop.
        /// </summary>
        [Fact]
        public void TableToolsAddAFieldedTableViewAndDeleteIt()
        {
            Ui.Run(() =>
            {
                MainForm l_Main = App.Main;
                // Drops a Scratch table left by an earlier run, so Add table creates it from
                // nothing.
                Db.Exec("DROP TABLE IF EXISTS `Scratch`");
                TabPage l_Admin = App.Tab("Admin");
                // Answers are queued in the order the program asks for them: table name, field
                // type, length, field name, default, whether NULL is allowed, then the
                // confirmations.
                Ui.Input("Add Table", "Scratch");
                Choose("MySqlType", "VARCHAR");
                Ui.Input("Create a new field", "20");
                Ui.Input("Create a new field", "Note");
                Ui.Input("Create a new field", "none");
                Ui.Click("New field", "Yes");      // NULL allowed
                Ui.Click("new Field", "Yes");
                Ui.Click("Add table", "OK");
                App.Click(l_Admin, "Add table");
                Assert.Equal("Scratch", l_Main.m_TBTableGBTable.Text);
                // The quotes are removed so the check holds whether the server reports the default
                // quoted or bare.
                Assert.Equal("varchar(20)|YES|none", Db.Scalar("SELECT CONCAT_WS('|', COLUMN_TYPE, IS_NULLABLE, COLUMN_DEFAULT) FROM information_schema.COLUMNS WHERE TABLE_SCHEMA='DVPELEC' AND TABLE_NAME='Scratch' AND COLUMN_NAME='Note'").Replace("'", ""));

                Choose("MySqlType", "INT");
                Ui.Input("Create a new field", "Count");
                Ui.Input("Create a new field", "0");
                // Answering No here gives a column that is NOT NULL, read back as NO, where Yes
                // gave YES for Note.
                Ui.Click("New field", "No");
                Ui.Click("new Field", "Yes");
                Ui.Click("Add field", "OK");
                App.Click(l_Admin, "New field");
                Assert.Equal("int(11)|NO", Db.Scalar("SELECT CONCAT_WS('|', COLUMN_TYPE, IS_NULLABLE) FROM information_schema.COLUMNS WHERE TABLE_SCHEMA='DVPELEC' AND TABLE_NAME='Scratch' AND COLUMN_NAME='Count'"));

                // The table box is first set to another name, so the assert shows that Get table
                // wrote Scratch into it from the list choice.
                l_Main.m_TBTableGBTable.Text = "Table";
                Choose("Tables", "Scratch");
                App.Click(l_Admin, "Get table");
                Assert.Equal("Scratch", l_Main.m_TBTableGBTable.Text);
                App.Click(l_Admin, "Get columns info");
                // The columns come back in the order they were added, Note then Count.
                Assert.Equal(new[] { "Note", "Count" }, App.Rows(App.Window<TableViewer>()).AsEnumerable().Select(r => r["Field"].ToString()));
                App.CloseWindows();

                App.Click(l_Admin, "Add in table");
                AddInDataBase l_Form = App.Window<AddInDataBase>();
                l_Form.SetValue("Scratch", "Note", "first");
                l_Form.SetValue("Scratch", "Count", "1");
                Ui.Click("New", "OK");
                App.Click(l_Form, "Add");
                Assert.Equal("1", Db.Scalar("SELECT `Count` FROM `Scratch` WHERE `Note`='first'"));
                // a relation from Count to the conditionings
                Choose("Fields", "Count");
                Choose("Tables", "Conditioning");
                Choose("Fields", "ID");
                Ui.Click("New relation", "Yes");
                Ui.Click("New relation", "OK");
                App.Click(l_Admin, "Create relation");
                Assert.Equal("Conditioning", Db.Scalar("SELECT REFERENCED_TABLE_NAME FROM information_schema.KEY_COLUMN_USAGE WHERE TABLE_SCHEMA='DVPELEC' AND TABLE_NAME='Scratch' AND COLUMN_NAME='Count' AND REFERENCED_TABLE_NAME IS NOT NULL"));
                App.Click(l_Admin, "Get columns relations");
                Assert.NotEqual(0, App.Rows(App.Window<TableViewer>()).Rows.Count);
                App.CloseWindows();
                App.Click(l_Admin, "Table View");
                // Table View shows the row added above, read from the first row's Note.
                Assert.Equal("first", App.Rows(App.Window<TableViewer>()).Rows[0]["Note"]);
                App.CloseWindows();

                Ui.Click("Delete table", "Yes");
                Ui.Click("Delete Table", "OK");
                // The table is gone when information_schema has no row for it.
                App.Click(l_Admin, "Delete table");
                Assert.Equal("0", Db.Scalar("SELECT COUNT(*) FROM information_schema.TABLES WHERE TABLE_SCHEMA='DVPELEC' AND TABLE_NAME='Scratch'"));

                // phpMyAdmin is handed to the desktop, its log-in shown in the program's own box
                App.Desktop();
                Ui.Click("LogIn", "OK");
                App.Click(l_Admin, "PhpMyAdmin");
                App.Tab("PN");
                // Only the path part of the handed-over address is checked.
                Assert.Contains("/phpMyAdmin/index.php", App.Desktop("phpMyAdmin"));
            });
        }
    }
}
