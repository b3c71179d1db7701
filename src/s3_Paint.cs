/*
 * Runs the car-painting scene as a chain of iTween animations, where each step names the next
 * method in its oncomplete callback on this object. The car rolls in, a dialog drops and four
 * color buttons start pulsing. The first color choice is stored in GameManager.Instance.carColor,
 * changes the car1 sprite and brings in spray1. After the side pass, the camera pans to the car's
 * front, where only the chosen button returns for a second pass with spray2. Finishing that pass
 * hides the dialog, shows the next arrow and plays the final stars.
 */
using UnityEngine;

public class s3_Paint : MonoBehaviour {

	// Use this for initialization
	void Start () {
		for(int i=1; i<=4; i++){
			// Buttons stay disabled until sprayIn runs, so no color can be picked while the car
			// and dialog are still moving in.
			GameObject.Find("color"+i).GetComponent<tk2dButton>().enabled=false;		
		}
		// Reset to 0 so the scene starts with no stored choice; the later scenes read this value
		// to pick the car1 sprite.
		GameManager.Instance.carColor=0;
		iTween.MoveTo(GameObject.Find("chains")
		              ,iTween.Hash("x",-3.5f,"y",1.04f,"islocal",true,"time",2f,"easetype",iTween.EaseType.linear,"oncomplete","dialogIn","oncompletetarget",gameObject));
	}

	void dialogIn ()
	{
		iTween.MoveTo(GameObject.Find("dialog")
		              ,iTween.Hash("x",-3.82f,"y",-2.5f,"islocal",true,"time",1f,"easetype",iTween.EaseType.easeInOutBounce,"oncomplete","sprayIn","oncompletetarget",gameObject));
	}

	void sprayIn(){
	


		for(int i=1; i<=4; i++){
			GameObject.Find("color"+i).GetComponent<tk2dButton>().enabled=true;		
			// The pulse loops forever in ping-pong until Colors or ColorsAgain stops it with
			// iTween.Stop.
			iTween.ScaleTo(GameObject.Find("color"+i),iTween.Hash("x",1.05f,"y",1.05f,"delay",0.1f,"time",0.5f,"easetype",iTween.EaseType.easeOutElastic,"loopType",iTween.LoopType.pingPong));
				
		}
		

	
	}

	/// <summary>
	/// Stores the picked color, then disables all four buttons and fades them to alpha 0.4 so no
	/// second pick can happen during the first pass; num 2, for example, sets car1 to the sprite
	/// car2.
	/// </summary>
	void Colors(int num)
	{
		GameManager.Instance.carColor=num;
		for (int i = 1; i <= 4; i++) {
						GameObject.Find ("color" + i).GetComponent<tk2dButton> ().enabled = false;
						iTween.Stop (GameObject.Find ("color" + i));
						GameObject.Find ("color" + i).GetComponent<tk2dSprite> ().color = new Color (1f, 1f, 1f, 0.4f);
				} 
		GameObject.Find ("car1").GetComponent<tk2dSprite> ().SetSprite ( GameObject.Find ("car1").GetComponent<tk2dSprite> ().Collection.GetSpriteIdByName("car"+GameManager.Instance.carColor));

		iTween.MoveTo(GameObject.Find("spray1")
		              ,iTween.Hash("x",-7.66f,"y",-0.79f,"islocal",true,"delay",0.2f,"time",1f,"easetype",iTween.EaseType.easeInOutBounce,"oncomplete","dragSpray1","oncompletetarget",gameObject));
	}

	void dragSpray1(){
		// spray1 gets its dragging and button-scale components only after it arrives, so it can't
		// be grabbed mid-flight.
		GameObject.Find ("spray1").AddComponent<s3_drag> ();
		GameObject.Find ("spray1").AddComponent<ScaleBtnEffect>();
	}

	/// <summary>
	/// Public entry point for the end of the side pass; it slides the spray away and then pans the
	/// camera.
	/// </summary>
	public void carSidePaint (GameObject spray1) {
		iTween.MoveTo(spray1
		              ,iTween.Hash("x",-11.62f,"y",-0.79f,"islocal",true,"delay",0.2f,"time",1f,"easetype",iTween.EaseType.easeInOutBack,"oncomplete","moveCam","oncompletetarget",gameObject));
	}

	void moveCam(){
		iTween.MoveTo(GameObject.Find("tk2dCamera")
		              ,iTween.Hash("x",4.8f,"y",0.0f,"islocal",true,"time",2f,"easetype",iTween.EaseType.linear,"oncomplete","carMoves","oncompletetarget",gameObject));
	}

