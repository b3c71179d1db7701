using UnityEngine;

/// <summary>
/// The hint that a thing can be dragged: its scale pulses a little above its own, to and fro,
/// until a drag pauses it.
/// </summary>
public class ScaleBtnEffect : MonoBehaviour {

	void Start () {
		iTween.ScaleTo(gameObject,iTween.Hash("x",transform.localScale.x*1.1f,"y",transform.localScale.y*1.1f,"time",0.5f,"easetype",iTween.EaseType.linear,"loopType",iTween.LoopType.pingPong));
	}
}
