using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using EPDB_GalbelorPartDataBase;
using Tools;

namespace EPDB.Tests
{
    /// <summary>
    /// The program as its users start it: settings laid by the program's own install script, MainForm created
    /// as Program.Main creates it, the LogIn dialog answered with the administrator's name and password
    /// </summary>
    public static class App
    {
        public static readonly string Root = FindRoot();
        public static readonly string RunDir = Path.Combine(Root, ".run", "test");

        private static MainForm s_Main;

        private static string FindRoot()
        {
            // The search starts from three places, since test runners differ in base and working
            // directory. Each one is walked up to the file system root.
            foreach (string l_strStart in new[] { AppDomain.CurrentDomain.BaseDirectory, typeof(App).Assembly.Location, Directory.GetCurrentDirectory() })
            {
                // GetDirectoryName returns null at the root, which ends the walk.
                for (string l_strDir = l_strStart; !string.IsNullOrEmpty(l_strDir); l_strDir = Path.GetDirectoryName(l_strDir))
                    if (File.Exists(Path.Combine(l_strDir, "EPDB.slnx")))
                        return l_strDir;
            }
            throw new DirectoryNotFoundException("EPDB.slnx not found");
        }

        /// <summary>Settings next to the executable and in the run folder, which becomes the working directory</summary>
        public static void LaySettings()
        {
            // The script receives the executable path and the run folder. Waiting for it means the
            // settings exist before the working directory moves and MainForm reads them.
            var l_Install = Process.Start(new ProcessStartInfo("bash", $"\"{Root}/002_EPDBGalbelorPartDataBase/settings/install.sh\" \"{Application.ExecutablePath}\" \"{RunDir}\"") { UseShellExecute = false });
            l_Install.WaitForExit();
            // The program's relative paths then resolve inside the run folder.
            Directory.SetCurrentDirectory(RunDir);
        }

        /// <summary>Answer the next LogIn dialog</summary>
        public static void AnswerLogIn(string x_strUser, string x_strPassword, string x_strButton = "Sign in")
        {
            Ui.Expect(f => f is LogIn, f =>
            {
                Ui.Find<TextBox>(f, "m_TBUsername").Text = x_strUser;
                Ui.Find<TextBox>(f, "m_TBPassword").Text = x_strPassword;
                Ui.Button(f, x_strButton).PerformClick();
            });
        }

        /// <summary>Start the program and log in (on the UI thread)</summary>
        public static MainForm Start(string x_strUser = "admin", string x_strPassword = "admin")
        {
            LaySettings();
            // The answer is queued before MainForm is built, because the log-in comes up while it
            // is being built.
            AnswerLogIn(x_strUser, x_strPassword);
            MainForm l_Main = new MainForm();
            l_Main.Show();
            Application.DoEvents();
            return l_Main;
        }

        /// <summary>The running program, logged in as the administrator, shared by the job tests (started on the UI thread)</summary>
        public static MainForm Main
        {
            get
            {
                // A test that disposed the shared window gets a fresh one, which is logged in
                // again.
                if (s_Main == null || s_Main.IsDisposed)
                    Ui.Run(() => { s_Main = Start(); });
                CloseWindows();
                // a main window made by another test took the refresh of the rights: it goes back to the shared one
                // (after the test's own connection, which resets the rights when it is first made)
                ManageDataBase l_Db = Db.Admin;
                Global.ActionOnUserAccessReset = () => s_Main.InitEvent.EnableGroupBox();
                Global.ResetUserAccess(s_Main.DVPELEC);
                return s_Main;
            }
        }

        /// <summary>Show a tab of the main window, as a user clicks it</summary>
        public static TabPage Tab(string x_strText)
        {
            TabControl l_Tabs = Ui.All(s_Main).OfType<TabControl>().First();
            TabPage l_Page = l_Tabs.TabPages.Cast<TabPage>().First(p => p.Text == x_strText);
            // Selecting the page and pumping events lets its Enter and selection handlers run as
            // on a real click.
            l_Tabs.SelectedTab = l_Page;
            Application.DoEvents();
            return l_Page;
        }

        /// <summary>Click a button of a tab or a window by its text</summary>
        public static void Click(Control x_Parent, string x_strText)
        {
            Ui.Button(x_Parent, x_strText).PerformClick();
            Application.DoEvents();
        }

