/*
 * Moves an endless-runner character forward along one of four headings at a speed that grows once
 * a second. Each frame it also adds up the distance travelled, turns touch swipes into jumps,
 * slides or turn requests, and uses phone tilt to pick one of three lanes. A set of flags
 * (jumpEnabled, prisedanieEnabled, stopPlayerEnabled, deadEnabled, animPovorot) decides which
 * actions can start. Timers set up with Invoke and HOTween completion callbacks clear those flags
 * again. povernutPlayer turns the player to face napravDvig, so napravDvig must hold the new
 * heading before it is called.
 */
using UnityEngine;

using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using Holoville.HOTween.Plugins.Core;
using Holoville.HOTween.Core;

public class UpravleniePlayer : MonoBehaviour {

	public float nachPozPoY;
	public AudioClip soundJump;
	public AudioClip soundStep;
	public AudioClip soundPrisedanie;
	private float proidenoeVrem;

	private float koefMashtab = Screen.width/768f;

	public bool isTap;
	/// <summary>
	/// The lanes sit at -1.3, 0 and +1.3 from the centre of the current tunnel.
	/// </summary>
	private float dorojkaOtstupX=1.3f;
	private float speedMoveLR=5f;

	public float visotaJump=2f;
	public float speedPlayer=0.06f;
	public float minSpeedPlayer=12;
	public float maxSpeedPlayer=25;
	public float uscorenieVsek=0.1f;

	/// <summary>
	/// Holds the code from typeSwipe: -1 none, 0 left, 1 right, 2 up, 3 down.
	/// </summary>
	private int typeSwipeInt=-1;
	/// <summary>
	/// The swipe threshold is 40 pixels on a screen 768 wide and scales with screen width, so it is
	/// 80 pixels on a screen 1536 wide.
	/// </summary>
	private float valToSwipe=40f*Screen.width/768f;
	private Vector2 leftFingerPos=Vector2.zero;
	private Vector2 leftFingerLastPos=Vector2.zero;
	private Vector2 leftFingerMovedBy=Vector2.zero;
	private Rect swipeZone = new Rect (0f,0f,Screen.width,Screen.height);

	private CreateAndAnimeTunel tunelContoller;
	private vzaimodeistvieSBonuse vzaimodeistvieController;

	public bool prisedanieEnabled;
	public bool jumpEnabled;
	public bool animPovorot;
	public bool swipeLeft;
	public bool swipeRight;
	public bool deadEnabled;
	public bool stopPlayerEnabled;

	public Vector3 lastPosPlayer= new Vector3(0f,0f,0f);

	public float prePozForPeredPoX;
	private float prePozForPeredPoZ;
	/// <summary>
	/// The heading in degrees. Only 0, 90, 180 and 270 move the player; any other value logs an
	/// error and the player does not move.
	/// </summary>
	public int napravDvig=0;

	public Tweener twMoveLR;
	public Tweener actionJump;
	public Tweener actionJump2;
	public Tweener actionPrised;
	public Tweener actionPrised2;

	public GameObject playerPrefab;
	private GameObject objPlayer;

	private float slideMagnitudeX;
	private float slideMagnitudeY;
	public float distantion;

	/// <summary>
	/// Finds its objects by the tags "Controller", "ObjPlayer" and "ParticleSmoke", so they must
	/// exist before this runs. It resets this object to z=52 and copies that into lastPosPlayer, so
	/// the first frame's distance is only that frame's movement.
	/// </summary>
	void Start () {
		HOTween.Init(true, true, true);
		HOTween.EnableOverwriteManager(true);
		GameObject controllerObj = GameObject.FindGameObjectWithTag ("Controller");
		tunelContoller = controllerObj.GetComponent <CreateAndAnimeTunel>();
		objPlayer = GameObject.FindGameObjectWithTag ("ObjPlayer");
		vzaimodeistvieController = objPlayer.GetComponent <vzaimodeistvieSBonuse>();
		particleSmoke = GameObject.FindGameObjectWithTag ("ParticleSmoke");
		playerPrefab=gameObject;
		playerPrefab.transform.rotation=Quaternion.Euler (new Vector3(0f,0f,0f));
		playerPrefab.transform.position=new Vector3(0f,0f,52f);
		lastPosPlayer=playerPrefab.transform.position;
		nachPozPoY=playerPrefab.transform.position.y;
		InvokeRepeating ("uvelichitSpeedPlayer",1f,1f);
	}

