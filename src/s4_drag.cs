/*
 * Lets a sprite be dragged with the mouse and react to where it is dropped, with behaviour chosen
 * by the object's tag or name. On press, the object's tween pauses, it rises to sorting order 60,
 * and it shows its hint sprites. Each drag frame moves it under the cursor and tests it against
 * its goal. A goal hit removes the drag component, so the object stays put. Any release that is
 * not a hit returns the object to the position and sorting order stored in Start. The welder and
 * machine branches hand completion to s4_Fixing and clear the GameManager rect flags they consume.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]

public class s4_drag : MonoBehaviour {



	public event System.Action ActionDownEvent;
    public event System.Action ActionMoveEvent;
    public event System.Action ActionUpEvent;

	private Vector3 screenPoint;

    /// <summary>
    /// World-space gap between the object and the cursor at press time, so the grab point stays
    /// under the cursor instead of the object jumping to it.
    /// </summary>
    private Vector3 offset;
	/// <summary>
	/// Home position recorded in Start; OnMouseUp snaps the object back here after a drag that did
	/// not complete.
	/// </summary>
	public Vector3 pos;
	/// <summary>
	/// Sorting order recorded in Start and restored on release, undoing the raise to 60 made on
	/// press.
	/// </summary>
	public int sort_ord;

	/// <summary>
	/// Set true in Start and cleared after the first success feedback, so the sound, shine and
	/// voice play at most once per component instance.
	/// </summary>
	public bool check;


	// Use this for initialization
	void Start () {
		pos = gameObject.transform.position;
		// Needs a tk2dSprite on the same object; without one, reading SortingOrder throws.
		sort_ord = gameObject.GetComponent<tk2dSprite>().SortingOrder;
		check = true;
	}

	/// <summary>
	/// Snaps a part onto its target once the part's centre is within 0.5 units of the target's
	/// centre on both x and y. For example, with the target at (2, 1) and the part at (2.3, 0.6), x
	/// is inside (1.5, 2.5) and y is inside (0.5, 1.5), so the placement completes.
	/// </summary>
	void place_sprites(string first_object, string second_object){
		 
		if ((GameObject.Find(first_object).transform.position.x > (GameObject.Find(second_object).transform.position.x - 0.5f))){
		  if ((GameObject.Find(first_object).transform.position.y > (GameObject.Find(second_object).transform.position.y - 0.5f))){
			if ((GameObject.Find(first_object).transform.position.x < (GameObject.Find(second_object).transform.position.x + 0.5f))){
			  if ((GameObject.Find(first_object).transform.position.y < (GameObject.Find(second_object).transform.position.y + 0.5f))){
				// Unity destroys the component at the end of the frame, so the rest of this method
				// still runs. Afterwards no mouse messages reach it, so OnMouseUp does not send
				// the part back to pos.
				Destroy(GameObject.Find(first_object).GetComponent(typeof(s4_drag)));
				if(check){
					GameObject.Find("task").GetComponent<AudioSource>().Play();
					GameObject.Find("shine").GetComponent<ParticleSystem>().Play();
					GameObject.Find("voice"+Random .Range (1,6)).GetComponent<AudioSource>().Play();
					check = false;
				}
				iTween.Stop(GameObject.Find(first_object));
				// Moving the target under "partsFixed" groups finished targets under one parent.
				GameObject.Find(second_object).transform.parent = GameObject.Find("partsFixed").transform;
				// The dragged part becomes fully transparent and the target becomes opaque, so the
				// target appears to take the part's place.
				GameObject.Find (first_object).GetComponent<tk2dSprite>().color = new Color (1,1,1,0);
				GameObject.Find (second_object).GetComponent<tk2dSprite>().color = new Color (1,1,1,1);


			  }
			}
		  }
		}


	}




	

	void OnMouseDown(){

        // Uses screenPoint.z as the depth for the screen-to-world conversion; OnMouseDrag uses the
        // same depth, so the offset stays consistent between the two.
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));

		if (gameObject.transform.tag == "parts") {
		
			iTween.Pause(gameObject);
			gameObject.GetComponent<tk2dSprite>().SortingOrder = 60;
			// Targets follow a naming rule: a part named N has its target named N + "a", shown
			// here at half alpha as a hint.
			GameObject.Find (gameObject.transform.name + "a").GetComponent<tk2dSprite>().color = new Color (1,1,1,0.5f);
		
		}

		if (gameObject.transform.name == "welder") {
			GameObject.Find("spark").GetComponent<AudioSource>().Play();
			iTween.Pause(gameObject);
			gameObject.GetComponent<tk2dSprite>().SortingOrder = 60;
			
			GameObject.Find ("arrw1").GetComponent<tk2dSprite>().color = new Color (1,1,1,1);
			GameObject.Find ("Flare").GetComponent<ParticleSystem>().Play();
		}

		if (gameObject.transform.name == "machine") {
			iTween.Pause(gameObject);
			gameObject.GetComponent<tk2dSprite>().SortingOrder = 60;

			// An arrow is shown only while its slot is still open; each flag is cleared when the
			// machine is placed in that slot.
			if(GameManager.Instance.rect1)
				GameObject.Find ("arrw2").GetComponent<tk2dSprite>().color = new Color (1,1,1,1);

			if(GameManager.Instance.rect2)
				GameObject.Find ("arrw3").GetComponent<tk2dSprite>().color = new Color (1,1,1,1);

		}

        // External listeners run after the built-in handling for this press.
        if (ActionDownEvent != null)
        {
            ActionDownEvent();
        }

	}

	void OnMouseDrag(){

        Vector3 cursorPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);

        Vector3 cursorPosition = Camera.main.ScreenToWorldPoint(cursorPoint) + offset;

        // z is forced to -1 while dragging, whatever the offset says.
        gameObject.transform.position = new Vector3(cursorPosition.x, cursorPosition.y, -1f);

		if (gameObject.transform.tag == "parts") {
			place_sprites(gameObject.transform.name,gameObject.transform.name + "a");
		}

		if (gameObject.transform.name == "welder") {
			// The welder counts as over its target when it is inside x (-5.53, -2.05) and y
			// (-0.77, 1.06).
			if ((gameObject.transform.position.x > -5.53f)){
			  if ((gameObject.transform.position.y > (-0.77f))){
				if ((gameObject.transform.position.x < (-2.05f))){
				  if ((gameObject.transform.position.y < (1.06f))){
					if (s4_Fixing.weld){
						// The static flag is cleared before the call, so later drag frames inside
						// the zone do not call weldingDone again.
						s4_Fixing.weld = false;
						GameObject.Find("s4_Fixing").GetComponent<s4_Fixing>().weldingDone(gameObject);
					}
				  }
				}
			  }
			}
		}

		if (gameObject.transform.name == "machine") {
			// The first machine slot is x (2.42, 3.8) and y (-0.85, 0.58). It is accepted only
			// while rect1 is set.
			if ((gameObject.transform.position.x > 2.42f)){
			  if ((gameObject.transform.position.y > (-0.85f))){
				if ((gameObject.transform.position.x < (3.8f))){
				  if ((gameObject.transform.position.y < (0.58f))){
					if (GameManager.Instance.rect1){
						// Removing this component and the collider ends all dragging of the
						// machine, which then stays in the slot.
						Destroy(gameObject.GetComponent(typeof (s4_drag)));
						Destroy(gameObject.GetComponent(typeof (BoxCollider)));
						GameObject.Find("drill").GetComponent<AudioSource>().Play();

						gameObject.transform.localPosition = new Vector3(3.18f,-0.11f);
						// Tilting to +6 degrees and then ping-ponging to -6 degrees every 0.1 s
						// makes the machine rock between the two angles.
						gameObject.transform.Rotate(new Vector3(0f, 0f, 6f));
						iTween.RotateTo(gameObject, iTween.Hash("z", -6f, "time", 0.1f, "easeType", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));

						GameManager.Instance.rect1 = false;
						GameObject.Find ("arrw2").GetComponent<tk2dSprite>().color = new Color (1,1,1,0); 
						GameObject.Find("s4_Fixing").GetComponent<s4_Fixing>().machineCheck(gameObject);
					}
				  }
				}
			  }
			}
			
			// The second slot is x (6.6, 8.17) and y (-0.79, 0.64), gated by rect2. Both slots are
			// tested in the same frame, but the first success clears the flag it used.
			if ((gameObject.transform.position.x > 6.6f)){
			  if ((gameObject.transform.position.y > (-0.79f))){
				if ((gameObject.transform.position.x < (8.17f))){
				  if ((gameObject.transform.position.y < (0.64f))){
					if (GameManager.Instance.rect2){
						Destroy(gameObject.GetComponent(typeof (s4_drag)));
						Destroy(gameObject.GetComponent(typeof (BoxCollider)));
						GameObject.Find("drill").GetComponent<AudioSource>().Play();

						gameObject.transform.localPosition = new Vector3(7.35f,-0.11f);
						gameObject.transform.Rotate(new Vector3(0f, 0f, 6f));
						iTween.RotateTo(gameObject, iTween.Hash("z", -6f, "time", 0.1f, "easeType", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));

						GameManager.Instance.rect2 = false;
						GameObject.Find ("arrw3").GetComponent<tk2dSprite>().color = new Color (1,1,1,0); 
						GameObject.Find("s4_Fixing").GetComponent<s4_Fixing>().machineCheck(gameObject);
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

		// A release that did not complete hides the hint, resumes the tween and puts the part back
		// at its home position and sorting order.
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
			// Stops the flare that was started on press.
			GameObject.Find ("Flare").GetComponent<ParticleSystem>().Stop();
		}

		if (gameObject.transform.name == "machine") {
			
			iTween.Resume(gameObject);
			gameObject.GetComponent<tk2dSprite>().SortingOrder = sort_ord;
			gameObject.transform.position = pos;

			// Only arrows for slots that are still open are hidden; the arrow of a filled slot was
			// already hidden when the slot was filled.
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


}
