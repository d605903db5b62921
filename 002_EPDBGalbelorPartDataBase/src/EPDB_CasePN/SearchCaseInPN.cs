/*
 * A window that shows one case record (name, PCB footprint, comment and picture) above a list of
 * the part numbers tied to it. The constructor builds the controls, puts the passed case into the
 * title, swaps $CurrentCase in the list parameters for that case, lays out two button areas from
 * caller-supplied descriptions, loads the list and then reads the case row through GetData.
 * ResizeComponent places every control from the form's current size and runs on each size change.
 * The static m_size and m_location are shared by all instances, so a window opened later with
 * x_previousSize true reuses the size and position saved by the last ResizeEnd.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using Tools;
using GUI;

namespace EPDB_GalbelorPartDataBase
{
    public class SearchCaseInPN : FormTemplate
    {
        #region VARIABLE
        // static
        static private Size m_size = Size.Empty;
        static private Point m_location = Point.Empty;


        // Buttons
        private CreateButtonArea m_BtnBottom;
        private CreateButtonArea m_BtnTools;

        // database
        private ManageDataBase m_ConnectedDataBase;
        private SqlListParameters m_ParamsList;
        RequestSimplifier m_RequestSimplifier;

        // components
        private System.Windows.Forms.Panel m_PanelInfo;
        private System.Windows.Forms.Label m_lbComment;
        private System.Windows.Forms.Label m_lbCommentState;
        private System.Windows.Forms.Label m_lbPCBfpState;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label m_lbPCBfp;
        private System.Windows.Forms.Label m_lbTitleCase;
        private System.Windows.Forms.Label m_lbTitle;
        private System.Windows.Forms.Panel m_PanelBtnBottom;
        private System.Windows.Forms.Panel m_PanelBtnTools;
        private System.Windows.Forms.PictureBox m_CasePicture;
        public GUI.SmartSqlList m_SqlListCase;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The title label is the only store of the current case: InitWildChar and the condition in
        /// GetData both read it back from the label text.
        /// </summary>
        public string strCase { get { return m_lbTitleCase.Text; } set { m_lbTitleCase.Text = value; } }
        public string strPCBfp { get { return m_lbPCBfpState.Text; } set { m_lbPCBfpState.Text = value; } }
        public string strComment { get { return m_lbCommentState.Text; } set { m_lbCommentState.Text = value; } }
        /// <summary>
        /// Both selection properties read a named column of the list's current row through the
        /// list's own GetData, not from the case fields above.
        /// </summary>
        public string strSelectedPN => m_SqlListCase.GetData("Part Number");
        public string strSelectShortDesc => m_SqlListCase.GetData("Short Description");
        #endregion

        public SearchCaseInPN(ManageDataBase x_ConnectedDataBase,
                              string x_strCase,
                              SqlListParameters x_ParamsSqlList,                        // parametre sqllist
                              ActionSQlList    x_ActionList,                            // action right click on sqllist
                              List<STParamsButton> x_ActBtnTools,                       // Button on tools
                              List<STParamsButton> x_ActBtnBottom,                      // Button on bottom
                              Action x_ActDClickPicture,                                // action on picture
                              bool x_previousSize = false)                              // save the size or not
        {

            // initalize the database
            InitializeComponent();
            m_ConnectedDataBase = x_ConnectedDataBase;
            // Must run before the next line, because InitWildChar reads strCase from the label;
            // otherwise the wildcard would receive the designer text "Not initialized".
            strCase = x_strCase;
            // The wildcard map is applied once here, so m_ParamsList keeps the case value from
            // construction time even if the title changes later.
            m_ParamsList = Utils.ChangeSqlListParameters(x_ParamsSqlList, InitWildChar());

            

            // CreateButton
            m_BtnTools = new CreateButtonArea(m_PanelBtnTools);
            m_BtnTools.NbBtnPerCol = 2;
            m_BtnTools.PaddingHorizontal = 2;
            m_BtnTools.PaddingVertical = 2;
            m_BtnTools.WidthButton = 80;
            // Buttons are created first, one per description, and only then configured from the
            // same list, so the two calls must see the same count.
            m_BtnTools.CreateButton(x_ActBtnTools.Count);
            m_BtnTools.ChangeParameter(x_ActBtnTools);

            // The panel is shrunk or grown to the button grid; ResizeComponent later uses this
            // size to right-align the panel.
            m_PanelBtnTools.Size = m_BtnTools.GetSize();


            m_BtnBottom = new CreateButtonArea(m_PanelBtnBottom);
            m_BtnBottom.NbBtnPerCol = 1;
            m_BtnBottom.PaddingHorizontal = 20;
            m_BtnBottom.PaddingVertical = 2;
            m_BtnBottom.WidthButton = 140;
            m_BtnBottom.CreateButton(x_ActBtnBottom.Count);
            m_BtnBottom.ChangeParameter(x_ActBtnBottom);

            m_PanelBtnBottom.Size = m_BtnBottom.GetSize();


            // Initiliaze SqlList
            m_SqlListCase.ConnectedDataBase = m_ConnectedDataBase;
            m_SqlListCase.Params = m_ParamsList.SqlList;
            m_SqlListCase.m_ParamsSmartList = m_ParamsList.SmartSqlList;
            m_SqlListCase.Desc = "PN(s)";
            m_SqlListCase.ActionOnList = x_ActionList;
            m_SqlListCase.RefreshAll(null, null);


            // SqlRequestTool
            m_RequestSimplifier = new RequestSimplifier(m_ConnectedDataBase);


            // get Info
            GetData();

            // resize
            SizeChanged += ((object _,EventArgs __) => { ResizeComponent(); });
            ResizeEnd += ((object _, EventArgs __) =>
            {
                m_size = Size;
                m_location = Location;
            });
            // Runs the layout once now, since SizeChanged may not fire before the window is shown;
            // restoring a saved Size below fires it again if the size differs.
            ResizeComponent();

            // picture
            m_CasePicture.DoubleClick += ((object _, EventArgs __) =>
            {
                x_ActDClickPicture();
            });

            // size
            if (x_previousSize && !m_size.IsEmpty)
            {
                Size = m_size;
                Location = m_location;
            }

            Show();
        }        

        /// <summary>
        /// Returns a one-entry map from "$CurrentCase" to whatever the title label holds at call
        /// time.
        /// </summary>
        public Dictionary<string, string> InitWildChar()
        {
            Dictionary<string, string> WildChar = new Dictionary<string, string>();

            WildChar.Add("$CurrentCase", strCase);
            
            return WildChar;
        }
        /// <summary>
        /// Reloads the list and then the case fields; the list still uses the parameters built in
        /// the constructor.
        /// </summary>
        public void RefreshData()
        {
            m_SqlListCase.RefreshAll(null, null);
            GetData();
        }
        public void ResizeComponent()
        {
            // titre et picture 
            m_lbTitle.Location = new Point((Size.Width - m_lbTitle.Size.Width - m_lbTitleCase.Size.Width) / 2, 0); // places le titre au milieu de l'ecran
            // Puts the case label right after the title and centers it vertically on it: heights
            // 32 and 25 give an offset of (32-25)/2 = 3.
            m_lbTitleCase.Location = new Point(m_lbTitle.Location.X + m_lbTitle.Size.Width, m_lbTitle.Location.Y + (m_lbTitle.Size.Height - m_lbTitleCase.Size.Height) / 2);
            m_CasePicture.Location = new Point(Size.Width - m_CasePicture.Size.Width - 20, 0);

            // Panel button
            m_PanelBtnTools.Location = new Point(Size.Width - m_PanelBtnTools.Size.Width - 20, m_CasePicture.Location.Y + m_CasePicture.Size.Height);


            // panel Info 
            m_PanelInfo.Location = new Point(0, m_lbTitleCase.Location.Y + m_lbTitleCase.Size.Height);


            // Panel button bottom
            m_PanelBtnBottom.Location = new Point(0, Size.Height - 95);


            // Sqllist
            m_SqlListCase.Location = new Point( 0, new int[] { m_PanelInfo.Location.Y + m_PanelInfo.Size.Height, m_PanelBtnTools.Location.Y + m_PanelBtnTools.Size.Height }.Max());
            // The list height fills the space down to 5 px above the bottom panel; a small form
            // can make this negative.
            m_SqlListCase.AdjustSize(new Size(Size.Width, m_PanelBtnBottom.Location.Y - m_SqlListCase.Location.Y - 5), 20);
        }

        /// <summary>
        /// Selects Case, Comment, Image and Allegro_PCB_Footprint from the Case table where Case
        /// equals the title text, and uses only the first row. A found row overwrites the title
        /// with the stored case value; no row clears the title, both labels and the image path, so
        /// later calls then query with an empty case.
        /// </summary>
        private void GetData()
        {
            

            // request
            DataTable GetInfoCase = m_ConnectedDataBase.SendRequest(        // send
                      MySQLRequestCreator.SelectInMultitable(new ParamsSqlList()// create sql request
                      {
                          Tables = new Table[]
                          {
                              new Table()
                              {
                                  TableName = "Case",
                                  Columns = new Column[]{ new Column { Field = "Case" },
                                                          new Column { Field = "Comment" },
                                                          new Column { Field = "Image" },
                                                          new Column { Field = "Allegro_PCB_Footprint" }
                                  }
                              }
                          },
                          Conditions = new Condition[]
                          {
                              new Condition()
                              {
                                  Table = "Case",
                                  Restriction = "Case=" + strCase
                              }
                          }
                      }),
                      ManageDataBase.Access.Read);

            if (GetInfoCase.Rows.Count > 0)
            {
                strCase = GetInfoCase.Rows[0]["Case"].ToString();
                strPCBfp = GetInfoCase.Rows[0]["Allegro_PCB_Footprint"].ToString();
                strComment = GetInfoCase.Rows[0]["Comment"].ToString();
                m_CasePicture.ImageLocation = GetInfoCase.Rows[0]["Image"].ToString();
            }
            else
            {
                strCase = "";
                strPCBfp = "";
                strComment = "";
                m_CasePicture.ImageLocation = "";
            }

            // Adjust picture
            m_CasePicture.SizeMode = PictureBoxSizeMode.Zoom;

            // With no image path the picture box shows its ErrorImage resource instead of staying
            // blank.
            if (m_CasePicture.ImageLocation == "")
            {
                m_CasePicture.Image = m_CasePicture.ErrorImage;
            }
            
        }




        #region Component
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
     
        /// <summary>
        /// Designer positions set here are replaced by ResizeComponent once the constructor runs.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_PanelInfo = new System.Windows.Forms.Panel();
            this.m_lbComment = new System.Windows.Forms.Label();
            this.m_lbCommentState = new System.Windows.Forms.Label();
            this.m_lbPCBfpState = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.m_lbPCBfp = new System.Windows.Forms.Label();
            this.m_lbTitleCase = new System.Windows.Forms.Label();
            this.m_lbTitle = new System.Windows.Forms.Label();
            this.m_PanelBtnBottom = new System.Windows.Forms.Panel();
            this.m_PanelBtnTools = new System.Windows.Forms.Panel();
            this.m_CasePicture = new System.Windows.Forms.PictureBox();
            this.m_SqlListCase = new GUI.SmartSqlList();
            this.m_PanelInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_CasePicture)).BeginInit();
            this.SuspendLayout();
            // 
            // m_PanelInfo
            // 
            this.m_PanelInfo.Controls.Add(this.m_lbComment);
            this.m_PanelInfo.Controls.Add(this.m_lbCommentState);
            this.m_PanelInfo.Controls.Add(this.m_lbPCBfpState);
            this.m_PanelInfo.Controls.Add(this.label3);
            this.m_PanelInfo.Controls.Add(this.m_lbPCBfp);
            this.m_PanelInfo.Location = new System.Drawing.Point(8, 108);
            this.m_PanelInfo.Name = "m_PanelInfo";
            this.m_PanelInfo.Size = new System.Drawing.Size(391, 71);
            this.m_PanelInfo.TabIndex = 17;
            // 
            // m_lbComment
            // 
            this.m_lbComment.AutoSize = true;
            this.m_lbComment.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbComment.Location = new System.Drawing.Point(31, 45);
            this.m_lbComment.Name = "m_lbComment";
            this.m_lbComment.Size = new System.Drawing.Size(66, 13);
            this.m_lbComment.TabIndex = 7;
            this.m_lbComment.Text = "Comment :";
            // 
            // m_lbCommentState
            // 
            this.m_lbCommentState.AutoSize = true;
            this.m_lbCommentState.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbCommentState.Location = new System.Drawing.Point(103, 45);
            this.m_lbCommentState.Name = "m_lbCommentState";
            this.m_lbCommentState.Size = new System.Drawing.Size(86, 13);
            this.m_lbCommentState.TabIndex = 6;
            this.m_lbCommentState.Text = "Not initialized";
            // 
            // m_lbPCBfpState
            // 
            this.m_lbPCBfpState.AutoSize = true;
            this.m_lbPCBfpState.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbPCBfpState.Location = new System.Drawing.Point(103, 15);
            this.m_lbPCBfpState.Name = "m_lbPCBfpState";
            this.m_lbPCBfpState.Size = new System.Drawing.Size(86, 13);
            this.m_lbPCBfpState.TabIndex = 5;
            this.m_lbPCBfpState.Text = "Not initialized";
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
            // m_lbPCBfp
            // 
            this.m_lbPCBfp.AutoSize = true;
            this.m_lbPCBfp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbPCBfp.Location = new System.Drawing.Point(7, 15);
            this.m_lbPCBfp.Name = "m_lbPCBfp";
            this.m_lbPCBfp.Size = new System.Drawing.Size(90, 13);
            this.m_lbPCBfp.TabIndex = 5;
            this.m_lbPCBfp.Text = "PCB footprint :";
            // 
            // m_lbTitleCase
            // 
            this.m_lbTitleCase.AutoSize = true;
            this.m_lbTitleCase.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbTitleCase.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
            this.m_lbTitleCase.Location = new System.Drawing.Point(554, 15);
            this.m_lbTitleCase.Name = "m_lbTitleCase";
            this.m_lbTitleCase.Size = new System.Drawing.Size(146, 25);
            this.m_lbTitleCase.TabIndex = 16;
            this.m_lbTitleCase.Text = "Not initialized";
            // 
            // m_lbTitle
            // 
            this.m_lbTitle.AutoSize = true;
            this.m_lbTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.3F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.m_lbTitle.Location = new System.Drawing.Point(344, 9);
            this.m_lbTitle.Name = "m_lbTitle";
            this.m_lbTitle.Size = new System.Drawing.Size(204, 32);
            this.m_lbTitle.TabIndex = 15;
            this.m_lbTitle.Text = "Case in PNs :";
            // 
            // m_PanelBtnBottom
            // 
            this.m_PanelBtnBottom.Location = new System.Drawing.Point(8, 462);
            this.m_PanelBtnBottom.Name = "m_PanelBtnBottom";
            this.m_PanelBtnBottom.Size = new System.Drawing.Size(974, 54);
            this.m_PanelBtnBottom.TabIndex = 21;
            // 
            // m_PanelBtnTools
            // 
            this.m_PanelBtnTools.Location = new System.Drawing.Point(782, 113);
            this.m_PanelBtnTools.Name = "m_PanelBtnTools";
            this.m_PanelBtnTools.Size = new System.Drawing.Size(200, 100);
            this.m_PanelBtnTools.TabIndex = 19;
            // 
            // m_CasePicture
            // 
            this.m_CasePicture.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_CasePicture.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_CasePicture.ErrorImage = global::EPDB_GalbelorPartDataBase.Properties.Resources.ErrorImage;
            this.m_CasePicture.Location = new System.Drawing.Point(895, 7);
            this.m_CasePicture.Name = "m_CasePicture";
            this.m_CasePicture.Size = new System.Drawing.Size(100, 100);
            this.m_CasePicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.m_CasePicture.TabIndex = 18;
            this.m_CasePicture.TabStop = false;
            // 
            // m_SqlListCase
            // 
            this.m_SqlListCase.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_SqlListCase.Location = new System.Drawing.Point(8, 250);
            this.m_SqlListCase.RowSelection = true;
            this.m_SqlListCase.Desc = "Total";
            this.m_SqlListCase.Margin = new System.Windows.Forms.Padding(2, 4, 2, 4);
            this.m_SqlListCase.Name = "m_SqlListCase";
            this.m_SqlListCase.Size = new System.Drawing.Size(974, 205);
            this.m_SqlListCase.TabIndex = 23;
            // 
            // SearchCaseInPN
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(1101, 554);
            this.Controls.Add(this.m_SqlListCase);
            this.Controls.Add(this.m_PanelInfo);
            this.Controls.Add(this.m_lbTitleCase);
            this.Controls.Add(this.m_lbTitle);
            this.Controls.Add(this.m_PanelBtnBottom);
            this.Controls.Add(this.m_PanelBtnTools);
            this.Controls.Add(this.m_CasePicture);
            this.Name = "SearchCaseInPN";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SearchCaseInPN";
            this.m_PanelInfo.ResumeLayout(false);
            this.m_PanelInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_CasePicture)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion


    }
}
