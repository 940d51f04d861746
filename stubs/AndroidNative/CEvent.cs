// Stand-in for the Android Native plugin's event type (UnionAssets.FLE; the plugin is not on this machine):
// an event carries the data the dispatcher sent with it.
namespace UnionAssets.FLE
{
	public delegate void CEventHandler(CEvent e);

	public class CEvent
	{
		public object data;

		public CEvent(object data)
		{
			this.data = data;
		}
	}
}
