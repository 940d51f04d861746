// Stand-in for the Android Native plugin's SA_Singleton<T> (the plugin is not on this machine): each service class
// has one shared instance, made on first use.
public abstract class SA_Singleton<T> where T : class, new()
{
	static T _instance;

	public static T instance
	{
		get
		{
			if (_instance == null)
				_instance = new T();
			return _instance;
		}
	}
}
