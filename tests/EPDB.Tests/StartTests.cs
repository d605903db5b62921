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
        private static int Rows(TabPage x_Page) => Ui.All(x_Page).OfType<SmartSqlList>().First().CurrentDataTable.Rows.Count;

        [Fact]
        public void AdministratorOpensTheMainWindowWithItsTabs()
        {
            Ui.Run(() =>
            {
                MainForm l_Main = App.Start();
                TabControl l_Tabs = Ui.All(l_Main).OfType<TabControl>().First();
                Assert.Equal(new[] { "PN", "MPN", "Case", "PCBA", "Admin" }, l_Tabs.TabPages.Cast<TabPage>().Select(p => p.Text));
                Assert.Equal("admin", Global.UserAccess.Username);
                Assert.True(Global.UserAccess.AdminPanel);

                l_Tabs.SelectedIndex = 3;
                Application.DoEvents();
                Assert.Equal(1, Rows(l_Tabs.TabPages[3]));
                Assert.Equal("JALVEVIK0001_01_01A", l_Main.MTabPCBA.GetSelectedValue("PCB"));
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
                Ui.Expect(f => f is LogIn && Ui.All(f).OfType<Label>().Any(l => l.Text == "Wrong user name or password"), f =>
                {
                    Ui.Find<TextBox>(f, "m_TBUsername").Text = "admin";
                    Ui.Find<TextBox>(f, "m_TBPassword").Text = "admin";
                    Ui.Button(f, "Sign in").PerformClick();
                });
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
                Assert.True(l_Main.IsDisposed || !l_Main.Visible);
            });
        }
    }
}
