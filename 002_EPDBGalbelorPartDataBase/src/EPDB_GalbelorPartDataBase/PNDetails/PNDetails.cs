/*
 * A window that shows one part number: its status, stock counts, case picture, its own record and
 * the MPNs attached to it, plus four button panels whose actions the caller supplies. The
 * constructor hands the database to a request helper, a stock manager and both SQL lists, builds
 * the buttons, shows the form and then calls InitData. InitData runs the two status joins, fills
 * the eight stock labels and the picture, then calls RefreshLists, which filters both lists by the
 * part number and calls ResizeComponent to stack every control from top to bottom. The last window
 * size and location are kept in static fields, so all instances share them.
 */
using GUI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Tools;

namespace EPDB_GalbelorPartDataBase
{
	public class PNDetails : FormTemplate
	{
		#region Attributes

		/// <summary>
		/// Used only to find the case image path for the selected part number.
		/// </summary>
		private RequestSimplifier   m_RequestSimplifier;
		/// <summary>
		/// Supplies the eight quantities and record counts that InitData shows in the stock group
		/// box.
		/// </summary>
		private ManageStock         m_StockManagement;
		private CreateButtonArea    m_BtnAreaStock;
		private CreateButtonArea    m_BtnAreaTools;
		private CreateButtonArea    m_BtnAreaLastTools;
		private CreateButtonArea    m_BtnAreaBottom;
		private ManageDataBase      m_ConnectedDataBase;
		public SqlList              m_SqlListPN;
		private Label               m_lbTitle;
		private Label               m_lbTitleSqlListPN;
		private Label               m_lbTitlePN;
		private Panel               m_PanelInfo;
		private Label               label3;
		private Label               m_lbMultiSourceStatusState;
		private Label               m_lbMultiSourceStatus;
		private Label               m_lbECADStatus;
		private Label               m_lbECADStatusState;
		private GroupBox            m_GBStockInfo;
		private Label               m_lbPotReturnState;
		private Label               m_lbInPrepState;
		private Label               m_lbInPrep;
		private Label               m_lbPotReturn;
		private Label               m_lbStockState;
		private Label               m_lbStock;
		private Label               m_lbPotReturnStateRecord;
		private Label               m_lbInPrepStateRecord;
		private Label               m_lbStockStateRecord;
		/// <summary>
		/// Fixed pixel height that ResizeComponent gives the part number list, whatever the form
		/// height.
		/// </summary>
		private int                 m_iHeightSqlListPN     = 120;
		/// <summary>
		/// Gap above the multi-source label, also added twice to the info panel height.
		/// </summary>
		private int                 m_iMargin              = 20;

		private Panel               m_PanelBtnStock;
		private Panel               m_PanelBtnTools;
		private Panel               m_PanelBtnLastTools;
		private PictureBox          m_CasePicture;
		private Label               m_lbTitleSqlListMPN;
		public SqlList              m_SqlListMPN;

		/// <summary>
		/// These empty lists are always replaced by the constructor arguments, and CreateButton
		/// reads Count on each, so a null argument fails there.
		/// </summary>
		private List<STParamsButton>	    m_ActBtnStock           = new List<STParamsButton>();
		private List<STParamsButton>	    m_ActToolsBtn           = new List<STParamsButton>();
		private List<STParamsButton>	    m_ActLastToolsBtn       = new List<STParamsButton>();
		private List<STParamsButton>	    m_ActBottomBtn          = new List<STParamsButton>();
		private Panel                       m_PanelBtnBottom;

		private Label                       m_lbOnOrderStateRecord;
		private Label                       m_lbOnOrderState;
		private Label                       m_lbOnOrder;

		/// <summary>
		/// The part number lives only in the title label's text, so every query in InitData, the
		/// status methods and RefreshLists reads whatever this label holds at call time.
		/// </summary>
		public string PNSelected
		{
			get { return m_lbTitlePN.Text; }
			set { m_lbTitlePN.Text = value; }
		}

		public string CurrentCase
		{
			// Reads the Case column through the PN list's GetData, so it depends on the list
			// having been refreshed first.
			get { return m_SqlListPN.GetData("Case"); }
		}

		public string CurrentMPN
		{
			get { return m_SqlListMPN.GetData("ID"); } 
		}

		public string CurrentMfrItemNo
		{
			get { return m_SqlListMPN.GetData("Mfr Item No"); }
		}

		private int Stock
		{

			// Write-only display setter: 3 gives "3 part(s)" in green, while 0 or a negative count
			// is shown in red.
			set { m_lbStockState.Text = string.Format("{0} part(s)", value); m_lbStockState.ForeColor = (value <= 0) ?  Color.Red: Color.Green; }

		}					   
													  
		private int StockOnOrder						
		{													   
			set { m_lbOnOrderState.Text = string.Format("{0} part(s)", value); m_lbOnOrderState.ForeColor = (value <= 0) ?  Color.Red: Color.Green; }
		}													   
															  
		private int StockPrep
		{

			set { m_lbInPrepState.Text = string.Format("{0} part(s)", value); m_lbInPrepState.ForeColor = (value <= 0) ?  Color.Red: Color.Green; }

		}
		private int StockPotRet
		{

			set { m_lbPotReturnState.Text = string.Format("{0} part(s)", value); m_lbPotReturnState.ForeColor = (value <= 0) ?  Color.Red: Color.Green; }

		}