        /// <summary>Select the row of a list holding that value, as a user clicks it</summary>
        public static void Select(Control x_Parent, string x_strColumn, string x_strValue)
        {
            // The grid chosen is the first one that has the column and holds the value, not just
            // the first grid.
            DataGridView l_Grid = Ui.All(x_Parent).OfType<DataGridView>().First(g => g.Columns.Contains(x_strColumn)
                && g.Rows.Cast<DataGridViewRow>().Any(r => r.Cells[x_strColumn].Value?.ToString() == x_strValue));
            DataGridViewRow l_Row = l_Grid.Rows.Cast<DataGridViewRow>().First(r => r.Cells[x_strColumn].Value?.ToString() == x_strValue);
            // Setting CurrentCell raises the grid's selection handlers, which is what a click
            // relies on.
            l_Grid.CurrentCell = l_Row.Cells[x_strColumn];
            Application.DoEvents();
        }

        /// <summary>Type in a filter box of a list and press Enter</summary>
        public static void Filter(Control x_Parent, string x_strField, string x_strValue)
        {
            GUI.SmartTextBox l_Box = Ui.All(x_Parent).OfType<GUI.SmartTextBox>().First(b => b.Params.Field == x_strField);
            // Text, then condition, then validation: the same order as typing and pressing Enter.
            l_Box.InputTextBox = x_strValue;
            l_Box.SetCondition();
            l_Box.ActValidated();
            Application.DoEvents();
        }

        /// <summary>Rows shown by the list of a tab or a window</summary>
        public static System.Data.DataTable Rows(Control x_Parent, string x_strColumn = null) => (System.Data.DataTable)Ui.All(x_Parent).OfType<DataGridView>()
            .First(g => x_strColumn == null || g.Columns.Contains(x_strColumn)).DataSource;

        /// <summary>The open window of that type, the last one opened</summary>
        public static T Window<T>() where T : Form => Application.OpenForms.OfType<T>().Last();

        /// <summary>Put a recording xdg-open first in the PATH: returns what the desktop was handed so far, once it holds x_strWaitFor (3 s at most)</summary>
        public static string Desktop(string x_strWaitFor = null)
        {
            string l_strBin = Path.Combine(RunDir, "desktop");
            // The PATH check makes the install happen once per process; the folder is put first so
            // its xdg-open is the one found.
            if (!Environment.GetEnvironmentVariable("PATH").StartsWith(l_strBin))
            {
                Directory.CreateDirectory(l_strBin);
                // Each call appends all its arguments as one line to desktop.log.
                File.WriteAllText(Path.Combine(l_strBin, "xdg-open"), "#!/bin/sh\nprintf '%s\\n' \"$*\" >> \"" + Path.Combine(RunDir, "desktop.log") + "\"\n");
                // The script needs the execute bit to run as xdg-open.
                System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(l_strBin, "xdg-open")).WaitForExit();
                Environment.SetEnvironmentVariable("PATH", l_strBin + ":" + Environment.GetEnvironmentVariable("PATH"));
            }
            string l_strLog = MPNCaseTests.Log("desktop.log");
            // 30 tries of 100 ms make the 3 s limit. With no text to wait for, the log is returned
            // at once.
            for (int i = 0; i < 30 && x_strWaitFor != null && !l_strLog.Contains(x_strWaitFor); i++)
            {
                System.Threading.Thread.Sleep(100);
                l_strLog = MPNCaseTests.Log("desktop.log");
            }
            return l_strLog;
        }

        /// <summary>Close every window but the main one</summary>
        public static void CloseWindows()
        {
            // Newest windows are closed first, so dialogs go before the windows that own them.
            // ToList copies OpenForms because closing changes it.
            foreach (Form l_Form in Application.OpenForms.Cast<Form>().Where(f => !(f is MainForm)).Reverse().ToList())
            {
                // Clearing DataChanged lets the form close as though nothing had been edited.
                if (l_Form is AddInDataBase l_Add)
                    l_Add.DataChanged = false;
                if (!(l_Form is WorkflowValidate))     // Mono validates its hidden filters on closing
                    l_Form.Close();
                // A window is disposed even when Close was skipped.
                l_Form.Dispose();
            }
            Application.DoEvents();
        }
    }
}
