/*
 * Runs the doors scene: the car rolls in, the belt brings parts, and iTween oncomplete callbacks
 * and Invoke delays lead through welding the first two parts, placing five more, gluing in two
 * passes, and a roller stage. Update counts the children of partsFixed to decide when the welder
 * (2 children) and then the glue tool (7 children) appear. The glue stage uses gluCount and
 * gluCheck to run twice. After that the camera pans, the chains move the car on, the rollers run
 * for 8 seconds and the next arrow appears.
 */
using UnityEngine;

public class s5_Doors : MonoBehaviour {

	bool firstPartFixed;
	bool allPartsFixed;
	GameObject weldingTool;
	int gluCount;
	int gluCheck;
	/// <summary>
	/// Static and shared; it is reset in Start and set true both when parts 1 and 2 become
	/// draggable and when the welder does.
	/// </summary>
	public static bool weld;
	// Use this for initialization
	void Start () {
		weldingTool = null;
		// Cleared so the first and second runs of dragGlu can set rect1 and rect2 fresh in this
		// scene.
		GameManager.Instance.rect1=false;
		GameManager.Instance.rect2=false;
		gluCount=0;
		gluCheck=0;
		weld=false;
		firstPartFixed=false;
		allPartsFixed=false;
		GameObject.Find ("car1").GetComponent<tk2dSprite> ().color = new Color (1f, 1f, 1f, 1f);
		GameObject.Find ("car1").GetComponent<tk2dSprite> ().SetSprite ( GameObject.Find ("car1").GetComponent<tk2dSprite> ().Collection.GetSpriteIdByName("car"+GameManager.Instance.carColor));
				iTween.MoveTo(GameObject.Find("chains")
				              ,iTween.Hash("x",-3.5f,"y",1.04f,"islocal",true,"time",2f,"easetype",iTween.EaseType.linear,"oncomplete","partsIn","oncompletetarget",gameObject));
		}

	void partsIn(){

		GameObject.Find ("belt1").GetComponent<tk2dSpriteAnimator> ().Play ();
		iTween.MoveTo(GameObject.Find("parts")
		              ,iTween.Hash("x",0f,"y",-2.49f,"islocal",true,"time",5f,"easetype",iTween.EaseType.linear,"oncomplete","stopBelt","oncompletetarget",gameObject));
	}
	
	void stopBelt(){

		GameObject.Find ("belt1").GetComponent<tk2dSpriteAnimator> ().Stop ();
		// Two parts are made draggable first, and Update waits for two children under partsFixed
		// before calling the welder in.
		for (int i = 1; i <=2; i++) {
			GameObject.Find ("part"+i).AddComponent<s5_drag>();
			iTween.ScaleTo(GameObject.Find("part"+i),iTween.Hash("x",1.05f,"y",0.95f,"time",0.5f,"easetype",iTween.EaseType.easeOutElastic,"loopType",iTween.LoopType.pingPong));
		}

		weld=true;
		
	}

	void dragWelder(){
		
		GameObject.Find ("welder").AddComponent<s5_drag> ();
		iTween.ScaleTo(GameObject.Find("welder"),iTween.Hash("x",1.05f,"y",0.95f,"time",0.5f,"easetype",iTween.EaseType.easeOutElastic,"loopType",iTween.LoopType.pingPong));
		weld = true;
		
	}

	public void weldingDone (GameObject welder) {
		weldingTool = welder;

		// The welding lasts 3 seconds before stopWelding runs.
		Invoke ("stopWelding", 3f);
		
	}

