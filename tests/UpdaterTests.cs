/*
 * Checks that URLs sealed by DESEncryption decrypt back while other text decrypts to empty, and
 * that err.log puts records and exceptions into this month's files under Logs.
 */
using System;
using System.IO;
using Cylerel.KsbbUpdataLoad;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The updater's (001) parts that run without WPF or kernel32.
    /// </summary>
    public class UpdaterTests
    {
        [Fact]
        public void SerUrlMadeByDesEncryptionReadsBackAndOtherTextGivesEmpty()
        {
            string sealedUrl = IniHelper.DESEncryption("http://127.0.0.1:8080/device");

            Assert.NotEqual("http://127.0.0.1:8080/device", sealedUrl);
            Assert.Equal("http://127.0.0.1:8080/device", IniHelper.DESDecrypt(sealedUrl));
            // Input that is not valid ciphertext gives an empty string, not an exception.
            Assert.Equal(string.Empty, IniHelper.DESDecrypt("not a sealed value"));
        }

        [Fact]
        public void LogWritesRecordsAndErrorsToTheMonthsFiles()
        {
            string logs = AppDomain.CurrentDomain.BaseDirectory + @"Logs\";
            string mark = Guid.NewGuid().ToString();
            err.log("record " + mark);
            try
            {
                throw new InvalidOperationException("failure " + mark);
            }
            catch (Exception ex)
            {
                err.log(ex);
            }

            // The record is followed directly by "\r", so nothing is appended after the text.
            Assert.Contains("record " + mark + "\r", File.ReadAllText(logs + $"Record{DateTime.Now:yyyyMM}.txt"));
            // The exception entry names the full type of the throwing method's class.
            Assert.Contains(typeof(UpdaterTests).FullName + "第", File.ReadAllText(logs + $"{DateTime.Now:yyyyMM}err.txt"));
            Assert.Contains(" 错误: failure " + mark + "\r", File.ReadAllText(logs + $"{DateTime.Now:yyyyMM}err.txt"));
        }
    }
}
