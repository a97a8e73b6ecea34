using UnityEngine;

/// <summary>
/// The gem shop that the buy dialog of GUIGame opens. A pack of kolKristalovVPokupke gems is
/// bought from the app store; only a paid answer adds them.
/// </summary>
public class Magazin : MonoBehaviour
{
	public bool showEnabled;
	public int kolKristalovVPokupke=10;
	public Texture txPlashkaMagazin;
	public GUIStyle stButBuyGems;
	public GUIStyle stButCloseShop;
	public GUIStyle stLbMagazin;
	bool showNeKupleno;
	GUIGame guiGameController;
	Rect rectPlashka;
	Rect rectKolKristal;
	Rect rectButBuyGems;
	Rect rectNeKupleno;
	Rect rectButClose;
	/// <summary>
	/// Sizes are laid out for a 768-pixel-wide screen and scaled by this factor: on a 1536-wide
	/// screen it is 2, so the 544 by 514 plate becomes 1088 by 1028.
	/// </summary>
	float koefMashtab=Screen.width/768.0f;

	void Start()
	{
		guiGameController=GetComponent<GUIGame>();
		// The plate is centred: its left edge is half the screen width less half the scaled width
		// of 544.
		rectPlashka=new Rect(Screen.width*0.5f-272.0f*koefMashtab,Screen.height*0.5f-257.0f*koefMashtab,544.0f*koefMashtab,514.0f*koefMashtab);
		rectKolKristal=new Rect(rectPlashka.x,rectPlashka.y+60.0f*koefMashtab,rectPlashka.width,60.0f*koefMashtab);
		rectButBuyGems=new Rect(Screen.width*0.5f-stButBuyGems.normal.background.width*koefMashtab*0.5f,rectPlashka.y+150.0f*koefMashtab,stButBuyGems.normal.background.width*koefMashtab,stButBuyGems.normal.background.height*koefMashtab);
		rectNeKupleno=new Rect(rectPlashka.x,rectButBuyGems.y+rectButBuyGems.height+20.0f*koefMashtab,rectPlashka.width,60.0f*koefMashtab);
		rectButClose=new Rect(Screen.width*0.5f-stButCloseShop.normal.background.width*koefMashtab*0.5f,rectPlashka.y+rectPlashka.height-40.0f*koefMashtab-stButCloseShop.normal.background.height*koefMashtab,stButCloseShop.normal.background.width*koefMashtab,stButCloseShop.normal.background.height*koefMashtab);
	}

	void OnGUI()
	{
		if(showEnabled)
		{
			// Depth 0 draws the shop over GUIGame (depth 1), and its buttons take a touch first.
			GUI.depth=0;
			GUI.DrawTexture(rectPlashka,txPlashkaMagazin);
			GUI.Label(rectKolKristal,"GEMS: "+Load.LoadInt(GUIMenu.keyKolKristalov),stLbMagazin);
			if(GUI.Button(rectButBuyGems,string.Empty,stButBuyGems))
			{
				// The product id is "gems" plus the pack size, so the default of 10 asks for
				// "gems10".
				showNeKupleno=!AppStore.BuyProduct("gems"+kolKristalovVPokupke);
				if(!showNeKupleno)
				{
					// The saved total and the run's counter both grow, so the two stay equal.
					Save.SaveInt(GUIMenu.keyKolKristalov,Load.LoadInt(GUIMenu.keyKolKristalov)+kolKristalovVPokupke);
					guiGameController.tekKolKristalov+=kolKristalovVPokupke;
				}
			}
			if(showNeKupleno)
			{
				GUI.Label(rectNeKupleno,"The purchase was not made",stLbMagazin);
			}
			if(GUI.Button(rectButClose,string.Empty,stButCloseShop))
			{
				showEnabled=false;
				// Closing clears the unpaid note, so it does not show when the shop opens again.
				showNeKupleno=false;
			}
		}
	}
}
