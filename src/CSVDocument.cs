/*
 * Holds a CSV table in memory as a list of string rows, loading it through TextFieldParser and
 * writing it back with quoting added where a field needs it. Load fills Rows, Save writes Rows out
 * one line at a time through SaveRow, and the static Parse overloads stream records from a file or
 * Stream to a callback without building a document. One Parse family reads every record, while the
 * other stops once its callback returns false. Reading accepts any delimiter string, but writing
 * always separates fields with commas.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using Microsoft.VisualBasic.FileIO;

namespace PRIDALIA.Util
{
    public class CSVDocument
    {
        /// <summary>
        /// Any field containing one of these characters is wrapped in double quotes by SaveRow.
        /// </summary>
        private static readonly char[] SPECIAL_CHARS = new char[] { ',', '\r', '\n', '\"' };

        /// <summary>
        /// csv文档对象
        /// </summary>
        public CSVDocument()
        {
            // Rows starts empty and is never null; the private setter means callers edit the list
            // in place rather than replace it.
            Rows = new List<List<string>>();
        }

        /// <summary>
        /// 关联的对象
        /// </summary>
        public object Tag
        {
            get;
            set;
        }

        /// <summary>
        /// 行序列
        /// </summary>
        public List<List<string>> Rows
        {
            get;
            private set;
        }

        /// <summary>
        /// 打开csv文件
        /// </summary>
        /// <param name="fileName">csv文件路径</param>
        public void Load(string fileName)
        {
            Load(fileName, Encoding.Default, ",");
        }

        /// <summary>
        /// 打开csv文件
        /// </summary>
        /// <param name="fileName">csv文件路径</param>
        public void Load(string fileName, Encoding encoding, string delimiter = ",")
        {
            // Clearing first makes a second Load replace the previous contents; if parsing throws
            // partway, Rows keeps the records read before the failure.
            Rows.Clear();
            using (TextFieldParser parser = new TextFieldParser(fileName, encoding))
            {
                parser.TextFieldType = FieldType.Delimited;
                parser.SetDelimiters(delimiter);
                while (!parser.EndOfData)
                {
                    // Each record from ReadFields becomes its own list, so rows may differ in
                    // length.
                    Rows.Add(new List<string>(parser.ReadFields()));
                }
            }
        }

        /// <summary>
        /// 解析csv文件
        /// </summary>
        /// <param name="file">csv文件路径</param>
        /// <param name="action"></param>
        /// <param name="delimiter"></param>
        public static void Parse(string file, Action<string[]> action, Encoding encoding, string delimiter = ",")
        {
            using (TextFieldParser parser = new TextFieldParser(file, encoding))
            {
                Parse(parser, action, delimiter);
            }
        }

        public static void Parse(System.IO.Stream stream, Action<string[]> action, Encoding encoding, string delimiter = ",")
        {
            using (TextFieldParser parser = new TextFieldParser(stream, encoding))
            {
                Parse(parser, action, delimiter);
            }
        }

        private static void Parse(TextFieldParser parser, Action<string[]> action, string delimiter = ",")
        {
            parser.TextFieldType = FieldType.Delimited;
            parser.SetDelimiters(delimiter);
            while (!parser.EndOfData)
            {
                action(parser.ReadFields());
            }
        }

        /// <summary>
        /// 解析csv文件
        /// </summary>
        /// <param name="file"></param>
        /// <param name="func"></param>
        public static void Parse(string file, Encoding encoding, Func<string[], bool> func, string delimiter = ",")
        {
            using (var parser = new TextFieldParser(file, encoding))
            {
                Parse(parser, func, delimiter);
            }
        }

        public static void Parse(System.IO.Stream stream, Encoding encoding, Func<string[], bool> func, string delimiter = ",")
        {
            using (var parser = new TextFieldParser(stream, encoding))
            {
                Parse(parser, func, delimiter);
            }
        }

        private static void Parse(TextFieldParser parser, Func<string[], bool> func, string delimiter)
        {
            parser.TextFieldType = FieldType.Delimited;
            parser.SetDelimiters(delimiter);
            while (!parser.EndOfData)
            {
                // 如果返回false，则终止数据解析的循环
                if (!func(parser.ReadFields()))
                {
                    // Stopping here leaves the remaining lines unread; the callers' using blocks
                    // still dispose the parser.
                    break;
                }
            }
        }

        public void Save(string fileName)
        {
            Save(fileName, Encoding.Default);
        }

        public void Save(string fileName, Encoding encoding)
        {
            // The false argument overwrites an existing file rather than appending to it.
            using (StreamWriter writer = new StreamWriter(fileName, false, encoding))
            {
                Rows.ForEach(x => SaveRow(x, writer));
            }
        }

        /// <summary>
        /// 将数据一行一行保存，不保存为CSVDocument
        /// </summary>
        /// <param name="row"></param>
        /// <param name="writer"></param>
        public static void SaveRow(IEnumerable<string> row, StreamWriter writer)
        {
            StringBuilder sb = new StringBuilder();
            foreach (var column in row)
            {
                // Embedded quotes are doubled first, so a cell a"b becomes a""b and, since it
                // still contains a quote, is written as "a""b".
                var t = column.Replace("\"", "\"\"");
                if (t.IndexOfAny(SPECIAL_CHARS) >= 0)
                {
                    sb.AppendFormat("\"{0}\",", t);
                }
                else
                {
                    sb.AppendFormat("{0},", t);
                }
            }
            // Every field is followed by a comma, so the last character is dropped: a row of x and
            // y,z ends as x,"y,z". For an empty row the length check avoids a negative count and
            // an empty line is written.
            writer.WriteLine(sb.ToString(0, sb.Length - (sb.Length > 0 ? 1 : 0)));
        }
    }
}
