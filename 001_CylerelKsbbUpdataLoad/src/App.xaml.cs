using System.Windows;

namespace Cylerel.KsbbUpdataLoad
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        public App()
        {
            // Registered in the constructor so embedded assemblies can resolve before any window
            // or XAML first needs them.
            LoadDll.LoadResourceDll();
        }
    }
}
