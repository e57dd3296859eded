// Stand-in for WMI (System.Management) where Mono has none: it answers only the query that the
// notifier makes, SELECT CommandLine FROM Win32_Process WHERE ProcessId = N, from /proc/N/cmdline.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace System.Management
{
    public class ManagementBaseObject
    {
        private readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public object this[string propertyName]
        {
            get { return properties.TryGetValue(propertyName, out var value) ? value : null; }
            internal set { properties[propertyName] = value; }
        }
    }

    public class ManagementObjectCollection : IEnumerable, IDisposable
    {
        internal readonly List<ManagementBaseObject> items = new List<ManagementBaseObject>();

        public IEnumerator GetEnumerator() => items.GetEnumerator();

        public void Dispose()
        {
        }
    }

    public class ManagementObjectSearcher : IDisposable
    {
        private readonly string query;

        public ManagementObjectSearcher(string queryString)
        {
            query = queryString;
        }

        public ManagementObjectCollection Get()
        {
            var result = new ManagementObjectCollection();
            var match = Regex.Match(query, @"^\s*SELECT\s+CommandLine\s+FROM\s+Win32_Process\s+WHERE\s+ProcessId\s*=\s*(\d+)\s*$", RegexOptions.IgnoreCase);
            if (!match.Success)
            {
                throw new NotSupportedException("The WMI stand-in answers only the command line of one process: " + query);
            }
            string path = "/proc/" + match.Groups[1].Value + "/cmdline";
            if (!File.Exists(path))
            {
                return result;
            }
            var parts = Encoding.UTF8.GetString(File.ReadAllBytes(path)).TrimEnd('\0').Split('\0').ToList();
            // Windows shows a .NET program's command line from its own path on: leave off the
            // runtime launcher (mono and its options) before the program's .exe.
            int exe = parts.FindIndex(p => p.EndsWith(".exe", StringComparison.OrdinalIgnoreCase));
            var item = new ManagementBaseObject();
            item["CommandLine"] = string.Join(" ", parts.Skip(Math.Max(exe, 0)));
            result.items.Add(item);
            return result;
        }

        public void Dispose()
        {
        }
    }
}
