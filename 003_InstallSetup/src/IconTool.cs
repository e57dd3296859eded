using System;
using System.Drawing;
using System.IO;

namespace Install_Setup
{
    /// <summary>
    /// 位图转图标
    /// </summary>
    internal static class IconTool
    {
        /// <summary>
        /// 将位图保存为 .ico 文件：一幅32位图像，超过256像素时等比缩小
        /// </summary>
        internal static void SaveToIcon(Bitmap bitmap, string path)
        {
            double scale = Math.Min(1.0, 256.0 / Math.Max(bitmap.Width, bitmap.Height));
            using (Bitmap image = new Bitmap(bitmap, Math.Max(1, (int)(bitmap.Width * scale)), Math.Max(1, (int)(bitmap.Height * scale))))
            using (BinaryWriter writer = new BinaryWriter(File.Create(path)))
            {
                int width = image.Width, height = image.Height;
                int maskSize = (width + 31) / 32 * 4 * height;
                int imageSize = width * height * 4 + maskSize;
                // ICONDIR: reserved, type 1 (icon), one image
                writer.Write((short)0);
                writer.Write((short)1);
                writer.Write((short)1);
                // ICONDIRENTRY: 256 is written as 0
                writer.Write((byte)(width % 256));
                writer.Write((byte)(height % 256));
                writer.Write((short)0);
                writer.Write((short)1);
                writer.Write((short)32);
                writer.Write(40 + imageSize);
                writer.Write(6 + 16);
                // BITMAPINFOHEADER: the height counts the colour rows and the mask rows
                writer.Write(40);
                writer.Write(width);
                writer.Write(height * 2);
                writer.Write((short)1);
                writer.Write((short)32);
                writer.Write(0);
                writer.Write(imageSize);
                writer.Write(new byte[16]);
                // BGRA rows from the bottom up, then an all-clear AND mask (the alpha decides)
                for (int y = height - 1; y >= 0; y--)
                {
                    for (int x = 0; x < width; x++)
                    {
                        writer.Write(image.GetPixel(x, y).ToArgb());
                    }
                }
                writer.Write(new byte[maskSize]);
            }
        }
    }
}
