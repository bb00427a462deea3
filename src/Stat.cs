/*
 * Appends one usage record per call to a per-tool, per-day CSV file in a shared log folder, and
 * makes calls in the process wait on one static lock so their writes never interleave.
 */
using System;
using System.IO;
using System.Text;

namespace PRIDALIA.Util
{
    public class Stat
    {
        /// <summary>
        /// 记录工具使用情况
        /// </summary>
        /// <param name="tool">工具名称</param>
        /// <param name="version">工具版本</param>
        /// <param name="user">域账号</param>
        /// <param name="count">处理条数</param>
        /// <param name="module">[可选]模块</param>
        public static void Log(string tool, string version, string user, int count = 1, string module = "")
        {
            lock (Locker)
            {
                string datetime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                string[] line = new string[] { datetime, tool, version, user, count.ToString(), module };

                // A tool named abc writes to abc-stat- plus the eight-digit yyyyMMdd day plus
                // .csv, so each tool gets a new file every day.
                string path = Path.Combine(GetLogDir(), string.Format("{0}-stat-{1}.csv", tool, DateTime.Now.ToString("yyyyMMdd")));

                // Append mode adds rows to an existing file for the day instead of overwriting it.
                using (StreamWriter writer = new StreamWriter(path, true, Encoding.Default))
                {
                    CSVDocument.SaveRow(line, writer);
                }
            }
        }

        private static string GetLogDir()
        {
            // The folder is four levels above the application base directory and is created on
            // first use.
            string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"..\..\..\..\log");
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            return dir;
        }

        static object Locker = new object();
    }
}
