/*
 * Shows database records in a form, with a filter panel above a SmartSqlList, Refresh and Print
 * buttons, two hidden checkboxes and a title. The constructor gives the same ManageDataBase to the
 * filter and the list. Validating the filter and clicking Refresh both call RefreshData.
 * RefreshData reloads with the filter condition and SurroundingFilterCondition, reselects a row by
 * its first-column value, then lays out the controls. The form is meant to be opened through Show,
 * which refreshes before showing.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using Tools;

namespace GUI
{
    public partial class RecordViewer : FormTemplate
    {
        #region Members

        private Tools.ManageDataBase m_ConnectedDataBase;

        public CheckBox GetCheckBox1 { get { return m_checkBox1; } }
        public CheckBox GetCheckBox2 { get { return m_checkBox2; } }

        public ParamsSqlList SqlListParam { get { return m_SmartSqlList.Params; } set { m_SmartSqlList.Params = value; } }
        /// <summary>
        /// Passed to SmartSqlList.RefreshAll beside the filter condition on every refresh; it stays
        /// null until a caller sets it.
        /// </summary>
        public string[] SurroundingFilterCondition { get; set; } = null;

        public string SetTitle { set { m_lbTitleTable.Text = value; } }
        /// <summary>
        /// Each assignment subscribes one more Click handler on the Print button, and earlier
        /// handlers stay attached, so setting it twice runs both actions on each click.
        /// </summary>
        public Action SetPrintAction
        {
            set { m_btnPrint.Click += (_, __) => { value(); }; }
        }

        /// <summary>
        /// DataTable.Copy duplicates the structure and rows, so the caller can change the result
        /// without touching the list's own table.
        /// </summary>
        public DataTable GetSqlDataTableCopy { get { return m_SmartSqlList.CurrentDataTable.Copy(); } }
        public string GetFilter { get { return m_Filter.Condition; } }

        public void SetFilterValue(string x_strTable, string x_strField, string x_strValue)
        {
            m_Filter.SetValue(x_strTable, x_strField, x_strValue, false);
        }
        #endregion

        /// <summary>
        /// The filter gets its database, params and text box associations before
        /// m_Filter.Initialize, and ClearAllFilter runs before the new associations are added. The
        /// form is not shown and not laid out here; the first layout comes from Show through
        /// RefreshData.
        /// </summary>
        public RecordViewer(ManageDataBase x_ConnectedDatabase, Tools.SqlListParameters x_sqlListparam, string x_title, ParamsFilter x_filterParam, ParamsTextBox[] x_textBoxParam)
        {
            InitializeComponent();

            m_ConnectedDataBase = x_ConnectedDatabase;
            m_lbTitleTable.Text = x_title;

            m_SmartSqlList.ConnectedDataBase = m_ConnectedDataBase;
            m_SmartSqlList.Params = x_sqlListparam.SqlList;
            m_SmartSqlList.m_ParamsSmartList = x_sqlListparam.SmartSqlList;
            m_SmartSqlList.Desc = "Record(s)";

            m_Filter.ClearAllFilter();

            m_Filter.ConnectedDatabase = m_ConnectedDataBase;
            m_Filter.Params = x_filterParam;
            m_Filter.TextBoxAssociation.AddRange(x_textBoxParam);
            m_Filter.Initialize(0, true);
            // Validating a filter text box reloads the list with the new condition.
            m_Filter.ActValidationTextBox = () => RefreshData();
            m_Filter.AutoAdjustColumn();

            m_btnRefresh.Image = GUI.Properties.Resources.Refresh.ToBitmap();
            m_btnRefresh.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            m_btnRefresh.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            m_btnRefresh.Click += (_, __) => RefreshData();

            m_btnPrint.Image = GUI.Properties.Resources.Print.ToBitmap();
            m_btnPrint.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            m_btnPrint.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            // ResizeEnd fires when the user finishes moving or resizing the form, so layout is
            // recomputed once then.
            ResizeEnd += (sender, e) => ResizeComponents();
        }
        /// <summary>
        /// Hides Form.Show with new, so only a call made through a RecordViewer reference refreshes
        /// first; a call through a Form reference skips RefreshData.
        /// </summary>
        public new void Show()
        {
            RefreshData();
            base.Show();
        }

        /// <summary>
        /// Centres the title and table name as one pair, then stacks the checkboxes, filter and
        /// list downward. Example: a width of 1350 with label widths 303 and 141 puts the title at
        /// x (1350-303-141)/2 = 453 and the table name at x 756.
        /// </summary>
        private void ResizeComponents()
        {
            m_lbTitle.Location = new System.Drawing.Point((Size.Width - m_lbTitle.Size.Width - m_lbTitleTable.Size.Width) / 2, 0);

            m_btnRefresh.Location = new System.Drawing.Point(5, 2);

            m_btnPrint.Location = new System.Drawing.Point(
                m_btnRefresh.Location.X + m_btnRefresh.Width + 3,
                m_btnRefresh.Location.Y);

            m_lbTitleTable.Location = new System.Drawing.Point(m_lbTitle.Location.X + m_lbTitle.Size.Width, m_lbTitle.Location.Y + (m_lbTitle.Size.Height - m_lbTitleTable.Size.Height) / 2);

            m_checkBox1.Location = new System.Drawing.Point(5, m_lbTitleTable.Location.Y + m_lbTitleTable.Size.Height + 10);
            m_checkBox2.Location = new System.Drawing.Point(10 + m_checkBox1.Location.X + m_checkBox1.Width, m_checkBox1.Location.Y);

            // Without a database, the filter is collapsed to zero size and hidden, so the list
            // starts at y 50.
            if (m_ConnectedDataBase == null)
            {
                m_Filter.Location = new System.Drawing.Point(0, 50);
                m_Filter.Size = new System.Drawing.Size(0, 0);
                m_Filter.Hide();
            }
            else
            {
                m_Filter.Location = new System.Drawing.Point(0, m_checkBox1.Location.Y + m_checkBox1.Size.Height + 10);
                m_Filter.AutoAdjustSize(new System.Drawing.Size(Size.Width - 20, Size.Height));
            }
            m_SmartSqlList.Location = new System.Drawing.Point(0, m_Filter.Location.Y + m_Filter.Size.Height);
            m_SmartSqlList.MaxSize(new System.Drawing.Size(Size.Width - 20, Size.Height - m_SmartSqlList.Location.Y - 50));
        }

        /// <summary>
        /// Saves the first-column values of the selected row and of the row above it before
        /// reloading. If the count drops by exactly one, for example from 10 rows to 9 after a
        /// deletion, the row above is reselected; otherwise the old value is searched again.
        /// </summary>
        public void RefreshData()
        {
            int nbLignes = m_SmartSqlList.TotalRow;
            string strValueCurrent = m_SmartSqlList.GetData(0, m_SmartSqlList.CurrentRowSelect);
            string strValuePrev = m_SmartSqlList.GetData(0, m_SmartSqlList.CurrentRowSelect - 1);


            m_SmartSqlList.RefreshAll(m_Filter.Condition, SurroundingFilterCondition);
            if (nbLignes - 1 == m_SmartSqlList.TotalRow) m_SmartSqlList.GoToRowWithValue(m_SmartSqlList.GetColumnName(0), strValuePrev);
            else m_SmartSqlList.GoToRowWithValue(m_SmartSqlList.GetColumnName(0), strValueCurrent);


            // Layout is redone after each reload so the list sits under the filter's current
            // height.
            ResizeComponents();
        }

        private void Print()
        {
        }
        private ParamsSmartSqlList CreateParamSqlList()
        {
            return new ParamsSmartSqlList()
            {
                HeaderHeight = 30,
                SpaceBetweenLabel = m_ConnectedDataBase == null ? 0 : 180,
                TextToDisplay = "Total :"
            };
        }

        public string GetData(string x_strColumn) { return m_SmartSqlList.GetData(x_strColumn); }


    }
}