	void stopWelding(){
		// The drag component and collider are removed so the welder can't be picked up again once
		// it leaves.
		Destroy (weldingTool.GetComponent<s5_drag>());
		Destroy (weldingTool.GetComponent<BoxCollider>());
		GameObject.Find ("Flare").GetComponent<ParticleSystem> ().Stop ();
		GameObject.Find ("arrw1").GetComponent<tk2dSprite> ().color = new Color (1f, 1f, 1f, 0f);
		GameObject.Find ("spark").GetComponent<AudioSource> ().Play ();
		GameObject.Find ("task").GetComponent<AudioSource> ().Play ();
		GameObject.Find ("shine").GetComponent<ParticleSystem> ().Play ();
		// Random.Range with int arguments excludes the upper bound, so one of voice1 to voice5
		// plays.
		GameObject.Find ("voice"+Random.Range(1,6)).GetComponent<AudioSource> ().Play ();
		GameObject.Find ("spark").GetComponent<AudioSource> ().Stop ();
		iTween.MoveTo(weldingTool
		              ,iTween.Hash("x",-12f,"y",-0.21f,"islocal",true,"time",1f,"easetype",iTween.EaseType.easeInOutBack,"oncomplete","otherParts","oncompletetarget",gameObject));
	}

	void otherParts(){
		// Five more parts, part3 to part7, which together with parts 1 and 2 give the seven
		// children Update waits for.
		for (int i = 3; i <=7; i++) {
			GameObject.Find ("part"+i).AddComponent<s5_drag>();
			iTween.ScaleTo(GameObject.Find("part"+i),iTween.Hash("x",1.05f,"y",0.95f,"time",0.5f,"easetype",iTween.EaseType.easeOutElastic,"loopType",iTween.LoopType.pingPong));
			
		}
	}

	void dragGlu(){

		// The first call sets rect1. The second, after stopMove returns the glue, resets its scale
		// to 1, resumes and restarts the pulse, and sets rect2.
		gluCount++;
		if (gluCount > 1) {
			GameObject.Find("glu").AddComponent<s5_drag>();
			GameObject.Find("glu").transform.localScale=new Vector3(1f,1f,1f);
			iTween.Resume(GameObject.Find("glu"));
			iTween.ScaleTo(GameObject.Find("glu"),iTween.Hash("x",1.05f,"y",0.95f,"time",0.5f,"easetype",iTween.EaseType.easeOutElastic,"loopType",iTween.LoopType.pingPong));
			GameManager.Instance.rect2=true;
		} else {
			GameObject.Find("glu").AddComponent<s5_drag>();
			iTween.ScaleTo(GameObject.Find("glu"),iTween.Hash("x",1.05f,"y",0.95f,"time",0.5f,"easetype",iTween.EaseType.easeOutElastic,"loopType",iTween.LoopType.pingPong));
			GameManager.Instance.rect1=true;
		}

	
	}
	/// <summary>
	/// gluCheck1 and gluCheck2 each slide the glue to their own spot, (-4.25, 0.81) or (-2.81,
	/// 0.78), and both end in stopMove.
	/// </summary>
	public void gluCheck1(GameObject glu){
		iTween.MoveTo(glu
				              ,iTween.Hash("x",-4.25f,"y",0.81f,"islocal",true,"time",1f,"easetype",iTween.EaseType.linear,"oncomplete","stopMove","oncompletetarget",gameObject));
	}

	void stopMove(){
		// Counts finished glue passes: the first (1) sends the glue back to (-1.82, -1.82) and
		// into dragGlu for a second pass, and the second (2) sends it off to x 11.53 and pans the
		// camera.
		gluCheck++;
		if (gluCheck > 1) {
			iTween.Stop(GameObject.Find("glu"));
			iTween.MoveTo(GameObject.Find("glu")
			              ,iTween.Hash("x",11.53f,"y",-1.82f,"islocal",true,"delay",0.2f,"time",1f,"easetype",iTween.EaseType.easeInOutBounce,"oncomplete","moveCam","oncompletetarget",gameObject));
				} else {
						iTween.Stop (GameObject.Find ("glu"));
						iTween.MoveTo(GameObject.Find("glu")
				              ,iTween.Hash("x",-1.82f,"y",-1.82f,"islocal",true,"delay",0.2f,"time",1f,"easetype",iTween.EaseType.easeInOutBounce,"oncomplete","dragGlu","oncompletetarget",gameObject));
				}
	}

