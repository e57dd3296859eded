using System.Drawing;

namespace Install_Setup.Properties
{
    /// <summary>
    /// 引导页图片资源，内嵌为 Install_Setup.Resources.{名称}.png；每次读取返回新的位图
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap WordLine => Load("WordLine");

        internal static Bitmap WPSLine => Load("WPSLine");

        private static Bitmap Load(string name)
        {
            // GDI+ reads the stream for the bitmap's lifetime, so it stays open.
            return new Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("Install_Setup.Resources." + name + ".png"));
        }
    }
}
