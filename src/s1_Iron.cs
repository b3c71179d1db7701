/*
 * Runs a staged scene as a chain of iTween oncomplete callbacks and coroutines, where each stage
 * unlocks the next by moving objects, enabling tk2dButtons or adding drag components. Once the
 * bowl holds 15 children, the camera moves to two valves. When both valves have turned, the pieces
 * fade out, a melt sprite fades in, and a pan is dragged through three pick-and-drop cycles. Two
 * flasks are then poured, the second one twice, and turning two buttons brings in the next arrow.
 * Update polls the child count and flag pairs, latching each so its stage starts once, while the
 * pan cycle flips GameManager's panCheck1 and panCheck2.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class s1_Iron : MonoBehaviour
{
    bool allPiecesIn;
    /// <summary>
    /// Each valve flag is set only when that valve's rotation tween ends; bothValves latches the
    /// fire-and-melt stage in Update so it starts a single time.
    /// </summary>
    bool valve1Check, valve2Check,bothValves;
    public tk2dSprite Fire,ironMelt;
    /// <summary>
    /// Counts dragPan calls: calls 1 to 3 let the pan be dragged again, and the fourth sends it off
    /// screen.
    /// </summary>
    int panCount;
    /// <summary>
    /// Sets how far meltiron shrinks on the next pickIron, as 1 - drop; it starts at 0.1 and grows
    /// by 0.1 per dropIron, so successive pick scales are 0.9, 0.8, 0.7.
    /// </summary>
    float drop;
    GameObject Flask1, Flask2;
    /// <summary>
    /// Counts flask2In calls: at 1 and 2 flask2 comes in for a pour, and at 3 the pouring ends and
    /// the buttons are enabled; flask2Partc and chem2Drops also read it to choose a particle
    /// system.
    /// </summary>
    int flask2Check;
    /// <summary>
    /// Each button flag is set when that button's half turn finishes; bothBtnsCheck latches the
    /// finish in Update.
    /// </summary>
    bool btn1Check,btn2Check,bothBtnsCheck;

    void Start()
    {
        allPiecesIn = false;
        panCount = 0;
        drop= 0.1f;
        flask2Check = 0;
        btn1Check = false;
        btn2Check = false;
        bothBtnsCheck = false;

        // Clears both shared pan flags so neither pan phase is set at scene start; rect1False and
        // rect2False set them during the pan cycle.
        GameManager.Instance.panCheck1 = false;
        GameManager.Instance.panCheck2 = false;
        // Makes the thirteen pieces ironpc15 to ironpc27 draggable, with a press-scale effect.
        for (int i = 15; i <= 27; i++)
        {
            GameObject.Find("ironpc" + i).AddComponent<ScaleBtnEffect>();
            GameObject.Find("ironpc" + i).AddComponent<s1_drag>();
        }
        // Valves stay disabled until openValves turns them on, and buttons until the third
        // flask2In call does.
        for (int i = 1; i <= 2; i++)
        {
            GameObject.Find("valve" + i).GetComponent<tk2dButton>().enabled = false;
            GameObject.Find("btn" + i).GetComponent<tk2dButton>().enabled = false;
        }
        Flask1 = null;
        Flask2 = null;
        valve1Check = false;
        valve2Check = false;
        bothValves = false;
        // Sets the full liquid widths; chem1Drops and chem2Drops drain them by 1.5 per step, and
        // changeSprite restores chem2 to this same width.
        GameObject.Find("chem1").GetComponent<tk2dTiledSprite>().dimensions = new Vector2(117.95f, 153.17f);
        GameObject.Find("chem2").GetComponent<tk2dTiledSprite>().dimensions = new Vector2(39.23f, 146.11f);
    }

    public void dropIronPcs(GameObject ironPcs)
    {
        // Bounces the piece to a random local x in -1.34..1.29 at y 0.4, then sounds plays on
        // arrival.
        iTween.MoveTo(ironPcs, iTween.Hash("x", Random.Range(-1.34f, 1.29f), "y", 0.4f, "islocal", true, "time", 0.5f, "easetype", iTween.EaseType.easeOutBounce, "oncomplete", "sounds", "oncompletetarget", gameObject));
    }

    /// <summary>
    /// The oncomplete of each piece's fall into the bowl: the sound of a piece put in its place.
    /// </summary>
    void sounds()
    {
        GameObject.Find("task").GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Runs when the camera reaches the valves: shows both valve arrows and enables both valve
    /// buttons.
    /// </summary>
    void openValves()
    {
        GameObject.Find("arrw1").GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 1);
        GameObject.Find("arrw6").GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 1);
        for (int i = 1; i <= 2; i++)
        {
            GameObject.Find("valve" + i).GetComponent<tk2dButton>().enabled = true;
        }
    }

    void Valves(int num)
    {
        // Disables the tapped valve first so a repeat tap can't restart its spin. num must be 1 or
        // 2; the spin is three full turns (-1080 degrees) in 1 s, and open1 or open2 records it.
        GameObject.Find("valve" + num).GetComponent<tk2dButton>().enabled = false;
        if (num == 1)
        {
            iTween.RotateTo(GameObject.Find("valve1"), iTween.Hash("z", -1080.0f, "time", 1.0f, "easeType", iTween.EaseType.linear, "oncomplete", "open1", "oncompletetarget", gameObject));
        }
        if (num == 2)
        {
            iTween.RotateTo(GameObject.Find("valve2"), iTween.Hash("z", -1080.0f, "time", 1.0f, "easeType", iTween.EaseType.linear, "oncomplete", "open2", "oncompletetarget", gameObject));
        }
    }

    void open1()
    {
        // Hides valve1's arrow and marks it open; Update starts the next stage only once open2 has
        // done the same for valve2.
        GameObject.Find("arrw1").GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);
        valve1Check = true;
    }

    void open2()
    {
        GameObject.Find("arrw6").GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);
        valve2Check = true;
    }

    /// <summary>
    /// Flickers the fire sprite on and off every 0.1 s and restarts itself at the end, so it keeps
    /// running until the object's coroutines stop or the object is destroyed.
    /// </summary>
    IEnumerator fireIgnites()
    {
        yield return new WaitForSeconds(0.1f);
        GameObject.Find("fire").GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 1);
        yield return new WaitForSeconds(0.1f);
        GameObject.Find("fire").GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);
        StartCoroutine(fireIgnites());
    }

    IEnumerator FadeImage()
    {
        // fade from opaque to transparent
        for (float i = 1; i >= 0; i -= 0.01f)
        {
            // Every piece gets the same alpha on each frame; the 0.01 steps make the fade last
            // about 100 frames.
            for (int j = 15; j <= 27; j++)
                GameObject.Find("ironpc" + j).GetComponent<tk2dSprite>().color = new Color(1, 1, 1, i);
            yield return null;
        }
    }

    /// <summary>
    /// Fades ironMelt in over about 100 frames and then starts the pan stage: the pan tweens to its
    /// drag spot, and its oncomplete makes the first dragPan call while the success sound and shine
    /// play and the gas sound stops.
    /// </summary>
    IEnumerator FadeImage2()
    {
        // fade from transparent to opaque
        for (float i = 0; i <= 1; i += 0.01f)
        {
            // set color with i as alpha
            ironMelt.color = new Color(1, 1, 1, i);
            yield return null;
        }
        iTween.MoveTo(GameObject.Find("ironpan"), iTween.Hash("x", -4.8f, "y", 1.12f, "islocal", true, "time", 0.7f, "easetype", iTween.EaseType.easeInOutElastic, "oncomplete", "dragPan", "oncompletetarget", gameObject));
        GameObject.Find("nicework").GetComponent<AudioSource>().Play();
        GameObject.Find("shine").GetComponent<ParticleSystem>().Play();
        GameObject.Find("shine").GetComponent<AudioSource>().Play();
        GameObject.Find("gas").GetComponent<AudioSource>().Stop();
    }

    /// <summary>
    /// Called when the pan first arrives and again after each drop from rect2False. At counts 1 to
    /// 3 it resets the pan's scale, resumes its tweens, adds drag components and sets panCheck1. At
    /// count 4 it moves the pan off to x -11 and continues with moveCam, so the pan is used three
    /// times.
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
            GameObject.Find("ironpan").AddComponent<s1_drag>();
            GameObject.Find("ironpan").AddComponent<ScaleBtnEffect>();
            GameManager.Instance.panCheck1 = true;
        }
    }

    public void pickIron()
    {
        // The iron grows to full size, and on completion rect1False switches to the drop phase.
        // Meanwhile meltiron shrinks to 1 - drop, for example 0.9 on the first pick.
        iTween.ScaleTo(GameObject.Find("iron"), iTween.Hash("x", 1f, "y", 1f, "time", 0.5f, "easetype", iTween.EaseType.easeOutElastic, "oncomplete", "rect1False", "oncompletetarget", gameObject));
        iTween.ScaleTo(GameObject.Find("meltiron"), iTween.Hash("x", 1 - drop, "y", 1 - drop, "time", 0.5f, "easetype", iTween.EaseType.linear));
    }

    public void dropIron()
    {
        // Raising drop here, before the next pick, makes the second pick scale meltiron to 0.8;
        // the iron then shrinks to zero over 1 s while its particles play.
        drop += 0.1f;
        GameObject.Find("ironpartc").GetComponent<ParticleSystem>().Play();
        iTween.ScaleTo(GameObject.Find("iron"), iTween.Hash("x", 0f, "y", 0f, "time", 1.0f, "easetype", iTween.EaseType.linear, "oncomplete", "rect2False", "oncompletetarget", gameObject));
    }

    void rect1False()
    {
        // Ends the pick phase by moving the shared flags from panCheck1 to panCheck2, so the two
        // flags show which half of the cycle the pan is in.
        GameObject.Find("ironpartc").GetComponent<ParticleSystem>().Stop();
        GameManager.Instance.panCheck1 = false;
        GameManager.Instance.panCheck2 = true;
    }

    void rect2False()
    {
        // Ends the drop phase: panCheck2 is cleared and the pan goes back to -4.8, 1.12, where its
        // arrival calls dragPan for the next count.
        GameManager.Instance.panCheck2 = false;
        GameObject.Find("ironpartc").GetComponent<ParticleSystem>().Stop();
        iTween.MoveTo(GameObject.Find("ironpan"), iTween.Hash("x", -4.8f, "y", 1.12f, "islocal", true, "time", 0.7f, "easetype", iTween.EaseType.linear, "oncomplete", "dragPan", "oncompletetarget", gameObject));
    }

    void moveCam()
    {
        // Runs after the pan's fourth dragPan call: pans the camera to x 4.8 and brings flask1 in.
        iTween.MoveTo(GameObject.Find("tk2dCamera"), iTween.Hash("x", 4.8f, "y", 0f, "islocal", true, "time", 1.0f, "easetype", iTween.EaseType.linear, "oncomplete", "flask1In", "oncompletetarget", gameObject));
    }


    void flask1In()
    {
        iTween.MoveTo(GameObject.Find("flask1"), iTween.Hash("x", 8.36f, "y", -0.23f, "islocal", true, "time", 1f, "easetype", iTween.EaseType.linear, "oncomplete", "dragFlask1", "oncompletetarget", gameObject));
    }

    void dragFlask1()
    {
        // Flask1 becomes draggable only after it has arrived, which keeps it from being grabbed
        // mid-tween.
        GameObject.Find("flask1").AddComponent<s1_drag>();
        GameObject.Find("flask1").AddComponent<ScaleBtnEffect>();
    }

    public void flask1(GameObject flask1)
    {

        // Keeps the flask so chem1Drops can rotate it back upright, then tilts it to 113.88
        // degrees; flask1Partc starts the pour when the tilt ends.
        Flask1 = flask1;

        iTween.RotateTo(flask1, iTween.Hash("z", 113.88f, "time", 0.5f, "easeType", iTween.EaseType.easeInOutBack, "oncomplete", "flask1Partc", "oncompletetarget", gameObject));

    }

    void flask1Partc()
    {
        StartCoroutine(chem1Drops());
        GameObject.Find("f1partc").GetComponent<ParticleSystem>().Play();
    }

    /// <summary>
    /// After 0.5 s, chem1 narrows by 1.5 every 0.05 s until its width is no longer positive. From
    /// 117.95 that takes 79 steps, about 4 s, ending near -0.55. It then stops the particles and
    /// rights the flask, whose flask1Out callback leads to flask2In.
    /// </summary>
    IEnumerator chem1Drops()
    {
        yield return new WaitForSeconds(0.5f);
        while (GameObject.Find("chem1").GetComponent<tk2dTiledSprite>().dimensions.x > 0)
        {
            GameObject.Find("chem1").GetComponent<tk2dTiledSprite>().dimensions = new Vector2(GameObject.Find("chem1").GetComponent<tk2dTiledSprite>().dimensions.x - 1.5f, 153.17f);
            yield return new WaitForSeconds(0.05f);
        }
        GameObject.Find("f1partc").GetComponent<ParticleSystem>().Stop();
        iTween.RotateTo(Flask1, iTween.Hash("z", 0f, "time", 0.5f, "easeType", iTween.EaseType.easeInOutElastic, "oncomplete", "flask1Out", "oncompletetarget", gameObject));

    }

    void flask1Out()
    {
        // Moves flask1 off to x 11.5; its arrival makes the first flask2In call.
        iTween.MoveTo(GameObject.Find("flask1"), iTween.Hash("x", 11.5f, "y", -0.23f, "islocal", true, "time", 0.7f, "easetype", iTween.EaseType.easeInOutBack, "oncomplete", "flask2In", "oncompletetarget", gameObject));
    }


    /// <summary>
    /// Called three times: once after flask1 leaves, then from changeSprite after each flask2 pour.
    /// With flask2Check at 1 or 2 it brings flask2 back in to be poured; at 3 it shows arrw7 and
    /// arrw8 and enables btn1 and btn2.
    /// </summary>
    void flask2In()
    {
        flask2Check++;
        
        Debug.Log(flask2Check);
        if (flask2Check > 2)
        {
            Debug.Log("in");

            GameObject.Find("arrw7").GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 1);
            GameObject.Find("arrw8").GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 1);
            for (int j = 1; j <= 2; j++)
                GameObject.Find("btn" + j).GetComponent<tk2dButton>().enabled = true;
        }
        else
        {
            iTween.MoveTo(GameObject.Find("flask2"), iTween.Hash("x", 6.52f, "y", 0.24f, "islocal", true, "time", 1f, "easetype", iTween.EaseType.linear, "oncomplete", "dragFlask2", "oncompletetarget", gameObject));
        }
    }

    void dragFlask2()
    {
        GameObject.Find("flask2").AddComponent<s1_drag>();
        GameObject.Find("flask2").AddComponent<ScaleBtnEffect>();
    }

    public void flask2(GameObject flask2)
    {
        // Flask2 tilts the other way, to -116.14 degrees, and is kept so chem2Drops can right it.
        Flask2 = flask2;

        iTween.RotateTo(flask2, iTween.Hash("z", -116.14f, "time", 0.5f, "easeType", iTween.EaseType.easeInOutBack, "oncomplete", "flask2Partc", "oncompletetarget", gameObject));
    }

    void flask2Partc()
    {
        // The first pour (flask2Check 1) uses f2partc and the second (2) uses f3partc; chem2Drops
        // stops the matching system.
        if (flask2Check > 1)
        {
            GameObject.Find("f3partc").GetComponent<ParticleSystem>().Play();
        }
        else
        {
            GameObject.Find("f2partc").GetComponent<ParticleSystem>().Play();
        }
        StartCoroutine(chem2Drops());
    }

    /// <summary>
    /// Drains chem2 like chem1Drops does, keeping height 146.11: from 39.23 that takes 27 steps of
    /// 1.5, about 1.35 s. Only the branch for the current flask2Check runs, and each ends by
    /// rotating the flask back into flask2Out.
    /// </summary>
    IEnumerator chem2Drops()
    {
        yield return new WaitForSeconds(0.5f);
        if (flask2Check == 1)
        {
            while (GameObject.Find("chem2").GetComponent<tk2dTiledSprite>().dimensions.x > 0)
            {
                Debug.Log("in if condition111111 Remove");
                GameObject.Find("chem2").GetComponent<tk2dTiledSprite>().dimensions = new Vector2(GameObject.Find("chem2").GetComponent<tk2dTiledSprite>().dimensions.x - 1.5f, 146.11f);
                yield return new WaitForSeconds(0.05f);

            }
            GameObject.Find("f2partc").GetComponent<ParticleSystem>().Stop();
            iTween.RotateTo(Flask2, iTween.Hash("z", 0f, "time", 0.5f, "easeType", iTween.EaseType.easeInOutElastic, "oncomplete", "flask2Out", "oncompletetarget", gameObject));

        }

        if (flask2Check == 2)
        {
            while (GameObject.Find("chem2").GetComponent<tk2dTiledSprite>().dimensions.x > 0)
            {
                Debug.Log("in if condition2222 Remove");
                GameObject.Find("chem2").GetComponent<tk2dTiledSprite>().dimensions = new Vector2(GameObject.Find("chem2").GetComponent<tk2dTiledSprite>().dimensions.x - 1.5f, 146.11f);
                yield return new WaitForSeconds(0.05f);

            }
            GameObject.Find("f3partc").GetComponent<ParticleSystem>().Stop();
            iTween.RotateTo(Flask2, iTween.Hash("z", 0f, "time", 0.5f, "easeType", iTween.EaseType.easeInOutElastic, "oncomplete", "flask2Out", "oncompletetarget", gameObject));
        }
    }
    void flask2Out()
    {
        // Moves flask2 off; changeSprite then refills chem2 for the next pass.
        iTween.MoveTo(GameObject.Find("flask2"), iTween.Hash("x", 11.5f, "y", -0.23f, "islocal", true, "time", 0.7f, "easetype", iTween.EaseType.easeInOutBack, "oncomplete", "changeSprite", "oncompletetarget", gameObject));

    }

    /// <summary>
    /// Restores chem2's width to 39.23 and switches it to the purple liquid sprite before calling
    /// flask2In, so the second pour drains a full purple layer; after that pour, the same call ends
    /// the flask stage.
    /// </summary>
    void changeSprite()
    {
        GameObject.Find("chem2").GetComponent<tk2dTiledSprite>().dimensions = new Vector2(39.23f, 146.11f);
        GameObject.Find("chem2").GetComponent<tk2dTiledSprite>().SetSprite(GameObject.Find("chem2").GetComponent<tk2dTiledSprite>().Collection.GetSpriteIdByName("purple liquid"));
        flask2In();
    }

    void Btns(int num)
    {
        // Follows the Valves pattern: disable first, then a half turn (-180 degrees) in 1 s, with
        // btn1 or btn2 recording the result.
        GameObject.Find("btn" + num).GetComponent<tk2dButton>().enabled = false;
        if (num == 1)
        {
            iTween.RotateTo(GameObject.Find("btn1"), iTween.Hash("z", -180f, "time", 1.0f, "easeType", iTween.EaseType.linear, "oncomplete", "btn1", "oncompletetarget", gameObject));
        }
        if (num == 2)
        {
            iTween.RotateTo(GameObject.Find("btn2"), iTween.Hash("z", -180f, "time", 1.0f, "easeType", iTween.EaseType.linear, "oncomplete", "btn2", "oncompletetarget", gameObject));
        }
    }

    void btn1()
    {
        // Marks button 1 turned and hides its arrow; Update waits for both buttons.
        btn1Check = true;
        GameObject.Find("arrw7").GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);
    }

    void btn2()
    {
        btn2Check = true;
        GameObject.Find("arrw8").GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);
    }

    void nextEffect()
    {
        // Runs once the next arrow has finished arriving, and adds its arrow effect.
        GameObject.Find("next").AddComponent<LeftArrowEffect>();
    }

    void next()

    {
        // Loads the scene at build index 2.
        Application.LoadLevel(2);
    }



    public void showad()
    {
        // Shows the interstitial ad through TsAdsManager; Update calls this once, at the finish.
        TsAdsManager.ShowAdmobInterstitial();
    }

    // Update is called once per frame
    void Update()
    {

         // Fires the first frame the bowl has exactly 15 children. allPiecesIn latches it so the
         // camera move runs once.
         if (GameObject.Find("bowl").transform.childCount == 15 && !allPiecesIn)
        {
            GameObject.Find("arrw2").GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);

            iTween.MoveTo(GameObject.Find("tk2dCamera"), iTween.Hash("x", -1.03f, "y", 0f, "islocal", true, "delay", 0.5f, "time", 1.0f, "easetype", iTween.EaseType.linear, "oncomplete", "openValves", "oncompletetarget", gameObject));
            allPiecesIn = true;
        }

        // Once both valves are open, the needle swings ping-pong toward a random angle in 0..40.
        // At the same moment the fire flicker, piece fade-out and melt fade-in start and the gas
        // sound begins; bothValves keeps this from restarting on every frame.
        if (valve1Check && valve2Check && !bothValves)
        {
            iTween.RotateTo(GameObject.Find("needle"), iTween.Hash("z", Random.Range(0f, 40f), "time", 0.5f, "easeType", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));

            StartCoroutine(fireIgnites());
            StartCoroutine(FadeImage());
            StartCoroutine(FadeImage2());

            GameObject.Find("gas").GetComponent<AudioSource>().Play();
            bothValves = true;
        }

        // Once both buttons are turned, this brings in the next arrow, plays the final stars and
        // sound, shows the ad, and latches so it runs only once.
        if (btn1Check && btn2Check && !bothBtnsCheck)
        {
            Debug.Log("next btn");
            iTween.MoveTo(GameObject.Find("next"), iTween.Hash("x", 8.62f, "y", 0.69f, "islocal", true, "time", 1.0f, "easetype", iTween.EaseType.easeInOutBounce, "oncomplete", "nextEffect", "oncompletetarget", gameObject));
            GameObject.Find("finalstars").GetComponent<ParticleSystem>().Play();

            GameObject.Find("finalstars").GetComponent<AudioSource>().Play();
            showad();

            bothBtnsCheck = true;
        }

    }


}
