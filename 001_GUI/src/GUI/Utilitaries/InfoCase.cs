/*
 * Shows one part number's details as four rows of bold title and value labels: the part number,
 * its case, and that case's PCB footprint and comment. The constructor builds the labels, Init
 * fills the values by chaining database lookups (part number gives case, case gives footprint and
 * comment), and AutoResize lays the rows out again after every change of text. Case reads the
 * second value label, so it stays empty until Init finds a case.
 */
using System.Drawing;
using System.Windows.Forms;
using Tools;

namespace GUI
{
    /// <summary>
    /// Case (package) of a part number with its details from the database
    /// </summary>
    public class InfoCase : UserControl
    {
        //*************** Variables ***************
        private readonly string[] m_strTitles = new string[] { "Part Number :", "Case :", "PCB Footprint :", "Comment :" };
        /// <summary>
        /// Title labels, one per entry of m_strTitles; index i here and in m_lbValues is the same
        /// row.
        /// </summary>
        private Label[] m_lbTitles;
        private Label[] m_lbValues;

        /// <summary>
        /// Case of the part number shown
        /// </summary>
        public string Case
        {
            // Index 1 is the value beside "Case :".
            get { return m_lbValues[1].Text; }
        }

        //*************** Constructor ***************
        public InfoCase()
        {
            m_lbTitles = new Label[m_strTitles.Length];
            m_lbValues = new Label[m_strTitles.Length];
            for (int i = 0; i < m_strTitles.Length; i++)
            {
                // The title font is a bold copy of the control's current font.
                m_lbTitles[i] = new Label { Name = "m_lbTitle" + i, AutoSize = true, Text = m_strTitles[i], Font = new Font(Font, FontStyle.Bold) };
                m_lbValues[i] = new Label { Name = "m_lbValue" + i, AutoSize = true, Text = "" };
                Controls.Add(m_lbTitles[i]);
                Controls.Add(m_lbValues[i]);
            }
            // Laid out once at creation so that an empty control already has its four rows, 4 × 22
            // = 88 pixels high.
            AutoResize();
        }

        //*************** Methods ***************
        /// <summary>
        /// Read the case of the part number and its details
        /// </summary>
        public void Init(ManageDataBase x_ConnectedDataBase, string x_strPartNumber)
        {
            RequestSimplifier l_RequestSimplifier = new RequestSimplifier(x_ConnectedDataBase);
            // A null part number skips the database and gives an empty case.
            string l_strCase = x_strPartNumber == null ? "" : l_RequestSimplifier.DataPartNumber(x_strPartNumber, "Case");

            m_lbValues[0].Text = x_strPartNumber ?? "";
            m_lbValues[1].Text = l_strCase;
            // Footprint and comment are queried only when a case was found; an empty case leaves
            // both blank.
            m_lbValues[2].Text = l_strCase == "" ? "" : l_RequestSimplifier.DataCase(l_strCase, "Allegro_PCB_Footprint");
            m_lbValues[3].Text = l_strCase == "" ? "" : l_RequestSimplifier.DataCase(l_strCase, "Comment");
            // The value labels size themselves to their text, so the layout must be redone after
            // they change.
            AutoResize();
        }

        /// <summary>
        /// Place the labels one line each and fit the control to them
        /// </summary>
        public void AutoResize()
        {
            // The widest title sets where every value starts, so that the values line up in one
            // column.
            int l_iTitleWidth = 0;
            foreach (Label l_lbTitle in m_lbTitles)
                l_iTitleWidth = System.Math.Max(l_iTitleWidth, l_lbTitle.PreferredWidth);

            int l_iWidth = 0;
            for (int i = 0; i < m_lbTitles.Length; i++)
            {
                m_lbTitles[i].Location = new Point(0, i * 22);
                // For example, with a widest title of 100 pixels, values start at x = 106, on rows
                // at y = 0, 22, 44 and 66.
                m_lbValues[i].Location = new Point(l_iTitleWidth + 6, i * 22);
                l_iWidth = System.Math.Max(l_iWidth, m_lbValues[i].Right);
            }
            // Width is the farthest right edge of any value, and height is 22 pixels per row.
            Size = new Size(l_iWidth, m_lbTitles.Length * 22);
        }
    }
}
