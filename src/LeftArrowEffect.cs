using UnityEngine;

/// <summary>
/// Added to the next arrow once it has come in: it nudges to and fro to draw the player to it.
/// </summary>
public class LeftArrowEffect : MonoBehaviour {

	void Start () {
		iTween.MoveTo(gameObject,iTween.Hash("x",transform.localPosition.x-0.2f,"islocal",true,"time",0.5f,"easetype",iTween.EaseType.linear,"loopType",iTween.LoopType.pingPong));
	}
}
