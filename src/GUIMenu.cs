using UnityEngine;

/// <summary>
/// The menu scene: the keys of the saved game, the settings the run reads, and the Play button.
/// </summary>
public class GUIMenu : MonoBehaviour
{
	#region ключи сохранений
	public const string keyObuchenie="keyObuchenie";
	public const string keyMaxMonet="keyMaxMonet";
	public const string keyMaxRast="keyMaxRast";
	public const string keyKolKristalov="keyKolKristalov";
	public const string keyShowInstruction="keyShowInstruction";
	public const string keySoundEnabled="keySoundEnabled";
	public const string keySkinsMaker="keySkinsMaker";
	public const string keyArrNameSkin="keyArrNameSkin";
	#endregion
	public static bool soundEnabled;
	public static bool activeSkinsMaker;
	//номер скина игрока в сохраненном списке
	public static int nomTextForPeople=0;
	public GUIStyle stButPlay;
	Rect rectButPlay;
	float koefMashtab=Screen.width/768.0f;

	void Start()
	{
		// On the first launch nothing is saved yet: sound, tutorial and rules screen start on, and
		// the only skin is the miner.
		if(!PlayerPrefs.HasKey(keySoundEnabled))
		{
			Save.SaveBool(keySoundEnabled,true);
			Save.SaveBool(keyObuchenie,true);
			Save.SaveBool(keyShowInstruction,true);
			Save.SaveStringArray(keyArrNameSkin,new string[]{"miner"});
		}
		soundEnabled=Load.LoadBool(keySoundEnabled);
		activeSkinsMaker=Load.LoadBool(keySkinsMaker);
		rectButPlay=new Rect(Screen.width*0.5f-stButPlay.normal.background.width*koefMashtab*0.5f,Screen.height*0.5f-stButPlay.normal.background.height*koefMashtab*0.5f,stButPlay.normal.background.width*koefMashtab,stButPlay.normal.background.height*koefMashtab);
	}

	void OnGUI()
	{
		if(GUI.Button(rectButPlay,string.Empty,stButPlay))
		{
			Application.LoadLevel("Minerun");
		}
	}
}
