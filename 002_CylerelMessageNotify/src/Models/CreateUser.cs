/*
 * The creator's name and id, filled from JSON by matching property names.
 */
namespace Cylerel.MessageNotify.Models
{
    public class CreateUser
    {
        public string userName { get; set; }
        public string userId { get; set; }
    }
}
