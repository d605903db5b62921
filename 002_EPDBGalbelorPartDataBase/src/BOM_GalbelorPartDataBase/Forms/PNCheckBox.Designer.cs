namespace EPDB_GalbelorPartDataBase
{
    partial class PNCheckBox
    {
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            Tools.ActionSQlList actionSQlList1 = new Tools.ActionSQlList();
            this.m_lbWarning = new System.Windows.Forms.Label();
            this.m_lbDescRequired = new System.Windows.Forms.Label();
            this.m_lbDescTaken = new System.Windows.Forms.Label();
            this.m_lbDescRemain = new System.Windows.Forms.Label();
            this.m_lbDescRequiredQty = new System.Windows.Forms.Label();
            this.m_lbDescSqlList = new System.Windows.Forms.Label();
            this.m_PanelBtnTextBox = new System.Windows.Forms.Panel();
            this.m_PanelBtnRight = new System.Windows.Forms.Panel();
            this.m_SqlListStock = new GUI.SqlList();
            this.m_TBTaken = new GUI.IntTextBox();
            this.m_TBRemain = new GUI.IntTextBox();
            this.m_CheckBoxOnOrder = new System.Windows.Forms.CheckBox();
            this.m_CheckBoxPotReturn = new System.Windows.Forms.CheckBox();
            this.m_lblFilter = new System.Windows.Forms.Label();
            this.m_lblPTstock = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_lbWarning
            // 
            this.m_lbWarning.AutoSize = true;
            this.m_lbWarning.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.m_lbWarning.Location = new System.Drawing.Point(8, 22);
            this.m_lbWarning.Name = "m_lbWarning";
            this.m_lbWarning.Size = new System.Drawing.Size(124, 13);
            this.m_lbWarning.TabIndex = 1;
            this.m_lbWarning.Text = "Prepation already exists !";
            // 
            // m_lbDescRequired
            // 
            this.m_lbDescRequired.AutoSize = true;
            this.m_lbDescRequired.Location = new System.Drawing.Point(6, 43);
            this.m_lbDescRequired.Name = "m_lbDescRequired";
            this.m_lbDescRequired.Size = new System.Drawing.Size(149, 13);
            this.m_lbDescRequired.TabIndex = 2;
            this.m_lbDescRequired.Text = "Quantity still required for prod :";
            // 
            // m_lbDescTaken
            // 
            this.m_lbDescTaken.AutoSize = true;
            this.m_lbDescTaken.Location = new System.Drawing.Point(6, 65);
            this.m_lbDescTaken.Name = "m_lbDescTaken";
            this.m_lbDescTaken.Size = new System.Drawing.Size(152, 13);
            this.m_lbDescTaken.TabIndex = 4;
            this.m_lbDescTaken.Text = "Quantity taken out from stock :";
            // 
            // m_lbDescRemain
            // 
            this.m_lbDescRemain.Location = new System.Drawing.Point(6, 87);
            this.m_lbDescRemain.Name = "m_lbDescRemain";
            this.m_lbDescRemain.Size = new System.Drawing.Size(140, 13);
            this.m_lbDescRemain.TabIndex = 6;
            this.m_lbDescRemain.Text = "Quantity remaining in stock :";
            // 
            // m_lbDescRequiredQty
            // 
            this.m_lbDescRequiredQty.AutoSize = true;
            this.m_lbDescRequiredQty.Location = new System.Drawing.Point(161, 43);
            this.m_lbDescRequiredQty.Name = "m_lbDescRequiredQty";
            this.m_lbDescRequiredQty.Size = new System.Drawing.Size(13, 13);
            this.m_lbDescRequiredQty.TabIndex = 3;
            this.m_lbDescRequiredQty.Text = "0";
            // 
            // m_lbDescSqlList
            // 
            this.m_lbDescSqlList.AutoSize = true;
            this.m_lbDescSqlList.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbDescSqlList.Location = new System.Drawing.Point(8, 125);
            this.m_lbDescSqlList.Name = "m_lbDescSqlList";
            this.m_lbDescSqlList.Size = new System.Drawing.Size(48, 13);
            this.m_lbDescSqlList.TabIndex = 10;
            this.m_lbDescSqlList.Text = "Stock :";
            // 
            // m_PanelBtnTextBox
            // 
            this.m_PanelBtnTextBox.Location = new System.Drawing.Point(310, 11);
            this.m_PanelBtnTextBox.Name = "m_PanelBtnTextBox";
            this.m_PanelBtnTextBox.Size = new System.Drawing.Size(127, 91);
            this.m_PanelBtnTextBox.TabIndex = 8;
            // 
            // m_PanelBtnRight
            // 
            this.m_PanelBtnRight.Location = new System.Drawing.Point(443, 11);
            this.m_PanelBtnRight.Name = "m_PanelBtnRight";
            this.m_PanelBtnRight.Size = new System.Drawing.Size(154, 68);
            this.m_PanelBtnRight.TabIndex = 9;
            // 
            // m_SqlListStock
            // 
            this.m_SqlListStock.ActionOnList = actionSQlList1;
            this.m_SqlListStock.ConnectedDataBase = null;
            this.m_SqlListStock.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_SqlListStock.Location = new System.Drawing.Point(9, 142);
            this.m_SqlListStock.Margin = new System.Windows.Forms.Padding(2, 4, 2, 4);
            this.m_SqlListStock.Name = "m_SqlListStock";
            this.m_SqlListStock.Params = null;
            this.m_SqlListStock.RowSelection = true;
            this.m_SqlListStock.Size = new System.Drawing.Size(994, 100);
            this.m_SqlListStock.TabIndex = 11;
            // 
            // m_TBTaken
            // 
            this.m_TBTaken.iValue = 0;
            this.m_TBTaken.Location = new System.Drawing.Point(162, 61);
            this.m_TBTaken.Name = "m_TBTaken";
            this.m_TBTaken.Size = new System.Drawing.Size(59, 20);
            this.m_TBTaken.TabIndex = 5;
            // 
            // m_TBRemain
            // 
            this.m_TBRemain.iValue = 0;
            this.m_TBRemain.Location = new System.Drawing.Point(162, 86);
            this.m_TBRemain.Name = "m_TBRemain";
            this.m_TBRemain.Size = new System.Drawing.Size(59, 20);
            this.m_TBRemain.TabIndex = 7;
            // 
            // m_CheckBoxOnOrder
            // 
            this.m_CheckBoxOnOrder.AutoSize = true;
            this.m_CheckBoxOnOrder.Location = new System.Drawing.Point(152, 122);
            this.m_CheckBoxOnOrder.Name = "m_CheckBoxOnOrder";
            this.m_CheckBoxOnOrder.Size = new System.Drawing.Size(69, 17);
            this.m_CheckBoxOnOrder.TabIndex = 18;
            this.m_CheckBoxOnOrder.Text = "On Order";
            this.m_CheckBoxOnOrder.ThreeState = true;
            this.m_CheckBoxOnOrder.UseVisualStyleBackColor = true;
            // 
            // m_CheckBoxPotReturn
            // 
            this.m_CheckBoxPotReturn.AutoSize = true;
            this.m_CheckBoxPotReturn.Location = new System.Drawing.Point(227, 122);
            this.m_CheckBoxPotReturn.Name = "m_CheckBoxPotReturn";
            this.m_CheckBoxPotReturn.Size = new System.Drawing.Size(80, 17);
            this.m_CheckBoxPotReturn.TabIndex = 19;
            this.m_CheckBoxPotReturn.Text = "Pot. Return";
            this.m_CheckBoxPotReturn.UseVisualStyleBackColor = true;
            // 
            // m_lblFilter
            // 
            this.m_lblFilter.AutoSize = true;
            this.m_lblFilter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblFilter.ForeColor = System.Drawing.SystemColors.ControlText;
            this.m_lblFilter.Location = new System.Drawing.Point(313, 123);
            this.m_lblFilter.Name = "m_lblFilter";
            this.m_lblFilter.Size = new System.Drawing.Size(32, 13);
            this.m_lblFilter.TabIndex = 20;
            this.m_lblFilter.Text = "Filter:";
            // 
            // m_lblPTstock
            // 
            this.m_lblPTstock.AutoSize = true;
            this.m_lblPTstock.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblPTstock.ForeColor = System.Drawing.Color.Teal;
            this.m_lblPTstock.Location = new System.Drawing.Point(8, 7);
            this.m_lblPTstock.Name = "m_lblPTstock";
            this.m_lblPTstock.Size = new System.Drawing.Size(67, 13);
            this.m_lblPTstock.TabIndex = 21;
            this.m_lblPTstock.Text = "lblPTstock";
            // 
            // PNCheckBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(1014, 249);
            this.Controls.Add(this.m_lblPTstock);
            this.Controls.Add(this.m_lblFilter);
            this.Controls.Add(this.m_CheckBoxPotReturn);
            this.Controls.Add(this.m_CheckBoxOnOrder);
            this.Controls.Add(this.m_PanelBtnRight);
            this.Controls.Add(this.m_PanelBtnTextBox);
            this.Controls.Add(this.m_SqlListStock);
            this.Controls.Add(this.m_lbDescSqlList);
            this.Controls.Add(this.m_lbDescRequiredQty);
            this.Controls.Add(this.m_TBTaken);
            this.Controls.Add(this.m_lbDescRemain);
            this.Controls.Add(this.m_lbDescTaken);
            this.Controls.Add(this.m_lbDescRequired);
            this.Controls.Add(this.m_lbWarning);
            this.Controls.Add(this.m_TBRemain);
            this.Name = "PNCheckBox";
            this.Text = "PNCheckBox";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private GUI.IntTextBox m_TBRemain;
        private System.Windows.Forms.Label m_lbWarning;
        private System.Windows.Forms.Label m_lbDescRequired;
        private System.Windows.Forms.Label m_lbDescTaken;
        private System.Windows.Forms.Label m_lbDescRemain;
        private GUI.IntTextBox m_TBTaken;
        private System.Windows.Forms.Label m_lbDescRequiredQty;
        private System.Windows.Forms.Label m_lbDescSqlList;
        private GUI.SqlList m_SqlListStock;
        private System.Windows.Forms.Panel m_PanelBtnTextBox;
        private System.Windows.Forms.Panel m_PanelBtnRight;
        private System.Windows.Forms.CheckBox m_CheckBoxOnOrder;
        private System.Windows.Forms.CheckBox m_CheckBoxPotReturn;
        private System.Windows.Forms.Label m_lblFilter;
        private System.Windows.Forms.Label m_lblPTstock;
    }
}
