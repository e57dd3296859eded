/*
 * Consent dialog whose DialogResult tells the caller whether installation may go ahead: the first
 * button sets true and the second sets false. Once the window handle exists, the icon is removed
 * through IconHelperx and the size is fixed to a share of the primary screen.
 */
using System;
using System.Windows;

namespace Install_Setup
{
    /// <summary>
    /// Statement.xaml 的交互逻辑
    /// </summary>
    public partial class Statement : Window
    {
        public Statement()
        {
            InitializeComponent();
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            IconHelperx.RemoveIcon(this);

            // Min and Max are set equal to the size, so the user cannot resize the window. For
            // example, a 1920 by 1080 screen gives 307.2 by 594.
            double screenWidth = SystemParameters.PrimaryScreenWidth;
            double screenHeight = SystemParameters.PrimaryScreenHeight;

            double windowWidth = screenWidth * 0.16;
            double windowHeight = screenHeight * 0.55;

            // 设置窗口的大小
            this.MaxHeight = windowHeight;
            this.MaxWidth = windowWidth;
            this.MinHeight = windowHeight;
            this.MinWidth = windowWidth;
            this.Width = windowWidth;
            this.Height = windowHeight;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;  // 点击"同意"按钮，返回可以安装
            this.Close();
        }
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            DialogResult = false;  // 点击"不同意"按钮，不能安装
            this.Close();
        }
    }
}
