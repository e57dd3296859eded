/*
 * Collects machine identity details through WMI and resolves the two base URLs the app uses.
 * GetApplicationUrlByCode reads the VERSION section of the shared INI file; it either picks a
 * fixed URL pair for a known application name or decrypts a server address and ID, downloads a
 * JSON reply, and takes the URLs from that reply into the static APIURL and JavaUrl fields.
 * MachineCode and WinVersion are filled by WMI queries when the type is initialized.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.Net;
using System.Security.Cryptography;
using System.Windows;

namespace Cylerel.KsbbUpdataLoad
{
    internal static class Tool
    {
        /// <summary>
        /// 获取客户端硬件信息
        /// </summary>
        /// <returns>返回硬件合并信息</returns>
        internal static string GetMachineCodeALL()
        {
            // Any failure returns an empty string, not a partial code; on success the result is
            // the plain concatenation of machine name, CPU ID, volume serial, MAC and UUID, with
            // no separators.
            try
            {
                string cpuInfo = "";  //cpu序列号

                //获取计算机名
                string machineName = Environment.MachineName;
                using (ManagementClass mc = new ManagementClass("win32_Processor"))
                {
                    // When several processors are listed, the last one's ID is kept.
                    foreach (ManagementObject mo in mc.GetInstances())
                    {
                        cpuInfo = mo.Properties["ProcessorId"].Value.ToString();
                    }
                }

                //VolumeSerialNumber 返回windows下系统盘卷标号
                ManagementObject disk = new ManagementObject("win32_logicaldisk.deviceid=\"C:\"");
                // Only the C: drive is queried; if it is missing, the lookup throws and the whole
                // method returns empty.
                disk.Get();
                string diskSN = disk["VolumeSerialNumber"].ToString();
                //获取mac
                string macaddress = string.Empty;
                ManagementClass get_mac = new ManagementClass("Win32_NetworkAdapterConfiguration");
                foreach (ManagementObject mac in get_mac.GetInstances())
                {
                    // Takes the MAC of the first IP-enabled adapter; if there is none, the MAC
                    // part stays empty.
                    if ((bool)mac["IPEnabled"])
                    {
                        macaddress = mac["MacAddress"].ToString();
                        break;
                    }
                }
                //PC_CPU_GUID信息
                string guuid = ComputerUniqueHelper.GetComputerUUID();
                //合并信息，生成注册码
                return machineName + cpuInfo + diskSN + macaddress + guuid;
            }
            catch
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// 获取CPU信息
        /// </summary>
        /// <returns></returns>
        internal static string GetCpu()
        {
            string cpuInfo = string.Empty;
            try
            {
                using (ManagementClass cimobject = new ManagementClass("Win32_Processor"))
                {
                    ManagementObjectCollection moc = cimobject.GetInstances();
                    foreach (ManagementObject mo in moc)
                    {
                        // Keeps the last processor's ID; an exception partway through returns
                        // whatever was read before it, which is empty at worst.
                        cpuInfo = mo.Properties["ProcessorId"].Value.ToString();
                        mo.Dispose();
                    }
                }
                return cpuInfo;
            }
            catch
            {
            }

            return cpuInfo;

        }
        /// <summary>
        /// 获取硬盘序列号
        /// </summary>
        /// <returns></returns>
        internal static string GetHDID()
        {
            string HDid = string.Empty;
            try
            {
                using (ManagementClass cimobject = new ManagementClass("Win32_DiskDrive"))
                {
                    ManagementObjectCollection moc = cimobject.GetInstances();

                    foreach (ManagementObject mo in moc)
                    {
                        // Reads each drive's Model, not a serial number, and keeps the last
                        // drive's value.
                        HDid = (string)mo.Properties["Model"].Value;
                        mo.Dispose();
                    }
                }
                return HDid;
            }
            catch
            {
            }

            return HDid;

        }
        /// <summary>
        /// 获取Windows系统版本
        /// </summary>
        /// <returns></returns>
        static string GetWinVersion()
        {
            string osName = string.Empty;
            try
            {
                ManagementObjectSearcher ms = new ManagementObjectSearcher(new SelectQuery("select *from win32_OperatingSystem"));

                foreach (ManagementObject m in ms.Get())
                {
                    // Keeps the Caption of the last instance returned; errors leave the empty
                    // string.
                    osName = Convert.ToString(m["Caption"]);
                }
                return osName;
            }
            catch
            {
            }
            return osName;
        }
        /// <summary>
        /// 获取域名
        /// </summary>
        internal static void GetApplicationUrlByCode()
        {
            // Reads through the path-less overload, so IniHelper.iniPath must already point at the
            // settings file.
            string company = IniHelper.GetIniValue("VERSION", "ApplicationName");
            if (!string.IsNullOrEmpty(company))
            {
                // Four fixed application names map to hard-coded URL pairs; each logs its pair and
                // returns without contacting the server. Any other name falls through to the
                // server lookup.
                switch (company)
                {
                    case "北控工程":
                        {
                            APIURL = "http://client-a.example/#/";
                            JavaUrl = "http://client-a.example";
                            err.log(APIURL + "||" + JavaUrl);
                        }
                        return;
                    case "海康E投":
                        {
                            APIURL = "https://client-b.example/#/";
                            JavaUrl = "https://client-b.example";
                            err.log(APIURL + "||" + JavaUrl);
                        }
                        return;
                    case "正泰电器":
                        {
                            APIURL = "http://client-c.example/#/";
                            JavaUrl = "http://client-c.example";
                            err.log(APIURL + "||" + JavaUrl);
                        }
                        return;
                    case "中泰标书系统":
                        {
                            APIURL = "http://192.168.160.157/#/";
                            JavaUrl = "http://192.168.160.157";
                            err.log(APIURL + "||" + JavaUrl);
                        }
                        return;
                    default:
                        break;
                }
            }
            string Sid = IniHelper.GetIniValue("VERSION", "SerID");
            string Surl = IniHelper.GetIniValue("VERSION", "SerUrl");
            // Both encrypted values are required; without them, the user is told and the process
            // exits with code 0.
            if (string.IsNullOrEmpty(Sid) || string.IsNullOrEmpty(Surl))
            {
                _ = MessageBox.Show("无法检测到网络参数,请联系管理员！", "错误", MessageBoxButton.OK,
                         MessageBoxImage.Error);
                Environment.Exit(0);
            }

            string Url = IniHelper.DESDecrypt(IniHelper.GetIniValue("VERSION", "SerUrl"));
            ComputerCode = IniHelper.DESDecrypt(IniHelper.GetIniValue("VERSION", "SerID"));

            byte[] bytes;

            using (WebClient client = new WebClient())
            {
                // There is no try block here, so network errors from DownloadData propagate to the
                // caller.
                bytes = client.DownloadData(Url + "/" + ComputerCode);
            }

            // A reply of zero or one byte is ignored, and both URL fields keep their previous
            // values.
            if (bytes.Length > 1)
            {
                PublicModel jsonSt = Newtonsoft.Json.JsonConvert.DeserializeObject<PublicModel>(System.Text.Encoding.UTF8.GetString(bytes));
                // Only code 200 with msg exactly SUCCESS, case-sensitive, updates the URLs.
                if (jsonSt.code.Equals(200) && jsonSt.msg.Equals("SUCCESS"))
                {
                    APIURL = jsonSt.data.frontBaseUrl + (jsonSt.data.frontBaseUrl.EndsWith("/") ? string.Empty : "/") + "#/";
                    JavaUrl = jsonSt.data.serverBaseurl;
                }
            }
        }

        /// <summary>
        /// Splits on the whole separator string rather than on its characters; splitting "a,,b" on
        /// "," gives a, "", b, or just a, b with ignoreEmpty.
        /// </summary>
        public static string[] Split(this string s, string separator, bool ignoreEmpty = false)
        {
            string[] spString = s.Split(new string[] { separator }, System.StringSplitOptions.None);
            if (!ignoreEmpty)
            {
                return spString;
            }
            List<string> ss = new List<string>();
            foreach (var item in spString)
            {
                if (!item.IsNullOrEmpty())
                {
                    ss.Add(item);
                }
            }
            return ss.ToArray();
        }

        /// <summary>
        /// Because this is an extension method, it can be called on a null reference and then
        /// returns true.
        /// </summary>
        public static bool IsNullOrEmpty(this string s)
        {
            return string.IsNullOrEmpty(s);
        }

        internal static string ComputerCode = string.Empty;
        internal static string APIURL = string.Empty;
        internal static string JavaUrl = string.Empty;
        /// <summary>
        /// These initializers run their WMI queries once per process when the type is initialized;
        /// the helpers swallow errors, so a failure shows up as an empty part rather than an
        /// exception.
        /// </summary>
        internal static string MachineCode = GetCpu() + GetHDID();
        internal static string WinVersion = GetWinVersion();
    }
}
