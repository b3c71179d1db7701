/*
 * Runs the parts-fixing scene: the car rolls in on the chain, the belt carries parts in, and the
 * player drags parts, a welder and a machine, with each step started from an iTween oncomplete
 * callback or an Invoke delay. Update watches the child count of partsFixed to move from placing
 * parts to welding and then to the machine stage. The machine stage runs twice, counted by
 * machineCount and machineOutCheck, before the next arrow appears. The stored car color picks the
 * car1 sprite at start.
 */
using UnityEngine;

public class s4_Fixing : MonoBehaviour {

	/// <summary>
	/// These two flags latch, so each Update trigger fires once even though Update sees the same
	/// child count on many frames.
	/// </summary>
	bool firstPartFixed;
	bool allPartsFixed;
	GameObject weldingTool;
	GameObject firstPosMach, secPosMach;
	int machineCount;
	int machineOutCheck;
	/// <summary>
	/// Static, so other scripts can read it without a reference; it is reset in Start and set once
	/// the welder becomes draggable.
	/// </summary>
	public static bool weld;
	// Use this for initialization
	void Start () {
		firstPartFixed=false;
		allPartsFixed=false;
		weldingTool=null;
		firstPosMach=null;
		secPosMach=null;
		machineCount=0;
		machineOutCheck=0;
		weld=false;
		// Cleared so the machine stage starts fresh; dragMachine sets rect1 on its first run and
		// rect2 on its second.
		GameManager.Instance.rect1=false;
		GameManager.Instance.rect2=false;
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
		// Only part1 is draggable at first; the other five wait until partsBlinks runs after the
		// camera pan.
		GameObject.Find ("part1").AddComponent<s4_drag> ();

		iTween.ScaleTo(GameObject.Find("part1"),iTween.Hash("x",1.05f,"y",0.95f,"time",0.5f,"easetype",iTween.EaseType.easeOutElastic,"loopType",iTween.LoopType.pingPong));

	}

	void carMoves(){
		iTween.MoveTo(GameObject.Find("chains")
		              ,iTween.Hash("x",5.4f,"y",1.04f,"islocal",true,"time",2f,"easetype",iTween.EaseType.linear,"oncomplete","partsBlinks","oncompletetarget",gameObject));
	}

	void partsBlinks(){

		for (int i = 2; i <=6; i++) {
			GameObject.Find ("part"+i).AddComponent<s4_drag>();
			iTween.ScaleTo(GameObject.Find("part"+i),iTween.Hash("x",1.05f,"y",0.95f,"time",0.5f,"easetype",iTween.EaseType.easeOutElastic,"loopType",iTween.LoopType.pingPong));
			
		}


	}

	void dragWelder(){

		GameObject.Find ("welder").AddComponent<s4_drag> ();
		iTween.ScaleTo(GameObject.Find("welder"),iTween.Hash("x",1.05f,"y",0.95f,"time",0.5f,"easetype",iTween.EaseType.easeOutElastic,"loopType",iTween.LoopType.pingPong));
		weld = true;

	}

	public void weldingDone (GameObject welder) {
		weldingTool = welder;
		// The welder stays in place for 3 seconds, the welding time, before stopWelding sends it
		// away.
		Invoke ("stopWelding", 3f);

	}

	void stopWelding(){
		// Removing the drag component and the collider keeps the welder from being grabbed again
		// after it leaves.
		Destroy (weldingTool.GetComponent<s4_drag>());
		Destroy (weldingTool.GetComponent<BoxCollider>());
		GameObject.Find ("Flare").GetComponent<ParticleSystem> ().Stop ();
		GameObject.Find ("arrw1").GetComponent<tk2dSprite> ().color = new Color (1f, 1f, 1f, 0f);
		GameObject.Find ("spark").GetComponent<AudioSource> ().Stop ();
		iTween.MoveTo(weldingTool
		              ,iTween.Hash("x",-1.35f,"y",6.14f,"islocal",true,"time",1f,"easetype",iTween.EaseType.easeInOutBack,"oncomplete","camMoves","oncompletetarget",gameObject));
	}

	void camMoves(){
		// Puts shine at the car's new position before the camera pans there.
		GameObject.Find ("shine").transform.localPosition = new Vector3 (4.75f, 0.32f);

		iTween.MoveTo(GameObject.Find("tk2dCamera")
		              ,iTween.Hash("x",4.8f,"y",0.0f,"islocal",true,"delay",0.3f,"time",2f,"easetype",iTween.EaseType.linear,"oncomplete","carMoves","oncompletetarget",gameObject));

	}

