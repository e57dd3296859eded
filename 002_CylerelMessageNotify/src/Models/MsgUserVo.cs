namespace Cylerel.MessageNotify.Models
{
    /// <summary>
    /// A receiver of a notice as sent by the service; none of its fields is read.
    /// </summary>
    public class MsgUserVo
    {
    }
}