		private int StockRecord
		{

			// A count of 0 or less hides the label, and no setter shows it again, so a later
			// positive value stays hidden.
			set { m_lbStockStateRecord.Text = string.Format("{0} record(s)", value); if (value <= 0) m_lbStockStateRecord.Hide(); }

		}

		private int OnOrderRecord							
		{													   
			set { m_lbOnOrderStateRecord.Text = string.Format("{0} record(s)", value); if (value <= 0) m_lbOnOrderStateRecord.Hide(); }
		}													   

		private int StockPrepRecord
		{

			set { m_lbInPrepStateRecord.Text = string.Format("{0} record(s)", value); if (value <= 0) m_lbInPrepStateRecord.Hide();}

		}
		private int StockPotRetRecord
		{
			
			set { m_lbPotReturnStateRecord.Text = string.Format("{0} record(s)", value); if (value <= 0) m_lbPotReturnStateRecord.Hide();}

		}

		#endregion

		#region Constructor

		/// <summary>
		/// Order matters: controls exist only after InitializeComponent, PNSelected must be set
		/// before InitData queries it, and the button panels are sized before the final layout.
		/// </summary>
		public PNDetails(ManageDataBase x_DataBase, SqlListParameters x_ParamSqlListPN, SqlListParameters x_ParamSqlListMPN, string x_strPN,
		                List<STParamsButton> x_ActBtnStock,
		                List<STParamsButton> x_ActToolsBtn,
		                List<STParamsButton> x_ActLastToolsBtn,
		                List<STParamsButton> x_ActBottomBtn,
		                ActionSQlList x_ActSqlListPN, ActionSQlList x_ActSqlListMPN, Action x_ActDClickOnPitcure, bool x_previousSize = false)
		{
			InitializeComponent();

			//Attributes
			m_ConnectedDataBase                 = x_DataBase;
			m_RequestSimplifier                 = new RequestSimplifier(m_ConnectedDataBase);
			m_StockManagement                   = new ManageStock(m_ConnectedDataBase);
			PNSelected                          = x_strPN;
			m_ActBottomBtn                      = x_ActBottomBtn;
			m_ActBtnStock                       = x_ActBtnStock;
			m_ActLastToolsBtn                   = x_ActLastToolsBtn;
			m_ActToolsBtn                       = x_ActToolsBtn;

			//SqlList PN
			m_SqlListPN.Params       = x_ParamSqlListPN.SqlList;
			m_SqlListPN.ConnectedDataBase = m_ConnectedDataBase;
			m_SqlListPN.RowSelection = false;
			m_SqlListPN.ActionOnList = x_ActSqlListPN;
			//SqlList MPN
			m_SqlListMPN.Params       = x_ParamSqlListMPN.SqlList;
			// Uses the argument directly, which is the same object stored in m_ConnectedDataBase.
			m_SqlListMPN.ConnectedDataBase = x_DataBase;
			m_SqlListMPN.RowSelection = true;
			m_SqlListMPN.ActionOnList = x_ActSqlListMPN;

			//Event
			m_CasePicture.DoubleClick         += (_, __) => { x_ActDClickOnPitcure(); };
			SizeChanged                       += (_, __) => { ResizeComponent(); };
			// Only ResizeEnd saves the bounds, so these static fields stay empty until a user has
			// moved or resized one of these windows in this process.
			ResizeEnd                         += (_, __) => { m_size = Size; m_location = Location; };


			// This width change fires SizeChanged, so ResizeComponent first runs here with the
			// designer panel sizes, before CreateButton resizes the panels.
			Width += 20;


            CreateButton();

			// Restores the shared bounds only if the caller asks and a size has been recorded;
			// otherwise the designer size plus 20 is kept.
			if (x_previousSize && !m_size.IsEmpty)
			{
				Size     = m_size;
				Location = m_location;
			}
			// The form is shown before InitData, so the labels read "Not initialized" until the
			// queries return.
			Show();
			InitData();
		}

		#endregion

