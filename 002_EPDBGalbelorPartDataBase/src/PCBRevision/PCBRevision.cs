/*
 * A modal dialog for typing a board number, a PCB revision and a PCBA revision. After every change
 * to a box, it builds a PCBStruct from the three boxes, enables OK only when that name parses, and
 * lists the revisions of the same PCB already in the PCBAssembly table. Show opens it with a
 * default name split across the boxes, and returns the struct built from the boxes on OK, or null
 * otherwise.
 */
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Tools;

namespace PCBRevision
{
    /// <summary>
    /// Form setting the board number and the revisions of a PCBA
    /// </summary>
    public class PCBRevision : FormTemplate
    {
        //*************** Variables ***************
        private ManageDataBase m_ConnectedDataBase;
        private TextBox m_TBNumber;
        private TextBox m_TBMajRev;
        private TextBox m_TBPCBARev;
        private Label m_lbPCBA;
        private Label m_lbExisting;
        private Button m_btnOK;
        private Button m_btnCancel;

        /// <summary>PCBA set in the form</summary>
        private PCBStruct PCBA => new PCBStruct(m_TBNumber.Text, m_TBMajRev.Text, m_TBPCBARev.Text);

        //*************** Constructor ***************
        protected PCBRevision(string x_strDefaultPCB, ManageDataBase x_ConnectedDataBase)
        {
            // Must be set before RefreshPCBA runs, because RefreshPCBA queries this database.
            m_ConnectedDataBase = x_ConnectedDataBase;
            InitializeComponent();

            // A null or unparsable default gives empty parts, so all three boxes start empty.
            PCBStruct l_Default = new PCBStruct(x_strDefaultPCB);
            m_TBNumber.Text = l_Default.PCBNumber;
            m_TBMajRev.Text = l_Default.PCBMajRev;
            m_TBPCBARev.Text = l_Default.PCBARev;

            // Handlers are attached after the default text is set, so filling the boxes sends no
            // query; the call below does the first refresh.
            m_TBNumber.TextChanged += (sender, e) => RefreshPCBA();
            m_TBMajRev.TextChanged += (sender, e) => RefreshPCBA();
            m_TBPCBARev.TextChanged += (sender, e) => RefreshPCBA();
            RefreshPCBA();
        }

        //*************** Methods ***************
        /// <summary>
        /// Show the PCBA name and the revisions of the same PCB already in the database
        /// </summary>
        private void RefreshPCBA()
        {
            // PCBA builds a new struct on every read, so it is read once here.
            PCBStruct l_PCBA = PCBA;
            m_btnOK.Enabled = l_PCBA.IsValid;
            m_lbPCBA.Text = l_PCBA.IsValid ? l_PCBA.PCBAFullName : "Not valid : number (digits), PCB rev. (2 digits), PCBA rev. (2 digits and a letter)";
            m_lbPCBA.ForeColor = l_PCBA.IsValid ? Color.Black : Color.Firebrick;

            string l_strExisting = "";
            if (l_PCBA.IsValid)
            {
                // Asks for the PCB column of PCBAssembly with a condition on the PCB name followed
                // by "_*", for example JALVEVIK0001_01_*.
                DataTable l_Revisions = m_ConnectedDataBase.SendRequest(MySQLRequestCreator.SelectInTable("PCBAssembly", new string[] { "PCB" },
                    MySQLRequestCreator.CreateCondition("PCBAssembly", "PCB", l_PCBA.PCBFullName + "_*")), ManageDataBase.Access.Read);
                // Each row is parsed again and only its PCBA revision is kept, for example "01A,
                // 01B"; a stored name that does not parse adds an empty entry.
                l_strExisting = string.Join(", ", l_Revisions.AsEnumerable().Select(x => new PCBStruct(x[0].ToString()).PCBARev));
            }
            m_lbExisting.Text = "Existing revisions : " + (l_strExisting == "" ? "none" : l_strExisting);
        }

        //*************** Static Methods ***************
        /// <summary>
        /// Show the form
        /// </summary>
        /// <param name="x_strDefaultPCB">PCBA shown at opening</param>
        /// <returns>PCBA set, <c>null</c> if cancelled</returns>
        public static PCBStruct Show(string x_strDefaultPCB, ManageDataBase x_ConnectedDataBase)
        {
            using (PCBRevision l_Form = new PCBRevision(x_strDefaultPCB, x_ConnectedDataBase))
            {
                // The boxes are read before the using block disposes the form; any result other
                // than OK gives null.
                return l_Form.ShowDialog() == DialogResult.OK ? l_Form.PCBA : null;
            }
        }

        private void InitializeComponent()
        {
            Label l_lbNumber = new Label { AutoSize = true, Location = new Point(12, 15), Text = "Board number : " + PCBStruct.PREFIX };
            this.m_TBNumber = new TextBox { Name = "m_TBNumber", Location = new Point(170, 12), Size = new Size(80, 20) };
            Label l_lbMajRev = new Label { AutoSize = true, Location = new Point(12, 45), Text = "PCB revision :" };
            this.m_TBMajRev = new TextBox { Name = "m_TBMajRev", Location = new Point(170, 42), Size = new Size(40, 20) };
            Label l_lbPCBARev = new Label { AutoSize = true, Location = new Point(12, 75), Text = "PCBA revision :" };
            this.m_TBPCBARev = new TextBox { Name = "m_TBPCBARev", Location = new Point(170, 72), Size = new Size(40, 20), CharacterCasing = CharacterCasing.Upper };
            this.m_lbPCBA = new Label { Name = "m_lbPCBA", AutoSize = true, Location = new Point(12, 105), Font = new Font(Font, FontStyle.Bold) };
            this.m_lbExisting = new Label { Name = "m_lbExisting", AutoSize = true, Location = new Point(12, 130) };
            this.m_btnOK = new Button { Name = "m_btnOK", Text = "OK", DialogResult = DialogResult.OK, Location = new Point(230, 160), Size = new Size(75, 23) };
            this.m_btnCancel = new Button { Name = "m_btnCancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(311, 160), Size = new Size(75, 23) };

            this.SuspendLayout();
            this.Controls.AddRange(new Control[] { l_lbNumber, m_TBNumber, l_lbMajRev, m_TBMajRev, l_lbPCBARev, m_TBPCBARev, m_lbPCBA, m_lbExisting, m_btnOK, m_btnCancel });
            this.AcceptButton = this.m_btnOK;
            this.CancelButton = this.m_btnCancel;
            this.ClientSize = new Size(398, 195);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PCBRevision";
            this.Text = "Set revisions";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
