namespace EPDB_GalbelorPartDataBase
{
    partial class PCBAStockDetails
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
            if (disposing && (components != null))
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
            Tools.ActionSQlList actionSQlList2 = new Tools.ActionSQlList();
            this.m_lbTitlePCBA = new System.Windows.Forms.Label();
            this.m_lbTitle = new System.Windows.Forms.Label();
            this.m_TBPCBAQty = new System.Windows.Forms.TextBox();
            this.m_lbPCBAQty = new System.Windows.Forms.Label();
            this.m_lbTitleSqlListPCBA = new System.Windows.Forms.Label();
            this.m_CheckBoxColor = new System.Windows.Forms.CheckBox();
            this.m_PanelBottomBtn = new System.Windows.Forms.Panel();
            this.m_SqlListPCBAStock = new GUI.SmartSqlList();
            this.m_SqlListPCBA = new GUI.SqlList();
            this.m_CBFilter = new System.Windows.Forms.ComboBox();
            this.m_TBCriteria = new System.Windows.Forms.TextBox();
            this.m_CBQtyFilter = new System.Windows.Forms.ComboBox();
            this.m_lbCriteria = new System.Windows.Forms.Label();
            this.m_lbFilter = new System.Windows.Forms.Label();
            this.m_lbQtyFilter = new System.Windows.Forms.Label();
            this.m_CheckBoxOnOrder = new System.Windows.Forms.CheckBox();
            this.m_CheckBoxPaterNoster = new System.Windows.Forms.CheckBox();
            this.m_CheckBoxReserved = new System.Windows.Forms.CheckBox();
            this.m_txtReservedCriteria = new System.Windows.Forms.TextBox();
            this.m_txtOnOrderCriteria = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // m_lbTitlePCBA
            // 
            this.m_lbTitlePCBA.AutoSize = true;
            this.m_lbTitlePCBA.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbTitlePCBA.ForeColor = System.Drawing.Color.FromArgb(255, 192, 128);
            this.m_lbTitlePCBA.Location = new System.Drawing.Point(713, 15);
            this.m_lbTitlePCBA.Name = "m_lbTitlePCBA";
            this.m_lbTitlePCBA.Size = new System.Drawing.Size(141, 25);
            this.m_lbTitlePCBA.TabIndex = 2;
            this.m_lbTitlePCBA.Text = "Not initialized";
            // 
            // m_lbTitle
            // 
            this.m_lbTitle.AutoSize = true;
            this.m_lbTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.3F, (System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbTitle.ForeColor = System.Drawing.Color.FromArgb(255, 128, 0);
            this.m_lbTitle.Location = new System.Drawing.Point(352, 9);
            this.m_lbTitle.Name = "m_lbTitle";
            this.m_lbTitle.Size = new System.Drawing.Size(355, 32);
            this.m_lbTitle.TabIndex = 1;
            this.m_lbTitle.Text = "PCBA STOCK DETAILS :";
            // 
            // m_TBPCBAQty
            // 
            this.m_TBPCBAQty.Location = new System.Drawing.Point(562, 64);
            this.m_TBPCBAQty.Name = "m_TBPCBAQty";
            this.m_TBPCBAQty.Size = new System.Drawing.Size(82, 20);
            this.m_TBPCBAQty.TabIndex = 4;
            // 
            // m_lbPCBAQty
            // 
            this.m_lbPCBAQty.AutoSize = true;
            this.m_lbPCBAQty.Location = new System.Drawing.Point(473, 64);
            this.m_lbPCBAQty.Name = "m_lbPCBAQty";
            this.m_lbPCBAQty.Size = new System.Drawing.Size(83, 13);
            this.m_lbPCBAQty.TabIndex = 3;
            this.m_lbPCBAQty.Text = "PCBA Quantity :";
            // 
            // m_lbTitleSqlListPCBA
            // 
            this.m_lbTitleSqlListPCBA.AutoSize = true;
            this.m_lbTitleSqlListPCBA.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbTitleSqlListPCBA.Location = new System.Drawing.Point(2, 67);
            this.m_lbTitleSqlListPCBA.Name = "m_lbTitleSqlListPCBA";
            this.m_lbTitleSqlListPCBA.Size = new System.Drawing.Size(113, 17);
            this.m_lbTitleSqlListPCBA.TabIndex = 5;
            this.m_lbTitleSqlListPCBA.Text = "PCBA Details :";
            // 
            // m_CheckBoxColor
            // 
            this.m_CheckBoxColor.AutoSize = true;
            this.m_CheckBoxColor.Location = new System.Drawing.Point(879, 186);
            this.m_CheckBoxColor.Name = "m_CheckBoxColor";
            this.m_CheckBoxColor.Size = new System.Drawing.Size(79, 17);
            this.m_CheckBoxColor.TabIndex = 13;
            this.m_CheckBoxColor.Text = "Color mode";
            this.m_CheckBoxColor.UseVisualStyleBackColor = true;
            // 
            // m_PanelBottomBtn
            // 
            this.m_PanelBottomBtn.Location = new System.Drawing.Point(5, 574);
            this.m_PanelBottomBtn.Name = "m_PanelBottomBtn";
            this.m_PanelBottomBtn.Size = new System.Drawing.Size(602, 100);
            this.m_PanelBottomBtn.TabIndex = 15;
            // 
            // m_SqlListPCBAStock
            // 
            this.m_SqlListPCBAStock.ActionOnList = actionSQlList1;
            this.m_SqlListPCBAStock.ConnectedDataBase = null;
            this.m_SqlListPCBAStock.Desc = "Total";
            this.m_SqlListPCBAStock.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_SqlListPCBAStock.Location = new System.Drawing.Point(5, 277);
            this.m_SqlListPCBAStock.Margin = new System.Windows.Forms.Padding(2, 4, 2, 4);
            this.m_SqlListPCBAStock.Name = "m_SqlListPCBAStock";
            this.m_SqlListPCBAStock.Params = null;
            this.m_SqlListPCBAStock.RowSelection = true;
            this.m_SqlListPCBAStock.Size = new System.Drawing.Size(1059, 277);
            this.m_SqlListPCBAStock.TabIndex = 14;
            // 
            // m_SqlListPCBA
            // 
            this.m_SqlListPCBA.ActionOnList = actionSQlList2;
            this.m_SqlListPCBA.ConnectedDataBase = null;
            this.m_SqlListPCBA.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_SqlListPCBA.Location = new System.Drawing.Point(5, 87);
            this.m_SqlListPCBA.Margin = new System.Windows.Forms.Padding(2, 4, 2, 4);
            this.m_SqlListPCBA.Name = "m_SqlListPCBA";
            this.m_SqlListPCBA.Params = null;
            this.m_SqlListPCBA.RowSelection = true;
            this.m_SqlListPCBA.Size = new System.Drawing.Size(1144, 87);
            this.m_SqlListPCBA.TabIndex = 6;
            // 
            // m_CBFilter
            // 
            this.m_CBFilter.FormattingEnabled = true;
            this.m_CBFilter.Location = new System.Drawing.Point(290, 182);
            this.m_CBFilter.Name = "m_CBFilter";
            this.m_CBFilter.Size = new System.Drawing.Size(156, 21);
            this.m_CBFilter.TabIndex = 10;
            // 
            // m_TBCriteria
            // 
            this.m_TBCriteria.Location = new System.Drawing.Point(53, 183);
            this.m_TBCriteria.Name = "m_TBCriteria";
            this.m_TBCriteria.Size = new System.Drawing.Size(187, 20);
            this.m_TBCriteria.TabIndex = 8;
            // 
            // m_CBQtyFilter
            // 
            this.m_CBQtyFilter.FormattingEnabled = true;
            this.m_CBQtyFilter.Location = new System.Drawing.Point(515, 181);
            this.m_CBQtyFilter.Name = "m_CBQtyFilter";
            this.m_CBQtyFilter.Size = new System.Drawing.Size(135, 21);
            this.m_CBQtyFilter.TabIndex = 12;
            // 
            // m_lbCriteria
            // 
            this.m_lbCriteria.AutoSize = true;
            this.m_lbCriteria.Location = new System.Drawing.Point(2, 184);
            this.m_lbCriteria.Name = "m_lbCriteria";
            this.m_lbCriteria.Size = new System.Drawing.Size(45, 13);
            this.m_lbCriteria.TabIndex = 7;
            this.m_lbCriteria.Text = "Criteria :";
            // 
            // m_lbFilter
            // 
            this.m_lbFilter.AutoSize = true;
            this.m_lbFilter.Location = new System.Drawing.Point(246, 185);
            this.m_lbFilter.Name = "m_lbFilter";
            this.m_lbFilter.Size = new System.Drawing.Size(38, 13);
            this.m_lbFilter.TabIndex = 9;
            this.m_lbFilter.Text = "Filter : ";
            // 
            // m_lbQtyFilter
            // 
            this.m_lbQtyFilter.AutoSize = true;
            this.m_lbQtyFilter.Location = new System.Drawing.Point(455, 186);
            this.m_lbQtyFilter.Name = "m_lbQtyFilter";
            this.m_lbQtyFilter.Size = new System.Drawing.Size(54, 13);
            this.m_lbQtyFilter.TabIndex = 11;
            this.m_lbQtyFilter.Text = "Qty filter : ";
            // 
            // m_CheckBoxOnOrder
            // 
            this.m_CheckBoxOnOrder.AutoSize = true;
            this.m_CheckBoxOnOrder.Location = new System.Drawing.Point(695, 185);
            this.m_CheckBoxOnOrder.Name = "m_CheckBoxOnOrder";
            this.m_CheckBoxOnOrder.Size = new System.Drawing.Size(69, 17);
            this.m_CheckBoxOnOrder.TabIndex = 16;
            this.m_CheckBoxOnOrder.Text = "On Order";
            this.m_CheckBoxOnOrder.ThreeState = true;
            this.m_CheckBoxOnOrder.UseVisualStyleBackColor = true;
            // 
            // m_CheckBoxPaterNoster
            // 
            this.m_CheckBoxPaterNoster.AutoSize = true;
            this.m_CheckBoxPaterNoster.Checked = true;
            this.m_CheckBoxPaterNoster.CheckState = System.Windows.Forms.CheckState.Indeterminate;
            this.m_CheckBoxPaterNoster.Location = new System.Drawing.Point(601, 208);
            this.m_CheckBoxPaterNoster.Name = "m_CheckBoxPaterNoster";
            this.m_CheckBoxPaterNoster.Size = new System.Drawing.Size(85, 17);
            this.m_CheckBoxPaterNoster.TabIndex = 23;
            this.m_CheckBoxPaterNoster.Text = "Pater Noster";
            this.m_CheckBoxPaterNoster.ThreeState = true;
            this.m_CheckBoxPaterNoster.UseVisualStyleBackColor = true;
            // 
            // m_CheckBoxReserved
            // 
            this.m_CheckBoxReserved.AutoSize = true;
            this.m_CheckBoxReserved.Location = new System.Drawing.Point(695, 208);
            this.m_CheckBoxReserved.Name = "m_CheckBoxReserved";
            this.m_CheckBoxReserved.Size = new System.Drawing.Size(72, 17);
            this.m_CheckBoxReserved.TabIndex = 24;
            this.m_CheckBoxReserved.Text = "Reserved";
            this.m_CheckBoxReserved.ThreeState = true;
            this.m_CheckBoxReserved.UseVisualStyleBackColor = true;
            // 
            // m_txtReservedCriteria
            // 
            this.m_txtReservedCriteria.Location = new System.Drawing.Point(770, 206);
            this.m_txtReservedCriteria.Name = "m_txtReservedCriteria";
            this.m_txtReservedCriteria.Size = new System.Drawing.Size(99, 20);
            this.m_txtReservedCriteria.TabIndex = 21;
            // 
            // m_txtOnOrderCriteria
            // 
            this.m_txtOnOrderCriteria.Location = new System.Drawing.Point(770, 181);
            this.m_txtOnOrderCriteria.Name = "m_txtOnOrderCriteria";
            this.m_txtOnOrderCriteria.Size = new System.Drawing.Size(99, 20);
            this.m_txtOnOrderCriteria.TabIndex = 22;
            // 
            // PCBAStockDetails
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(1204, 764);
            this.Controls.Add(this.m_CheckBoxPaterNoster);
            this.Controls.Add(this.m_CheckBoxReserved);
            this.Controls.Add(this.m_txtReservedCriteria);
            this.Controls.Add(this.m_txtOnOrderCriteria);
            this.Controls.Add(this.m_CheckBoxOnOrder);
            this.Controls.Add(this.m_lbQtyFilter);
            this.Controls.Add(this.m_lbFilter);
            this.Controls.Add(this.m_lbCriteria);
            this.Controls.Add(this.m_CBQtyFilter);
            this.Controls.Add(this.m_TBCriteria);
            this.Controls.Add(this.m_CBFilter);
            this.Controls.Add(this.m_PanelBottomBtn);
            this.Controls.Add(this.m_CheckBoxColor);
            this.Controls.Add(this.m_SqlListPCBAStock);
            this.Controls.Add(this.m_lbTitleSqlListPCBA);
            this.Controls.Add(this.m_SqlListPCBA);
            this.Controls.Add(this.m_lbPCBAQty);
            this.Controls.Add(this.m_TBPCBAQty);
            this.Controls.Add(this.m_lbTitlePCBA);
            this.Controls.Add(this.m_lbTitle);
            this.Name = "PCBAStockDetails";
            this.Text = "PCBAStockDetails";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label m_lbTitlePCBA;
        private System.Windows.Forms.Label m_lbTitle;
        private System.Windows.Forms.TextBox m_TBPCBAQty;
        private System.Windows.Forms.Label m_lbPCBAQty;
        private System.Windows.Forms.Label m_lbTitleSqlListPCBA;
        private GUI.SqlList m_SqlListPCBA;
        public GUI.SmartSqlList m_SqlListPCBAStock;
        private System.Windows.Forms.CheckBox m_CheckBoxColor;
        private System.Windows.Forms.Panel m_PanelBottomBtn;
        private System.Windows.Forms.ComboBox m_CBFilter;
        private System.Windows.Forms.TextBox m_TBCriteria;
        private System.Windows.Forms.ComboBox m_CBQtyFilter;
        private System.Windows.Forms.Label m_lbCriteria;
        private System.Windows.Forms.Label m_lbFilter;
        private System.Windows.Forms.Label m_lbQtyFilter;
        private System.Windows.Forms.CheckBox m_CheckBoxOnOrder;
        private System.Windows.Forms.CheckBox m_CheckBoxPaterNoster;
        private System.Windows.Forms.CheckBox m_CheckBoxReserved;
        private System.Windows.Forms.TextBox m_txtReservedCriteria;
        private System.Windows.Forms.TextBox m_txtOnOrderCriteria;
    }
}
