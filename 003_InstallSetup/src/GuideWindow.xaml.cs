/*
 * Guide window that steps through four pages, one per click of the main button, tracked by
 * PageIndex. Each step shows or hides named image elements and sets properties on the MyViewModel
 * that serves as the window's DataContext. Pages two and three draw two menu labels onto a
 * resource bitmap with GDI+, sized by the screen DPI factor, then convert it to a frozen
 * BitmapImage for WPF. The last step may open a PDF, then looks up Word and then WPS under the App
 * Paths registry keys to open a template document, and exits the process. Closing or skipping
 * exits at any page.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Media.Imaging;
using System.Windows;
using System.Windows.Forms;

using Microsoft.Win32;
using System.Windows.Input;

namespace Install_Setup
{
    /// <summary>
    /// GuideWindow.xaml 的交互逻辑
    /// </summary>
    public partial class GuideWindow : Window
    {
        /// <summary>
        /// Stores the install path for the last page and reads the app name and company from
        /// Config.xml. It fills the view model before assigning it as DataContext, so the first
        /// bindings already see the welcome text and the first button label.
        /// </summary>
        public GuideWindow(string InstallPath)
        {
            InitializeComponent();

            _InstallPath = InstallPath;
            com = XMLhelper.GetXMLInformation("Config.xml", "com");
            // installappname also decides the label texts drawn on pages two and three and whether
            // the PDF opens on the last page.
            installappname = XMLhelper.GetXMLInformation("Config.xml", "appname");
            viewModel.Name = "欢迎使用  "+ installappname;
            viewModel.BtnText = "开始";
            // The year comes from DateTime.Now when the window is built, not from Config.xml.
            viewModel.Company = "Copyright ©" + DateTime.Now.ToString("yyyy") + " " + com;
            // The logo is looked for in the application base directory, next to the executable,
            // not under the install path.
            viewModel.LogoVariable = AppDomain.CurrentDomain.BaseDirectory + "\\logo.png";

            this.DataContext = viewModel;
        }

        /// <summary>
        /// Field initializers run before the constructor body, so the view model already exists
        /// when the constructor fills it.
        /// </summary>
        MyViewModel viewModel = new MyViewModel();

        private void Window_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // DragMove throws InvalidOperationException unless the left button is down, so this
            // check keeps other buttons from reaching it.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                this.DragMove();
            }
        }

        string installappname = string.Empty;
        private string com = string.Empty;
        private void Button_Close_Click(object sender, RoutedEventArgs e)
        {
            // Environment.Exit ends the whole process, not just this window.
            System.Environment.Exit(0);
        }

        /// <summary>
        /// Starts at 1. Cases 1 to 3 each add one, so clicks walk pages 1, 2, 3 and 4. Case 4 and
        /// any other value end the process.
        /// </summary>
        int PageIndex = 1;
        private string _InstallPath = string.Empty;
        private Bitmap image;
        private void ButtonMain_Click(object sender, RoutedEventArgs e)
        {
            switch (PageIndex)
            {
                case 1:
                    // Page one to two: replaces the logo with the separate Word and WPS pictures
                    // and shows the guide text area.
                    logoImage.Visibility = Visibility.Hidden;
                    WpsImage.Visibility = Visibility.Visible;
                    WordImage.Visibility = Visibility.Visible;
                    guide.Visibility = Visibility.Visible;
                    viewModel.GuideText = "打开电脑的Word或者WPS";
                    viewModel.Name = installappname + "  使用引导";

                    viewModel.BtnText = "下一步";
                    PageIndex++;
                    break;
                case 2:
                    // Page two to three: hides the separate pictures and shows the combined Word
                    // picture, its arrow and the drawn label strip.
                    WpsImage.Visibility = Visibility.Hidden;
                    WordImage.Visibility = Visibility.Hidden;

                    viewModel.GuideText = $"切换到\"{(installappname == "jalnoria"? "快书编标" : installappname)}\"菜单";

                    viewModel.WordWpsImage = "/GuidePng/Word.png";
                    WpsWordImage.Visibility = Visibility.Visible;
                    arrowWord.Visibility = Visibility.Visible;
                    image = Properties.Resources.WordLine;
                    // The label text shown depends on installappname: "jalnoria" is drawn as
                    // "快书编标", and the second label is "快书工具" only when installappname is exactly
                    // "快书编标". Text is drawn into the shared resource bitmap in place, so the
                    // returned image is the same object.
                    image = DrawTextOnImage(image, installappname == "jalnoria" ? "快书编标" : installappname, installappname == "快书编标" ? "快书工具" : "编标工具",  680, 1, 780, 1);
                    // The GDI+ bitmap is turned into a BitmapImage so WPF can display it. The line
                    // element made visible here stays visible on the next page.
                    viewModel.LineImage = BitmapToBitmapImage(image);
                    line.Visibility = Visibility.Visible;
                    
                    PageIndex++;
                    break;
                case 3:
                    viewModel.WordWpsImage = "/GuidePng/WPS.png";
                    arrowWord.Visibility = Visibility.Hidden;
                    arrowWps.Visibility = Visibility.Visible;
                    image = Properties.Resources.WPSLine;
                    // Same labels as page two, each moved 280 pixels right (680 to 960 and 780 to
                    // 1060). The second label still starts 100 pixels after the first, on row 1.
                    image = DrawTextOnImage(image, installappname == "jalnoria" ? "快书编标" : installappname, installappname == "快书编标" ? "快书工具" : "编标工具", 960, 1, 1060, 1);
                    viewModel.LineImage = BitmapToBitmapImage(image);
                    // Only the button text changes here; the guide text set on the previous page
                    // stays.
                    viewModel.BtnText = "完成";
                    PageIndex++;
                    break;
                case 4:
                    // The PDF opens only when the app name is exactly 快书编标 and the file exists
                    // under the install path. It is started by file name, separately from the
                    // editor launched below.
                    if (installappname == "快书编标" && File.Exists(_InstallPath + "\\产品介绍.pdf"))
                    {
                        ProcessStartInfo startInfo = new ProcessStartInfo
                        {
                            FileName = _InstallPath + "\\产品介绍.pdf"
                        };
                        Process process = new Process
                        {
                            StartInfo = startInfo
                        };
                        process.Start();
                    }

                    // Four lookups in fixed order: Word under LocalMachine, Word under
                    // CurrentUser, WPS under LocalMachine, WPS under CurrentUser. The first hit
                    // launches the template and exits, so Word wins over WPS and the machine-wide
                    // entry over the per-user one.
                    if (File.Exists(_InstallPath + "\\xTemplate\\NewFile.docx"))
                    {
                        // BaseKey is reassigned before each check so that each existence test uses
                        // the same hive as the OpenSubKey call after it.
                        RegKey.BaseKey = Registry.LocalMachine;
                        if (RegKey.IsRegistryFolderExist(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\","Winword.exe"))
                        {
                            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\Winword.exe"))
                            {
                                if (key != null)
                                {
                                    // The key's default value holds the executable path; the
                                    // document path is quoted, so an install path containing
                                    // spaces arrives as one argument.
                                    System.Diagnostics.Process.Start(key.GetValue("").ToString(), "\"" + _InstallPath + "\\xTemplate\\NewFile.docx\"");
                                    // Exiting right after the launch stops the later lookups from
                                    // opening the template a second time.
                                    Environment.Exit(0);
                                }
                            }
                        }

                        RegKey.BaseKey = Registry.CurrentUser;
                        if (RegKey.IsRegistryFolderExist(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\", "Winword.exe"))
                        {
                            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\Winword.exe"))
                            {
                                if (key != null)
                                {
                                    System.Diagnostics.Process.Start(key.GetValue("").ToString(), "\"" + _InstallPath + "\\xTemplate\\NewFile.docx\"");
                                    Environment.Exit(0);
                                }
                            }
                        }

                        RegKey.BaseKey = Registry.LocalMachine;
                        if (RegKey.IsRegistryFolderExist(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\", "wps.exe"))
                        {
                            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\wps.exe"))
                            {
                                if (key != null)
                                {
                                    System.Diagnostics.Process.Start(key.GetValue("").ToString(), "\"" + _InstallPath + "\\xTemplate\\NewFile.docx\"");
                                    Environment.Exit(0);
                                }
                            }
                        }

                        RegKey.BaseKey = Registry.CurrentUser;
                        if (RegKey.IsRegistryFolderExist(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\", "wps.exe"))
                        {
                            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\wps.exe"))
                            {
                                if (key != null)
                                {
                                    System.Diagnostics.Process.Start(key.GetValue("").ToString(), "\"" + _InstallPath + "\\xTemplate\\NewFile.docx\"");
                                    Environment.Exit(0);
                                }
                            }
                        }
                    }
                    // Reached when the template file is missing or no editor entry was found; the
                    // process ends without opening anything more.
                    Environment.Exit(0);
                    break;
                default:
                    // Case 4 always exits, so this branch covers only values that this method
                    // never sets.
                    Environment.Exit(0);
                    break;
            }
        }

        private void skip_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Lets the user leave the guide from any page, with the same process exit as the close
            // button.
            Environment.Exit(0);
        }
        // 自定义的方法，将 System.Drawing.Bitmap 转换为 WPF 使用的 BitmapImage
        private BitmapImage BitmapToBitmapImage(Bitmap bitmap)
        {
            // Encodes the GDI+ bitmap into memory and decodes it as a WPF image. This keeps the
            // WPF image separate from the bitmap that is drawn on.
            BitmapImage bitmapImage = new BitmapImage();

            using (MemoryStream memory = new MemoryStream())
            {
                // Saving with RawFormat keeps the encoding the bitmap was loaded with.
                bitmap.Save(memory, bitmap.RawFormat);
                bitmapImage.BeginInit();
                bitmapImage.StreamSource = memory;
                // OnLoad makes EndInit read the whole stream at once, so the stream can be
                // disposed when the using block ends. Freeze then lets the image be used from
                // other threads.
                bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                bitmapImage.EndInit();
                bitmapImage.Freeze(); // 使 BitmapImage 成为不可变对象，可以提高性能
            }

            return bitmapImage;
        }

        /// <summary>
        /// Reads the horizontal DPI of the screen through a Graphics for the null window handle and
        /// divides by 96. For example, 144 DPI gives 1.5 and 120 DPI gives 1.25.
        /// </summary>
        private static double GetScreenScalingFactor()
        {
            // 获取屏幕的逻辑 DPI（每英寸点数）
            double dpiX;

            using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
            {
                dpiX = g.DpiX;
            }

            // 计算缩放比例
            return dpiX / 96.0;  // 96 是标准的 DPI
        }

        public Bitmap DrawTextOnImage(Bitmap bitmap, string text1, string text2,int x1, int y1, int x2, int y2)
        {
            // Draws directly into the bitmap passed in and returns that same object; no copy is
            // made.
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                // 设置字体
                Font font = new Font("Microsoft YaHei", (float)(14 / scale), System.Drawing.FontStyle.Bold);
                // 设置文本颜色
                Brush brush = Brushes.Black;

                // 在图像上绘制文本
                graphics.DrawString(text1, font, brush, x1, y1);
                // Both strings use the same font and brush; the coordinates are pixel positions in
                // the bitmap, measured from the top-left corner.
                graphics.DrawString(text2, font, brush, x2, y2);
            }

            return bitmap;
        }
        /// <summary>
        /// Computed once per window as a field initializer, so DrawTextOnImage always has it before
        /// any click.
        /// </summary>
        double scale = GetScreenScalingFactor();
        private string PublicResourceFileName = "Install_Setup.Resources";
    }
}
