/*
 * Base class for row-oriented table readers: it records where the data comes from and builds
 * header lookups on top of four virtual row-reading hooks that subclasses override. The header
 * helpers capture the row passed to action in a local and return it, so they return null whenever
 * no row matched. With the base hooks, which do nothing, they always return null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PRIDALIA.Util
{
    /// <summary>
    /// 表格数据读取器基类
    /// </summary>
    public abstract class RowDataReader : IRowDataReader
    {
        /// <summary>
        /// Subclass constructors set this to say whether FilePath or Stream holds the source.
        /// </summary>
        public bool ImportByFilePath
        {
            get;
            protected set;
        }

        public System.IO.Stream Stream
        {
            get;
            protected set;
        }

        /// <summary>
        /// 获取导入Excel的完整路径
        /// </summary>
        public string FilePath
        {
            get;
            protected set;
        }

        /// <summary>
        /// Excel资料导出的数据导入器，需要设置Excel导出的文件
        /// </summary>
        public RowDataReader()
        {
        }

        /// <summary>
        /// 获取第一行数据
        /// </summary>
        /// <returns></returns>
        public IEnumerable<string> GetFirstHeader()
        {
            // Row indexes are 1-based, so the first row is index 1.
            return GetCustomHeader(1L);
        }

        /// <summary>
        /// 自定义行获取自定义列
        /// </summary>
        /// <param name="rowIndex">行索引</param>
        public IEnumerable<string> GetCustomHeader(long rowIndex)
        {
            IEnumerable<string> content = null;
            // The index test matches a single row, so the result is that row's cells, or null if
            // no row has that index.
            GetFirtRowsByRowIndex(x => x == rowIndex,
                (x, y) =>
                {
                    content = y;
                });
            return content;
        }

        /// <summary>
        /// 关键字获取自定义列
        /// </summary>
        /// <param name="keyword"></param>
        /// <returns></returns>
        public IEnumerable<string> GetCustomHeader(string keyword)
        {
            if (keyword == null)
            {
                return null;
            }
            IEnumerable<string> content = null;
            // Contains here is the LINQ sequence test, so a row matches only when one whole cell
            // equals keyword; a cell that merely includes it as a substring does not count.
            GetFirtRowsByContent(x => x.Contains(keyword),
                (x, y) =>
                {
                    content = y;
                });
            return content;
        }

        /// <summary>
        /// 全部数据的核心处理，由子类重写实现
        /// </summary>
        /// <param name="select">按行索引筛选的条件</param>
        /// <param name="action">对选中行执行的操作</param>
        public virtual void GetAllRows(Func<long, bool> select, Action<long, IEnumerable<string>> action)
        {
        }

        /// <summary>
        /// 逐行通过按行索引获取数据，一旦调用委托返回true，则终止循环
        /// </summary>
        /// <param name="select">拉姆达表达式判断调用的终止条件</param>
        /// <param name="action">实现拉姆达表达式，重置变量</param>
        /// <returns></returns>
        public virtual void GetFirtRowsByRowIndex(Func<long, bool> select, Action<long, IEnumerable<string>> action)
        {
        }

        /// <summary>
        /// 逐行通过按内容获取第一行数据，一旦调用委托返回true，则终止循环
        /// </summary>
        /// <param name="select">拉姆达表达式判断调用的终止条件</param>
        /// <param name="action">实现拉姆达表达式，重置变量</param>
        /// <returns></returns>
        public virtual void GetFirtRowsByContent(Func<IEnumerable<string>, bool> select, Action<long, IEnumerable<string>> action)
        {
        }

        /// <summary>
        /// 逐行按行索引与内容获取第一行数据，一旦调用委托返回true，则终止循环
        /// </summary>
        /// <param name="select">拉姆达表达式判断调用的终止条件</param>
        /// <param name="action">实现拉姆达表达式，重置变量</param>
        /// <returns></returns>
        public virtual void GetFirtRowsByRowAndContent(Func<long, IEnumerable<string>, bool> select, Action<long, IEnumerable<string>> action)
        {
        }
    }
}