		#region Method
		/// <summary>
		/// Centers the title across the form: with a width of 1224 and label widths 205 and 141, X
		/// is (1224 − 205 − 141) / 2 = 439. The PN label then sits just right of it, dropped by (32
		/// − 25) / 2 = 3 to center it vertically.
		/// </summary>
		public void ResizeComponent()
		{
			m_lbTitle.Location                  = new Point((Size.Width - m_lbTitle.Size.Width - m_lbTitlePN.Size.Width) / 2, 0);
			m_lbTitlePN.Location                = new Point(m_lbTitle.Location.X + m_lbTitle.Size.Width, m_lbTitle.Location.Y + (m_lbTitle.Size.Height - m_lbTitlePN.Size.Height) / 2);
			m_lbTitleSqlListPN.Location         = new Point(0, m_lbTitle.Size.Height + m_lbTitle.Location.Y );

			m_SqlListPN.Location                = new Point(0, m_lbTitleSqlListPN.Location.Y + m_lbTitleSqlListPN.Height);
			m_SqlListPN.AdjustSize(new Size(Size.Width, m_iHeightSqlListPN), 0, true);

			m_PanelInfo.Location                = new Point(0, m_SqlListPN.Location.Y + m_SqlListPN.Size.Height);
			// Fits the two status rows: with widths 130 + 84 and heights 13 + 13 + 2 × 20, the
			// panel is 214 by 66.
			m_PanelInfo.Size                    = new Size(m_lbMultiSourceStatus.Width + m_lbMultiSourceStatusState.Width, m_lbMultiSourceStatus.Height + m_lbECADStatus.Height + m_iMargin * 2);

			m_GBStockInfo.Location              = new Point(0, m_PanelInfo.Size.Height + m_PanelInfo.Location.Y);

			m_lbMultiSourceStatus.Location      = new Point(0, m_iMargin);
			m_lbECADStatus.Location             = new Point(0, 10 + m_lbMultiSourceStatus.Location.Y + m_lbMultiSourceStatus.Size.Height);
			m_lbMultiSourceStatusState.Location = new Point(m_lbMultiSourceStatus.Location.X + m_lbMultiSourceStatus.Size.Width, m_lbMultiSourceStatus.Location.Y);
			m_lbECADStatusState.Location        = new Point(m_lbECADStatus.Location.X + m_lbECADStatus.Size.Width, m_lbECADStatus.Location.Y);

			// The tool panel starts right of whichever reaches further, the stock box or the
			// multi-source value label, at the top of the info panel.
			m_PanelBtnTools.Location            = new Point(new[] { m_GBStockInfo.Location.X + m_GBStockInfo.Size.Width, m_lbMultiSourceStatusState.Location.X + m_lbMultiSourceStatusState.Size.Width }.Max(),
			                                                    m_SqlListPN.Size.Height + m_SqlListPN.Location.Y);
			m_PanelBtnLastTools.Location        = new Point(m_PanelBtnTools.Location.X + m_PanelBtnTools.Size.Width + 10, m_PanelBtnTools.Location.Y);

			m_CasePicture.Location              = new Point(m_PanelBtnLastTools.Location.X + m_PanelBtnLastTools.Size.Width + 10, m_PanelBtnLastTools.Location.Y + 20);
			// The picture is 40 pixels shorter than the tool panel, matching its 20-pixel drop, so
			// it ends 20 pixels above the panel's bottom.
			m_CasePicture.Size                  = new Size(150, m_PanelBtnTools.Size.Height - 40);
			m_CasePicture.Cursor                = Cursors.Hand;

			m_lbTitleSqlListMPN.Location        = new Point(0, m_GBStockInfo.Location.Y + m_GBStockInfo.Height);
			// Size is the outer form size, so the bottom panel stays 125 pixels above the outer
			// bottom edge whatever the height.
			m_PanelBtnBottom.Location           = new Point(0, Size.Height - 125);

			m_SqlListMPN.Location               = new Point(0, m_lbTitleSqlListMPN.Location.Y + m_lbTitleSqlListMPN.Height);
			// The MPN list fills the gap between its title and the bottom panel, less 5 pixels: a
			// title ending at 340 and a panel at 600 give 255.
			m_SqlListMPN.AdjustSize(new Size(Size.Width, m_PanelBtnBottom.Location.Y - m_SqlListMPN.Location.Y - 5), 20, false);
		}

		public void InitData()
		{
			// Both status methods query by PNSelected and fall back to "PN not found" when the
			// part number has no row.
			GetMultiSourceStatus();
			GetECADStatus();

			// The same four stock queries run twice: a second argument of false gives part
			// quantities, true gives record counts, and a third argument of true selects the
			// on-order figures.
			Stock           = m_StockManagement.GetStock(PNSelected, false, false, CheckState.Unchecked);
			StockOnOrder    = m_StockManagement.GetStock(PNSelected, false, true, CheckState.Unchecked);
			StockPrep       = m_StockManagement.GetStockPrep(PNSelected, false);
			StockPotRet     = m_StockManagement.GetStockPotRet(PNSelected, false);
			StockRecord     = m_StockManagement.GetStock(PNSelected, true, false, CheckState.Unchecked);
			OnOrderRecord   = m_StockManagement.GetStock(PNSelected, true, true, CheckState.Unchecked);
			StockPrepRecord = m_StockManagement.GetStockPrep(PNSelected, true);
			StockPotRetRecord = m_StockManagement.GetStockPotRet(PNSelected, true);

			m_CasePicture.ImageLocation = m_RequestSimplifier.GetCaseImagePathFromPN(PNSelected);
			m_CasePicture.SizeMode      = PictureBoxSizeMode.Zoom;

			// Only an empty path sets the error image here. Any other path is left to the picture
			// box to load.
			if (m_CasePicture.ImageLocation == "")
			{
				m_CasePicture.Image = m_CasePicture.ErrorImage;
			}

			// Runs last, because RefreshLists ends with ResizeComponent, which lays out the lists
			// once they hold data.
			RefreshLists();
		}

		private void RefreshLists()
		{
			// The PN list is filtered on the PartNumber table and the MPN list on the
			// PartNumberAssembly table, both by the selected part number.
			m_SqlListPN.RefreshData(MySQLRequestCreator.CreateCondition("PartNumber", "Part Number", PNSelected), null);
			m_SqlListMPN.RefreshData(MySQLRequestCreator.CreateCondition("PartNumberAssembly", "Part Number", PNSelected), null);
			ResizeComponent();
		}

