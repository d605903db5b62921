namespace GUI
{
    partial class SmartCheckBoxThreeState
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
            this.m_CheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // m_CheckBox
            // 
            this.m_CheckBox.AutoSize = true;
            this.m_CheckBox.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_CheckBox.Checked = true;
            this.m_CheckBox.CheckState = System.Windows.Forms.CheckState.Indeterminate;
            this.m_CheckBox.Location = new System.Drawing.Point(0, 0);
            this.m_CheckBox.Name = "m_CheckBox";
            this.m_CheckBox.Size = new System.Drawing.Size(90, 17);
            this.m_CheckBox.TabIndex = 0;
            this.m_CheckBox.Text = "Not initialized";
            this.m_CheckBox.ThreeState = true;
            this.m_CheckBox.UseVisualStyleBackColor = true;
            // 
            // SmartCheckBoxThreeState
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_CheckBox);
            this.Name = "SmartCheckBoxThreeState";
            this.Size = new System.Drawing.Size(150, 34);
            this.ResumeLayout(false);
            this.PerformLayout();
        }




        #endregion
    }
}
