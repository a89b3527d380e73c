// Stand-in for the JPush Unity plug-in's CustomEvent: an event named by its type.
namespace JPush
{
	public class CustomEvent
	{
		public string type { get; set; }

		public CustomEvent(string eventType)
		{
			type = eventType;
		}
	}
}
