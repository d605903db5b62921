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
    /// UI for managing Part Number return into stock after a BL return
    /// </summary>
	public class PNreturnBox : FormTemplate
	{
        #region Attributes
        /// <summary>
        /// Management of buttons on the form
        /// </summary>
        CreateButtonArea m_BtnAreaTextBox, m_BtnAreaBottom;

        /// <summary>
        /// Access to the database
        /// </summary>
        private ManageDataBase m_ConnectedDataBase;

        /// <summary>
        /// Maximum part to be in 'Potential Return' for the current part number
        /// </summary>
        private int m_iPotRetMax;

        /// <summary>
        /// List of stock referenced for a given Part Number
        /// </summary>
        private SqlList m_SqlListStock;
        private System.Windows.Forms.Label m_lbDescSqlList;
        private System.Windows.Forms.Label m_lbQtyExpected;
        private IntTextBox m_TBReturned;
        private System.Windows.Forms.Label m_lbDescRet;
        private System.Windows.Forms.Label m_lbDescQtyExpected;
        private System.Windows.Forms.Panel m_PanelBtnTextBox;
        private System.Windows.Forms.Panel m_PanelBtnBottom;

        /// <summary>
        /// Simplifier of requests
        /// </summary>
        private RequestSimplifier m_RequestSimplifier;

        /// <summary>
        /// DN number Please See the 'BOMorder' database for more information
        /// </summary>
		string m_strDN;

        /// <summary>
        /// Current Part Number used in this Form
        /// </summary>
        public string CurrentPartNumber;

        /// <summary>
        /// PCB number assosciated with this current part
        /// </summary>
        private string m_strCurrentPCB;

        /// <summary>
        /// MFG Order Number Please See the 'MFGorder' database for more information
        /// </summary>
        private string m_strMFGOrder;

        /// <summary>
        /// Current stock ID selected
        /// </summary>
        public string strStockID { get { return m_SqlListStock.GetData("ID"); } }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Last size of the form, restored when requested
        /// </summary>
        private static Size m_size = Size.Empty;

        /// <summary>
        /// Last location of the form, restored when requested
        /// </summary>
        private static Point m_location = Point.Empty;
        #endregion Attributes

        /// <summary>
        /// Default constructor used to create the object from the Visual Studio designed
        /// </summary>
        /// <param name="x_DataBase">Precedent Database</param>
        /// <param name="x_ParamsListStock">Stock List Parameters</param>
        /// <param name="x_strPartNumber">Current Part Number selected</param>
        /// <param name="x_strPCB">Current PCB number selected</param>
        /// <param name="x_iPotRetMax">Potetial Return expected</param>
        /// <param name="x_ParamsBtnTextBox">UI components for the TexBox return quantity</param>
        /// <param name="x_ParamsBtnBottom">UI components for the TexBox return quantity</param>
        public PNreturnBox(ManageDataBase x_DataBase, SqlListParameters x_ParamsListStock, string x_strPartNumber,
            string x_strPCB, int x_iPotRetMax, String x_strDN, String x_strMFGOrder,
            List<STParamsButton> x_ParamsBtnTextBox, List<STParamsButton> x_ParamsBtnBottom, bool x_previousSize = false)
        {
            // InitializeComponent creates the panels, list and text box that are configured below,
            // so it must run first.
            InitializeComponent();

            #region Init attibutes
            CurrentPartNumber = x_strPartNumber;
            m_strCurrentPCB = x_strPCB;
            m_ConnectedDataBase = x_DataBase;
            m_iPotRetMax = x_iPotRetMax;
            m_strDN = x_strDN;
            m_strMFGOrder = x_strMFGOrder;

            // The caller supplies these buttons, laid out three per column. Their order must match
            // the arrays in EnableButtons (Potential Return SET | Update | Add | Edit | SM902 |
            // Remove).
            m_BtnAreaTextBox = new CreateButtonArea(m_PanelBtnTextBox);
            m_BtnAreaTextBox.NbBtnPerCol = 3;
            m_BtnAreaTextBox.HeightButton = 25;
            m_BtnAreaTextBox.PaddingVertical = 4;
            m_BtnAreaTextBox.WidthButton = 85;
            m_BtnAreaTextBox.CreateButton(x_ParamsBtnTextBox.Count);
            m_BtnAreaTextBox.ChangeParameter(x_ParamsBtnTextBox);
            m_PanelBtnTextBox.Size = m_BtnAreaTextBox.GetSize();

            // The caller supplies the bottom buttons, one per column. The EnableButtons arrays
            // assume two of them (Edit | Close).
            m_BtnAreaBottom = new CreateButtonArea(m_PanelBtnBottom);
            m_BtnAreaBottom.NbBtnPerCol = 1;
            m_BtnAreaBottom.HeightButton = 25;
            m_BtnAreaBottom.PaddingVertical = 0;
            m_BtnAreaBottom.WidthButton = 120;
            m_BtnAreaBottom.CreateButton(x_ParamsBtnBottom.Count);
            m_BtnAreaBottom.ChangeParameter(x_ParamsBtnBottom);
            m_PanelBtnBottom.Size = m_BtnAreaBottom.GetSize();
            #endregion Init attibutes

            // m_RequestSimplifier is built on the same database connection as the list.
            m_RequestSimplifier = new RequestSimplifier(m_ConnectedDataBase);

            #region SqlList
            // Adding the component SqlList
            m_SqlListStock.ConnectedDataBase = m_ConnectedDataBase;
            // "$CurrentPN" in the list's SQL text is replaced by CurrentPartNumber.
            m_SqlListStock.Params = Utils.ChangeSqlListParameters(x_ParamsListStock, InitDictionnaryWildChar()).SqlList;
            #endregion SqlList


            // The returned quantity starts at the expected maximum, so the common case needs no
            // typing.
            m_lbQtyExpected.Text = m_iPotRetMax.ToString();
            m_TBReturned.iValue = m_iPotRetMax;

            //fill the TextBox back with prev value if the textbox is negative
            m_TBReturned.m_ActNegativeValue = () =>
            {
                // A negative entry is reset to 0 and selected so the user can type over it at
                // once.
                m_TBReturned.iValue = 0;
                m_TBReturned.SelectAll();
            };

            // m_size and m_location are static. They are shared by every instance and kept after
            // the form closes, and they only change when the user finishes a move or resize.
            this.SizeChanged += (_, __) => ResizeComponent();
            this.ResizeEnd += (_, __) =>
            {
                m_size = this.Size;
                m_location = this.Location;
            };
            // Data is loaded before the saved size is applied, and the SizeChanged handler lays
            // the controls out again for the restored size.
            RefreshData();
            // The last size is restored only when the caller asks for it and a move or resize has
            // already been recorded.
            if (x_previousSize && !m_size.IsEmpty)
            {
                this.Size = m_size;
                this.Location = m_location;
            }
            // Show is modeless, so the constructor returns while the form stays open.
            Show();

        }

        /// <summary>
        /// Create the List of the WildChar for the Sql Text Command of the ListSql
        /// </summary>
        /// <returns></returns>
        private Dictionary<string,string> InitDictionnaryWildChar()
        {
            Dictionary<string,string> WildChar = new Dictionary<string, string>();

            WildChar.Add("$CurrentPN", CurrentPartNumber);

            return WildChar;
        }

        /// <summary>
        /// Quote a value as a SQL string literal, escaping quotes and backslashes
        /// </summary>
        private static string QuoteSql(string x_value)
        {
            // A null value becomes ''. Backslashes are doubled and single quotes doubled, so O'B\
            // becomes 'O''B\\'.
            return "'" + (x_value ?? "").Replace("\\", "\\\\").Replace("'", "''") + "'";
        }

        /// <summary>
        /// Refresh stock available of the current Part Number
        /// </summary>
        public void RefreshData()
        {
            // Stock rows still on order are excluded from the list.
            m_SqlListStock.RefreshData("`On Order`=0");

            EnableButtons();
            ResizeComponent();
        }

        /// <summary>
        /// Rezise locations of all components
        /// </summary>
        private void ResizeComponent()
        {

            m_PanelBtnBottom.Location = new Point(0, this.Size.Height - 95);

            m_SqlListStock.AdjustSize(
                new Size(this.Size.Width - 20, m_PanelBtnBottom.Location.Y - m_SqlListStock.Location.Y - 5));
        }

        /// <summary>
        /// Enabling buttons of the form depending on existing stock available
        /// </summary>
        private void EnableButtons()
        {
 
            // With no stock row the returned quantity cannot be entered, and only the
            // stock-independent buttons stay enabled.
            if(m_SqlListStock.TotalRow <= 0)
            {
                m_TBReturned.Enabled = false;
                //Potenatial Return SET | Update | Add | Edit | SM902 | Remove
                //False        True   True  False False  True
                m_BtnAreaTextBox.EnableButton(new bool[] { false, true, true, false, false, true});
                // Edit | Close
                //True False
                m_BtnAreaBottom.EnableButton(new bool[] { true, false });
            }
            else
            {
                m_TBReturned.Enabled = true;
                m_BtnAreaTextBox.EnableAllButton();
                m_BtnAreaBottom.EnableAllButton();
            }
        }

        /// <summary>
        /// Remove all selected PartNumber from the Potential return list for the current DN
        /// </summary>
        /// <returns>true if the action successfully ended, false otherwise</returns>
        public bool CleanAllPotReturn()
        {
            bool result = false;

            // Without a DN the join cannot be restricted, so nothing is counted or updated.
            if (string.IsNullOrEmpty(m_strDN) == false)
            {
                #region SQL Request
                // Request for count the number of potential return computed by request by the database
                string SqlRequest = "`BOMorder` LEFT JOIN `BL` ON `BOMorder`.`DN N°`=`BL`.`DN N°` " +
                    "LEFT JOIN `MFGorder` ON `BL`.`MFG Order`=`MFGorder`.`MFG Order`, ";
                // MYSUMTABLE keeps each PN of the DN whose delivered total exceeds Unitary Qty ×
                // Boards Qty. For example, 120 delivered, 2 per board and 50 boards gives 120-100
                // = 20 > 0, so the PN is kept.
                SqlRequest += "(SELECT `BOMorder`.`PN`, SUM(IFNULL(`BOMorder`.`Delivered Qty`, 0)) AS `Delivered Qty`, " +
                    "`BOMorder`.`Unitary Qty`, `MFGorder`.`Boards Qty` ";
                SqlRequest += "FROM `BOMorder` LEFT JOIN `BL` ON `BOMorder`.`DN N°`=`BL`.`DN N°` " +
                    "LEFT JOIN `MFGorder` ON `BL`.`MFG Order`=`MFGorder`.`MFG Order` ";
                SqlRequest += "WHERE `BOMorder`.`SuppliedMFR`= '0' AND `BOMorder`.`Returned`= '0' " +
                    "AND `BL`.`Sent`= '1' AND `BL`.`DN N°` = " + QuoteSql(m_strDN);
                SqlRequest += " GROUP BY `BOMorder`.`DN N°`, `BOMorder`.`PN` ";
                SqlRequest += "HAVING SUM(IFNULL(`BOMorder`.`Delivered Qty`, 0)) -`BOMorder`.`Unitary Qty`*" +
                    "`MFGorder`.`Boards Qty`> '0') AS MYSUMTABLE ";
                string condition = "WHERE `BOMorder`.`SuppliedMFR`='0' AND `BOMorder`.`Returned`='0' AND " +
                    "`BL`.`Sent`='1' AND `BL`.`DN N°` = " + QuoteSql(m_strDN);
                condition += " AND `BOMorder`.`PN`= MYSUMTABLE.`PN`";
                // The same FROM part and condition are used by the UPDATE below, so the count
                // shown to the user covers the rows that update targets.
                DataTable Result = m_ConnectedDataBase.SendRequest("SELECT `BOMorder`.`N°` FROM " + SqlRequest + condition);
                #endregion SQL Request
                // Zero matching rows ends here without any update.
                if (Result.Rows.Count == 0)
                {
                    MessageBox.Show("No Potential return part(s) found for the DN '" + m_strDN + "', impossible to update the stock", "Clean Potential Return", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                else if (MessageBox.Show(string.Format("WARNING : '{0}' potential return part(s) have been found for the DN '{1}', "
                    + "ARE YOU SURE you want to clean ALL of them ? NB: this will remove "
                    + "them form the list and WILL NOT UPDATE THE STOCK", Result.Rows.Count, m_strDN),
                    "Clean Potential Return", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                    return false;
                else
                {
                    // The multi-table UPDATE sets Returned=1 on the matching BOMorder rows. The
                    // message reports the affected count returned by the database.
                    int iRowAffected = m_ConnectedDataBase.SendUpdateRequest("UPDATE " + SqlRequest + "SET `Returned`=1 " + condition, ManageDataBase.Access.Write);
                    MessageBox.Show(string.Format("'{0}' potential return part(s) have been returned automatically", iRowAffected), "Clean Potential Return", MessageBoxButtons.OK);
                    return true;
                }
            }
            else
            {
                MessageBox.Show("No Delivery Note found for the DN '" + m_strDN + "', impossible to update the stock", "Clean Potential Return", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return result;
            }
        }

        /// <summary>
        /// Update the stock of the current selected stock in the database
        /// </summary>
        /// <returns>true if the action successfully ended, false otherwise</returns>
        public bool UpdateStock()
        {
            bool result = false;

            int iReturned = m_TBReturned.iValue;
            // A negative quantity or an empty stock list returns false before any database change.
            if (iReturned >= 0 && m_SqlListStock.TotalRow > 0)
            {
                #region InstantStockUpdate
                // Recup MFG Order avec DN
                DataTable MfgDN = m_ConnectedDataBase.SendRequest("SELECT `MFG Order` FROM `BL` WHERE `DN N°`= " + QuoteSql(m_strDN));
                if (MfgDN.Rows.Count == 0)
                {
                    MessageBox.Show("No Manufacturing order found for the DN '" + m_strDN + "', impossible to update the stock", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                // Only the first BL row's MFG Order is used.
                string MFG = MfgDN.Rows[0][0].ToString();

                // Set the returned for the BL of a MFG
                SetReturned(m_ConnectedDataBase, MFG, CurrentPartNumber);

                // Returned is already set for every DN of the MFG order. The selected stock is
                // then raised by the returned quantity, for example Stock 7 with 3 returned is
                // written as 10.
                int Stock = Utils.StringToInt(m_SqlListStock.GetData("Stock"));

                string StockID = (string.IsNullOrEmpty(m_SqlListStock.GetData("ID")) ||
                       m_SqlListStock.GetData("ID") == null) ? "1" : m_SqlListStock.GetData("ID");
                m_ConnectedDataBase.SendRequest(MySQLRequestCreator.UpdateTable("Stock", new string[] { "Stock=" + (Stock + iReturned) },
                    MySQLRequestCreator.CreateCondition("Stock", "ID", StockID)), ManageDataBase.Access.Write);
                #endregion InstantStockUpdate
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Set the return to true for the current Part Number for all DN attached to the MFG order
        /// </summary>
        /// <param name="x_db"></param>
        /// <param name="x_mfgOrder"></param>
        /// <param name="x_PN"></param>
        public static void SetReturned(ManageDataBase x_db, string x_mfgOrder, string x_PN)
        {
            //Selecting all BL present for the curront MFG order
            DataTable iter = x_db.SendRequest("SELECT `DN N°` FROM `BL` WHERE `MFG Order`= " + QuoteSql(x_mfgOrder));
            // Each DN of the MFG order gets its own UPDATE marking this PN returned. With no BL
            // row for the order, nothing is changed.
            for (int i = 0; i < iter.Rows.Count; i++)
            {
                x_db.SendRequest(MySQLRequestCreator.UpdateTable("BOMorder", new string[]
                        { "Returned=1" },
                        MySQLRequestCreator.CreateCondition("BOMorder", "PN", x_PN) + " AND " +
                        MySQLRequestCreator.CreateCondition("BOMorder", "DN N°", iter.Rows[i][0].ToString()) ), ManageDataBase.Access.Write);
            }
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
            this.m_PanelBtnTextBox = new System.Windows.Forms.Panel();
            this.m_lbDescSqlList = new System.Windows.Forms.Label();
            this.m_lbQtyExpected = new System.Windows.Forms.Label();
            this.m_lbDescRet = new System.Windows.Forms.Label();
            this.m_lbDescQtyExpected = new System.Windows.Forms.Label();
            this.m_SqlListStock = new GUI.SqlList();
            this.m_TBReturned = new GUI.IntTextBox();
            this.m_PanelBtnBottom = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // m_PanelBtnTextBox
            // 
            this.m_PanelBtnTextBox.Location = new System.Drawing.Point(258, 3);
            this.m_PanelBtnTextBox.Name = "m_PanelBtnTextBox";
            this.m_PanelBtnTextBox.Size = new System.Drawing.Size(127, 81);
            this.m_PanelBtnTextBox.TabIndex = 4;
            // 
            // m_lbDescSqlList
            // 
            this.m_lbDescSqlList.AutoSize = true;
            this.m_lbDescSqlList.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbDescSqlList.Location = new System.Drawing.Point(4, 120);
            this.m_lbDescSqlList.Name = "m_lbDescSqlList";
            this.m_lbDescSqlList.Size = new System.Drawing.Size(48, 13);
            this.m_lbDescSqlList.TabIndex = 5;
            this.m_lbDescSqlList.Text = "Stock :";
            // 
            // m_lbQtyExpected
            // 
            this.m_lbQtyExpected.AutoSize = true;
            this.m_lbQtyExpected.Location = new System.Drawing.Point(190, 46);
            this.m_lbQtyExpected.Name = "m_lbQtyExpected";
            this.m_lbQtyExpected.Size = new System.Drawing.Size(13, 13);
            this.m_lbQtyExpected.TabIndex = 1;
            this.m_lbQtyExpected.Text = "0";
            // 
            // m_lbDescRet
            // 
            this.m_lbDescRet.AutoSize = true;
            this.m_lbDescRet.Location = new System.Drawing.Point(12, 69);
            this.m_lbDescRet.Name = "m_lbDescRet";
            this.m_lbDescRet.Size = new System.Drawing.Size(146, 13);
            this.m_lbDescRet.TabIndex = 2;
            this.m_lbDescRet.Text = "Quantity put back into stock :";
            // 
            // m_lbDescQtyExpected
            // 
            this.m_lbDescQtyExpected.AutoSize = true;
            this.m_lbDescQtyExpected.Location = new System.Drawing.Point(12, 46);
            this.m_lbDescQtyExpected.Name = "m_lbDescQtyExpected";
            this.m_lbDescQtyExpected.Size = new System.Drawing.Size(148, 13);
            this.m_lbDescQtyExpected.TabIndex = 0;
            this.m_lbDescQtyExpected.Text = "Quantity expected from MFR :";
            // 
            // m_SqlListStock
            // 
            this.m_SqlListStock.ActionOnList = actionSQlList1;
            this.m_SqlListStock.ConnectedDataBase = null;
            this.m_SqlListStock.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F);
            this.m_SqlListStock.Location = new System.Drawing.Point(7, 136);
            this.m_SqlListStock.Margin = new System.Windows.Forms.Padding(2, 4, 2, 4);
            this.m_SqlListStock.Name = "m_SqlListStock";
            this.m_SqlListStock.Params = null;
            this.m_SqlListStock.RowSelection = true;
            this.m_SqlListStock.Size = new System.Drawing.Size(612, 100);
            this.m_SqlListStock.TabIndex = 6;
            // 
            // m_TBReturned
            // 
            this.m_TBReturned.iValue = 0;
            this.m_TBReturned.Location = new System.Drawing.Point(190, 68);
            this.m_TBReturned.Name = "m_TBReturned";
            this.m_TBReturned.Size = new System.Drawing.Size(59, 20);
            this.m_TBReturned.TabIndex = 3;
            // 
            // m_PanelBtnBottom
            // 
            this.m_PanelBtnBottom.Location = new System.Drawing.Point(7, 242);
            this.m_PanelBtnBottom.Name = "m_PanelBtnBottom";
            this.m_PanelBtnBottom.Size = new System.Drawing.Size(200, 48);
            this.m_PanelBtnBottom.TabIndex = 7;
            // 
            // PNreturnBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1007, 306);
            this.Controls.Add(this.m_PanelBtnBottom);
            this.Controls.Add(this.m_PanelBtnTextBox);
            this.Controls.Add(this.m_SqlListStock);
            this.Controls.Add(this.m_lbDescSqlList);
            this.Controls.Add(this.m_lbQtyExpected);
            this.Controls.Add(this.m_TBReturned);
            this.Controls.Add(this.m_lbDescRet);
            this.Controls.Add(this.m_lbDescQtyExpected);
            this.Name = "PNreturnBox";
            this.Text = "PNreturnBox";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
