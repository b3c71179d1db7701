/*
 * Runs a car-repair scene in stages, each started by the previous iTween move's completion
 * callback. Start recolors the car and slides the chains in, partsIn runs the belt, and stopBelt
 * unlocks parts 1 to 5. Update polls the child count of partsFixed: at 5 the camera pans and its
 * completion leads to dragParts for parts 6 to 9. At 9 the finale plays, and the two flags stop
 * each stage from repeating.
 */
using UnityEngine;

public class s6_Lights : MonoBehaviour {
	
	bool firstPartFixed;
	bool allPartsFixed;
	
	void Start () {
		firstPartFixed = false;
		allPartsFixed = false;
		
		GameObject.Find("car1").GetComponent<tk2dSprite>().color = new Color(1,1,1,1);
		// The sprite name repeats carColor twice, so a carColor of 3 selects "car33".
		GameObject.Find("car1").GetComponent<tk2dSprite>().SetSprite(GameObject.Find("car1").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("car"+GameManager.Instance.carColor+GameManager.Instance.carColor));
		
		// iTween calls partsIn by name on this object when the 2-second move ends.
		iTween.MoveTo(GameObject.Find("chains"),iTween.Hash("x",-3.5f,"y",1.04f,"islocal",true,"time",2,"easetype",iTween.EaseType.linear,"oncomplete","partsIn","oncompletetarget",gameObject));
	}
	
	void partsIn() {
		
		GameObject.Find("belt1").GetComponent<tk2dSpriteAnimator>().Play();
		
		iTween.MoveTo(GameObject.Find("parts"),iTween.Hash("x",0,"y",-2.49f,"islocal",true,"time",5,"easetype",iTween.EaseType.linear,"oncomplete","stopBelt","oncompletetarget",gameObject));
	}
	
	void stopBelt() {
		GameObject.Find("belt1").GetComponent<tk2dSpriteAnimator>().Stop();
		
		for(int i=1;i<=5;i++) {
			// Drag is added only after the belt has stopped, and the endless ping-pong scale makes
			// each part pulse.
			GameObject.Find("part"+i).AddComponent<s6_drag>();
			iTween.ScaleTo(GameObject.Find("part"+i),iTween.Hash("x",1.05f,"y",0.95f,"time",0.5f,"easetype",iTween.EaseType.easeOutElastic,"loopType",iTween.LoopType.pingPong));
		}
	}
	
	void chainMoveAgain() {
		iTween.MoveTo(GameObject.Find("chains"),iTween.Hash("x",5.13f,"y",1.04f,"islocal",true,"time",2,"easetype",iTween.EaseType.linear,"oncomplete","dragParts","oncompletetarget",gameObject));
	}
	
	void dragParts() {
		
		// Moves the shine sprite to its spot for the second half of the scene.
		GameObject.Find("shine").transform.localPosition = new Vector3(4.59f,0.42f);
		
		for(int i=6;i<=9;i++) {
			GameObject.Find("part"+i).AddComponent<s6_drag>();
			iTween.ScaleTo(GameObject.Find("part"+i),iTween.Hash("x",1.05f,"y",0.95f,"time",0.5f,"easetype",iTween.EaseType.easeOutElastic,"loopType",iTween.LoopType.pingPong));
		}
	}
	
	void nextEffect() {
		GameObject.Find("next").AddComponent<LeftArrowEffect>();
	}
	
	void next() {
		Application.LoadLevel(7);
	}
	
	void Update () {
		
		// This check runs every frame, so the flag is set in the same step to start the camera pan
		// once.
		if(GameObject.Find("partsFixed").transform.childCount==5 && !firstPartFixed) {
			iTween.MoveTo(GameObject.Find("tk2dCamera"),iTween.Hash("x",4.8f,"y",0,"islocal",true,"delay",0.2f,"time",2,"easetype",iTween.EaseType.linear,"oncomplete","chainMoveAgain","oncompletetarget",gameObject));
			
			firstPartFixed = true;
		}
		
		if(GameObject.Find("partsFixed").transform.childCount==9 && !allPartsFixed) {
			
			iTween.MoveTo(GameObject.Find("next"),iTween.Hash("x",8.67f,"y",-1.44f,"islocal",true,"time",1,"easetype",iTween.EaseType.easeInOutBack,"oncomplete","nextEffect","oncompletetarget",gameObject));
			
			GameObject.Find("finalstars").GetComponent<ParticleSystem>().Play();
			GameObject.Find("finalstars").GetComponent<AudioSource>().Play();
			
			// The ad is shown once, together with the finale, because allPartsFixed is set right
			// after.
			TsAdsManager.ShowUnityAd();
			
			allPartsFixed = true;
		}
	}
}