	/// <summary>
	/// Runs once a second. The limit is checked before the speed is added, so speed can pass
	/// maxSpeedPlayer by one step, for example 24.95 becomes 25.05.
	/// </summary>
	void uvelichitSpeedPlayer(){
		if(speedPlayer<maxSpeedPlayer && !stopPlayerEnabled){
			speedPlayer+=uscorenieVsek;
		}
	}

	void Update () {
		if(!deadEnabled){
			if(napravDvig==0){
				// Heading 0 moves along +z, 90 along +x, 180 along -z and 270 along -x.
				// Multiplying by deltaTime makes speedPlayer a rate in units per second.
				playerPrefab.transform.position=new Vector3(playerPrefab.transform.position.x, playerPrefab.transform.position.y, (playerPrefab.transform.position.z+((speedPlayer)*Time.deltaTime)) );
			}else if(napravDvig==90){
				playerPrefab.transform.position=new Vector3((playerPrefab.transform.position.x+((speedPlayer)*Time.deltaTime)), playerPrefab.transform.position.y, playerPrefab.transform.position.z );
			}else if(napravDvig==180){
				playerPrefab.transform.position=new Vector3(playerPrefab.transform.position.x, playerPrefab.transform.position.y, (playerPrefab.transform.position.z-((speedPlayer)*Time.deltaTime)) );
			}else if(napravDvig==270){
				playerPrefab.transform.position=new Vector3((playerPrefab.transform.position.x-((speedPlayer)*Time.deltaTime)), playerPrefab.transform.position.y, playerPrefab.transform.position.z);
			}else
				Debug.Log("error napravlenie");

			// Only movement along the travel axis is counted, so sideways lane tweens add nothing
			// to distantion.
			if(napravDvig==0 || napravDvig==180)
				distantion+=Mathf.Abs(lastPosPlayer.z - playerPrefab.transform.position.z);
			else
				distantion+=Mathf.Abs(lastPosPlayer.x - playerPrefab.transform.position.x);

			//run anim
			if(!jumpEnabled && !prisedanieEnabled && !objPlayer.animation.isPlaying){
				objPlayer.animation.CrossFade("miner_run");
			}

			// Saved after the distance is added, so the next frame measures one frame's movement.
			lastPosPlayer=playerPrefab.transform.position;

			//swiping
			typeSwipeInt=typeSwipe();
			// A left or right swipe only counts within 10 units of the last tunnel piece.
			// Otherwise it is dropped, because typeSwipe has already disarmed the gesture.
			// sbrositSwipe clears both flags first, so only one turn is ever pending.
			if(typeSwipeInt==0 && !stopPlayerEnabled &&
			   Vector3.Distance(playerPrefab.transform.position,tunelContoller.lastTunnel.position)<10){
				sbrositSwipe();
				swipeLeft=true;
			}
			if(typeSwipeInt==1 && !stopPlayerEnabled &&
			   Vector3.Distance(playerPrefab.transform.position,tunelContoller.lastTunnel.position)<10){
				sbrositSwipe();
				swipeRight=true;
			}
			// The slide ends on timers: the slide-off animation starts after 1 s and the run
			// animation after 1.23 s, which also clears prisedanieEnabled. otmenitPrisedanie
			// cancels both timers.
			if(typeSwipeInt==3 && !prisedanieEnabled && !jumpEnabled && !stopPlayerEnabled){
				if(GUIMenu.soundEnabled)
					audio.PlayOneShot(soundPrisedanie);
				prisedanieEnabled=true;
				particleSmoke.particleSystem.Play();
				objPlayer.animation.Play("miner_slide_on");
				Invoke("startAnimPrisedOff",1f);
				Invoke("startAnimRun",1.23f);
			}
			// A jump can interrupt a slide but not another jump. It uses two tweens on the model's
			// Y position: 0.3 s up to visotaJump, then after a 0.3 s delay 0.3 s back down to
			// nachPozPoY. jumpEnabled stays true for the whole 0.6 s until stopJump runs.
			if(typeSwipeInt==2 && !jumpEnabled && !stopPlayerEnabled){
				if(prisedanieEnabled){
					otmenitPrisedanie();
				}
				if(GUIMenu.soundEnabled)
					audio.PlayOneShot(soundJump);
				objPlayer.animation.Play("miner_jump_on");
				jumpEnabled=true;
				actionJump=HOTween.To(objPlayer.transform, 0.3f,new TweenParms().Prop("position",new PlugVector3Y (visotaJump))
				                       .Ease(EaseType.EaseOutCubic)
				                       .OnComplete(()=>{
					actionJump=null;
					if(vzaimodeistvieController.kollive>0){
						objPlayer.animation.Play("miner_jump_off");
					}
				}));
				actionJump2=HOTween.To(objPlayer.transform,0.3f, new TweenParms().Delay(0.3f)
				                       .Prop("position",new PlugVector3Y (nachPozPoY))
				                       .Ease (EaseType.EaseInCubic)
				                       .OnComplete(()=>{
					stopJump();
					if(vzaimodeistvieController.kollive>0){
						objPlayer.animation.CrossFade("miner_run");
					}
				}));
			}

			// The step timer keeps counting while the player jumps or slides. So after landing,
			// the first step sound plays at once if more than 0.68 s has passed.
			proidenoeVrem+=Time.deltaTime;
			if(!jumpEnabled && !prisedanieEnabled && proidenoeVrem>0.68f){
				proidenoeVrem=0;
				if(GUIMenu.soundEnabled)
					audio.PlayOneShot(soundStep);
			}
		}
		
		// Tilt below -0.07 picks the left lane, tilt between -0.07 and 0.07 the centre, and
		// anything else the right lane. For example, x = 0.1 gives +1.3.
		if(!deadEnabled && !animPovorot){
			float xSensor = Input.acceleration.x;
			float newPoz = 0;
			if(xSensor<=-0.07f){
				newPoz=-dorojkaOtstupX;
			}else if(xSensor>-0.07f && xSensor<0.07f){
				newPoz=0;
			}else{
				newPoz=dorojkaOtstupX;
			}
			// A lane tween starts only when the chosen lane differs from prePozForPeredPoX. The
			// target is measured from posLastTunnel. The sign is flipped for headings 180 and 90
			// because the lateral axis points the other way for those headings.
			if(napravDvig==0 && prePozForPeredPoX!=newPoz && !stopPlayerEnabled){
				prePozForPeredPoX=newPoz;
				twMoveLR=HOTween.To(playerPrefab.transform,0.7f, new TweenParms().NewProp("position",new PlugVector3X (tunelContoller.posLastTunnel.x+newPoz)));
			}
			if(napravDvig==180 && prePozForPeredPoX!=newPoz && !stopPlayerEnabled){
				prePozForPeredPoX=newPoz;
				twMoveLR=HOTween.To(playerPrefab.transform,0.7f, new TweenParms().NewProp("position",new PlugVector3X (tunelContoller.posLastTunnel.x-newPoz)));
			}
			if(napravDvig==90 && prePozForPeredPoX!=newPoz && !stopPlayerEnabled){
				prePozForPeredPoX=newPoz;
				twMoveLR=HOTween.To(playerPrefab.transform,0.7f, new TweenParms().NewProp("position",new PlugVector3Z (tunelContoller.posLastTunnel.z-newPoz)));
			}
			if(napravDvig==270 && prePozForPeredPoX!=newPoz && !stopPlayerEnabled){
				prePozForPeredPoX=newPoz;
				twMoveLR=HOTween.To(playerPrefab.transform,0.7f, new TweenParms().NewProp("position",new PlugVector3Z (tunelContoller.posLastTunnel.z+newPoz)));
			}
		}
	}