		/// <summary>
		/// Each area follows the same sequence: set spacing and button width, create one button per
		/// entry in its list, apply the entries, then resize its panel to the area size so
		/// ResizeComponent places the next panels from real extents.
		/// </summary>
		private void CreateButton()
		{
			// Button stock
			m_BtnAreaStock = new CreateButtonArea(m_PanelBtnStock);
			// The stock area sets no buttons-per-column value, so it keeps the CreateButtonArea
			// default.
			m_BtnAreaStock.PaddingHorizontal = 0;
			m_BtnAreaStock.PaddingVertical = 0;
			m_BtnAreaStock.WidthButton = 80;
			// Buttons must exist, one per entry, before ChangeParameter applies the list entries
			// to them.
			m_BtnAreaStock.CreateButton(m_ActBtnStock.Count);
			m_BtnAreaStock.ChangeParameter(m_ActBtnStock);
			m_PanelBtnStock.Size = m_BtnAreaStock.GetSize();

            // Button tools
            m_BtnAreaTools = new CreateButtonArea(m_PanelBtnTools);
			m_BtnAreaTools.PaddingHorizontal = 10;
            m_BtnAreaTools.WidthButton = 145;
			// At five buttons per column, the tool panel gets another column for every five
			// entries.
			m_BtnAreaTools.NbBtnPerCol = 5;
			m_BtnAreaTools.CreateButton(m_ActToolsBtn.Count);
			m_BtnAreaTools.ChangeParameter(m_ActToolsBtn);
			m_PanelBtnTools.Size = m_BtnAreaTools.GetSize();

            // Button lasttools
            m_BtnAreaLastTools = new CreateButtonArea(m_PanelBtnLastTools);
            m_BtnAreaLastTools.PaddingHorizontal = 5;
            m_BtnAreaLastTools.WidthButton = 80;
            m_BtnAreaLastTools.NbBtnPerCol = 4;
            m_BtnAreaLastTools.CreateButton(m_ActLastToolsBtn.Count);
            m_BtnAreaLastTools.ChangeParameter(m_ActLastToolsBtn);
            m_PanelBtnLastTools.Size = m_BtnAreaLastTools.GetSize();

            // Button bottom
            m_BtnAreaBottom = new CreateButtonArea(m_PanelBtnBottom);
            m_BtnAreaBottom.PaddingHorizontal = 10;
            m_BtnAreaBottom.WidthButton = 140;
            m_BtnAreaBottom.NbBtnPerCol = 2;
            m_BtnAreaBottom.CreateButton(m_ActBottomBtn.Count);
            m_BtnAreaBottom.ChangeParameter(m_ActBottomBtn);
            m_PanelBtnBottom.Size = m_BtnAreaBottom.GetSize();
        }

		public void GetMultiSourceStatus()
		{
			// Joins PartNumber."Multi-Source Status" to MultiSourceStatus.ID for the selected part
			// number, selecting status text, color and part number in that column order.
			DataTable l_Data = m_ConnectedDataBase.SendRequest(MySQLRequestCreator.SelectInMultitable
			                               (
			                                   new[]
			                                   {
			                                       new Table
			                                       {
			                                           TableName = "MultiSourceStatus",
			                                           Columns = new[]
			                                           {
			                                               new Column {Field = "Multi-source status"},
			                                               new Column {Field = "Color"}
			                                           },
			                                       },
			                                       new Table
			                                       {
			                                            TableName = "PartNumber",
			                                            Columns   = new[]
			                                            {
			                                                new Column {Field = "Part Number"}
			                                            },
			                                       },
			                                   },
			                                   new[]
			                                   {
			                                       new Association
			                                       {
			                                           TableName1 = "PartNumber",
			                                           TableName2 = "MultiSourceStatus",
			                                           Field1     = "Multi-Source Status",
			                                           Field2     = "ID",
			                                       }
			                                   }, MySQLRequestCreator.CreateCondition("PartNumber", "Part Number", PNSelected)));

			if (l_Data.Rows.Count > 0)
			{
				// Only the first row is read; column 0 holds the status text and column 1 a color
				// string turned into a color by Utils.TryConvertColor.
				m_lbMultiSourceStatusState.Text       = l_Data.Rows[0][0].ToString();
				m_lbMultiSourceStatusState.ForeColor  = Utils.TryConvertColor(l_Data.Rows[0][1].ToString());
			}
			else
			{
				// An empty result means the part number matched nothing in the join, so a neutral
				// black message replaces the value.
				m_lbMultiSourceStatusState.Text       = "PN not found";
				m_lbMultiSourceStatusState.ForeColor  = Color.Black;
			}
		}

		public void GetECADStatus()
		{
			// Same pattern as GetMultiSourceStatus, joining PartNumber."ECAD Status" to
			// ECADStatus.ID and returning status text then color.
			DataTable l_Data = m_ConnectedDataBase.SendRequest(MySQLRequestCreator.SelectInMultitable
			                                                   (
			                                                       new[]
			                                                       {
			                                                           new Table
			                                                           {
			                                                               TableName = "ECADStatus",
			                                                               Columns = new[]
			                                                               {
			                                                                   new Column {Field = "ECAD status"},
			                                                                   new Column {Field = "Color"}
			                                                               },
			                                                           },
			                                                           new Table
			                                                           {
			                                                               TableName = "PartNumber",
			                                                               Columns   = new[]
			                                                               {
			                                                                   new Column {Field = "ECAD Status"}
			                                                               },
			                                                           },
			                                                       },
			                                                       new[]
			                                                       {
			                                                           new Association
			                                                           {
			                                                               TableName1 = "PartNumber",
			                                                               TableName2 = "ECADStatus",
			                                                               Field1     = "ECAD Status",
			                                                               Field2     = "ID",
			                                                           }
			                                                       }, MySQLRequestCreator.CreateCondition("PartNumber", "Part Number", PNSelected)));

			// Columns 0 and 1 of the first row are the ECAD status text and its color; a part
			// number with no row shows "PN not found" in black.
			if (l_Data.Rows.Count > 0)
			{
				m_lbECADStatusState.Text     = l_Data.Rows[0][0].ToString();
				m_lbECADStatusState.ForeColor = Utils.TryConvertColor(l_Data.Rows[0][1].ToString());
			}
			else
			{
				m_lbECADStatusState.Text      = "PN not found";
				m_lbECADStatusState.ForeColor = Color.Black;
			}
		}
        #endregion

