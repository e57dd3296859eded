/*
 * Reads and writes INI file entries through the Win32 profile-string functions, and encrypts or
 * decrypts short strings with DES using Base64 text. The INI overloads that take no path use the
 * shared static iniPath, so it must be assigned before they are called. The overloads that take a
 * path ignore it. The cipher helpers catch every exception and return an empty string, so a caller
 * cannot tell a failure from an empty result.
 */
using System;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;


namespace Install_Setup
{
    internal static class IniHelper
    {
        /// <summary>
        /// Shared target file for the path-less GetIniValue and SetIniValue overloads. It stays
        /// null until a caller assigns it.
        /// </summary>
        public static string iniPath;//ini路径

        /// <summary>
        /// 写入ini
        /// </summary>
        [DllImport("kernel32")]
        private static extern int WritePrivateProfileString(string section,string key,string val,string iniPath);

        /// <summary>
        /// 读取指定节点值
        /// </summary>
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section,string key,string defval,StringBuilder retval,int size,string iniPath);

        internal static string GetIniValue(string section,string key, string path)
        {
            // The buffer is fixed at 500 characters, so the API writes at most 499 characters plus
            // a terminator and longer values come back truncated. A missing section or key yields
            // the empty default.
            StringBuilder retval=new StringBuilder(500);
            GetPrivateProfileString(section,key,"",retval,500,path);
            return retval.ToString();
        }
        internal static string GetIniValue(string section, string key)
        {
            StringBuilder retval = new StringBuilder(500);
            GetPrivateProfileString(section, key, "", retval, 500, iniPath);
            return retval.ToString();
        }

        /// <summary>
        /// WritePrivateProfileString returns nonzero on success, so any positive result maps to
        /// true and zero maps to false.
        /// </summary>
        internal static bool SetIniValue(string section,string key,string val,string path)
        {
            if(WritePrivateProfileString(section,key,val,path) > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        internal static bool SetIniValue(string section, string key, string val)
        {
            if (WritePrivateProfileString(section, key, val, iniPath) > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 加密
        /// </summary>
        /// <param name="key">密码</param>
        internal static string DESEncryption(string txt, string key = "KEY_HERE", string val = "IV__HERE")
        {
            try
            {
                // Key and IV must each encode to exactly 8 bytes for DES. Any other length makes
                // the Key or IV assignment throw, and the catch below turns that into an empty
                // result.
                byte[] byKey = System.Text.Encoding.Default.GetBytes(key);
                byte[] byIV = System.Text.Encoding.Default.GetBytes(val);
                byte[] byEnc = System.Text.Encoding.Default.GetBytes(txt);

                System.Security.Cryptography.DESCryptoServiceProvider cryptoProvider
                    = new System.Security.Cryptography.DESCryptoServiceProvider();
                cryptoProvider.Key = byKey;
                cryptoProvider.IV = byIV;

                using (System.Security.Cryptography.ICryptoTransform ct
                    = cryptoProvider.CreateEncryptor())
                {
                    using (MemoryStream ms = new MemoryStream())
                    {
                        using (System.Security.Cryptography.CryptoStream cs
                            = new System.Security.Cryptography.CryptoStream(ms, ct, System.Security.Cryptography.CryptoStreamMode.Write))
                        {
                            cs.Write(byEnc, 0, byEnc.Length);
                            // FlushFinalBlock pads and writes the last block before the buffer is
                            // read, so the ciphertext is always a multiple of 8 bytes. For
                            // example, 5 input bytes give 8 cipher bytes, which is 12 Base64
                            // characters.
                            cs.FlushFinalBlock();
                            cryptoProvider.Dispose();

                            return Convert.ToBase64String(ms.ToArray());
                        }
                    }
                }
            }
            catch { }
            return string.Empty;
        }

        /// <summary>
        /// 解密
        /// </summary>
        internal static string DESDecrypt(string txt, string key = "KEY_HERE", string val = "IV__HERE")
        {
            try
            {
                using (System.Security.Cryptography.DESCryptoServiceProvider cryptoProvider = new System.Security.Cryptography.DESCryptoServiceProvider())
                {
                    using (MemoryStream ms = new MemoryStream())
                    {
                        byte[] byKey = System.Text.Encoding.UTF8.GetBytes(key);
                        byte[] byIV = System.Text.Encoding.UTF8.GetBytes(val);

                        // The input must be valid Base64 of DES output. Malformed text, a key or
                        // IV of the wrong length, or bad padding throws and is reported as an
                        // empty string.
                        byte[] byEnc = Convert.FromBase64String(txt);

                        using (System.Security.Cryptography.CryptoStream cst = new System.Security.Cryptography.CryptoStream(ms, cryptoProvider.CreateDecryptor(byKey, byIV), System.Security.Cryptography.CryptoStreamMode.Write))
                        {
                            cst.Write(byEnc, 0, byEnc.Length);
                            cst.FlushFinalBlock();
                        }
                        // The decrypted bytes are decoded with the system default code page.
                        return Encoding.Default.GetString(ms.ToArray());
                    }
                }
            }
            catch { }
            return string.Empty;
        }
    }
}
