/*
 * A sign-up dialog built on LogIn: it adds a password confirmation box, renames the sign-in button
 * "Sign up" and inserts a row into Users when the name is free and both passwords match. The
 * static Show opens it modally and maps the outcome: OK with a created user gives Sucess, OK
 * without one gives Failed, anything else gives Abort. DefaultUserName and m_strInitErrorMessage
 * are static, so each new dialog starts with the username and message left when the last one
 * closed.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Linq.Expressions;

using Tools;

namespace EPDB_GalbelorPartDataBase
{
    public class Register : LogIn
    {
        // utils
        public enum RegisterState
        {
            Sucess = 0,
            Failed,
            Abort
        }

        // component
        private TextBox m_TBPasswordConfirm;
        private Label m_lbPasswordConfirm;
        private System.ComponentModel.IContainer components = null;

        #region var
        private static string DefaultUserName = "New User";
        private static string m_strInitErrorMessage = "";

        private string strPassword => m_TBPassword.Text;
        public static string LastUserName => DefaultUserName;
        private bool m_bUserCreated = false;
        #endregion

        /// <summary>
        /// Private, so instances are only made through the static Show.
        /// </summary>
        private Register(ManageDataBase x_ConnectedDataBase)
        {
            m_ConnectedDatabase = x_ConnectedDataBase;

            InitializeComponent();

            m_lbInfo.Text = m_strInitErrorMessage;
            m_btnSignIn.Text = "Sign up";

            //valeur par defaut
            m_TBUsername.Text = LastUserName;

            // evenement
            m_TBUsername.Validated += ((object sender, EventArgs e) => { CheckUser(); });
            m_TBPasswordConfirm.Validated += ((object sender, EventArgs e) => { CheckPassword(); });
            m_btnSignIn.Click += ((object sender, EventArgs e) => { CreateUser(); });

            // Saves the message and username into the statics that the next dialog's constructor
            // reads.
            FormClosed += ((object sender, FormClosedEventArgs e) =>
            {
                m_strInitErrorMessage = m_lbInfo.Text;
                DefaultUserName = m_TBUsername.Text;
            });

            // evenement assigne a des composants parents
            InitEventTextBoxEnter();
        }

        private void InitEventTextBoxEnter()
        {
            // Only text boxes that are direct children of the form are wired: entering selects all
            // text, and Return moves focus to the next tab stop, wrapping past the last control.
            foreach (TextBox x_TextBox in Controls.OfType<TextBox>())
            {
                x_TextBox.Enter += ((object sender, EventArgs e) => { x_TextBox.SelectAll(); });

                x_TextBox.KeyDown += ((object sender, KeyEventArgs x_Keys) =>
                {
                    if (x_Keys.KeyData == Keys.Return)
                        SelectNextControl(x_TextBox, true, true, true, true);
                });
            }
        }

        // methods
        private bool CheckUser()
        {
            // Counts Users rows whose Username equals m_strUserName and reads the first cell as an
            // integer; only a count of exactly 1 counts as taken.
            bool bUserAlreadyExist = Utils.StringToInt(m_ConnectedDatabase.SendRequest(MySQLRequestCreator.GetRows("Users", MySQLRequestCreator.CreateCondition(new Condition[] { new Condition() { Table = "Users", Restriction = "Username=" + m_strUserName } }, true)), ManageDataBase.Access.Read).Rows[0][0].ToString()) == 1;

            if (bUserAlreadyExist)
                m_lbInfo.Text = "This username already exists";
            else
                m_lbInfo.Text = "";


            return bUserAlreadyExist;
        }

        private bool CheckPassword()
        {
            bool same = m_TBPassword.Text == m_TBPasswordConfirm.Text;

        
            if (!same)
                m_lbInfo.Text = "The passwords are not the same";
            else
                m_lbInfo.Text = "";

            return same;
        }

        private void CreateUser()
        {
            // Both checks rerun on click so the info label shows the current failure; the insert
            // happens only for a free name with matching passwords. An empty password or "VOID"
            // stores NULL, any other is stored as CryptPassword of password and username.
            if (!CheckUser())
            {
                if (CheckPassword())
                {
                    m_ConnectedDatabase.SendRequest(
                        MySQLRequestCreator.InsertInTable("Users",
                        new string[]
                        {
                            "Username=" + m_strUserName,
                            "Password=" + ((strPassword == "VOID" || strPassword == "") ? "NULL" : CryptPassword(strPassword, m_strUserName)),
                        }),
                        ManageDataBase.Access.Write);

                    // Read by Show to tell Sucess from Failed once the dialog returns OK.
                    m_bUserCreated = true;
                }
            }

            // Runs whether or not the user was created, so a failed attempt still keeps the typed
            // name.
            DefaultUserName = m_TBUsername.Text;
        }
        #region static method
        public static RegisterState Show(ManageDataBase x_ConnectedDataBase)
        {
            Register @this = new Register(x_ConnectedDataBase);
            RegisterState finalResult = RegisterState.Abort;

            // ShowDialog blocks until the dialog closes; only DialogResult.OK gets past Abort.
            switch (@this.ShowDialog())
            {
                case DialogResult.OK:
                    finalResult = @this.m_bUserCreated ? RegisterState.Sucess : RegisterState.Failed;
                    break;

                default:
                    break;
            }

            return finalResult;
        }
        #endregion

        #region componant
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }       

        private void InitializeComponent()
        {
            this.m_TBPasswordConfirm = new System.Windows.Forms.TextBox();
            this.m_lbPasswordConfirm = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_TBPasswordConfirm
            // 
            this.m_TBPasswordConfirm.Location = new System.Drawing.Point(79, 123);
            this.m_TBPasswordConfirm.Name = "m_TBPasswordConfirm";
            this.m_TBPasswordConfirm.PasswordChar = '•';
            this.m_TBPasswordConfirm.Size = new System.Drawing.Size(148, 20);
            this.m_TBPasswordConfirm.TabIndex = 5;
            this.m_TBPasswordConfirm.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // m_lbPasswordConfirm
            // 
            this.m_lbPasswordConfirm.AutoSize = true;
            this.m_lbPasswordConfirm.Location = new System.Drawing.Point(25, 126);
            this.m_lbPasswordConfirm.Name = "m_lbPasswordConfirm";
            this.m_lbPasswordConfirm.Size = new System.Drawing.Size(48, 13);
            this.m_lbPasswordConfirm.TabIndex = 4;
            this.m_lbPasswordConfirm.Text = "Confirm :";
            // 
            // Register
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(413, 178);
            this.Controls.Add(this.m_lbPasswordConfirm);
            this.Controls.Add(this.m_TBPasswordConfirm);
            this.Name = "Register";
            this.Text = "Register";
            this.Controls.SetChildIndex(this.m_TBPasswordConfirm, 0);
            this.Controls.SetChildIndex(this.m_lbPasswordConfirm, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