        #region other method

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
		{
			// Disposes the designer container only on explicit disposal, then lets the base form
			// release its controls.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Code généré par le Concepteur
		private IContainer components = null;
		/// <summary>
		/// These static fields are shared by all instances, written on every ResizeEnd and read by
		/// constructors called with x_previousSize set.
		/// </summary>
		private static Size m_size         = Size.Empty;
		private static Point m_location    = Point.Empty;
		/// <summary>
		///     Required method for Designer support - do not modify
		///     the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            Tools.ActionSQlList actionSQlList1 = new Tools.ActionSQlList();
            Tools.ActionSQlList actionSQlList2 = new Tools.ActionSQlList();
            this.m_lbTitle = new System.Windows.Forms.Label();
            this.m_lbTitleSqlListPN = new System.Windows.Forms.Label();
            this.m_lbTitlePN = new System.Windows.Forms.Label();
            this.m_PanelInfo = new System.Windows.Forms.Panel();
            this.m_lbECADStatus = new System.Windows.Forms.Label();
            this.m_lbECADStatusState = new System.Windows.Forms.Label();
            this.m_lbMultiSourceStatusState = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.m_lbMultiSourceStatus = new System.Windows.Forms.Label();
            this.m_GBStockInfo = new System.Windows.Forms.GroupBox();
            this.m_lbOnOrderStateRecord = new System.Windows.Forms.Label();
            this.m_lbOnOrderState = new System.Windows.Forms.Label();
            this.m_lbOnOrder = new System.Windows.Forms.Label();
            this.m_PanelBtnStock = new System.Windows.Forms.Panel();
            this.m_lbPotReturnStateRecord = new System.Windows.Forms.Label();
            this.m_lbInPrepStateRecord = new System.Windows.Forms.Label();
            this.m_lbStockStateRecord = new System.Windows.Forms.Label();
            this.m_lbPotReturnState = new System.Windows.Forms.Label();
            this.m_lbInPrepState = new System.Windows.Forms.Label();
            this.m_lbInPrep = new System.Windows.Forms.Label();
            this.m_lbPotReturn = new System.Windows.Forms.Label();
            this.m_lbStockState = new System.Windows.Forms.Label();
            this.m_lbStock = new System.Windows.Forms.Label();
            this.m_PanelBtnTools = new System.Windows.Forms.Panel();
            this.m_PanelBtnLastTools = new System.Windows.Forms.Panel();
            this.m_SqlListPN = new GUI.SqlList();
            this.m_CasePicture = new System.Windows.Forms.PictureBox();
            this.m_lbTitleSqlListMPN = new System.Windows.Forms.Label();
            this.m_SqlListMPN = new GUI.SqlList();
            this.m_PanelBtnBottom = new System.Windows.Forms.Panel();
            this.m_PanelInfo.SuspendLayout();
            this.m_GBStockInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_CasePicture)).BeginInit();
            this.SuspendLayout();
            // 
            // m_lbTitle
            // 
            this.m_lbTitle.AutoSize = true;
            this.m_lbTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.3F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.m_lbTitle.Location = new System.Drawing.Point(540, 13);
            this.m_lbTitle.Name = "m_lbTitle";
            this.m_lbTitle.Size = new System.Drawing.Size(205, 32);
            this.m_lbTitle.TabIndex = 1;
            this.m_lbTitle.Text = "PN DETAILS :";
            // 
            // m_lbTitleSqlListPN
            // 
            this.m_lbTitleSqlListPN.AutoSize = true;
            this.m_lbTitleSqlListPN.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbTitleSqlListPN.Location = new System.Drawing.Point(32, 44);
            this.m_lbTitleSqlListPN.Name = "m_lbTitleSqlListPN";
            this.m_lbTitleSqlListPN.Size = new System.Drawing.Size(94, 17);
            this.m_lbTitleSqlListPN.TabIndex = 2;
            this.m_lbTitleSqlListPN.Text = "PN Details :";
            // 
            // m_lbTitlePN
            // 
            this.m_lbTitlePN.AutoSize = true;
            this.m_lbTitlePN.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbTitlePN.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
            this.m_lbTitlePN.Location = new System.Drawing.Point(751, 19);
            this.m_lbTitlePN.Name = "m_lbTitlePN";
            this.m_lbTitlePN.Size = new System.Drawing.Size(141, 25);
            this.m_lbTitlePN.TabIndex = 3;
            this.m_lbTitlePN.Text = "Not Initialized";
            // 
            // m_PanelInfo
            // 
            this.m_PanelInfo.Controls.Add(this.m_lbECADStatus);
            this.m_PanelInfo.Controls.Add(this.m_lbECADStatusState);
            this.m_PanelInfo.Controls.Add(this.m_lbMultiSourceStatusState);
            this.m_PanelInfo.Controls.Add(this.label3);
            this.m_PanelInfo.Controls.Add(this.m_lbMultiSourceStatus);
            this.m_PanelInfo.Location = new System.Drawing.Point(35, 155);
            this.m_PanelInfo.Name = "m_PanelInfo";
            this.m_PanelInfo.Size = new System.Drawing.Size(238, 56);
            this.m_PanelInfo.TabIndex = 4;
            // 
            // m_lbECADStatus
            // 
            this.m_lbECADStatus.AutoSize = true;
            this.m_lbECADStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbECADStatus.Location = new System.Drawing.Point(3, 34);
            this.m_lbECADStatus.Name = "m_lbECADStatus";
            this.m_lbECADStatus.Size = new System.Drawing.Size(88, 13);
            this.m_lbECADStatus.TabIndex = 7;
            this.m_lbECADStatus.Text = "ECAD Status :";
            // 
            // m_lbECADStatusState
            // 
            this.m_lbECADStatusState.AutoSize = true;
            this.m_lbECADStatusState.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbECADStatusState.Location = new System.Drawing.Point(92, 34);
            this.m_lbECADStatusState.Name = "m_lbECADStatusState";
            this.m_lbECADStatusState.Size = new System.Drawing.Size(84, 13);
            this.m_lbECADStatusState.TabIndex = 6;
            this.m_lbECADStatusState.Text = "Not initialized";
            // 
            // m_lbMultiSourceStatusState
            // 
            this.m_lbMultiSourceStatusState.AutoSize = true;
            this.m_lbMultiSourceStatusState.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbMultiSourceStatusState.Location = new System.Drawing.Point(139, 13);
            this.m_lbMultiSourceStatusState.Name = "m_lbMultiSourceStatusState";
            this.m_lbMultiSourceStatusState.Size = new System.Drawing.Size(84, 13);
            this.m_lbMultiSourceStatusState.TabIndex = 5;
            this.m_lbMultiSourceStatusState.Text = "Not initialized";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(-296, -10);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(35, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "label1";
            // 
            // m_lbMultiSourceStatus
            // 
            this.m_lbMultiSourceStatus.AutoSize = true;
            this.m_lbMultiSourceStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbMultiSourceStatus.Location = new System.Drawing.Point(3, 13);
            this.m_lbMultiSourceStatus.Name = "m_lbMultiSourceStatus";
            this.m_lbMultiSourceStatus.Size = new System.Drawing.Size(130, 13);
            this.m_lbMultiSourceStatus.TabIndex = 5;
            this.m_lbMultiSourceStatus.Text = "Multi-sources Status :";
            // 
            // m_GBStockInfo
            // 
            this.m_GBStockInfo.Controls.Add(this.m_lbOnOrderStateRecord);
            this.m_GBStockInfo.Controls.Add(this.m_lbOnOrderState);
            this.m_GBStockInfo.Controls.Add(this.m_lbOnOrder);
            this.m_GBStockInfo.Controls.Add(this.m_PanelBtnStock);
            this.m_GBStockInfo.Controls.Add(this.m_lbPotReturnStateRecord);
            this.m_GBStockInfo.Controls.Add(this.m_lbInPrepStateRecord);
            this.m_GBStockInfo.Controls.Add(this.m_lbStockStateRecord);
            this.m_GBStockInfo.Controls.Add(this.m_lbPotReturnState);
            this.m_GBStockInfo.Controls.Add(this.m_lbInPrepState);
            this.m_GBStockInfo.Controls.Add(this.m_lbInPrep);
            this.m_GBStockInfo.Controls.Add(this.m_lbPotReturn);
            this.m_GBStockInfo.Controls.Add(this.m_lbStockState);
            this.m_GBStockInfo.Controls.Add(this.m_lbStock);
            this.m_GBStockInfo.Location = new System.Drawing.Point(35, 211);
            this.m_GBStockInfo.Margin = new System.Windows.Forms.Padding(0);
            this.m_GBStockInfo.Name = "m_GBStockInfo";
            this.m_GBStockInfo.Size = new System.Drawing.Size(377, 95);
            this.m_GBStockInfo.TabIndex = 5;
            this.m_GBStockInfo.TabStop = false;
            // 
            // m_lbOnOrderStateRecord
            // 
            this.m_lbOnOrderStateRecord.AutoSize = true;
            this.m_lbOnOrderStateRecord.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbOnOrderStateRecord.ForeColor = System.Drawing.Color.Black;
            this.m_lbOnOrderStateRecord.Location = new System.Drawing.Point(177, 34);
            this.m_lbOnOrderStateRecord.Name = "m_lbOnOrderStateRecord";
            this.m_lbOnOrderStateRecord.Size = new System.Drawing.Size(69, 13);
            this.m_lbOnOrderStateRecord.TabIndex = 20;
            this.m_lbOnOrderStateRecord.Text = "Not initialized";
            // 
            // m_lbOnOrderState
            // 
            this.m_lbOnOrderState.AutoSize = true;
            this.m_lbOnOrderState.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbOnOrderState.Location = new System.Drawing.Point(84, 34);
            this.m_lbOnOrderState.Name = "m_lbOnOrderState";
            this.m_lbOnOrderState.Size = new System.Drawing.Size(69, 13);
            this.m_lbOnOrderState.TabIndex = 18;
            this.m_lbOnOrderState.Text = "Not initialized";
            // 
            // m_lbOnOrder
            // 
            this.m_lbOnOrder.AutoSize = true;
            this.m_lbOnOrder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbOnOrder.Location = new System.Drawing.Point(3, 34);
            this.m_lbOnOrder.Name = "m_lbOnOrder";
            this.m_lbOnOrder.Size = new System.Drawing.Size(66, 13);
            this.m_lbOnOrder.TabIndex = 19;
            this.m_lbOnOrder.Text = "On Order :";
            // 
            // m_PanelBtnStock
            // 
            this.m_PanelBtnStock.Location = new System.Drawing.Point(277, 10);
            this.m_PanelBtnStock.Margin = new System.Windows.Forms.Padding(0);
            this.m_PanelBtnStock.Name = "m_PanelBtnStock";
            this.m_PanelBtnStock.Size = new System.Drawing.Size(92, 76);
            this.m_PanelBtnStock.TabIndex = 17;
            // 
            // m_lbPotReturnStateRecord
            // 
            this.m_lbPotReturnStateRecord.AutoSize = true;
            this.m_lbPotReturnStateRecord.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbPotReturnStateRecord.ForeColor = System.Drawing.Color.Black;
            this.m_lbPotReturnStateRecord.Location = new System.Drawing.Point(177, 70);
            this.m_lbPotReturnStateRecord.Name = "m_lbPotReturnStateRecord";
            this.m_lbPotReturnStateRecord.Size = new System.Drawing.Size(69, 13);
            this.m_lbPotReturnStateRecord.TabIndex = 16;
            this.m_lbPotReturnStateRecord.Text = "Not initialized";
            // 
            // m_lbInPrepStateRecord
            // 
            this.m_lbInPrepStateRecord.AutoSize = true;
            this.m_lbInPrepStateRecord.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbInPrepStateRecord.ForeColor = System.Drawing.Color.Black;
            this.m_lbInPrepStateRecord.Location = new System.Drawing.Point(177, 52);
            this.m_lbInPrepStateRecord.Name = "m_lbInPrepStateRecord";
            this.m_lbInPrepStateRecord.Size = new System.Drawing.Size(69, 13);
            this.m_lbInPrepStateRecord.TabIndex = 15;
            this.m_lbInPrepStateRecord.Text = "Not initialized";
            // 
            // m_lbStockStateRecord
            // 
            this.m_lbStockStateRecord.AutoSize = true;
            this.m_lbStockStateRecord.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbStockStateRecord.ForeColor = System.Drawing.Color.Black;
            this.m_lbStockStateRecord.Location = new System.Drawing.Point(177, 16);
            this.m_lbStockStateRecord.Name = "m_lbStockStateRecord";
            this.m_lbStockStateRecord.Size = new System.Drawing.Size(69, 13);
            this.m_lbStockStateRecord.TabIndex = 14;
            this.m_lbStockStateRecord.Text = "Not initialized";
            // 
            // m_lbPotReturnState
            // 
            this.m_lbPotReturnState.AutoSize = true;
            this.m_lbPotReturnState.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbPotReturnState.Location = new System.Drawing.Point(84, 70);
            this.m_lbPotReturnState.Name = "m_lbPotReturnState";
            this.m_lbPotReturnState.Size = new System.Drawing.Size(69, 13);
            this.m_lbPotReturnState.TabIndex = 12;
            this.m_lbPotReturnState.Text = "Not initialized";
            // 
            // m_lbInPrepState
            // 
            this.m_lbInPrepState.AutoSize = true;
            this.m_lbInPrepState.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbInPrepState.Location = new System.Drawing.Point(84, 52);
            this.m_lbInPrepState.Name = "m_lbInPrepState";
            this.m_lbInPrepState.Size = new System.Drawing.Size(69, 13);
            this.m_lbInPrepState.TabIndex = 10;
            this.m_lbInPrepState.Text = "Not initialized";
            // 
            // m_lbInPrep
            // 
            this.m_lbInPrep.AutoSize = true;
            this.m_lbInPrep.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbInPrep.Location = new System.Drawing.Point(3, 52);
            this.m_lbInPrep.Name = "m_lbInPrep";
            this.m_lbInPrep.Size = new System.Drawing.Size(59, 13);
            this.m_lbInPrep.TabIndex = 11;
            this.m_lbInPrep.Text = "In prep. :";
            // 
            // m_lbPotReturn
            // 
            this.m_lbPotReturn.AutoSize = true;
            this.m_lbPotReturn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbPotReturn.Location = new System.Drawing.Point(3, 70);
            this.m_lbPotReturn.Name = "m_lbPotReturn";
            this.m_lbPotReturn.Size = new System.Drawing.Size(75, 13);
            this.m_lbPotReturn.TabIndex = 13;
            this.m_lbPotReturn.Text = "Pot. return :";
            // 
            // m_lbStockState
            // 
            this.m_lbStockState.AutoSize = true;
            this.m_lbStockState.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbStockState.Location = new System.Drawing.Point(84, 16);
            this.m_lbStockState.Name = "m_lbStockState";
            this.m_lbStockState.Size = new System.Drawing.Size(69, 13);
            this.m_lbStockState.TabIndex = 8;
            this.m_lbStockState.Text = "Not initialized";
            // 
            // m_lbStock
            // 
            this.m_lbStock.AutoSize = true;
            this.m_lbStock.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbStock.Location = new System.Drawing.Point(3, 16);
            this.m_lbStock.Name = "m_lbStock";
            this.m_lbStock.Size = new System.Drawing.Size(48, 13);
            this.m_lbStock.TabIndex = 9;
            this.m_lbStock.Text = "Stock :";
            // 
            // m_PanelBtnTools
            // 
            this.m_PanelBtnTools.Location = new System.Drawing.Point(425, 160);
            this.m_PanelBtnTools.Name = "m_PanelBtnTools";
            this.m_PanelBtnTools.Size = new System.Drawing.Size(305, 131);
            this.m_PanelBtnTools.TabIndex = 6;
            // 
            // m_PanelBtnLastTools
            // 
            this.m_PanelBtnLastTools.Location = new System.Drawing.Point(756, 183);
            this.m_PanelBtnLastTools.Name = "m_PanelBtnLastTools";
            this.m_PanelBtnLastTools.Size = new System.Drawing.Size(200, 100);
            this.m_PanelBtnLastTools.TabIndex = 7;
            // 
            // m_SqlListPN
            // 
            this.m_SqlListPN.ActionOnList = actionSQlList1;
            this.m_SqlListPN.ConnectedDataBase = null;
            this.m_SqlListPN.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_SqlListPN.Location = new System.Drawing.Point(35, 64);
            this.m_SqlListPN.Margin = new System.Windows.Forms.Padding(2, 4, 2, 4);
            this.m_SqlListPN.Name = "m_SqlListPN";
            this.m_SqlListPN.Params = null;
            this.m_SqlListPN.RowSelection = true;
            this.m_SqlListPN.Size = new System.Drawing.Size(1144, 80);
            this.m_SqlListPN.TabIndex = 0;
            // 
            // m_CasePicture
            // 
            this.m_CasePicture.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_CasePicture.ErrorImage = global::EPDB_GalbelorPartDataBase.Properties.Resources.ErrorImage;
            this.m_CasePicture.Location = new System.Drawing.Point(965, 155);
            this.m_CasePicture.Name = "m_CasePicture";
            this.m_CasePicture.Size = new System.Drawing.Size(214, 143);
            this.m_CasePicture.TabIndex = 8;
            this.m_CasePicture.TabStop = false;
            // 
            // m_lbTitleSqlListMPN
            // 
            this.m_lbTitleSqlListMPN.AutoSize = true;
            this.m_lbTitleSqlListMPN.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbTitleSqlListMPN.Location = new System.Drawing.Point(38, 318);
            this.m_lbTitleSqlListMPN.Name = "m_lbTitleSqlListMPN";
            this.m_lbTitleSqlListMPN.Size = new System.Drawing.Size(123, 17);
            this.m_lbTitleSqlListMPN.TabIndex = 10;
            this.m_lbTitleSqlListMPN.Text = "Attached MPNs:";
            // 
            // m_SqlListMPN
            // 
            this.m_SqlListMPN.ActionOnList = actionSQlList2;
            this.m_SqlListMPN.ConnectedDataBase = null;
            this.m_SqlListMPN.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_SqlListMPN.Location = new System.Drawing.Point(35, 339);
            this.m_SqlListMPN.Margin = new System.Windows.Forms.Padding(2, 4, 2, 4);
            this.m_SqlListMPN.Name = "m_SqlListMPN";
            this.m_SqlListMPN.Params = null;
            this.m_SqlListMPN.RowSelection = true;
            this.m_SqlListMPN.Size = new System.Drawing.Size(1144, 250);
            this.m_SqlListMPN.TabIndex = 9;
            // 
            // m_PanelBtnBottom
            // 
            this.m_PanelBtnBottom.Location = new System.Drawing.Point(35, 596);
            this.m_PanelBtnBottom.Name = "m_PanelBtnBottom";
            this.m_PanelBtnBottom.Size = new System.Drawing.Size(918, 54);
            this.m_PanelBtnBottom.TabIndex = 11;
            // 
            // PNDetails
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(1204, 662);
            this.Controls.Add(this.m_PanelBtnBottom);
            this.Controls.Add(this.m_lbTitleSqlListMPN);
            this.Controls.Add(this.m_SqlListMPN);
            this.Controls.Add(this.m_CasePicture);
            this.Controls.Add(this.m_PanelBtnLastTools);
            this.Controls.Add(this.m_PanelBtnTools);
            this.Controls.Add(this.m_GBStockInfo);
            this.Controls.Add(this.m_PanelInfo);
            this.Controls.Add(this.m_lbTitlePN);
            this.Controls.Add(this.m_lbTitleSqlListPN);
            this.Controls.Add(this.m_lbTitle);
            this.Controls.Add(this.m_SqlListPN);
            this.Name = "PNDetails";
            this.Text = "PNDetails";
            this.m_PanelInfo.ResumeLayout(false);
            this.m_PanelInfo.PerformLayout();
            this.m_GBStockInfo.ResumeLayout(false);
            this.m_GBStockInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_CasePicture)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
		#endregion
	}
}
