namespace EPDB_GalbelorPartDataBase
{
    partial class MatesDetails
    {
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
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Tools.ActionSQlList actionSQlList1 = new Tools.ActionSQlList();
            this.m_lbTitlePN = new System.Windows.Forms.Label();
            this.m_lbTitle = new System.Windows.Forms.Label();
            this.m_PanelInfo = new System.Windows.Forms.Panel();
            this.m_lbPartType = new System.Windows.Forms.Label();
            this.m_lbPartTypeState = new System.Windows.Forms.Label();
            this.m_lbCase = new System.Windows.Forms.Label();
            this.m_lbCaseState = new System.Windows.Forms.Label();
            this.m_lbShortDescState = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.m_lbShortDesc = new System.Windows.Forms.Label();
            this.m_SelCasePicture = new System.Windows.Forms.PictureBox();
            this.m_PanelBtnTools = new System.Windows.Forms.Panel();
            this.m_PanelBtnBottom = new System.Windows.Forms.Panel();
            this.m_SqlListPN = new GUI.SmartSqlList();
            this.m_CurCasePicture = new System.Windows.Forms.PictureBox();
            this.m_PanelBtnAdd = new System.Windows.Forms.Panel();
            this.m_PanelInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_SelCasePicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_CurCasePicture)).BeginInit();
            this.SuspendLayout();
            // 
            // m_lbTitlePN
            // 
            this.m_lbTitlePN.AutoSize = true;
            this.m_lbTitlePN.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbTitlePN.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
            this.m_lbTitlePN.Location = new System.Drawing.Point(505, 15);
            this.m_lbTitlePN.Name = "m_lbTitlePN";
            this.m_lbTitlePN.Size = new System.Drawing.Size(141, 25);
            this.m_lbTitlePN.TabIndex = 5;
            this.m_lbTitlePN.Text = "Not initialized";
            // 
            // m_lbTitle
            // 
            this.m_lbTitle.AutoSize = true;
            this.m_lbTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.3F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.m_lbTitle.Location = new System.Drawing.Point(402, 9);
            this.m_lbTitle.Name = "m_lbTitle";
            this.m_lbTitle.Size = new System.Drawing.Size(73, 32);
            this.m_lbTitle.TabIndex = 4;
            this.m_lbTitle.Text = "PN :";
            // 
            // m_PanelInfo
            // 
            this.m_PanelInfo.Controls.Add(this.m_lbPartType);
            this.m_PanelInfo.Controls.Add(this.m_lbPartTypeState);
            this.m_PanelInfo.Controls.Add(this.m_lbCase);
            this.m_PanelInfo.Controls.Add(this.m_lbCaseState);
            this.m_PanelInfo.Controls.Add(this.m_lbShortDescState);
            this.m_PanelInfo.Controls.Add(this.label3);
            this.m_PanelInfo.Controls.Add(this.m_lbShortDesc);
            this.m_PanelInfo.Location = new System.Drawing.Point(2, 113);
            this.m_PanelInfo.Name = "m_PanelInfo";
            this.m_PanelInfo.Size = new System.Drawing.Size(578, 84);
            this.m_PanelInfo.TabIndex = 6;
            // 
            // m_lbPartType
            // 
            this.m_lbPartType.AutoSize = true;
            this.m_lbPartType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbPartType.Location = new System.Drawing.Point(20, 58);
            this.m_lbPartType.Name = "m_lbPartType";
            this.m_lbPartType.Size = new System.Drawing.Size(70, 13);
            this.m_lbPartType.TabIndex = 9;
            this.m_lbPartType.Text = "Part Type :";
            // 
            // m_lbPartTypeState
            // 
            this.m_lbPartTypeState.AutoSize = true;
            this.m_lbPartTypeState.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.m_lbPartTypeState.Location = new System.Drawing.Point(96, 58);
            this.m_lbPartTypeState.Name = "m_lbPartTypeState";
            this.m_lbPartTypeState.Size = new System.Drawing.Size(69, 13);
            this.m_lbPartTypeState.TabIndex = 8;
            this.m_lbPartTypeState.Text = "Not initialized";
            // 
            // m_lbCase
            // 
            this.m_lbCase.AutoSize = true;
            this.m_lbCase.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbCase.Location = new System.Drawing.Point(47, 35);
            this.m_lbCase.Name = "m_lbCase";
            this.m_lbCase.Size = new System.Drawing.Size(43, 13);
            this.m_lbCase.TabIndex = 7;
            this.m_lbCase.Text = "Case :";
            // 
            // m_lbCaseState
            // 
            this.m_lbCaseState.AutoSize = true;
            this.m_lbCaseState.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.m_lbCaseState.Location = new System.Drawing.Point(96, 35);
            this.m_lbCaseState.Name = "m_lbCaseState";
            this.m_lbCaseState.Size = new System.Drawing.Size(69, 13);
            this.m_lbCaseState.TabIndex = 6;
            this.m_lbCaseState.Text = "Not initialized";
            // 
            // m_lbShortDescState
            // 
            this.m_lbShortDescState.AutoSize = true;
            this.m_lbShortDescState.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.m_lbShortDescState.Location = new System.Drawing.Point(96, 13);
            this.m_lbShortDescState.Name = "m_lbShortDescState";
            this.m_lbShortDescState.Size = new System.Drawing.Size(69, 13);
            this.m_lbShortDescState.TabIndex = 5;
            this.m_lbShortDescState.Text = "Not initialized";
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
            // m_lbShortDesc
            // 
            this.m_lbShortDesc.AutoSize = true;
            this.m_lbShortDesc.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbShortDesc.Location = new System.Drawing.Point(10, 13);
            this.m_lbShortDesc.Name = "m_lbShortDesc";
            this.m_lbShortDesc.Size = new System.Drawing.Size(80, 13);
            this.m_lbShortDesc.TabIndex = 5;
            this.m_lbShortDesc.Text = "Short desc. :";
            // 
            // m_SelCasePicture
            // 
            this.m_SelCasePicture.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_SelCasePicture.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_SelCasePicture.ErrorImage = global::EPDB_GalbelorPartDataBase.Properties.Resources.ErrorImage;
            this.m_SelCasePicture.Location = new System.Drawing.Point(892, 7);
            this.m_SelCasePicture.Name = "m_SelCasePicture";
            this.m_SelCasePicture.Size = new System.Drawing.Size(100, 100);
            this.m_SelCasePicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.m_SelCasePicture.TabIndex = 10;
            this.m_SelCasePicture.TabStop = false;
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
            // m_SqlListPN
            // 
            this.m_SqlListPN.Desc = "Total";
            this.m_SqlListPN.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F);
            this.m_SqlListPN.Location = new System.Drawing.Point(18, 220);
            this.m_SqlListPN.ActionOnList = actionSQlList1;
            this.m_SqlListPN.ConnectedDataBase = null;
            this.m_SqlListPN.Params = null;
            this.m_SqlListPN.Margin = new System.Windows.Forms.Padding(2, 4, 2, 4);
            this.m_SqlListPN.Name = "m_SqlListPN";
            this.m_SqlListPN.RowSelection = true;
            this.m_SqlListPN.Size = new System.Drawing.Size(974, 235);
            this.m_SqlListPN.TabIndex = 14;
            // 
            // m_CurCasePicture
            // 
            this.m_CurCasePicture.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_CurCasePicture.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_CurCasePicture.ErrorImage = global::EPDB_GalbelorPartDataBase.Properties.Resources.ErrorImage;
            this.m_CurCasePicture.Location = new System.Drawing.Point(2, 7);
            this.m_CurCasePicture.Name = "m_CurCasePicture";
            this.m_CurCasePicture.Size = new System.Drawing.Size(100, 100);
            this.m_CurCasePicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.m_CurCasePicture.TabIndex = 15;
            this.m_CurCasePicture.TabStop = false;
            // 
            // m_PanelBtnAdd
            // 
            this.m_PanelBtnAdd.Location = new System.Drawing.Point(586, 113);
            this.m_PanelBtnAdd.Name = "m_PanelBtnAdd";
            this.m_PanelBtnAdd.Size = new System.Drawing.Size(157, 100);
            this.m_PanelBtnAdd.TabIndex = 16;
            // 
            // MatesDetails
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(1054, 528);
            this.Controls.Add(this.m_PanelBtnAdd);
            this.Controls.Add(this.m_CurCasePicture);
            this.Controls.Add(this.m_SqlListPN);
            this.Controls.Add(this.m_PanelBtnBottom);
            this.Controls.Add(this.m_PanelBtnTools);
            this.Controls.Add(this.m_SelCasePicture);
            this.Controls.Add(this.m_PanelInfo);
            this.Controls.Add(this.m_lbTitlePN);
            this.Controls.Add(this.m_lbTitle);
            this.Name = "MatesDetails";
            this.Text = "MatesDetails";
            this.m_PanelInfo.ResumeLayout(false);
            this.m_PanelInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_SelCasePicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_CurCasePicture)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

 
        private System.Windows.Forms.Label m_lbTitlePN;
        private System.Windows.Forms.Label m_lbTitle;
        private System.Windows.Forms.Panel m_PanelInfo;
        private System.Windows.Forms.Label m_lbPartType;
        private System.Windows.Forms.Label m_lbPartTypeState;
        private System.Windows.Forms.Label m_lbCase;
        private System.Windows.Forms.Label m_lbCaseState;
        private System.Windows.Forms.Label m_lbShortDescState;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label m_lbShortDesc;
        private System.Windows.Forms.PictureBox m_SelCasePicture;
        private System.Windows.Forms.Panel m_PanelBtnTools;
        private System.Windows.Forms.Panel m_PanelBtnBottom;
        public GUI.SmartSqlList m_SqlListPN;
        private System.Windows.Forms.PictureBox m_CurCasePicture;
        private System.Windows.Forms.Panel m_PanelBtnAdd;
    }
}
