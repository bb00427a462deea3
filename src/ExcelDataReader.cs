/*
 * Reads the rows of one named worksheet from an Excel workbook, opened from either a file path or
 * a stream, and exposes them through the RowDataReader hooks. Every read method opens a fresh
 * document and walks the sheet with ReadXRow, counting rows from 1. It hands each chosen row to
 * the caller as a padded sequence of cell texts built by ConvertCells. The row callback returns
 * true to keep reading, and the GetFirt methods return false after handling their first match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using MSOffice2007.MSExcel;

namespace PRIDALIA.Util
{
    /// <summary>
    /// 提供针对Excel表格的数据导入操作
    /// </summary>
    public class ExcelDataReader : RowDataReader
    {
        /// <summary>
        /// 读取的执行表格名称
        /// </summary>
        public string SheetName
        {
            get;
            set;
        }

        /// <summary>
        /// 使用文件路径初始化Excel数据导入器
        /// </summary>
        /// <param name="filePath">Excel表格路径</param>
        /// <param name="sheetName">工作表名称</param>
        public ExcelDataReader(string filePath, string sheetName)
        {
            // The path is checked up front, so a missing file fails at construction rather than on
            // the first read; SheetName is not checked here.
            if (string.IsNullOrWhiteSpace(filePath) || !File.Exists(filePath))
            {
                throw new FileNotFoundException();
            }
            this.SheetName = sheetName;
            FilePath = filePath;
            ImportByFilePath = true;
        }

        /// <summary>
        /// 使用对象流初始化Excel数据导入器
        /// </summary>
        /// <param name="stream">对象流</param>
        /// <param name="sheetName">工作表名称</param>
        public ExcelDataReader(Stream stream, string sheetName)
        {
            if (stream == null)
            {
                throw new ArgumentNullException();
            }
            this.SheetName = sheetName;
            Stream = stream;
            ImportByFilePath = false;
        }

        private MSExcelDocument GetDocument()
        {
            // ImportByFilePath, set by whichever constructor ran, decides whether FilePath or
            // Stream is opened.
            return ImportByFilePath ? MSExcelDocument.Open(FilePath, false, false, false) : MSExcelDocument.Open(Stream, false, false, false);
        }

        /// <summary>
        /// 使用表格读取的数据组合成一行数据文件
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        private IEnumerable<string> ConvertCells(MSXRow row)
        {
            if (row == null)
            {
                yield break;
            }
            var list = row.Cells;
            if (list == null || list.Count == 0)
            {
                yield break;
            }
            // Cells may be sparse, so the last cell's column index sets the row width and gaps are
            // filled with empty strings: texts A and C in columns 1 and 3 yield A, an empty
            // string, C. Being an iterator, this runs only when the caller enumerates it, and each
            // pass rescans the cell list.
            var total = list.Last().Location.ColIndex;
            const int from = 1;
            for (var i = from; i <= total; i++)
            {
                var cell = list.FirstOrDefault(x => (x.Location.ColIndex == i));
                yield return cell == null ? string.Empty : cell.Text;
            }
        }

        public override void GetAllRows(Func<long, bool> select, Action<long, IEnumerable<string>> action)
        {
            if (action == null)
            {
                return;
            }

            // The using block disposes the document once the sheet has been read, including when
            // action throws.
            using (var doc = GetDocument())
            {
                long rowIndex = 0L;
                doc.GetWorksheet(SheetName).ReadXRow(
                    row =>
                    {
                        rowIndex++;
                        // A null select takes every row.
                        if (select == null || select(rowIndex))
                        {
                            action(rowIndex, ConvertCells(row));
                        }
                        return true;
                    });
            }
        }

        public override void GetFirtRowsByRowIndex(Func<long, bool> select, Action<long, IEnumerable<string>> action)
        {
            if (action == null || select == null)
            {
                return;
            }

            using (var doc = GetDocument())
            {
                long rowIndex = 0L;
                doc.GetWorksheet(SheetName).ReadXRow(
                    row =>
                    {
                        rowIndex++;
                        if (select(rowIndex))
                        {
                            action(rowIndex, ConvertCells(row));
                            // Returning false after the first matching row signals ReadXRow to
                            // stop.
                            return false;
                        }
                        return true;
                    });
            }
        }

        public override void GetFirtRowsByContent(Func<IEnumerable<string>, bool> select, Action<long, IEnumerable<string>> action)
        {
            if (action == null || select == null)
            {
                return;
            }

            using (var doc = GetDocument())
            {
                long rowIndex = 0L;
                doc.GetWorksheet(SheetName).ReadXRow(
                    row =>
                    {
                        rowIndex++;
                        // select sees only the cells actually present, without the empty gap cells
                        // that ConvertCells adds, so its column positions can differ from those
                        // that action receives.
                        if (select(row.Cells.Select(x => x.Text)))
                        {
                            action(rowIndex, ConvertCells(row));
                            return false;
                        }
                        return true;
                    });
            }
        }

        public override void GetFirtRowsByRowAndContent(Func<long, IEnumerable<string>, bool> select, Action<long, IEnumerable<string>> action)
        {
            using (var doc = GetDocument())
            {
                IEnumerable<string> content = null;
                long rowIndex = 0L;
                doc.GetWorksheet(SheetName).ReadXRow(
                    row =>
                    {
                        rowIndex++;
                        // select and action receive the same deferred sequence, which is rebuilt
                        // each time either of them enumerates it.
                        content = ConvertCells(row);
                        if (select(rowIndex, content))
                        {
                            action(rowIndex, content);
                            return false;
                        }
                        return true;
                    });
            }
        }
    }
}
