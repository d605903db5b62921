using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Tools;
using GUI;

namespace EPDB_GalbelorPartDataBase
{
    /// <summary>
    /// UI for choosing the current stock of a Part Number
    /// </summary>
	public class PNChooseStockBox : FormTemplate
	{
        #region Attributes
        /// <summary>
        /// Management of buttons on the form
        /// </summary>
        CreateButtonArea m_BtnAreaBottom;

        /// <summary>
        /// Access to the GALBELOR Part DataBase Main Form
        /// </summary>
        private MainForm m_Main;


        /// <summary>
        /// Stock ID of the row currently selected in the list
        /// </summary>
        private string StockID { get { return m_SqlListStock.GetData("ID"); } }

        /// <summary>
        /// Stock ID when valid ans selected by the user
        /// </summary>
        private string m_stockID = null;

        /// <summary>
        /// Remark displayed at the top left corner
        /// Left empty to not appear
        /// </summary>
        public string Remark { set { m_lblRemark.Text = value; m_lblRemark.Visible = true; } }

        /// <summary>
        /// List of stock referenced for a given Part Number
        /// </summary>
        private SqlList m_SqlListStock;
        private System.Windows.Forms.Label m_lbDescSqlList;
        private System.Windows.Forms.Panel m_PanelBtnBottom;
        private System.Windows.Forms.Label m_lblRemark;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion Attributes

        /// <summary>
        /// Default constructor used to create the object from the Visual Studio designed
        /// </summary>
        public PNChooseStockBox(MainForm x_Main, SqlListParameters x_ParamsListStock, string x_strPartNumber)
		{
            // InitializeComponent has to run first because it creates m_PanelBtnBottom and
            // m_SqlListStock, which the next lines configure.
            InitializeComponent();

            #region Init attibutes
            m_Main = x_Main;

            m_BtnAreaBottom = new CreateButtonArea(m_PanelBtnBottom);
            m_BtnAreaBottom.NbBtnPerCol = 1;
            m_BtnAreaBottom.HeightButton = 25;
            m_BtnAreaBottom.PaddingVertical = 0;
            m_BtnAreaBottom.WidthButton = 120;
            #endregion Init attibutes
            // The order of this list is the order the EnableButtons arrays refer to: flag i
            // enables button i.
            List<STParamsButton> ParamsBtnBottom = InitBtnPNReturnBoxBottom(x_strPartNumber);
            m_BtnAreaBottom.CreateButton(ParamsBtnBottom.Count);
            m_BtnAreaBottom.ChangeParameter(ParamsBtnBottom);
            // The panel takes the size of its buttons so that ResizeComponent can pin it to the
            // bottom of the form.
            m_PanelBtnBottom.Size = m_BtnAreaBottom.GetSize();

            #region SqlList
            // Adding the component SqlList
            m_SqlListStock.ConnectedDataBase = x_Main.DVPELEC;
            // "$CurrentPN" in the list's SQL text is replaced by the part number, so the list only
            // shows stock rows for that PN.
            m_SqlListStock.Params = Utils.ChangeSqlListParameters(x_ParamsListStock, InitDictionnaryWildChar(x_strPartNumber)).SqlList;
            #endregion SqlList

            // The list and button panel are laid out again on every size change.
            this.SizeChanged += (sender, e) => ResizeComponent();
        }

        private List<STParamsButton> InitBtnPNReturnBoxBottom(string x_strPartNumber)
        {
            List<STParamsButton> ParamsBtnBottom = new List<STParamsButton>();

            ParamsBtnBottom.Add(new STParamsButton()
            {
                m_ActButton = () => { NewPT(x_strPartNumber); RefreshData(); },
                m_bEnable = true,
                m_iIndex = 0,
                m_strBtnText = "New PT",
                m_strToolTipText = "Add a new automatically filled PT location for this PN",
                m_icon = Properties.Resources.New
            });
            ParamsBtnBottom.Add(new STParamsButton()
            {
                m_ActButton = () => m_Main.m_ActStockView.NewStockPN(x_strPartNumber, () => { RefreshData(); }, -1),
                m_bEnable = true,
                m_iIndex = 1,
                m_strBtnText = "New Location",
                m_strToolTipText = "Add a new location for this PN",
                m_icon = Properties.Resources.Add
            });
            ParamsBtnBottom.Add(new STParamsButton()
            {
                m_ActButton = () => m_Main.m_ActStockView.EditStockPN(x_strPartNumber,StockID, () => { RefreshData(); }, -1),
                m_bEnable = true,
                m_iIndex = 2,
                m_strBtnText = "Edit Location",
                m_strToolTipText = "Edit the current location",
                m_icon = Properties.Resources.EditDoc
            });
            ParamsBtnBottom.Add(new STParamsButton()
            {
                m_ActButton = () => DriveSM902(m_Main, m_SqlListStock, StockID),
                m_bEnable = m_Main.IniParameters.Hardware.SM902driveEnable,
                m_iIndex = 3,
                m_strBtnText = "SM902 Drive",
                m_icon = Properties.Resources.DriveSM902,
                m_relWidth = -10
            });
            ParamsBtnBottom.Add(new STParamsButton()
            {
                m_ActButton = () => { m_stockID = StockID; Close(); },
                m_bEnable = true,
                m_iIndex = 4,
                m_strBtnText = "OK",
                m_strToolTipText = "Choose the stock selection and close the form",
                m_icon = Properties.Resources.Check,
                m_relWidth = -20
            });
            ParamsBtnBottom.Add(new STParamsButton()
            {
                m_ActButton = () => { Close(); },
                m_bEnable = true,
                m_iIndex = 5,
                m_strBtnText = "Cancel",
                m_strToolTipText = "Cancel the stock selection and close the form",
                m_icon = Properties.Resources.Delete,
                m_relWidth = -20
            });
            return ParamsBtnBottom;
        }

