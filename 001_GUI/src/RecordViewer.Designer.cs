namespace GUI
{
    partial class RecordViewer
    {
        /// <summary>
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label m_lbTitleTable;
        private System.Windows.Forms.Label m_lbTitle;
        private System.Windows.Forms.CheckBox m_checkBox1;
        private System.Windows.Forms.CheckBox m_checkBox2;
        private System.Windows.Forms.Button m_btnRefresh;
        private System.Windows.Forms.Button m_btnPrint;

        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur de composants

        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            Tools.ActionSQlList actionSQlList1 = new Tools.ActionSQlList();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RecordViewer));
            this.m_lbTitleTable = new System.Windows.Forms.Label();
            this.m_lbTitle = new System.Windows.Forms.Label();
            this.m_SmartSqlList = new GUI.SmartSqlList();
            this.m_Filter = new GUI.ManageFilter();
            this.m_checkBox1 = new System.Windows.Forms.CheckBox();
            this.m_checkBox2 = new System.Windows.Forms.CheckBox();
            this.m_btnRefresh = new System.Windows.Forms.Button();
            this.m_btnPrint = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_lbTitleTable
            // 
            this.m_lbTitleTable.AutoSize = true;
            this.m_lbTitleTable.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbTitleTable.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
            this.m_lbTitleTable.Location = new System.Drawing.Point(679, 16);
            this.m_lbTitleTable.Name = "m_lbTitleTable";
            this.m_lbTitleTable.Size = new System.Drawing.Size(141, 25);
            this.m_lbTitleTable.TabIndex = 4;
            this.m_lbTitleTable.Text = "Not initialized";
            // 
            // m_lbTitle
            // 
            this.m_lbTitle.AutoSize = true;
            this.m_lbTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.3F, (System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.m_lbTitle.Location = new System.Drawing.Point(374, 9);
            this.m_lbTitle.Name = "m_lbTitle";
            this.m_lbTitle.Size = new System.Drawing.Size(303, 32);
            this.m_lbTitle.TabIndex = 3;
            this.m_lbTitle.Text = "RECORDS VIEWER :";
            // 
            // m_SmartSqlList
            // 
            this.m_SmartSqlList.ActionOnList = actionSQlList1;
            this.m_SmartSqlList.ConnectedDataBase = null;
            this.m_SmartSqlList.Desc = "Total";
            this.m_SmartSqlList.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_SmartSqlList.Location = new System.Drawing.Point(11, 262);
            this.m_SmartSqlList.Margin = new System.Windows.Forms.Padding(2, 4, 2, 4);
            this.m_SmartSqlList.Name = "m_SmartSqlList";
            this.m_SmartSqlList.Params = null;
            this.m_SmartSqlList.RowSelection = true;
            this.m_SmartSqlList.Size = new System.Drawing.Size(1328, 321);
            this.m_SmartSqlList.TabIndex = 1;
            // 
            // m_Filter
            // 
            this.m_Filter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_Filter.Condition = "1";
            this.m_Filter.ConnectedDatabase = null;
            this.m_Filter.Location = new System.Drawing.Point(2, 91);
            this.m_Filter.Name = "m_Filter";
            this.m_Filter.Params = null;
            this.m_Filter.Size = new System.Drawing.Size(1337, 164);
            this.m_Filter.TabIndex = 0;
            this.m_Filter.WidthMax = 0;
            // 
            // m_checkBox1
            // 
            this.m_checkBox1.AutoSize = true;
            this.m_checkBox1.Location = new System.Drawing.Point(13, 50);
            this.m_checkBox1.Name = "m_checkBox1";
            this.m_checkBox1.Size = new System.Drawing.Size(81, 17);
            this.m_checkBox1.TabIndex = 5;
            this.m_checkBox1.Text = "CheckBox1";
            this.m_checkBox1.UseVisualStyleBackColor = true;
            this.m_checkBox1.Visible = false;
            // 
            // m_checkBox2
            // 
            this.m_checkBox2.AutoSize = true;
            this.m_checkBox2.Location = new System.Drawing.Point(100, 50);
            this.m_checkBox2.Name = "m_checkBox2";
            this.m_checkBox2.Size = new System.Drawing.Size(81, 17);
            this.m_checkBox2.TabIndex = 6;
            this.m_checkBox2.Text = "CheckBox2";
            this.m_checkBox2.UseVisualStyleBackColor = true;
            this.m_checkBox2.Visible = false;
            // 
            // m_btnRefresh
            // 
            this.m_btnRefresh.Location = new System.Drawing.Point(13, 16);
            this.m_btnRefresh.Name = "m_btnRefresh";
            this.m_btnRefresh.Size = new System.Drawing.Size(97, 23);
            this.m_btnRefresh.TabIndex = 7;
            this.m_btnRefresh.Text = "Refresh";
            this.m_btnRefresh.UseVisualStyleBackColor = true;
            // 
            // m_btnPrint
            // 
            this.m_btnPrint.Location = new System.Drawing.Point(116, 16);
            this.m_btnPrint.Name = "m_btnPrint";
            this.m_btnPrint.Size = new System.Drawing.Size(97, 23);
            this.m_btnPrint.TabIndex = 7;
            this.m_btnPrint.Text = "Print";
            this.m_btnPrint.UseVisualStyleBackColor = true;
            // 
            // RecordViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(1350, 596);
            this.Controls.Add(this.m_btnPrint);
            this.Controls.Add(this.m_btnRefresh);
            this.Controls.Add(this.m_checkBox2);
            this.Controls.Add(this.m_checkBox1);
            this.Controls.Add(this.m_lbTitleTable);
            this.Controls.Add(this.m_lbTitle);
            this.Controls.Add(this.m_SmartSqlList);
            this.Controls.Add(this.m_Filter);
            this.Name = "RecordViewer";
            this.Text = "RecordViewer";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private ManageFilter m_Filter;
        private SmartSqlList m_SmartSqlList;
    }
}
