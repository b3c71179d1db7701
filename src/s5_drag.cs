/*
 * Lets a sprite be dragged by the mouse and handles its drop according to its tag or name. On
 * press, the object's tween pauses, the object rises to sorting order 60 and its hints appear.
 * Each drag frame moves the object under the cursor and checks its goal area. A successful drop
 * removes this component and the collider, so the object stays where it is. The welder and glu
 * branches report to s5_Doors and clear the GameManager rect flags they use. Any other release
 * returns the object to the position and sorting order recorded in Start.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]

public class s5_drag : MonoBehaviour {


	public event System.Action ActionDownEvent;
    public event System.Action ActionMoveEvent;
    public event System.Action ActionUpEvent;

	private Vector3 screenPoint;

    /// <summary>
    /// Distance from the cursor's world point to the object at press time, so the object keeps its
    /// grab point while it follows the cursor.
    /// </summary>
    private Vector3 offset;
	/// <summary>
	/// Starting position, read in Start; a release without a completed drop puts the object back
	/// here.
	/// </summary>
	public Vector3 pos;
	/// <summary>
	/// Sorting order read in Start, restored on release after the press raised it to 60.
	/// </summary>
	public int sort_ord;
	
	/// <summary>
	/// Limits the success sound, shine and random voice to the first successful placement by this
	/// component.
	/// </summary>
	public bool check;

	// Use this for initialization
	void Start () {
		pos = gameObject.transform.position;
		sort_ord = gameObject.GetComponent<tk2dSprite>().SortingOrder;
		check = true;
		}

	/// <summary>
	/// A part is accepted when its centre lies within 0.5 units of the target's centre on both
	/// axes. For example, a target at (0, 0) accepts a part at (0.4, -0.3) but not one at (0.6, 0).
	/// </summary>
	void place_sprites(string first_object, string second_object){

		if ((GameObject.Find(first_object).transform.position.x > (GameObject.Find(second_object).transform.position.x - 0.5f))){
		  if ((GameObject.Find(first_object).transform.position.y > (GameObject.Find(second_object).transform.position.y - 0.5f))){
			if ((GameObject.Find(first_object).transform.position.x < (GameObject.Find(second_object).transform.position.x + 0.5f))){
			  if ((GameObject.Find(first_object).transform.position.y < (GameObject.Find(second_object).transform.position.y + 0.5f))){
				// Plays the feedback before the cleanup, using one of five voice objects chosen by
				// Random.Range(1, 6), which returns 1 to 5.
				if(check){
					GameObject.Find("task").GetComponent<AudioSource>().Play();
					GameObject.Find("shine").GetComponent<ParticleSystem>().Play();
					GameObject.Find("voice"+Random .Range (1,6)).GetComponent<AudioSource>().Play();
					check = false;
				}
				
				// Removing the drag component and the collider ends dragging. Unity destroys them
				// at frame end, so the lines below still run.
				Destroy(GameObject.Find(first_object).GetComponent(typeof(s5_drag)));
				Destroy(GameObject.Find(first_object).GetComponent(typeof(BoxCollider)));
				iTween.Stop(GameObject.Find(first_object));
				// The target moves under "partsFixed", becomes opaque, and the dragged part
				// becomes invisible, so the target stands in for it.
				GameObject.Find(second_object).transform.parent = GameObject.Find("partsFixed").transform;
				GameObject.Find (first_object).GetComponent<tk2dSprite>().color = new Color (1,1,1,0);
				GameObject.Find (second_object).GetComponent<tk2dSprite>().color = new Color (1,1,1,1);
				
				
			  }
			}
		  }
		}


	}




	void OnMouseDown(){
        // The object's offset from the cursor's world point at the press, converted at
        // screenPoint.z depth, the same depth the drag uses.
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));

		if (gameObject.transform.tag == "parts") {

			iTween.Pause(gameObject);
			gameObject.GetComponent<tk2dSprite>().SortingOrder = 60;
			// Shows the target, named after this part plus "a", at half alpha as a placement hint.
			GameObject.Find (gameObject.transform.name + "a").GetComponent<tk2dSprite>().color = new Color (1,1,1,0.5f);

			
		} 

		if (gameObject.transform.name == "welder") {
			GameObject.Find("spark").GetComponent<AudioSource>().Play();
			iTween.Pause(gameObject);
			gameObject.GetComponent<tk2dSprite>().SortingOrder = 60;

			GameObject.Find ("arrw1").GetComponent<tk2dSprite>().color = new Color (1,1,1,1);
			GameObject.Find ("Flare").GetComponent<ParticleSystem>().Play();
		}

		if (gameObject.transform.name == "glu") {
			// Plays one of five sounds, "random1" to "random5", chosen at random.
			GameObject.Find("random"+Random .Range (1,6)).GetComponent<AudioSource>().Play();
			iTween.Pause(gameObject);
			gameObject.GetComponent<tk2dSprite>().SortingOrder = 60;

			// A slot's arrow is shown only while its flag says the slot is unfilled.
			if(GameManager.Instance.rect1)
				GameObject.Find ("arrw2").GetComponent<tk2dSprite>().color = new Color (1,1,1,1);

			if(GameManager.Instance.rect2)
				GameObject.Find ("arrw3").GetComponent<tk2dSprite>().color = new Color (1,1,1,1);

		}

        // Listeners are notified after this component's own press handling.
        if (ActionDownEvent != null)
        {
            ActionDownEvent();
        }
	}

    void OnMouseDrag(){

        Vector3 cursorPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);

        Vector3 cursorPosition = Camera.main.ScreenToWorldPoint(cursorPoint) + offset;

        // The dragged object is held at z = 0 for as long as the drag lasts.
        gameObject.transform.position = new Vector3(cursorPosition.x, cursorPosition.y, 0f);

		if (gameObject.transform.tag == "parts") {
			place_sprites(gameObject.transform.name,gameObject.transform.name + "a");
		}

		if (gameObject.transform.name == "welder") {

			// Welder target area: x in (-5.53, -2.05), y in (-0.77, 1.06).
			if ((gameObject.transform.position.x > -5.53f)){
			  if ((gameObject.transform.position.y > (-0.77f))){
				if ((gameObject.transform.position.x < (-2.05f))){
				  if ((gameObject.transform.position.y < (1.06f))){
					if (s5_Doors.weld){
						// The static weld flag is cleared before weldingDone is called, so the
						// call happens once even if the drag stays in the area for many frames.
						s5_Doors.weld = false;
						GameObject.Find("s5_Doors").GetComponent<s5_Doors>().weldingDone(gameObject);
					}
				  }
				}
			  }
			}
		}

		if (gameObject.transform.name == "glu") {
			
			// First glue slot: x in (-5.41, -4.08), y in (0.59, 1.5), accepted only while rect1 is
			// set.
			if ((gameObject.transform.position.x > -5.41f)){
			  if ((gameObject.transform.position.y > (0.59f))){
				if ((gameObject.transform.position.x < (-4.08f))){
				  if ((gameObject.transform.position.y < (1.5f))){
					if (GameManager.Instance.rect1){
						Destroy(gameObject.GetComponent(typeof (s5_drag)));
						Destroy(gameObject.GetComponent(typeof(BoxCollider)));


						gameObject.transform.localPosition = new Vector3(-4.87f,0.81f);
						// A 3 degree tilt plus a looping ping-pong to -3 degrees every 0.1 s makes
						// the glue shake in place.
						gameObject.transform.Rotate(new Vector3(0f, 0f, 3f));
						iTween.RotateTo(gameObject, iTween.Hash("z", -3f, "time", 0.1f, "easeType", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));

						GameManager.Instance.rect1 = false;
						GameObject.Find ("arrw2").GetComponent<tk2dSprite>().color = new Color (1,1,1,0); 
						GameObject.Find("s5_Doors").GetComponent<s5_Doors>().gluCheck1(gameObject);
					}
				  }
				}
			  }
			}
			
			// Second glue slot: x in (-4.33, -2.8), y in (0.56, 1.53), gated by rect2. This area
			// overlaps the first slot between x -4.33 and -4.08, so which slot takes the glue
			// depends on which flags are still set.
			if ((gameObject.transform.position.x > -4.33f)){
			  if ((gameObject.transform.position.y > (0.56f))){
				if ((gameObject.transform.position.x < (-2.8f))){
				  if ((gameObject.transform.position.y < (1.53f))){
					if (GameManager.Instance.rect2){
						Destroy(gameObject.GetComponent(typeof (s5_drag)));
						Destroy(gameObject.GetComponent(typeof(BoxCollider)));


						gameObject.transform.localPosition = new Vector3(-3.97f,0.78f);
						gameObject.transform.Rotate(new Vector3(0f, 0f, 3f));
						iTween.RotateTo(gameObject, iTween.Hash("z", -3f, "time", 0.1f, "easeType", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));

						GameManager.Instance.rect2 = false;
						GameObject.Find ("arrw3").GetComponent<tk2dSprite>().color = new Color (1,1,1,0); 
						GameObject.Find("s5_Doors").GetComponent<s5_Doors>().gluCheck2(gameObject);
					}
				  }
				}
			  }
			}
		}


        if (ActionMoveEvent != null)
        {
            ActionMoveEvent();
        }
	}



	void OnMouseUp(){
		
		Cursor.visible = true;
		
		// After an unfinished drag, hides the hint, resumes the tween and returns the part to its
		// home position and order.
		if (gameObject.transform.tag == "parts") {
			GameObject.Find (gameObject.transform.name + "a").GetComponent<tk2dSprite>().color = new Color (1,1,1,0);
			
			iTween.Resume(gameObject);
			gameObject.GetComponent<tk2dSprite>().SortingOrder = sort_ord;
			gameObject.transform.position = pos;
			
		}

		if (gameObject.transform.name == "welder") {
			GameObject.Find ("arrw1").GetComponent<tk2dSprite>().color = new Color (1,1,1,0);
			
			iTween.Resume(gameObject);
			gameObject.GetComponent<tk2dSprite>().SortingOrder = sort_ord;
			gameObject.transform.position = pos;
			// Stops the flare and the spark sound that the press started.
			GameObject.Find ("Flare").GetComponent<ParticleSystem>().Stop();
			GameObject.Find("spark").GetComponent<AudioSource>().Stop();
		}

		if (gameObject.transform.name == "glu") {
			
			iTween.Resume(gameObject);
			gameObject.GetComponent<tk2dSprite>().SortingOrder = sort_ord;
			gameObject.transform.position = pos;

			// Hides only arrows of slots still open; the arrow of a filled slot was hidden when it
			// was filled.
			if(GameManager.Instance.rect1)
				GameObject.Find ("arrw2").GetComponent<tk2dSprite>().color = new Color (1,1,1,0); 

			if(GameManager.Instance.rect2)
				GameObject.Find ("arrw3").GetComponent<tk2dSprite>().color = new Color (1,1,1,0); 

		}

        if (ActionUpEvent != null)
        {
            ActionUpEvent();
        }
	}


	// end
}
