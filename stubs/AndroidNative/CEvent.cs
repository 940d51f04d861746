// Stand-in for the Android Native plugin's event type (UnionAssets.FLE; the plugin is not on this machine):
// an event carries its name and the data the dispatcher sent with it.
namespace UnionAssets.FLE
{
	public delegate void CEventHandler(CEvent e);

	public class CEvent
	{
		public string name;
		public object data;

		public CEvent(string name, object data)
		{
			this.name = name;
			this.data = data;
		}
	}
}