	public void startAnimPrisedOff(){
		objPlayer.animation.Play("miner_slide_off");
	}
	public void startAnimRun(){
		objPlayer.animation.CrossFade("miner_run");
		prisedanieEnabled=false;
	}

	/// <summary>
	/// Stops the smoke and the scheduled slide timers and clears the flag. It does not change the
	/// animation that is playing.
	/// </summary>
	public void otmenitPrisedanie(){
		particleSmoke.particleSystem.Stop();
		CancelInvoke("startAnimPrisedOff");
		CancelInvoke("startAnimRun");
		prisedanieEnabled=false;
	}

	/// <summary>
	/// 2.6 matches none of the lane offsets (-1.3, 0, 1.3), so on the next Update the tilt check
	/// always starts a lane tween.
	/// </summary>
	public void sbrositPredPolojPlayer(){
		prePozForPeredPoX=dorojkaOtstupX*2;
	}

	private void stopJump(){
		actionJump2=null;
		jumpEnabled=false;
	}

	public float predPeredvPoX;

	/// <summary>
	/// A Began touch records where it started and arms isTap. In any later phase, the offset from
	/// that start is compared with valToSwipe. Vertical is checked before horizontal, so 50 up and
	/// 50 right counts as up (2). Returning disarms isTap, so one touch gives at most one swipe.
	/// </summary>
	private int typeSwipe(){
		for (int i = 0; i < Input.touches.Length; i++) {
			Touch touch0 = Input.touches[i];
			if(touch0.phase==TouchPhase.Began){
				isTap = true;
				leftFingerPos = touch0.position;
			}else if ((touch0.phase == TouchPhase.Moved 
			             || touch0.phase == TouchPhase.Ended
			             || touch0.phase == TouchPhase.Stationary
			             || touch0.phase == TouchPhase.Canceled)) {						
				if(isTap){
					leftFingerMovedBy=touch0.position-leftFingerPos;
					if (leftFingerMovedBy.y > valToSwipe) {
						isTap = false;
						return 2;
					}else if (leftFingerMovedBy.y < -valToSwipe) {
						isTap = false;
						return 3;						
					}else if (leftFingerMovedBy.x > valToSwipe) {
						isTap = false;
						return 1;						
					}else if (leftFingerMovedBy.x < -valToSwipe) {
						isTap = false;
						return 0;						
					}
				}
			}
		}
		return -1;
	}

