/*
 * Consent dialog with the same fixed size as Statement, but each button first disables the window,
 * applies the ClosedBrush opacity mask and runs ClosedStoryboard. DialogResult is set only when
 * that storyboard completes, so the caller waits for the fade before learning whether installation
 * may go ahead.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Install_Setup
{
    /// <summary>
    /// text.xaml 的交互逻辑
    /// </summary>
    public partial class text : Window
    {
        public text()
        {
            // The size is set before InitializeComponent, so any Width or Height given in the XAML
            // would override these values.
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

            InitializeComponent();
        }


        //点击同意按钮
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Disabling the window blocks a second click during the fade. A second click would add
            // another Completed handler and restart the storyboard.
            this.IsEnabled = false;
            scGrid.OpacityMask = this.Resources["ClosedBrush"] as LinearGradientBrush;//动画关闭
            var closeStoryboard = this.Resources["ClosedStoryboard"] as Storyboard;
            // DialogResult, which closes a window shown with ShowDialog, is set only after the
            // storyboard finishes, which gives the opacity mask its 0.5 second fade.
            closeStoryboard.Completed += (x, i) => { DialogResult = true; };  // 点击"同意"按钮，返回可以安装
            closeStoryboard.Begin();
        }

        //点击不同意按钮
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            this.IsEnabled = false;
            scGrid.OpacityMask = this.Resources["ClosedBrush"] as LinearGradientBrush;//动画关闭
            var closeStoryboard = this.Resources["ClosedStoryboard"] as Storyboard;
            // Both buttons share the same storyboard resource; whichever button is pressed first
            // decides the result, because the window is disabled at once.
            closeStoryboard.Completed += (x, i) => { DialogResult = false; };  // 点击"不同意"按钮，不能安装
            closeStoryboard.Begin();
        }
    }
}
