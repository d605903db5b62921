/*
 * Drives the WorkflowValidate window, opened from the PN tab, as a user would in one UI step, and
 * checks the status, user and log rows the database then holds. A PN, a case and an MPN are
 * created first, then each is validated through the Validate helper in its own mode. The librarian
 * box, set once for the window, decides whether validation gives status 2 or 6.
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
    /// Workflow validation: parts moved to a workflow status from the WorkflowValidate window, and their logs
    /// </summary>
    public class WorkflowTests
    {
        /// <summary>
        /// Checks the mode radio by its text, refreshes the list, selects the row whose column
        /// holds the reference and clicks the validate button; the mode is chosen before Refresh,
        /// and the row is selected after it.
        /// </summary>
        private static void Validate(WorkflowValidate x_Window, string x_strMode, string x_strColumn, string x_strRef)
        {
            Ui.All(x_Window).OfType<RadioButton>().First(r => r.Text == x_strMode).Checked = true;
            App.Click(x_Window, "Refresh");
            App.Select(x_Window, x_strColumn, x_strRef);
            Ui.Find<Button>(x_Window, "m_btnValidate").PerformClick();
        }

        [Fact]
        public void PartsAreValidatedAndTheirLogsShown()
        {
            Ui.Run(() =>
            {
                MainForm l_Main = App.Main;
                PNTests.AddPN("PN-WF-1");
                MPNCaseTests.AddCase("CASE-WF");
                string l_strMPN = PNTests.NewMPN("MPN-WF-1");
                // The MPN row gets admin as its workflow user directly in the database before the
                // window opens.
                Db.Exec($"UPDATE `MfrPartNumber` SET `WorkflowUser`='admin' WHERE `ID`={l_strMPN}");
                App.Click(App.Tab("PN"), "Workflow...");
                WorkflowValidate l_Window = App.Window<WorkflowValidate>();

                // a librarian validates (status 2); the others ask for a check (status 6)
                CheckBox l_Librarian = Ui.All(l_Window).OfType<CheckBox>().First(c => c.Enabled && c.Name.Contains("Librarian"));
                // The button text follows the librarian box: To Be Verified when unchecked,
                // Validate when checked.
                Assert.Equal("To Be Verified", Ui.Find<Button>(l_Window, "m_btnValidate").Text);
                l_Librarian.Checked = true;
                Assert.Equal("Validate", Ui.Find<Button>(l_Window, "m_btnValidate").Text);

                Validate(l_Window, "PN", "Part Number", "PN-WF-1");
                // Validation moves the PN from status 1 to 2, keeps admin as its user and writes
                // exactly one LogWorkflow row for that move.
                Assert.Equal("2|admin", Db.Scalar("SELECT CONCAT(`WorkflowStatus`, '|', `WorkflowUser`) FROM `PartNumber` WHERE `Part Number`='PN-WF-1'"));
                Assert.Equal("1", Db.Scalar("SELECT COUNT(*) FROM `LogWorkflow` WHERE `Type`='PN' AND `Reference`='PN-WF-1' AND `PreviousStatus`=1 AND `NextStatus`=2"));

                App.Select(l_Window, "Part Number", "PN-WF-1");
                App.Click(l_Window, "Workflow Log");
                // The Workflow Log viewer must list exactly two rows for this part, with
                // NextStatus 1 and 2.
                Assert.Equal(new[] { "1", "2" }, App.Rows(App.Window<GUI.TableViewer>(), "NextStatus").AsEnumerable().Select(r => r["NextStatus"].ToString()).OrderBy(x => x));
                App.Select(l_Window, "Part Number", "PN-WF-1");
                App.Click(l_Window, "Part Log");
                // Part Log must hold an action that ends with the reference in brackets.
                Assert.Contains(App.Rows(App.Window<GUI.TableViewer>(), "Action").AsEnumerable(), r => r["Action"].ToString().EndsWith("[PN-WF-1]"));

                // MPN rows are picked by ID and cases by name; each must reach status 2, and the
                // case's move must also be logged.
                Validate(l_Window, "MPN", "ID", l_strMPN);
                Assert.Equal("2", Db.Scalar($"SELECT `WorkflowStatus` FROM `MfrPartNumber` WHERE `ID`={l_strMPN}"));
                Validate(l_Window, "Case", "Case", "CASE-WF");
                Assert.Equal("2", Db.Scalar("SELECT `WorkflowStatus` FROM `Case` WHERE `Case`='CASE-WF'"));
                Assert.Equal("1", Db.Scalar("SELECT COUNT(*) FROM `LogWorkflow` WHERE `Type`='Case' AND `Reference`='CASE-WF' AND `NextStatus`=2"));

                // not a librarian: To Be Verified
                l_Librarian.Checked = false;
                PNTests.AddPN("PN-WF-2");
                Validate(l_Window, "PN", "Part Number", "PN-WF-2");
                // With the librarian box unchecked, the same action sets status 6.
                Assert.Equal("6", Db.Scalar("SELECT `WorkflowStatus` FROM `PartNumber` WHERE `Part Number`='PN-WF-2'"));
            });
        }
    }
}