	void carMoves(){
		GameObject.Find ("car1").GetComponent<tk2dSprite> ().color = new Color (1f, 1f, 1f, 0f);
		// car1 is made fully transparent and car switches to its front sprite once the camera has
		// reached x 4.8.
		GameObject.Find ("car").GetComponent<tk2dSprite> ().SetSprite ( GameObject.Find ("car").GetComponent<tk2dSprite> ().Collection.GetSpriteIdByName("front"));
		iTween.MoveTo(GameObject.Find("chains"),iTween.Hash("x",4.12f,"y",1.04f,"islocal",true,"time",2f,"easetype",iTween.EaseType.linear,"oncomplete","dialogbox","oncompletetarget",gameObject));
	}

	void dialogbox(){
		iTween.MoveTo(GameObject.Find("dialog")
		              ,iTween.Hash("x",4.09f,"y",-2.5f,"islocal",true,"time",1f,"easetype",iTween.EaseType.easeInOutBounce,"oncomplete","spray2In","oncompletetarget",gameObject));
	}

	void spray2In(){

		// Only the button matching the stored color is re-enabled at full alpha; the other three
		// stay disabled and faded from Colors.
		GameObject.Find ("color" + GameManager.Instance.carColor).GetComponent<tk2dButton> ().enabled = true;
		GameObject.Find ("color" + GameManager.Instance.carColor).GetComponent<tk2dSprite> ().color = new Color (1f, 1f, 1f, 1f);
		iTween.Resume(GameObject.Find("color"+GameManager.Instance.carColor));
		iTween.ScaleTo(GameObject.Find("color"+GameManager.Instance.carColor),iTween.Hash("x",1.05f,"y",1.05f,"delay",0.1f,"time",0.5f,"easetype",iTween.EaseType.easeOutElastic,"loopType",iTween.LoopType.pingPong));

		// Every button's TouchDown now names ColorsAgain, so a press on the re-enabled button goes
		// to the second-pass method instead of Colors.
		for (int i = 1; i <=4; i++) {
			GameObject.Find ("color" + i).GetComponent<tk2dButton> ().TouchDown = "ColorsAgain";		
		}
	}

	/// <summary>
	/// The num argument is not read. The stored color appears twice in the sprite name, so carColor
	/// 3 gives car33.
	/// </summary>
	void ColorsAgain(int num)
	{
		GameObject.Find ("color"+GameManager.Instance.carColor).GetComponent<tk2dButton> ().enabled=false;		

		iTween.Stop(GameObject.Find("color"+GameManager.Instance.carColor));
		GameObject.Find("color"+GameManager.Instance.carColor).GetComponent<tk2dSprite>().color=new Color(1f,1f,1f,0.4f);
		GameObject.Find ("car1").GetComponent<tk2dSprite> ().SetSprite ( GameObject.Find ("car1").GetComponent<tk2dSprite> ().Collection.GetSpriteIdByName("car"+GameManager.Instance.carColor+GameManager.Instance.carColor));
		
		iTween.MoveTo(GameObject.Find("spray2")
		              ,iTween.Hash("x",7.66f,"y",-0.79f,"islocal",true,"delay",0.2f,"time",1f,"easetype",iTween.EaseType.easeInOutBounce,"oncomplete","dragSpray2","oncompletetarget",gameObject));
	}

	void dragSpray2(){
		GameObject.Find ("spray2").AddComponent<s3_drag> ();
		GameObject.Find ("spray2").AddComponent<ScaleBtnEffect>();
	}
	
	public void carFrontSidePaint (GameObject spray2) {
		iTween.MoveTo(spray2
		              ,iTween.Hash("x",11.62f,"y",-0.79f,"islocal",true,"delay",0.2f,"time",1f,"easetype",iTween.EaseType.easeInOutBack,"oncomplete","dialogBoxOut","oncompletetarget",gameObject));
	}

	void dialogBoxOut(){

		// Lowers the dialog off screen to y -4.69 before shwNext brings the arrow in.
		iTween.MoveTo(GameObject.Find("dialog")
		              ,iTween.Hash("x",4.09f,"y",-4.69f,"islocal",true,"time",1f,"easetype",iTween.EaseType.easeInOutBack,"oncomplete","shwNext","oncompletetarget",gameObject));
	}

	void shwNext(){
		iTween.MoveTo(GameObject.Find("next")
		              ,iTween.Hash("x",5.62f,"y",-2.51f,"islocal",true,"time",1f,"easetype",iTween.EaseType.easeInOutBounce,"oncomplete","nextEffect","oncompletetarget",gameObject));
		GameObject.Find ("finalstars").GetComponent<ParticleSystem> ().Play ();
		GameObject.Find ("finalstars").GetComponent<AudioSource> ().Play ();
	}

	void nextEffect(){
		GameObject.Find("next").AddComponent<LeftArrowEffect>();
	}

	void next(){
		// Loads the scene at build index 4.
		Application.LoadLevel(4);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
