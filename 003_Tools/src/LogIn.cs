/*
 * Modal sign-in dialog. The static Show method builds the form, pre-fills the username with the
 * Users row whose WindowsName matches the current Windows account (or the stored default), shows
 * it modally and returns the ConnectionStatus set by the button and Enter key handlers. The typed
 * password is never sent as typed: it becomes an HMAC-SHA512 hex digest keyed on a string that
 * contains the username, and CheckUserPassword queries Users with both values. On close the
 * username is kept in a static field exposed as LastUserName, which Global reads to build the
 * user's access rights.
 */
namespace Tools
{
    using System;
    using System.Data;
    using System.Drawing;
    using System.Security.Cryptography;
    using System.Text;
    using System.Windows.Forms;

    /// <summary>
    /// Both constructors are protected, so other code opens the dialog only through Show or a
    /// subclass.
    /// </summary>
    public class LogIn : FormTemplate
    {
        //*************** Variables ***************

        protected ManageDataBase m_ConnectedDatabase;

        protected Label m_lbUser;
        protected TextBox m_TBUsername;

        protected Button m_btnSignIn;

        protected Label m_lbPassword;
        protected TextBox m_TBPassword;

        protected Button m_btnCancel;

        protected Label m_lbInfo;

        /// <summary>
        /// User name activated
        /// </summary>
        /// <value>TBUserName.Text value</value>
        protected string m_strUserName
        {
            get
            {
                // An empty box yields the literal "VOID", and that value goes into the query, into
                // the password key and into DefaultUserName on close.
                return m_TBUsername.Text == "" ? "VOID" : m_TBUsername.Text;
            }
        }
        protected string strPassword
        {
            get
            {
                // An empty password sends "VOID" unhashed; otherwise the digest depends on the
                // current username text, so editing the username changes it.
                return m_TBPassword.Text == "" ? "VOID" : CryptPassword(m_TBPassword.Text);
            }
        }

        /// <summary>
        /// Last successful connection username 
        /// </summary>
        /// <value>Last successful connectiton username</value>
        public static string LastUserName
        {
            get
            {
                return DefaultUserName;
            }
        }
        /// <summary>
        /// Starts as "Guest" and is overwritten each time a dialog that ran InitEvent closes.
        /// </summary>
        private static string DefaultUserName = "Guest";

        /// <summary>
        /// Abort is the starting value, so closing the window from its title bar reports Abort.
        /// </summary>
        protected ConnectionStatus m_ConnectionStatus = ConnectionStatus.Abort;
        public enum ConnectionStatus
        {
            Success,
            Failed,
            Abort,
        }

        //*************** Debug ***************
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// This constructor sets no database and never calls InitEvent, so no button or key
        /// handlers are attached.
        /// </summary>
        protected LogIn()
        {
            InitializeComponent();
            Utils.DefaultCursor();
            // AutoSize changes the label's width along with its text, so the label is recentred
            // horizontally and moved to the top edge.
            m_lbInfo.TextChanged += ( sender, e ) => { m_lbInfo.Location = new Point((this.Size.Width - m_lbInfo.Size.Width) / 2, 0); };
        }

        //*************** Constructor & Init Parametrer ***************
        protected LogIn(ManageDataBase x_ConnectedDataBase)
        {
            m_ConnectedDatabase = x_ConnectedDataBase;

            InitializeComponent();
            Utils.DefaultCursor();
            m_lbInfo.TextChanged += ( sender, e ) => { m_lbInfo.Location = new Point((this.Size.Width - m_lbInfo.Size.Width) / 2, 0); };

            // Must follow InitializeComponent, because the handlers attach to the controls created
            // there.
            InitEvent();

            // Stays hidden unless Show is given an error message.
            m_lbInfo.Hide();

            DataTable varID = m_ConnectedDatabase.SendRequest(MySQLRequestCreator.SelectInTable("Users", new string[] { "UserName" },
                MySQLRequestCreator.CreateCondition("Users", "WindowsName", Environment.UserName)), ManageDataBase.Access.Read);
            
            // When several Users rows share the Windows name, the first one returned is used.
            if (varID.Rows.Count > 0)
                m_TBUsername.Text = varID.Rows[0]["UserName"].ToString();
            else
                m_TBUsername.Text = LogIn.DefaultUserName;
        }

