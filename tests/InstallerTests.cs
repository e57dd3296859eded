/*
 * Each test gets a fresh temp folder holding a 48x32 PNG and a Config.xml made by GenerateXMLFile,
 * and Dispose deletes the folder again. The tests check that every field reads back with serID
 * stored encrypted. They also check that GetXMLlogo yields a PNG and an ICO of the logo's size,
 * and that RegKey finds only keys that exist under a temporary HKCU tree.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Install_Setup;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The installer's (003) parts that run without WPF: its Config.xml, the logo and icon made
    /// from it, and the registry lookup that finds Word or WPS.
    /// </summary>
    public class InstallerTests : IDisposable
    {
        /// <summary>
        /// The GUID keeps the folder apart from other runs; xUnit builds a new instance, and so a
        /// new folder, for each test.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "setup-" + Guid.NewGuid());
        readonly string config;

        public InstallerTests()
        {
            Directory.CreateDirectory(dir);
            string logo = Path.Combine(dir, "source-logo.png");
            using (var bitmap = new Bitmap(48, 32))
            {
                bitmap.Save(logo, ImageFormat.Png);
            }
            config = Path.Combine(dir, "Config.xml");
            // After the two paths, the values map in order to the fields read back below: ver,
            // slogen, name, url, com, serID, masking and appname.
            XMLhelper.GenerateXMLFile(config, logo, "2.1.0", "标语 one", "名称", "http://127.0.0.1:9/", "公司", "SER-42", "1", "应用名");
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        [Fact]
        public void ConfigFileReadsBackEveryFieldAndSealsSerId()
        {
            Assert.Equal("2.1.0", XMLhelper.GetXMLInformation(config, "ver"));
            Assert.Equal("标语 one", XMLhelper.GetXMLInformation(config, "slogen"));
            Assert.Equal("名称", XMLhelper.GetXMLInformation(config, "name"));
            Assert.Equal("公司", XMLhelper.GetXMLInformation(config, "com"));
            Assert.Equal("http://127.0.0.1:9/", XMLhelper.GetXMLInformation(config, "url"));
            Assert.Equal("1", XMLhelper.GetXMLInformation(config, "masking"));
            Assert.Equal("应用名", XMLhelper.GetXMLInformation(config, "appname"));

            string serID = XMLhelper.GetXMLInformation(config, "serID");
            Assert.NotEqual("SER-42", serID);
            // The stored serID differs from the plain text yet decrypts back to it with the same
            // key and IV.
            Assert.Equal("SER-42", IniHelper.DESDecrypt(serID, "KEY_HERE", "IV__HERE"));
            Assert.Null(XMLhelper.GetXMLInformation(config, "absent"));

            string unwritten = Path.Combine(dir, "Unwritten.xml");
            // A missing logo makes generation fail: it returns false and writes no file.
            Assert.False(XMLhelper.GenerateXMLFile(unwritten, Path.Combine(dir, "absent.png"), "2.1.0", "", "", "", "", "", "", ""));
            Assert.False(File.Exists(unwritten));
        }

        [Fact]
        public void LogoFromConfigIsWrittenAsPngAndLoadableIcon()
        {
            string current = Environment.CurrentDirectory;
            // GetXMLlogo takes no path, so the working directory is switched to the folder holding
            // Config.xml and restored in finally for the other tests.
            Environment.CurrentDirectory = dir;
            try
            {
                string png = XMLhelper.GetXMLlogo();

                using (var logo = new Bitmap(png))
                {
                    Assert.Equal(new Size(48, 32), logo.Size);
                }
                // The .ico beside the PNG must load and keep the logo's 48x32 size.
                using (var icon = new Icon(Path.ChangeExtension(png, ".ico")))
                {
                    Assert.Equal(new Size(48, 32), icon.Size);
                }
            }
            finally
            {
                Environment.CurrentDirectory = current;
            }
        }

        [Fact]
        public void RegistryFolderIsFoundOnlyWhereItExists()
        {
            string root = @"Software\Tests-" + Guid.NewGuid();
            Registry.CurrentUser.CreateSubKey(root + @"\App Paths\wps.exe").Close();
            try
            {
                // BaseKey is switched to HKCU so that creating the test tree needs no
                // administrator rights.
                RegKey.BaseKey = Registry.CurrentUser;
                Assert.True(RegKey.IsRegistryFolderExist(root + @"\App Paths\", "wps.exe"));
                Assert.False(RegKey.IsRegistryFolderExist(root + @"\App Paths\", "winword.exe"));
                Assert.False(RegKey.IsRegistryFolderExist(root + @"\Absent\", "wps.exe"));
                // A missing key gives null rather than an exception.
                Assert.Null(RegKey.GetRegistryKeyValue(root + @"\Absent\", ""));
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(root);
            }
        }
    }
}
