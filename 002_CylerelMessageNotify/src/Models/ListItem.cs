/*
 * Holds one message from the reply list, filled by JavaScriptSerializer through property names
 * that must match the JSON keys. Form1 builds its summary item by setting only type, title and
 * msg, and passes each item whole to a MessageNotify window.
 */
using System.Collections.Generic;

namespace Cylerel.MessageNotify.Models
{
    public class ListItem
    {
        public string id { get; set; }
        public int type { get; set; }
        public string title { get; set; }
        public string msg { get; set; }
        public string data { get; set; }
        public CreateUser createUser { get; set; }
        public string createId { get; set; }
        public string createTime { get; set; }
        public int status { get; set; }
        public int penetrate { get; set; }
        public string route { get; set; }
        public string moduleCode { get; set; }
        public int isAll { get; set; }
        public List<MsgUserVo> msgUserVos { get; set; }
        public string specialId { get; set; }
        public string optimizeId { get; set; }
    }
}
