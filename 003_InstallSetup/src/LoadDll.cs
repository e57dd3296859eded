/*
 * Lets the program load referenced assemblies that are embedded as manifest resources. Once
 * LoadResourceDll registers the handler, every assembly lookup that fails calls
 * CurrentDomain_AssemblyResolve. That method reads the matching resource into memory and loads the
 * assembly from those bytes.
 */
using System;
using System.IO;
using System.Reflection;

namespace Install_Setup
{
    class LoadDll
    {
        /// <summary>
        /// 加载dll内置
        /// </summary>
        public static void LoadResourceDll()
        {
            //注册程序集解析事件
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
        }
        private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            var name = new AssemblyName(args.Name).Name;
            //注意这里是你Dll的命名空间，根据你的实际情况进行修改
            var path = "Install_Setup.DLL." + name + ".dll";
            // A request for an assembly named Foo looks for the resource
            // Install_Setup.DLL.Foo.dll. If there is no match, the handler returns null and the
            // original load failure stands.
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(path))
            {
                if (stream == null)
                {
                    return null;//加载失败
                }
                byte[] assemblyData = new byte[stream.Length];
                stream.Read(assemblyData, 0, assemblyData.Length);
                return Assembly.Load(assemblyData);//加载dll进来
            }
        }
    }
}
