/*
 * Decides at startup whether the program may run: the first argument is decoded with a fixed key
 * into a comma-separated user and date. The check passes only when that date is today. Otherwise a
 * message is shown and the process exits with code 1.
 */
using System;

namespace PRIDALIA.Util
{
    public class ToolChecker
    {
        public static void Check(string[] args)
        {
            if (!InnerCheck(args))
            {
                System.Windows.Forms.MessageBox.Show("无法运行，参数错误，请通过RNAC-Tools界面运行");
                Environment.Exit(1);
            }
        }

        static bool InnerCheck(string[] args)
        {
            try
            {
                if (args.Length == 0) return false;
                int id = 31415926;
                var pass = Encrypt.Decode(args[0], id.ToString());
                string[] pass_split = pass.Split(new char[] { ',' });
                // User is assigned before the date is checked, so it can hold a value even when
                // the check fails.
                User = pass_split[0];
                var date = DateTime.Parse(pass_split[1]);
                Date = date.Date;
                return Date == DateTime.Now.Date;
            }
            catch
            {
                // Any exception counts as a failed check, such as a failed decode, a missing comma
                // or a date that cannot be parsed.
                return false;
            }
        }

        public static string User { get; set; }
        public static DateTime Date { get; set; }

    }
}
