using Microsoft.Office.Interop.Excel;

namespace Tools
{
    public partial class ManageExcel
    {
        /// <summary>
        /// Draw the borders of every cell of the range
        /// </summary>
        /// <param name="x_strCell1">Top left cell</param>
        /// <param name="x_strCell2">Bottom right cell</param>
        private void SetBorder(string x_strCell1, string x_strCell2)
        {
            m_WorkSheet.get_Range(x_strCell1, x_strCell2).Borders.LineStyle = XlLineStyle.xlContinuous;
        }
    }
}
