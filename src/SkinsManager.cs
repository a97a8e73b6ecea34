using UnityEngine;

public class SkinsManager
{
	//текстура скина по имени
	public static Texture2D TextureForName(string name)
	{
		return (Texture2D)Resources.Load("Skins/"+name);
	}
}
