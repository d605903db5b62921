/*
 * Extends SqlList with a header strip above the grid showing a table total and a search-result
 * count, with the lock control placed after them. Layout comes from m_ParamsSmartList, which must
 * be set before AdjustSize, MaxSize or RefreshHeader runs. AdjustSize shrinks the control to fit
 * its visible columns, while MaxSize widens the last column to fill the given width. Data arrives
 * through RefreshAll, ChangeDataSource or the CurrentDataTable setter, each ending with
 * RefreshHeader so the counts match the grid.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Tools;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;

namespace GUI
{
    public partial class SmartSqlList : SqlList
    {
        public ParamsSmartSqlList m_ParamsSmartList;

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DataTable CurrentDataTable
        {
            get
            {
                // Works on a copy so that reordering and sorting never touch the grid's bound
                // table; the column for each OrderedColumn entry is moved to position i.
                DataTable x_out = ((DataTable)m_SqlListView.DataSource).Copy();
                for (int i = 0; i < OrderedColumn.Length; ++i)
                {
                    x_out.Columns[OrderedColumn[i]].SetOrdinal(i);
                }
                //Si une colonne est triée on trie cette colonne avec ses paramètres
                if (m_SqlListView.SortedColumn != null) x_out.DefaultView.Sort = m_SqlListView.SortedColumn.Name + (m_SqlListView.SortOrder == SortOrder.Descending ? " DESC" : " ASC");
                // ToTable materialises the sorted view as a new table. For a grid sorted
                // descending on column "Name", the sort string is "Name DESC".
                return x_out.DefaultView.ToTable();
            }
            set
            {
                // Null is ignored. Setting DataSource to null before assigning the new table makes
                // the grid rebind; columns are then reordered and the header counts refreshed.
                if (value != null)
                {
                    m_SqlListView.DataSource = null;
                    m_SqlListView.DataSource = value;
                    OrderColumn(false);
                    RefreshHeader();
                }
            }
        }
        public string Total
        {
            set
            {
                // Ignored until m_ParamsSmartList is set; after that, the label reads
                // TextToDisplay, a space and the value.
                if (m_ParamsSmartList != null)
                {
                    m_lbTotal.Text = m_ParamsSmartList.TextToDisplay + " " + value.ToString();
                }
            }
        }
        public string Desc { get { return m_lbTotal.Text; } set { m_lbTotal.Text = value; } }

        public SmartSqlList()
        {
            InitializeComponent();
            m_SqlListView.TabIndex = 2;
            m_LockRowSel.Show();
            m_SqlListView.Show();
            Show();
        }
        public void AdjustSize()
        {
            AdjustSize(Size);
        }
        /// <summary>
        /// Adjust the Size of the control to avoid any visual error that can be annoying
        /// </summary>
        /// <param name="x_Size">Size of the control</param>
        public void AdjustSize(Size x_Size, int x_addWidth = 0)
        {
            Size x_AdjustedSize = x_Size;
            int l_columnsWidth = m_SqlListView.Columns.Cast<DataGridViewColumn>().Where(x_Column => x_Column.Visible).Sum(x_Column => x_Column.Width);
            // Width is capped at the visible column widths plus the row headers plus x_addWidth.
            // With visible columns of 100 and 150, row headers of 41 and no extra, a requested 600
            // becomes 291 while 250 is kept; the requested height is kept as given.
            if (x_AdjustedSize.Width > l_columnsWidth
                + m_SqlListView.RowHeadersWidth + x_addWidth)
            {
                x_AdjustedSize.Width = l_columnsWidth
                + m_SqlListView.RowHeadersWidth + x_addWidth;
            }
            // The grid starts below a header band of HeaderHeight and loses that much height.
            m_SqlListView.Location = new Point(0, m_ParamsSmartList.HeaderHeight);
            Size = x_AdjustedSize;
            m_SqlListView.Size = x_AdjustedSize - new Size(0, m_ParamsSmartList.HeaderHeight);


            //Relocation of description of search and search results text, depending values position can vary
            if (m_ParamsSmartList.SpaceBetweenLabel <= 0)
            {
                // A SpaceBetweenLabel of zero or less is clamped to 0 in the shared parameters.
                // The description label then takes TextToDisplay, and the total label moves to
                // just after the result and description widths; otherwise the total label starts
                // at x 0.
                m_ParamsSmartList.SpaceBetweenLabel = 0;
                m_lbDesSearch.Text = m_ParamsSmartList.TextToDisplay;
                m_lbTotal.Location = new Point(m_lbSearchRes.Size.Width + m_lbDesSearch.Size.Width,
                    m_ParamsSmartList.HeaderHeight / 2 - m_lbSearchRes.Height / 2);
            }
            else
            {
                m_lbTotal.Location = new Point(0, m_ParamsSmartList.HeaderHeight / 2 - m_lbTotal.Height / 2);
            }
            m_lbDesSearch.Location = new Point(m_ParamsSmartList.SpaceBetweenLabel,
                    m_ParamsSmartList.HeaderHeight / 2 - m_lbDesSearch.Height / 2);
            m_lbSearchRes.Location = new Point(m_ParamsSmartList.SpaceBetweenLabel + m_lbDesSearch.Size.Width,
                    m_ParamsSmartList.HeaderHeight / 2 - m_lbSearchRes.Height / 2);

            // The lock control sits 10 pixels plus SpaceBetweenLabel to the right of whichever of
            // the result or total label ends further right, and 2 pixels above the result label.
            m_LockRowSel.Location = new Point(new int[] { m_lbSearchRes.Location.X + m_lbSearchRes.Width, m_lbTotal.Location.X + m_lbTotal.Size.Width }.Max() + m_ParamsSmartList.SpaceBetweenLabel + 10, m_lbSearchRes.Location.Y - 2);
        }
        /// <summary>
        /// Adjust the Size of the control to avoid any visual error that can be annoying
        /// </summary>
        /// <param name="x_Size">Size of the control</param>
        public void MaxSize(Size x_Size)
        {
            Size x_AdjustedSize = x_Size;
            //Avoid a stupid space between end of columns and edge of listview, if there is enought place for the columns to be displayed as long as possible
            if (x_AdjustedSize.Width > m_SqlListView.Columns.GetColumnsWidth(DataGridViewElementStates.Visible)
                + m_SqlListView.RowHeadersWidth)
            {
                // Instead of shrinking the control, the extra width goes to the last column. With
                // 600 requested, visible columns summing to 250 and row headers of 41, that column
                // grows by 309; the label layout below repeats AdjustSize.
                m_SqlListView.Columns[m_SqlListView.Columns.Count - 1].Width += x_Size.Width - m_SqlListView.Columns.GetColumnsWidth(DataGridViewElementStates.Visible) - m_SqlListView.RowHeadersWidth;
            }
            m_SqlListView.Location = new Point(0, m_ParamsSmartList.HeaderHeight);
            Size = x_AdjustedSize;
            m_SqlListView.Size = x_AdjustedSize - new Size(0, m_ParamsSmartList.HeaderHeight);


            //Relocation of description of search and search results text, depending values position can vary
            if (m_ParamsSmartList.SpaceBetweenLabel <= 0)
            {
                m_ParamsSmartList.SpaceBetweenLabel = 0;
                m_lbDesSearch.Text = m_ParamsSmartList.TextToDisplay;
                m_lbTotal.Location = new Point(m_lbSearchRes.Size.Width + m_lbDesSearch.Size.Width,
                    m_ParamsSmartList.HeaderHeight / 2 - m_lbSearchRes.Height / 2);
            }
            else
            {
                m_lbTotal.Location = new Point(0, m_ParamsSmartList.HeaderHeight / 2 - m_lbTotal.Height / 2);
            }
            m_lbDesSearch.Location = new Point(m_ParamsSmartList.SpaceBetweenLabel,
                    m_ParamsSmartList.HeaderHeight / 2 - m_lbDesSearch.Height / 2);
            m_lbSearchRes.Location = new Point(m_ParamsSmartList.SpaceBetweenLabel + m_lbDesSearch.Size.Width,
                    m_ParamsSmartList.HeaderHeight / 2 - m_lbSearchRes.Height / 2);

            m_LockRowSel.Location = new Point(new int[] { m_lbSearchRes.Location.X + m_lbSearchRes.Width, m_lbTotal.Location.X + m_lbTotal.Size.Width }.Max() + m_ParamsSmartList.SpaceBetweenLabel + 10, m_lbSearchRes.Location.Y - 2);
        }
        /// <summary>
        /// Set all value of the search results and the total number of rows
        /// </summary>
        public void RefreshHeader()
        {
            // The table total is refreshed only when SpaceBetweenLabel is positive, using
            // ConnectedDataBase.NumberRows for the first table in Params.Tables. The result count
            // always comes from TotalRow.
            if (m_ParamsSmartList.SpaceBetweenLabel > 0)
            {
                Total = ConnectedDataBase.NumberRows(Params.Tables[0].TableName).ToString();
            }
            m_lbSearchRes.Text = TotalRow.ToString();
        }
        public void RefreshAll(string x_strCondition = null, string[] x_surroundingCondition = null)
        {
            // RefreshData runs first so that the header counts reflect the new rows.
            RefreshData(x_strCondition, x_surroundingCondition);
            RefreshHeader();
        }
        public void ChangeDataSource(Tuple<DataTable, Dictionary<string, int>> x_DataTableAndWidth)
        {
            m_SqlListView.DataSource = null;
            m_SqlListView.DataSource = x_DataTableAndWidth.Item1;
            // Applies each stored width to its column by name. A Dictionary enumerates Keys and
            // Values in the same order, so ElementAt(i) pairs each name with its width. Unlike the
            // CurrentDataTable setter, this path does not call OrderColumn.
            for (int i = 0; i < x_DataTableAndWidth.Item2.Count; i++)
            {
                AdjustWidthColumn(x_DataTableAndWidth.Item2.Keys.ElementAt(i), x_DataTableAndWidth.Item2.Values.ElementAt(i));
            }

            RefreshHeader();
        }
    }
}
