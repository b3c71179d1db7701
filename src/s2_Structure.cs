/*
 * Runs a second scene as a chain of iTween, Invoke and coroutine callbacks. Turning the valve
 * fills the molten layer, and the same button is then rewired to close the valve. Closing it
 * brings in the pan for three drag-and-drop cycles that grow meltironlayer and flip GameManager's
 * panCheck flags. After the third cycle the camera moves to the chains, which carry the car off
 * screen twice before the next arrow appears. The counters panCount, drop, fill and carCheck carry
 * state between callbacks.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class s2_Structure : MonoBehaviour {
    int panCount;
    /// <summary>
    /// drop sets the molten layer's scale on each pick as 1 - drop; fill is meltironlayer's scale,
    /// rising by 0.33 per drop to 0.33, 0.66 and then 0.99.
    /// </summary>
    float drop, fill;
    /// <summary>
    /// Counts tapChain calls: at 1 and 2 chain1 is enabled for a car trip, and at 3 the next arrow
    /// is shown.
    /// </summary>
    int carCheck;

    void Start ()
    {
        panCount = 0;
        drop = 0.1f;
        fill = 0.0f;
        carCheck = 0;
        GameManager.Instance.panCheck1 = false;
        GameManager.Instance.panCheck2 = false;
        GameObject.Find("arrw1").GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 1);
        // Starts the molten layer at zero height so that tankFill can grow it.
        GameObject.Find("moltenlayer").GetComponent<tk2dTiledSprite>().dimensions = new Vector2(402f, 0f);
        GameObject.Find("chain1").GetComponent<tk2dButton>().enabled = false;

        TsAdsManager.InitializeAdmobInterstitial();

	}

	/// <summary>
	/// First valve tap: disables the button, hides the arrow and spins the valve three turns;
	/// ironIn then starts the pour.
	/// </summary>
	void valve()
	{
        GameObject.Find("valve").GetComponent<tk2dButton>().enabled = false;
        GameObject.Find("arrw1").GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);
        
        iTween.RotateTo(GameObject.Find("valve"), iTween.Hash("z", -1080.0f, "time", 1.0f, "easeType", iTween.EaseType.linear, "oncomplete", "ironIn", "oncompletetarget", gameObject));
    }

    void ironIn()
    {
        GameObject.Find("f1").GetComponent<ParticleSystem>().Play();
        // Invoke calls fillTank by name 0.5 s later, so the particles lead the fill.
        Invoke("fillTank",0.5f);
    }

    void fillTank()
    {
        
        StartCoroutine(tankFill());
    }

    /// <summary>
    /// After 0.2 s, the layer's height rises by 1.5 every 0.01 s until it reaches 109.5, exactly 73
    /// steps from 0. The valve is then re-enabled with TouchDown set to valveClose, so the next tap
    /// closes it instead of reopening.
    /// </summary>
    IEnumerator tankFill()
    {
        yield return new WaitForSeconds(0.2f);
        while(GameObject.Find("moltenlayer").GetComponent<tk2dTiledSprite>().dimensions.y < 109.5f)
        {
            GameObject.Find("moltenlayer").GetComponent<tk2dTiledSprite>().dimensions=new Vector2(402f, GameObject.Find("moltenlayer").GetComponent<tk2dTiledSprite>().dimensions.y+1.5f);
            yield return new WaitForSeconds(0.01f);
        }
        GameObject.Find("valve").GetComponent<tk2dButton>().enabled = true;
        GameObject.Find("valve").GetComponent<tk2dButton>().TouchDown = "valveClose";
        GameObject.Find("arrw1").GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 1);
    
    }

    /// <summary>
    /// Second valve tap: the same disable and three-turn spin, ending in ironStops.
    /// </summary>
    void valveClose()
    {
        GameObject.Find("valve").GetComponent<tk2dButton>().enabled = false;
        GameObject.Find("arrw1").GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);

        iTween.RotateTo(GameObject.Find("valve"), iTween.Hash("z", -1080.0f, "time", 1.0f, "easeType", iTween.EaseType.linear, "oncomplete", "ironStops", "oncompletetarget", gameObject));
    }


    void ironStops()
    {
        GameObject.Find("f1").GetComponent<ParticleSystem>().Stop();
        // The pan arrives 1 s after the pour stops.
        Invoke("panIn", 1.0f);
    }

	void panIn()
	{
        iTween.MoveTo(GameObject.Find("ironpan"), iTween.Hash("x", -5.94f, "y", 1.17f, "islocal", true, "time", 0.7f, "easetype", iTween.EaseType.easeInOutElastic, "oncomplete", "dragPan", "oncompletetarget", gameObject));
    }

    /// <summary>
    /// Runs the same three-count pan cycle: at counts 1 to 3 the pan becomes draggable with s2_drag
    /// and panCheck1 is set; at count 4 the pan leaves and moveCam runs.
    /// </summary>
    void dragPan()
    {
        panCount++;
        if (panCount > 3)
        {
            Debug.Log("a");
            iTween.MoveTo(GameObject.Find("ironpan"), iTween.Hash("x", -11f, "y", 1.12f, "islocal", true, "time", 0.7f, "easetype", iTween.EaseType.easeInOutBack, "oncomplete", "moveCam", "oncompletetarget", gameObject));
        }
        else
        {
            GameObject.Find("ironpan").transform.localScale = new Vector3(1, 1, 1);
            iTween.Resume(GameObject.Find("ironpan"));

            GameObject.Find("ironpan").AddComponent<s2_drag>();
			GameObject.Find("ironpan").AddComponent<ScaleBtnEffect>();
			GameManager.Instance.panCheck1 = true;
        }
    }

	public void pickIron()
	{
		iTween.ScaleTo(GameObject.Find("iron"), iTween.Hash("x", 1f, "y", 1f, "time", 0.5f, "easetype", iTween.EaseType.easeOutElastic, "oncomplete", "rect1False", "oncompletetarget", gameObject));
        // Over the three picks the molten layer shrinks to 0.9, 0.8 and 0.7, because drop rises by
        // 0.1 in each dropIron.
        iTween.ScaleTo(GameObject.Find("moltenlayer"), iTween.Hash("x", 1-drop, "y", 1-drop, "time", 0.5f, "easetype", iTween.EaseType.linear));
    }

	public void dropIron()
	{
        drop += 0.1f;
        GameObject.Find("ironpartc").GetComponent<ParticleSystem>().Play();
        iTween.ScaleTo(GameObject.Find("iron"), iTween.Hash("x", 0f, "y", 0f, "time", 1.0f, "easetype", iTween.EaseType.linear, "oncomplete", "rect2False", "oncompletetarget", gameObject));
    }

	void rect1False()
	{
        GameObject.Find("ironpartc").GetComponent<ParticleSystem>().Stop();
        GameManager.Instance.panCheck1 = false;
		GameManager.Instance.panCheck2 = true;
	}

	void rect2False()
	{
        // Grows meltironlayer to the new fill and plays the shine plus one random clip from
        // voice1..voice6, since the integer Random.Range excludes its maximum of 7. It then clears
        // panCheck2 and returns the pan for the next dragPan count.
        fill = fill + 0.33f;
        iTween.ScaleTo(GameObject.Find("meltironlayer"), iTween.Hash("x", fill, "y", fill, "time", 0.5f, "easetype", iTween.EaseType.linear));

        GameObject.Find("shine").GetComponent<ParticleSystem>().Play();
        GameObject.Find("shine").GetComponent<AudioSource>().Play();
        GameObject.Find("voice"+Random.Range(1,7)).GetComponent<AudioSource>().Play();
        GameManager.Instance.panCheck2 = false;
        GameObject.Find("ironpartc").GetComponent<ParticleSystem>().Stop();

        iTween.MoveTo(GameObject.Find("ironpan"), iTween.Hash("x", -5.94f, "y", 1.17f, "islocal", true, "time", 0.7f, "easetype", iTween.EaseType.linear, "oncomplete", "dragPan", "oncompletetarget", gameObject));
	}

	void moveCam()
	{
        iTween.MoveTo(GameObject.Find("tk2dCamera"), iTween.Hash("x", 2.58f, "y", 0f, "islocal", true, "time", 1.0f, "easetype", iTween.EaseType.linear, "oncomplete", "tapChain", "oncompletetarget", gameObject));
    }

    /// <summary>
    /// Runs when the camera arrives and after each car trip. At carCheck 1 or 2 it enables chain1
    /// and its arrow; at 3 it brings in the next arrow and plays the final stars.
    /// </summary>
    void tapChain()
    {
       
        carCheck++;
        if (carCheck > 2)
        {
            Debug.Log("done");

            iTween.MoveTo(GameObject.Find("next"), iTween.Hash("x", 6.06f, "y", -2.31f, "islocal", true, "time", 1.0f, "easetype", iTween.EaseType.easeInOutBounce, "oncomplete", "nextEffect", "oncompletetarget", gameObject));
            GameObject.Find("finalstars").GetComponent<ParticleSystem>().Play();
            GameObject.Find("finalstars").GetComponent<AudioSource>().Play();


        }
        else
        {
            GameObject.Find("chain1").GetComponent<tk2dButton>().enabled = true;

            GameObject.Find("arrw4").GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 1);

        }
    }

    void chains()
    {
        // Tapping chain1 disables it and hides the arrow before lowering the chains, so the lift
        // can't start twice.
        GameObject.Find("chain1").GetComponent<tk2dButton>().enabled = false;
        GameObject.Find("arrw4").GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);

        iTween.MoveTo(GameObject.Find("chains"), iTween.Hash("x", 1.52f, "y", -1.69f, "islocal", true, "time", 1.5f, "easetype", iTween.EaseType.linear ,"oncomplete", "carParent","oncompletetarget",gameObject));
    }

    void carParent()
    {
        GameObject.Find("car").GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 1);
        // Shows the car and parents it to chain2 so it moves with that transform, then raises the
        // chains; carOut runs next.
        GameObject.Find("car").transform.parent = GameObject.Find("chain2").transform;

        iTween.MoveTo(GameObject.Find("chains"), iTween.Hash("x", 1.52f, "y", 1.04f, "islocal", true, "time", 1.5f, "easetype", iTween.EaseType.linear, "oncomplete", "carOut", "oncompletetarget", gameObject));
    }

    void carOut()
    {
        iTween.MoveTo(GameObject.Find("chains"), iTween.Hash("x", 12.6f, "y", 1.04f, "islocal", true, "time", 2.0f, "easetype", iTween.EaseType.linear,"oncomplete", "chainsIn","oncompletetarget",gameObject));
    }

    void chainsIn()
    {
        // Hides the car once the chains have reached x 12.6, then brings them back, which calls
        // tapChain for the next count.
        GameObject.Find("car").GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);

        iTween.MoveTo(GameObject.Find("chains"), iTween.Hash("x", 1.52f, "y", 1.04f, "islocal", true, "time", 2.0f, "easetype", iTween.EaseType.linear,"oncomplete", "tapChain","oncompletetarget",gameObject));
    }

   

    void nextEffect()
    {
        GameObject.Find("next").AddComponent<LeftArrowEffect>();
    }

    void next()
    {
        // Loads the scene at build index 3.
        Application.LoadLevel(3);
    }

    // Update is called once per frame
    void Update () {
  
	}

   
}
