/*
 * Builds an endless run of tunnel segments ahead of the player and fills each segment from a
 * 3-lane grid of rows holding coins, pickups and obstacles. Start loads the tutorial flag, finds
 * the GUI, player-control and bonus components by tag, builds the scripted tutorial layout and
 * creates the first tunnel. Each FixedUpdate checks whether the player has passed the end of the
 * newest tunnel. If so, it checks the turn swipe, then turns the player or ends the game, removes
 * the oldest tunnel and creates a new one. Before every new Tunnel, generateBonuse refills the
 * shared arrTypeBonuse grid, from the tutorial array while it lasts and randomly afterwards.
 */
using System.Collections;
using UnityEngine;

public class CreateAndAnimeTunel : MonoBehaviour
{
private ArrayList arrTunel;
/// <summary>
/// Heading in degrees, one of 0, 90, 180 or 270; FixedUpdate uses it to pick the axis and sign of
/// the pass test and the result of a turn.
/// </summary>
public int napravlenieDvij = 0;
public int typeLastTunnel = 0;
/// <summary>
/// Number of tunnels created. The oldest is removed only once this exceeds 1, so at most two
/// tunnels (firstTunnel and lastTunnel) exist at a time.
/// </summary>
private int kolTunelei = 0;

/// <summary>
/// Scale against a 768-pixel-wide reference; e.g. a 1536-pixel screen gives 2, which doubles the
/// hint font size and box height.
/// </summary>
private float koefMashtab = Screen.width / 768f;

private bool createNewTunnel = false;
/// <summary>
/// Set on a missed or wrong turn and never cleared here; once set, FixedUpdate creates no more
/// tunnels and gameOver plays the wall death sound.
/// </summary>
public bool deadOtSten = false;

/// <summary>
/// End position of the newest tunnel, read from its position; the player crossing it triggers the
/// next tunnel.
/// </summary>
public Vector3 posLastTunnel = new Vector3(0, 0, 0);

public GameObject playerPrefab;

public Tunnel firstTunnel;
public Tunnel lastTunnel;
/// <summary>
/// Row countdowns, one per pickup code; generateBonuse refills a counter when it reaches zero or
/// below and lowers all of them by the rows of coins added on each call.
/// </summary>
public int rastDoGenerHeart = 0;
public int rastDoGenerSpeed = 0;
public int rastDoGenerShield = 0;
public int rastDoGenerMagnit = 0;
public int rastDoGenerKristal = 0;

private vzaimodeistvieSBonuse vzaimodeistvieController;
private GUIGame guiGameController;
private UpravleniePlayer upravlenieController;

private int koefRastDorojek = 1;
private Rect rectPodskazka;
public GUIStyle stPodskazka;

/// <summary>
/// obuchenieEnabled drives the tutorial tunnels and rows and turns false after four tutorial
/// tunnels; guiObuchenieEnabled drives the hints and lasts until distance 500.
/// </summary>
public bool obuchenieEnabled = true;
public bool guiObuchenieEnabled = true;
private int nomObuchenieTunel = 0;

private GameObject cameraPlayer;

private void Start () {
cameraPlayer = GameObject.FindGameObjectWithTag("MainCamera");

// HOTween must be initialised before gameOver starts its camera tween.
Holoville.HOTween.HOTween.Init(false, false, true);
Holoville.HOTween.HOTween.EnableOverwriteManager(true);

// FixedUpdate saves false under this key at distance 500, so the tutorial repeats each session
// until one run gets that far.
obuchenieEnabled = Load.LoadBool(GUIMenu.keyObuchenie);
guiObuchenieEnabled = obuchenieEnabled;

stPodskazka.fontSize = Mathf.RoundToInt(30 * koefMashtab);

rectPodskazka = new Rect(0, Screen.height * 0.3f - 100 * koefMashtab, Screen.width, 200 * koefMashtab);

// Marks every cell empty (-1) before the first generateBonuse; left at the default 0, every cell
// would read as a coin, the scan would find one at row 199 and nothing would be generated.
for (var a = 0; a < 200; a++) {
	for (var b = 0; b < 3; b++) {
		arrTypeBonuse[a,b] = -1;
	}
}

GameObject controller = GameObject.FindGameObjectWithTag("Controller");
guiGameController = controller.GetComponent<GUIGame>();

GameObject objPlayer = GameObject.FindGameObjectWithTag("Player");
upravlenieController = objPlayer.GetComponent<UpravleniePlayer>();

GameObject objVzaimodDead = GameObject.FindGameObjectWithTag("ObjPlayer");
vzaimodeistvieController = objVzaimodDead.GetComponent<vzaimodeistvieSBonuse>();

// Must run before generateBonuse, whose tutorial branch copies from arrObuchenie.
generateArrObuchenie();

generateBonuse(arrTypeBonuse);

// Empties rows 0–29 so the first tunnel starts with no coins or obstacles in them.
for (var i = 0; i < 30; i++) {
	for (var j = 0; j < 3; j++) {
		arrTypeBonuse[i,j] = -1;
	}
}
// kolTunelei becomes 1 here, so the first replacement in FixedUpdate removes nothing, because
// firstTunnel and lastTunnel are the same object.
firstTunnel = new Tunnel(typeLastTunnel, posLastTunnel, napravlenieDvij, arrTypeBonuse, koefRastDorojek);
posLastTunnel = firstTunnel.position;
lastTunnel = firstTunnel;
kolTunelei++;
}

private void OnGUI ()
{
// Hints are keyed to distance in open intervals; e.g. exactly 70 or anything between two windows
// shows no hint.
if (guiObuchenieEnabled) {
	if (upravlenieController.distantion > 20 && upravlenieController.distantion < 70) {
		GUI.Label(rectPodskazka, "Keep device straight", stPodskazka);
	}
	if (upravlenieController.distantion > 100 && upravlenieController.distantion < 150) {
		GUI.Label(rectPodskazka, "tilt device to the right", stPodskazka);
	}
	if (upravlenieController.distantion > 180 && upravlenieController.distantion < 230) {
		GUI.Label(rectPodskazka, "tilt device to the left", stPodskazka);
	}
	if (upravlenieController.distantion > 260 && upravlenieController.distantion < 290) {
		GUI.Label(rectPodskazka, "Swipe UP to jump", stPodskazka);
	}
	if (upravlenieController.distantion > 320 && upravlenieController.distantion < 350) {
		GUI.Label(rectPodskazka, "Swipe RIGHT", stPodskazka);
	}
	if (upravlenieController.distantion > 370 && upravlenieController.distantion < 400) {
		GUI.Label(rectPodskazka, "Swipe DOWN to slide", stPodskazka);
	}
	if (upravlenieController.distantion > 420 && upravlenieController.distantion < 450) {
		GUI.Label(rectPodskazka, "Swipe LEFT", stPodskazka);
	}
	if (upravlenieController.distantion > 460 && upravlenieController.distantion < 490) {
		GUI.Label(rectPodskazka, "Now run!", stPodskazka);
	}
}
}

/// <summary>
/// Builds the scripted layout: 800 rows of 3 lanes set to -1, 20-row coin runs in lane 1 (rows
/// 50–69), lane 2 (130–149) and lane 0 (210–229), plus full-width rows of code 6 at row 290 and
/// code 9 at row 400. generateBonuse consumes it from the front.
/// </summary>
private void generateArrObuchenie() {
for (var a = 0; a < kolStrokArrForObuch; a++) {
	for (var b = 0; b < 3; b++) {
		arrObuchenie[a,b] = -1;
	}
}

for (var g = 50; g < 70; g++) {
	arrObuchenie[g,1] = 0;
}
for (var r = 130; r < 150; r++) {
	arrObuchenie[r,2] = 0;
}
for (var t = 210; t < 230; t++) {
	arrObuchenie[t,0] = 0;
}
arrObuchenie[290,0] = 6;
arrObuchenie[290,1] = 6;
arrObuchenie[290,2] = 6;
arrObuchenie[400,0] = 9;
arrObuchenie[400,1] = 9;
arrObuchenie[400,2] = 9;
}

/// <summary>
/// Static so the instance field initializer on the next line may use it as an array size.
/// </summary>
private static int kolStrokArrForObuch = 800;
private int[,] arrObuchenie = new int[kolStrokArrForObuch,3];
/// <summary>
/// Tunnel types for the four tutorial tunnels, in order; kolObuchenieTunel must equal its length.
/// </summary>
private int[] arrObuchenieTunel = new int[] {0, 0, 3, 2};
private int kolObuchenieTunel = 4;

/// <summary>
/// Cell codes: -1 empty, 0 coin, 8 mixed into coin runs, 1, 2, 3, 7 and 12 set by the rastDoGener
/// counters, and 4, 5, 6 and 9 as obstacles.
/// </summary>
private int[,] arrTypeBonuse = new int[200,3];

/// <summary>
/// Coin-run length bounds; they move from the start values towards the end values as distance
/// approaches maxDistanForMonet.
/// </summary>
private int startMinKolMonet = 3;
private int startMaxKolMonet = 8;
private int endMinKolMonet = 8;
private int endMaxKolMonet = 15;

private int maxDistanForMonet = 3000;

private void FixedUpdate ()
{
// After death nothing here runs, so no tunnels are added.
if (!upravlenieController.deadEnabled) {
	if (guiObuchenieEnabled) {
		// Past distance 500, hints stop and the saved flag makes later sessions skip the tutorial.
		if (upravlenieController.distantion >= 500) {
			guiObuchenieEnabled = false;
			Save.SaveBool(GUIMenu.keyObuchenie, false);
		}
	}

	// Only the axis of the current heading is compared; e.g. at heading 90 the trigger is player x
	// greater than the tunnel end x.
	createNewTunnel = false;
	if (napravlenieDvij == 0) {
		if (playerPrefab.transform.position.z > posLastTunnel.z) {
			createNewTunnel = true;
		}
	}
	if (napravlenieDvij == 90) {
		if (playerPrefab.transform.position.x > posLastTunnel.x) {
			createNewTunnel = true;
		}
	}
	if (napravlenieDvij == 180) {
		if (playerPrefab.transform.position.z < posLastTunnel.z) {
			createNewTunnel = true;
		}
	}
	if (napravlenieDvij == 270) {
		if (playerPrefab.transform.position.x < posLastTunnel.x) {
			createNewTunnel = true;
		}
	}
	
	// A type 0 tunnel goes straight on. Any other type needs a swipe, and without one the player
	// dies.
	if (createNewTunnel) {
		if (!upravlenieController.swipeLeft && !upravlenieController.swipeRight) {
			if (lastTunnel.typeTunnel != 0) {
				deadOtSten = true;
				gameOver();
			}
		}
		else {
			var pododit = false;
			// Type 1 accepts either swipe, type 2 only left and type 3 only right.
			if (lastTunnel.typeTunnel == 1) {
				pododit = true;
			}
			else if (lastTunnel.typeTunnel == 2 && upravlenieController.swipeLeft) {
				pododit = true;
			}
			else if (lastTunnel.typeTunnel == 3 && upravlenieController.swipeRight) {
				pododit = true;
			}
			if (pododit) {
				// A left swipe subtracts 90 and a right swipe adds 90, wrapping at 360; e.g. 0
				// with left gives 270, and 270 with right gives 0. The new heading is set on
				// upravlenieController before povernutPlayer.
				upravlenieController.animPovorot = true;
				if (napravlenieDvij == 0 && upravlenieController.swipeLeft) {
					upravlenieController.napravDvig = 270;
					koefRastDorojek = 1;
					napravlenieDvij = upravlenieController.napravDvig;
				}
				else if (napravlenieDvij == 0 && upravlenieController.swipeRight) {
					upravlenieController.napravDvig = 90;
					koefRastDorojek = 1;
					napravlenieDvij = upravlenieController.napravDvig;
				}
				else if (napravlenieDvij == 90 && upravlenieController.swipeLeft) {
					upravlenieController.napravDvig = 0;
					koefRastDorojek = 1;
					napravlenieDvij = upravlenieController.napravDvig;
				}
				else if (napravlenieDvij == 90 && upravlenieController.swipeRight) {
					upravlenieController.napravDvig = 180;
					koefRastDorojek = 1;
					napravlenieDvij = upravlenieController.napravDvig;
				}
				else if (napravlenieDvij == 180 && upravlenieController.swipeLeft) {
					upravlenieController.napravDvig = 90;
					koefRastDorojek = 1;
					napravlenieDvij = upravlenieController.napravDvig;
				}
				else if (napravlenieDvij == 180 && upravlenieController.swipeRight) {
					upravlenieController.napravDvig = 270;
					koefRastDorojek = 1;
					napravlenieDvij = upravlenieController.napravDvig;
				}
				else if (napravlenieDvij == 270 && upravlenieController.swipeLeft) {
					upravlenieController.napravDvig = 180;
					koefRastDorojek = 1;
					napravlenieDvij = upravlenieController.napravDvig;
				}
				else if (napravlenieDvij == 270 && upravlenieController.swipeRight) {
					upravlenieController.napravDvig = 0;
					koefRastDorojek = 1;
					napravlenieDvij = upravlenieController.napravDvig;
				}
				
				upravlenieController.povernutPlayer();
			}
			else if (lastTunnel.typeTunnel > 0) {
				deadOtSten = true;
				gameOver();
			}
			else {
				// A swipe on a straight tunnel is discarded.
				upravlenieController.sbrositSwipe();
			}
		}
		
		// Skipped after a wall death so no tunnel is built.
		if (!deadOtSten) {
			// Removes the oldest tunnel and promotes the previous newest, keeping two alive.
			if (kolTunelei > 1) {
				firstTunnel.removeTunel();
				firstTunnel = lastTunnel;
			}
		
			// Range(1,101) yields 1–100: 49% type 0, 40% type 1, 5% type 2, 6% type 3. It is drawn
			// every time but used only after the tutorial.
			var b = Random.Range(1,101);
			if (b < 50) b = 0;
			else if (b < 90) b = 1;
			else if (b < 95) b = 2;
			else b = 3;
			
			// The grid must be refilled before each Tunnel is built from it.
			generateBonuse(arrTypeBonuse);
			
			// After the fourth tutorial tunnel, obuchenieEnabled turns false, so later tunnels and
			// generateBonuse calls become random.
			if (obuchenieEnabled) {
				lastTunnel = new Tunnel(arrObuchenieTunel[nomObuchenieTunel], posLastTunnel, napravlenieDvij, arrTypeBonuse, koefRastDorojek);
				nomObuchenieTunel++;
				if (nomObuchenieTunel >= kolObuchenieTunel) {
					obuchenieEnabled = false;
				}
			}
			else {
				lastTunnel = new Tunnel(b, posLastTunnel, napravlenieDvij, arrTypeBonuse, koefRastDorojek);
			}
			posLastTunnel = lastTunnel.position;
			kolTunelei++;
		}
	}
}
}

/// <summary>
/// Tops the grid up to row 100. The scan, pickups and obstacles use arrTekBonuse, while coins and
/// tutorial rows go to the arrTypeBonuse field; every call here passes that field, so both refer to
/// one grid.
/// </summary>
private void generateBonuse(int[,] arrTekBonuse)
{
var naidenBegBonuse = 0;
var naidenEndBonuse = 0;
// Scans from row 199 down. It keeps the highest row with a coin (code 0) and the highest with code
// 4, 5, 6 or 9, and stops once both are known. Row 0 also means "none found".
for (var a = 199; a >= 0; a--) {
	for (var b = 0; b < 3; b++) {
		if (arrTekBonuse[a,b] == 0) {
			if (naidenBegBonuse == 0) {
				naidenBegBonuse = a;
			}
		}
		if (arrTekBonuse[a,b] == 4 || arrTekBonuse[a,b] == 5 || arrTekBonuse[a,b] == 6 || arrTekBonuse[a,b] == 9) {
			if (naidenEndBonuse == 0) {
				naidenEndBonuse = a;
			}
		}
	}
	if (naidenBegBonuse != 0 && naidenEndBonuse != 0) {
		break;
	}
}

// If the highest coin row is already past 100, the call adds nothing, obstacles included; row 0
// means filling starts from the top.
if (naidenBegBonuse <= 100) {
	if (obuchenieEnabled) {
		// E.g. with the last coin at row 40, rows 40–100 get tutorial rows 0–60, then the tutorial
		// array is shifted forward by 60.
		for (var z = naidenBegBonuse; z <= 100; z++) {
			for (var t = 0; t < 3; t++) {
				arrTypeBonuse[z,t] = arrObuchenie[z - naidenBegBonuse,t];
			}
		}
		obrezatArrObuchenieOtNachalaNa(100 - naidenBegBonuse);
	}
	else {
		// Keeps the starting coin row so the rows added can be measured after the loop.
		var oldEnd = naidenBegBonuse;
		while (true) {
			// Each run starts 10–30 rows after the previous one ends; the integer Range excludes
			// its upper bound.
			int beg = naidenBegBonuse + Random.Range(10,31);
			
			int kolObj;
			
			// At distance 0 this gives 3–7 coins, and from 3000 on 8–14.
			if (upravlenieController.distantion < maxDistanForMonet) {
				kolObj = Random.Range(startMinKolMonet + Mathf.RoundToInt((endMinKolMonet - startMinKolMonet)*(upravlenieController.distantion / maxDistanForMonet)), startMaxKolMonet + Mathf.RoundToInt((endMaxKolMonet - startMaxKolMonet)*(upravlenieController.distantion / maxDistanForMonet)));
			}
			else {
				kolObj = Random.Range(endMinKolMonet,endMaxKolMonet);
			}
			
			var tunnel = Random.Range(0,3);
			naidenBegBonuse = beg+kolObj;
			
			for (var x = beg; x < naidenBegBonuse; x++) {
				// Below 1000 every cell is a coin; from 1000 to 2999 each cell is code 8 with
				// chance 2 in 101, and from 3000 on with chance 4 in 101.
				if (upravlenieController.distantion < 1000) {
					arrTypeBonuse[x,tunnel] = 0;
				}
				else if (upravlenieController.distantion < 3000) {
					if (Random.Range(0,101) <= 1) {
						arrTypeBonuse[x,tunnel] = 8;
					}
					else {
						arrTypeBonuse[x,tunnel] = 0;
					}
				}
				else {
					if (Random.Range(0,101) <= 3) {
						arrTypeBonuse[x,tunnel] = 8;
					}
					else {
						arrTypeBonuse[x,tunnel] = 0;
					}
				}
			}
			// The last run starts at row 129 at most and is at most 14 rows long, so writes stop
			// by row 142, inside the 200 rows.
			if (naidenBegBonuse >= 100) break;
		}
		
		// Refills add to any negative remainder; e.g. a speed counter at -30 becomes 170–369.
		if (rastDoGenerHeart <= 0) {
			rastDoGenerHeart = rastDoGenerHeart + Random.Range(600,800);
		}
		if (rastDoGenerSpeed <= 0) {
			rastDoGenerSpeed = rastDoGenerSpeed + Random.Range(200,400);
		}
		if (rastDoGenerShield <= 0) {
			rastDoGenerShield = rastDoGenerShield + Random.Range(400,500);
		}
		if (rastDoGenerMagnit <= 0) {
			rastDoGenerMagnit = rastDoGenerMagnit + Random.Range(400,700);
		}
		if (rastDoGenerKristal <= 0) {
			rastDoGenerKristal = rastDoGenerKristal + Random.Range(4000,6000);
		}
		
		// Now the number of rows the coin runs added.
		oldEnd = naidenBegBonuse - oldEnd;
		
		// When the counter is smaller than the rows added, the item goes into the row whose index
		// equals the counter, in a random free lane; the loop ends because a free lane was found
		// first, and a full row is skipped.
		if (oldEnd > rastDoGenerHeart) {
			var eot = false;
			if (arrTekBonuse[rastDoGenerHeart, 0] == -1 || arrTekBonuse[rastDoGenerHeart, 1] == -1 || arrTekBonuse[rastDoGenerHeart, 2] == -1) {
				eot = true;
			}
			while (eot) {
				var tunel = Random.Range(0,3);
				if (arrTekBonuse[rastDoGenerHeart,tunel] == -1) {
					arrTekBonuse[rastDoGenerHeart,tunel] = 2;
					eot = false;
				}
			}
		}
		
		if (oldEnd > rastDoGenerSpeed) {
			var eot1 = false;
			if (arrTekBonuse[rastDoGenerSpeed, 0] == -1 || arrTekBonuse[rastDoGenerSpeed, 1] == -1 || arrTekBonuse[rastDoGenerSpeed, 2] == -1) {
				eot1 = true;
			}
			while (eot1) {
				var tunel1 = Random.Range(0,3);
				if (arrTekBonuse[rastDoGenerSpeed,tunel1] == -1) {
					arrTekBonuse[rastDoGenerSpeed,tunel1] = 1;
					eot1 = false;
				}
			}
		}
		
		if (oldEnd > rastDoGenerShield) {
			var eot2 = false;
			if (arrTekBonuse[rastDoGenerShield, 0] == -1 || arrTekBonuse[rastDoGenerShield, 1] == -1 || arrTekBonuse[rastDoGenerShield, 2] == -1) {
				eot2 = true;
			}
			while (eot2) {
				var tunel2 = Random.Range(0,3);
				if (arrTekBonuse[rastDoGenerShield,tunel2] == -1) {
					arrTekBonuse[rastDoGenerShield,tunel2] = 3;
					eot2 = false;
				}
			}
		}
		
		if (oldEnd > rastDoGenerMagnit) {
			var eot3 = false;
			if (arrTekBonuse[rastDoGenerMagnit, 0] == -1 || arrTekBonuse[rastDoGenerMagnit, 1] == -1 || arrTekBonuse[rastDoGenerMagnit, 2] == -1) {
				eot3 = true;
			}
			while (eot3) {
				var tunel3 = Random.Range(0,3);
				if (arrTekBonuse[rastDoGenerMagnit,tunel3] == -1) {
					arrTekBonuse[rastDoGenerMagnit,tunel3] = 7;
					eot3 = false;
				}
			}
		}
		
		// The crystal counter must also be non-negative to be used as a row index.
		if (oldEnd > rastDoGenerKristal && rastDoGenerKristal >= 0) {
			var eot4 = false;
			if (arrTekBonuse[rastDoGenerKristal, 0] == -1 || arrTekBonuse[rastDoGenerKristal, 1] == -1 || arrTekBonuse[rastDoGenerKristal, 2] == -1) {
				eot4 = true;
			}
			while (eot4) {
				var tunel4 = Random.Range(0,3);
				if (arrTekBonuse[rastDoGenerKristal,tunel4] == -1) {
					arrTekBonuse[rastDoGenerKristal,tunel4] = 12;
					eot4 = false;
				}
			}
		}
		
		// E.g. a speed counter of 50 with 80 rows added puts code 1 at row 50 and then drops to
		// -30.
		rastDoGenerSpeed = rastDoGenerSpeed - oldEnd;
		rastDoGenerHeart = rastDoGenerHeart - oldEnd;
		rastDoGenerShield = rastDoGenerShield - oldEnd;
		rastDoGenerMagnit = rastDoGenerMagnit - oldEnd;
		rastDoGenerKristal = rastDoGenerKristal - oldEnd;
	
		// Each obstacle row is 10–30 rows after the previous one.
		while (true) {
			int beg1 = naidenEndBonuse + Random.Range(10,31);
			
			int skolkoSteno;
			// Range(0,101) yields 0–100. Below 500 the count is 1 for 0–59 and 2 otherwise; counts
			// grow with distance, and from 3000 on only 2 or 3.
			var randRazit = Random.Range(0,101);
			if (upravlenieController.distantion < 500) {
				if (randRazit < 60) skolkoSteno = 1;
				else skolkoSteno = 2;
			}
			else if (upravlenieController.distantion < 1000) {
				if (randRazit < 50) skolkoSteno = 1;
				else if (randRazit < 80) skolkoSteno = 2;
				else skolkoSteno = 3;
			}
			else if (upravlenieController.distantion < 2000) {
				if (randRazit < 33) skolkoSteno = 1;
				else if (randRazit < 66) skolkoSteno = 2;
				else skolkoSteno = 3;
			}
			else if (upravlenieController.distantion < 3000) {
				if (randRazit < 20) skolkoSteno = 1;
				else if (randRazit < 60) skolkoSteno = 2;
				else skolkoSteno = 3;
			}
			else {
				if (randRazit < 50) skolkoSteno = 2;
				else skolkoSteno = 3;
			}
			
			naidenEndBonuse = beg1;
			// Filled cells count towards the target; e.g. a target of 3 with a coin in one lane
			// places 2 obstacles.
			var kolVuhStena = 0;
			if (arrTekBonuse[naidenEndBonuse,0] != -1) {
				kolVuhStena++;
			}
			if (arrTekBonuse[naidenEndBonuse,1] != -1) {
				kolVuhStena++;
			}
			if (arrTekBonuse[naidenEndBonuse,2] != -1) {
				kolVuhStena++;
			}
			skolkoSteno = skolkoSteno - kolVuhStena;
			while (skolkoSteno > 0) {
				var tunnel = Random.Range(0,3);
				// Steps right with wraparound to a free lane; one exists because the target never
				// exceeds the free lanes.
				while (arrTekBonuse[naidenEndBonuse,tunnel] != -1) {
					tunnel++;
					if (tunnel >= 3) tunnel = 0;
				}
				if (arrTekBonuse[naidenEndBonuse,tunnel] == -1) {
					var typeObstl = -1;
					var randObstTip = Random.Range(0,101);
					// Code 9 appears only beyond distance 1000.
					if (upravlenieController.distantion <= 500) {
						if (randObstTip < 50) typeObstl = 5;
						else typeObstl = 6;
					}
					else if (upravlenieController.distantion <= 1000) {
						if (randObstTip < 40) typeObstl = 6;
						else if (randObstTip < 80) typeObstl = 4;
						else typeObstl = 5;
					}
					else {
						if (randObstTip < 40) typeObstl = 4;
						else if (randObstTip < 80) typeObstl = 6;
						else if (randObstTip < 90) typeObstl = 5;
						else typeObstl = 9;
					}
					arrTekBonuse[naidenEndBonuse,tunnel] = typeObstl;
					skolkoSteno--;
				}
			}
			// The last obstacle row is 129 at most.
			if (naidenEndBonuse >= 100) break;
		}
	}
}
}

/// <summary>
/// Each row is read ahead of where it is written, so none is overwritten before it is copied; the
/// freed tail becomes -1. A kolCut of 0 leaves the array unchanged.
/// </summary>
private void obrezatArrObuchenieOtNachalaNa(int kolCut) {
for (var b = 0; b < kolStrokArrForObuch-kolCut; b++) {
	for (var c = 0; c < 3; c++) {
		arrObuchenie[b,c] = arrObuchenie[b+kolCut,c];
	}
}
for (var d = kolStrokArrForObuch-kolCut; d < kolStrokArrForObuch; d++) {
	for (var e = 0; e < 3; e++) {
		arrObuchenie[d,e] = -1;
	}
}
}

public void gameOver() {
// The record check runs on every call and stores only larger values; Game Center board 1 takes
// coins and board 0 takes distance.
var hudMonetBest = Load.LoadInt(GUIMenu.keyMaxMonet);
var hudBestRast = Load.LoadInt(GUIMenu.keyMaxRast);

if (hudMonetBest < vzaimodeistvieController.scoreGame) {
	Save.SaveInt(GUIMenu.keyMaxMonet, vzaimodeistvieController.scoreGame);
	GameCenterSingleton.Instance.ReportScore(vzaimodeistvieController.scoreGame, 1);
}
if (hudBestRast < upravlenieController.distantion) {
	Save.SaveInt(GUIMenu.keyMaxRast, Mathf.RoundToInt(upravlenieController.distantion));
	GameCenterSingleton.Instance.ReportScore(Mathf.RoundToInt(upravlenieController.distantion), 0);
}

// Death effects run once, since deadEnabled is set below.
if (upravlenieController.deadEnabled == false) {
	if (deadOtSten) {
		vzaimodeistvieController.playSoundDead();
	}
	else {
		if (GUIMenu.soundEnabled) AudioSource.PlayClipAtPoint(vzaimodeistvieController.soundGameOver, vzaimodeistvieController.transform.position);
	}
	vzaimodeistvieController.stopAllActionWithJump(false);
	vzaimodeistvieController.lastSpeedDoDeath = upravlenieController.speedPlayer;
	upravlenieController.sbrositSwipe();
	upravlenieController.deadEnabled = true;
	upravlenieController.stopPlayer();
	
	vzaimodeistvieController.stopTrestCameru();
	
	// Tilts the camera to 40 degrees on x over 0.2 seconds.
	Holoville.HOTween.HOTween.To(cameraPlayer.transform, 0.2f, new Holoville.HOTween.TweenParms().Prop("localRotation", new Vector3(40, 0, 0)));
	
	vzaimodeistvieController.kollive = 0;
	
	vzaimodeistvieController.objPlayer.animation.Stop();
	vzaimodeistvieController.objPlayer.animation.Play("miner_dead");
	
    	// Invoke finds the methods by name, so renaming them breaks this; tutorial deaths go
    	// straight to game over, and others show the restore panel.
    	if (obuchenieEnabled) {
    		Invoke("showGameOver", 0.5f);
    	}
    	else {
    		Invoke("showPlashkuVostanovlenie", 0.5f);
    	}
}
}

private void showPlashkuVostanovlenie() {
guiGameController.animIndicator();
guiGameController.vostanovlenieEnabled = true;
}

/// <summary>
/// Hides the restore panel before showing game over.
/// </summary>
private void showGameOver() {
guiGameController.vostanovlenieEnabled = false;
guiGameController.gameOverEnabled = true;
}
}
