/*
 * Prints every row of a table file to the console, prefixed with its row index, then passes the
 * number of rows printed to Stat.Log. The file type decides the reader.
 */
using System;
using System.Text;

namespace PRIDALIA.Util.Example
{
    /// <summary>
    /// 逐行打印表格文件：Example.exe FILE [SHEET]
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: Example.exe FILE [SHEET]");
                // Exit code 2 ends the process here, so args[0] below is never read when no
                // argument was given.
                Environment.Exit(2);
            }
            // A .xlsx suffix, in any letter case, selects the Excel reader, with the second
            // argument as the sheet name or null. Every other path is split on commas in the
            // system default encoding.
            IRowDataReader reader = args[0].EndsWith(".xlsx", StringComparison.OrdinalIgnoreCase)
                ? (IRowDataReader)new ExcelDataReader(args[0], args.Length > 1 ? args[1] : null)
                : new TextDataReader(args[0], Encoding.Default, new string[] { "," });
            int count = 0;
            reader.GetAllRows(null, (rowIndex, cells) =>
            {
                count++;
                Console.WriteLine("{0}: {1}", rowIndex, string.Join(" | ", cells));
            });
            Stat.Log("Example", "1.0", Environment.UserName, count);
        }
    }
}
