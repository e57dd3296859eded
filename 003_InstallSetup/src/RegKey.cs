/*
 * Wraps registry key and value operations under a shared base key, and every path is relative to
 * that key. The base key starts as the current user hive and can be replaced through BaseKey.
 * Every method catches all exceptions, writes the message to State and returns false or null.
 * State keeps the last failure's message and is not reset by later successes.
 */
using System;
using System.Linq;
using Microsoft.Win32;

namespace Install_Setup
{
	/// <summary>
	/// 服务器端 - 注册表操作
	/// </summary>
	public static class RegKey
	{
        /// <summary>
        /// 注册表操作成功或失败顾虑信息
        /// </summary>
        public static string State { get; set; } = string.Empty;
        private static RegistryKey _baseKey = Registry.CurrentUser;
        /// <summary>
        /// 指定注册表基表项,保存上一次使用的注册表基础表
        /// </summary>
        public static RegistryKey BaseKey
		{
			get
			{
				return _baseKey;
			}
			set
			{
				_baseKey = value;
			}
		}

        /// <summary>
        /// 判断注册表文件夹是否存在
        /// </summary>
        /// <param name="FullPath">完整路径</param>
        /// <param name="Folder">文件夹名称</param>
        public static bool IsRegistryFolderExist(string FullPath, string Folder)
		{
			try
			{
				// OpenSubKey returns null for a missing path, so the next call throws and the
				// method returns false with State set. The folder match is an exact,
				// case-sensitive string comparison.
				RegistryKey rk = BaseKey.OpenSubKey(FullPath);
				var subKeyNames = rk.GetSubKeyNames();
				rk.Close();
				BaseKey.Close();
				return subKeyNames.ToList().Exists(u => u == Folder);
			}
			catch (Exception ex)
			{
				State = ex.Message;
				return false;
			}
		}

        /// <summary>
        /// 创建注册表文件夹
        /// </summary>
        /// <param name="FullPath">完整路径</param>
        /// <param name="Folder">文件夹名称</param>
        public static bool CreatRegistryFolder(string FullPath,string Folder)
		{
			try
			{
				// CreateSubKey creates any missing intermediate keys and simply opens the key if
				// it already exists, so a repeated call still returns true.
				BaseKey.CreateSubKey(FullPath+@"\"+Folder).Close();
				return true;
			}
			catch (Exception ex)
			{
				State = ex.Message;
				return false;
			}
		}

		/// <summary>
		/// 删除注册表文件夹
		/// </summary>
		/// <param name="Folder">文件夹名称</param>
		public static bool DelRegistryFolder(string FullPath,string Folder)
		{
			try
			{
                // The true argument makes a missing key throw, which gives false. A key that still
                // has subkeys also fails to delete.
                BaseKey.DeleteSubKey(FullPath+@"\"+Folder, true);
				BaseKey.Close();
				return true;
			}
			catch (Exception ex)
			{
				State = ex.Message;
				return false;
			}
		}

		/// <summary>
		/// 判断键值是否存在
		/// </summary>
		/// <param name="subKeyName">键名</param>
		public static bool IsRegistryKeyExist(string FullPath,string subKeyName)
		{
			try
			{
				RegistryKey rk = BaseKey.OpenSubKey(FullPath);
				var names = rk.GetValueNames();
				rk.Close();
				BaseKey.Close();
				return names.ToList().Exists(u => u == subKeyName);
			}
			catch (Exception ex)
			{
				State = ex.Message;
				return false;
			}
		}
       
        /// <summary>
        /// 创建或修改一个注册表键
        /// </summary>
        /// <param name="FullPath">完整路径</param>
        /// <param name="Key">键名</param>
        /// <param name="Value">键值</param>
        /// <param name="registryValue">值类型</param>
        public static bool CreateOrSetRegistryKey(string FullPath, string Key, Object Value, RegistryValueKind registryValue)
		{
			try
			{
				// The path must already exist, because OpenSubKey does not create it. It is opened
				// writable so that SetValue can create or overwrite the named value with the given
				// kind.
				RegistryKey rk = BaseKey.OpenSubKey(FullPath, true);
				rk.SetValue(Key, Value, registryValue);
				rk.Close();
				BaseKey.Close();
				return true;
			}
			catch (Exception ex)
			{
				State = ex.Message;
				return false;
			}
		}

		/// <summary>
		/// 获取一个完整注册表键对应的值
		/// </summary>
		/// <param name="FullPath">完整路径</param>
		public static Object GetRegistryKeyValue(string FullPath ,string Key)
		{
			try
			{
				RegistryKey rk = BaseKey.OpenSubKey(FullPath);
				// A missing value returns null just as a failure does, and only the failure case
				// updates State.
				Object key = rk.GetValue(Key);
				rk.Close();
				return key;
			}
			catch (Exception ex)
			{
				State = ex.Message;
				return null;
			}
		}

        /// <summary>
        /// 删除注册表键
        /// </summary>
        public static bool DelRegistryKey(string FullPath,string Key)
		{
			try
			{
				RegistryKey rk = BaseKey.OpenSubKey(FullPath, true);
				// DeleteValue throws when the name does not exist, so deleting an absent value
				// returns false.
				rk.DeleteValue(Key);
				rk.Close();
				return true;
			}
			catch (Exception ex)
			{
				State = ex.Message;
				return false;
			}
		}
	}
}
