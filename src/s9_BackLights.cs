/*
 * Runs a back-lights repair scene in two rounds of parts, then an automatic roller stage. stopBelt
 * unlocks parts 4 to 10 first, and Update unlocks parts 1 to 3 when partsFixed holds 7 children.
 * At 10 children the camera pans, and its completion leads to chainMoveAgain and then rollers. The
 * rollers run on a timer until stopRollers brings in the next button and plays the stars.
 */
using UnityEngine;

public class s9_BackLights : MonoBehaviour {
	
	bool firstPartFixed;
	bool allPartsFixed;
	
	void Start () {
		
		firstPartFixed = false;
		allPartsFixed = false;
		
		GameObject.Find("car").GetComponent<tk2dSprite>().color = new Color(1,1,1,1);
		// With a carColor of 1 the sprite becomes "car11".
		GameObject.Find("car").GetComponent<tk2dSprite>().SetSprite(GameObject.Find("car").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("car"+GameManager.Instance.carColor+GameManager.Instance.carColor));
		
		iTween.MoveTo(GameObject.Find("chains"),iTween.Hash("x",-4.23f,"y",0.58f,"islocal",true,"time",2,"easetype",iTween.EaseType.linear,"oncomplete","partsIn","oncompletetarget",gameObject));
	}
	
	void partsIn() {
		
		GameObject.Find("belt1").GetComponent<tk2dSpriteAnimator>().Play();
		
		iTween.MoveTo(GameObject.Find("parts"),iTween.Hash("x",0,"y",-2.49f,"islocal",true,"time",5,"easetype",iTween.EaseType.linear,"oncomplete","stopBelt","oncompletetarget",gameObject));
	}
	
	void stopBelt() {
		GameObject.Find("belt1").GetComponent<tk2dSpriteAnimator>().Stop();
		
		// This first round holds the seven parts 4 to 10, which matches the count of 7 that Update
		// checks.
		for(int i=4;i<=10;i++) {
			GameObject.Find("part"+i).AddComponent<s9_drag>();
			iTween.ScaleTo(GameObject.Find("part"+i),iTween.Hash("x",1.05f,"y",0.95f,"time",0.5f,"easetype",iTween.EaseType.easeOutElastic,"loopType",iTween.LoopType.pingPong));
		}
	}
	
	
	void chainMoveAgain() {
		
		// The chains' completion starts the roller stage, not more dragging.
		iTween.MoveTo(GameObject.Find("chains"),iTween.Hash("x",4.92f,"y",0.58f,"islocal",true,"time",2,"easetype",iTween.EaseType.linear,"oncomplete","rollers","oncompletetarget",gameObject));
	}
	
	void rollers() {
	
		GameObject.Find("roller1").GetComponent<tk2dSpriteAnimator>().Play();
		
		GameObject.Find("shine").transform.localPosition = new Vector3(4.59f,0.42f);
		
		iTween.MoveTo(GameObject.Find("roller1"),iTween.Hash("x",3.53f,"y",1.26f,"islocal",true,"time",2,"easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.pingPong));
		
		// The 6 s delay covers three 2-second legs of the ping-pong before stopRollers halts it.
		Invoke("stopRollers",6);
		
	}
	
	void stopRollers() {
		
		// Stops the endless tween first, then the animation, so the roller stays still.
		iTween.Stop(GameObject.Find("roller1"));
		GameObject.Find("roller1").GetComponent<tk2dSpriteAnimator>().Stop();
		
		iTween.MoveTo(GameObject.Find("next"),iTween.Hash("x",8.67f,"y",-1.44f,"islocal",true,"time",1,"easetype",iTween.EaseType.easeInOutBack,"oncomplete","nextEffect","oncompletetarget",gameObject));
			
		GameObject.Find("finalstars").GetComponent<ParticleSystem>().Play();
		GameObject.Find("finalstars").GetComponent<AudioSource>().Play();
	}
	
	
	void nextEffect() {
		GameObject.Find("next").AddComponent<LeftArrowEffect>();
	}
	
	void next() {
		// Loads the scene at build index 10.
		Application.LoadLevel(10);
	}
	
	void Update () {
		
		if(GameObject.Find("partsFixed").transform.childCount==7 && !firstPartFixed) {
			// Parts 1 to 3 are unlocked only once the first seven are fixed.
			for(int i=1;i<=3;i++) {
				GameObject.Find("part"+i).AddComponent<s9_drag>();
				iTween.ScaleTo(GameObject.Find("part"+i),iTween.Hash("x",1.05f,"y",0.95f,"time",0.5f,"easetype",iTween.EaseType.easeOutElastic,"loopType",iTween.LoopType.pingPong));
			}
			
			firstPartFixed = true;
		}
		
		// Ten children means that both rounds are done. This pan starts the automatic part of the
		// scene.
		if(GameObject.Find("partsFixed").transform.childCount==10 && !allPartsFixed) {
			iTween.MoveTo(GameObject.Find("tk2dCamera"),iTween.Hash("x",4.8f,"y",0,"islocal",true,"delay",0.2f,"time",2,"easetype",iTween.EaseType.linear,"oncomplete","chainMoveAgain","oncompletetarget",gameObject));
			
			allPartsFixed = true;
		}
			
		
	}
}
