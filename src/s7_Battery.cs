/*
 * Drives a repair scene with the same staged flow as the lights scene, but with parts 1 to 4 only.
 * Once Update sees four children under partsFixed, it pans the camera. The pan's completion runs
 * chainMoveAgain, which hides the bonnet and the "a" part sprites and moves the chains. The chains
 * then start rollers, and a timed Invoke ends them in stopRollers, which brings in the next button
 * and plays the stars. The scene ends on that timer rather than on a second parts count.
 */
using UnityEngine;

public class s7_Battery : MonoBehaviour {
	
	bool firstPartFixed;
	bool allPartsFixed;
	
	public GameObject Parts;
	
	void Start () {
		firstPartFixed = false;
		allPartsFixed = false;
		
		GameObject.Find("car1").GetComponent<tk2dSprite>().color = new Color(1,1,1,1);
		// With a carColor of 2 the sprite looked up is "car22".
		GameObject.Find("car1").GetComponent<tk2dSprite>().SetSprite(GameObject.Find("car1").GetComponent<tk2dSprite>().Collection.GetSpriteIdByName("car"+GameManager.Instance.carColor+GameManager.Instance.carColor));
		
		iTween.MoveTo(GameObject.Find("chains"),iTween.Hash("x",-3.5f,"y",1.04f,"islocal",true,"time",2,"easetype",iTween.EaseType.linear,"oncomplete","partsIn","oncompletetarget",gameObject));
	}
	
	void partsIn() {
		
		GameObject.Find("belt1").GetComponent<tk2dSpriteAnimator>().Play();
		
		iTween.MoveTo(
			GameObject.Find("parts"),
			iTween.Hash(
				"x",0,
				"y",-2.49f,
				"islocal",true,
				"time",5,
				"easetype",iTween.EaseType.linear,
				"oncomplete","stopBelt",
				"oncompletetarget",gameObject
				)
			);
	}
	
	void stopBelt() {
		GameObject.Find("belt1").GetComponent<tk2dSpriteAnimator>().Stop();
		
		for(int i=1;i<=4;i++) {
			// Parts become draggable only once the belt has stopped.
			GameObject.Find("part"+i).AddComponent<s7_drag>();
			iTween.ScaleTo(
				GameObject.Find("part"+i),
				iTween.Hash(
					"x",1.05f,
					"y",0.95f,
					"time",0.5f,
					"easetype",iTween.EaseType.easeOutElastic,
					"loopType",iTween.LoopType.pingPong
					)
				);
		}
	}
	
	
	void chainMoveAgain() {
		
		// An alpha of 0 hides these sprites while leaving their objects in the scene.
		GameObject.Find("bonnet").GetComponent<tk2dSprite>().color = new Color(1,1,1,0);
		GameObject.Find("bonnetfront").GetComponent<tk2dSprite>().color = new Color(1,1,1,0);
		
		GameObject.Find("shine").transform.localPosition = new Vector3(4.59f,0.42f);
		
		for(int i=1;i<=4;i++) {
			// Each part N has a matching "partNa" sprite that is hidden here, so part1a to part4a
			// must exist.
			GameObject.Find("part"+i+"a").GetComponent<tk2dSprite>().color = new Color(1,1,1,0);
		}
		
		iTween.MoveTo(
			GameObject.Find("chains"),
			iTween.Hash(
				"x",5.13f,
				"y",1.04f,
				"islocal",true,
				"time",2,
				"easetype",iTween.EaseType.linear,
				"oncomplete","rollers",
				"oncompletetarget",gameObject
				)
			);
	}
	
	void rollers() {
	
		// The roller animation and its position tween run together, and stopRollers halts both.
		GameObject.Find("roller1").GetComponent<tk2dSpriteAnimator>().Play();
		
		iTween.MoveTo(
			GameObject.Find("roller1"),
			iTween.Hash(
				"x",3.53f,
				"y",1.26f,
				"islocal",true,
				"time",2,
				"easetype",iTween.EaseType.linear,
				"looptype",iTween.LoopType.pingPong
				)
			);
		
		// The roller ping-pongs with no end, so this delayed call ends it after 6 seconds, three
		// 2-second legs.
		Invoke("stopRollers",6);
		
	}
	
	void stopRollers() {
		
		// The looping tween is stopped before the next button moves in, so the roller does not
		// keep ping-ponging.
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
		// Loads the scene at build index 9.
		Application.LoadLevel(9);
	}
	
	void Update () {
		
		// The flag keeps the pan from restarting on later frames, while the count stays at 4.
		if(GameObject.Find("partsFixed").transform.childCount==4 && !firstPartFixed) {
			iTween.MoveTo(GameObject.Find("tk2dCamera"),iTween.Hash("x",4.8f,"y",0,"islocal",true,"delay",0.2f,"time",2,"easetype",iTween.EaseType.linear,"oncomplete","chainMoveAgain","oncompletetarget",gameObject));
			
			firstPartFixed = true;
		}
	}
}
