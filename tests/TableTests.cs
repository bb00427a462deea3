/*
 * xUnit tests that write small temp files and read them back through CSVDocument, TextDataReader,
 * RowDataReader and ExcelDataReader. They check quoting, early stop, row numbering, header lookup
 * and error messages. The Excel test needs sample.xlsx in the working directory with sheets Sites
 * and Summary.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace PRIDALIA.Util.Tests
{
    public class TableTests
    {
        static string TempFile(string text)
        {
            var path = Path.GetTempFileName();
            // Written in Encoding.Default to match the encoding every reader below is given. The
            // files are never deleted.
            File.WriteAllText(path, text, Encoding.Default);
            return path;
        }

        [Fact]
        public void CsvSaveThenLoadKeepsCommaQuoteAndLineBreak()
        {
            var path = Path.GetTempFileName();
            var doc = new CSVDocument();
            // Fields holding a comma, quotes and a line break test that quoting survives a save
            // and load.
            doc.Rows.Add(new List<string> { "a,b", "say \"hi\"", "line1\nline2", "plain" });
            doc.Save(path);

            var loaded = new CSVDocument();
            loaded.Load(path);
            Assert.Equal(doc.Rows, loaded.Rows);
        }

        [Fact]
        public void CsvParseStopsWhenFuncReturnsFalse()
        {
            var path = TempFile("1\n2\n3\n");
            var fromFile = new List<string>();
            // The callback returns false once it sees "2", so "3" is never collected. From the
            // stream it stops after "1".
            CSVDocument.Parse(path, Encoding.Default, x => { fromFile.Add(x[0]); return x[0] != "2"; });
            Assert.Equal(new[] { "1", "2" }, fromFile);

            var fromStream = new List<string>();
            CSVDocument.Parse(File.OpenRead(path), Encoding.Default, x => { fromStream.Add(x[0]); return x[0] != "1"; });
            Assert.Equal(new[] { "1" }, fromStream);
        }

        [Fact]
        public void TextDataReaderFindsRows()
        {
            IRowDataReader reader = new TextDataReader(TempFile("h1,h2\nx,1\ny,2\n"), Encoding.Default, new[] { "," });
            Assert.Equal(new[] { "h1", "h2" }, reader.GetFirstHeader());
            // A long argument picks a row by number (2 is the first data row), while a string
            // finds a row by its text.
            Assert.Equal(new[] { "x", "1" }, reader.GetCustomHeader(2L));
            Assert.Equal(new[] { "y", "2" }, reader.GetCustomHeader("y"));

            var rows = new List<long>();
            // The row filter drops the header, leaving rows 2 and 3.
            reader.GetAllRows(x => x > 1, (x, y) => rows.Add(x));
            Assert.Equal(new[] { 2L, 3L }, rows);

            long found = 0;
            // Row 2 ("x","1") holds no "2", so row 3 is the first match.
            reader.GetFirtRowsByRowAndContent((x, y) => x > 1 && y.Contains("2"), (x, y) => found = x);
            Assert.Equal(3L, found);

            IRowDataReader fromStream = new TextDataReader(new MemoryStream(Encoding.Default.GetBytes("h1,h2\nx,1\n")), Encoding.Default, new[] { "," });
            Assert.Equal(new[] { "h1", "h2" }, fromStream.GetFirstHeader());
            Assert.Equal(new[] { "x", "1" }, fromStream.GetCustomHeader(2L));

            Assert.Throws<FileNotFoundException>(() => new TextDataReader("missing.csv", Encoding.Default, new[] { "," }));
        }

        class Site
        {
            public string Name;
            public double Lat;
        }

        class SiteReader : RowDataReader<Site>
        {
            /// <summary>
            /// Name and Lat are required in that order, so Parse gets them in that order whatever
            /// the file's column order.
            /// </summary>
            public SiteReader(string path) : base(path, new[] { "Name", "Lat" })
            {
            }

            public override Site Parse(IEnumerable<string> content)
            {
                return new Site { Name = content.ElementAt(0), Lat = double.Parse(content.ElementAt(1)) };
            }
        }

        [Fact]
        public void RowDataReaderPicksRequiredColumnsByHeader()
        {
            // Header Lat,Note,Name maps Name to column 2 and Lat to column 0, and Note is ignored.
            var reader = new SiteReader(TempFile("Lat,Note,Name\n1.5,n,Alpha\n2,m,Beta\n"));
            reader.GetAllItems();
            Assert.Equal(new[] { "Alpha:1.5", "Beta:2" }, reader.Items.Select(x => x.Name + ":" + x.Lat));
        }

        [Fact]
        public void RowDataReaderErrorsNameColumnOrRow()
        {
            var missing = new SiteReader(TempFile("Name,Lon\nAlpha,1\n"));
            // The header lacks Lat, so the error must name that column.
            Assert.Contains("Lat", Assert.ThrowsAny<Exception>(() => missing.GetAllItems()).Message);

            var path = TempFile("Name,Lat\nAlpha,1\nBeta,x\n");
            var message = Assert.ThrowsAny<Exception>(() => new SiteReader(path).GetAllItems()).Message;
            Assert.Contains(path, message);
            // "x" fails double.Parse on row 3, and the row number appears spaced in the message.
            Assert.Contains(" 3 ", message);
        }

        [Fact]
        public void ExcelDataReaderReadsSheetRows()
        {
            var rows = new Dictionary<long, string[]>();
            new ExcelDataReader("sample.xlsx", "Sites").GetAllRows(null, (x, y) => rows[x] = y.ToArray());
            // Row 3 has no cells yet still gets its index, so numbering follows the sheet.
            Assert.Equal(new[] { 1L, 2L, 3L, 4L, 5L }, rows.Keys);
            Assert.Empty(rows[3]);
            // An empty cell between filled ones comes back as "".
            Assert.Equal(new[] { "Gamma", "", "3", "after a blank row" }, rows[4]);

            Assert.Equal(new[] { "Delta", "1.5", "2", "1" }, new ExcelDataReader(File.OpenRead("sample.xlsx"), "Sites").GetCustomHeader("Delta"));
            Assert.Equal(new[] { "Summary only" }, new ExcelDataReader("sample.xlsx", "Summary").GetFirstHeader());
            Assert.Throws<FileNotFoundException>(() => new ExcelDataReader("missing.xlsx", "Sites"));
        }
    }
}
