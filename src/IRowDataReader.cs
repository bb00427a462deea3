using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PRIDALIA.Util
{
    public interface IRowDataReader
    {

        string FilePath { get; }

        /// <summary>
        /// 返回第一行的数据
        /// </summary>
        IEnumerable<string> GetFirstHeader();

        /// <summary>
        /// 返回指定行号的数据
        /// </summary>
        /// <param name="rowIndex">从1开始的序号</param>
        IEnumerable<string> GetCustomHeader(long rowIndex);

        /// <summary>
        /// 返回包含指定关键字的那一行
        /// </summary>
        IEnumerable<string> GetCustomHeader(string keyword);

        /// <summary>
        /// 按指定方式获取或忽略指定行
        /// </summary>
        /// <param name="select">选择函数，Func( bool ) 显然，FALSE返回忽略该行，TRUE返回获取该行</param>
        /// <param name="action">读取行动作，Action( long , string[] ) 其中long为该行在EXCEL或其它文本文件中的行号，以1开始；string[]为行内容，已经序列化</param>
        void GetAllRows(Func<long, bool> select, Action<long, IEnumerable<string>> action);


        /// <summary>
        /// 按指定方式获取或忽略指定行，获取后停止
        /// </summary>
        /// <param name="select">选择函数，Func( bool ) 显然，FALSE返回忽略该行，TRUE返回获取该行</param>
        /// <param name="action">读取行动作，Action( long , string[] ) 其中long为该行在EXCEL或其它文本文件中的行号，以1开始；string[]为行内容，已经序列化</param>
        void GetFirtRowsByRowIndex(Func<long, bool> select, Action<long, IEnumerable<string>> action);


        /// <summary>
        /// 按指定方式获取或忽略指定行，获取后停止
        /// </summary>
        /// <param name="select">选择函数，Func( bool ) 显然，FALSE返回忽略该行，TRUE返回获取该行</param>
        /// <param name="action">读取行动作，Action( long , string[] ) 其中long为该行在EXCEL或其它文本文件中的行号，以1开始；string[]为行内容，已经序列化</param>
        void GetFirtRowsByContent(Func<IEnumerable<string>, bool> select, Action<long, IEnumerable<string>> action);


        /// <summary>
        /// 按指定方式获取或忽略指定行，获取后停止
        /// </summary>
        /// <param name="select">选择函数，Func( bool ) 显然，FALSE返回忽略该行，TRUE返回获取该行</param>
        /// <param name="action">读取行动作，Action( long , string[] ) 其中long为该行在EXCEL或其它文本文件中的行号，以1开始；string[]为行内容，已经序列化</param>
        void GetFirtRowsByRowAndContent(Func<long, IEnumerable<string>, bool> select, Action<long, IEnumerable<string>> action);

    }
}
