using UnityEngine;

/// <summary>
/// Reads what Save wrote. Nothing saved gives false, 0 and an empty list.
/// </summary>
public class Load
{
	public static bool LoadBool(string key)
	{
		return PlayerPrefs.GetInt(key)==1;
	}

	public static int LoadInt(string key)
	{
		return PlayerPrefs.GetInt(key);
	}

	public static string[] LoadStringArray(string key)
	{
		if(!PlayerPrefs.HasKey(key))
		{
			return new string[0];
		}
		return PlayerPrefs.GetString(key).Split('|');
	}
}
