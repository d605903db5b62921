/*
 * Ties the main form to its child forms and to changes of user rights. The constructor registers
 * EnableGroupBox as the global reset action, so the main form's tabs and group boxes can be
 * refreshed for the current user. InitEvent gives each child form a unique numbered title, records
 * it in the main form's ListForms and hooks its closing to undo that record. ChangeUser closes all
 * child windows, then repeats the login until it succeeds or the user chooses to exit.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Tools;

namespace EPDB_GalbelorPartDataBase
{
    public class MainEventForm
    {
        /// <summary>
        /// Main form instance
        /// </summary>
        private readonly MainForm m_Main;

        /// <summary>
        /// Event class for main form
        /// </summary>
        /// <param name="x_Main">Main form</param>
        public MainEventForm(MainForm x_Main)
        {
            m_Main = x_Main;
            // The action is assigned, not added, so a later MainEventForm would replace this
            // handler.
            Global.ActionOnUserAccessReset = () =>
            {
                EnableGroupBox();
            };
        }

        /// <summary>
        /// Manage all generic events for every type of form
        /// </summary>
        /// <param name="x_Form">Current Form</param>
        public void InitEvent(object x_Form)
        {
            var l_CurrentForm = (Form)x_Form;
            var l_iIndexForm = 1;

            // On close the form is removed from ListForms by its numbered title, along with any
            // entry keyed by an empty title, after GetParams runs again.
            l_CurrentForm.FormClosed += (object sender, FormClosedEventArgs e) =>
            {
                Global.ClosedForm(l_CurrentForm.Name);
                m_Main.GetParams();
                m_Main.ListForms.Remove(l_CurrentForm.Text);
                m_Main.ListForms.Remove("");
            };

            // Looks for the lowest free suffix: with "Parts1" and "Parts2" open, the index climbs
            // to 3 and the new form becomes "Parts3". If only "Parts2" is open, the new form takes
            // "Parts1".
            while (Application.OpenForms.Cast<Form>().Where(x_FormsFound => x_FormsFound.Text == l_CurrentForm.Text + l_iIndexForm).Count() > 0)
            {
                l_iIndexForm++;
            }

            l_CurrentForm.Text += l_iIndexForm;

            Global.NewFormOpened(l_CurrentForm);
            m_Main.ListForms.Add(l_CurrentForm.Text, x_Form);
            // When GetParams fails, the form closes straight after being registered, and its
            // FormClosed handler then removes the entry again.
            if (!m_Main.GetParams())
            {
                l_CurrentForm.Close();
            }
        }

        /// <summary>
        /// Enable or disable button on main form
        /// </summary>
        public void EnableGroupBox()
        {
            // The admin tab is removed without the AdminPanel right. Otherwise it is added back
            // only when it is missing, so it is never inserted twice.
            if (!Global.UserAccess.AdminPanel)
            {
                m_Main.m_tabControl.TabPages.Remove(m_Main.m_TabPageAdmin);
            }

            else if (!m_Main.m_tabControl.TabPages.Contains(m_Main.m_TabPageAdmin))
            {
                m_Main.m_tabControl.TabPages.Add(m_Main.m_TabPageAdmin);
            }

            m_Main.m_GroupBoxUser.Enabled = Global.UserAccess.UserTools;
            m_Main.m_GroupBoxToolsPwd.Enabled = Global.UserAccess.CryptTools;
            m_Main.m_GroupBoxManageTable.Enabled = Global.UserAccess.TableTools;
            
            // Visibility follows the Enabled flags set just above, so tools the user has no right
            // to use disappear rather than show greyed out.
            foreach (var l_GBNotEnabled in m_Main.m_TabPageAdmin.Controls.OfType<GroupBox>().Where(X_GroupBox => !X_GroupBox.Enabled))
            {
                l_GBNotEnabled.Hide();
            }
            foreach (var l_GBEnabled in m_Main.m_TabPageAdmin.Controls.OfType<GroupBox>().Where(X_GroupBox => X_GroupBox.Enabled))
            {
                l_GBEnabled.Show();
            }
            m_Main.ChangeUserName(Global.UserAccess.Username);
        }

        /// <summary>
        /// Close all form that was open
        /// </summary>
        private void CloseAllForm()
        {
            // Walks backwards because each Close removes a form from OpenForms. The index check
            // covers the collection shrinking by more than one during a close. The main form is
            // skipped.
            for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
            {
                if (i < Application.OpenForms.Count && Application.OpenForms[i].GetType() != typeof(MainForm))
                {
                    Application.OpenForms[i].Close();
                }
            }
        }

        /// <summary>
        /// Change the user by closing every form that was opening and ask for a new connection
        /// </summary>
        public void ChangeUser()
        {
            var continuer = false;
            LogIn.ConnectionStatus l_Connection = LogIn.ConnectionStatus.Failed;

            var result = MessageBox.Show(Global.UserAccess.Username + ",do you want to log off ?", "Log off", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            if (result == DialogResult.Yes)
            {
                continuer = true;
                CloseAllForm();
            }

            if (continuer)
            {
                // A failed login shows the dialog again. Abort followed by "No" resets the status
                // to Failed so the login reappears. Abort followed by "Yes" closes the main form,
                // and the loop ends because the status stays Abort.
                while (l_Connection == LogIn.ConnectionStatus.Failed)
                {
                    l_Connection = LogIn.Show(m_Main.DVPELEC);
                
                    switch (l_Connection)
                    {
                        case LogIn.ConnectionStatus.Abort:
                            var result2 = MessageBox.Show("Do you want to exit the application ?", "Exit", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                            if (result2 == DialogResult.Yes)
                            {
                                m_Main.CloseAlert = false;
                                m_Main.Close();
                                break;
                            }

                            else
                            {
                                l_Connection = LogIn.ConnectionStatus.Failed;
                                break;
                            }
                    }
                }

                // User access is reset only when the loop ended on a status other than Abort.
                if (l_Connection != LogIn.ConnectionStatus.Abort)
                {
                    Global.ResetUserAccess(m_Main.DVPELEC);
                }
            }
        }
    }
}
