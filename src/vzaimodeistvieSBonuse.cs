/*
 * A player component that reacts to trigger contacts with pickups and obstacles by changing score,
 * lives, saved crystals and timed power-ups (shield, speed, magnet). Start must run first, because
 * it fills every scene reference by tag, applies the chosen skin and prepares a paused looping
 * spin tween for the shield. OnTriggerEnter dispatches on the other object's tag. Each power-up
 * runs HOTween tweens that count a public timer field down to zero and call a reset method on
 * completion. The flags besmertie, speedUvelichena and magnitEnabled, plus kollive, are the shared
 * state; every damaging hit passes through otniatLive and stopAllActionWithJump.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins.Core;
using Holoville.HOTween.Plugins;

[RequireComponent(typeof(AudioSource))]
public class vzaimodeistvieSBonuse : MonoBehaviour
{
    /// <summary>
    /// Counted from vremDeistShield down to 0 by a tween that finds it through the string
    /// "timerShield", so renaming the field breaks that tween.
    /// </summary>
    public float timerShield;
    /// <summary>
    /// Length of the shield in seconds; each pickup resets timerShield to this value.
    /// </summary>
    private float vremDeistShield = 10;
    public float timerSpeed;
    private float vremDeistSpeed = 10;
    public float timerMagnit;
    private float vremDeistMagnit = 10;
    public bool besmertie;
    public bool magnitEnabled;
    public float lastSpeedDoDeath;
    /// <summary>
    /// Set while a shake sequence is running, so overlapping hits do not start a second shake.
    /// </summary>
    private bool trestiCameruEnabled;
    /// <summary>
    /// Camera Euler angles captured in Start and restored by vostanovitCameru.
    /// </summary>
    private Vector3 nachUgolCameri;
    public int scoreGame;
    private float koefMashtab = Screen.width / 768f;
    /// <summary>
    /// Lives; the Heart pickup only adds a life while this is below 3, so pickups never raise it
    /// above 3.
    /// </summary>
    public int kollive = 3;
    private CreateAndAnimeTunel tunelContoller;
    private UpravleniePlayer upravlenieController;
    private GameObject camera;
    /// <summary>
    /// Delayed tween that ramps speedPlayer back down when the boost ends; non-null while a boost
    /// is pending.
    /// </summary>
    public Tweener actionSpeed;
    /// <summary>
    /// Short 0.2 s ramp that raises speedPlayer by 8 on the first Speed pickup.
    /// </summary>
    public Tweener actionSpeed2;
    public Tweener actionTimerShield;
    public Tweener actionTimerSpeed;
    public Tweener actionTimerMagnit;
    public Tweener actionVrashenieShield;
    private Sequence trestiCamerPoX;
    public GameObject playerPrefab;
    public GameObject objPlayer;
    public GameObject bodyPlayer;
    public GameObject magnitPrefab;
	public GameObject shieldPrefab;
    public Texture texPlayerBesmertie;
    public Texture texPlayerDamage;
    /// <summary>
    /// Skin texture captured in Start; it is put back after the damage flash and when
    /// invulnerability ends.
    /// </summary>
    private Texture oldTexturePlayer;
    public bool speedUvelichena;
    /// <summary>
    /// Amount subtracted from the pre-boost speed to get the speed the boost ramps down to.
    /// </summary>
    private float umenSpeedPriUskorenii = 2;
    /// <summary>
    /// Target speed after a boost. With speedPlayer at 20 on pickup, this becomes 18.
    /// </summary>
    private float skorostPriUskorenii;
    private GameObject Controller;
    private GUIGame guiGameController;

    public AudioClip soundHeart;
    public AudioClip soundShield;
    public AudioClip soundSpeed;
    public AudioClip soundDamage;
    public AudioClip soundCoin;
    public AudioClip soundGameOver;
    public AudioClip soundIama;
    public AudioClip soundFire;
    public AudioClip soundShieldDamage;
    public AudioClip soundDead;
    public AudioClip soundOpenMaker;
    public AudioClip soundKristal;

    public Object particleMonet;
    public Object particleMagnit;
    public Object particleHeart;
    public Object particleShield;
    public Object particleSpeed;
    public Object particleKristal;

	// Use this for initialization
	void Start () 
    {
        Holoville.HOTween.HOTween.Init(true, true, true);
        // The overwrite manager lets a newer tween on the same property take over from an older
        // one, such as the several speed tweens on speedPlayer.
        Holoville.HOTween.HOTween.EnableOverwriteManager(true);

        // These tag lookups throw a NullReferenceException on the next member access if no object
        // with that tag exists.
        Controller = GameObject.FindGameObjectWithTag("Controller");
        tunelContoller = Controller.GetComponent<CreateAndAnimeTunel>();

        playerPrefab = GameObject.FindGameObjectWithTag("Player");
        upravlenieController = playerPrefab.GetComponent<UpravleniePlayer>();
        objPlayer = GameObject.FindGameObjectWithTag("ObjPlayer");
        camera = GameObject.FindGameObjectWithTag("MainCamera");

        magnitPrefab = GameObject.FindGameObjectWithTag("MagnitPrefab");
        // The magnet object stays hidden until a Magnit pickup.
        magnitPrefab.SetActive(false);

        shieldPrefab = GameObject.FindGameObjectWithTag("prefabShield");

        guiGameController = Controller.GetComponent<GUIGame>();

        bodyPlayer = GameObject.FindGameObjectWithTag("BodyPlayer");

        nachUgolCameri = camera.transform.eulerAngles;

        // The saved skin names are indexed by GUIMenu.nomTextForPeople to pick the current skin
        // texture.
        string[] currentIconSet = Load.LoadStringArray(GUIMenu.keyArrNameSkin);
        Texture2D texForPeople = SkinsManager.TextureForName(currentIconSet[GUIMenu.nomTextForPeople]);
        texForPeople.filterMode = FilterMode.Point;
        izmenitTexturuNa(bodyPlayer, texForPeople);
        // Read back from bodyPlayer's own renderer after the skin is applied, so this is the
        // texture restored later.
        oldTexturePlayer = bodyPlayer.renderer.material.mainTexture;

        // HOTween.From animates from the given rotation to the current one. Loops(-1) repeats it
        // endlessly, and it stays paused until a shield is picked up.
        actionVrashenieShield = HOTween.From(shieldPrefab.transform, 1.0f,
			new TweenParms().Loops(-1).Prop("rotation", new Vector3(0, 720, 0))
			.Ease(EaseType.Linear));
        actionVrashenieShield.Pause();

        shieldPrefab.SetActive(false);
	}
	
    public void vostanovitCameru()
    {
        camera.transform.localRotation = Quaternion.Euler(nachUgolCameri);
    }

    /// <summary>
    /// Assigns the texture to every Renderer on the object and its children; Renderer.material
    /// gives each renderer its own material instance.
    /// </summary>
    public void izmenitTexturuNa(GameObject player, Texture newTex)
    {
        Renderer[] rens = player.GetComponentsInChildren<Renderer>();
        if (rens.Length > 0)
        {
            foreach (Renderer r in rens)
            {
                r.material.mainTexture = newTex;
            }
        }
    }
    /// <summary>
    /// Ends invulnerability and restores the skin. It also runs via Invoke 0.2 s after a lost life,
    /// which turns the damage texture back into the skin.
    /// </summary>
    private void otmenitBesmertie()
    {
		// Only a visible shield has a spin to pause and a timer to clear.
		if (shieldPrefab.active)
		{
			actionVrashenieShield.Pause();
			timerShield = 0f;
			actionTimerShield = null;
			shieldPrefab.SetActive(false);
		}

        besmertie = false;
        izmenitTexturuNa(bodyPlayer, oldTexturePlayer);
        shieldPrefab.SetActive(false);
    }
    /// <summary>
    /// Another pickup restarts the full window instead of stacking. The old timer is killed so its
    /// OnComplete cannot end the new shield early.
    /// </summary>
    public void activirovatShield()
    {
        besmertie = true;
        if (actionTimerShield != null)
            actionTimerShield.Kill();
        if (!shieldPrefab.active)
        {
            shieldPrefab.SetActive(true);
            actionVrashenieShield.Play();
        }
        
        timerShield = vremDeistShield;
        // Counts timerShield linearly from 10 to 0 over 10 s, then calls otmenitBesmertie.
        actionTimerShield = HOTween.To(this, vremDeistShield, new TweenParms()
            .Prop("timerShield", 0f).Ease(EaseType.Linear).OnComplete(otmenitBesmertie));
    }

    /// <summary>
    /// Unlocks once, when the score first reaches 1000. The static flag and the saved bool stop it
    /// from firing again.
    /// </summary>
    public void activirovatSkinsMaker()
    {
        if (!GUIMenu.activeSkinsMaker && scoreGame >= 1000)
        {
            if (GUIMenu.soundEnabled)
            {
                AudioSource.PlayClipAtPoint(soundOpenMaker, this.transform.position);
            }
            GUIMenu.activeSkinsMaker = true;
            Save.SaveBool(GUIMenu.keySkinsMaker, true);
            guiGameController.showMessagMaker();
        }
        
    }
    
    /// <summary>
    /// Dispatches on the other collider's tag; tags not listed below are ignored.
    /// </summary>
    void OnTriggerEnter(Collider other) 
    {
        string otherTag = other.gameObject.tag;
        Object partik;
        switch (otherTag)
        {
            case "Coin":
                if (GUIMenu.soundEnabled)
                {
                    AudioSource.PlayClipAtPoint(soundCoin, other.transform.position);
                }
                // A plain coin adds 1; Coin2 adds 5 and uses the heart particle.
                scoreGame += 1;
                activirovatSkinsMaker();
                partik = Instantiate(particleMonet, other.transform.position, Quaternion.identity);
                Destroy(partik, 0.5f);

                Destroy(other.gameObject);
                break;
            case "Coin2":
                if (GUIMenu.soundEnabled)
                {
                    AudioSource.PlayClipAtPoint(soundCoin, other.transform.position);
                }
                scoreGame += 5;
                activirovatSkinsMaker();
                partik = Instantiate(particleHeart, other.transform.position, Quaternion.identity);
                Destroy(partik, 0.5f);
                Destroy(other.gameObject);
                break;
            case "Kristal":
                if (GUIMenu.soundEnabled)
                {
                    AudioSource.PlayClipAtPoint(soundKristal, other.transform.position);
                }
                // The crystal total is saved on every pickup.
                guiGameController.tekKolKristalov++;
                Save.SaveInt(GUIMenu.keyKolKristalov, guiGameController.tekKolKristalov);
                partik = Instantiate(particleKristal, other.transform.position, Quaternion.identity);
                Destroy(partik, 0.5f);
                Destroy(other.gameObject);
                break;
            case "Heart":
                if (GUIMenu.soundEnabled)
                {
                    AudioSource.PlayClipAtPoint(soundHeart, other.transform.position);
                }
                partik = Instantiate(particleHeart, other.transform.position, Quaternion.identity);
                Destroy(partik, 0.5f);
                // At full lives, a heart turns into 25 points instead.
                if (kollive < 3)
                {
                    kollive++;
                }
                else
                {
                    scoreGame += 25;
                }
                Destroy(other.gameObject);
                break;
            case "Speed":
                if (GUIMenu.soundEnabled)
                {
                    AudioSource.PlayClipAtPoint(soundSpeed, other.transform.position);
                }
                // Music pitch stays raised until endZamedlSpeed resets it to 1.
                Controller.audio.pitch = 1.4f;
                partik = Instantiate(particleSpeed, other.transform.position, Quaternion.identity);
                Destroy(partik, 0.5f);
                // Only the first pickup raises the speed and records the return speed. For
                // example, speed 20 ramps to 28 and skorostPriUskorenii becomes 18. Later pickups
                // during a boost only extend it.
                if (!speedUvelichena)
                {
                    speedUvelichena = true;                    
                    actionSpeed2 = HOTween.To(upravlenieController, 0.2f, new TweenParms()
                        .Prop("speedPlayer", upravlenieController.speedPlayer + 8f).OnComplete(delegate() {
                            actionSpeed2 = null;
                        }));
                    skorostPriUskorenii = upravlenieController.speedPlayer - umenSpeedPriUskorenii;
                }
                // Kills the previous slow-down and timer so the boost restarts with a full 10 s.
                if (actionSpeed != null)
                {
                    actionSpeed.Kill();
                    actionTimerSpeed.Kill();
                }

                timerSpeed = vremDeistSpeed;
                actionTimerSpeed = HOTween.To(this, vremDeistSpeed, new TweenParms()
                    .Prop("timerSpeed", 0.0f).Ease(EaseType.Linear)
                    .OnComplete(delegate() {
                        timerSpeed = 0;
                    }
                    ));

                // After a 10 s delay, ramps speedPlayer down to skorostPriUskorenii (28 to 18 in
                // the example) over 0.2 s, then endZamedlSpeed clears the boost state.
                actionSpeed = HOTween.To(upravlenieController, 0.2f, new TweenParms()
                    .Delay(vremDeistSpeed).Prop("speedPlayer", skorostPriUskorenii)
                    .OnComplete(endZamedlSpeed));
                     
                Destroy(other.gameObject);
                break;
            // A pit costs a life even with a shield. All power-ups and jumps are cancelled, the
            // player snaps over the pit in 0.05 s, and objPlayer then drops to y = -3 over 0.5 s.
            case "Iama":
                if (GUIMenu.soundEnabled)
                {
                    AudioSource.PlayClipAtPoint(soundIama, other.transform.position);
                }
                stopAllActionWithJump(true);
                // Captured before stopPlayer so the player can resume at this speed.
                float tekSpeedPlayer = upravlenieController.speedPlayer;

                if (besmertie)
                {
                    izmenitTexturuNa(bodyPlayer, oldTexturePlayer);
                }
                otniatLive();
                upravlenieController.stopPlayer();
                HOTween.To(playerPrefab.transform, 0.05f, new TweenParms().Prop("position", 
                      new Vector3(other.transform.position.x, playerPrefab.transform.position.y, other.transform.position.z) ).Ease(EaseType.Linear));
                
                HOTween.To(objPlayer.transform, 0.5f, new TweenParms().Delay(0.05f)
                    .Prop("position", new PlugVector3Y (-3.0f)).Ease(EaseType.Linear)
                    .OnComplete(delegate() {
                        upravlenieController.sbrositPredPolojPlayer();
                        // With lives left, the player is put back at the saved speed and the pit
                        // removed at once; otherwise the pit is removed 0.3 s later.
                        if (kollive > 0)
                        {
                            upravlenieController.vistavitObjPlayerObratno(tekSpeedPlayer);
                            Destroy(other.gameObject);
                        }
                        else
                            Destroy(other.gameObject, 0.3f);
                    }
                ));
                break;
            case "Shield":
                if (GUIMenu.soundEnabled)
                {
                    AudioSource.PlayClipAtPoint(soundShield, other.transform.position);
                }
                partik = Instantiate(particleShield, other.transform.position, Quaternion.identity);
                Destroy(partik, 0.5f);
                activirovatShield();
                Destroy(other.gameObject);
                break;
            case "Spider":
                // While upravlenieController.prisedanieEnabled is set, spiders and walls are
                // passed without effect.
                if (upravlenieController.prisedanieEnabled)
                    return;
                // A shielded hit destroys the spider and costs no life.
                if (besmertie)
                {
                    if (GUIMenu.soundEnabled)
                    {
                        AudioSource.PlayClipAtPoint(soundShieldDamage, other.transform.position);
                    }
                    Destroy(other.gameObject);
                }
                else
                {
                    if (GUIMenu.soundEnabled)
                    {
                        AudioSource.PlayClipAtPoint(soundDamage, other.transform.position);
                    }
                    otniatLive();
                    // The shake is skipped when the hit ended the game.
                    if (kollive > 0)
                    {
                        potrestiCameru();
                    }
                    // false keeps any jump in progress; only power-ups are cancelled.
                    stopAllActionWithJump(false);
                    Destroy(other.gameObject);
                }
                break;
            case "Wall":
            case "Wall2":
                if (upravlenieController.prisedanieEnabled)
                    return;
                if (besmertie)
                {
                    if (GUIMenu.soundEnabled)
                    {
                        AudioSource.PlayClipAtPoint(soundShieldDamage, other.transform.position);
                    }

                    // Wall2 is never destroyed by a hit, shielded or not; Wall always is.
                    if (otherTag != "Wall2")
                    {
                        Destroy(other.gameObject);
                    }
                }
                else
                {
                    // Wall2 plays the fire sound and Wall the damage sound.
                    if ((otherTag == "Wall2") && GUIMenu.soundEnabled)
                    {
                        AudioSource.PlayClipAtPoint(soundFire, other.transform.position);
                    }
                    if ((otherTag == "Wall") && GUIMenu.soundEnabled)
                    {
                        AudioSource.PlayClipAtPoint(soundDamage, other.transform.position);
                    }
                    otniatLive();
                    if (kollive > 0)
                    {
                        potrestiCameru();
                    }
                    stopAllActionWithJump(false);
                    if (otherTag != "Wall2")
                    {
                        Destroy(other.gameObject);
                    }
                }
                break;
            // Unlike spiders and walls, Telejka is not avoided by prisedanieEnabled.
            case "Telejka":
                if (besmertie)
                {
                    if (GUIMenu.soundEnabled)
                    {
                        AudioSource.PlayClipAtPoint(soundShieldDamage, other.transform.position);
                    }
                    Destroy(other.gameObject);                   
                }
                else
                {
                    if (GUIMenu.soundEnabled)
                    {
                        AudioSource.PlayClipAtPoint(soundDamage, other.transform.position);
                    }
                    otniatLive();
                    if (kollive > 0)
                    {
                        potrestiCameru();
                    }
                    Destroy(other.gameObject);
                    stopAllActionWithJump(false);
                }
                break;
            case "Magnit":
                if (GUIMenu.soundEnabled)
                {
                    AudioSource.PlayClipAtPoint(soundHeart, other.transform.position);
                }
                partik = Instantiate(particleMagnit, other.transform.position, Quaternion.identity);
                Destroy(partik, 0.5f);
                magnitEnabled = true;
                magnitPrefab.SetActive(true);
                // Another pickup kills the running timer so its OnComplete cannot switch the new
                // magnet off early.
                if(actionTimerMagnit != null)
                {
                    actionTimerMagnit.Kill();
                }

                timerMagnit = vremDeistMagnit;
                actionTimerMagnit = HOTween.To(this, vremDeistMagnit, new TweenParms()
                    .Prop("timerMagnit", 0.0f).Ease(EaseType.Linear)
                    .OnComplete(otklMagnit));

                Destroy(other.gameObject);
                break;
        }
    }
    /// <summary>
    /// Completion of the magnet timer: hides the magnet object and clears the flag.
    /// </summary>
    private void otklMagnit()
    {
        timerMagnit = 0f;
        actionTimerMagnit = null;
        magnitPrefab.SetActive(false);
        magnitEnabled = false;
    }
    /// <summary>
    /// Yaws the camera to 3, then -3, then 0 degrees over 0.2 s in total. Loops(3, Yoyo) runs it
    /// forward, back and forward. The last tween's OnComplete clears the guard flag.
    /// </summary>
    private void potrestiCameru()
    {
        if (!trestiCameruEnabled)
        {
            trestiCameruEnabled = true;
            trestiCamerPoX = new Sequence(new SequenceParms().Loops(3, LoopType.Yoyo));

            trestiCamerPoX.Insert(0, HOTween.To(camera.transform, 0.05f, new TweenParms().Prop("localRotation", new Vector3(camera.transform.eulerAngles.x, 3, camera.transform.eulerAngles.z)).Ease(EaseType.Linear)));
            trestiCamerPoX.Insert(0.05f, HOTween.To(camera.transform, 0.1f, new TweenParms().Prop("localRotation", new Vector3(camera.transform.eulerAngles.x, -3, camera.transform.eulerAngles.z)).Ease(EaseType.Linear)));
            trestiCamerPoX.Insert(0.15f, HOTween.To(camera.transform, 0.05f, new TweenParms().Prop("localRotation", new Vector3(camera.transform.eulerAngles.x, 0, camera.transform.eulerAngles.z)).Ease(EaseType.Linear)
			                                        .OnComplete(delegate() { trestiCameruEnabled = false; })));

            trestiCamerPoX.Play();
        }
    }
    /// <summary>
    /// Kills a running shake and leaves the camera where it is; vostanovitCameru restores the
    /// starting angles.
    /// </summary>
    public void stopTrestCameru()
    {
        if (trestiCameruEnabled)
        {
            trestiCamerPoX.Kill();
            trestiCamerPoX = null;
        }
        trestiCameruEnabled = false;
    }
    /// <summary>
    /// Common end of a speed boost. Calling it again only re-sets the same values, which
    /// stopAllActionWithJump relies on.
    /// </summary>
    public void endZamedlSpeed()
    {
        if (actionTimerSpeed != null)
            actionTimerSpeed.Kill();
        actionTimerSpeed = null;
        timerSpeed = 0f;
        speedUvelichena = false;
        
        actionSpeed = null;
        Controller.audio.pitch = 1f;
    }
    /// <summary>
    /// With more than one life, removes one and shows the damage texture for 0.2 s. Otherwise the
    /// last life goes (1 to 0) and the tunnel controller's gameOver runs. Invoke calls the method
    /// by its name string.
    /// </summary>
    private void otniatLive()
    {
        if (kollive > 1)
        {
            kollive--;
            izmenitTexturuNa(bodyPlayer, texPlayerDamage);
            Invoke("otmenitBesmertie", 0.2f);
        }
        else
        {
            kollive--;
            tunelContoller.gameOver();
        }
    }
    /// <summary>
    /// Cancels every running power-up. otklJump also cancels the player's jump tweens, which only
    /// the pit case requests.
    /// </summary>
    public void stopAllActionWithJump(bool otklJump)
    {
        guiGameController.endRazgon();

        // Returns to the pre-boost speed at once: skorostPriUskorenii + 2, so 18 + 2 gives back
        // the 20 from the example.
        if (speedUvelichena)
        {
            upravlenieController.speedPlayer = skorostPriUskorenii + umenSpeedPriUskorenii;
        }
        // Several branches may call endZamedlSpeed in one pass; repeated calls are harmless.
        if (actionSpeed != null)
        {
            actionSpeed.Kill();
            endZamedlSpeed();
        }
        if (actionSpeed2 != null)
        {
            actionSpeed2.Kill();
            actionSpeed2 = null;
            endZamedlSpeed();
        }

        if (actionTimerSpeed != null)
        {
            actionTimerSpeed.Kill();
            actionTimerSpeed = null;
            timerSpeed = 0f;
            endZamedlSpeed();
        }
        // Clears the timer first, so otmenitBesmertie can still remove invulnerability and the
        // shield.
        if (actionTimerShield != null)
        {
            actionTimerShield.Kill();
            actionTimerShield = null;
            timerShield = 0f;
            otmenitBesmertie();
        }
        if (actionTimerMagnit != null)
        {
            actionTimerMagnit.Kill();
            actionTimerMagnit = null;
            magnitEnabled = false;
            magnitPrefab.SetActive(false);
            timerMagnit = 0f;
        }
        // Both jump tweens are killed and nulled so jumpEnabled can be reset.
        if (otklJump)
        {
            if (upravlenieController.actionJump != null)
            {
                upravlenieController.actionJump.Kill();
                upravlenieController.actionJump = null;
                upravlenieController.jumpEnabled = false;
            }
            if (upravlenieController.actionJump2 != null)
            {
                upravlenieController.actionJump2.Kill();
                upravlenieController.actionJump2 = null;
                upravlenieController.jumpEnabled = false;
            }
        }
    }

    /// <summary>
    /// Plays the death sound at this object's position when sound is enabled.
    /// </summary>
    public void playSoundDead()
    {
        if (GUIMenu.soundEnabled)
        {
            AudioSource.PlayClipAtPoint(soundDead, this.transform.position);
        }
    }
}
