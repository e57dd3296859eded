/*
 * The top-level JSON reply; Form1 reads only data's list and total.
 */
namespace Cylerel.MessageNotify.Models
{	
	public class MessageNotifyModel
	{

		
		public int code { get;set; } 
		
		public string msg { get;set; } 
		
		public Data data { get;set; } 
	}
}
