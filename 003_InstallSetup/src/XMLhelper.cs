/*
 * Builds and reads an XML configuration whose UserConfig root holds an image/data element with a
 * Base64 PNG and an Information element with one child per setting. GenerateXMLFile writes the
 * full layout and pictext writes only the image part. GetXMLlogo extracts the image to files, and
 * GetXMLInformation returns one setting's text. Relative names such as Config.xml resolve against
 * the process's current directory.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using System;

namespace Install_Setup
{
    class XMLhelper
    {
        /// <summary>
        /// 获取程序启动图片 
        /// </summary>
        public static string GetXMLlogo()
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load("Config.xml");
                // Expects the UserConfig/image/data layout that the writers below produce. A
                // missing node or bad Base64 throws and lands in the catch.
                byte[] bytes = Convert.FromBase64String(xmlDoc.DocumentElement.SelectSingleNode("image").SelectSingleNode("data").InnerText);
                Bitmap bitmap = new Bitmap(new MemoryStream(bytes));
                string path = AppDomain.CurrentDomain.BaseDirectory;
                bitmap.Save(path + @"\logo.png", ImageFormat.Png);
                // Saves the decoded picture as logo.png in the base directory. It then passes a
                // GDI bitmap copy of the picture, together with a logo.ico path, to
                // IconTool.SaveToIcon.
                IconTool.SaveToIcon(Bitmap.FromHbitmap(bitmap.GetHbitmap()), path + @"\logo.ico");

                return path + @"\logo.png";
            }
            catch (Exception)
            {
                MessageBox.Show("配置文件出错，请检查配置文件是否正确！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // On any failure an error box is shown and the literal text false is returned
                // instead of a path, so callers must check for that string.
                return "false";
            }
        }


        /// <summary>
        /// 创建 程序启动图片
        /// </summary>
        public static void pictext()
        {
            // Reads one image from a fixed absolute path and overwrites Config.xml with a document
            // that has only the image part and no Information element.
            Image image = Image.FromFile(@"D:\Code\Install_Setup\ksbb.png");
            MemoryStream ms = new MemoryStream();
            image.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
            string arr = Convert.ToBase64String(ms.GetBuffer());//数组转换成字符串

            //创建XML文档，创建image节点，创建data节点，添加字符串
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.CreateElement("UserConfig"));
            XmlElement xmlimage = doc.CreateElement("image");
            doc.DocumentElement.AppendChild(xmlimage);
            XmlElement data = doc.CreateElement("data");
            data.InnerText = arr;
            xmlimage.AppendChild(data);
            doc.Save("Config.xml");
        }




        /// <summary>
        /// 设置创建xml文件以及创建节点和设置属性
        /// </summary>
        public static bool GenerateXMLFile(string xmlFilePath, string logoPath, string ver, string slogen, string name, string url, string com, string serID,string masking,string appname)
        {
            try
            {
                //通过CreateDocument方法创建一个XmlDocument类的实例------创建xml文件
                XmlDocument xmlDoc = new XmlDocument();
                //通过它的CreateElement(string tagName)方法创建一个Xml元素。----创建节点
                XmlElement xmlElem = xmlDoc.CreateElement("UserConfig");
                //通过XMLDocument的AppendChild方法来确立父子关系,只有建立关系后节点才生效
                xmlDoc.AppendChild(xmlElem);
                //-------在UserConfig中加入image节点，并将启动图片进行一个64字符串转换加入到一个节点中
                XmlElement xmlimage = xmlDoc.CreateElement("image");
                xmlElem.AppendChild(xmlimage);

                XmlElement dataimage = xmlDoc.CreateElement("data");

                Image image = Image.FromFile(logoPath);

                MemoryStream ms = new MemoryStream();
                image.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                image.Dispose();
                // The image is re-encoded as PNG whatever its source format, then stored as Base64
                // text in the data element.
                string arr = Convert.ToBase64String(ms.GetBuffer());

                dataimage.InnerText = arr;
                xmlimage.AppendChild(dataimage);

                //创建Infomation节点并插入用户输入的相关信息
                XmlElement xmlinf = xmlDoc.CreateElement("Information");
                // Children are appended in the order ver, slogen, name, com, url, serID, masking,
                // appname. GetXMLInformation looks them up by name, so the order does not affect
                // reading.
                xmlElem.AppendChild(xmlinf);
                //<UserConfig><Information>
                //创建Infomation子类说
                var verElement = xmlDoc.CreateElement("ver");
                verElement.InnerText = ver;
                xmlinf.AppendChild(verElement);

                var slogenElement = xmlDoc.CreateElement("slogen");
                slogenElement.InnerText = slogen;
                xmlinf.AppendChild(slogenElement);

                var nameElement = xmlDoc.CreateElement("name");
                nameElement.InnerText = name;
                xmlinf.AppendChild(nameElement);

                var comElement = xmlDoc.CreateElement("com");
                comElement.InnerText = com;
                xmlinf.AppendChild(comElement);

                var urlElement = xmlDoc.CreateElement("url");
                urlElement.InnerText = url;
                xmlinf.AppendChild(urlElement);

                var serIDElement = xmlDoc.CreateElement("serID");
                // serID is stored as DES Base64 ciphertext. If the encryption fails, the element
                // holds an empty string.
                serIDElement.InnerText = IniHelper.DESEncryption(serID, "KEY_HERE", "IV__HERE");
                xmlinf.AppendChild(serIDElement);

                var maskingElement = xmlDoc.CreateElement("masking");
                maskingElement.InnerText = masking;
                xmlinf.AppendChild(maskingElement);
                var appnameElement = xmlDoc.CreateElement("appname");
                appnameElement.InnerText = appname;
                xmlinf.AppendChild(appnameElement);

                //调用Save()方法
                xmlDoc.Save(xmlFilePath);
                return true;
            }
            catch (Exception e)
            {
                // Any failure, such as an unreadable logo file or an unwritable target, is printed
                // to the console and reported as false.
                Console.WriteLine(e.ToString());
                return false;
            }
        }

        /// <summary>
        /// 获取xml中的节点的文本信息
        /// </summary>
        public static string GetXMLInformation(string xmlFilePath, string Key)
        {

            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                // XMLDocument的Load方法来加载XML文件
                xmlDoc.Load(xmlFilePath);

                // Key is evaluated as an XPath expression relative to Information, so plain
                // element names such as ver work. A missing file, root or node throws and yields
                // null. The serID text comes back still encrypted.
                return xmlDoc.DocumentElement.SelectSingleNode("Information").SelectSingleNode(Key).InnerText;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
                return null;
            }
        }
    }
}
