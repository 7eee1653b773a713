// Stand-in for SpreadsheetGear (the spreadsheet component): the workbook, sheet, range, font and fill members the
// program uses, handing on to EPPlus 4.5.3.3 (LGPL), which reads and writes .xlsx files.
using System;
using System.Data;
using System.IO;
using System.Linq;
using OfficeOpenXml;
using OfficeOpenXml.Style;

namespace SpreadsheetGear
{
    /// <summary>
    /// SpreadsheetGear's FileFormat has more values than this; only the Open XML workbook format
    /// exists here.
    /// </summary>
    public enum FileFormat { OpenXMLWorkbook }
    public enum UnderlineStyle { None, Single }

    public struct Color
    {
        public byte R, G, B;
        public static Color FromArgb(int r, int g, int b) { return new Color { R = (byte)r, G = (byte)g, B = (byte)b }; }
        internal System.Drawing.Color ToDrawing() { return System.Drawing.Color.FromArgb(R, G, B); }
    }

    public static class Colors
    {
        public static readonly Color White = Color.FromArgb(255, 255, 255), Gray = Color.FromArgb(128, 128, 128), Blue = Color.FromArgb(0, 0, 255);
    }

    public interface IWorkbookSet { IWorkbooks Workbooks { get; } }
    public interface IWorkbooks { IWorkbook Open(string sFile); }
    public interface IWorkbook { IWorksheets Worksheets { get; } void SaveAs(string sFile, FileFormat eFormat); void Save(); }
    public interface IWorksheets { IWorksheet this[string sName] { get; } IWorksheet Add(); }
    public interface IWorksheet { string Name { get; set; } IRange Cells { get; } IRange UsedRange { get; } }
    public interface IFont { bool Bold { get; set; } bool Italic { get; set; } UnderlineStyle Underline { get; set; } Color Color { get; set; } }
    public interface IInterior { Color Color { get; set; } }

    public interface IRange
    {
        IRange this[string sAddress] { get; }
        IRange this[int iRow, int iCol] { get; }
        IRange Columns { get; }
        IFont Font { get; }
        IInterior Interior { get; }
        void CopyFromDataTable(DataTable oDt, Data.SetDataFlags eFlags);
        void AutoFit();
    }

    /// <summary>Makes workbooks: a new one has one sheet, "Sheet1".</summary>
    public static class Factory
    {
        public static IWorkbook GetWorkbook() { var p = new ExcelPackage(); p.Workbook.Worksheets.Add("Sheet1"); return new Workbook(p); }
        public static IWorkbookSet GetWorkbookSet() { return new WorkbookSet(); }
    }

    class WorkbookSet : IWorkbookSet, IWorkbooks
    {
        public IWorkbooks Workbooks { get { return this; } }
        public IWorkbook Open(string sFile) { return new Workbook(new ExcelPackage(new FileInfo(sFile))); }
    }

    class Workbook : IWorkbook, IWorksheets
    {
        readonly ExcelPackage oPkg;
        public Workbook(ExcelPackage p) { oPkg = p; }
        public IWorksheets Worksheets { get { return this; } }
        public IWorksheet this[string sName] { get { var s = oPkg.Workbook.Worksheets[sName]; return s == null ? null : new Worksheet(s); } }
        public IWorksheet Add() { return new Worksheet(oPkg.Workbook.Worksheets.Add("Sheet" + (oPkg.Workbook.Worksheets.Count + 1))); }
        /// <summary>
        /// The format argument is ignored, and the package is always written as an .xlsx file.
        /// SpreadsheetGear writes the format it is given, but the only value defined here names
        /// that same format.
        /// </summary>
        public void SaveAs(string sFile, FileFormat eFormat) { oPkg.SaveAs(new FileInfo(sFile)); }
        public void Save() { oPkg.Save(); }
    }

