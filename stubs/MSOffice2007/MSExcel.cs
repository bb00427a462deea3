// Stand-in for the MSOffice2007 Excel library, with only the members that ExcelDataReader calls.
// The .xlsx file is read through the NuGet package DocumentFormat.OpenXml.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

namespace MSOffice2007.MSExcel
{
    /// <summary>
    /// An .xlsx document opened read-only
    /// </summary>
    public class MSExcelDocument : IDisposable
    {
        private readonly SpreadsheetDocument document;

        private MSExcelDocument(SpreadsheetDocument document)
        {
            this.document = document;
        }

        /// <summary>
        /// Opens the file read-only; the three flags are taken as the callers pass them
        /// </summary>
        public static MSExcelDocument Open(string path, bool flag1, bool flag2, bool flag3)
        {
            return new MSExcelDocument(SpreadsheetDocument.Open(path, false));
        }

        /// <summary>
        /// Opens the stream read-only; the three flags are taken as the callers pass them
        /// </summary>
        public static MSExcelDocument Open(Stream stream, bool flag1, bool flag2, bool flag3)
        {
            return new MSExcelDocument(SpreadsheetDocument.Open(stream, false));
        }

        /// <summary>
        /// The worksheet of that name
        /// </summary>
        public MSWorksheet GetWorksheet(string sheetName)
        {
            var workbook = document.WorkbookPart;
            var sheet = workbook.Workbook.Sheets.Elements<Sheet>().First(x => x.Name == sheetName);
            var strings = workbook.SharedStringTablePart == null
                ? new List<SharedStringItem>()
                : workbook.SharedStringTablePart.SharedStringTable.Elements<SharedStringItem>().ToList();
            return new MSWorksheet((WorksheetPart)workbook.GetPartById(sheet.Id), strings);
        }

        public void Dispose()
        {
            document.Dispose();
        }
    }

    /// <summary>
    /// A worksheet of an <see cref="MSExcelDocument"/>
    /// </summary>
    public class MSWorksheet
    {
        private readonly WorksheetPart part;
        private readonly List<SharedStringItem> strings;

        internal MSWorksheet(WorksheetPart part, List<SharedStringItem> strings)
        {
            this.part = part;
            this.strings = strings;
        }

        /// <summary>
        /// Calls func for each row from row 1 to the last, a row left out of the file as one with no cells; stops when func returns false
        /// </summary>
        public void ReadXRow(Func<MSXRow, bool> func)
        {
            uint rowIndex = 0;
            foreach (var row in part.Worksheet.Descendants<Row>())
            {
                uint next = row.RowIndex == null ? rowIndex + 1 : row.RowIndex.Value;
                for (rowIndex++; rowIndex < next; rowIndex++)
                {
                    if (!func(new MSXRow()))
                    {
                        return;
                    }
                }
                var xrow = new MSXRow();
                foreach (var cell in row.Elements<Cell>())
                {
                    int colIndex = cell.CellReference == null ? xrow.Cells.Count + 1 : ColIndex(cell.CellReference.Value);
                    xrow.Cells.Add(new MSXCell { Text = GetText(cell), Location = new MSXLocation { ColIndex = colIndex } });
                }
                if (!func(xrow))
                {
                    return;
                }
            }
        }

        private string GetText(Cell cell)
        {
            if (cell.DataType != null && cell.DataType.Value == CellValues.SharedString)
            {
                return strings[int.Parse(cell.CellValue.Text)].InnerText;
            }
            if (cell.DataType != null && cell.DataType.Value == CellValues.InlineString)
            {
                return cell.InlineString.InnerText;
            }
            return cell.CellValue == null ? string.Empty : cell.CellValue.Text;
        }

        /// <summary>
        /// The column of a reference such as "AA12": 1 for A, 27 for AA
        /// </summary>
        private static int ColIndex(string reference)
        {
            int index = 0;
            foreach (var c in reference.TakeWhile(char.IsLetter))
            {
                index = index * 26 + (char.ToUpperInvariant(c) - 'A' + 1);
            }
            return index;
        }
    }

    /// <summary>
    /// A row of a worksheet, its cells in column order
    /// </summary>
    public class MSXRow
    {
        public List<MSXCell> Cells { get; } = new List<MSXCell>();
    }

    /// <summary>
    /// A cell and its text
    /// </summary>
    public class MSXCell
    {
        public string Text { get; set; }

        public MSXLocation Location { get; set; }
    }

    /// <summary>
    /// Where a cell stands
    /// </summary>
    public class MSXLocation
    {
        public int ColIndex { get; set; }
    }
}