	public void sbrositSwipe(){
		swipeLeft=false;
		swipeRight=false;
	}
	private GameObject particleSmoke;
	/// <summary>
	/// Cancels a slide but still plays slide-off, then run after 0.23 s. It snaps the player to the
	/// tunnel's centre line and to the starting height, then tweens rotation to napravDvig over 0.2
	/// s. When the rotation finishes, zakonchitAnimPovorot clears animPovorot, which blocks tilt
	/// steering while it is true.
	/// </summary>
	public void povernutPlayer(){
		sbrositSwipe();
		if(prisedanieEnabled){
			otmenitPrisedanie();
			startAnimPrisedOff();
			Invoke("startAnimRun",0.23f);
		}
		if(napravDvig==0){
			playerPrefab.transform.position=new Vector3(tunelContoller.lastTunnel.position.x,nachPozPoY,playerPrefab.transform.position.z);
		}
		if(napravDvig==90){
			playerPrefab.transform.position=new Vector3(playerPrefab.transform.position.x,nachPozPoY,tunelContoller.lastTunnel.position.z);
		}
		if(napravDvig==180){
			playerPrefab.transform.position=new Vector3(tunelContoller.lastTunnel.position.x,nachPozPoY,playerPrefab.transform.position.z);
		}
		if(napravDvig==270){
			playerPrefab.transform.position=new Vector3(playerPrefab.transform.position.x,nachPozPoY,tunelContoller.lastTunnel.position.z);
		}
		Holoville.HOTween.HOTween.To (playerPrefab.transform, 0.02f, new TweenParms ().NewProp("position",playerPrefab.transform.position));	       
		jumpEnabled=false;

		CancelInvoke("sbrositSwipe");
		sbrositSwipe();
		Holoville.HOTween.HOTween.To (playerPrefab.transform, 0.2f, new TweenParms ().Prop("rotation",new Vector3(0f,napravDvig,0f))
		                              .Ease(EaseType.EaseOutCubic)
		                                    .OnComplete (zakonchitAnimPovorot));	
		
	}

	void zakonchitAnimPovorot(){
		sbrositPredPolojPlayer();
		animPovorot=false;
	}

	/// <summary>
	/// Sets speed to zero. stopPlayerEnabled also stops speed growth, swipes, jumps, slides and
	/// lane changes.
	/// </summary>
	public void stopPlayer(){
		stopPlayerEnabled=true;
		speedPlayer=0f;
	}

	/// <summary>
	/// Puts the model back at local zero, which removes any jump height, then resumes at the given
	/// speed.
	/// </summary>
	public void vistavitObjPlayerObratno(float speed){
		objPlayer.transform.localPosition=new Vector3(0f,0f,0f);
		speedPlayer=speed;
		stopPlayerEnabled=false;
	}
}
