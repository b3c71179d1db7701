/*
 * Drag-and-drop handling for the object named ironpan, reporting to the s2_Structure object. Start
 * records the pan's resting position and sorting order. Pressing pauses its iTween, lights the
 * arrow for the active stage and lifts the pan to order 60. Dragging follows the cursor and checks
 * a pick-up zone and a drop zone. Releasing without a drop puts the pan back.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class s2_drag : MonoBehaviour {
	
	private Vector3 screenPoint;
	private Vector3 offset;
	public Vector3 pos;
	public event System.Action ActionDownEvent;
	public event System.Action ActionMoveEvent;
	public event System.Action ActionUpEvent;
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
	
		
		//------------------------------------pan----------
		if (transform.name=="ironpan") {
			iTween.Pause(gameObject);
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
		

		//-------------------------------------------pan--
		if (transform.name=="ironpan") {
					
					// Pick-up zone, x in (-7.29, -3.34) and y in (-1.6, -0.56). With panCheck1
					// set, arrw2 gives way to arrw3 and pickIron is called. The component stays,
					// so this repeats on each drag frame in the zone while panCheck1 holds.
					if (gameObject.transform.position.x>-7.29f) {
						if (gameObject.transform.position.y>-1.6f) {
							if (gameObject.transform.position.x<-3.34f) {
								if (gameObject.transform.position.y<-0.56f) {
									if(GameManager.Instance.panCheck1)
									{
										
									GameObject.Find("arrw2").GetComponent<tk2dSprite>().color=new Color(1,1,1,0);
									
									GameObject.Find("arrw3").GetComponent<tk2dSprite>().color=new Color(1,1,1,1);
									GameObject.Find("s2_Structure").GetComponent<s2_Structure>().pickIron();
									}
								}
								
								
							}
							
						}
						
					}
					// Drop zone, x in (-2.33, -0.28) and y in (-1.52, 0.36); for example (-1, 0)
					// passes. Only with panCheck2 set does the pan settle at local (-1.99, -0.04)
					// with orders 1 and 2.
					if (gameObject.transform.position.x>-2.33f) {
						if (gameObject.transform.position.y>-1.52f) {
							if (gameObject.transform.position.x<-0.28f) {
								if (gameObject.transform.position.y<0.36f) {
									if(GameManager.Instance.panCheck2)
									{
									// Destroying this component and its collider keeps a later
									// release from sending the pan back to pos.
									Destroy(gameObject.GetComponent<s2_drag>());
									Destroy(gameObject.GetComponent<BoxCollider>());
									gameObject.GetComponent<tk2dSprite>().SortingOrder=1;
									transform.GetChild(0).GetComponent<tk2dSprite>().SortingOrder=2;
									gameObject.transform.localPosition=new Vector3(-1.99f,-0.04f);
									GameObject.Find("arrw3").GetComponent<tk2dSprite>().color=new Color(1,1,1,0);
									GameObject.Find("s2_Structure").GetComponent<s2_Structure>().dropIron();
									}
								
								}
								
							}
							
						}
						
					}
					
					
		}
		//------------------------pan--ends-----------------------
				
		if (ActionMoveEvent!=null) {
			ActionMoveEvent();	
		}	
	}

	void OnMouseUp()
	{
		 Cursor.visible = true;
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
			// The child returns to sort_ord+1 so it stays above the pan once the lift to 60 and 61
			// is undone.
			gameObject.GetComponent<tk2dSprite>().SortingOrder=sort_ord;
			transform.GetChild(0).GetComponent<tk2dSprite>().SortingOrder=sort_ord+1;
			gameObject.transform.position=pos;
		}
	
			
		
		
		if (ActionUpEvent!=null) {
			ActionUpEvent();	
		}
		
		
	}
}
