using System.Collections.Generic;

namespace Cylerel.MessageNotify.Models
{
    /// <summary>
    /// The data field of the response: one page of notices and the count of all matches.
    /// </summary>
    public class Data
    {
        public List<ListItem> list { get; set; }
        public int total { get; set; }
    }
}
