// Stand-in for Microsoft.Office.Interop.Excel (the Excel primary interop assembly).
// Excel, a host program, can't run here: this assembly holds only the types and members that
// Tools.ManageExcel calls, and reads and writes real .xlsx files through ClosedXML.
// ExportAsFixedFormat (PDF) hands the workbook to LibreOffice (Debian's libreoffice-calc-nogui) and throws where it fails.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlFileFormat { xlOpenXMLWorkbook = 51 }
    public enum XlSaveAsAccessMode { xlNoChange = 1 }
    public enum XlPageOrientation { xlPortrait = 1, xlLandscape = 2 }
    public enum XlPaperSize { xlPaperA4 = 9 }
    public enum XlHAlign { xlHAlignCenter = -4108 }
    public enum XlFixedFormatType { xlTypePDF = 0 }
    public enum XlFixedFormatQuality { xlQualityStandard = 0 }
    public enum XlLineStyle { xlContinuous = 1, xlLineStyleNone = -4142 }

    public class Application
    {
        public bool DisplayAlerts { get; set; }
        public bool Visible { get; set; }
        public Workbooks Workbooks { get; } = new Workbooks();
        /// <summary>
        /// Does nothing in this stub; Excel's Quit closes the Excel application.
        /// </summary>
        public void Quit() { }
    }

    public class Workbooks
    {
        /// <summary>Open a workbook, an empty file gives a new workbook</summary>
        public Workbook Open(string Filename, object UpdateLinks, bool ReadOnly)
        {
            // read from the bytes: Excel opens a workbook whatever the extension of its name
            byte[] l_Bytes = File.ReadAllBytes(Filename);
            // ReadOnly and UpdateLinks are ignored here, whereas Excel applies them when it opens
            // the file.
            return new Workbook(l_Bytes.Length == 0 ? new XLWorkbook() : new XLWorkbook(new MemoryStream(l_Bytes)));
        }
    }

    public interface _Workbook
    {
        void Close();
    }

    public class Workbook : _Workbook
    {
        internal readonly XLWorkbook m_Book;
        public Sheets Sheets { get; }

        internal Workbook(XLWorkbook x_Book)
        {
            m_Book = x_Book;
            if (!m_Book.Worksheets.Any())
                m_Book.AddWorksheet("Sheet1");
            Sheets = new Sheets(this);
        }

        public void Close() { m_Book.Dispose(); }

        /// <summary>Save as an OpenXML workbook, whatever the extension of the name</summary>
        public void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword, object ReadOnlyRecommended, object CreateBackup,
                           XlSaveAsAccessMode AccessMode, object ConflictResolution, object AddToMru, object TextCodepage, object TextVisualLayout, object Local)
        {
            // Only the file name is used; the password, access mode and other arguments are
            // ignored, whereas Excel applies them.
            Save(Filename.ToString());
        }

        private void Save(string x_strPath)
        {
            // a stream kept open: ClosedXML reads a new workbook's next save from the stream of its first one
            MemoryStream l_Stream = new MemoryStream();
            m_Book.SaveAs(l_Stream);
            File.WriteAllBytes(x_strPath, l_Stream.ToArray());
        }

        /// <summary>PDF of the workbook as it stands (page setup included), converted by LibreOffice one at a time</summary>
        public void ExportAsFixedFormat(XlFixedFormatType Type, object Filename, object Quality, object IncludeDocProperties, object IgnorePrintAreas,
                                        object From, object To, object OpenAfterPublish)
        {
            // Type, Quality, IncludeDocProperties, IgnorePrintAreas, From and To are ignored,
            // whereas Excel honours them, including the From and To page range.
            string l_strDir = Path.Combine(Path.GetTempPath(), "epdb-pdf-" + Guid.NewGuid().ToString("N"));
            string l_strBook = Path.Combine(l_strDir, "book.xlsx");
            Directory.CreateDirectory(l_strDir);
            try
            {
                Save(l_strBook);
                using (Process l_Process = Process.Start(new ProcessStartInfo("soffice", "--headless --convert-to pdf --outdir " + l_strDir + " " + l_strBook) { UseShellExecute = false }))
                    l_Process.WaitForExit();
                File.Copy(Path.Combine(l_strDir, "book.pdf"), Filename.ToString(), true);   // no PDF written: throws
            }
            finally
            {
                Directory.Delete(l_strDir, true);
            }
            if (OpenAfterPublish is bool l_bOpen && l_bOpen)
                Process.Start("xdg-open", "\"" + Filename.ToString().Replace("\\", "\\\\") + "\"");  // Mono's argument parser halves backslashes
        }
    }

    public class Sheets
    {
        private readonly Workbook m_Workbook;
        internal Sheets(Workbook x_Workbook) { m_Workbook = x_Workbook; }

        /// <summary>Sheet by its index, from 1</summary>
        public object this[object Index] => new Worksheet(m_Workbook.m_Book.Worksheet(Convert.ToInt32(Index)));
    }

    public class Worksheet
    {
        internal readonly IXLWorksheet m_Sheet;
        internal Worksheet(IXLWorksheet x_Sheet) { m_Sheet = x_Sheet; PageSetup = new PageSetup(x_Sheet.PageSetup); }

        public PageSetup PageSetup { get; }

        /// <summary>From A1 to the last cell holding a value (A1 on an empty sheet)</summary>
        public Range UsedRange => new Range(m_Sheet.Range(1, 1, m_Sheet.LastRowUsed()?.RowNumber() ?? 1, m_Sheet.LastColumnUsed()?.ColumnNumber() ?? 1));

        public Range get_Range(object Cell1, object Cell2) => new Range(m_Sheet.Range(Cell1 + ":" + Cell2));

        public RangeIndexer Range => new RangeIndexer(this);

        public ColumnIndexer Columns => new ColumnIndexer(this);
    }

    public class RangeIndexer
    {
        private readonly Worksheet m_Sheet;
        internal RangeIndexer(Worksheet x_Sheet) { m_Sheet = x_Sheet; }
        public Range this[object Cell1, object Cell2] => m_Sheet.get_Range(Cell1, Cell2);
    }

    public class ColumnIndexer
    {
        private readonly Worksheet m_Sheet;
        internal ColumnIndexer(Worksheet x_Sheet) { m_Sheet = x_Sheet; }
        /// <summary>Column by its index, from 1</summary>
        public Range this[object RowIndex, object ColumnIndex] => new Range(m_Sheet.m_Sheet.Column(Convert.ToInt32(RowIndex)).AsRange());
    }

    public class Range
    {
        private readonly IXLRange m_Range;
        internal Range(IXLRange x_Range) { m_Range = x_Range; }

        public Counter Rows => new Counter(m_Range.RowCount());
        public Counter Columns => new Counter(m_Range.ColumnCount());

        /// <summary>
        /// Values of the range: a 2D array from 1 to read; to write, a 2D array, or a 1D array for one row.
        /// As Excel does, the cells out of the array get #N/A
        /// </summary>
        public dynamic Value2
        {
            get
            {
                int l_iRows = m_Range.RowCount(), l_iCols = m_Range.ColumnCount();
                object[,] l_Values = (object[,])Array.CreateInstance(typeof(object), new[] { l_iRows, l_iCols }, new[] { 1, 1 });
                for (int r = 1; r <= l_iRows; r++)
                    for (int c = 1; c <= l_iCols; c++)
                    {
                        IXLCell l_Cell = m_Range.Cell(r, c);
                        l_Values[r, c] = l_Cell.IsEmpty() ? null : l_Cell.Value;
                    }
                return l_Values;
            }
            set
            {
                Array l_Array = (Array)value;
                for (int r = 1; r <= m_Range.RowCount(); r++)
                    for (int c = 1; c <= m_Range.ColumnCount(); c++)
                    {
                        object l_Value = null;
                        bool l_bIn = l_Array.Rank == 1 ? c <= l_Array.Length : r <= l_Array.GetLength(0) && c <= l_Array.GetLength(1);
                        if (l_bIn)
                            l_Value = l_Array.Rank == 1 ? l_Array.GetValue(c - 1) : l_Array.GetValue(r - 1 + l_Array.GetLowerBound(0), c - 1 + l_Array.GetLowerBound(1));
                        m_Range.Cell(r, c).Value = l_bIn ? l_Value ?? "" : "#N/A";
                    }
            }
        }

        /// <summary>
        /// Sets only the first column of the range, whereas Excel sets the width of every column in
        /// the range.
        /// </summary>
        public double ColumnWidth { set { m_Range.Worksheet.Column(m_Range.FirstColumn().ColumnNumber()).Width = value; } }

        public bool WrapText { set { m_Range.Style.Alignment.WrapText = value; } }

        public Style Style => new Style(m_Range);

        public Font Font => new Font(m_Range);

        public Interior Interior => new Interior(m_Range);

        public Borders Borders => new Borders(m_Range);
    }

    public class Counter
    {
        internal Counter(int x_iCount) { Count = x_iCount; }
        public int Count { get; }
    }

    public class Style
    {
        private readonly IXLRange m_Range;
        internal Style(IXLRange x_Range) { m_Range = x_Range; }
        /// <summary>
        /// The value given is ignored and cells are always centred vertically, whereas Excel
        /// applies the alignment given.
        /// </summary>
        public XlHAlign VerticalAlignment { set { m_Range.Style.Alignment.Vertical = XLAlignmentVerticalValues.Center; } }
    }

    public class Font
    {
        private readonly IXLRange m_Range;
        internal Font(IXLRange x_Range) { m_Range = x_Range; }
        public bool Bold { set { m_Range.Style.Font.Bold = value; } }
        public bool Italic { set { m_Range.Style.Font.Italic = value; } }
        /// <summary>OLE colour, as given by ColorTranslator.ToOle</summary>
        public int Color { set { m_Range.Style.Font.FontColor = XLColor.FromColor(System.Drawing.ColorTranslator.FromOle(value)); } }
    }

    public class Interior
    {
        private readonly IXLRange m_Range;
        internal Interior(IXLRange x_Range) { m_Range = x_Range; }
        public int Color { set { m_Range.Style.Fill.BackgroundColor = XLColor.FromColor(System.Drawing.ColorTranslator.FromOle(value)); } }
    }

    public class Borders
    {
        private readonly IXLRange m_Range;
        internal Borders(IXLRange x_Range) { m_Range = x_Range; }
        public XlLineStyle LineStyle
        {
            set
            {
                XLBorderStyleValues l_Style = value == XlLineStyle.xlContinuous ? XLBorderStyleValues.Thin : XLBorderStyleValues.None;
                m_Range.Style.Border.OutsideBorder = l_Style;
                m_Range.Style.Border.InsideBorder = l_Style;
            }
        }
    }

    public class PageSetup
    {
        private readonly IXLPageSetup m_Setup;
        internal PageSetup(IXLPageSetup x_Setup) { m_Setup = x_Setup; }

        public XlPageOrientation Orientation { set { m_Setup.PageOrientation = value == XlPageOrientation.xlLandscape ? XLPageOrientation.Landscape : XLPageOrientation.Portrait; } }
        /// <summary>
        /// Always A4 whatever the value, whereas Excel applies the given paper size.
        /// </summary>
        public XlPaperSize PaperSize { set { m_Setup.PaperSize = XLPaperSize.A4Paper; } }
        // Margins in points, as Excel takes them; ClosedXML takes inches
        public double FooterMargin { set { m_Setup.Margins.Footer = value / 72; } }
        public double HeaderMargin { set { m_Setup.Margins.Header = value / 72; } }
        public double BottomMargin { set { m_Setup.Margins.Bottom = value / 72; } }
        public double LeftMargin { set { m_Setup.Margins.Left = value / 72; } }
        public double RightMargin { set { m_Setup.Margins.Right = value / 72; } }
        public double TopMargin { set { m_Setup.Margins.Top = value / 72; } }
        /// <summary>
        /// Has no effect here, whereas Excel sets the print scale.
        /// </summary>
        public object Zoom { set { } }
        public object FitToPagesWide { set { m_Setup.PagesWide = Convert.ToInt32(value); } }
        public object FitToPagesTall { set { m_Setup.PagesTall = value is bool ? 0 : Convert.ToInt32(value); } }
        public bool PrintGridlines { set { m_Setup.ShowGridlines = value; } }
        /// <summary>
        /// ClosedXML's AddText appends, so setting a header or footer twice adds to it here,
        /// whereas Excel replaces it.
        /// </summary>
        public string RightHeader { set { m_Setup.Header.Right.AddText(value ?? ""); } }
        public string LeftHeader { set { m_Setup.Header.Left.AddText(value ?? ""); } }
        public string LeftFooter { set { m_Setup.Footer.Left.AddText(value ?? ""); } }
        public string RightFooter { set { m_Setup.Footer.Right.AddText(value ?? ""); } }
    }
}
