/*
 * Reads through WMI the UUID of the first Win32_ComputerSystemProduct instance, or an empty string
 * if there is none or anything throws.
 */
using System.Management;

namespace Cylerel.KsbbUpdataLoad
{
    internal static class ComputerUniqueHelper
    {
        /// <summary>
        /// 获取计算机UUID
        /// </summary>
        /// <returns>主板UUID，失败时返回空字符串</returns>
        internal static string GetComputerUUID()
        {
            try
            {
                using (ManagementClass mc = new ManagementClass("Win32_ComputerSystemProduct"))
                {
                    foreach (ManagementObject mo in mc.GetInstances())
                    {
                        // Only the first instance counts; a null UUID throws on ToString, and that
                        // also ends in the empty string.
                        return mo.Properties["UUID"].Value.ToString();
                    }
                }
            }
            catch
            {
            }
            return string.Empty;
        }
    }
}
