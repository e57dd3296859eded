/*
 * Appends plain messages and exception summaries to monthly text files in a Logs folder under the
 * application base directory, creating the folder on first use. Both methods swallow every
 * exception, so logging never interrupts the caller.
 */
using System;
using System.IO;
using System.Text;

namespace Install_Setup
{
    public class Logger
    {
        public static void log(string msg)
        {
            try
            {
                var dir = AppDomain.CurrentDomain.BaseDirectory + @"Logs\";

                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }

                // There is one file per month, named Record followed by the four-digit year and
                // two-digit month. OpenOrCreate plus seeking to the end appends to it, and each
                // entry ends with a carriage return only.
                dir += string.Format("Record{0:yyyyMM}.txt", DateTime.Now);
                using (FileStream fs = new FileStream(dir, FileMode.OpenOrCreate))
                {
                    fs.Position = fs.Length;
                    var data = Encoding.UTF8.GetBytes(msg + "\r");
                    fs.Write(data, 0, data.Length);
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// 异常写入日志
        /// </summary>
        internal static void log(Exception ex)
        {
            try
            {
                try
                {
                    // Exceptions whose message contains this word, in any letter case, are not
                    // logged at all.
                    if (ex.Message.ToLower().Contains("aspose"))
                    {
                        return;
                    }
                }
                catch { }
                var dir = AppDomain.CurrentDomain.BaseDirectory + @"Logs\";

                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }

                dir += string.Format("{0:yyyyMM}err.txt", DateTime.Now);
                System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace(ex, true);
                // Frame 0 is the method where the exception was thrown. The line number reads 0
                // when no symbol file is available.
                string method = "在方法:" + st.GetFrame(0).GetMethod().ReflectedType.FullName;
                string line = "第" + st.GetFrame(0).GetFileLineNumber().ToString() + "行";
                using (FileStream fs = new FileStream(dir, FileMode.OpenOrCreate))
                {
                    fs.Position = fs.Length;
                    var data = Encoding.UTF8.GetBytes(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + method + line +
                                                      " 错误: " + ex.Message + "\r");

                    fs.Write(data, 0, data.Length);
                }
            }
            catch
            {

            }
        }
    }
}
