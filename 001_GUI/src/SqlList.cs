/*
 * Shows the result of a SQL query in a read-only grid and forwards user actions (data binding,
 * selection changes, double clicks with or without Ctrl or Shift) to the callbacks held in
 * ActionOnList. RefreshData builds the request from Params, sends it through ConnectedDataBase and
 * binds the result. OrderColumn then applies column order, widths, visibility and the first sort
 * from the same Params, and moves to the first row. The m_selectionChanged flag is cleared while
 * the grid is rebound or reordered, so the selection callback does not run for intermediate
 * states. The GoTo helpers move the current cell and call the selection callback themselves; the
 * GetData overloads read cell text at a given row or at the current cell's row.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Tools;

namespace GUI
{
    public partial class SqlList : UserControl
    {

        /// <summary>
        /// Must be set before RefreshData, which sends the built request through it and binds
        /// whatever it returns.
        /// </summary>
        public ManageDataBase ConnectedDataBase { get; set; }
        /// <summary>
        /// Read by RefreshData to build the SELECT and by OrderColumn for column order and widths,
        /// so it must be set before either runs, including through the CurrentDataTable setter.
        /// </summary>
        public ParamsSqlList Params { get; set;}
        /// <summary>
        /// Its m_Act members are invoked from the grid's event handlers, from DoubleClickWithKey
        /// and from GoToRow; the owner fills or replaces it.
        /// </summary>
        public ActionSQlList ActionOnList { get; set; }          = new ActionSQlList();

        /// <summary>
        /// Used only by SetToolTip to flash the selected-row count near the mouse.
        /// </summary>
        protected ToolTip m_ToolTipMouseOver                     = new System.Windows.Forms.ToolTip();
        /// <summary>
        /// Updated on every MouseMove over the grid, in grid coordinates. The grid sits at (0,0)
        /// inside this control, so the same point works as the tooltip position relative to the
        /// control.
        /// </summary>
        protected Point   m_MousePosition                        = new Point();

        /// <summary>
        /// Row count last shown in the tooltip. Starting at 1 means selecting a single row shows
        /// nothing; selecting 3 rows shows "3 rows selected", and going back to one row then shows
        /// "1 row selected".
        /// </summary>
        protected int     m_iSelectedRow                         = 1;

        /// <summary>
        /// Set on KeyDown and cleared on KeyUp and after each double click. Only the latest key
        /// code is kept, so Ctrl followed by another key no longer counts as Ctrl.
        /// </summary>
        protected Keys    m_KeysPressed                          = System.Windows.Forms.Keys.None;

        /// <summary>
        /// Write-only. It puts the time on a second line under the "?" help marker, e.g. 42 shows
        /// as "?" above "42ms".
        /// </summary>
        protected long    LastRefreshTime
        {
            set
            {
                m_SqlListView.TopLeftHeaderCell.Value            = "?" +  "\n" + value + "ms";
            }
        }

        /// <summary>
        /// Index of the first entry in SelectedRows. It returns 0 both for row 0 and when nothing
        /// is selected.
        /// </summary>
        public int        CurrentRowSelect
        {
            get
            {
                return (m_SqlListView.SelectedRows != null && m_SqlListView.SelectedRows?.Count > 0) ? m_SqlListView.SelectedRows[0].Index : 0;
            }
        }

        /// <summary>
        /// Counts every grid row, hidden ones included; there is no new-row placeholder because the
        /// designer turns off AllowUserToAddRows.
        /// </summary>
        public int        TotalRow
        {
            get
            {
                return m_SqlListView.Rows.Count;
            }
        }

        /// <summary>
        /// For each on-screen position it scans every column for the one whose DisplayIndex
        /// matches. Example: columns A, B, C with DisplayIndex 2, 0, 1 give {B, C, A}. Hidden
        /// columns keep a DisplayIndex, so they are included.
        /// </summary>
        public string[]   OrderedColumn
        {
            get
            {
                string[]  l_Ordered                              = new string[m_SqlListView.Columns.Count];

                for (int l_iOrderIndex = 0; l_iOrderIndex < m_SqlListView.Columns.Count; l_iOrderIndex++)
                {
                    for(int l_iListSearcher = 0; l_iListSearcher < m_SqlListView.Columns.Count; l_iListSearcher++)
                    {
                        if(m_SqlListView.Columns[l_iListSearcher].DisplayIndex == l_iOrderIndex)
                        {
                            l_Ordered[l_iOrderIndex] = m_SqlListView.Columns[l_iListSearcher].Name;
                        }
                    }
                }

                return l_Ordered;
            }
        }

        [
            DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
            EditorBrowsable(EditorBrowsableState.Never),
            Browsable(false)
        ]
        public DataTable  CurrentDataTable
        {
            // Returns what the user sees without touching the bound table: a copy of the bound
            // DataTable with columns in on-screen order and rows in the grid's current sort. It
            // assumes DataSource is a DataTable.
            get
            {
                DataTable    l_dtbOrderedDataSource              = null;

                l_dtbOrderedDataSource                           = ((DataTable)m_SqlListView.DataSource).Copy();

                // Placing columns at ordinals 0, 1, 2… in turn is stable. Each SetOrdinal moves a
                // column from a later position, so the columns already placed before it do not
                // shift.
                for (int l_Counter = 0; l_Counter < OrderedColumn.Length; l_Counter++)
                {
                    l_dtbOrderedDataSource.Columns[OrderedColumn[l_Counter]].SetOrdinal(l_Counter);
                }

                if (m_SqlListView.SortedColumn != null)
                {
                    // Builds a DataView sort such as "Qty DESC". ToTable then materialises the
                    // rows in that order.
                    l_dtbOrderedDataSource.DefaultView.Sort      = m_SqlListView.SortedColumn.Name + (m_SqlListView.SortOrder == SortOrder.Descending ?  " DESC" : " ASC");
                }

                return l_dtbOrderedDataSource.DefaultView.ToTable();
            }
            // A null value is ignored. Binding through null first makes the grid regenerate its
            // columns for the new table. The flag keeps the selection callback quiet during
            // rebinding, and OrderColumn then reapplies layout, sorts by the first visible column
            // and moves to row 0.
            set
            {
                if(value != null)
                {
                    m_selectionChanged = false;
                    m_SqlListView.DataSource                     = null;
                    m_SqlListView.DataSource                     = value;
                    m_selectionChanged = true;
                    OrderColumn();
                }
            }
        }

        /// <summary>
        /// Mirrors the hidden checkbox. Writing a different value raises its CheckedChanged, which
        /// switches the grid between full-row and cell selection.
        /// </summary>
        public bool       RowSelection
        {
            get
            {
                return m_LockRowSel.Checked;
            }
            set
            {
                m_LockRowSel.Checked = value;
            }
        }

        /// <summary>
        /// When false, the SelectionChanged handler that calls ActionOnList is skipped. The tooltip
        /// handler does not check it.
        /// </summary>
        private bool m_selectionChanged = true;

        /* COMPONENT DESIGN PART */
        public SqlList()
        {
            // The designer sets CellSelect. Full-row selection is forced here to match the
            // checkbox, which starts checked, and the checkbox is then hidden so that only
            // row-header clicks change the mode.
            InitializeComponent();
            m_SqlListView.SelectionMode                          = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            m_SqlListView.ReadOnly                               = true;

            InitEvent();

            m_LockRowSel.Hide();
        }

        /// <summary>
        /// Attaches all grid handlers and sets up the help cell. The constructor calls it; each
        /// further call attaches every handler again, so each callback would then run once per
        /// call.
        /// </summary>
        public void InitEvent()
        {
            /*--------------- CheckBox events ---------------*/
            m_LockRowSel.CheckedChanged                          += (o_oSender, o_CheckBoxEvent) => {
                                                                    // After switching mode, the current cell is
                                                                    // reselected so that something stays highlighted in
                                                                    // the new mode. CurrentRow is non-null whenever
                                                                    // CurrentCell is.
                                                                    m_SqlListView.SelectionMode = (RowSelection ? DataGridViewSelectionMode.FullRowSelect : DataGridViewSelectionMode.CellSelect);
                                                                    if(m_SqlListView.CurrentCell != null)
                                                                    {
                                                                        m_SqlListView.Rows[m_SqlListView.CurrentRow.Index].Cells[m_SqlListView.CurrentCell.ColumnIndex].Selected = true;
                                                                    }
                                                                };
            // The first click of a double click has already raised RowHeaderMouseClick and forced
            // row mode. Toggling here therefore ends in cell mode, as the help text describes.
            m_SqlListView.RowHeaderMouseDoubleClick              += (o_oSender, x_EventDataGrid) => {
                                                                    RowSelection = !RowSelection;
                                                                    GoToRow(x_EventDataGrid.RowIndex);
                                                                };
            // A single click on a row header always returns to row mode and moves to that row, and
            // GoToRow also calls the selection callback.
            m_SqlListView.RowHeaderMouseClick                    += (o_oSender, x_EventDataGrid) => {
                                                                    RowSelection = true;
                                                                    GoToRow(x_EventDataGrid.RowIndex);
                                                                };
            /*--------------- Control ---------------*/
            m_SqlListView.KeyDown                                += (o_oSender, x_KeyPressed) => {
                                                                    m_KeysPressed = x_KeyPressed.KeyCode;
                                                                };
            m_SqlListView.KeyUp                                  += (o_oSender, e) => {
                                                                    m_KeysPressed = System.Windows.Forms.Keys.None;
                                                                };
            // A negative index means a header was clicked, so only double clicks on real cells
            // reach DoubleClickWithKey.
            m_SqlListView.CellDoubleClick                        += (o_oSender, x_eCellClicked) => {
                                                                    if(x_eCellClicked.ColumnIndex >= 0 && x_eCellClicked.RowIndex >= 0)
                                                                    {
                                                                        DoubleClickWithKey();
                                                                    }
                                                                };
            /*--------------- Event Hidden ---------------*/
            m_SqlListView.DataBindingComplete                    += (o_oSender, e) => {Utils.WaitCursor(); ActionOnList.m_ActDataBinded();           Utils.DefaultCursor();};
            // Shows the wait cursor around the selection callback, but only when the flag allows
            // it, so rebinding and reordering do not trigger it.
            m_SqlListView.SelectionChanged                       += (o_oSender, e) => { if(m_selectionChanged){ Utils.WaitCursor(); ActionOnList.m_ActSelectedIndexChanged();    Utils.DefaultCursor();} };

            /*--------------- ToolTip Design ---------------*/
            m_SqlListView.SelectionChanged                       += (o_oSender, e) => {
                                                                    // The tooltip appears only when the selected-row
                                                                    // count changes to a new non-zero value.
                                                                    if( m_iSelectedRow != m_SqlListView.SelectedRows.Count && m_SqlListView.SelectedRows.Count > 0)
                                                                    {
                                                                        m_iSelectedRow = m_SqlListView.SelectedRows.Count;
                                                                        SetToolTip();
                                                                    }
                                                                };
            m_SqlListView.MouseMove                              += (o_oSender, x_MouseArgs) => {
                                                                    m_MousePosition = x_MouseArgs.Location;
                                                                };
            // Displays the help marker in the top left header cell
            m_SqlListView.TopLeftHeaderCell.Value                = "?";
            // A bold version of the grid's default cell font, centred, for the help cell that
            // shows "?" and the last refresh time.
            m_SqlListView.TopLeftHeaderCell.Style.Font           = new Font(m_SqlListView.DefaultCellStyle.Font, FontStyle.Bold);
            m_SqlListView.TopLeftHeaderCell.Style.Alignment      = DataGridViewContentAlignment.MiddleCenter;

            // Row and column index -1 together mean the top-left header cell. A press there turns
            // off multi-selection and keeps only the current row selected; a press anywhere else
            // turns multi-selection back on.
            m_SqlListView.CellMouseDown                          += (o_oSender, x_EventDataGridView) => {
                                                                    if(x_EventDataGridView.ColumnIndex == -1 && x_EventDataGridView.RowIndex == -1)
                                                                    {
                                                                        m_SqlListView.MultiSelect = false;
                                                                        if(m_SqlListView.CurrentCell != null)
                                                                        {
                                                                            m_SqlListView.CurrentRow.Selected = true;
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        m_SqlListView.MultiSelect = true;
                                                                    }
                                                                };
            // A double click on the top-left header cell opens the usage help.
            m_SqlListView.CellMouseDoubleClick                   += (o_oSender, x_EventDataGridView) => {
                                                                    if(x_EventDataGridView.ColumnIndex == -1 && x_EventDataGridView.RowIndex == -1)
                                                                    {
                                                                        MessageBox.Show("The number displayed bellow the '?' is corresponding to the last refresh time for the list (getting the data + displaying it and adjusting columns order)"                                   +

                                                                                        "\n\nIn this list, you can order by column by clicking on it."                                                                                                                                                       +
                                                                                        "\n\nYou can also change the column order (drag and drop the column to the wanted place)."                                                                                                                          +
                                                                                        "\n\nYou can resize a column by clicking on the intersection between 2 columns."                                                                                                                                    +

                                                                                        "\n\nYou can also set the selection mode to single cell by double clicking on the row header."                                                                                                                       +
                                                                                        "\n\nIf you want to set the selection mode to full row, you have to click on the row header."                                                                                                                       +
                                                                                        "\n\nIn case of multiple selection the selected data considered will be on the same row as the arrow on the row header."                                                                                           +

                                                                                        "\n\nIf you don't see all the information in a cell (... will appear) you can put your cursor on that cell and after 1s the information will appear as toolTip over your mouse."                                          +

                                                                                        "\n\nThe windows shortcut 'Ctrl+C' and 'Ctrl+V' are also available (you can easily copy paste data in an Excel file for example)"                                                                                    +
                                                                                        "\n","Help " + this.Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                                                    }
                                                                };
        }

        /// <summary>
        /// Hides any tooltip still showing so the new count replaces it, then shows e.g. "3 rows
        /// selected" at the last mouse position for 1000 ms.
        /// </summary>
        private void SetToolTip()
        {
            m_ToolTipMouseOver.Hide(this);
            string l_ToolTipCount = string.Format("{0} row{1} selected", m_iSelectedRow, m_iSelectedRow > 1 ? "s" : "");
            m_ToolTipMouseOver.Show(l_ToolTipCount, (Control) this, m_MousePosition, 1000); // in ms !
        }

        /* DATA MANAGEMENT PART */
        public void RefreshData(string x_strCondition = null, string[] x_surroundingCondition = null)
        {
            // Unbinds the grid, builds the SELECT from Params plus an optional condition, and
            // optionally wraps it. It then times the send, the binding and the column ordering,
            // shows the elapsed time in the help cell, and lets pending messages run.
            string       l_strRequest                            = null;

            m_SqlListView.DataSource                             = null;
            l_strRequest                                         = MySQLRequestCreator.SelectInMultitable(Params, x_strCondition);
            // Wrapping happens only with exactly two strings. The request's last character is
            // dropped and the two strings go around it, e.g. "abcX" with {"(", ")"} becomes
            // "(abc)".
            if(x_surroundingCondition != null && x_surroundingCondition.Length == 2) l_strRequest = x_surroundingCondition[0] + l_strRequest.Remove(l_strRequest.Length - 1) + x_surroundingCondition[1];

            Utils.TimerStart();
            // Row headers are hidden and fixed in width while the new data binds, then restored
            // after binding.
            m_SqlListView.RowHeadersWidthSizeMode                = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            m_SqlListView.RowHeadersVisible                      = false;

            m_SqlListView.DataSource                             = ConnectedDataBase.SendRequest(l_strRequest);

            m_SqlListView.RowHeadersWidthSizeMode                = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.EnableResizing;
            m_SqlListView.RowHeadersVisible                      = true;

            // If the request contains "ORDER BY" (case-sensitive match), the database's row order
            // is kept. Otherwise OrderColumn sorts ascending on the first visible column.
            OrderColumn(l_strRequest.IndexOf("ORDER BY")>=0);
            // The value from Utils.TimerEnd covers the request, the binding and the column
            // ordering, and is shown with an "ms" suffix.
            LastRefreshTime                                      = Utils.TimerEnd(false);

            // Processes pending window messages so the grid repaints before returning. Any queued
            // user events also run at this point.
            Application.DoEvents();
        }


        /// <summary>
        /// Walks the column names from Params.Tables in their defined order. A running position
        /// counts only names the grid actually has, so display indices stay compact: with names
        /// {Id, Name, Qty} and no Name column, Id goes to 0 and Qty to 1. Width decides visibility,
        /// and the first visible column gets the initial sort unless x_doNotSort is set.
        /// </summary>
        protected void OrderColumn(bool x_doNotSort = false)
        {
            int  l_iRealPosition                                 = 0;
            string[] l_strColumnName                             = ManageDataTable.GetColumnName(Params.Tables);
            string l_strDefaultColumn                            = l_strColumnName.Length != 0 ? l_strColumnName[0] : m_SqlListView.Columns[0].Name;
            // Relies on entry i of this ordered array describing the same column as name i in
            // l_strColumnName.
            Table[] l_tabOrderedColumn                           = ManageDataTable.OrdereringTable(ManageDataTable.InitDictionnary(Params.Tables));


            // The flag keeps the selection callback quiet while sorting and reordering change the
            // selection.
            m_selectionChanged = false;
            for (int l_iOrderingIndex = 0; l_iOrderingIndex < l_strColumnName.Length; l_iOrderingIndex++)
            {
                
                if (m_SqlListView.Columns.Contains(l_strColumnName[l_iOrderingIndex]))
                {
                    // The index is clamped to the last column so a DisplayIndex beyond the column
                    // count is never set.
                    m_SqlListView.Columns[l_strColumnName[l_iOrderingIndex]].DisplayIndex = (l_iRealPosition >= m_SqlListView.Columns.Count ?  m_SqlListView.Columns.Count-1 : l_iRealPosition);
                    l_iRealPosition++;

                    // A width above 0 sets that width and shows the column; 0 or less hides it.
                    if (l_tabOrderedColumn[l_iOrderingIndex].Columns[0].Width > 0)
                    {
                        AdjustWidthColumn(l_strColumnName[l_iOrderingIndex], l_tabOrderedColumn[l_iOrderingIndex].Columns[0].Width);
                        m_SqlListView.Columns[l_strColumnName[l_iOrderingIndex]].Visible = true;

                        // Only the first visible column is sorted. Setting the argument to true
                        // stops every later column from sorting.
                        if(!x_doNotSort)
                        {
                            m_SqlListView.Sort(m_SqlListView.Columns[l_strColumnName[l_iOrderingIndex]], ListSortDirection.Ascending);
                            x_doNotSort                          = true;

                        }
                    }
                    else
                    {
                        m_SqlListView.Columns[l_strColumnName[l_iOrderingIndex]].Visible = false;
                    }

                    // Each listed column can then be sorted by clicking its header.
                    m_SqlListView.Columns[l_strColumnName[l_iOrderingIndex]].SortMode = DataGridViewColumnSortMode.Automatic;
                }
            }

            m_selectionChanged = true;
            // Clears the flag first, so GoTo1stRow's own callback call is the one that reports the
            // new selection.
            GoTo1stRow();
        }

        /// <summary>
        /// An unknown column name shows a message box instead of throwing.
        /// </summary>
        public void HideColumn(string x_strIndexCol)
        {
            if (m_SqlListView.Columns.Contains(x_strIndexCol))
            {
                m_SqlListView.Columns[x_strIndexCol].Visible     = false;
            }
            else
            {
                MessageBox.Show("Wrong column Index :\n" + x_strIndexCol);
            }
        }

        /// <summary>
        /// ControlKey or ShiftKey is the KeyCode when that modifier alone is held down. Any other
        /// key or none runs the plain double-click action, and the remembered key is then cleared.
        /// </summary>
        private void DoubleClickWithKey()
        {
            switch (m_KeysPressed)
            {
                case System.Windows.Forms.Keys.ControlKey:
                    Utils.WaitCursor();
                    ActionOnList.m_ActDClickControlSqlList();
                    Utils.DefaultCursor();
                    break;
                case System.Windows.Forms.Keys.ShiftKey:
                    Utils.WaitCursor();
                    ActionOnList.m_ActDClickShiftSqlList();
                    Utils.DefaultCursor();
                    break;
                default:
                    Utils.WaitCursor();
                    ActionOnList.m_ActDClickSqlList();
                    Utils.DefaultCursor();
                    break;
            }

            m_KeysPressed = System.Windows.Forms.Keys.None;
        }

        /// <summary>
        /// Shrinks the grid and the control to fit the visible columns, and optionally the rows.
        /// Example: columns 300 wide, row headers 41, x_addWidth 0, requested width 500: since 500
        /// &gt; 341, width becomes 343. With 5 rows of 18 and a 20 high header (110), a requested
        /// height of 200 becomes 130.
        /// </summary>
        public void AdjustSize(Size x_Size, int x_addWidth = 0, bool x_checkHeight = true)
        {
            Size l_newSize                                       = x_Size;
            int  l_columnsWidth                                  = m_SqlListView.Columns.Cast<DataGridViewColumn>().Where(x_Column => x_Column.Visible).Sum(x_Column => x_Column.Width);

            if (l_newSize.Width > (l_columnsWidth + m_SqlListView.RowHeadersWidth + x_addWidth))
            {
                l_newSize.Width                                  = l_columnsWidth + m_SqlListView.RowHeadersWidth + 2 + x_addWidth;
                if(x_checkHeight && l_newSize.Height > (m_SqlListView.Rows.GetRowsHeight(DataGridViewElementStates.Visible) + m_SqlListView.ColumnHeadersHeight))
                {
                    l_newSize.Height                             = m_SqlListView.Rows.GetRowsHeight(DataGridViewElementStates.Visible) + m_SqlListView.ColumnHeadersHeight + 20;
                }

            }
            else
            {
                // When the columns do not fit, the requested width is reduced by 20. The height
                // limit here adds the horizontal scrollbar height plus 13 instead of 20.
                l_newSize.Width                                 -= 20;
                if (x_checkHeight && l_newSize.Height > (m_SqlListView.Rows.GetRowsHeight(DataGridViewElementStates.Visible) + m_SqlListView.ColumnHeadersHeight))
                {
                    l_newSize.Height                             = m_SqlListView.Rows.GetRowsHeight(DataGridViewElementStates.Visible) + m_SqlListView.ColumnHeadersHeight + SystemInformation.HorizontalScrollBarHeight + 13;
                }
            }

            // The grid and the control always receive the same final size.
            m_SqlListView.Size                                   = l_newSize;
            Size                                                 = l_newSize;
        }

        public void AdjustPosition(Point x_Point)
        {
            Location                                             = x_Point;
        }

        /// <summary>
        /// Uses the collection index, not the display position. An out-of-range index shows a
        /// message box instead of throwing.
        /// </summary>
        public void AdjustWidthColumn(int x_iIndexCol, int x_iWidth)
        {
            if (x_iIndexCol < m_SqlListView.Columns.Count && x_iIndexCol >= 0)
            {
                m_SqlListView.Columns[x_iIndexCol].Width = x_iWidth;
            }
            else
            {
                MessageBox.Show("Wrong column Index");
            }
        }

        /// <summary>
        /// Called by OrderColumn and ChangeDataSource, so a width entry naming a column the grid
        /// lacks pops up this message.
        /// </summary>
        public void AdjustWidthColumn(string x_strIndexCol, int x_iWidth)
        {
            if (m_SqlListView.Columns.Contains(x_strIndexCol))
            {
                m_SqlListView.Columns[x_strIndexCol].Width       = x_iWidth;
            }
            else
            {
                MessageBox.Show("Wrong column Index :\n" + x_strIndexCol);
            }
        }

        public void AutoAdjust()
        {
            m_SqlListView.AutoResizeColumns();
        }

        /// <summary>
        /// Indices are collection indices, not display positions. It returns an empty string when
        /// either index is out of range.
        /// </summary>
        public string GetData(int x_iCol, int x_iRow)
        {
            string    l_strCellData                              = "";

            if (x_iCol < m_SqlListView.Columns.Count && x_iRow < m_SqlListView.Rows.Count && x_iCol >= 0 && x_iRow >= 0)
            {
                l_strCellData                                    = m_SqlListView[x_iCol, x_iRow].Value.ToString();
            }

            return l_strCellData;
        }

        /// <summary>
        /// Returns the "/!\ Wrong Column or Rows" text instead of null on a bad column or row, so
        /// callers must compare against it.
        /// </summary>
        public string GetData(string x_strCol, int x_iRow)
        {
            string l_strCellData                                 = "/!\\ Wrong Column or Rows";

            if (m_SqlListView.Columns.Contains(x_strCol) && x_iRow < m_SqlListView.Rows.Count && x_iRow >= 0)
            {
                l_strCellData                                    = m_SqlListView[x_strCol, x_iRow].Value.ToString();
            }

            return l_strCellData;
        }

        /// <summary>
        /// Reads from the current cell's row. It returns null when there is no current cell or the
        /// column is unknown.
        /// </summary>
        public string GetData(string x_strCol)
        {
            string l_strCellData                                 = null;

            if(m_SqlListView.CurrentCell != null)
            {
                if (m_SqlListView.Columns.Contains(x_strCol))
                {
                    l_strCellData                                = m_SqlListView[x_strCol, m_SqlListView.CurrentCell.RowIndex].Value.ToString();
                }
            }

            return l_strCellData;
        }

        /// <summary>
        /// Same as the column-name version but by collection index. It returns the "/!\ Wrong
        /// Column" text when the index is bad or there is no current cell.
        /// </summary>
        public string GetData(int x_iCol)
        {
            string l_strCellData                                 = "/!\\ Wrong Column";

            if( x_iCol < m_SqlListView.Columns.Count && x_iCol >= 0 && m_SqlListView.CurrentCell != null)
            {
                l_strCellData                                    = m_SqlListView[x_iCol, m_SqlListView.CurrentCell.RowIndex].Value.ToString();
            }

            return l_strCellData;
        }

        /// <summary>
        /// Reads the row above the current one before moving there, and the move calls the
        /// selection callback. On row 0 it reads row 0 and stays. It returns null without a current
        /// cell.
        /// </summary>
        public string GetPreviousData(string x_strCol)
        {
            string   l_strCellData                               = null;

            if (m_SqlListView.CurrentCell != null)
            {
                if (m_SqlListView.CurrentCell.RowIndex > 0)
                {
                    l_strCellData                                = GetData(x_strCol, m_SqlListView.CurrentCell.RowIndex - 1);
                    // If column 0 is hidden, GoToRow does nothing, so the value of the previous
                    // row is returned but the current row stays put.
                    GoToRow(m_SqlListView.CurrentCell.RowIndex - 1);
                }
                else
                {
                    l_strCellData                                = GetData(x_strCol, 0);
                    GoTo1stRow();
                }
            }

            return l_strCellData;
        }

        /// <summary>
        /// Mirror of GetPreviousData: it reads the next row and moves to it, or reads and stays on
        /// the last row.
        /// </summary>
        public string GetNextData(string x_strCol)
        {
            string l_strCellData                                 = null;

            if (m_SqlListView.CurrentCell != null)
            {
                if (m_SqlListView.CurrentCell.RowIndex < m_SqlListView.Rows.Count - 1)
                {
                    l_strCellData                                = GetData(x_strCol, m_SqlListView.CurrentCell.RowIndex + 1);
                    GoToRow(m_SqlListView.CurrentCell.RowIndex + 1);
                }
                else
                {
                    l_strCellData                                = GetData(x_strCol, m_SqlListView.Rows.Count - 1);
                    GoToLastRow();
                }
            }

            return l_strCellData;
        }

        /// <summary>
        /// Moves first, then reads at the new current row. With no rows nothing moves and, lacking
        /// a current cell, it returns null.
        /// </summary>
        public string GetFirstData(string x_strCol)
        {
            GoTo1stRow();
            return GetData(x_strCol);
        }

        public string GetLastData(string x_strCol)
        {
            GoToLastRow();
            return GetData(x_strCol);
        }

        /// <summary>
        /// Compares the upper-cased texts, so the match ignores case. It returns the first matching
        /// row in grid order, or -1 if none. The column must exist, since the cell lookup by name
        /// is not checked here.
        /// </summary>
        public int GetRowWithValue(string x_strCol, string x_strValue)
        {
            int      l_iIndexReturned                            = -1;

            DataGridViewRow l_RowEqualTo                         = m_SqlListView.Rows.Cast<DataGridViewRow>().Where(x_Row => x_Row.Cells[x_strCol].Value.ToString().ToUpper() == x_strValue.ToUpper()).FirstOrDefault();
            l_iIndexReturned                                     = l_RowEqualTo == null ? -1 : l_RowEqualTo.Index;

            return l_iIndexReturned;
        }

        /// <summary>
        /// A null column name becomes "", which no column has, so nothing happens. A value not
        /// found moves to row 0.
        /// </summary>
        public void GoToRowWithValue(string x_strCol, string x_strValue)
        {
            if(m_SqlListView.Columns.Contains(x_strCol ?? ""))
            {
                int l_iIndex                                     = GetRowWithValue(x_strCol, x_strValue);
                GoToRow(l_iIndex == -1 ? 0 : l_iIndex);
            }
        }

        /// <summary>
        /// Moves the current cell to the row's first cell, only when that cell is visible, since
        /// the grid refuses an invisible current cell. x_noEvent skips the direct selection
        /// callback.
        /// </summary>
        public void GoToRow(int x_iIndexRow, bool x_noEvent = false)
        {
            if (x_iIndexRow >= 0 && x_iIndexRow < m_SqlListView.Rows.Count)
            {
                if (m_SqlListView.Rows[x_iIndexRow].Cells[0].Visible)
                {
                    m_SqlListView.CurrentCell                    = m_SqlListView.Rows[x_iIndexRow].Cells[0];
                    if (!x_noEvent) ActionOnList.m_ActSelectedIndexChanged();
                }
            }
        }

        /// <summary>
        /// Does nothing on an empty grid.
        /// </summary>
        public void GoTo1stRow()
        {
            if(m_SqlListView.Rows.Count > 0)
            {
                GoToRow(0);
            }
        }

        /// <summary>
        /// Does nothing on an empty grid; otherwise it moves to the last row, with the same
        /// visibility rule as GoToRow.
        /// </summary>
        public void GoToLastRow()
        {
            if (m_SqlListView.Rows.Count > 0)
            {
                GoToRow(m_SqlListView.Rows.Count - 1);
            }
        }

        /// <summary>
        /// Returns one text per row in grid order, or null if the column is missing.
        /// </summary>
        public string[] GetColumn(string x_strColumn)
        {
            string[] l_strColumnContent                          = null;

            if(ContainColumns(x_strColumn))
            {
                l_strColumnContent                               = new string[m_SqlListView.Rows.Count];
                for (int l_iRowCount = 0; l_iRowCount < l_strColumnContent.Length; l_iRowCount++)
                {
                    l_strColumnContent[l_iRowCount]              = m_SqlListView.Rows[l_iRowCount].Cells[x_strColumn].Value.ToString();
                }
            }

            return l_strColumnContent;
        }

        /// <summary>
        /// Uses the collection index and returns null when it is out of range.
        /// </summary>
        public string GetColumnName(int x_iIndex)
        {
            string l_strReturnedName                             = null;

            if(x_iIndex >= 0 && x_iIndex < m_SqlListView.Columns.Count)
            {
                l_strReturnedName = m_SqlListView.Columns[x_iIndex].Name;
            }

            return l_strReturnedName;
        }

        public bool ContainColumns(string x_strCol)
        {
            return m_SqlListView.Columns.Contains(x_strCol);
        }

        /// <summary>
        /// Rebinds without clearing the selection flag and without OrderColumn. Only the widths
        /// from the dictionary are applied, by column name. Keys and Values enumerate in the same
        /// order, so index i pairs each name with its width.
        /// </summary>
        public void ChangeDataSource(Tuple<DataTable, Dictionary<string, int>> x_DataTableAndWidth)
        {
            m_SqlListView.DataSource                             = null;
            m_SqlListView.DataSource                             = x_DataTableAndWidth.Item1;

            for(int l_iCounter = 0; l_iCounter < x_DataTableAndWidth.Item2.Count; l_iCounter++)
            {
                AdjustWidthColumn(x_DataTableAndWidth.Item2.Keys.ElementAt(l_iCounter), x_DataTableAndWidth.Item2.Values.ElementAt(l_iCounter));
            }
        }

        /// <summary>
        /// Every rule tests the "Remaining Stock Qty" cell. A Restriction with '&gt;' or '&lt;'
        /// compares numerically, e.g. "&gt;10" colours rows above 10; any other Restriction must
        /// equal the cell text exactly. Non-matching rows keep their current colour, so repeated
        /// calls add up until ResetColor.
        /// </summary>
        public void ChangeColor(Condition x_Condition, Color x_Color)
        {
            for (int l_iCounter = 0; l_iCounter < m_SqlListView.Rows.Count; l_iCounter++)
            {
                if (x_Condition.Restriction.Contains('>'))
                {
                    if (Convert.ToInt32(m_SqlListView.Rows[l_iCounter].Cells["Remaining Stock Qty"].Value) > Convert.ToInt32(x_Condition.Restriction.Replace(">",""))) 
                    {
                        m_SqlListView.Rows[l_iCounter].DefaultCellStyle.BackColor = x_Color;
                    }
                }
                else if(x_Condition.Restriction.Contains('<'))
                {
                    if (Convert.ToInt32(m_SqlListView.Rows[l_iCounter].Cells["Remaining Stock Qty"].Value) < Convert.ToInt32(x_Condition.Restriction.Replace("<", "")))
                    {
                        m_SqlListView.Rows[l_iCounter].DefaultCellStyle.BackColor = x_Color;
                    }
                }
                else
                {
                    if (m_SqlListView.Rows[l_iCounter].Cells["Remaining Stock Qty"].Value.ToString() == x_Condition.Restriction)
                    {
                        m_SqlListView.Rows[l_iCounter].DefaultCellStyle.BackColor = x_Color;
                    }
                }
            }
        }

        /// <summary>
        /// Sets every row's background to white rather than clearing the row style.
        /// </summary>
        public void ResetColor()
        {
            for (int l_iCounter = 0; l_iCounter < m_SqlListView.Rows.Count; l_iCounter++)
            {
                m_SqlListView.Rows[l_iCounter].DefaultCellStyle.BackColor = Color.White;
            }
        }

        /// <summary>
        /// In the designer, the grid follows the control's size. At run time the grid is sized only
        /// by AdjustSize.
        /// </summary>
        protected override void SetBoundsCore(int x_iPosX, int x_iPosY, int x_iWidth, int x_iHeight, BoundsSpecified x_iSpedicifed)
        {
            if (DesignMode)
            {
                base.SetBoundsCore(x_iPosX, x_iPosY, x_iWidth, x_iHeight, x_iSpedicifed);
                m_SqlListView.Size = Size;
            }
            else
            {
                base.SetBoundsCore(x_iPosX, x_iPosY, x_iWidth, x_iHeight, x_iSpedicifed);
            }
        }

        /// <summary>
        /// Returns the grid's own row objects in order, so changes made through the array affect
        /// the grid.
        /// </summary>
        public DataGridViewRow[] CopyRows()
        {
            DataGridViewRow[] l_dpvCopyRows = new DataGridViewRow[m_SqlListView.Rows.Count];

            for (int l_iCounter = 0; l_iCounter < l_dpvCopyRows.Length; l_iCounter++)
            {
                l_dpvCopyRows[l_iCounter] = m_SqlListView.Rows[l_iCounter];
            }

            return l_dpvCopyRows;
        }

        /// <summary>
        /// Uses the first column of x_Data and looks for the first grid row whose value in that
        /// column is missing from the table. Example: table {A, B} and grid rows A, C, B give "C".
        /// It returns "" when every row's value is present.
        /// </summary>
        public string DifferentValue(DataTable x_Data)
        {
            string l_strColumnName          = x_Data.Columns[0].ColumnName;       //colomn name of interest
            string[] l_strData              = ManageDataTable.DataColumn(x_Data, l_strColumnName); //array from the datatable

            var l_dpvReturnedRow            = m_SqlListView.Rows.Cast<DataGridViewRow>().Where(x_Row => !l_strData.Contains(x_Row.Cells[l_strColumnName].Value.ToString())).FirstOrDefault();

            return l_dpvReturnedRow == null ? "" : l_dpvReturnedRow.Cells[l_strColumnName].Value.ToString();
        }
    }
}