        /// <summary>
        /// Sen a DriveRequest to the SM902 with the current Paternoster Drawer and Box
        /// </summary>
        /// <param name="x_main"></param>
        /// <param name="x_list"></param>
        /// <param name="x_strStockID"></param>
        public static void DriveSM902(MainForm x_main, SqlList x_list, string x_strStockID)
        {
            // The selected ID must exist in Stock before the location columns of the current row
            // are read. Otherwise the user is asked to select a row.
            if(x_main.RequestSimplifier.FieldValueExists("Stock", "ID", x_strStockID))
            {
                string WhereIsDat = x_list.GetData("Cabinet/Shelf");
                string StockDrawer = x_list.GetData("Drawer");
                string StockBox = x_list.GetData("Box");
                // Only these locations have a drive port. "PT" uses the PT port and any value
                // starting with "CA" (for example "CA2") uses the CA port.
                if (WhereIsDat == "PT" || WhereIsDat.StartsWith("CA"))
                {
                    string port = WhereIsDat == "PT" ? x_main.IniParameters.Hardware.SM902PTdrivePort : x_main.IniParameters.Hardware.SM902CAdrivePort;
                    PaterNoster.Drive(WhereIsDat, StockDrawer, StockBox, port);
                }
                else
                    MessageBox.Show("The 'Cabinet/Shelf' location should be 'PT' or starting with 'CA' in order to drive the SM902", "Drive SM902", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
                MessageBox.Show("Please select a PN Location in the list\nOr add a new location if the list is empty", "Drive SM902", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Retrive the first empty PT location based on the g_ParamsPNView.m_ParamsStockListPT
        /// Ask the user if he wants the update the current stock Location
        /// </summary>
        /// <param name="x_pn"></param>
        private void NewPT(string x_pn)
        {
            // Index 0 holds the drawer and index 1 the box. An empty drawer means no empty PT slot
            // was found.
            string[] ptLoc = PaterNoster.getFirstEmptyPT(m_Main.DVPELEC);
            if (string.IsNullOrEmpty(ptLoc[0]) == true)
                MessageBox.Show("The 1st empty PT drawer/box has not been found", "Get 1st Empty PT drawer/box");
            else if (MessageBox.Show("Set the stock location to 1st empty PT location found : PT/" + ptLoc[0] + "/" + ptLoc[1] + " ?", "Get 1st Empty PT drawer/box", MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                // The new row holds zero stock at PT/drawer/box with Conditioning=1. The quantity
                // is entered later through the location editing.
                m_Main.DVPELEC.SendRequest(MySQLRequestCreator.InsertInTable("Stock",
                    new string[] 
                    { 
                        "Part Number=" + x_pn, "Stock=0", "Cabinet/Shelf=" + "PT",
                        "Drawer=" + ptLoc[0], "Box=" + ptLoc[1],
                        "Conditioning=1"
                    }), ManageDataBase.Access.Write);
            }
        }

        /// <summary>
        /// Display the current Form as Dialog
        /// </summary>
        /// <returns>The current PN stock id selected or null if nothing select</returns>
        public new string ShowDialog()
        {
            // The list is refreshed before the form is shown so that rows and button states match
            // the database. base.ShowDialog blocks until Close, and after that m_stockID holds the
            // OK choice or null.
            RefreshData();
            Utils.DefaultCursor();
            base.ShowDialog();
            return m_stockID;
        }

        /// <summary>
        /// Create the List of the WildChar for the Sql Text Command of the ListSql
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, string> InitDictionnaryWildChar(string x_strPartNumber)
        {
            Dictionary<string, string> WildChar = new Dictionary<string, string>();

            WildChar.Add("$CurrentPN", x_strPartNumber);

            return WildChar;
        }

        /// <summary>
        /// Refresh stock available of the current Part Number
        /// </summary>
        private void RefreshData()
        {
            // Add condition for the Stock not On Order
            m_SqlListStock.RefreshData("`On Order`=0 AND `Cabinet/Shelf`='PT'");

            // This must follow the refresh because button states depend on TotalRow.
            EnableButtons();
            ResizeComponent();
        }

        /// <summary>
        /// Enable all buttons of the part if no error occurs
        /// </summary>
        private void EnableButtons()
        {
            // Edit and SM902 need a stock row, so they are only enabled when the list has one.
            // SM902 also follows the hardware setting.
            if (m_SqlListStock.TotalRow > 0)
                m_BtnAreaBottom.EnableButton(new bool[] { true, true, true, m_Main.IniParameters.Hardware.SM902driveEnable, true, true }); //New PT | New Location | Edit loc | SM902 | OK | Cancel
            else
                m_BtnAreaBottom.EnableButton(new bool[] { true, true, false, false, true }); //New PT | New Location | Edit loc | SM902 | OK
        }

        /// <summary>
        /// Get the data of the current string row of the SqlList stock 
        /// </summary>
        /// <returns></returns>
        public string GetInfoSelected(string x_strField)
        {
            return m_SqlListStock.GetData(x_strField);
        }

        /// <summary>
        /// Resize locations of all components
        /// </summary>
        private void ResizeComponent()
        {

            // The panel sits 95 px above the bottom of the outer form size, and the list fills the
            // space above it with a 5 px gap. For example, a height of 300 puts the panel at
            // y=205, giving a list of 205-20-5 = 180 px.
            m_PanelBtnBottom.Location = new Point(0, this.Size.Height - 95);

            m_SqlListStock.AdjustSize(
                new Size(this.Size.Width - 20, m_PanelBtnBottom.Location.Y - m_SqlListStock.Location.Y - 5));
        }
		#region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            // components only holds designer-created components. Other controls are disposed
            // through the base class.
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
        #endregion

        #region Visual Studio Designer
        private void InitializeComponent()
        {
            Tools.ActionSQlList actionSQlList1 = new Tools.ActionSQlList();
            this.m_lbDescSqlList = new System.Windows.Forms.Label();
            this.m_SqlListStock = new GUI.SqlList();
            this.m_PanelBtnBottom = new System.Windows.Forms.Panel();
            this.m_lblRemark = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_lbDescSqlList
            // 
            this.m_lbDescSqlList.AutoSize = true;
            this.m_lbDescSqlList.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbDescSqlList.Location = new System.Drawing.Point(4, 4);
            this.m_lbDescSqlList.Name = "m_lbDescSqlList";
            this.m_lbDescSqlList.Size = new System.Drawing.Size(68, 13);
            this.m_lbDescSqlList.TabIndex = 5;
            this.m_lbDescSqlList.Text = "PT Stock :";
            // 
            // m_SqlListStock
            // 
            this.m_SqlListStock.ActionOnList = actionSQlList1;
            this.m_SqlListStock.ConnectedDataBase = null;
            this.m_SqlListStock.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F);
            this.m_SqlListStock.Location = new System.Drawing.Point(7, 20);
            this.m_SqlListStock.Margin = new System.Windows.Forms.Padding(2, 4, 2, 4);
            this.m_SqlListStock.Name = "m_SqlListStock";
            this.m_SqlListStock.Params = null;
            this.m_SqlListStock.RowSelection = true;
            this.m_SqlListStock.Size = new System.Drawing.Size(612, 100);
            this.m_SqlListStock.TabIndex = 6;
            // 
            // m_PanelBtnBottom
            // 
            this.m_PanelBtnBottom.Location = new System.Drawing.Point(7, 126);
            this.m_PanelBtnBottom.Name = "m_PanelBtnBottom";
            this.m_PanelBtnBottom.Size = new System.Drawing.Size(200, 48);
            this.m_PanelBtnBottom.TabIndex = 7;
            // 
            // m_lblRemark
            // 
            this.m_lblRemark.AutoSize = true;
            this.m_lblRemark.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblRemark.Location = new System.Drawing.Point(139, 4);
            this.m_lblRemark.Name = "m_lblRemark";
            this.m_lblRemark.Size = new System.Drawing.Size(47, 13);
            this.m_lblRemark.TabIndex = 5;
            this.m_lblRemark.Text = "Remark:";
            this.m_lblRemark.Visible = false;
            // 
            // PNChooseStockBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(841, 193);
            this.Controls.Add(this.m_PanelBtnBottom);
            this.Controls.Add(this.m_SqlListStock);
            this.Controls.Add(this.m_lblRemark);
            this.Controls.Add(this.m_lbDescSqlList);
            this.Name = "PNChooseStockBox";
            this.Text = "Choose Stock";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
