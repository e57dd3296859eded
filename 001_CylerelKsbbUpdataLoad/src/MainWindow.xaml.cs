/*
 * Decides at start-up whether to update. It reads the app name, local version and update path from
 * Config.ini and fetches the server's latest version as JSON. It then either downloads and starts
 * the update package or starts the installed app. Failures are only logged, and the window closes
 * in every case.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Windows;

namespace Cylerel.KsbbUpdataLoad
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            // Runs on a pool thread so the blocking downloads leave the window responsive.
            Task.Run(() => Update());
        }

        /// <summary>
        /// 检查更新：版本不同则下载并启动更新包，否则启动应用
        /// </summary>
        private void Update()
        {
            try
            {
                string dir = AppDomain.CurrentDomain.BaseDirectory;
                IniHelper.iniPath = dir + "Config.ini";
                IniInformation.appname = IniHelper.GetIniValue("VERSION", "appname");
                IniInformation.appLocalVersion = IniHelper.GetIniValue("VERSION", "appLocalVersion");
                IniInformation.updataUrl = IniHelper.GetIniValue("VERSION", "updataUrl");
                Tool.GetApplicationUrlByCode();

                using (WebClient client = new WebClient())
                {
                    byte[] bytes = client.DownloadData(Tool.JavaUrl + IniInformation.updataUrl);
                    SystemUpload upload = Newtonsoft.Json.JsonConvert.DeserializeObject<SystemUpload>(Encoding.UTF8.GetString(bytes));
                    IniInformation.applastVersion = upload.data.version;
                    err.log(Tool.GetMachineCodeALL() + "||" + IniInformation.appLocalVersion + "||" + IniInformation.applastVersion);

                    // Both conditions are needed: local 1.0 with latest 1.1 but an empty updateUrl
                    // still starts the installed app.
                    if (IniInformation.applastVersion != IniInformation.appLocalVersion && !string.IsNullOrEmpty(upload.data.updateUrl))
                    {
                        string file = dir + Path.GetFileName(new Uri(upload.data.updateUrl).LocalPath);
                        client.DownloadFile(upload.data.updateUrl, file);
                        Process.Start(file);
                    }
                    else
                    {
                        Process.Start(dir + IniInformation.appname);
                    }
                }
            }
            catch (Exception ex)
            {
                err.log(ex);
            }
            // Update runs off the UI thread, so Close goes through the Dispatcher; it runs after a
            // success or a logged failure alike.
            Dispatcher.Invoke(Close);
        }
    }
}