	void dragMachine(){

		// The first call (count 1) takes the else branch and sets rect1. The second call, from
		// firstStop, resets the scale the stopped pulse left behind, resumes and restarts the
		// pulse, and sets rect2.
		machineCount++;
		if (machineCount > 1) {
			GameObject.Find("machine").AddComponent<s4_drag>();
			GameObject.Find("machine").transform.localScale=new Vector3(1f,1f,1f);
			iTween.Resume(GameObject.Find("machine"));
			iTween.ScaleTo(GameObject.Find("machine"),iTween.Hash("x",1.05f,"y",0.95f,"time",0.5f,"easetype",iTween.EaseType.easeOutElastic,"loopType",iTween.LoopType.pingPong));
			GameManager.Instance.rect2=true;

		} else {
			GameObject.Find("machine").AddComponent<s4_drag>();
			iTween.ScaleTo(GameObject.Find("machine"),iTween.Hash("x",1.05f,"y",0.95f,"time",0.5f,"easetype",iTween.EaseType.easeOutElastic,"loopType",iTween.LoopType.pingPong));
			GameManager.Instance.rect1=true;
		}

	
	}
	public void machineCheck(GameObject machine){
		firstPosMach=machine;
		// The machine runs for 3 seconds before firstStop handles it; only the last machine passed
		// in is kept.
		Invoke ("firstStop", 3f);
	
	}

	void firstStop(){
		// The first pass (count 1) returns the machine to its start spot and calls dragMachine
		// again; the second sends it off to x 11.6 and shows the next arrow.
		machineOutCheck++;
		if (machineOutCheck > 1) {
			iTween.Stop(firstPosMach);
			gameObject.transform.Rotate(new Vector3(0f,0f,0f));
			iTween.MoveTo(GameObject.Find("machine")
			              ,iTween.Hash("x",11.6f,"y",-0.11f,"islocal",true,"time",1f,"easetype",iTween.EaseType.easeInOutBack,"oncomplete","shwNext","oncompletetarget",gameObject));
		} else {
						iTween.Stop(firstPosMach);
						gameObject.transform.Rotate (new Vector3 (0f, 0f, 0f));
						iTween.MoveTo (GameObject.Find ("machine")
			              , iTween.Hash ("x", 7.75f, "y", -1.17f, "islocal", true, "time", 0.7f, "easetype", iTween.EaseType.easeInOutBack, "oncomplete", "dragMachine", "oncompletetarget", gameObject));
				}
		GameObject.Find ("drill").GetComponent<AudioSource> ().Stop ();
	}

	void shwNext(){
		iTween.MoveTo(GameObject.Find("next")
		              ,iTween.Hash("x",8.67f,"y",-1.44f,"islocal",true,"time",1f,"easetype",iTween.EaseType.easeInOutBack,"oncomplete","nextEffect","oncompletetarget",gameObject));
		GameObject.Find ("finalstars").GetComponent<ParticleSystem> ().Play ();
		GameObject.Find ("finalstars").GetComponent<AudioSource> ().Play ();
	}
	
	void nextEffect(){
		GameObject.Find("next").AddComponent<LeftArrowEffect>();
	}
	
	void next(){
		// Loads the scene at build index 5.
		Application.LoadLevel(5);
	}
	// Update is called once per frame
	void Update () {

		// One child brings the welder in, and six bring the machine in; six matches part1 through
		// part6, the parts made draggable in this scene.
		if (GameObject.Find ("partsFixed").transform.childCount == 1 && firstPartFixed==false) {
			iTween.MoveTo(GameObject.Find("welder")
			              ,iTween.Hash("x",-1.73f,"y",-0.72f,"islocal",true,"delay",0.3f,"time",1f,"easetype",iTween.EaseType.easeInOutBounce,"oncomplete","dragWelder","oncompletetarget",gameObject));
			firstPartFixed=true;
				}
		if (GameObject.Find ("partsFixed").transform.childCount == 6 && allPartsFixed==false) {
			iTween.MoveTo(GameObject.Find("machine")
					              ,iTween.Hash("x",7.75f,"y",-1.17f,"islocal",true,"time",1f,"easetype",iTween.EaseType.easeInOutBack,"oncomplete","dragMachine","oncompletetarget",gameObject));
			allPartsFixed=true;
		}

	}
}
