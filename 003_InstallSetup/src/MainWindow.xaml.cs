/*
 * Fills a bound view model from Config.xml with the logo, name, version, slogan, company and a
 * default folder under LocalAppData\Programs\<appname>, and handles the window's buttons.
 * Installing requires the statement dialog to be accepted. It then extracts payload.zip from the
 * program folder into the chosen folder on a pool thread, updating a percentage, and opens the
 * guide window on success.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace Install_Setup
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        MyViewModel viewModel = new MyViewModel();

        public MainWindow()
        {
            InitializeComponent();

            viewModel.LogoVariable = XMLhelper.GetXMLlogo();
            viewModel.Name = XMLhelper.GetXMLInformation("Config.xml", "name");
            viewModel.Ver = XMLhelper.GetXMLInformation("Config.xml", "ver");
            viewModel.Slogen = XMLhelper.GetXMLInformation("Config.xml", "slogen");
            viewModel.Company = "Copyright ©" + DateTime.Now.ToString("yyyy") + " " + XMLhelper.GetXMLInformation("Config.xml", "com");
            viewModel.LoadPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Programs", XMLhelper.GetXMLInformation("Config.xml", "appname"));
            viewModel.BtnText = "立即安装";

            this.DataContext = viewModel;
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                this.DragMove();
            }
        }

        private void Button_Close_Click(object sender, RoutedEventArgs e)
        {
            // Ends the whole process with code 0, not only this window.
            System.Environment.Exit(0);
        }

        private void Button_Browse_Click(object sender, RoutedEventArgs e)
        {
            using (var dialog = new System.Windows.Forms.FolderBrowserDialog { SelectedPath = viewModel.LoadPath })
            {
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    viewModel.LoadPath = dialog.SelectedPath;
                }
            }
        }

        /// <summary>
        /// 同意声明后，将安装程序旁的 payload.zip 逐项解压到安装目录，完成后打开使用引导
        /// </summary>
        private async void Button_Install_Click(object sender, RoutedEventArgs e)
        {
            // ShowDialog returns bool?, so a declined or dismissed statement (false or null)
            // aborts before anything changes.
            if (new Statement { Owner = this }.ShowDialog() != true)
            {
                return;
            }
            // Keeps a second click from starting an overlapping extraction; the button is enabled
            // again only on failure.
            install_btn.IsEnabled = false;
            // Read once here so the extraction and the guide window use the same folder, even if
            // the bound value changes meanwhile.
            string loadPath = viewModel.LoadPath;
            try
            {
                await Task.Run(() =>
                {
                    using (ZipArchive archive = ZipFile.OpenRead(AppDomain.CurrentDomain.BaseDirectory + "payload.zip"))
                    {
                        for (int i = 0; i < archive.Entries.Count; i++)
                        {
                            ZipArchiveEntry entry = archive.Entries[i];
                            string target = Path.Combine(loadPath, entry.FullName);
                            // Each entry's parent folder is created first, since a file can be
                            // listed before its folder; folder entries (empty Name) create only
                            // that folder.
                            Directory.CreateDirectory(Path.GetDirectoryName(target));
                            if (entry.Name != string.Empty)
                            {
                                // Overwrite is on, so files from an earlier install are replaced
                                // instead of failing.
                                entry.ExtractToFile(target, true);
                            }
                            // Integer percent after each entry: with 3 entries it shows 33%, 66%,
                            // then 100%.
                            viewModel.Baifen = (i + 1) * 100 / archive.Entries.Count + "%";
                        }
                    }
                });
            }
            catch (Exception ex)
            {
                Logger.log(ex);
                MessageBox.Show("安装失败：" + ex.Message, "错误", MessageBoxButton.OK, MessageBoxImage.Error);
                install_btn.IsEnabled = true;
                return;
            }
            new GuideWindow(loadPath).Show();
            this.Close();
        }
    }
}
