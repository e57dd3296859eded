/*
 * Appends log lines to monthly text files in a Logs folder under the application base directory,
 * one file for plain messages and one for exceptions. Both methods swallow every error, so logging
 * never throws into the caller.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace Cylerel.KsbbUpdataLoad
{
    public class err
    {
        public static void log(string msg)
        {
            try
            {
                string path = AppDomain.CurrentDomain.BaseDirectory + @"Logs\";
                // File.Exists is false for a folder, so CreateDirectory runs on every call; it
                // does nothing when the folder already exists.
                if (!File.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                path = path + $"Record{DateTime.Now:yyyyMM}.txt";
                using FileStream fs = new FileStream(path, FileMode.OpenOrCreate);
                // OpenOrCreate starts at offset 0, so moving to the end is what makes this an
                // append.
                fs.Position = fs.Length;
                byte[] buffer = Encoding.UTF8.GetBytes(msg + "\r");
                fs.Write(buffer, 0, buffer.Length);
            }
            catch
            {
            }
        }

        internal static void log(System.Exception ex)
        {
            try
            {
                try
                {
                    // Exceptions whose message contains this fixed substring, in any case, are not
                    // logged; the inner try keeps a failure in this check from stopping the
                    // logging.
                    if (ex.Message.ToLower().Contains("aspose"))
                    {
                        return;
                    }
                }
                catch
                {
                }

                string path = AppDomain.CurrentDomain.BaseDirectory + @"Logs\";
                if (!File.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                path = path + $"{DateTime.Now:yyyyMM}err.txt";
                StackTrace st = new StackTrace(ex, true);
                // Frame 0 is where the exception was thrown, and its line number is 0 without
                // debug symbols; an exception that was never thrown has no frame, so the outer
                // catch drops the entry.
                string method = "在方法:" + st.GetFrame(0).GetMethod().ReflectedType.FullName;
                string line = "第" + st.GetFrame(0).GetFileLineNumber() + "行";
                using FileStream fs = new FileStream(path, FileMode.OpenOrCreate);
                fs.Position = fs.Length;
                byte[] buffer = Encoding.UTF8.GetBytes($"{DateTime.Now:yyyy-MM-dd HH:mm:ss}" + method + line + " 错误: " + ex.Message + "\r");
                fs.Write(buffer, 0, buffer.Length);
            }
            catch
            {
            }
        }
    }
}
