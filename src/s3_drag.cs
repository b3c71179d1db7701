/*
 * Lets the player drag a spray can, named spray1 or spray2, and paint the car by fading in the
 * car1 sprite. Pressing pauses the can's iTween, starts the spray sound and a particle system
 * chosen by GameManager's carColor, and shows arrw1. On each drag frame where the can is inside
 * its zone and has moved, car1 gains 0.009 alpha. At full alpha the can removes itself and calls
 * s3_Paint. Releasing early stops the effects and returns the can to pos.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class s3_drag : MonoBehaviour {
	
	private Vector3 screenPoint;
	private Vector3 offset;
	public Vector3 pos;
	public event System.Action ActionDownEvent;
	public event System.Action ActionMoveEvent;
	public event System.Action ActionUpEvent;
	public int sort_ord;
	/// <summary>
	/// stillPos, still and b record whether the can moved since the previous drag frame.
	/// </summary>
	public Vector3 stillPos;
	/// <summary>
	/// Nothing resets still, stillPos or b on press or release, so their values carry from one drag
	/// into the next.
	/// </summary>
	public int still;
	public int b;
	public int c;
		
		
	
		
	

	void Start()
	{
		pos=gameObject.transform.position;
		sort_ord = this.gameObject.GetComponent<tk2dSprite>().SortingOrder;
		
	}
	void OnMouseDown()
	{
		
		
		offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
		
		//-----------------------------sound---------------------
		GameObject.Find ("random"+Random.Range(1,6)).GetComponent<AudioSource>().Play();
		
		//-----------------------------sound-ends-----------------
		
		if (transform.name=="spray1") {
			iTween.Pause(gameObject);
			GameObject.Find ("spray").GetComponent<AudioSource>().Play();
			gameObject.GetComponent<tk2dSprite>().SortingOrder=60;
			GameObject.Find("arrw1").GetComponent<tk2dSprite>().color=new Color(1,1,1,1);
			// The particle object's name is built from carColor. If carColor prints as 3, spray1
			// uses colr3part and spray2 repeats the colour, colr33part.
			GameObject.Find ("colr"+GameManager.Instance.carColor+"part").GetComponent<ParticleSystem>().Play();
		}
		
		if (transform.name=="spray2") {
			iTween.Pause(gameObject);
			GameObject.Find ("spray").GetComponent<AudioSource>().Play();
			gameObject.GetComponent<tk2dSprite>().SortingOrder=60;
			GameObject.Find("arrw1").GetComponent<tk2dSprite>().color=new Color(1,1,1,1);
			GameObject.Find ("colr"+GameManager.Instance.carColor+GameManager.Instance.carColor+"part").GetComponent<ParticleSystem>().Play();
		}

		if (ActionDownEvent!=null) {
			ActionDownEvent();	
		}
		
	}




	void OnMouseDrag()
	{   
		 Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
         Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
         gameObject.transform.position = new Vector3(curPosition.x, curPosition.y,0);
		
		// On the first frame of a still spell, store the position and set still to 1.
		if (still==0) {
			stillPos=this.transform.position;
			still=1;
		}
		// Any movement resets still to 0, so paint is added only on frames where the can moves.
		if (stillPos!=this.transform.position) {
			still=0;
			b=0;
		}
		
		
		
		//--------------------------spray--
		if (transform.name=="spray1") {
					// spray1's zone is x in (-6.73, -0.53) and y in (-0.65, 1.67). spray2 below
					// uses x in (1.65, 5.91) and y in (-1.31, 1.93).
					if (gameObject.transform.position.x>-6.73f) {
						if (gameObject.transform.position.y>-0.65f) {
							if (gameObject.transform.position.x<-0.53f) {
								if (gameObject.transform.position.y<1.67f) {
									if(still==0)
									{   
										if(GameObject.Find("car1").GetComponent<tk2dSprite>().color.a<1)
										{
											// Each qualifying frame adds 0.009 alpha and resets
											// the colour to white. From alpha 0 it takes 112 steps
											// (111 give 0.999, 112 give 1.008), and the next
											// qualifying frame takes the finish branch.
											GameObject.Find("car1").GetComponent<tk2dSprite>().color=new Color(1,1,1,GameObject.Find("car1").GetComponent<tk2dSprite>().color.a+0.009f);
										}
										else
										{
											// Finishing removes this component and its collider,
											// so no later OnMouseUp returns the can to pos. It
											// also stops the particles and the sound that
											// OnMouseDown started.
											Destroy(gameObject.GetComponent<s3_drag>());
										Destroy(gameObject.GetComponent<BoxCollider>());
										GameObject.Find("arrw1").GetComponent<tk2dSprite>().color=new Color(1,1,1,0);
										GameObject.Find ("colr"+GameManager.Instance.carColor+"part").GetComponent<ParticleSystem>().Stop();
										GameObject.Find ("spray").GetComponent<AudioSource>().Stop();
										GameObject.Find("s3_Paint").GetComponent<s3_Paint>().carSidePaint(gameObject);
										}
										
									}
								}
								
							}
							
						}
						
					}
		}
				//------------------------spray-ends---------
					if (transform.name=="spray2") {
					if (gameObject.transform.position.x>1.65f) {
						if (gameObject.transform.position.y>-1.31f) {
							if (gameObject.transform.position.x<5.91f) {
								if (gameObject.transform.position.y<1.93f) {
										if(still==0)
									{   
										if(GameObject.Find("car1").GetComponent<tk2dSprite>().color.a<1)
										{
									    	GameObject.Find("car1").GetComponent<tk2dSprite>().color=new Color(1,1,1,GameObject.Find("car1").GetComponent<tk2dSprite>().color.a+0.009f);
									
										}
										else
										{
									    	Destroy(gameObject.GetComponent<s3_drag>());
											Destroy(gameObject.GetComponent<BoxCollider>());
											GameObject.Find("arrw1").GetComponent<tk2dSprite>().color=new Color(1,1,1,0);
											GameObject.Find ("colr"+GameManager.Instance.carColor+GameManager.Instance.carColor+"part").GetComponent<ParticleSystem>().Stop();
											GameObject.Find ("spray").GetComponent<AudioSource>().Stop();
											GameObject.Find("s3_Paint").GetComponent<s3_Paint>().carFrontSidePaint(gameObject);											
									
										}
									}
								}
								
							}
							
						}
						
					}
		}


		if (ActionMoveEvent!=null) {
			ActionMoveEvent();	
		}	
	}

	void OnMouseUp()
	{
		 Cursor.visible = true;
		
		
		if (transform.name=="spray1") {
			iTween.Resume(gameObject);
			gameObject.GetComponent<tk2dSprite>().SortingOrder=sort_ord;
			// A release before finishing restores the sorting order and position and stops the
			// effects. car1's alpha is left as painted, so a later drag continues from there.
			gameObject.transform.position=pos;
			GameObject.Find("arrw1").GetComponent<tk2dSprite>().color=new Color(1,1,1,0);
			GameObject.Find ("colr"+GameManager.Instance.carColor+"part").GetComponent<ParticleSystem>().Stop();
			GameObject.Find ("spray").GetComponent<AudioSource>().Stop();
		}
		
		if (transform.name=="spray2") {
			iTween.Resume(gameObject);
			gameObject.GetComponent<tk2dSprite>().SortingOrder=sort_ord;
			gameObject.transform.position=pos;
			GameObject.Find("arrw1").GetComponent<tk2dSprite>().color=new Color(1,1,1,0);
			GameObject.Find ("colr"+GameManager.Instance.carColor+GameManager.Instance.carColor+"part").GetComponent<ParticleSystem>().Stop();
			GameObject.Find ("spray").GetComponent<AudioSource>().Stop();
		}
		
		if (ActionUpEvent!=null) {
			ActionUpEvent();	
		}
		
		
	}
}
