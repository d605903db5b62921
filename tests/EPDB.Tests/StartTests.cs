using System.Data;
using System.Linq;
using System.Windows.Forms;
using EPDB_GalbelorPartDataBase;
using GUI;
using Tools;
using Xunit;

namespace EPDB.Tests
{
    /// <summary>
    /// Start: the database, the settings, the log in and the main window with its tabs
    /// </summary>
    public class StartTests
    {
        /// <summary>
        /// The administrator is logged in, and the main window is checked for its tabs, the PCBA
        /// list and the PN list.
        /// </summary>
        [Fact]
        public void AdministratorOpensTheMainWindowWithItsTabs()
        {
            Ui.Run(() =>
            {
                MainForm l_Main = App.Start();
                TabControl l_Tabs = Ui.All(l_Main).OfType<TabControl>().First();
                // This order matters, because the tabs are taken by index below: 0 is PN and 3 is
                // PCBA.
                Assert.Equal(new[] { "PN", "MPN", "Case", "PCBA", "Admin" }, l_Tabs.TabPages.Cast<TabPage>().Select(p => p.Text));
                Assert.Equal("admin", Global.UserAccess.Username);
                Assert.True(Global.UserAccess.AdminPanel);

                // Selecting the PCBA tab and then running the pending messages lets the
                // selection's events be handled before its rows are read.
                l_Tabs.SelectedIndex = 3;
                Application.DoEvents();
                Assert.Contains(App.Rows(l_Tabs.TabPages[3]).AsEnumerable(), r => r["PCB"].ToString() == "JALVEVIK0001_01_01A");
                Assert.All(App.Rows(l_Tabs.TabPages[3]).AsEnumerable(), r => Assert.Equal("admin", r["Designer"]));
                Assert.Equal(int.Parse(Db.Scalar("SELECT COUNT(*) FROM `PartNumber`")), App.Rows(l_Tabs.TabPages[0]).Rows.Count);
                // The answer to the exit box is set before Close, which raises it.
                Ui.Click("Main exit", "OK");
                l_Main.Close();
                Assert.True(l_Main.IsDisposed);
            });
        }

        [Fact]
        public void WrongPasswordIsRefusedAndAskedAgain()
        {
            Ui.Run(() =>
            {
                App.LaySettings();
                App.AnswerLogIn("admin", "wrong");
                // The refusal is expected before the main window is built. Its answer types the
                // right password, so the log in is asked again and then passes.
                Ui.Expect(f => f is LogIn && Ui.All(f).OfType<Label>().Any(l => l.Text == "Wrong user name or password"), f =>
                {
                    Ui.Find<TextBox>(f, "m_TBUsername").Text = "admin";
                    Ui.Find<TextBox>(f, "m_TBPassword").Text = "admin";
                    Ui.Button(f, "Sign in").PerformClick();
                });
                // The log in is shown while the main window is built. The user name is checked
                // once the form exists.
                MainForm l_Main = new MainForm();
                Assert.Equal("admin", Global.UserAccess.Username);
                l_Main.Dispose();
            });
        }

        [Fact]
        public void CancelClosesTheProgram()
        {
            Ui.Run(() =>
            {
                App.LaySettings();
                App.AnswerLogIn("admin", "", "Cancel");
                MainForm l_Main = new MainForm();
                l_Main.Show();
                Application.DoEvents();
                // The program may either dispose the window or leave it hidden; both count as
                // closed.
                Assert.True(l_Main.IsDisposed || !l_Main.Visible);
            });
        }
    }
}
