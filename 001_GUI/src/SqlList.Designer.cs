namespace GUI
{
    partial class SqlList
    {
        /// <summary> 
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            m_SqlListView = new System.Windows.Forms.DataGridView();
            m_LockRowSel = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(m_SqlListView)).BeginInit();
            SuspendLayout();
            // 
            // m_SqlListView
            // 
            m_SqlListView.AllowUserToAddRows = false;
            m_SqlListView.AllowUserToDeleteRows = false;
            m_SqlListView.AllowUserToOrderColumns = true;
            m_SqlListView.AllowUserToResizeRows = false;
            m_SqlListView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            m_SqlListView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            m_SqlListView.Location = new System.Drawing.Point(0, 0);
            m_SqlListView.Margin = new System.Windows.Forms.Padding(2, 4, 2, 4);
            m_SqlListView.Name = "m_SqlListView";
            m_SqlListView.RowTemplate.ErrorText = "#Error#";
            m_SqlListView.RowTemplate.Height = 18;
            m_SqlListView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            m_SqlListView.Size = new System.Drawing.Size(601, 229);
            m_SqlListView.TabIndex = 0;
            // 
            // m_LockRowSel
            // 
            m_LockRowSel.AutoSize = true;
            m_LockRowSel.Checked = true;
            m_LockRowSel.CheckState = System.Windows.Forms.CheckState.Checked;
            m_LockRowSel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            m_LockRowSel.Location = new System.Drawing.Point(478, 0);
            m_LockRowSel.Margin = new System.Windows.Forms.Padding(2, 4, 2, 4);
            m_LockRowSel.Name = "m_LockRowSel";
            m_LockRowSel.Size = new System.Drawing.Size(122, 17);
            m_LockRowSel.TabIndex = 1;
            m_LockRowSel.Text = "Row selection mode";
            m_LockRowSel.UseVisualStyleBackColor = true;
            // 
            // SqlList
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(m_LockRowSel);
            Controls.Add(m_SqlListView);
            Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            Margin = new System.Windows.Forms.Padding(2, 4, 2, 4);
            Name = "SqlList";
            Size = new System.Drawing.Size(601, 229);
            ((System.ComponentModel.ISupportInitialize)(m_SqlListView)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        protected System.Windows.Forms.DataGridView m_SqlListView;
        protected System.Windows.Forms.CheckBox m_LockRowSel;
    }
}