        //*************** Init Method****************
        protected void InitEvent()
        {
            Utils.DefaultCursor();

            // If user cancel button clicked
            m_btnCancel.Click += (sender, e) =>
            {
                m_ConnectionStatus = ConnectionStatus.Abort;
            };

            // If user sign in button clicked
            m_btnSignIn.Click += (sender, e) =>
            {
                // The designer gives this button DialogResult.OK, so the dialog closes after this
                // handler has set Success or Failed.
                m_ConnectionStatus = CheckUserPassword() ? ConnectionStatus.Success : ConnectionStatus.Failed;
            };

            // On key enter pressed for username
            m_TBUsername.KeyDown += (sender, x_KeysPressed) =>
            {
                // Enter in the username box with an empty password only moves focus; in every
                // other case OnKeysDown decides.
                if (m_TBPassword.Text == "" && m_TBUsername.Text != "" && x_KeysPressed.KeyCode == Keys.Return)
                {
                    m_TBPassword.Focus();
                }
                else
                {
                    OnKeysDown(x_KeysPressed.KeyCode);
                }
            };

            // On key enter pressed for password
            m_TBPassword.KeyDown += (sender, x_KeysPressed) => 
            {
                OnKeysDown(x_KeysPressed.KeyCode);
            };
        
            // Select all password on text get focus
            m_TBPassword.Enter += (sender, e) => { m_TBPassword.SelectAll(); };

            // Select all user name on text get focus
            m_TBUsername.Enter += (sender, e) => { m_TBUsername.SelectAll(); };

            // Runs whatever the resulting status, including Abort and Failed.
            this.FormClosed += (sender, e) => { LogIn.DefaultUserName = m_strUserName; };
        }

