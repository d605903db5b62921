/*
 * Shows one manufacturer part number (MPN) record in a window. The header shows the MPN, an info
 * panel shows the manufacturer, item number and purchasing/quality status, and the window also
 * holds a case picture, two button panels built from supplied button descriptions, and a
 * SmartSqlList of related rows. The constructor connects the list and loads it, then GetData reads
 * the record for m_strMPNID through a joined query and fills the labels and the picture. The
 * list's selection hook reruns GetData only when the selected Part Number changes. Window size and
 * location live in static fields shared by every instance, so a later window can reopen with the
 * last settled bounds.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GUI;
using Tools;
using EPDB_GalbelorPartDataBase.Properties;

namespace EPDB_GalbelorPartDataBase
{
    public class MPNDetails : FormTemplate
    {
        #region Public members declaration
        /// <summary>
        /// Public so callers can reach the list; Case, PartNumber and ShortDesc read columns of its
        /// selected row through GetData.
        /// </summary>
        public SmartSqlList m_SqlListMPN;
        #endregion

        #region Private members declaration
        private ManageDataBase m_ConnectedDataBase;
        private RequestSimplifier m_RequestSimplifier;
        private SqlListParameters m_ParamsList;
        private CreateButtonArea m_BtnTools;
        private CreateButtonArea m_BtnBottom;

        /// <summary>
        /// Static, so shared by all MPNDetails windows: set on every ResizeEnd and reapplied by the
        /// constructor when x_previousSize is true. Size.Empty means no window has been resized
        /// yet, and then nothing is restored.
        /// </summary>
        private static Size m_size = Size.Empty;
        private static Point m_location = Point.Empty;

        /// <summary>
        /// Part Number of the last selected row seen, compared in the selection handler so GetData
        /// reruns only on a real change.
        /// </summary>
        private string m_strOldPartNumber;
        /// <summary>
        /// Used both in the GetData ID restriction and as the $CurrentMFGID value for the list
        /// parameters.
        /// </summary>
        private string m_strMPNID;

        private Label m_lbTitleMPN;
        private Label m_lbTitle;
        private Panel m_PanelInfo;
        private Label m_lbPurchQualStatus;
        private Label m_lbPurchQualStatusState;
        private Label m_lbMPN;
        private Label m_lbMPNState;
        private Label m_lbManufacturerState;
        private Label label3;
        private Label m_lbManufacturer;
        private PictureBox m_CasePicture;
        private Panel m_PanelBtnTools;
        private Panel m_PanelBtnBottom;
        #endregion

        #region Public property

        public string Case
        {
            get { return m_SqlListMPN.GetData("Case"); }
        }

        public string PartNumber
        {
            get { return m_SqlListMPN.GetData("Part Number"); }
        }

        public string ShortDesc
        {
            get { return m_SqlListMPN.GetData("Short Description"); }
        }
        #endregion

        #region Private property
        private string MfrName
        {
            set { m_lbManufacturerState.Text = value; }
            get { return m_lbManufacturerState.Text; }
        }

        /// <summary>
        /// Writes the item number to both the info-panel label and the title label beside "MPN :";
        /// the getter reads the info-panel label.
        /// </summary>
        private string MPNItemNo
        {
            set
            {
                m_lbMPNState.Text = value;
                m_lbTitleMPN.Text = value;
            }
            get { return m_lbMPNState.Text; }
        }

        /// <summary>
        /// The color is set after the text because SetColorPurchStatus reads this property to
        /// choose it.
        /// </summary>
        private string PurchasingQualityStatus
        {
            set
            {
                m_lbPurchQualStatusState.Text = value;
                SetColorPurchStatus(m_lbPurchQualStatusState);
            }
            get { return m_lbPurchQualStatusState.Text; }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Order matters. The designer controls come first, then the list parameters with the MPN
        /// value substituted and the button panels sized to their buttons. Next the list is
        /// connected and filled, the handlers are attached, and the first data load and layout run.
        /// Last comes the optional restore of the previous bounds, then Show.
        /// </summary>
        public MPNDetails(ManageDataBase x_ConnectedDataBase, // Connected Database Object
                             string              x_strMPNID, // ID MPN selected in partnumber form
                   SqlListParameters x_ParamsSqlList,// Sqllist parameters design
                                ActionSQlList         x_ActionList, // Actions on smartsqllist
              List<STParamsButton>             x_ActBtnTools, // Actions of buttons in tools panel
               List<STParamsButton>             x_ActBtnBottom, // Actions of buttons in bottom panel
                                     Action         x_ActDClickPicture, // Action on case image double click
        bool                    x_previousSize = false) // True if the size of the form is restored, false otherwise
        {
            InitializeComponent();

            m_ConnectedDataBase = x_ConnectedDataBase;

            m_strMPNID = x_strMPNID;

            // InitWildChar reads m_strMPNID, so that field must be assigned first.
            m_ParamsList = Utils.ChangeSqlListParameters(x_ParamsSqlList, InitWildChar());
            // The panel is resized to whatever the created buttons need; ResizeComponent uses that
            // size to place the list below it.
            m_BtnTools = new CreateButtonArea(m_PanelBtnTools) { NbBtnPerCol = 2, PaddingHorizontal = 2, PaddingVertical = 2, WidthButton = 80 };
            m_BtnTools.CreateButton(x_ActBtnTools.Count);
            m_BtnTools.ChangeParameter(x_ActBtnTools);
            m_PanelBtnTools.Size = m_BtnTools.GetSize();

            m_BtnBottom = new CreateButtonArea(m_PanelBtnBottom) { NbBtnPerCol = 3, PaddingHorizontal = 15, PaddingVertical = 2, WidthButton = 150 };
            m_BtnBottom.CreateButton(x_ActBtnBottom.Count);
            m_BtnBottom.ChangeParameter(x_ActBtnBottom);
            m_PanelBtnBottom.Size = m_BtnBottom.GetSize();
            
            // Initialize the smartsqllist
            m_SqlListMPN.ConnectedDataBase = m_ConnectedDataBase;
            m_SqlListMPN.Params = m_ParamsList.SqlList;
            m_SqlListMPN.m_ParamsSmartList = m_ParamsList.SmartSqlList;
            m_SqlListMPN.ActionOnList = x_ActionList;
            m_SqlListMPN.Desc = "PN(s)";
            
            // Fills the list before its first Part Number is captured into m_strOldPartNumber.
            m_SqlListMPN.RefreshAll();

            m_strOldPartNumber = m_SqlListMPN.GetData("Part Number");
            // Created before GetData, which uses it to look up the case image path.
            m_RequestSimplifier = new RequestSimplifier(m_ConnectedDataBase);
            // Resize component
            this.ResizeEnd += (_, __) =>
              {
                  m_size = Size;
                  m_location = Location;
              };

            // SizeChanged also fires for the size restore below, so layout follows it too.
            this.SizeChanged += (_, __) =>
            {
                ResizeComponent();
            };

            GetData();

            // Resize all component.
            ResizeComponent();

            // Assigns over whatever m_ActSelectedIndexChanged the supplied x_ActionList carried.
            // Example: selecting another row with the same Part Number changes nothing; selecting
            // a row with a different one stores it and reruns GetData.
            m_SqlListMPN.ActionOnList.m_ActSelectedIndexChanged = () =>
            {
                if (m_strOldPartNumber != m_SqlListMPN.GetData("Part Number"))
                {
                    m_strOldPartNumber = m_SqlListMPN.GetData("Part Number");
                    GetData();
                };
            };

            m_CasePicture.DoubleClick += (_, __) =>
            {
                x_ActDClickPicture();
            };

            // Moves the info panel to the back of the z-order, behind any control it overlaps.
            m_PanelInfo.SendToBack();

            // The first window opened keeps its designer size, because m_size is still empty then.
            if (x_previousSize && !m_size.IsEmpty)
            {
                Size = m_size;
                Location = m_location;
            }
            Show();
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Reloads only the list; the info labels and picture are not re-queried here.
        /// </summary>
        public void RefreshList()
        {
            m_SqlListMPN.RefreshAll();
        }

        /// <summary>
        /// Tests substrings in the order Approved, Restricted, Forbidden, so a status containing
        /// several of them gets the first match's color. A status matching none, including an empty
        /// one, leaves the label's color unchanged.
        /// </summary>
        public void SetColorPurchStatus(Label x_lbToColor)
        {
            if (PurchasingQualityStatus.Contains("Approved"))
            {
                x_lbToColor.ForeColor = Color.Green;
            }
            else if (PurchasingQualityStatus.Contains("Restricted"))
            {
                x_lbToColor.ForeColor = Color.FromArgb(255, 128, 0);
            }
            else if (PurchasingQualityStatus.Contains("Forbidden"))
            {
                x_lbToColor.ForeColor = Color.Red;
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Reads MfrPartNumber joined to MfrName and PurchasingQualityStatus through their ID
        /// fields, restricted to the row whose ID is m_strMPNID. With no row the three labels
        /// become empty strings. The picture comes from the list's selected Part Number, not from
        /// the MPN row.
        /// </summary>
        private void GetData()
        {
            DataTable results = m_ConnectedDataBase.SendRequest(MySQLRequestCreator.SelectInMultitable(new ParamsSqlList
            {
                Tables = new Table[]
                {
                    new Table{ TableName = "MfrPartNumber",
                               Columns   = new Column[]
                               {
                                   new Column { Field = "Mfr Item No" }
                               }
                    },
                    new Table{ TableName = "MfrName",
                               Columns   = new Column[]
                               {
                                   new Column { Field = "Manufacturer Name" }
                               }
                    },
                    new Table { TableName = "PurchasingQualityStatus",
                                Columns   = new Column[]
                                {
                                    new Column { Field = "Purchasing and quality status" }
                                }
                    }
                },

                Associations = new Association[]
                {
                    new Association { TableName1 = "MfrPartNumber", Field1 = "Manufacturer Name",         
                                                TableName2 = "MfrName", Field2 = "ID" },
                    new Association { TableName1 = "MfrPartNumber", Field1 = "Purchasing & Quality Status",
                                                TableName2 = "PurchasingQualityStatus", Field2 = "ID" },
                },

                Conditions = new Condition[]
                {
                    new Condition { Table = "MfrPartNumber", Restriction = "ID=" + m_strMPNID }
                }

            }), ManageDataBase.Access.Read);

            // If several rows come back, only the first is used.
            if (results.Rows.Count > 0)
            {
                MfrName = results.Rows[0]["Manufacturer Name"].ToString();
                MPNItemNo   = results.Rows[0]["Mfr Item No"].ToString();
                PurchasingQualityStatus = results.Rows[0]["Purchasing and quality status"].ToString();
            }
            else
            {
                MfrName = "";
                MPNItemNo = "";
                PurchasingQualityStatus = "";
            }

            m_CasePicture.ImageLocation = m_RequestSimplifier.GetCaseImagePathFromPN(m_SqlListMPN.GetData("Part Number"));
            // Zoom scales the image to fit the box while keeping its aspect ratio.
            m_CasePicture.SizeMode = PictureBoxSizeMode.Zoom;

            // An empty path means no image for this part number, so the designer's ErrorImage
            // resource is shown instead.
            if(m_CasePicture.ImageLocation == "")
            {
                m_CasePicture.Image = m_CasePicture.ErrorImage;    
            }
        }

        // Params for SQLList wild char
        Dictionary<string, string> InitWildChar()
        {
            // Passed with x_ParamsSqlList to Utils.ChangeSqlListParameters, pairing the
            // $CurrentMFGID key with this window's MPN ID.
            Dictionary<string, string> m_Params = new Dictionary<string, string>();
            m_Params.Add("$CurrentMFGID", m_strMPNID);

            return m_Params;
        }

        /// <summary>
        /// Recomputes the layout from the current form size. The picture and tool panel sit 20
        /// pixels in from the right, the info panel goes under the MPN title, and the bottom
        /// buttons sit 155 pixels above the bottom edge. The list starts below whichever of the
        /// info panel or tool panel ends lower; e.g. if these end at 213 and 230, the list starts
        /// at 230 and its height is the bottom panel's top minus 230 minus 5.
        /// </summary>
        public void ResizeComponent()
        {
            // Centers the two title labels as a pair; with the designer sizes (form 1017, labels
            // 97 and 141) m_lbTitle lands at x = 779 / 2 = 389.
            m_lbTitle.Location = new Point((this.Size.Width - m_lbTitle.Size.Width - m_lbTitleMPN.Size.Width) / 2, 0);
            // Puts the MPN label just right of the title and centers it vertically on it: (32 -
            // 25) / 2 = 3 with the designer heights.
            m_lbTitleMPN.Location = new Point(m_lbTitle.Location.X + m_lbTitle.Size.Width, m_lbTitle.Location.Y + (m_lbTitle.Size.Height - m_lbTitleMPN.Size.Height) / 2);

            m_CasePicture.Location = new Point(this.Size.Width - m_CasePicture.Size.Width - 20, 0);

            m_PanelBtnTools.Location = new Point(this.Size.Width - m_PanelBtnTools.Size.Width - 20, m_CasePicture.Location.Y + m_CasePicture.Size.Height);

            m_PanelInfo.Location = new Point(0, m_lbTitleMPN.Location.Y + m_lbTitleMPN.Size.Height);

            m_PanelBtnBottom.Location = new Point(0, (this.Size.Height - 155));

            m_SqlListMPN.Location = new Point(0, (new int[] { m_PanelInfo.Location.Y + m_PanelInfo.Size.Height, m_PanelBtnTools.Location.Y + m_PanelBtnTools.Size.Height }).Max());

            // Resize SqlList
            m_SqlListMPN.AdjustSize(new Size(this.Size.Width, m_PanelBtnBottom.Location.Y - m_SqlListMPN.Location.Y - 5), 20);
        }
        #endregion

        #region Generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components stays null unless the designer adds container-owned components; child
            // controls in Controls are disposed by the base Form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Tools.ActionSQlList actionSQlList1 = new Tools.ActionSQlList();
            this.m_lbTitleMPN = new System.Windows.Forms.Label();
            this.m_lbTitle = new System.Windows.Forms.Label();
            this.m_PanelInfo = new System.Windows.Forms.Panel();
            this.m_lbPurchQualStatus = new System.Windows.Forms.Label();
            this.m_lbPurchQualStatusState = new System.Windows.Forms.Label();
            this.m_lbMPN = new System.Windows.Forms.Label();
            this.m_lbMPNState = new System.Windows.Forms.Label();
            this.m_lbManufacturerState = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.m_lbManufacturer = new System.Windows.Forms.Label();
            this.m_CasePicture = new System.Windows.Forms.PictureBox();
            this.m_PanelBtnTools = new System.Windows.Forms.Panel();
            this.m_PanelBtnBottom = new System.Windows.Forms.Panel();
            this.m_SqlListMPN = new GUI.SmartSqlList();
            this.m_PanelInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_CasePicture)).BeginInit();
            this.SuspendLayout();
            // 
            // m_lbTitleMPN
            // 
            this.m_lbTitleMPN.AutoSize = true;
            this.m_lbTitleMPN.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbTitleMPN.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
            this.m_lbTitleMPN.Location = new System.Drawing.Point(505, 15);
            this.m_lbTitleMPN.Name = "m_lbTitleMPN";
            this.m_lbTitleMPN.Size = new System.Drawing.Size(141, 25);
            this.m_lbTitleMPN.TabIndex = 5;
            this.m_lbTitleMPN.Text = "Not initialized";
            // 
            // m_lbTitle
            // 
            this.m_lbTitle.AutoSize = true;
            this.m_lbTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.3F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.m_lbTitle.Location = new System.Drawing.Point(402, 9);
            this.m_lbTitle.Name = "m_lbTitle";
            this.m_lbTitle.Size = new System.Drawing.Size(97, 32);
            this.m_lbTitle.TabIndex = 4;
            this.m_lbTitle.Text = "MPN :";
            // 
            // m_PanelInfo
            // 
            this.m_PanelInfo.Controls.Add(this.m_lbPurchQualStatus);
            this.m_PanelInfo.Controls.Add(this.m_lbPurchQualStatusState);
            this.m_PanelInfo.Controls.Add(this.m_lbMPN);
            this.m_PanelInfo.Controls.Add(this.m_lbMPNState);
            this.m_PanelInfo.Controls.Add(this.m_lbManufacturerState);
            this.m_PanelInfo.Controls.Add(this.label3);
            this.m_PanelInfo.Controls.Add(this.m_lbManufacturer);
            this.m_PanelInfo.Location = new System.Drawing.Point(2, 108);
            this.m_PanelInfo.Name = "m_PanelInfo";
            this.m_PanelInfo.Size = new System.Drawing.Size(409, 105);
            this.m_PanelInfo.TabIndex = 6;
            // 
            // m_lbPurchQualStatus
            // 
            this.m_lbPurchQualStatus.AutoSize = true;
            this.m_lbPurchQualStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbPurchQualStatus.Location = new System.Drawing.Point(3, 77);
            this.m_lbPurchQualStatus.Name = "m_lbPurchQualStatus";
            this.m_lbPurchQualStatus.Size = new System.Drawing.Size(186, 13);
            this.m_lbPurchQualStatus.TabIndex = 9;
            this.m_lbPurchQualStatus.Text = "Purchasing and Quality Status :";
            // 
            // m_lbPurchQualStatusState
            // 
            this.m_lbPurchQualStatusState.AutoSize = true;
            this.m_lbPurchQualStatusState.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbPurchQualStatusState.Location = new System.Drawing.Point(195, 77);
            this.m_lbPurchQualStatusState.Name = "m_lbPurchQualStatusState";
            this.m_lbPurchQualStatusState.Size = new System.Drawing.Size(84, 13);
            this.m_lbPurchQualStatusState.TabIndex = 8;
            this.m_lbPurchQualStatusState.Text = "Not initialized";
            // 
            // m_lbMPN
            // 
            this.m_lbMPN.AutoSize = true;
            this.m_lbMPN.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbMPN.Location = new System.Drawing.Point(25, 43);
            this.m_lbMPN.Name = "m_lbMPN";
            this.m_lbMPN.Size = new System.Drawing.Size(164, 13);
            this.m_lbMPN.TabIndex = 7;
            this.m_lbMPN.Text = "Manufacturer Part Number :";
            // 
            // m_lbMPNState
            // 
            this.m_lbMPNState.AutoSize = true;
            this.m_lbMPNState.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbMPNState.Location = new System.Drawing.Point(195, 43);
            this.m_lbMPNState.Name = "m_lbMPNState";
            this.m_lbMPNState.Size = new System.Drawing.Size(84, 13);
            this.m_lbMPNState.TabIndex = 6;
            this.m_lbMPNState.Text = "Not initialized";
            // 
            // m_lbManufacturerState
            // 
            this.m_lbManufacturerState.AutoSize = true;
            this.m_lbManufacturerState.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbManufacturerState.Location = new System.Drawing.Point(195, 13);
            this.m_lbManufacturerState.Name = "m_lbManufacturerState";
            this.m_lbManufacturerState.Size = new System.Drawing.Size(84, 13);
            this.m_lbManufacturerState.TabIndex = 5;
            this.m_lbManufacturerState.Text = "Not initialized";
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
            // m_lbManufacturer
            // 
            this.m_lbManufacturer.AutoSize = true;
            this.m_lbManufacturer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbManufacturer.Location = new System.Drawing.Point(99, 13);
            this.m_lbManufacturer.Name = "m_lbManufacturer";
            this.m_lbManufacturer.Size = new System.Drawing.Size(90, 13);
            this.m_lbManufacturer.TabIndex = 5;
            this.m_lbManufacturer.Text = "Manufacturer :";
            // 
            // m_CasePicture
            // 
            this.m_CasePicture.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_CasePicture.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_CasePicture.ErrorImage = global::EPDB_GalbelorPartDataBase.Properties.Resources.ErrorImage;
            this.m_CasePicture.Location = new System.Drawing.Point(893, 7);
            this.m_CasePicture.Name = "m_CasePicture";
            this.m_CasePicture.Size = new System.Drawing.Size(100, 100);
            this.m_CasePicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.m_CasePicture.TabIndex = 10;
            this.m_CasePicture.TabStop = false;
            // 
            // m_PanelBtnTools
            // 
            this.m_PanelBtnTools.Location = new System.Drawing.Point(792, 113);
            this.m_PanelBtnTools.Name = "m_PanelBtnTools";
            this.m_PanelBtnTools.Size = new System.Drawing.Size(200, 100);
            this.m_PanelBtnTools.TabIndex = 11;
            // 
            // m_PanelBtnBottom
            // 
            this.m_PanelBtnBottom.Location = new System.Drawing.Point(18, 462);
            this.m_PanelBtnBottom.Name = "m_PanelBtnBottom";
            this.m_PanelBtnBottom.Size = new System.Drawing.Size(974, 54);
            this.m_PanelBtnBottom.TabIndex = 13;
            // 
            // m_SqlListMPN
            // 
            this.m_SqlListMPN.Desc = "Total";
            this.m_SqlListMPN.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_SqlListMPN.Location = new System.Drawing.Point(18, 220);
            this.m_SqlListMPN.ActionOnList = actionSQlList1;
            this.m_SqlListMPN.ConnectedDataBase = null;
            this.m_SqlListMPN.Params = null;
            this.m_SqlListMPN.Margin = new System.Windows.Forms.Padding(2, 4, 2, 4);
            this.m_SqlListMPN.Name = "m_SqlListMPN";
            this.m_SqlListMPN.RowSelection = true;
            this.m_SqlListMPN.Size = new System.Drawing.Size(974, 235);
            this.m_SqlListMPN.TabIndex = 14;
            // 
            // MPNDetails
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(1017, 528);
            this.Controls.Add(this.m_SqlListMPN);
            this.Controls.Add(this.m_PanelBtnBottom);
            this.Controls.Add(this.m_PanelBtnTools);
            this.Controls.Add(this.m_CasePicture);
            this.Controls.Add(this.m_PanelInfo);
            this.Controls.Add(this.m_lbTitleMPN);
            this.Controls.Add(this.m_lbTitle);
            this.Name = "MPNDetails";
            this.Text = "MPNDetails";
            this.m_PanelInfo.ResumeLayout(false);
            this.m_PanelInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_CasePicture)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
