/*
 * Wraps one Excel interop session: Open starts a hidden Excel instance and binds the first
 * worksheet, GetAllData reads that sheet's used range into a DataTable, and WriteDataTable writes
 * title, header and table rows into it, saves it as .xlsx and can also export a PDF. Every member
 * works through the three shared application, workbook and worksheet fields, so Open must run
 * first and Close last. Row and column counts are read from the sheet's used range each time, so
 * each table is written below what is already there. ExcelCell carries a pair of range corner
 * addresses between steps.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Tools.CustomMessage;
using Application = Microsoft.Office.Interop.Excel.Application;
using DataTable = System.Data.DataTable;

namespace Tools
{
    public partial class ManageExcel
    {
        private Application m_Application;
        private Workbook m_WorkBook;
        private Worksheet m_WorkSheet;

        /// <summary>
        /// Read from UsedRange on every access, so the value grows as cells are written and must
        /// not be cached across writes.
        /// </summary>
        private int m_iTotRow
        {
            get
            {
                return m_WorkSheet.UsedRange.Rows.Count;
            }
        }

        private int m_iTotCol
        {
            get
            {
                return m_WorkSheet.UsedRange.Columns.Count;
            }
        }

        /// <summary>
        /// The fields stay null until Open, so calling Close or any read or write before it fails.
        /// </summary>
        public ManageExcel()
        {
            m_Application = null;
            m_WorkBook = null;
            m_WorkSheet = null;
        }

        /// <summary>
        /// Open an Excel file
        /// </summary>
        /// <param name="x_strPath">Path of the excel file</param>
        public void Open(string x_strPath)
        {
            m_Application = new Application()
            {
                DisplayAlerts = false,
                Visible = false
            };
            // The third argument opens the workbook writable, which WriteDataTable needs for
            // SaveAs.
            m_WorkBook = m_Application.Workbooks.Open(x_strPath, Type.Missing, false);
            // Sheets is 1-based: only the first sheet is ever read or written.
            m_WorkSheet = (Worksheet)m_WorkBook.Sheets[1];
        }

        /// <summary>
        /// Close the excel file
        /// </summary>
        public void Close()
        {
            m_Application.Visible = false;
            if (m_WorkBook != null)
                ((_Workbook)m_WorkBook).Close();
            m_Application.Quit();
            //Release object excel (COM objects only: the replacement of Excel holds managed objects)
            if (Marshal.IsComObject(m_Application))
            {
                // Worksheet, then workbook, then application are released, after the workbook is
                // closed and Excel has quit.
                Marshal.ReleaseComObject(m_WorkSheet);
                Marshal.ReleaseComObject(m_WorkBook);
                Marshal.ReleaseComObject(m_Application);
            }
        }

        /// <summary>
        /// Get all data from the excel file opened
        /// </summary>
        public DataTable GetAllData()
        {
            DataTable dataTable = new DataTable();
            Utils.WaitCursor();
            int iTotCol = m_iTotCol; 
            int iTotRow = m_iTotRow;
            object[,] values = new object[iTotRow, iTotCol];
            string strRange = ColumnLetter(iTotCol) + iTotRow.ToString();
            // Value2 of a multi-cell range is a 1-based 2D array, so the loops below start at 1.
            // For 3 used columns and 10 used rows the range read is A1:C10.
            values = m_WorkSheet.get_Range("A1", strRange).Value2;
            for (int i = 1; i <= iTotCol; i++)
            {
                // The first sheet row becomes the column names; DataTable rejects a duplicate name
                // with an exception.
                dataTable.Columns.Add(Convert.ToString(values[1, i]));
            }
            // Sheet row j fills DataTable row j - 2, since row 1 held the names.
            for (int j = 2; j <= iTotRow; j++)
            {
                dataTable.Rows.Add();
                for (int z = 1; z <= iTotCol; z++)
                {
                    // Empty cells become "", so every stored value is a string.
                    if (values[j, z] != null)
                        dataTable.Rows[j - 2][z - 1] = values[j, z].ToString();
                    else
                        dataTable.Rows[j - 2][z - 1] = "";
                }
            }
            Utils.DefaultCursor();
            return dataTable;
        }

        /// <summary>
        /// Converts a 1-based column number to letters in bijective base 26. For 28: 27 % 26 = 1
        /// gives B, 27 / 26 = 1, then 0 gives A, so "AB". For 26 it gives "Z"; zero or less gives
        /// "".
        /// </summary>
        private static string ColumnLetter(int x_iCol)
        {
            string strLetter = "";
            while (x_iCol > 0)
            {
                x_iCol--;
                strLetter = ((char)(65 + (x_iCol % 26))).ToString() + strLetter;
                x_iCol /= 26;
            }
            return strLetter;
        }


        #region WRITE
        public void WriteDataTable(DataTable[] x_DataToWrite, string x_strPath, float[] x_fColumnWidth, string[,] x_strTitle, ExcelHeaderStyle[] x_StyleTitle, string[] x_strHeader, ExcelStyle x_StyleHeader,
                                    ExcelStyle x_StyleHeaderTable, bool x_bDuplicateToPDF, string x_strRightHeaderPDF, string x_strLeftHeaderPDF, string x_strRightFooterPDF, string x_strLeftFooterPDF)
        {
            Utils.WaitCursor();
            // Without export rights nothing is written and the user only sees the details of their
            // access.
            if (Global.UserAccess.ExportFile)
            {
                ExcelCell cell = new ExcelCell();


                ChangeColumnWidth(x_fColumnWidth);

                // The 2D title array is assigned from A1, across as many columns as the array has.
                cell.ChangeCell("A1", ColumnLetter(x_strTitle.GetLength(1)) + (x_strTitle.GetLength(0) + m_iTotRow).ToString());
                m_WorkSheet.get_Range(cell.Column, cell.Row).Value2 = x_strTitle;
                if (x_StyleTitle != null)
                {
                    for (int i = 0; i < x_StyleTitle.Length; i++)
                    {
                        // ColumnIndex is zero-based, so +1 before converting; index 0 with 3 title
                        // rows styles A1:A3.
                        ChangeStyle(ColumnLetter(x_StyleTitle[i].ColumnIndex + 1) + "1", ColumnLetter(x_StyleTitle[i].ColumnIndex + 1) + x_strTitle.GetLength(0).ToString(), x_StyleTitle[i].Style);
                    }
                }

                cell.ChangeCell("A" + m_iTotRow, ColumnLetter(x_strHeader.Length) + m_iTotRow.ToString());
                m_WorkSheet.get_Range(cell.Column, cell.Row).Value2 = x_strHeader;
                if (x_StyleHeader != null)
                {
                    ChangeStyle(cell.Column, cell.Row, x_StyleHeader);
                }


                // Each table is written below the current used range, one after another.
                for (int i = 0; i < x_DataToWrite.Length; i++)
                {
                    string[,] data;
                    data = new string[x_DataToWrite[i].Rows.Count, x_DataToWrite[i].Columns.Count];
                    // A table with more than 26 columns throws here; tables already written stay
                    // in the sheet, but SaveAs is never reached.
                    if (x_DataToWrite[i].Columns.Count > 26)
                    {
                        throw new Exception("Columns out of range");
                    }
                    for (int j = 0; j < x_DataToWrite[i].Rows.Count; j++)
                    {
                        for (int z = 0; z < x_DataToWrite[i].Columns.Count; z++)
                        {
                            data[j, z] = x_DataToWrite[i].Rows[j][z].ToString();
                        }
                    }

                    // Taken before the write, so it spans the first row this table will occupy,
                    // which x_StyleHeaderTable then styles. With 5 used rows the table starts at
                    // A6.
                    cell.ChangeCell("A" + (m_iTotRow + 1), ColumnLetter(m_iTotCol) + (m_iTotRow + 1));
                    m_WorkSheet.get_Range("A" + (m_iTotRow + 1).ToString(), ColumnLetter(x_DataToWrite[i].Columns.Count) + (m_iTotRow + x_DataToWrite[i].Rows.Count).ToString()).Value2 = data;
                    if (x_StyleHeaderTable != null)
                    {
                        ChangeStyle(cell.Column, cell.Row, x_StyleHeaderTable);
                    }
                }

                // Borders run from the row after the title block to the last used row, over all
                // used columns.
                cell.ChangeCell("A" + (x_strTitle.GetLength(0) + 1), ColumnLetter(m_iTotCol) + m_iTotRow.ToString());
                SetBorder(cell.Column, cell.Row);

                // The workbook is saved before any page setup below is applied.
                m_WorkBook.SaveAs(x_strPath, XlFileFormat.xlOpenXMLWorkbook, Missing.Value, Missing.Value, false, false, XlSaveAsAccessMode.xlNoChange, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value);


                ManageLog.SetLog("Export excel file", new string[] { "Path:" + x_strPath, "Ask for PDF:" + x_bDuplicateToPDF.ToString() });

                if (x_bDuplicateToPDF)
                {
                    m_WorkSheet.PageSetup.Orientation = XlPageOrientation.xlLandscape;
                    m_WorkSheet.PageSetup.PaperSize = XlPaperSize.xlPaperA4;
                    m_WorkSheet.get_Range(cell.Column, cell.Row).WrapText = true;
                    m_WorkSheet.get_Range(cell.Column, cell.Row).Style.VerticalAlignment = XlHAlign.xlHAlignCenter;

                    m_WorkSheet.PageSetup.FooterMargin = 10;
                    m_WorkSheet.PageSetup.HeaderMargin = 10;
                    m_WorkSheet.PageSetup.BottomMargin = 40;
                    m_WorkSheet.PageSetup.LeftMargin = 20;
                    m_WorkSheet.PageSetup.RightMargin = 20;
                    m_WorkSheet.PageSetup.TopMargin = 40;

                    m_WorkSheet.PageSetup.Zoom = false;
                    // Zoom must be false for the fit settings to apply: one page wide and as many
                    // pages tall as needed.
                    m_WorkSheet.PageSetup.FitToPagesWide = 1;
                    m_WorkSheet.PageSetup.FitToPagesTall = false;
                    m_WorkSheet.PageSetup.PrintGridlines = false;

                    m_WorkSheet.PageSetup.RightHeader = x_strRightHeaderPDF;
                    m_WorkSheet.PageSetup.LeftHeader = x_strLeftHeaderPDF;
                    m_WorkSheet.PageSetup.LeftFooter = x_strLeftFooterPDF;
                    m_WorkSheet.PageSetup.RightFooter = x_strRightFooterPDF;
                    try
                    {
                        // The PDF takes the .xlsx path with its extension swapped; the trailing
                        // arguments include document properties, ignore print areas and open the
                        // PDF once published.
                        m_WorkBook.ExportAsFixedFormat(XlFixedFormatType.xlTypePDF, Path.ChangeExtension(x_strPath, ".pdf"), XlFixedFormatQuality.xlQualityStandard,
                                                        true, true, Type.Missing, Type.Missing, true);
                    }
                    catch (Exception)
                    {
                        // A failed PDF export only shows a message; the saved .xlsx is kept.
                        MessageBox.Show("Error while creating PDF\nCheck access permissions or if the file doesn't exist\nCreate PDF manually", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            else
            {
                // Each colon gets a comma after it, so "a:b" becomes "a:,b" and splits into "a:"
                // and "b" as separate detail lines.
                MessageDetails.Show("Access denied", "Sorry but you don't have the access for exporting a file", Global.UserAccess.ToString().Replace(":", ":,").Split(','), MessageBoxIcon.Error, false);
            }
            // Reached on both branches, but not when an exception leaves the method.
            Utils.DefaultCursor();
        }

        private void ChangeColumnWidth(float[] x_fColumnWidth)
        {
            for (int i = 0; i < x_fColumnWidth.Length; i++)
            {
                // Array index i sets sheet column i + 1, since Excel columns are 1-based.
                m_WorkSheet.Columns[i + 1, Missing.Value].ColumnWidth = x_fColumnWidth[i];
            }
        }
        /// <summary>
        /// A null style changes nothing; the fill is only set when the style's color isn't
        /// Transparent, and both colors are converted to Excel's OLE form.
        /// </summary>
        private void ChangeStyle(string x_strCell1, string x_strCell2, ExcelStyle x_Style)
        {
            if (x_Style != null)
            {
                m_WorkSheet.Range[x_strCell1, x_strCell2].Font.Bold = x_Style.Bold;
                m_WorkSheet.Range[x_strCell1, x_strCell2].Font.Italic = x_Style.Italic;

                m_WorkSheet.Range[x_strCell1, x_strCell2].Font.Color = ColorTranslator.ToOle(x_Style.TextColor);
                if (x_Style.UnderlineTextColor != Color.Transparent)
                {
                    m_WorkSheet.Range[x_strCell1, x_strCell2].Interior.Color = ColorTranslator.ToOle(x_Style.UnderlineTextColor);
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Column holds the first corner address and Row the second, and get_Range takes them in that
    /// order.
    /// </summary>
    internal class ExcelCell
    {
        public string Column { get; set; }
        public string Row { get; set; }

        public void ChangeCell(string x_strCol, string x_strRow)
        {
            Column = x_strCol;
            Row = x_strRow;
        }

    }

}
