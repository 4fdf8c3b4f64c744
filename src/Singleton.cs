/// <summary>
/// One lazily created instance of a plain class.
/// </summary>
public class Singleton<T> where T : new()
{
	static T _instance;
	static bool made;

	public static T Instance
	{
		get
		{
			if (!made)
			{
				_instance = new T();
				made = true;
			}
			return _instance;
		}
	}
}