    class Worksheet : IWorksheet
    {
        readonly ExcelWorksheet oWs;
        public Worksheet(ExcelWorksheet s) { oWs = s; }
        public string Name { get { return oWs.Name; } set { oWs.Name = value; } }
        public IRange Cells { get { return new Range(oWs, null); } }
        public IRange UsedRange { get { return new Range(oWs, oWs.Dimension == null ? "A1" : oWs.Dimension.Address); } }
    }

    /// <summary>A range of a sheet (the whole sheet when its address is null); cell indexes count from 0.</summary>
    class Range : IRange, IFont, IInterior
    {
        readonly ExcelWorksheet oWs;
        readonly string sAddress;
        public Range(ExcelWorksheet s, string a) { oWs = s; sAddress = a; }
        ExcelRange Cells { get { return sAddress == null ? oWs.Cells : oWs.Cells[sAddress]; } }
        ExcelStyle Style { get { return Cells.Style; } }

        public IRange this[string a] { get { return new Range(oWs, a); } }
        public IRange this[int iRow, int iCol] { get { return new Range(oWs, ExcelCellBase.GetAddress(iRow + 1, iCol + 1)); } }
        public IRange Columns { get { return this; } }
        public IFont Font { get { return this; } }
        public IInterior Interior { get { return this; } }

        /// <summary>
        /// Writes the table (column names first) from the range's top-left cell; values are entered as typed, so a text
        /// starting with "=" becomes a formula (the archive index's HYPERLINK cells).
        /// </summary>
        public void CopyFromDataTable(DataTable oDt, Data.SetDataFlags eFlags)
        {
            Cells.LoadFromDataTable(oDt, true);
            if (oDt.Rows.Count == 0 || oDt.Columns.Count == 0) return;
            foreach (ExcelRangeBase c in oWs.Cells[Cells.Start.Row + 1, Cells.Start.Column, Cells.Start.Row + oDt.Rows.Count, Cells.Start.Column + oDt.Columns.Count - 1])
                if (c.Value is string && ((string)c.Value).StartsWith("=")) c.Formula = ((string)c.Value).Substring(1);
        }

        public void AutoFit()
        {
            try { Cells.AutoFitColumns(); }
            catch (Exception)
            {
                // Measuring text needs a font system; without one the widths follow the longest text of each column.
                ExcelAddressBase a = new ExcelAddressBase(Cells.Address);
                for (int c = a.Start.Column; c <= a.End.Column; c++)
                    oWs.Column(c).Width = 2 + Enumerable.Range(a.Start.Row, a.End.Row - a.Start.Row + 1).Max(r => (oWs.Cells[r, c].Text ?? "").Length);
            }
        }

        bool IFont.Bold { get { return Style.Font.Bold; } set { Style.Font.Bold = value; } }
        bool IFont.Italic { get { return Style.Font.Italic; } set { Style.Font.Italic = value; } }
        UnderlineStyle IFont.Underline { get { return Style.Font.UnderLine ? UnderlineStyle.Single : UnderlineStyle.None; } set { Style.Font.UnderLine = value != UnderlineStyle.None; } }
        Color IFont.Color { get { return Parse(Style.Font.Color.Rgb); } set { Style.Font.Color.SetColor(value.ToDrawing()); } }
        Color IInterior.Color
        {
            get { return Parse(Style.Fill.BackgroundColor.Rgb); }
            set { Style.Fill.PatternType = ExcelFillStyle.Solid; Style.Fill.BackgroundColor.SetColor(value.ToDrawing()); }
        }

        static Color Parse(string sArgb)
        {
            int i;
            return !string.IsNullOrEmpty(sArgb) && int.TryParse(sArgb, System.Globalization.NumberStyles.HexNumber, null, out i) ? Color.FromArgb((i >> 16) & 255, (i >> 8) & 255, i & 255) : new Color();
        }
    }
}

namespace SpreadsheetGear.Data
{
    public enum SetDataFlags { None = 0 }
}

namespace SpreadsheetGear.Shapes
{
    internal static class NamespaceMarker { }
}
