/*
 * Plain types that JSON replies are mapped onto; Tool deserializes a PublicModel and uses only
 * code, msg, data.frontBaseUrl and data.serverBaseurl from it. Property names must match the JSON
 * keys, or the value silently stays unset.
 */
namespace Cylerel.KsbbUpdataLoad
{
    public class PublicModel
    {
        public int code { get; set; }
        public Data data { get; set; }
        public string msg { get; set; }
    }

    internal class SystemUpload
    {
        public int code { get; set; }
        public string msg { get; set; }
        /// <summary>
        /// A public field, not a property, created non-null so data can be read even when the JSON
        /// omits it.
        /// </summary>
        public DataSys data = new DataSys();
    }

    public class DataSys
    {
        public string version { get; set; }
        public string fixInfo { get; set; }
        public string updateUrl { get; set; }        
    }
    public class FileSys
    {
        public string encodeFid { get; set; }
        public string fid { get; set; }
        public int type { get; set; }        
    }
    public class Data
    {
        public string demoServerBaseUrl { get; set; }
        public string frontBaseUrl { get; set; }
        public string serverBaseurl { get; set; }
        public string companyId { get; set; }
        public string deviceCode { get; set; }
        public string id { get; set; }
        public int debugMode { get; set; }
        
    }
}
