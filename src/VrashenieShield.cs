using UnityEngine;

using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using Holoville.HOTween.Plugins.Core;
using Holoville.HOTween.Core;

public class VrashenieShield : MonoBehaviour {
	
	private Tweener actionVrashenie;

	void Awake () {
		HOTween.Init(false, false, true);
		HOTween.EnableOverwriteManager(true);
		// From runs from 720 degrees back to the current rotation, giving two turns per second,
		// repeated forever.
		actionVrashenie = HOTween.From(gameObject.transform,1f, new TweenParms ().Loops(-1)
		                               .Prop("rotation",new Vector3(0f,720f,0f))
		                               	.Ease(EaseType.Linear));
		// Paused here and started in Start, so it runs only once the object is active. OnDisable
		// pauses it again and OnEnable plays it when the object is shown again.
		actionVrashenie.Pause();
	}

	void Start () {
		actionVrashenie.Play();
	}
	void OnEnable(){
		actionVrashenie.Play();
	}
	void OnDisable(){
		actionVrashenie.Pause();
	}
}
