/*
 * Code-behind for a user control that only builds its XAML, plus a static holder of four
 * process-wide string settings that any code in the assembly can read or set.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cylerel.KsbbUpdataLoad
{
    /// <summary>
    /// LoadingControl.xaml 的交互逻辑
    /// </summary>
    public partial class LoadingControl : UserControl
    {
        public LoadingControl()
        {
            InitializeComponent();
        }
    }

    internal static class IniInformation
    {
        internal static string appname { get; set; }
        internal static string appLocalVersion { get; set; }
        internal static string applastVersion { get; set; }
        internal static string updataUrl { get; set; }
    }
}
