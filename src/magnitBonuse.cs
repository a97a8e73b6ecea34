/*
 * Pulls coins toward this object. In Start it finds the UpravleniePlayer on the object tagged
 * "Player". Then, for every physics step that a collider tagged Coin or Coin2 stays in its
 * trigger, it starts a tween moving that coin to this object's current position.
 */
using UnityEngine;

using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using Holoville.HOTween.Plugins.Core;
using Holoville.HOTween.Core;

public class magnitBonuse : MonoBehaviour {

	public bool magnitEnabled=false;
	private UpravleniePlayer upravlenieController;

	void Start () {
		HOTween.Init(true, true, true);
		HOTween.EnableOverwriteManager(true);
		GameObject playerObj = GameObject.FindGameObjectWithTag ("Player");
		upravlenieController = playerObj.GetComponent <UpravleniePlayer>();
	}

	void OnTriggerStay(Collider other){
		string tag = other.gameObject.tag;
		if(tag == "Coin" || tag == "Coin2"){
			// Duration is the distance divided by the player's speed, times 0.5. For example, 6
			// units at speed 15 gives 0.2 s, so a faster player pulls coins in sooner.
			float time = Vector3.Distance(other.transform.position,transform.position)
				/upravlenieController.speedPlayer*0.5f;
			HOTween.To(other.gameObject.transform,time,new TweenParms().Prop("position",transform.position)
			               .Ease(EaseType.EaseInCubic));
		}
	}

	void magnit(Collider other){
		if(other.gameObject!=null){
			HOTween.To(other.gameObject.transform,0.3f,new TweenParms().Prop("position",transform.position)
			               .Ease(EaseType.EaseOutCubic)
			               .OnComplete(()=>{
				magnit(other);
			}));
		}
	}
}