        //*************** Methods ***************
        /// <summary>
        /// Event on keys down
        /// </summary>
        /// <param name="x_KeyPressed">Currently pressed key</param>
        public void OnKeysDown(Keys x_KeyPressed)
        {
            // If key = "Enter"
            if (x_KeyPressed == Keys.Return)
            {
                // Valid connection with current user name and password
                m_ConnectionStatus = CheckUserPassword() ? ConnectionStatus.Success : ConnectionStatus.Failed;
                // Setting DialogResult closes the modal dialog and ends ShowDialog in Show.
                DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Return cryted password with current user name in input textbox 
        /// </summary>
        /// <param name="x_strPassword">Password to encrypt</param>
        /// <returns>SHA512 password</returns>
        public string CryptPassword(string x_strPassword) 
        {
            return CryptPassword(x_strPassword, m_strUserName);
        }

        /// <summary>
        /// Method to validate sucessful connection
        /// </summary>
        /// <returns>True if connection is valid</returns>
        public bool CheckUserPassword()
        {

            // Both conditions go to one query on Users; the password value is the digest or "VOID"
            // produced by strPassword.
            DataTable varAccessTable = m_ConnectedDatabase.SendRequest(MySQLRequestCreator.GetRows(
            "Users",
            MySQLRequestCreator.CreateCondition(
                new Condition[]
                {
            new Condition() { Table = "Users", Restriction = $"Username={m_strUserName}", },
            new Condition() { Table = "Users", Restriction = $"Password={strPassword}", },
                }, true)),
            ManageDataBase.Access.ForceRead);

            // Only a first cell equal to 1 counts as success; any other value, such as 0, gives
            // Failed.
            return Utils.StringToInt(varAccessTable.Rows[0][0].ToString()) == 1;
        }

        //*************** Static Methods ***************
        /// <summary>
        /// Show log form
        /// </summary>
        /// <param name="x_ConnectedDataBase">Current connected database</param>
        public static ConnectionStatus Show(ManageDataBase x_ConnectedDataBase)
        {
            return Show(x_ConnectedDataBase, null);
        }

        /// <summary>
        /// Show log form
        /// </summary>
        /// <param name="x_ConnectedDataBase">Current connected database</param>
        /// <param name="x_strErrorMessage">Error detail</param>
        public static ConnectionStatus Show(ManageDataBase x_ConnectedDataBase, string x_strErrorMessage)
        {
            LogIn varLogForm = new LogIn(x_ConnectedDataBase);

            // Setting Text fires the TextChanged handler, which moves the label to the top; the
            // next lines show it and recentre it at its current Y. For example, a form width of
            // 430 and a label width of 100 give X = 165.
            if (x_strErrorMessage != null)
            {
                varLogForm.m_lbInfo.Text = x_strErrorMessage;
                varLogForm.m_lbInfo.Show();
                varLogForm.m_lbInfo.Location = new Point((varLogForm.Size.Width - varLogForm.m_lbInfo.Size.Width) / 2, varLogForm.m_lbInfo.Location.Y);
            }

            // Blocks until a button, the Enter key or the title bar closes the form.
            varLogForm.ShowDialog();

            return varLogForm.m_ConnectionStatus;
        }

        /// <summary>
        /// Encript password with UserName
        /// </summary>
        /// <param name="x_strPassword">Password to encrypt</param>
        /// <param name="x_strUserName">User name registered on DB.Users</param>
        public static string CryptPassword(string x_strPassword, string x_strUserName)
        {
            string val = "";

            // The key wraps the username between two fixed strings, so one password gives
            // different digests for different users.
            byte[] var_Key = Encoding.UTF8.GetBytes("<KEY_PREFIX>" + x_strUserName + "<KEY_SUFFIX>");
            byte[] var_Password = Encoding.UTF8.GetBytes(x_strPassword);

            HMACSHA512 var_SHA512 = new HMACSHA512(var_Key);

            byte[] ComHash = var_SHA512.ComputeHash(var_Password);
            // BitConverter gives dash-separated pairs such as "AB-CD"; removing the dashes and
            // lowercasing leaves 128 hex characters for the 64-byte hash.
            val = BitConverter.ToString(ComHash).Replace("-", "").ToLower();

            return val;
        }

        #region Component Designer generated code

        /// <summary>
        /// Dispose Method from <b>Visual Studio</b>
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Component initialisation
        /// </summary>
        private void InitializeComponent()
        {
            this.m_lbUser = new System.Windows.Forms.Label();
            this.m_TBUsername = new System.Windows.Forms.TextBox();
            this.m_btnSignIn = new System.Windows.Forms.Button();
            this.m_lbPassword = new System.Windows.Forms.Label();
            this.m_TBPassword = new System.Windows.Forms.TextBox();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.m_lbInfo = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_lbUser
            // 
            this.m_lbUser.AutoSize = true;
            this.m_lbUser.Location = new System.Drawing.Point(12, 40);
            this.m_lbUser.Name = "m_lbUser";
            this.m_lbUser.Size = new System.Drawing.Size(61, 13);
            this.m_lbUser.TabIndex = 0;
            this.m_lbUser.Text = "Username :";
            // 
            // m_TBUsername
            // 
            this.m_TBUsername.Location = new System.Drawing.Point(79, 40);
            this.m_TBUsername.Name = "m_TBUsername";
            this.m_TBUsername.Size = new System.Drawing.Size(148, 20);
            this.m_TBUsername.TabIndex = 1;
            this.m_TBUsername.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // m_btnSignIn
            // 
            this.m_btnSignIn.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_btnSignIn.Location = new System.Drawing.Point(263, 35);
            this.m_btnSignIn.Name = "m_btnSignIn";
            this.m_btnSignIn.Size = new System.Drawing.Size(75, 23);
            this.m_btnSignIn.TabIndex = 10;
            this.m_btnSignIn.Text = "Sign in";
            this.m_btnSignIn.UseVisualStyleBackColor = true;
            // 
            // m_lbPassword
            // 
            this.m_lbPassword.AutoSize = true;
            this.m_lbPassword.Location = new System.Drawing.Point(12, 89);
            this.m_lbPassword.Name = "m_lbPassword";
            this.m_lbPassword.Size = new System.Drawing.Size(59, 13);
            this.m_lbPassword.TabIndex = 2;
            this.m_lbPassword.Text = "Password :";
            // 
            // m_TBPassword
            // 
            this.m_TBPassword.Location = new System.Drawing.Point(77, 86);
            this.m_TBPassword.Name = "m_TBPassword";
            this.m_TBPassword.PasswordChar = '•';
            this.m_TBPassword.Size = new System.Drawing.Size(150, 20);
            this.m_TBPassword.TabIndex = 3;
            this.m_TBPassword.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Abort;
            this.m_btnCancel.Location = new System.Drawing.Point(263, 79);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
            this.m_btnCancel.TabIndex = 11;
            this.m_btnCancel.Text = "Cancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            // 
            // m_lbInfo
            // 
            this.m_lbInfo.AutoSize = true;
            this.m_lbInfo.ForeColor = System.Drawing.Color.Firebrick;
            this.m_lbInfo.Location = new System.Drawing.Point(159, 9);
            this.m_lbInfo.Name = "m_lbInfo";
            this.m_lbInfo.Size = new System.Drawing.Size(25, 13);
            this.m_lbInfo.TabIndex = 6;
            this.m_lbInfo.Text = "Info";
            // 
            // LogIn
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(413, 134);
            this.Controls.Add(this.m_lbInfo);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnSignIn);
            this.Controls.Add(this.m_TBPassword);
            this.Controls.Add(this.m_TBUsername);
            this.Controls.Add(this.m_lbPassword);
            this.Controls.Add(this.m_lbUser);
            this.Name = "LogIn";
            this.Text = "LogIn";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
