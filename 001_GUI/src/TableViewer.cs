/*
 * Shows either a caller-supplied DataTable or the rows of one database table, with a filter panel
 * generated from the table's columns when a database is given. The table name is held in the title
 * label. It drives the primary-key lookup, the filter size and the list header, so it is set
 * before those steps. RefreshData reloads the list through the filter condition and then lays out
 * the controls. DeleteRow removes the selected row by its single-column primary key and refreshes,
 * and both constructors show the form themselves.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Data;
using Tools;

namespace GUI
{
    public partial class TableViewer : FormTemplate
    {
        private Tools.ManageDataBase m_ConnectedDataBase;

        /// <summary>
        /// The table name exists only as the title label's text, so setting one sets the other.
        /// </summary>
        private string m_strCurrentTable { get { return m_lbTitleTable.Text; } set { m_lbTitleTable.Text = value; } }
        /// <summary>
        /// Holds the primary key column name, or null when the key is not exactly one column.
        /// </summary>
        private string m_strFieldID { get; set; }

        public string Info { set { m_lbInfo.Text = value; } }




        /// <summary>
        /// No database is stored, so m_ConnectedDataBase stays null. That hides the filter and sets
        /// the header spacing to 0. The list takes the table directly and RefreshData never runs,
        /// so ResizeComponents is called explicitly before showing.
        /// </summary>
        public TableViewer(DataTable x_DataTable, Tools.ActionSQlList x_ActionSqlList)
        {
            InitializeComponent();
            m_strCurrentTable = "Custom DataTable";

            m_SmartSqlList.m_ParamsSmartList = CreateParamSqlList();
            m_SmartSqlList.Params = Tools.Utils.CreateParamSqlList(x_DataTable);
            m_SmartSqlList.Desc = "rows";
            m_lbInfo.Text = "";

            m_SmartSqlList.CurrentDataTable = x_DataTable;
            m_SmartSqlList.ActionOnList = x_ActionSqlList;

            ResizeEnd += (sender, e) => ResizeComponents();

            ResizeComponents();
            Show();
        }

        public TableViewer(Tools.ManageDataBase x_ConnectedDatabase, string x_strTable, Tools.ActionSQlList x_ActionSqlList)
        {
            InitializeComponent();
            m_ConnectedDataBase = x_ConnectedDatabase;
            m_strCurrentTable = x_strTable;

            // Only a one-row key description is kept: a composite key (several rows) or no key
            // (zero rows) leaves m_strFieldID null, and then PrimaryKeySelected returns null.
            DataTable dt = m_ConnectedDataBase.SendRequest(Tools.MySQLRequestCreator.GetInfoPrimaryKey(m_strCurrentTable), ManageDataBase.Access.Read);

            if (dt.Rows.Count == 1) m_strFieldID = dt.Rows[0]["Column_name"].ToString();
            else m_strFieldID = null;

            m_Filter.ClearAllFilter();
            m_Filter.ConnectedDatabase = m_ConnectedDataBase;
            m_Filter.Params = CreateParamFilter();
            // Creates one filter text box per table column; the count comes from
            // CreateParamFilter, which must have run on the line above.
            m_Filter.TextBoxAssociation.AddRange(Tools.Utils.CreateParamFilter(m_ConnectedDataBase, m_strCurrentTable, m_Filter.Params.NbTextBox));
            m_Filter.Initialize(0, true);
            m_Filter.ActValidationTextBox = () => { RefreshData(); };
            m_Filter.AutoAdjustColumn();

            m_SmartSqlList.ConnectedDataBase = m_ConnectedDataBase;
            m_SmartSqlList.m_ParamsSmartList = CreateParamSqlList();
            m_SmartSqlList.Params = Tools.Utils.CreateParamSqlList(m_ConnectedDataBase, m_strCurrentTable);
            m_SmartSqlList.ActionOnList = x_ActionSqlList;
            m_SmartSqlList.RowSelection = true;

            ResizeEnd += (sender, e) => ResizeComponents();

            RefreshData();
            Show();

        }

        /// <summary>
        /// Centres the title and table name together, then puts the filter 10 pixels below the
        /// table name. The list goes right under the filter; with no database, the list starts at y
        /// 50.
        /// </summary>
        private void ResizeComponents()
        {
            m_lbTitle.Location = new System.Drawing.Point((Size.Width - m_lbTitle.Size.Width - m_lbTitleTable.Size.Width) / 2, 0);
            m_lbTitleTable.Location = new System.Drawing.Point(m_lbTitle.Location.X + m_lbTitle.Size.Width, m_lbTitle.Location.Y + (m_lbTitle.Size.Height - m_lbTitleTable.Size.Height) / 2);

            if (m_ConnectedDataBase == null)
            {
                m_Filter.Location = new System.Drawing.Point(0, 50);
                m_Filter.Size = new System.Drawing.Size(0, 0);
                m_Filter.Hide();
            }
            else
            {
                m_Filter.Location = new System.Drawing.Point(0, m_lbTitleTable.Location.Y + m_lbTitleTable.Size.Height + 10);
                m_Filter.AutoAdjustSize(new System.Drawing.Size(Size.Width - 20, Size.Height));
            }

            m_SmartSqlList.Location = new System.Drawing.Point(0, m_Filter.Location.Y + m_Filter.Size.Height);
            m_SmartSqlList.MaxSize(new System.Drawing.Size(Size.Width - 20, Size.Height - m_SmartSqlList.Location.Y - 50));
        }

        private ParamsFilter CreateParamFilter()
        {
            ParamsFilter paramFilter = new ParamsFilter();
            // The text box count equals the number of columns returned by selecting everything
            // from the table.
            paramFilter.NbTextBox = m_ConnectedDataBase.SendRequest(Tools.MySQLRequestCreator.SelectAllInTable(m_strCurrentTable), ManageDataBase.Access.Read).Columns.Count;
            paramFilter.NbColumn = 4;
            paramFilter.HorizontalPaddingLeft = 0;
            paramFilter.HorizontalSpace = 5;
            paramFilter.VerticalSpace = 0;
            paramFilter.WidthColumn = new int[4] { 290, 290, 290, 290 };

            return paramFilter;
        }

        /// <summary>
        /// A count that drops by exactly one moves the selection to the row above the old one;
        /// otherwise the old first-column value is looked up again. No surrounding condition is
        /// applied.
        /// </summary>
        public void RefreshData()
        {
            int nbLignes = m_SmartSqlList.TotalRow;
            string strValueCurrent = m_SmartSqlList.GetData(0, m_SmartSqlList.CurrentRowSelect);
            string strValuePrev = m_SmartSqlList.GetData(0, m_SmartSqlList.CurrentRowSelect - 1);

            m_SmartSqlList.RefreshAll(m_Filter.Condition, null);
            if (nbLignes - 1 == m_SmartSqlList.TotalRow) m_SmartSqlList.GoToRowWithValue(m_SmartSqlList.GetColumnName(0), strValuePrev);
            else m_SmartSqlList.GoToRowWithValue(m_SmartSqlList.GetColumnName(0), strValueCurrent);

            ResizeComponents();
        }

        /// <summary>
        /// The header reads "Total in orders :" for a table named orders. The spacing is 180 only
        /// when a database is connected.
        /// </summary>
        private ParamsSmartSqlList CreateParamSqlList()
        {
            return new ParamsSmartSqlList()
            {
                HeaderHeight = 30,
                SpaceBetweenLabel = m_ConnectedDataBase == null ? 0 : 180,
                TextToDisplay = "Total in " + m_strCurrentTable + " :"
            };
        }

        /// <summary>
        /// Asks for confirmation, deletes rows whose primary key column equals the selected value,
        /// then reloads; the one-row drop moves the selection to the row above.
        /// </summary>
        public void DeleteRow()
        {
            string strValue = PrimaryKeySelected;
            DialogResult result = MessageBox.Show("Do you want to delete the row corresponding with the primary key : '" + strValue + "' ?", "Delete row", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result != DialogResult.Yes) return;
            // Builds a quoted SQL literal: null becomes NULL, and backslashes and single quotes
            // are doubled, so it's becomes 'it''s'.
            string strSqlValue = strValue == null ? "NULL" : "'" + strValue.Replace("\\", "\\\\").Replace("'", "''") + "'";
            m_ConnectedDataBase.SendRequest(Tools.MySQLRequestCreator.DeleteTableRowFromFieldValue(m_strCurrentTable, m_strFieldID + "=" + strSqlValue), ManageDataBase.Access.Write);
            RefreshData();
        }

        public string GetData(string x_strColumn) { return m_SmartSqlList.GetData(x_strColumn); }
        /// <summary>
        /// Reads the selected row's value in the primary key column, or null when the table has no
        /// single-column key.
        /// </summary>
        public string PrimaryKeySelected => m_strFieldID == null ? null : m_SmartSqlList.GetData(m_strFieldID);
    }
}
