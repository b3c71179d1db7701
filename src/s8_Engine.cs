/*
 * Runs an engine-repair scene. Start drops the engine in, and shwParts then grows parts 1 to 7 in
 * turn. When the part7 tween ends, dragParts makes parts 1 to 6 draggable. Update watches the
 * child count of partsFixed: at 6 it unlocks part7, and at 7 it brings in the next button and
 * plays the stars. Each flag lets its stage run once.
 */
using UnityEngine;

public class s8_Engine : MonoBehaviour {
	
	bool firstPartFixed;
	bool allPartsFixed;
	
	void Start () {
		
		firstPartFixed = false;
		allPartsFixed = false;
		
		iTween.MoveTo(GameObject.Find("engine"),iTween.Hash("x",0,"y",-0.63f,"islocal",true,"time",1,"easetype",iTween.EaseType.easeInOutBounce,"oncomplete","shwParts","oncompletetarget",gameObject));
	}
	
	void shwParts() {
		// Delays rise in steps of 0.2 s from 0.1 to 1.3, each with a 1 s tween.
		iTween.ScaleTo(GameObject.Find("part1"),iTween.Hash("x",1,"y",1,"delay",0.1f,"time",1,"easetype",iTween.EaseType.easeOutElastic));
		iTween.ScaleTo(GameObject.Find("part2"),iTween.Hash("x",1,"y",1,"delay",0.3f,"time",1,"easetype",iTween.EaseType.easeOutElastic));
		iTween.ScaleTo(GameObject.Find("part3"),iTween.Hash("x",1,"y",1,"delay",0.5f,"time",1,"easetype",iTween.EaseType.easeOutElastic));
		iTween.ScaleTo(GameObject.Find("part4"),iTween.Hash("x",1,"y",1,"delay",0.7f,"time",1,"easetype",iTween.EaseType.easeOutElastic));
		iTween.ScaleTo(GameObject.Find("part5"),iTween.Hash("x",1,"y",1,"delay",0.9f,"time",1,"easetype",iTween.EaseType.easeOutElastic));
		iTween.ScaleTo(GameObject.Find("part6"),iTween.Hash("x",1,"y",1,"delay",1.1f,"time",1,"easetype",iTween.EaseType.easeOutElastic));
		// Part7 ends last, at 1.3 + 1 = 2.3 s, so its callback fires only after every part has
		// finished growing.
		iTween.ScaleTo(GameObject.Find("part7"),iTween.Hash("x",1,"y",1,"delay",1.3f,"time",1,"easetype",iTween.EaseType.easeOutElastic,"oncomplete","dragParts","oncompletetarget",gameObject));
	}
	
	void dragParts() {
		
		// Part7 is left out here and is unlocked only after the other six are fixed.
		for(int i=1;i<=6;i++) {
			GameObject.Find("part"+i).AddComponent<s8_drag>();
			iTween.ScaleTo(GameObject.Find("part"+i),iTween.Hash("x",1.05f,"y",0.95f,"time",0.5f,"easetype",iTween.EaseType.easeOutElastic,"loopType",iTween.LoopType.pingPong));
		}
	}
	
	void nextEffect() {
		GameObject.Find("next").AddComponent<LeftArrowEffect>();
	}
	
	void next() {
		// Loads the scene at build index 8.
		Application.LoadLevel(8);
	}
	
	void Update () {
		
		// Part7 is unlocked once, when exactly six parts sit under partsFixed.
		if(GameObject.Find("partsFixed").transform.childCount==6 && !firstPartFixed) {
			GameObject.Find("part7").AddComponent<s8_drag>();
			iTween.ScaleTo(GameObject.Find("part7"),iTween.Hash("x",1.05f,"y",0.95f,"time",0.5f,"easetype",iTween.EaseType.easeOutElastic,"loopType",iTween.LoopType.pingPong));
			
			firstPartFixed = true;
		}
		
		if(GameObject.Find("partsFixed").transform.childCount==7 && !allPartsFixed) {
			
			// The next button stops at a different spot than in the other scenes.
			iTween.MoveTo(GameObject.Find("next"),iTween.Hash("x",3.69f,"y",-2.22f,"islocal",true,"time",1,"easetype",iTween.EaseType.easeInOutBack,"oncomplete","nextEffect","oncompletetarget",gameObject));
			
			GameObject.Find("finalstars").GetComponent<ParticleSystem>().Play();
			GameObject.Find("finalstars").GetComponent<AudioSource>().Play();
			
			allPartsFixed = true;
		}
			
		
	}
}
