using UnityEngine;

/// <summary>
/// Writes the saved game to PlayerPrefs. Bools are kept as 1 or 0, a string list as one string
/// joined with '|'.
/// </summary>
public class Save
{
	public static void SaveBool(string key,bool value)
	{
		PlayerPrefs.SetInt(key,value?1:0);
	}

	public static void SaveInt(string key,int value)
	{
		PlayerPrefs.SetInt(key,value);
	}

	public static void SaveStringArray(string key,string[] value)
	{
		PlayerPrefs.SetString(key,string.Join("|",value));
	}
}
