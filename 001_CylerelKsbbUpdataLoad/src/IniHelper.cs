/*
 * Wraps the Win32 private-profile calls to read and write INI values, and converts strings to and
 * from Base64 DES ciphertext. Each read or write either takes an explicit file path or falls back
 * to the shared iniPath field, so that field must be set before the path-less overloads are used.
 * Tool reads the VERSION section through the path-less reader and decrypts two of those values
 * with DESDecrypt.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace Cylerel.KsbbUpdataLoad
{
    internal static class IniHelper
    {
        [DllImport("kernel32")]
        private static extern int WritePrivateProfileString(string section, string key, string val, string iniPath);
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string defval, StringBuilder retval, int size, string iniPath);

        /// <summary>
        /// INI file used by the overloads that take no path argument.
        /// </summary>
        public static string iniPath;

        internal static string GetIniValue(string section, string key, string path)
        {
            // A missing key yields the empty default, and the 500-character buffer caps a returned
            // value at 499 characters, so longer values are cut off.
            StringBuilder temp = new StringBuilder(500);
            GetPrivateProfileString(section, key, "", temp, 500, path);
            return temp.ToString();
        }
        internal static string GetIniValue(string section, string key)
        {
            StringBuilder temp = new StringBuilder(500);
            GetPrivateProfileString(section, key, "", temp, 500, iniPath);
            return temp.ToString();
        }

        internal static bool SetIniValue(string section, string key, string val, string path)
        {
            // The Win32 call returns nonzero on success, which becomes true.
            if (WritePrivateProfileString(section, key, val, path) > 0)
            {
                return true;
            }
            return false;
        }
        internal static bool SetIniValue(string section, string key, string val)
        {
            if (WritePrivateProfileString(section, key, val, iniPath) > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Encrypts the text's bytes, flushes the final padded block and returns the ciphertext as
        /// Base64; any exception, such as a key or IV of the wrong length, yields an empty string.
        /// </summary>
        internal static string DESEncryption(string txt, string key = "KEY_HERE", string val = "IV_HERE_")
        {
            try
            {
                byte[] bt = Encoding.Default.GetBytes(txt);
                DESCryptoServiceProvider des = new DESCryptoServiceProvider
                {
                    Key = Encoding.Default.GetBytes(key),
                    IV = Encoding.Default.GetBytes(val)
                };
                using ICryptoTransform ct = des.CreateEncryptor();
                using MemoryStream ms = new MemoryStream();
                using CryptoStream cs = new CryptoStream(ms, ct, CryptoStreamMode.Write);
                cs.Write(bt, 0, bt.Length);
                // FlushFinalBlock must run before ms.ToArray, or the last padded block is missing
                // from the output.
                cs.FlushFinalBlock();
                des.Dispose();
                return Convert.ToBase64String(ms.ToArray());
            }
            catch
            {
            }
            return string.Empty;
        }

        /// <summary>
        /// Base64-decodes, decrypts and decodes the plaintext; bad Base64, a wrong key or bad
        /// padding all end in an empty string, so callers cannot tell a failure from empty
        /// plaintext.
        /// </summary>
        internal static string DESDecrypt(string txt, string key = "KEY_HERE", string val = "IV_HERE_")
        {
            try
            {
                using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
                {
                    using MemoryStream ms = new MemoryStream();
                    byte[] myKey = Encoding.UTF8.GetBytes(key);
                    byte[] myIV = Encoding.UTF8.GetBytes(val);
                    byte[] cipherText = Convert.FromBase64String(txt);

                    using CryptoStream cs1 = new CryptoStream(ms, des.CreateDecryptor(myKey, myIV), CryptoStreamMode.Write);
                    cs1.Write(cipherText, 0, cipherText.Length);
                    cs1.FlushFinalBlock();
                    return Encoding.Default.GetString(ms.ToArray());
                }
            }
            catch
            {
            }
            return string.Empty;
        }
    }
}
