/*
 * Draws the in-game IMGUI overlay for a running level and sends its button presses into the
 * player, bonus, tunnel and shop components that Start finds by tag. Start loads the saved crystal
 * count and the instructions flag, then computes every rectangle once from a 768-pixel-wide design
 * scaled by koefMashtab. OnGUI shows one window per frame, in this priority: buy confirmation,
 * revive, rules, game over, and otherwise the HUD with an optional pause window drawn over it.
 * animIndicator starts a 5-second countdown that ends in game over unless vostanovitLivePlayer
 * spends crystals first. FixedUpdate shows distance milestone captions through showNadpis.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
[RequireComponent(typeof (AudioSource))]
public class GUIGame : MonoBehaviour
{
	/// <summary>
	/// Reset to zero on each HUD pass and raised after each active bonus icon, so the next icon
	/// shifts right by otstupBonuse.
	/// </summary>
	int kolDeistvBonuse;
	/// <summary>
	/// Horizontal step between bonus icons, set in Start to 150 design pixels times koefMashtab.
	/// </summary>
	float otstupBonuse;
	//для индикатора
	public float animWidthIndicator;
	//колько крис нужно для покупки
	public int kolKristalovForBuy;
	//текущее кол кристалов
	public int tekKolKristalov;
	//время анимации шкалы
	Tweener actOtchetTime;
	/// <summary>
	/// Tween that raises the player's speed after a revive; kept so endRazgon can kill it.
	/// </summary>
	Tweener actionRazgon;
	//сообщение о том что активирован маркет
	public bool showMeassagActivMaker;
	#region всплывающие окна
	/// <summary>
	/// OnGUI tests these window flags as an else-if chain, so a set flag earlier in the chain hides
	/// every later one; pauseEnabled is only read inside the final HUD branch.
	/// </summary>
	public bool vostanovlenieEnabled;
	public bool podtverBuyEnabled;
	public bool rulesEnabled;
	public bool pauseEnabled;
	public bool gameOverEnabled;
	#endregion
	#region текстуры
	public Texture textHeart;
	public Texture textPlashkaScore;
	public Texture textShield;
	public Texture textSpeed;
	public Texture textMagnit;
	public Texture textPlashkaFon;
	public Texture textPlashakNizScore;
	public Texture textTitlePause;
	public Texture textTitleGameOver;
	public Texture textZatemnenie;
	public Texture textFonPause;
	public Texture textRules;
	public Texture txPlashkaVostan;
	public Texture txIndicatorBack;
	public Texture txIndicatorLine;
	public Texture txIndicatorRamka;
	public Texture txTitleRules;
	public Texture txKristal;
	public Texture txPlashkaPodtverBuy;
	#endregion
	#region rects
	/// <summary>
	/// All rectangles are computed once in Start, so a screen size change after Start is not
	/// reflected in the layout.
	/// </summary>
	Rect rectButProdolj;
	Rect rectButRestart;
	Rect rectButPause;
	Rect rectButExitToMenu;
	Rect rectScoreLabel;
	Rect rectFirstHeart;
	Rect rectPlashkaScore;
	Rect rectDistantionLabel;
	Rect rectFirstBonuse;
	Rect rectFirstTimer;
	Rect rectPlashkaFon;
	Rect rectPlashkaNizScore;
	Rect rectButSound;
	Rect rectTitlePause;
	Rect rectTitleGameOver;
	Rect rectFon;
	Rect rectMaxDistanLabel;
	Rect rectButGo;
	Rect rectNadpisDistan;
	Rect rectPlashkaVostan;
	Rect rectIndicator;
	Rect rectButpokupka;
	Rect rectTitleRules;
	Rect rectLbCost;
	Rect rectKristal;
	Rect rectKolKristal;
	Rect rectPlashkaPodtverBuy;
	Rect rectButBuyYes;
	Rect rectButBuyNo;
	Rect rectMessagMaker;
	#endregion
	#region stiles
	/// <summary>
	/// Start reads normal.background width and height from several of these styles to size buttons,
	/// so those styles need a background texture.
	/// </summary>
	public GUIStyle stButProdoljit;
	public GUIStyle stButRestart;
	public GUIStyle stButPause;
	public GUIStyle stButExit;
	public GUIStyle stScoreLabel;
	public GUIStyle stDistantionLabel;
	public GUIStyle stTimerLabel;
	public GUIStyle stButSound;
	public GUIStyle stMaxDistanLabel;
	public GUIStyle stButGo;
	public GUIStyle stLabelNadpisDistan;
	public GUIStyle stButBuy;
	public GUIStyle stLbCost;
	public GUIStyle stLbTekKolKristalov;
	public GUIStyle stButBuyYes;
	public GUIStyle stButBuyNo;
	#endregion
	/// <summary>
	/// Scale from the 768-pixel-wide design to the real screen; for example a 1536-pixel-wide
	/// screen gives 2.0, so a 544-pixel panel becomes 1088 pixels.
	/// </summary>
	float koefMashtab=Screen.width/768.0f;
	/// <summary>
	/// Filled in Start from the objects tagged Controller, ObjPlayer and Player.
	/// </summary>
	CreateAndAnimeTunel tunelContoller;
	vzaimodeistvieSBonuse vzaimodeistvieController;
	UpravleniePlayer upravlenieController;
	Magazin magazinController;
	//переменные дистанции
	string textNadpisDistan=string.Empty;
	bool showNadpisDistan;
	float timeNadpisDistan=2.0f;
	// Use this for initialization
	void Start ()
	{
		// The overwrite manager is allowed at Init and then enabled, so HOTween manages tweens
		// that target the same property, such as repeated speed tweens.
		HOTween.Init(false,false,true);
		HOTween.EnableOverwriteManager(true);
		// The AudioSource is guaranteed by RequireComponent; music is stopped at once when the
		// menu's static sound flag is off.
		if(!GUIMenu.soundEnabled)
		{
			GetComponent<AudioSource>().Stop();
		}
		// Crystals and the instructions flag come from saved keys shared with GUIMenu; the rules
		// window keeps showing on every level start until its Go button saves false.
		tekKolKristalov=Load.LoadInt(GUIMenu.keyKolKristalov);
		rulesEnabled=Load.LoadBool(GUIMenu.keyShowInstruction);
		// FindGameObjectWithTag returns null when no object carries the tag, so each tagged object
		// must exist in the scene before Start runs.
		GameObject objController=GameObject.FindGameObjectWithTag("Controller");
		tunelContoller=objController.GetComponent<CreateAndAnimeTunel>();
		magazinController=objController.GetComponent<Magazin>();
		GameObject objPlayer=GameObject.FindGameObjectWithTag("ObjPlayer");
		vzaimodeistvieController=objPlayer.GetComponent<vzaimodeistvieSBonuse>();
		GameObject plauer=GameObject.FindGameObjectWithTag("Player");
		upravlenieController=plauer.GetComponent<UpravleniePlayer>();


		// Full-screen backdrop in a 768 by 1366 design, centred vertically: at koefMashtab 1 on a
		// 1366-pixel-high screen, y is 683 - 683 = 0.
		rectFon=new Rect(0,Screen.height*0.5f-683f*koefMashtab,768*koefMashtab,1366*koefMashtab);

		// Confirmation panel is 544 by 514 design pixels, centred on screen; the No and Yes
		// buttons sit 85 and 306 pixels across and 356 down inside it.
		rectPlashkaPodtverBuy=new Rect(Screen.width*0.5f-(544.0f*koefMashtab)*0.5f,Screen.height*0.5f-514.0f*koefMashtab*0.5f,544.0f*koefMashtab,514.0f*koefMashtab);
		rectButBuyNo=new Rect(rectPlashkaPodtverBuy.x+85.0f*koefMashtab,rectPlashkaPodtverBuy.y+356*koefMashtab,stButBuyNo.normal.background.width*koefMashtab,stButBuyNo.normal.background.height*koefMashtab);
		rectButBuyYes=new Rect(rectPlashkaPodtverBuy.x+306f*koefMashtab,rectPlashkaPodtverBuy.y+356*koefMashtab,stButBuyYes.normal.background.width*koefMashtab,stButBuyYes.normal.background.height*koefMashtab);
		


		// Revive panel has the same size and centre as the confirmation panel; the indicator sits
		// 210, the buy button 270 and the cost label 395 design pixels below its top.
		rectPlashkaVostan=new Rect(Screen.width*0.5f-544.0f*koefMashtab*0.5f,Screen.height*0.5f-514.0f*koefMashtab*0.5f,544.0f*koefMashtab,514.0f*koefMashtab);
		rectIndicator=new Rect(Screen.width*0.5f-txIndicatorRamka.width*koefMashtab*0.5f,rectPlashkaVostan.y+210.0f*koefMashtab,txIndicatorRamka.width*koefMashtab,txIndicatorRamka.height*koefMashtab);
		rectButpokupka=new Rect(Screen.width*0.5f-stButBuy.normal.background.width*koefMashtab*0.5f,rectPlashkaVostan.y+270*koefMashtab,stButBuy.normal.background.width*koefMashtab,stButBuy.normal.background.height*koefMashtab);
		rectLbCost=new Rect(rectPlashkaVostan.x+190.0f*koefMashtab,rectPlashkaVostan.y+395.0f*koefMashtab,320.0f*koefMashtab,60.0f*koefMashtab);
		// Font sizes are scaled like the rectangles and rounded to whole points, so 30 at
		// koefMashtab 1.5 becomes 45.
		stLbCost.fontSize=Mathf.RoundToInt(30.0f*koefMashtab);
		stLbTekKolKristalov.fontSize=Mathf.RoundToInt(30.0f*koefMashtab);


		rectTitleRules=new Rect(Screen.width*0.5f-txTitleRules.width*koefMashtab*0.5f,35.0f*koefMashtab,txTitleRules.width*koefMashtab,txTitleRules.height*koefMashtab);
		// Shared panel for the rules, pause and game over windows, sized from textPlashkaFon even
		// when textRules is drawn into it.
		rectPlashkaFon=new Rect(Screen.width*0.5f-textPlashkaFon.width*koefMashtab*0.5f,Screen.height*0.5f-textPlashkaFon.height*koefMashtab*0.5f,textPlashkaFon.width*koefMashtab,textPlashkaFon.height*koefMashtab);
		// The bottom score strip and the Go button both end 25 design pixels above the screen
		// bottom; Go appears only in the rules window and the strip only in pause and game over.
		rectPlashkaNizScore=new Rect(Screen.width*0.5f-textPlashakNizScore.width*koefMashtab*0.5f,Screen.height-25.0f*koefMashtab-textPlashakNizScore.height*koefMashtab,textPlashakNizScore.width*koefMashtab,textPlashakNizScore.height*koefMashtab);
		rectButGo=new Rect(Screen.width*0.5f-stButGo.normal.background.width*koefMashtab*0.5f,Screen.height-25.0f*koefMashtab- (stButGo.normal.background.height*koefMashtab), stButGo.normal.background.width*koefMashtab, stButGo.normal.background.height*koefMashtab);

		rectTitlePause=new Rect(Screen.width*0.5f-textTitlePause.width*koefMashtab*0.5f,rectPlashkaFon.y+80.0f*koefMashtab,textTitlePause.width*koefMashtab,textTitlePause.height*koefMashtab);
		rectTitleGameOver=new Rect(Screen.width*0.5f-textTitleGameOver.width*koefMashtab*0.5f,rectPlashkaFon.y+75.0f*koefMashtab,textTitleGameOver.width*koefMashtab,textTitleGameOver.height*koefMashtab);
		// Pause-window buttons stack upward: sound sits 75 above the panel bottom, exit 40 above
		// sound, continue 40 above exit, so each depends on the one computed before it.
		rectButSound=new Rect(Screen.width*0.5f-stButSound.normal.background.width*koefMashtab*0.5f,rectPlashkaFon.y+rectPlashkaFon.height-75.0f*koefMashtab-stButSound.normal.background.height*koefMashtab,stButSound.normal.background.width*koefMashtab,stButSound.normal.background.height*koefMashtab);
		rectButExitToMenu=new Rect(Screen.width*0.5f-stButExit.normal.background.width*koefMashtab*0.5f,rectButSound.y-40.0f*koefMashtab-stButExit.normal.background.height*koefMashtab,stButExit.normal.background.width*koefMashtab,stButExit.normal.background.height*koefMashtab);
		rectButProdolj=new Rect(Screen.width*0.5f-stButProdoljit.normal.background.width*koefMashtab*0.5f,rectButExitToMenu.y-40.0f*koefMashtab-stButProdoljit.normal.background.height*koefMashtab,stButProdoljit.normal.background.width*koefMashtab,stButProdoljit.normal.background.height*koefMashtab);
		rectButRestart=new Rect(Screen.width*0.5f-stButRestart.normal.background.width*koefMashtab*0.5f,Screen.height*0.5f-stButRestart.normal.background.height*koefMashtab*0.5f+50f*koefMashtab,stButRestart.normal.background.width*koefMashtab,stButRestart.normal.background.height*koefMashtab);

		// Pause button in the top-right corner, 30 design pixels from the right edge and 20 from
		// the top.
		rectButPause=new Rect(Screen.width-stButPause.normal.background.width*koefMashtab-30f*koefMashtab,20f*koefMashtab,stButPause.normal.background.width*koefMashtab,stButPause.normal.background.height*koefMashtab);
		rectPlashkaScore=new Rect(26f*koefMashtab,30f*koefMashtab,textPlashkaScore.width*koefMashtab,textPlashkaScore.height*koefMashtab);
		stScoreLabel.fontSize=Mathf.RoundToInt(25.0f*koefMashtab);
		stDistantionLabel.fontSize=Mathf.RoundToInt(25.0f*koefMashtab);
		stTimerLabel.fontSize=Mathf.RoundToInt(30.0f*koefMashtab);
		stMaxDistanLabel.fontSize=Mathf.RoundToInt(25.0f*koefMashtab);
		// The score plate is split in two: with a 400-pixel plate at scale 1, distance starts at x
		// 71 with width 155, and coins start at 71 + 155 + 20 = 246 with width 400 - 155 - 40 =
		// 205.
		rectDistantionLabel=new Rect(rectPlashkaScore.x+45f*koefMashtab,rectPlashkaScore.y,rectPlashkaScore.width*0.5f-45f*koefMashtab,rectPlashkaScore.height);
		rectScoreLabel=new Rect(rectDistantionLabel.x+rectDistantionLabel.width+20.0f*koefMashtab,rectPlashkaScore.y,rectPlashkaScore.width-rectDistantionLabel.width-40f*koefMashtab,rectPlashkaScore.height);

		// Hearts start 30 design pixels below the score plate; the first bonus icon is centred at
		// 40% of screen width on the same row, with its timer the same size and 20 pixels to its
		// right.
		rectFirstHeart=new Rect(30f*koefMashtab,rectPlashkaScore.y+rectPlashkaScore.height+30f*koefMashtab,textHeart.width*koefMashtab,textHeart.height*koefMashtab);
		rectFirstBonuse=new Rect(Screen.width*0.4f-textShield.width*koefMashtab*0.5f,rectFirstHeart.y,textShield.width*koefMashtab,textShield.height*koefMashtab);
		rectFirstTimer=new Rect(rectFirstBonuse.x+rectFirstBonuse.width+20.0f*koefMashtab,rectFirstBonuse.y,rectFirstBonuse.width,rectFirstBonuse.height);

		// Milestone captions use a full-width band 20 pixels under the hearts; the shop message
		// uses a 100-pixel band centred vertically.
		rectNadpisDistan=new Rect(0,rectFirstHeart.y+rectFirstHeart.height+20.0f*koefMashtab,Screen.width,100.0f*koefMashtab);
		rectMessagMaker=new Rect(0,Screen.height*0.5f-50.0f*koefMashtab,Screen.width,100.0f*koefMashtab);
		stLabelNadpisDistan.fontSize=Mathf.RoundToInt(40.0f*koefMashtab);

		// Crystal icon sits 42 design pixels right of the score plate, and its count label sits 25
		// pixels to its left, just under it.
		rectKristal=new Rect(rectPlashkaScore.x+rectPlashkaScore.width+42f*koefMashtab,rectPlashkaScore.y,txKristal.width*koefMashtab,txKristal.height*koefMashtab);
		rectKolKristal=new Rect(rectKristal.x-25f*koefMashtab,rectKristal.y+rectKristal.height+5f*koefMashtab,100.0f*koefMashtab,rectKristal.height);

		otstupBonuse=150.0f*koefMashtab;

		// The player is held dead while the instructions show; if the saved flag says to skip
		// them, it is released at once.
		upravlenieController.deadEnabled=true;
		if(!rulesEnabled)
		{
			upravlenieController.deadEnabled=false;
			rulesEnabled=false;
		}
	}

	/// <summary>
	/// While a caption is shown, new requests are ignored, so FixedUpdate calling this on every
	/// step inside a 20 m window starts one 2-second timer and keeps the first text.
	/// </summary>
	void showNadpis(string nadpis)
	{
		if(!showNadpisDistan)
		{


			showNadpisDistan=true;
			Invoke("hideNadpis",timeNadpisDistan);
			textNadpisDistan=nadpis;
		}
	}

	/// <summary>
	/// Scheduled by showNadpis through Invoke; clearing the flag lets the next milestone caption
	/// through.
	/// </summary>
	void hideNadpis()
	{
		showNadpisDistan=false;
	}


	/// <summary>
	/// Each milestone is a 20 m window just past a thousand, so a caption appears once per
	/// milestone as the player passes through it.
	/// </summary>
	void FixedUpdate()
	{


		if(upravlenieController.distantion>1000f &&upravlenieController.distantion<1020.0f)
		{
			showNadpis("Nice!\n1000m");

		}
		if(upravlenieController.distantion>2000f &&upravlenieController.distantion<2020.0f)
		{
			showNadpis("Good!\n2000m");

		}
		if(upravlenieController.distantion>3000f &&upravlenieController.distantion<3020.0f)
		{
			showNadpis("Great!\n3000m");

		}
		if(upravlenieController.distantion>4000f &&upravlenieController.distantion<4020.0f)
		{
			showNadpis("Awesome!\n4000m");

		}
		if(upravlenieController.distantion>5000f &&upravlenieController.distantion<5020.0f)
		{
			showNadpis("Perfect!\n5000m");

		}
		if(upravlenieController.distantion>6000f &&upravlenieController.distantion<6020.0f)
		{
			showNadpis("Unbelievable!\n6000m");

		}
		if(upravlenieController.distantion>7000f &&upravlenieController.distantion<7020.0f)
		{
			showNadpis("Incredible!\n7000m");

		}
		//новый рекорд
		int tekDistan=(int)(upravlenieController.distantion/1000f);
		// Rounds the distance down to a whole thousand: at 8012.5 m the cast gives 8, so tekDistan
		// is 8000.
		tekDistan=tekDistan*1000;

		// From 8000 m on, every thousand gets a record caption: 8012.5 lies between 8000 and 8020,
		// so it shows "New Record!" with 8000m; exactly 8000 fails the first test.
		if(upravlenieController.distantion>8000f && upravlenieController.distantion>tekDistan && upravlenieController.distantion<tekDistan+20)
		{
			
			showNadpis("New Record!\n"+tekDistan+"m");
			
		}
	}

	//функция анимации индикатора
	public void animIndicator()
	{
		// Cost is one crystal plus one per full 2000 m: at 4500 m it is 2 + 1 = 3.
		kolKristalovForBuy=(int)(upravlenieController.distantion/2000f)+1;
		animWidthIndicator=0.0f;

		// animWidthIndicator climbs linearly from 0 to the indicator width over 5 seconds; OnGUI
		// draws the bar as width minus this value, so it empties, and on completion the revive
		// window gives way to game over.
		actOtchetTime=HOTween.To(this,5.0f,new TweenParms().Prop("animWidthIndicator",rectIndicator.width).Ease(EaseType.Linear).OnComplete(delegate()
		                                                             {
			vostanovlenieEnabled=false;
			gameOverEnabled=true;
		}));
	}

	//востоновить игрока
	public void vostanovitLivePlayer()
	{
		
		// The saved count is reloaded before subtracting, so the stored value is the base for the
		// charge, and the result is saved immediately.
		tekKolKristalov=Load.LoadInt(GUIMenu.keyKolKristalov);
		tekKolKristalov-=kolKristalovForBuy;
		Save.SaveInt(GUIMenu.keyKolKristalov,tekKolKristalov);

		upravlenieController.sbrositSwipe();

		// After a wall death the player is put back on the last tunnel's centre line: for
		// napravDvig 0 or 180 x snaps to the tunnel, otherwise z does, and y returns to
		// nachPozPoY.
		if(tunelContoller.deadOtSten)
		{
			if(upravlenieController.napravDvig==0 || upravlenieController.napravDvig ==180)
			{
				upravlenieController.playerPrefab.transform.position=new Vector3(tunelContoller.lastTunnel.position.x,upravlenieController.nachPozPoY,upravlenieController.playerPrefab.transform.position.z);
			}
			else
			{
				upravlenieController.playerPrefab.transform.position= 
					new Vector3(upravlenieController.playerPrefab.transform.position.x,upravlenieController.nachPozPoY,tunelContoller.lastTunnel.position.z);
			}
			//разворот объекта игрока
			//если тунель с поворотом вправо
			if(tunelContoller.lastTunnel.typeTunnel==1)
			{
				// Tunnel types 1 and 3 set swipeRight and type 2 sets swipeLeft to turn the player
				// to match the tunnel.
				upravlenieController.swipeRight=true;
			}
			//если тунель с поворотом влево
			if(tunelContoller.lastTunnel.typeTunnel==2)
			{
				upravlenieController.swipeLeft=true;
			}
			//если тунель изначально был с поворотом
			if(tunelContoller.lastTunnel.typeTunnel==3)
			{
				upravlenieController.swipeRight=true;
			}
			tunelContoller.deadOtSten=false;
		}
		// The countdown tween is killed so its OnComplete cannot switch to game over after the
		// revive.
		actOtchetTime.Kill();
		actOtchetTime=null;
		// Called with 5 here, while the rules Go button passes minSpeedPlayer.
		upravlenieController.vistavitObjPlayerObratno(5.0f);
		//разгон

		actionRazgon=HOTween.To(upravlenieController,3.0f,new TweenParms().Prop("speedPlayer",vzaimodeistvieController.lastSpeedDoDeath).Ease(EaseType.Linear).OnComplete(endRazgon));
		// OnGUI draws kollive hearts, so the HUD shows three after a revive.
		vzaimodeistvieController.kollive=3;

		// Clearing both window flags sends OnGUI back to the HUD branch on the next frame.
		vostanovlenieEnabled=false;
		podtverBuyEnabled=false;
		upravlenieController.deadEnabled=false;
		upravlenieController.stopPlayerEnabled=false;
		vzaimodeistvieController.vostanovitCameru();
		vzaimodeistvieController.objPlayer.animation.CrossFade("miner_run");
		vzaimodeistvieController.activirovatShield();
	}

	/// <summary>
	/// Also used as the speed tween's OnComplete; the null check lets it run when the tween was
	/// never started or already cleared.
	/// </summary>
	public void endRazgon()
	{
		if(actionRazgon!=null)
		{
			actionRazgon.Kill();
		}
		actionRazgon=null;
	}

	/// <summary>
	/// Each call schedules its own hide after 2 seconds, so a second call within that time can be
	/// cut short by the first call's hide.
	/// </summary>
	public void showMessagMaker()
	{
		showMeassagActivMaker=true;
		Invoke("hideMessagMaker",2.0f);
	}

	public void hideMessagMaker()
	{
		showMeassagActivMaker=false;
	}


	//функция создания gui
	void OnGUI()
	{
		GUI.depth=1;
		// Captions are drawn first in the pass, so any window drawn later in the same OnGUI covers
		// them.
		if(showNadpisDistan)
		{
			GUI.Label(rectNadpisDistan,textNadpisDistan,stLabelNadpisDistan);
		}

		if(showMeassagActivMaker)
		{
			GUI.Label(rectMessagMaker,"Skins Maker is now available!",stTimerLabel);
		}

		//если включено предупреждение о покупке
		if(podtverBuyEnabled)
		{
			// Shown when revive is pressed without enough crystals; No resumes the paused
			// countdown, while Yes only opens the shop and leaves this window and the paused
			// countdown in place.
			GUI.DrawTexture(rectPlashkaPodtverBuy,txPlashkaPodtverBuy);
			if(GUI.Button(rectButBuyNo,string.Empty,stButBuyNo))
			{
				podtverBuyEnabled=false;
				actOtchetTime.Play();
			}

			if(GUI.Button(rectButBuyYes,string.Empty,stButBuyYes))
			{
				magazinController.showEnabled=true;//открыть магаз
			}
		}
		//если включено окно восстановления игры
		else if(vostanovlenieEnabled)
		{

			GUI.DrawTexture(rectPlashkaVostan,txPlashkaVostan);
			GUI.DrawTexture(rectIndicator,txIndicatorBack);
			// The visible bar shrinks as the tween runs: with a 300-pixel indicator and
			// animWidthIndicator at 120, the line is 180 pixels wide.
			GUI.DrawTexture(new Rect(rectIndicator.x,rectIndicator.y,rectIndicator.width-animWidthIndicator,rectIndicator.height),txIndicatorLine);
			GUI.DrawTexture(rectIndicator,txIndicatorRamka);
			if(GUI.Button(rectButpokupka,string.Empty,stButBuy))
			{
				// With enough crystals the player is revived at once; otherwise the countdown is
				// paused and the confirmation window, which is first in the chain, takes over.
				if(tekKolKristalov >= kolKristalovForBuy)
				{
					vostanovitLivePlayer();
				}
				else
				{
					actOtchetTime.Pause();
					podtverBuyEnabled=true;
				}
			}
			GUI.Label(rectLbCost,"COST: " +kolKristalovForBuy+" GEMS",stLbCost);

		}
		//если включены правила инструкции
		else if(rulesEnabled)
		{
			GUI.DrawTexture(rectFon,textFonPause);
			GUI.DrawTexture(rectTitleRules,txTitleRules);
			GUI.DrawTexture(rectPlashkaFon,textRules);
			if(GUI.Button(rectButGo,string.Empty,stButGo))
			{
				// Releases the player and saves false, so later level starts skip the rules
				// window.
				upravlenieController.vistavitObjPlayerObratno(upravlenieController.minSpeedPlayer);
				upravlenieController.deadEnabled=false;
				rulesEnabled=false;
				Save.SaveBool(GUIMenu.keyShowInstruction,false);
			}
		}
		//если персонаж разбился
		else if(gameOverEnabled)
		{
			GUI.DrawTexture(rectFon,textFonPause);
			GUI.DrawTexture(rectPlashkaFon,textPlashkaFon);
			GUI.DrawTexture(rectTitleGameOver,textTitleGameOver);
			GUI.DrawTexture(rectPlashkaNizScore,textPlashakNizScore);
			// The best distance is read from saved data on every GUI pass.
			GUI.Label(rectPlashkaNizScore,"Best distance: "+Load.LoadInt(GUIMenu.keyMaxRast),stMaxDistanLabel);
			// Time.timeScale is global and stays at whatever pause set across level loads, so it
			// is reset to 1 before loading Minerun or Menu.
			if(GUI.Button(rectButProdolj,string.Empty,stButRestart))
			{
				pauseEnabled=false;
				Time.timeScale=1.0f;
				Application.LoadLevel("Minerun");
			}
			if(GUI.Button(rectButExitToMenu,string.Empty,stButExit))
			{
				pauseEnabled=false;
				Time.timeScale=1.0f;
				Application.LoadLevel("Menu");
			}
		}
		else
		{
			// HUD branch: darkening overlay, crystal count, pause button, bonus icons, score plate
			// and hearts.
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),textZatemnenie);
			GUI.DrawTexture(rectKristal,txKristal);
			GUI.Label(rectKolKristal,string.Empty+tekKolKristalov,stLbTekKolKristalov);
			// Pausing sets timeScale to 0, which stops FixedUpdate and delays Invoke timers such
			// as caption hiding until play resumes.
			if(GUI.Button(rectButPause,string.Empty,stButPause) && !pauseEnabled)
			{
				pauseEnabled=true;
				Time.timeScale=0.0f;
			}

			// Icons go in shield, speed, magnet order, each taking the next free slot: with only
			// speed and magnet active, speed sits at offset 0 and magnet at 150 times koefMashtab.
			kolDeistvBonuse=0;
			if(vzaimodeistvieController.besmertie)
			{
				GUI.DrawTexture(new Rect(otstupBonuse*kolDeistvBonuse+rectFirstBonuse.x,rectFirstBonuse.y,rectFirstBonuse.width,rectFirstBonuse.height),textShield);
				GUI.Label(new Rect(otstupBonuse*kolDeistvBonuse+rectFirstTimer.x,rectFirstTimer.y,rectFirstTimer.width,rectFirstTimer.height),string.Empty+Mathf.RoundToInt(vzaimodeistvieController.timerShield),stTimerLabel);
				kolDeistvBonuse++;
			}
			if(vzaimodeistvieController.speedUvelichena)
			{
				GUI.DrawTexture(new Rect(otstupBonuse*kolDeistvBonuse+rectFirstBonuse.x,rectFirstBonuse.y,rectFirstBonuse.width,rectFirstBonuse.height),textSpeed);
				GUI.Label(new Rect(otstupBonuse*kolDeistvBonuse+rectFirstTimer.x,rectFirstTimer.y,rectFirstTimer.width,rectFirstTimer.height),string.Empty+Mathf.RoundToInt(vzaimodeistvieController.timerSpeed),stTimerLabel);
				kolDeistvBonuse++;
			}
			if(vzaimodeistvieController.magnitEnabled)
			{
				GUI.DrawTexture(new Rect(otstupBonuse*kolDeistvBonuse+rectFirstBonuse.x,rectFirstBonuse.y,rectFirstBonuse.width,rectFirstBonuse.height),textMagnit);
				GUI.Label(new Rect(otstupBonuse*kolDeistvBonuse+rectFirstTimer.x,rectFirstTimer.y,rectFirstTimer.width,rectFirstTimer.height),string.Empty+Mathf.RoundToInt(vzaimodeistvieController.timerMagnit),stTimerLabel);
				kolDeistvBonuse++;
			}


			GUI.DrawTexture(rectPlashkaScore,textPlashkaScore);
			GUI.Label(rectDistantionLabel,"Distance:\n"+Mathf.RoundToInt(upravlenieController.distantion),stDistantionLabel);
			GUI.Label(rectScoreLabel,"Coins:\n"+(vzaimodeistvieController.scoreGame),stScoreLabel);
			// Hearts are spaced by their width plus 10 design pixels, one per remaining life.
			for(int i=0;i<vzaimodeistvieController.kollive;i++)
			{
				GUI.DrawTexture(new Rect(rectFirstHeart.x+(rectFirstHeart.width+10.0f*koefMashtab)*i,rectFirstHeart.y,rectFirstHeart.width,rectFirstHeart.height),textHeart);
			}

			//если включена пауза
			if(pauseEnabled)
			{
				// The pause window is drawn after the HUD in the same pass, so it covers it while
				// the HUD stays behind.
				GUI.DrawTexture(rectFon,textFonPause);
				GUI.DrawTexture(rectPlashkaFon,textPlashkaFon);
				GUI.DrawTexture(rectTitlePause,textTitlePause);
				GUI.DrawTexture(rectPlashkaNizScore,textPlashakNizScore);
				GUI.Label(rectPlashkaNizScore,"Best distance: "+Load.LoadInt(GUIMenu.keyMaxRast),stMaxDistanLabel);
				//вкл-выкл звук
				if(GUIMenu.soundEnabled!=GUI.Toggle(rectButSound,GUIMenu.soundEnabled,string.Empty,stButSound))
				{
					if(GUIMenu.soundEnabled)
					{
						GUIMenu.soundEnabled=false;
						Save.SaveBool(GUIMenu.keySoundEnabled,false);
						GetComponent<AudioSource>().Stop();
					}
					else
					{
						GUIMenu.soundEnabled=true;
						Save.SaveBool(GUIMenu.keySoundEnabled,true);
						GetComponent<AudioSource>().Play();
					}
				}

				//выйти из паузы и вернуться в игру
				if(GUI.Button(rectButProdolj,string.Empty,stButProdoljit) || androidButTap.tapExit())
				{
					pauseEnabled=false;
			
					Time.timeScale=1.0f;
				}
				if(GUI.Button(rectButExitToMenu,string.Empty,stButExit))
				{
					pauseEnabled=false;
					Time.timeScale=1.0f;
					Application.LoadLevel("Menu");
				}
			}
		}

	}

}
