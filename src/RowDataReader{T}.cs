/*
 * Turns a delimited text file into typed items. Row 1 is taken as the header, and each later row
 * is cut down to the required columns and handed to the subclass's Parse. The constructor only
 * checks the file and builds the reader. Nothing is read until GetAllItems runs, and headerIndex,
 * set from the header, drives every later row of that pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

namespace PRIDALIA.Util
{
    public abstract class RowDataReader<T>
    {
        #region Field

        IRowDataReader reader;
        /// <summary>
        /// For each required column, its position in a row. With no required columns this is 0..n-1
        /// over the header.
        /// </summary>
        int[] headerIndex;

        IEnumerable<string> requiredColumns;

        #endregion

        public IEnumerable<string> RequiredColumns
        {
            get { return requiredColumns; }
            set
            {
                if (requiredColumns != value)
                {
                    requiredColumns = value;
                }
            }
        }

        #region ctor

        /// <summary>
        /// Throws FileNotFoundException before anything else. A null encoding means
        /// Encoding.Default, and null separators mean a single comma.
        /// </summary>
        public RowDataReader(string path, IEnumerable<string> requiredColumns, Encoding encoding = null, string[] splits = null)
        {
            if (!File.Exists(path))
            {
                throw new FileNotFoundException();
            }

            if (encoding == null)
                encoding = Encoding.Default;

            if (splits == null)
                splits = new string[] { "," };

            this.requiredColumns = requiredColumns;

            reader = new TextDataReader(path, encoding, splits);
        }

        #endregion

        #region method
        public IEnumerable<T> Items
        {
            get
            {
                return items;
            }
        }

        List<T> items = new List<T>();

        public void GetAllItems()
        {
            // Items is replaced only after a whole pass succeeds, so a thrown error leaves the
            // previous list in place.
            items = ReadAllItems();
        }

        List<T> ReadAllItems()
        {
            List<T> result = new List<T>();

            reader.GetAllRows(null, (rowNum, content) =>
            {
                // Row numbers start at 1, so this branch sees only the header.
                if (rowNum == 1)
                {
                    var headers = content.ToList();
                    if (requiredColumns == null || !requiredColumns.Any())
                    {
                        //如果设置为空
                        headerIndex = Enumerable.Range(0, headers.Count).ToArray();
                    }
                    else
                    {
                        //读取表头的时候获取列索引号
                        headerIndex = new int[requiredColumns.Count()];

                        for (int i = 0; i < headerIndex.Length; i++)
                        {
                            // IndexOf needs an exact, case-sensitive match and takes the first
                            // duplicate. For example, header "Lat,Note,Name" with required Name,
                            // Lat gives [2,0].
                            headerIndex[i] = headers.IndexOf(requiredColumns.ElementAt(i));
                            if (headerIndex[i] == -1)
                            {
                                throw new Exception(string.Format("文件 {0} 不存在列：{1}", reader.FilePath, requiredColumns.ElementAt(i)));
                            }
                        }
                    }
                }
                else
                {
                    try
                    {
                        // ElementAtOrDefault yields null where a row is shorter than the header,
                        // so Parse must cope with null cells.
                        result.Add(Parse(headerIndex.Select(x => content.ElementAtOrDefault(x))));
                    }
                    catch (Exception ex)
                    {
                        // Any Parse failure is rethrown with the file path and row number, keeping
                        // only the inner message.
                        throw new Exception(string.Format("文件 {0} 第 {1} 行 读取错误:\n{2}", reader.FilePath, rowNum, ex.Message));
                    }
                }
            });

            return result;
        }

        public abstract T Parse(IEnumerable<string> content);

        #endregion

    }
}
