/*
 * Runs one timed level of a driving game. It reads the saved level number to place this object at
 * that level's start point, enable that level's content and set its countdown, then gathers the
 * scene's checkpoints for a guide arrow. Trigger contacts drive the rest: checkpoints move the
 * arrow target in child order, tagged pickups freeze the player and play timed animal sequences
 * under a separate camera, and the finish stops the countdown, unlocks the next level and pays out
 * cash. TimeLeft and the animal coroutines are started by name, so their method names must match
 * those strings. Progress and cash persist through the PlayerPrefs keys Level, MissionCheck and
 * Cash.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class PlayerController : MonoBehaviour
{
    /// <summary>
    /// Shown by Complete 0.2 seconds after the finish trigger is reached.
    /// </summary>
    public GameObject LevelCompletePanel;
    public GameObject MainCanvas;
    public GameObject LevelFailedPanel;


    public GameObject Player;

    //levels
    public GameObject[] Levels;
    
    /// <summary>
    /// Indexed by level minus one, in step with Levels. Awake reads entry Level-1 of both, so both
    /// arrays need an entry for every level that can be played.
    /// </summary>
    public GameObject[] LevelStartPoints;

    /// <summary>
    /// Seconds left on the countdown. Awake sets it per level, TimeLeft lowers it by one each
    /// second, and Score reads it for the time bonus.
    /// </summary>
    float time;

    public Text TimeText;

    public Text StarTextbonus;
    public Text TimeBonusText;

    public Text LevelCompBonustext;
    public Text TotalText;
    


    /// <summary>
    /// Awake refills this from the children of the object named CheckPoints, in child order,
    /// replacing whatever the Inspector held.
    /// </summary>
    public GameObject[] CheckPoints;
    private Transform CPs;
    /// <summary>
    /// OnTriggerEnter adds one for each accepted checkpoint contact.
    /// </summary>
    private float counter;
    /// <summary>
    /// Transform the Arrow faces every frame. It starts at the object named 1 and moves to the next
    /// checkpoint after each contact.
    /// </summary>
    private Transform target;
    public GameObject Arrow;
    /// <summary>
    /// Index of the next checkpoint expected. It goes up by one per checkpoint contact, until it
    /// reaches TotalCheckPoints.
    /// </summary>
    private int i = 0;
    private int PickdPoints;
    private int TotalCheckPoints;
    private int Checkpoint;

    /// <summary>
    /// Scene animals driven by the pickup coroutines. Each needs Animation and hoMove components,
    /// and each is destroyed once its sequence ends.
    /// </summary>
    public GameObject truck;
    public GameObject cow;
    public GameObject cow1;
    public GameObject lion;
    public GameObject lion1;
    public GameObject lion9;
    public GameObject bear;
    public GameObject bear1;
    public GameObject stag;
    public GameObject stag1;
    public GameObject elephant;
    public GameObject zebra;
    public GameObject goat;
    public GameObject sheep;
    public GameObject sheep1;
    /// <summary>
    /// Driving camera object. It is switched off while an animal sequence plays under the myCam
    /// camera and switched back on when the sequence ends.
    /// </summary>
    public GameObject rccCamera;



    void Awake()
    {
        
        
        AdsManager.Instance.ShowBannerAtTop();

        // Time scale and volume are reset here because the timeout and finish paths leave them at
        // 0.0001 and 0.
        Time.timeScale = 1;
        AudioListener.volume = 1;

        // The first launch of level 1 raises MissionCheck from 0 to 1, so the Finish test, which
        // needs MissionCheck equal to Level, can unlock level 2.
        if (PlayerPrefs.GetInt("Level") == 1 && PlayerPrefs.GetInt("MissionCheck") == 0)
        {
            PlayerPrefs.SetInt("MissionCheck", 1);
        }


        // Started before time is set, which works because TimeLeft waits one second before reading
        // time. It is started by name so that StopCoroutine("TimeLeft") can stop it.
        StartCoroutine("TimeLeft");


        // Each branch handles one level from 1 to 9, and level n uses index n-1. For example,
        // level 4 moves to LevelStartPoints[3], enables Levels[3] and gets 130 seconds. A Level
        // outside 1 to 9 matches no branch and time stays 0, so the first countdown tick takes it
        // to -1 and shows LevelFailedPanel.
        if (PlayerPrefs.GetInt("Level") == 1)
        {
            transform.position = LevelStartPoints[0].transform.position;
            transform.rotation = LevelStartPoints[0].transform.rotation;
            Levels[0].SetActive(true);
            time = 150;

            
        }

        if (PlayerPrefs.GetInt("Level") == 2)
        {
            transform.position = LevelStartPoints[1].transform.position;
            transform.rotation = LevelStartPoints[1].transform.rotation;
            Levels[1].SetActive(true);
            time = 140;
        }

        if (PlayerPrefs.GetInt("Level") == 3)
        {
            transform.position = LevelStartPoints[2].transform.position;
            transform.rotation = LevelStartPoints[2].transform.rotation;
            Levels[2].SetActive(true);
             time = 140;
        }

        if (PlayerPrefs.GetInt("Level") == 4)
        {
            transform.position = LevelStartPoints[3].transform.position;
            transform.rotation = LevelStartPoints[3].transform.rotation;
            Levels[3].SetActive(true);
            time = 130;
        }
        if (PlayerPrefs.GetInt("Level") == 5)
        {
            transform.position = LevelStartPoints[4].transform.position;
            transform.rotation = LevelStartPoints[4].transform.rotation;
            Levels[4].SetActive(true);
            time = 140;
        }

        if (PlayerPrefs.GetInt("Level") == 6)
        {
            transform.position = LevelStartPoints[5].transform.position;
            transform.rotation = LevelStartPoints[5].transform.rotation;
            Levels[5].SetActive(true);
            time = 140;
        }

        if (PlayerPrefs.GetInt("Level") == 7)
        {
            transform.position = LevelStartPoints[6].transform.position;
            transform.rotation = LevelStartPoints[6].transform.rotation;
            Levels[6].SetActive(true);
            time = 130;
        }

        if (PlayerPrefs.GetInt("Level") == 8)
        {
            transform.position = LevelStartPoints[7].transform.position;
            transform.rotation = LevelStartPoints[7].transform.rotation;
            Levels[7].SetActive(true);
            time = 120;
        }

        if (PlayerPrefs.GetInt("Level") == 9)
        {
            transform.position = LevelStartPoints[8].transform.position;
            transform.rotation = LevelStartPoints[8].transform.rotation;
            Levels[8].SetActive(true);
            time = 120;
        }


        // A scene object named 1 must exist here. GameObject.Find returns null otherwise, and
        // reading .transform then throws.
        target = GameObject.Find("1").transform;

        GetAllCheckpoints();


    }



    /// <summary>
    /// Rebuilds CheckPoints in hierarchy order, which is the order OnTriggerEnter expects them to
    /// be reached. For example, five children give TotalCheckPoints 5 and fill CheckPoints[0] to
    /// CheckPoints[4].
    /// </summary>
    void GetAllCheckpoints()
    {
        CPs = GameObject.Find("CheckPoints").transform;
        TotalCheckPoints = CPs.childCount;

        CheckPoints = new GameObject[TotalCheckPoints];
        for (int cp = 0; cp < TotalCheckPoints; cp++)
        {
            CheckPoints[cp] = CPs.GetChild(cp).gameObject;

        }

    }



    

    void OnTriggerEnter(Collider other)
    {

        // Checkpoints are used strictly in array order. Whichever checkpoint is touched,
        // CheckPoints[i] is the one destroyed and i moves on. For example, with 3 checkpoints,
        // touching any one first destroys index 0 and aims the arrow at index 1. The bound on i
        // ends checkpoint handling once all are used.
        if (other.gameObject.CompareTag("CheckPoints") && i < CheckPoints.Length)
        {
            Destroy(other.gameObject);
            counter += 1;
            Destroy(CheckPoints[i]);
            i++;
            // After the last checkpoint nothing new is activated, and target keeps its previous
            // value.
            if (i < TotalCheckPoints)
            {
                target = CheckPoints[i].gameObject.transform;
                CheckPoints[i].SetActive(true);
            }

        }

        // Each pickup block does the same four things. It hides its trigger's mesh, disables the
        // BoxCollider so the trigger cannot fire again, freezes the player's Rigidbody and starts
        // the matching coroutine by name. The coroutine is what releases the constraints
        // afterwards.
        if (other.gameObject.CompareTag("Pick"))
        {

            other.GetComponent<MeshRenderer>().enabled = false;
            other.GetComponent<BoxCollider>().enabled = false;
            Player.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
            StartCoroutine("CowOne");

        }

        if (other.gameObject.CompareTag("LionPick"))
        {

            other.GetComponent<MeshRenderer>().enabled = false;
            other.GetComponent<BoxCollider>().enabled = false;
            Player.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
            StartCoroutine("LionOne");

        }
        if (other.gameObject.CompareTag("BearPick"))
        {

            other.GetComponent<MeshRenderer>().enabled = false;
            other.GetComponent<BoxCollider>().enabled = false;
            Player.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
            StartCoroutine("BearOne");

        }
        if (other.gameObject.CompareTag("StagPick"))
        {

            other.GetComponent<MeshRenderer>().enabled = false;
            other.GetComponent<BoxCollider>().enabled = false;
            Player.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
            StartCoroutine("StagOne");
        }

        if (other.gameObject.CompareTag("ElephantPick"))
        {

            other.GetComponent<MeshRenderer>().enabled = false;
            other.GetComponent<BoxCollider>().enabled = false;
            Player.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
            StartCoroutine("ElephantOne");

        }

        if (other.gameObject.CompareTag("ZebraPick"))
        {

            other.GetComponent<MeshRenderer>().enabled = false;
            other.GetComponent<BoxCollider>().enabled = false;
            Player.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
            StartCoroutine("ZebraOne");

        }

        if (other.gameObject.CompareTag("GoatPick"))
        {

            other.GetComponent<MeshRenderer>().enabled = false;
            other.GetComponent<BoxCollider>().enabled = false;
            Player.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
            StartCoroutine("GoatOne");

        }

        if (other.gameObject.CompareTag("SheepPick"))
        {

            other.GetComponent<MeshRenderer>().enabled = false;
            other.GetComponent<BoxCollider>().enabled = false;
            Player.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
            StartCoroutine("SheepOne");

        }
        if (other.gameObject.CompareTag("LionPick9"))
        {

            other.GetComponent<MeshRenderer>().enabled = false;
            other.GetComponent<BoxCollider>().enabled = false;
            Player.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
            StartCoroutine("LionNine");

        }









        // Finish restores normal time and unlocks the next level only when this level is the
        // highest one unlocked. Level 3 with MissionCheck 3 sets it to 4, while replaying level 2
        // leaves it at 4. It then stops the countdown, so the remaining time is fixed for Score.
        if (other.gameObject.CompareTag("Finish"))
        {
            Time.timeScale = 1;
            if (PlayerPrefs.GetInt("MissionCheck") == PlayerPrefs.GetInt("Level"))
            {
                PlayerPrefs.SetInt("MissionCheck", PlayerPrefs.GetInt("Level")+1);
            }

            StartCoroutine("Complete");
            StopCoroutine("TimeLeft");
            AudioListener.volume = 0;

        }





    }

    private void Update()
    {

        // Re-aims the arrow every frame at the current target.
        Arrow.transform.LookAt(target);
    }





    IEnumerator CowOne()
    {

        // Switches to the myCam child camera and plays the first cow for 16 seconds of scaled
        // time. It then removes that cow, shows the cow child under Player and hands off to
        // CowTwo. The whole cow sequence lasts 36 seconds.
        rccCamera.SetActive(false);
        GameObject.FindWithTag("myCam").transform.Find("Camera").gameObject.SetActive(true);
        cow.GetComponent<Animation>().enabled = true;
        cow.GetComponent<hoMove>().enabled = true;
        yield return new WaitForSeconds(16);
        Destroy(cow);

        Player.transform.Find("cow").gameObject.SetActive(true);

        StartCoroutine("CowTwo");

    }


    IEnumerator CowTwo()
    {
        // Finishes the cow sequence. Only this step restores the driving camera and unfreezes the
        // player.
        cow1.GetComponent<Animation>().enabled = true;
        cow1.GetComponent<hoMove>().enabled = true;
        yield return new WaitForSeconds(20);
        Destroy(cow1);

        Player.transform.Find("cow1").gameObject.SetActive(true);

        rccCamera.SetActive(true);
        GameObject.FindWithTag("myCam").transform.Find("Camera").gameObject.SetActive(false);
        Player.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;


    }





    IEnumerator LionOne()
    {
        // Both lions play together for 16 seconds. This coroutine restores the camera and movement
        // itself, with no follow-up coroutine.
        rccCamera.SetActive(false);
        GameObject.FindWithTag("myCam").transform.Find("Camera").gameObject.SetActive(true);
        lion.GetComponent<Animation>().enabled = true;
        lion.GetComponent<hoMove>().enabled = true;

        lion1.GetComponent<Animation>().enabled = true;
        lion1.GetComponent<hoMove>().enabled = true;
        yield return new WaitForSeconds(16);
        Destroy(lion);
        Destroy(lion1);

        Player.transform.Find("lion").gameObject.SetActive(true);

        Player.transform.Find("lion1").gameObject.SetActive(true);

        rccCamera.SetActive(true);
        GameObject.FindWithTag("myCam").transform.Find("Camera").gameObject.SetActive(false);
        Player.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;

    }

    IEnumerator LionTwo()
    {
        lion1.GetComponent<Animation>().enabled = true;
        lion1.GetComponent<hoMove>().enabled = true;
        yield return new WaitForSeconds(17);
        Destroy(lion1);

        Player.transform.Find("lion1").gameObject.SetActive(true);

        rccCamera.SetActive(true);
        GameObject.FindWithTag("myCam").transform.Find("Camera").gameObject.SetActive(false);
        Player.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;

    }




    //LionDone





    //BearStart

    IEnumerator BearOne()
    {

        // Same pattern as LionOne, with both bears playing at once for 15 seconds.
        rccCamera.SetActive(false);
        GameObject.FindWithTag("myCam").transform.Find("Camera").gameObject.SetActive(true);
        bear.GetComponent<Animation>().enabled = true;
        bear.GetComponent<hoMove>().enabled = true;                   

        bear1.GetComponent<Animation>().enabled = true;
        bear1.GetComponent<hoMove>().enabled = true;
        yield return new WaitForSeconds(15);
        Destroy(bear);
        Destroy(bear1);


        Player.transform.Find("bear").gameObject.SetActive(true);
        Player.transform.Find("bear1").gameObject.SetActive(true);


        rccCamera.SetActive(true);
        GameObject.FindWithTag("myCam").transform.Find("Camera").gameObject.SetActive(false);
        Player.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;


    }

    IEnumerator BearTwo()
    {
        bear1.GetComponent<Animation>().enabled = true;
        bear1.GetComponent<hoMove>().enabled = true;
        yield return new WaitForSeconds(17);
        Destroy(bear1);
    
        Player.transform.Find("bear1").gameObject.SetActive(true);

        rccCamera.SetActive(true);
        GameObject.FindWithTag("myCam").transform.Find("Camera").gameObject.SetActive(false);
        Player.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;


    }







    //BearDone








    //StagStart
    IEnumerator StagOne()
    {
        // Both stags play together for 17 seconds before the player's stag and stag1 children
        // appear.
        rccCamera.SetActive(false);
        GameObject.FindWithTag("myCam").transform.Find("Camera").gameObject.SetActive(true);
        stag.GetComponent<Animation>().enabled = true;
        stag.GetComponent<hoMove>().enabled = true;

        stag1.GetComponent<Animation>().enabled = true;
        stag1.GetComponent<hoMove>().enabled = true;
        yield return new WaitForSeconds(17);
        Destroy(stag);
        Destroy(stag1);
        

        Player.transform.Find("stag").gameObject.SetActive(true);
        Player.transform.Find("stag1").gameObject.SetActive(true);

        rccCamera.SetActive(true);
        GameObject.FindWithTag("myCam").transform.Find("Camera").gameObject.SetActive(false);
        Player.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;


    }

    IEnumerator StagTwo()
    {
        stag1.GetComponent<Animation>().enabled = true;
        stag1.GetComponent<hoMove>().enabled = true;
        yield return new WaitForSeconds(18);
        Destroy(stag1);
    
        Player.transform.Find("stag1").gameObject.SetActive(true);

        rccCamera.SetActive(true);
        GameObject.FindWithTag("myCam").transform.Find("Camera").gameObject.SetActive(false);
        Player.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;


    }


    //StagDone





    //ElephantStart
    IEnumerator ElephantOne()
    {
        // Single-animal version of the same pattern. The elephant plays for 23 seconds, the
        // longest of these waits.
        rccCamera.SetActive(false);
        GameObject.FindWithTag("myCam").transform.Find("Camera").gameObject.SetActive(true);
        elephant.GetComponent<Animation>().enabled = true;
        elephant.GetComponent<hoMove>().enabled = true;
        yield return new WaitForSeconds(23);
        Destroy(elephant);
     
        Player.transform.Find("elephant").gameObject.SetActive(true);

        rccCamera.SetActive(true);
        GameObject.FindWithTag("myCam").transform.Find("Camera").gameObject.SetActive(false);
        Player.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;

    }

    //ElephantDone




    //Zebra Start

    IEnumerator ZebraOne()
    {

        // Single-animal sequence lasting 14 seconds.
        rccCamera.SetActive(false);
        GameObject.FindWithTag("myCam").transform.Find("Camera").gameObject.SetActive(true);
        zebra.GetComponent<Animation>().enabled = true;
        zebra.GetComponent<hoMove>().enabled = true;
        yield return new WaitForSeconds(14);
        Destroy(zebra);

        Player.transform.Find("zebra").gameObject.SetActive(true);

        rccCamera.SetActive(true);
        GameObject.FindWithTag("myCam").transform.Find("Camera").gameObject.SetActive(false);
        Player.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;

    }



    //Zebra Done


    //Goat Start
    IEnumerator GoatOne()
    {
        // Single-animal sequence lasting 14 seconds.
        rccCamera.SetActive(false);
        GameObject.FindWithTag("myCam").transform.Find("Camera").gameObject.SetActive(true);
        goat.GetComponent<Animation>().enabled = true;
        goat.GetComponent<hoMove>().enabled = true;
        yield return new WaitForSeconds(14);
        Destroy(goat);

        Player.transform.Find("goat").gameObject.SetActive(true);

        rccCamera.SetActive(true);
        GameObject.FindWithTag("myCam").transform.Find("Camera").gameObject.SetActive(false);
        Player.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;

    }


    //goat done






    IEnumerator SheepOne()
    {
        // Both sheep play together for 18 seconds, then both sheep children under Player are
        // shown.
        rccCamera.SetActive(false);
        GameObject.FindWithTag("myCam").transform.Find("Camera").gameObject.SetActive(true);
        sheep.GetComponent<Animation>().enabled = true;
        sheep.GetComponent<hoMove>().enabled = true;

        sheep1.GetComponent<Animation>().enabled = true;
        sheep1.GetComponent<hoMove>().enabled = true;
        yield return new WaitForSeconds(18);
        Destroy(sheep);
        Destroy(sheep1);

        

        Player.transform.Find("sheep").gameObject.SetActive(true);

        Player.transform.Find("sheep1").gameObject.SetActive(true);

        rccCamera.SetActive(true);
        GameObject.FindWithTag("myCam").transform.Find("Camera").gameObject.SetActive(false);
        Player.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;

    }

    IEnumerator SheepTwo()
    {
        sheep1.GetComponent<Animation>().enabled = true;
        sheep1.GetComponent<hoMove>().enabled = true;
        yield return new WaitForSeconds(20);
        Destroy(sheep1);
 
        Player.transform.Find("sheep1").gameObject.SetActive(true);

        rccCamera.SetActive(true);
        GameObject.FindWithTag("myCam").transform.Find("Camera").gameObject.SetActive(false);
        Player.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;

    }


    /// <summary>
    /// Handles the LionPick9 tag with the separate lion9 object, over 14 seconds.
    /// </summary>
    IEnumerator LionNine()
    {
        rccCamera.SetActive(false);
        GameObject.FindWithTag("myCam").transform.Find("Camera").gameObject.SetActive(true);
        lion9.GetComponent<Animation>().enabled = true;
        lion9.GetComponent<hoMove>().enabled = true;
        yield return new WaitForSeconds(14);
        Destroy(lion9);

        Player.transform.Find("lion9").gameObject.SetActive(true);

        rccCamera.SetActive(true);
        GameObject.FindWithTag("myCam").transform.Find("Camera").gameObject.SetActive(false);
        Player.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;

    }





    IEnumerator Complete()
    {
        // This wait uses scaled time, which Finish has just reset to 1.
        yield return new WaitForSeconds(0.2f);
        LevelCompletePanel.SetActive(true);
        // Score fills the panel's texts after the panel is already active.
        Score();
        AudioListener.volume = 0;
        print("running");

    }


    /// <summary>
    /// Ticks once per second of scaled time, so it nearly stalls once timeScale drops to 0.0001.
    /// For example, time 130 becomes 129 on the first tick and shows 02:09.
    /// </summary>
    IEnumerator TimeLeft()
    {

        while (true)
        {
            yield return new WaitForSeconds(1);
            time -= 1;
            string minutes = Mathf.Floor(time / 60).ToString("00");
            string seconds = Mathf.Floor(time % 60).ToString("00");
            TimeText.text = minutes + ":" + seconds;

            // On timeout, time is slowed almost to a stop rather than set to zero, the failed
            // panel is shown and the sound is muted. Stopping by name ends this loop.
            if (time <= 0)
            {
                Time.timeScale = 0.0001f;

                LevelFailedPanel.SetActive(true);
                AudioListener.volume = 0;
                StopCoroutine("TimeLeft");
            }


        }

    }




    /// <summary>
    /// Called by Complete. Example: 40 s left gives 100 + 80 + 200 = 380, which is added to
    /// the saved Cash total.
    /// </summary>
    void Score()
    {
        float star = 100;
        float levelCompBonus = 200;

        // Uses the seconds that were left when the countdown stopped at the finish.
        float timeBonus = time * 2;


        StarTextbonus.text = "$ 100";
        TimeBonusText.text = "$ " + timeBonus;
        LevelCompBonustext.text = "$ 200";

        float TotalCash = star + timeBonus + levelCompBonus;

        TotalText.text = "$ " + TotalCash;


        // Adds to the running total stored under Cash, which counts from 0 on the first payout.
        float CashCount = PlayerPrefs.GetFloat("Cash", 0);
        CashCount += TotalCash;
        PlayerPrefs.SetFloat("Cash", CashCount);

    }
}
