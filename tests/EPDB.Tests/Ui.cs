/*
 * Runs all WinForms work of the tests on one background STA thread fed by a blocking queue, and
 * answers the modal dialogs that work opens. Tests queue expected answers with Expect or its
 * helpers before a step, then Run hands the step to the thread and waits. While a dialog's modal
 * loop runs, a timer on that thread looks at the last visible modal form every 100 ms. It answers
 * the form with the first queued answer if that answer matches; if not, it closes the form and
 * records it as unexpected. When the step ends, Run turns a thrown exception, unexpected dialogs
 * or leftover answers into a failure and clears both lists; Db sends its queries through Run.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Tools;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace EPDB.Tests
{
    /// <summary>
    /// Runs every WinForms step of the tests on one UI thread, and answers the dialogs the program opens
    /// the way a user would: a timer finds the open dialog, fills it and clicks.
    /// </summary>
    public static class Ui
    {
        /// <summary>
        /// Steps waiting for the UI thread; its loop takes them one at a time, in the order they
        /// were added.
        /// </summary>
        private static readonly BlockingCollection<Action> s_Queue = new BlockingCollection<Action>();
        /// <summary>
        /// Expected dialogs and their answers, in order; only the first entry is ever tried, and
        /// Run empties the list after each step. Run also uses it as the lock while it reads and
        /// clears Unexpected.
        /// </summary>
        private static readonly List<Tuple<Func<Form, bool>, Action<Form>>> s_Answers = new List<Tuple<Func<Form, bool>, Action<Form>>>();
        private static System.Windows.Forms.Timer s_Timer;
        private static Thread s_Thread;

        static Ui()
        {
            // The thread creates the timer and then blocks on the queue for the rest of the run.
            // The timer is a WinForms timer, so its ticks are handled only while this thread pumps
            // messages, that is while a queued step shows a modal dialog; AnswerDialogs therefore
            // runs between the dialog's own events.
            var l_Thread = s_Thread = new Thread(() =>
            {
                s_Timer = new System.Windows.Forms.Timer { Interval = 100 };
                s_Timer.Tick += (s, e) => AnswerDialogs();
                s_Timer.Start();
                foreach (Action l_Action in s_Queue.GetConsumingEnumerable())
                    l_Action();
            });
            // STA is required for WinForms controls and the common dialogs; as a background thread
            // it lets the process exit while the loop is still waiting.
            l_Thread.SetApartmentState(ApartmentState.STA);
            l_Thread.IsBackground = true;
            l_Thread.Start();
        }

        /// <summary>Run on the UI thread and wait for the end, exceptions passed on</summary>
        public static void Run(Action x_Action)
        {
            // A step that calls Run again from the UI thread, such as Db.Query inside a step, runs
            // inline; queuing it would wait forever on the thread that has to run it.
            if (Thread.CurrentThread == s_Thread)
            {
                x_Action();
                return;
            }
            Exception l_Error = null;
            using (var l_Done = new ManualResetEventSlim())
            {
                // Exceptions are caught on the UI thread and thrown again on the caller's thread
                // after the wait.
                s_Queue.Add(() =>
                {
                    try { x_Action(); }
                    catch (Exception e) { l_Error = e; try { App.CloseWindows(); } catch { } }   // a failed step leaves no window to the next one
                    finally { l_Done.Set(); }
                });
                // After 90 s the caller stops waiting and reports the unexpected dialogs and the
                // open windows; the step itself may still be running.
                if (!l_Done.Wait(TimeSpan.FromSeconds(90)))
                    throw new TimeoutException("UI step did not end: " + string.Join(" / ", Unexpected) + " open: "
                        + string.Join(" / ", Application.OpenForms.Cast<Form>().Select(f => f.Text)));
            }
            // Both lists are cleared whatever happened, so nothing is carried into the next step.
            // An earlier error keeps priority, then unexpected dialogs, then unused answers: two
            // Expect calls with only one dialog shown give 1 expected dialog(s) never shown.
            lock (s_Answers)
            {
                if (l_Error == null && Unexpected.Count > 0)
                    l_Error = new InvalidOperationException("unexpected dialog: " + string.Join(" / ", Unexpected));
                Unexpected.Clear();
                int l_iLeft = s_Answers.Count;
                s_Answers.Clear();
                if (l_Error == null && l_iLeft > 0)
                    l_Error = new InvalidOperationException(l_iLeft + " expected dialog(s) never shown");
            }
            // The caught exception is kept as InnerException.
            if (l_Error != null)
                throw new Exception("UI step failed: " + l_Error.Message, l_Error);
        }

        public static T Run<T>(Func<T> x_Func)
        {
            // The result is carried out by the closure; on failure or timeout Run throws, so the
            // default value is never returned.
            T l_Result = default(T);
            Run(() => { l_Result = x_Func(); });
            return l_Result;
        }

        /// <summary>Answer the next dialog matching, in the order given</summary>
        public static void Expect(Func<Form, bool> x_Match, Action<Form> x_Answer)
        {
            lock (s_Answers) s_Answers.Add(Tuple.Create(x_Match, x_Answer));
        }

        /// <summary>Answer the next dialog of that title (a MessageBox or a custom message) with the button of that text</summary>
        public static void Click(string x_strTitle, string x_strButton)
        {
            // The title is matched with Contains, so part of it is enough; the button text is
            // compared with & markers removed.
            Expect(f => f.Text.Contains(x_strTitle), f => Button(f, x_strButton).PerformClick());
        }

        /// <summary>Dialogs shown that no test expected: closed, and the step fails</summary>
        public static readonly List<string> Unexpected = new List<string>();

        /// <summary>
        /// s_Answered holds the last answered form, so later ticks do not answer it again before it
        /// has closed; s_Waiting and s_WaitingSince time how long the current unanswered dialog has
        /// stayed open.
        /// </summary>
        private static Form s_Waiting;
        private static Form s_Answered;
        private static DateTime s_WaitingSince;

        private static void AnswerDialogs()
        {
            Tuple<Func<Form, bool>, Action<Form>> l_Next;
            lock (s_Answers) l_Next = s_Answers.FirstOrDefault();
            // The last visible modal form in OpenForms is treated as the one in front; a dialog
            // opened from another dialog comes after it in that list.
            Form l_Form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal);
            if (l_Form == null || l_Form == s_Answered)
                return;
            // Only the head of the list is checked, so answers are given in the order Expect was
            // called; a dialog that matches a later answer waits.
            if (l_Next != null && l_Next.Item1(l_Form))
            {
                lock (s_Answers) s_Answers.Remove(l_Next);
                s_Answered = l_Form;
                try
                {
                    l_Next.Item2(l_Form);
                }
                catch (Exception e)
                {
                    // A failing answer is noted and the dialog is closed, so its modal loop
                    // returns and Run can report the failure.
                    Unexpected.Add("answer failed on " + Describe(l_Form) + ": " + e.Message);
                    l_Form.Close();
                }
                return;
            }
            // The clock restarts each time a different dialog comes to the front.
            if (l_Form != s_Waiting)
            {
                s_Waiting = l_Form;
                s_WaitingSince = DateTime.Now;
            }
            // a dialog that no test expects: noted, closed, and the step fails
            if (l_Next == null || DateTime.Now - s_WaitingSince > TimeSpan.FromSeconds(3))
            {
                // With no answer queued, the dialog is closed on the first tick; with a queued
                // answer that does not match, it is closed after 3 s. Example: an Expect for Save
                // is queued and a warning box appears; the box stays open for 3 s, then is closed
                // and listed.
                Unexpected.Add(Describe(l_Form));
                // A refusing button, Cancel or No, is preferred, then OK, and the form is closed
                // if it has none of them; these texts are compared exactly, & included.
                Button l_Cancel = All(l_Form).OfType<Button>().FirstOrDefault(b => b.Text == "Cancel" || b.Text == "No") ?? All(l_Form).OfType<Button>().FirstOrDefault(b => b.Text == "OK");
                if (l_Cancel != null)
                    l_Cancel.PerformClick();
                else
                    l_Form.Close();
            }
        }

        /// <summary>
        /// Builds the title, then the text that Mono's MessageBox keeps in its private field when
        /// the form has that field, then the text of every label and text box; a form without the
        /// field adds nothing for it.
        /// </summary>
        public static string Describe(Form x_Form)
        {
            // Mono's MessageBox draws its text, kept in a field
            object l_Text = x_Form.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)?.GetValue(x_Form);
            return x_Form.Text + ": " + l_Text + string.Join(" ", All(x_Form).Where(c => c is Label || c is TextBox).Select(c => c.Text));
        }

        /// <summary>
        /// Walks depth-first, each control before its children, so every nested control of a form
        /// is reached.
        /// </summary>
        public static IEnumerable<Control> All(Control x_Parent)
        {
            foreach (Control c in x_Parent.Controls)
            {
                yield return c;
                foreach (Control cc in All(c))
                    yield return cc;
            }
        }

        public static T Find<T>(Control x_Parent, string x_strName) where T : Control
        {
            // First throws when no control of that type has the name.
            return All(x_Parent).OfType<T>().First(c => c.Name == x_strName);
        }

        public static Button Button(Control x_Parent, string x_strText)
        {
            // & mnemonic markers are removed on both sides, so E&xit matches Exit; the exception
            // lists the buttons that are present.
            return All(x_Parent).OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == x_strText.Replace("&", ""))
                ?? throw new InvalidOperationException("no button '" + x_strText + "' in " + x_Parent.Text + ": " + string.Join(", ", All(x_Parent).OfType<Button>().Select(b => b.Text)));
        }

        /// <summary>Answer the next file dialog (open or save) with a file path</summary>
        public static void FileDialog(string x_strPath)
        {
            // Matches the form by its type name. The file name box is the ComboBox of exactly that
            // type, not a subclass, in DropDown style, and the confirm button is Save or Open.
            Expect(f => f.GetType().FullName.Contains("CommonDialog"), f =>
            {
                ComboBox l_Name = All(f).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
                l_Name.Text = x_strPath;
                All(f).OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
            });
        }

        /// <summary>Answer the next folder dialog with that folder (Mono's dialog form reaches its FolderBrowserDialog through its tree)</summary>
        public static void FolderDialog(string x_strPath)
        {
            Expect(f => All(f).Any(c => c.GetType().Name == "FolderBrowserTreeView"), f =>
            {
                Control l_Tree = All(f).First(c => c.GetType().Name == "FolderBrowserTreeView");
                // The path is set on the FolderBrowserDialog itself, read from the tree's private
                // parentDialog field, rather than by walking the tree.
                var l_Dialog = (FolderBrowserDialog)l_Tree.GetType().GetField("parentDialog", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(l_Tree);
                l_Dialog.SelectedPath = x_strPath;
                All(f).OfType<Button>().First(b => b.Text == "OK").PerformClick();
            });
        }

        /// <summary>Answer an InputMessage with a value</summary>
        public static void Input(string x_strTitle, string x_strValue)
        {
            Expect(f => f.Text == x_strTitle, f =>
            {
                // InputMessage holds either a text box or a numeric box; the numeric value goes
                // through decimal.Parse, so it is read with the current culture.
                Control l_Input = All(f).First(c => c.Name == "m_TBInput" || c.Name == "m_NUDInput");
                if (l_Input is NumericUpDown l_Num) l_Num.Value = decimal.Parse(x_strValue); else l_Input.Text = x_strValue;
                Button(f, "OK").PerformClick();
            });
        }
    }

    /// <summary>
    /// The private MariaDB that the test script starts (the same as the program's), seen as the program sees it
    /// </summary>
    public static class Db
    {
        /// <summary>
        /// Each read returns a new LogInDataBase.
        /// </summary>
        public static LogInDataBase LogIn => new LogInDataBase { Server = "127.0.0.1", Port = "3307", Database = "DVPELEC", User = "DVPELECADMIN", Password = "epdb-local" };

        private static ManageDataBase s_DataBase;

        /// <summary>A connection with the administrator's rights, as after the log in</summary>
        public static ManageDataBase Admin
        {
            get
            {
                // The connection is created on first use; global state, log and workflow are then
                // set up against it in this order, and later reads reuse it.
                if (s_DataBase == null)
                {
                    s_DataBase = new ManageDataBase(LogIn);
                    Global.ResetUserAccess(null);
                    Global.InitGlobalObject(s_DataBase, true);
                    ManageLog.InitDataBase(s_DataBase);
                    ManageWorkflow.Init(s_DataBase);
                }
                return s_DataBase;
            }
        }

        /// <summary>
        /// Each call goes through Ui.Run, so database work shares the UI thread with the program's
        /// own calls; ForceRead and ForceWrite choose the access mode.
        /// </summary>
        public static System.Data.DataTable Query(string x_strSql) => Ui.Run(() => Admin.SendRequest(x_strSql, ManageDataBase.Access.ForceRead));

        public static string Scalar(string x_strSql)
        {
            var l_Table = Query(x_strSql);
            // Returns null when there is no row; a database NULL comes back as an empty string
            // through DBNull.ToString.
            return l_Table.Rows.Count == 0 ? null : l_Table.Rows[0][0].ToString();
        }

        public static void Exec(string x_strSql) => Ui.Run(() => { Admin.SendRequest(x_strSql, ManageDataBase.Access.ForceWrite); });
    }
}
