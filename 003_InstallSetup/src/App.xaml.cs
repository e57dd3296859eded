/*
 * Runs LoadDll.LoadResourceDll once, when the WPF application object is constructed.
 */
using System.Windows;

namespace Install_Setup
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App : Application
    {
        public App()
        {
            LoadDll.LoadResourceDll();
        }
    }
}
