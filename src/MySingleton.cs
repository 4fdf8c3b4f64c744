using UnityEngine;

/// <summary>
/// Scene singleton found on first use, so subclasses keep their own Awake.
/// </summary>
public class MySingleton<T> : MonoBehaviour where T : MySingleton<T>
{
	static T _instance;

	public static T Instance
	{
		get
		{
			// A destroyed instance from an earlier scene compares equal to null.
			if (_instance == null)
			{
				_instance = Object.FindObjectOfType<T>();
			}
			return _instance;
		}
	}
}
