namespace Tools
{
    using System.ComponentModel;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Runtime.CompilerServices;
    using System.Security.Cryptography;
    using System.Windows.Forms;

    using Newtonsoft.Json;

    using Tools.CustomMessage;

    /// <summary>
    /// Template initializing forms with predefined parameters <br/>
    /// use <b>FormTemplate</b> as inherited form in <b>Visual Studio</b> to apply template
    /// </summary>
    /// 
    public class FormTemplate : Form
    {
        private ToolTip toolTip1;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Constructor to initialize templated form
        /// </summary>
        public FormTemplate()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Default Dispose Method from <b>Visual Studio</b>
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // components owns the tooltip created in InitializeComponent, so disposing it here
            // releases the tooltip with the form; it is skipped when disposing is false.
            if (disposing && (components != null))
                components.Dispose();

            // Base disposal must still run after the container so the form's own controls and
            // handle are released.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Component initialisation
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormTemplate));
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // FormTemplate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormTemplate";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FormTemplate";
            this.ResumeLayout(false);

        }
    }
}