	public void gluCheck2(GameObject glu){
		iTween.MoveTo(glu
		              ,iTween.Hash("x",-2.81f,"y",0.78f,"islocal",true,"time",1f,"easetype",iTween.EaseType.linear,"oncomplete","stopMove","oncompletetarget",gameObject));
	}
		
	void moveCam(){
		iTween.MoveTo(GameObject.Find("tk2dCamera")
		              ,iTween.Hash("x",4.8f,"y",0.0f,"islocal",true,"delay",0.3f,"time",2f,"easetype",iTween.EaseType.linear,"oncomplete","chainMoveAgain","oncompletetarget",gameObject));
	}

	void chainMoveAgain(){
		iTween.MoveTo(GameObject.Find("chains")
		              ,iTween.Hash("x",5.71f,"y",1.04f,"islocal",true,"time",2f,"easetype",iTween.EaseType.linear,"oncomplete","rollers","oncompletetarget",gameObject));
	}

	void rollers(){
		for (int i = 1; i <=2; i++) {
			GameObject.Find ("roller"+i).GetComponent<tk2dSpriteAnimator> ().Play ();		
		}

		// Both rollers move back and forth on x in ping-pong until stopRollers stops them after 8
		// seconds.
		iTween.MoveTo(GameObject.Find("roller1")
		              ,iTween.Hash("x",4.7f,"y",1.26f,"islocal",true,"time",2f,"easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.pingPong));
		iTween.MoveTo(GameObject.Find("roller2")
		              ,iTween.Hash("x",5.77f,"y",1.26f,"islocal",true,"time",2f,"easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.pingPong));
		Invoke ("stopRollers", 8f);
	}

	void stopRollers(){
		for (int i = 1; i <=2; i++) {
			// Each roller's tween and sprite animation are stopped before the next arrow appears.
			iTween.Stop (GameObject.Find ("roller"+i));		
			GameObject.Find ("roller"+i).GetComponent<tk2dSpriteAnimator> ().Stop ();
		}
			iTween.MoveTo(GameObject.Find("next")
		              ,iTween.Hash("x",8.67f,"y",-1.44f,"islocal",true,"time",1f,"easetype",iTween.EaseType.easeInOutBack,"oncomplete","nextEffect","oncompletetarget",gameObject));
		GameObject.Find ("finalstars").GetComponent<ParticleSystem> ().Play ();
		GameObject.Find ("finalstars").GetComponent<AudioSource> ().Play ();
	}
	
	void nextEffect(){
		GameObject.Find("next").AddComponent<LeftArrowEffect>();
	}
	
	void next(){
		// Loads the scene at build index 6.
		Application.LoadLevel(6);
	}


	// Update is called once per frame
	void Update () {
		
		// The two flags make each trigger fire once, since the child count stays the same over
		// many frames.
		if (GameObject.Find ("partsFixed").transform.childCount == 2 && firstPartFixed==false) {
			iTween.MoveTo(GameObject.Find("welder")
			              ,iTween.Hash("x",-7.43f,"y",-0.21f,"islocal",true,"delay",0.3f,"time",1f,"easetype",iTween.EaseType.easeInOutBounce,"oncomplete","dragWelder","oncompletetarget",gameObject));
			firstPartFixed=true;
		}
		if (GameObject.Find ("partsFixed").transform.childCount == 7 && allPartsFixed==false) {
			iTween.MoveTo(GameObject.Find("glu")
			              ,iTween.Hash("x",-1.82f,"y",-1.82f,"islocal",true,"delay",0.2f,"time",1f,"easetype",iTween.EaseType.easeInOutBounce,"oncomplete","dragGlu","oncompletetarget",gameObject));
			allPartsFixed=true;
		}
		
	}
}
