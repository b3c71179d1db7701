/*
 * Lets the player drag one of the scene's objects with the mouse and drop it into a target area:
 * any object tagged ironpcs, or the objects named ironpan, flask1 and flask2. Start records where
 * the object rests and its sorting order. OnMouseDown pauses its iTween animation, lights a hint
 * arrow and lifts it to sorting order 60. OnMouseDrag makes it follow the cursor; once it enters
 * its target rectangle, it snaps into place, removes this component and its collider, and calls
 * the s1_Iron object. OnMouseUp undoes the pickup when no drop happened.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class s1_drag : MonoBehaviour {
	
	private Vector3 screenPoint;
	/// <summary>
	/// World-space gap between the object and the cursor at press time. It is added back on every
	/// drag frame so the object keeps its grip point instead of jumping its centre to the cursor.
	/// </summary>
	private Vector3 offset;
	/// <summary>
	/// Resting position captured in Start. OnMouseUp moves the object back here after a drag that
	/// did not end in a drop.
	/// </summary>
	public Vector3 pos;
	public event System.Action ActionDownEvent;
	public event System.Action ActionMoveEvent;
	public event System.Action ActionUpEvent;
	/// <summary>
	/// Sorting order captured in Start and restored on release. Child sprites go back to sort_ord+1
	/// so they stay drawn above their parent.
	/// </summary>
	public int sort_ord;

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
		if (transform.tag=="ironpcs") {
			// Pausing iTween keeps an idle animation from competing with the drag for the
			// transform. OnMouseUp resumes it.
			iTween.Pause(gameObject);
			GameObject.Find("arrw2").GetComponent<tk2dSprite>().color=new Color(1,1,1,1);
			// Order 60 draws the held object above the scene. ironpan and flask2 also put their
			// first child at 61 so it stays on top of the parent.
			gameObject.GetComponent<tk2dSprite>().SortingOrder=60;
		}
		
		//------------------------------------pan----------
		if (transform.name=="ironpan") {
			iTween.Pause(gameObject);
			// panCheck1 lights arrw2 and panCheck2 lights arrw3. If both flags are set, both
			// arrows light.
			if(GameManager.Instance.panCheck1)
			{
			GameObject.Find("arrw2").GetComponent<tk2dSprite>().color=new Color(1,1,1,1);
			}
			if(GameManager.Instance.panCheck2)
			{
			
			GameObject.Find("arrw3").GetComponent<tk2dSprite>().color=new Color(1,1,1,1);
			}
			gameObject.GetComponent<tk2dSprite>().SortingOrder=60;
			transform.GetChild(0).GetComponent<tk2dSprite>().SortingOrder=61;
			
			
		}
		if (transform.name=="flask1") {
			iTween.Pause(gameObject);
			GameObject.Find("arrw4").GetComponent<tk2dSprite>().color=new Color(1,1,1,1);
			gameObject.GetComponent<tk2dSprite>().SortingOrder=60;
			
		}
		if (transform.name=="flask2") {
			iTween.Pause(gameObject);
			GameObject.Find("arrw5").GetComponent<tk2dSprite>().color=new Color(1,1,1,1);
			gameObject.GetComponent<tk2dSprite>().SortingOrder=60;
			// flask2's first child must carry a tk2dTiledSprite, not a tk2dSprite, or this lookup
			// returns null and the call fails.
			transform.GetChild(0).GetComponent<tk2dTiledSprite>().SortingOrder=61;
			
		}
		//-----------------------------pan-ends-------------------
		
		if (ActionDownEvent!=null) {
			ActionDownEvent();	
		}
		
	}




	void OnMouseDrag()
	{   
		 Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
         Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
         gameObject.transform.position = new Vector3(curPosition.x, curPosition.y,0);
		if (transform.tag=="ironpcs") {
					// Drop test for iron pieces with strict bounds, x in (-4.72, -0.01) and y in
					// (-0.96, 1.34). For example (-2, 0.5) passes, while x = -0.01 exactly fails.
					if (gameObject.transform.position.x>-4.72f) {
						if (gameObject.transform.position.y>-0.96f) {
							if (gameObject.transform.position.x<-0.01f) {
								if (gameObject.transform.position.y<1.34f) {
									
									// Removing this component and the collider ends dragging for
									// good. Because no later OnMouseUp reaches this script, the
									// object keeps the placement set here instead of returning to
									// pos. Destroy is deferred, so the rest of this method still
									// runs this frame.
									Destroy(gameObject.GetComponent<s1_drag>());
									Destroy(gameObject.GetComponent<BoxCollider>());
									gameObject.GetComponent<tk2dSprite>().SortingOrder=7;
									// Reparenting under bowl makes the localPosition below
									// relative to the bowl. GameObject.Find only returns active
									// objects, so bowl must exist and be active.
									gameObject.transform.parent=GameObject.Find ("bowl").transform;
									gameObject.transform.localPosition=new Vector3(0.04f,1.29f);
									GameObject.Find("arrw2").GetComponent<tk2dSprite>().color=new Color(1,1,1,0);
									GameObject.Find("s1_Iron").GetComponent<s1_Iron>().dropIronPcs(gameObject);
									
								}
								
							}
							
						}
						
					}
				}

		//-------------------------------------------pan--
		if (transform.name=="ironpan") {
					// First pan zone, x in (-4.34, -0.68) and y in (-0.54, 0.26). While panCheck1
					// is set, entering it swaps the hint from arrw2 to arrw3 and calls pickIron.
					// The pan keeps its drag component here, so this repeats on each drag frame
					// spent in the zone while panCheck1 holds.
					if (gameObject.transform.position.x>-4.34f) {
						if (gameObject.transform.position.y>-0.54f) {
							if (gameObject.transform.position.x<-0.68f) {
								if (gameObject.transform.position.y<0.26f) {
									if(GameManager.Instance.panCheck1)
									{
										
									GameObject.Find("arrw2").GetComponent<tk2dSprite>().color=new Color(1,1,1,0);
									
									GameObject.Find("arrw3").GetComponent<tk2dSprite>().color=new Color(1,1,1,1);
									GameObject.Find("s1_Iron").GetComponent<s1_Iron>().pickIron();
									}
								}
								
								
							}
							
						}
						
					}
					// Second pan zone, x in (0.57, 3.32) and y in (0.33, 1.87), which only counts
					// while panCheck2 is set. The pan is not reparented, so its localPosition is
					// relative to its current parent.
					if (gameObject.transform.position.x>0.57f) {
						if (gameObject.transform.position.y>0.33f) {
							if (gameObject.transform.position.x<3.32f) {
								if (gameObject.transform.position.y<1.87f) {
									if(GameManager.Instance.panCheck2)
									{
									Destroy(gameObject.GetComponent<s1_drag>());
									Destroy(gameObject.GetComponent<BoxCollider>());
									gameObject.GetComponent<tk2dSprite>().SortingOrder=1;
									transform.GetChild(0).GetComponent<tk2dSprite>().SortingOrder=2;
									gameObject.transform.localPosition=new Vector3(0.74f,1.5f);
									GameObject.Find("arrw3").GetComponent<tk2dSprite>().color=new Color(1,1,1,0);
									GameObject.Find("s1_Iron").GetComponent<s1_Iron>().dropIron();
									}
								}
								
							}
							
						}
						
					}
					
		}
		//------------------------pan--ends-----------------------
				
		
		
		//---------------------------------------flask--
		if (transform.name=="flask1") {
				  // flask1 drops inside x in (6.04, 7.8) and y in (-2.02, -1.17), and its child
				  // ends below it (order 1 under 2). flask2 ends the other way round, with the
				  // child at 2 above the flask at 1.
				  if (gameObject.transform.position.x>6.04f) {
						if (gameObject.transform.position.y>-2.02f) {
							if (gameObject.transform.position.x<7.8f) {
								if (gameObject.transform.position.y<-1.17f) {
									Destroy(gameObject.GetComponent<s1_drag>());
									Destroy(gameObject.GetComponent<BoxCollider>());
									gameObject.GetComponent<tk2dSprite>().SortingOrder=2;
									transform.GetChild(0).GetComponent<tk2dTiledSprite >().SortingOrder=1;
									gameObject.transform.localPosition=new Vector3(7.74f,-0.67f);
									GameObject.Find("arrw4").GetComponent<tk2dSprite>().color=new Color(1,1,1,0);
									GameObject.Find("s1_Iron").GetComponent<s1_Iron>().flask1(gameObject);
								
								}
								
								
							}
							
						}
						
					}
					
		}
		if (transform.name=="flask2") {
					if (gameObject.transform.position.x>7.77f) {
						if (gameObject.transform.position.y>-2.13f) {
							if (gameObject.transform.position.x<9.42f) {
								if (gameObject.transform.position.y<-1.25f) {
									Destroy(gameObject.GetComponent<s1_drag>());
									Destroy(gameObject.GetComponent<BoxCollider>());
									gameObject.GetComponent<tk2dSprite>().SortingOrder=1;
									transform.GetChild(0).GetComponent<tk2dTiledSprite >().SortingOrder=2;
									gameObject.transform.localPosition=new Vector3(7.76f,-0.78f);
									GameObject.Find("arrw5").GetComponent<tk2dSprite>().color=new Color(1,1,1,0);
									GameObject.Find("s1_Iron").GetComponent<s1_Iron>().flask2(gameObject);
									}
								
								
							}
							
						}
						
					}
		}
		//----------------------------flask-ends----------------
			
		if (ActionMoveEvent!=null) {
			ActionMoveEvent();	
		}	
	}

	void OnMouseUp()
	{
		 Cursor.visible = true;
		
		if (transform.tag=="ironpcs") {
			iTween.Resume(gameObject);
			GameObject.Find("arrw2").GetComponent<tk2dSprite>().color=new Color(1,1,1,0);
			gameObject.GetComponent<tk2dSprite>().SortingOrder=sort_ord;
			// A release without a drop restores the pickup: iTween resumes, the arrow hides,
			// sorting order returns to sort_ord and the object jumps back to pos.
			gameObject.transform.position=pos;
		}

		
		//-------------------------------pan--ups--
		if (transform.name=="ironpan") {
			iTween.Resume(gameObject);
			if(GameManager.Instance.panCheck1)
			{
			GameObject.Find("arrw2").GetComponent<tk2dSprite>().color=new Color(1,1,1,0);
			}
			if(GameManager.Instance.panCheck2)
			{
			GameObject.Find("arrw3").GetComponent<tk2dSprite>().color=new Color(1,1,1,0);
			}
			gameObject.GetComponent<tk2dSprite>().SortingOrder=sort_ord;
			transform.GetChild(0).GetComponent<tk2dSprite>().SortingOrder=sort_ord+1;
			gameObject.transform.position=pos;
		}
		
		
		if (transform.name=="flask1") {
			iTween.Resume(gameObject);
			GameObject.Find("arrw4").GetComponent<tk2dSprite>().color=new Color(1,1,1,0);
			gameObject.GetComponent<tk2dSprite>().SortingOrder=sort_ord;
			gameObject.transform.position=pos;
		}


		if (transform.name=="flask2") {
			iTween.Resume(gameObject);
			GameObject.Find("arrw5").GetComponent<tk2dSprite>().color=new Color(1,1,1,0);
			gameObject.GetComponent<tk2dSprite>().SortingOrder=sort_ord;
			transform.GetChild(0).GetComponent<tk2dTiledSprite>().SortingOrder=sort_ord+1;
			gameObject.transform.position=pos;
		}
	
		
		
		
		if (ActionUpEvent!=null) {
			ActionUpEvent();	
		}
		
		
	}
}
