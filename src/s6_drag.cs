/*
 * Gives objects tagged "parts" mouse dragging with snap-to-target placement. On press, one of five
 * random sounds plays, the tween pauses, the part rises to sorting order 60, and its target (its
 * name plus "a") shows at half alpha. Each drag frame moves the part and checks whether it lies
 * within 0.5 units of the target on both axes. If it does, the part's drag component and collider
 * are removed, the part is hidden and the target is shown opaque. Otherwise, releasing restores
 * the part's starting position and order.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]

public class s6_drag : MonoBehaviour {

	public event System.Action ActionDownEvent;
    public event System.Action ActionMoveEvent;
    public event System.Action ActionUpEvent;

	private Vector3 screenPoint;

	private Vector3 offset;
	/// <summary>
	/// Start position, recorded in Start and restored on an unfinished release.
	/// </summary>
	public Vector3 pos;
	public int sort_ord;
	
	/// <summary>
	/// Allows the success feedback to play only once per component.
	/// </summary>
	public bool check;

	// Use this for initialization
	void Start () {
		pos = gameObject.transform.position;
		sort_ord = gameObject.GetComponent<tk2dSprite>().SortingOrder;
		check = true;
	}

	void place_sprites(string first_object, string second_object){
		
		// For example, a target at (1, 1) accepts a part at (1.2, 0.7), because both differences
		// are under 0.5.
		if ((GameObject.Find(first_object).transform.position.x > (GameObject.Find(second_object).transform.position.x - 0.5f))){
		  if ((GameObject.Find(first_object).transform.position.y > (GameObject.Find(second_object).transform.position.y - 0.5f))){
			if ((GameObject.Find(first_object).transform.position.x < (GameObject.Find(second_object).transform.position.x + 0.5f))){
			  if ((GameObject.Find(first_object).transform.position.y < (GameObject.Find(second_object).transform.position.y + 0.5f))){
				// The removal takes effect at the end of the frame, so the remaining steps still
				// apply to the part.
				Destroy(GameObject.Find(first_object).GetComponent(typeof(s6_drag)));
				Destroy(GameObject.Find(first_object).GetComponent(typeof(BoxCollider)));
				if(check){
					GameObject.Find("task").GetComponent<AudioSource>().Play();
					GameObject.Find("shine").GetComponent<ParticleSystem>().Play();
					GameObject.Find("voice"+Random .Range (1,6)).GetComponent<AudioSource>().Play();
					check = false;
				}
				iTween.Stop(GameObject.Find(first_object));
				GameObject.Find(second_object).transform.parent = GameObject.Find("partsFixed").transform;
				GameObject.Find (first_object).GetComponent<tk2dSprite>().color = new Color (1,1,1,0);
				GameObject.Find (second_object).GetComponent<tk2dSprite>().color = new Color (1,1,1,1);
				
				
			  }
			}
		  }
		}
	}

	void OnMouseDown(){
        // Keeps the object's offset from the cursor's world position so the drag does not snap its
        // centre onto the cursor.
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));

		if (gameObject.transform.tag == "parts") {
			GameObject.Find("random"+Random .Range (1,6)).GetComponent<AudioSource>().Play();
			iTween.Pause(gameObject);
			gameObject.GetComponent<tk2dSprite>().SortingOrder = 60;
			GameObject.Find (gameObject.transform.name + "a").GetComponent<tk2dSprite>().color = new Color (1,1,1,0.5f);
			
		} 

        if (ActionDownEvent != null)
        {
            ActionDownEvent();
        }
	}


    void OnMouseDrag(){
		
        Vector3 cursorPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);

        Vector3 cursorPosition = Camera.main.ScreenToWorldPoint(cursorPoint) + offset;

        // z is fixed at 0 for the whole drag.
        gameObject.transform.position = new Vector3(cursorPosition.x, cursorPosition.y, 0f);
		
		if (gameObject.transform.tag == "parts") {
			place_sprites(gameObject.transform.name,gameObject.transform.name + "a");
		}


        if (ActionMoveEvent != null)
        {
            ActionMoveEvent();
        }

	}
	
	
	
	void OnMouseUp(){
		
		Cursor.visible = true;
		
		if (gameObject.transform.tag == "parts") {
			// An unfinished drag hides the hint, resumes the tween and returns the part home.
			GameObject.Find (gameObject.transform.name + "a").GetComponent<tk2dSprite>().color = new Color (1,1,1,0);
			
			iTween.Resume(gameObject);
			gameObject.GetComponent<tk2dSprite>().SortingOrder = sort_ord;
			gameObject.transform.position = pos;
			
		}

        // Listeners hear about the release after the reset.
        if (ActionUpEvent != null)
        {
            ActionUpEvent();
        }
	}


	// end
}
