/*
 * Reads delimited text from either a file path or a stream with TextFieldParser and hands parsed
 * rows to caller callbacks together with their line numbers. Each read method opens a new parser,
 * so the calls are independent and each one starts again from the first line. Encoding and Splits
 * are applied when a parser is created, so changing them affects only later reads. The constructor
 * that is used decides, through ImportByFilePath, whether FilePath or Stream is the source.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.VisualBasic.FileIO;
using System.IO;
using System.Windows.Forms;

namespace PRIDALIA.Util
{
    /// <summary>
    /// 表示一个文本文件
    /// </summary>
    public class TextDataReader : RowDataReader
    {

        #region Field

        Encoding encoding;
        string[] splits;

        #endregion

        public Encoding Encoding
        {
            get
            {
                return encoding;
            }
            set
            {
                encoding = value;
            }
        }
        public string[] Splits
        {
            get { return splits; }
            set { splits = value; }
        }


        #region ctor


        public TextDataReader(string filePath, Encoding encoding, string[] splits)
        {
            // An empty or whitespace path is reported as FileNotFoundException, the same as a path
            // that does not exist.
            if (string.IsNullOrWhiteSpace(filePath) || !File.Exists(filePath))
            {
                throw new FileNotFoundException();
            }

            // A null encoding falls back to Encoding.Default, so the parser always receives a
            // non-null encoding.
            this.encoding = encoding == null ? Encoding.Default : encoding;
            this.splits = splits;

            FilePath = filePath;
            ImportByFilePath = true;
        }

        public TextDataReader(Stream stream, Encoding encoding, string[] splits)
        {
            if (stream == null)
            {
                throw new ArgumentNullException();
            }

            this.encoding = encoding == null ? Encoding.Default : encoding;
            this.splits = splits;

            this.Stream = stream;
            ImportByFilePath = false;
        }

        #endregion

        #region method

        TextFieldParser GetTextFieldParser()
        {
            if (this.ImportByFilePath)
            {
                return new TextFieldParser(FilePath, encoding);
            }
            else
            {
                // A stream that cannot seek is read from its current position, so a second read
                // method call on it may find no data left.
                if (Stream.CanSeek)
                {
                    Stream.Position = 0;
                }
                // The arguments turn on encoding detection from a byte order mark and leave the
                // stream open when the parser is disposed, so the caller still owns and closes the
                // stream.
                return new TextFieldParser(Stream, encoding, true, true);
            }
        }

        public override void GetAllRows(Func<long, bool> select, Action<long, IEnumerable<string>> action)
        {
            if (action == null)
                return;

            using (TextFieldParser reader = GetTextFieldParser())
            {
                reader.Delimiters = this.splits;
                long rowIndex = 0;
                while (!reader.EndOfData)
                {
                    rowIndex = reader.LineNumber;
                    string[] line = reader.ReadFields();

                    // A null select accepts every row. A null action, checked above, means the
                    // file is not opened at all.
                    if ((select == null || select(rowIndex)))
                    {
                        action(rowIndex, line);
                    }
                }
            }
        }

        public override void GetFirtRowsByRowIndex(Func<long, bool> select, Action<long, IEnumerable<string>> action)
        {
            // Unlike GetAllRows, a null select here also returns without reading.
            if (action == null || select == null)
                return;

            using (TextFieldParser reader = GetTextFieldParser())
            {
                reader.Delimiters = this.splits;
                long rowIndex = 0;
                while (!reader.EndOfData)
                {
                    rowIndex = reader.LineNumber;
                    string[] line = reader.ReadFields();
                    if (select(rowIndex))
                    {
                        action(rowIndex, line);
                        // Only the first matching row is passed to action, and the rest of the
                        // file is not parsed.
                        break;
                    }
                }
            }
        }

        public override void GetFirtRowsByContent(Func<IEnumerable<string>, bool> select, Action<long, IEnumerable<string>> action)
        {
            if (action == null || select == null)
                return;

            using (TextFieldParser reader = GetTextFieldParser())
            {
                reader.Delimiters = this.splits;
                long rowIndex = 0;
                while (!reader.EndOfData)
                {
                    rowIndex = reader.LineNumber;
                    string[] line = reader.ReadFields();
                    // The predicate sees the already split fields, not the raw line.
                    if (select(line))
                    {
                        action(rowIndex, line);
                        break;
                    }
                }
            }
        }

        public override void GetFirtRowsByRowAndContent(Func<long, IEnumerable<string>, bool> select, Action<long, IEnumerable<string>> action)
        {
            if (action == null || select == null)
                return;

            using (TextFieldParser reader = GetTextFieldParser())
            {
                reader.Delimiters = this.splits;
                long rowIndex = 0;
                while (!reader.EndOfData)
                {
                    rowIndex = reader.LineNumber;
                    string[] line = reader.ReadFields();
                    if (select(rowIndex, line))
                    {
                        action(rowIndex, line);
                        break;
                    }
                }
            }
        }

        #endregion





    }
}
