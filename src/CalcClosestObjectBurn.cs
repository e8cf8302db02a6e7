/*
 * Runs one level of the zombie-rescue game, using the static ApplicationModel as the state shared
 * with the rest of the program. Start reads the difficulty and season, places a gift box, candy
 * canes and level × 5 zombie clones at random spots, then calls ChangeSeason to pick the player
 * object, sky, fog, terrain textures and water for the season. Every frame LateUpdate handles the
 * quit prompt and animates a box just picked up; every twelfth frame it keeps the player inside
 * the play area, picks up a nearby box and sizes the GiftOMeter bar from the nearest zombie.
 * RegisterZombieRescued and RegisterZombified move the rescue count, and reaching the total runs
 * GameEnding, which times the run and stores the best time. EndGameHandler answers the play and
 * exit buttons, and ShowOSM sends every message to the on-screen text.
 */
using System;
using System.Collections;
using UnityEngine;

public class CalcClosestObjectBurn : MonoBehaviour
{

    public GameObject terrain;

    public int nbrOfGiftBoxes;
    /// <summary>
    /// This default is always overwritten in Start by level * 5, so the inspector value does not
    /// reach the running level.
    /// </summary>
    public int nbrOfZombies = 10;
    /// <summary>
    /// Set only from the inspector; zero means Start spawns no candy canes.
    /// </summary>
    public int nbrOfCandyCanes;
    public int nbrOfRescuedZombies;

    /// <summary>
    /// Replaced in Start by ApplicationModel.difficulty, which is forced to at least 1 there.
    /// </summary>
    public int level;

    /// <summary>
    /// Indexed by season in ChangeSeason, and each case there touches entries 0, 1 and 2, so the
    /// array needs at least three player objects.
    /// </summary>
    public GameObject[] playerTemplate;

    public GameObject growSeasonObjects;

    public GameObject snowEffect;
    public GameObject rainEffect;

    /// <summary>
    /// The box currently held in front of the camera after a pickup; null when no box is being
    /// shown.
    /// </summary>
    private GameObject boxPickedUp = null;

    /// <summary>
    /// Time of the latest pickup; LateUpdate holds the box in view for two seconds from this
    /// moment.
    /// </summary>
    private DateTime boxPickedUpTime;

    /// <summary>
    /// Grows by one on every pickup and is never cleared, so it counts pickups made in this level.
    /// </summary>
    private ArrayList pickedUpBoxes;
    /// <summary>
    /// Every spawned box; LateUpdate scans this list, not the scene, when looking for a box within
    /// reach.
    /// </summary>
    private ArrayList allBoxes;
    private ArrayList allBoxIcons;

    /// <summary>
    /// MaxValue means no level end is pending; GameEnding sets it five seconds ahead and
    /// EndGameHandler resets it.
    /// </summary>
    private DateTime endLevelTime = DateTime.MaxValue;

    public AudioClip soundEndingGame;
    public AudioClip soundBonus;
    public UnityEngine.UI.Text zombiesRescuedText;
    public UnityEngine.UI.Button exitButton;
    public UnityEngine.UI.Button playButton;
    public GameObject zombieOne;

    /// <summary>
    /// The zombie clones made in Start; LateUpdate finds zombies by tag instead of through this
    /// list.
    /// </summary>
    private ArrayList zombiesTBR;
    public Material nightSkybox;
    public Material wellDoneSkybox;
    private GameObject player;

    /// <summary>
    /// Countdown for the throttled part of LateUpdate; with the post-decrement test that part runs
    /// once every 12 frames (values 10 down to 0 return, -1 runs and resets to 10).
    /// </summary>
    private int skipFrames = 10;

    /// <summary>
    /// Cached GiftOMeter indicator, looked up again while it stays null.
    /// </summary>
    private GameObject gomir;

    private GameObject grassPlane;
    /// <summary>
    /// True while the quit prompt is open, so repeated Escape or touch input does not reopen it;
    /// EndGameHandler(false) clears it.
    /// </summary>
    private bool quittingGame = false;

    public GameObject backButton;


    public UnityEngine.UI.Text osmsgText;

    /// <summary>
    /// MaxValue keeps the frame-rate check in Update idle until Start sets a real time.
    /// </summary>
    private DateTime testFrameRateAt = DateTime.MaxValue;

    // Use this for initialization
    void Start()
    {

        ApplicationModel.enableIntesAds = false;

        // Start time of the run; each box pickup moves it one minute later, which shortens the
        // time GameEnding measures.
        ApplicationModel.lastGameStartingTime = DateTime.Now;
        ApplicationModel.levelDone = false;

        ApplicationModel.freezeWalking = false;

        // -1 tells Unity to use the platform's default frame rate.
        Application.targetFrameRate = -1;

        quittingGame = false;


        // Seeded with the millisecond part of the clock, which is 0 to 999.
        System.Random rand = new System.Random(System.DateTime.Now.Millisecond);
        
        // The plain grass plane stays hidden unless ReplaceTerrainWithBasics turns it on; that
        // method uses this cached reference.
        grassPlane = GameObject.Find("/GrassPlane");
        if (grassPlane != null)
        {
            grassPlane.SetActive(false);
        }
                
        // A difficulty of 0 is played as 1, so level below gets at least 1 and the level gets at
        // least 5 zombies.
        if (ApplicationModel.difficulty == 0)
        {
            ApplicationModel.difficulty = 1;
        }

        if (ApplicationModel.difficulty > 0)
        {
            level = ApplicationModel.difficulty;
        }

        // Example: difficulty 3 gives level 3 and 15 zombies; a negative difficulty leaves level
        // at its inspector value.
        nbrOfZombies = level * 5;
        nbrOfGiftBoxes = 1;
        pickedUpBoxes = new ArrayList();
        allBoxes = new ArrayList();
        allBoxIcons = new ArrayList();

        String[] boxTypes = {"1A", "1B", "1C", "2A", "2B", "2C", "3A", "3B", "4A", "4B"};

        // With nbrOfGiftBoxes fixed at 1 this loop spawns a single box.
        for(int b = 0; b < nbrOfGiftBoxes; b++)
        {

            int randomBox = rand.Next(0, boxTypes.Length - 1);

            // The scene box is the template for every clone; the position given to Instantiate is
            // replaced two lines later.
            GameObject boxObject = GameObject.Find("/BatBoxOne");

            GameObject newBox = Instantiate(boxObject, new Vector3(360 + b * 10, 900, 1000), Quaternion.identity);

            if (newBox != null)
            {
                allBoxes.Add(newBox);

                // rand.Next excludes its upper bound, so boxes land at x 375 to 574 and z 55 to
                // 604, dropped from height 300.
                newBox.transform.position = new UnityEngine.Vector3(375 + rand.Next(0, 200), 300, 55 + rand.Next(0, 550));

                // Turning off kinematic lets the box fall onto the terrain under physics.
                newBox.GetComponent<Rigidbody>().isKinematic = false;
                // rand.Next(-2, 2) returns -2 to 1, so the push is -0.2 to 0.1 on x and -0.02 to
                // 0.01 on z.
                newBox.GetComponent<Rigidbody>().AddForce(new Vector3(0.1f * rand.Next(-2, 2), 0, 0.01f * rand.Next(-2, 2)));


                Debug.Log("Box positioned in xyz(" + newBox.transform.position.x + ", " + newBox.transform.position.y + ", " + newBox.transform.position.z + ")");


            }
            else
            {
                Debug.Log("GiftBox object GiftBox" + boxTypes[randomBox] + " not found for initialising");
            }
        }

        boxPickedUp = null;

        //loading candy canes
        for (int cli = 0; cli < nbrOfCandyCanes; cli++)
        {
            // The template cane is found by name on each pass; if it is absent, no cane is made
            // and no message is logged.
            GameObject oneCandy = GameObject.Find("/Candy-Cane");
            if (oneCandy != null)
            {
                GameObject cane = Instantiate(oneCandy, new Vector3(375 + rand.Next(0, 200), 300, 55 + rand.Next(0, 550)), new Quaternion());

                Debug.Log("Candy-Cane positioned in xyz(" + cane.transform.position.x + ", " + cane.transform.position.y + ", " + cane.transform.position.z + ")");
            }
        }


        //load zombies
        zombiesTBR = new ArrayList();
        for(int j = 0; j < nbrOfZombies; j++)
        {

            // Each clone copies zombieOne while the template is still active; it is placed in the
            // same x and z ranges as the boxes, at height 20.
            GameObject newZombie = UnityEngine.Object.Instantiate(zombieOne);

            newZombie.transform.position = new UnityEngine.Vector3(375 + rand.Next(0, 200), 20, 55 + rand.Next(0, 550));

                Debug.Log("Clone Zombie positioned in xyz(" + newZombie.transform.position.x + ", " + newZombie.transform.position.y + ", " + newZombie.transform.position.z + ")");



            zombiesTBR.Add(newZombie);
            newZombie.SetActive(true);


        }

        // Hiding the template only after the loop leaves every clone active, and
        // FindGameObjectsWithTag in LateUpdate ignores inactive objects, so the template is not
        // counted as a zombie.
        zombieOne.SetActive(false);

        // Shows the starting count, for example "Rescued: 0/10" on difficulty 2.
        zombiesRescuedText.text = "Rescued: " + nbrOfRescuedZombies + "/" + nbrOfZombies;

        //test framerate after 5 seconds
        testFrameRateAt = DateTime.Now.AddSeconds(5);

        // Both buttons stay hidden until the quit prompt or GameEnding shows them.
        playButton.gameObject.SetActive(false);
        exitButton.gameObject.SetActive(false);

        // ChangeSeason assigns player; until it has, the throttled part of LateUpdate returns
        // early.
        ChangeSeason();

    }

    /// <summary>
    /// Swaps the island terrain for the flat grass plane, then lifts tagged objects standing
    /// between 0.5 and 10 to height 1.6; for example a tagged object at y 4 moves to 1.6, while one
    /// at y 0.3 or an untagged one stays put.
    /// </summary>
    private void ReplaceTerrainWithBasics()
    {

        GameObject islandTerrain = GameObject.Find("/TerrainIsland");
        if (islandTerrain != null)
        {
            islandTerrain.SetActive(false);
        }

        // Relies on grassPlane having been found in Start.
        grassPlane.SetActive(true);

        //Find all game objects and adjust height to be sure they are not in the ground
        UnityEngine.Object[] goList = GameObject.FindObjectsOfType(typeof(GameObject));
        for (int i = 0; i < goList.Length; i++)
        {

            GameObject go = (GameObject)goList[i];

            if (go.transform.position.y < 10)
            {
                if (go.transform.position.y > 0.5 && !go.tag.Equals("Untagged"))
                {
                    go.transform.position = new Vector3(go.transform.position.x, 1.6f, go.transform.position.z);
                }
            }
        }

    }


    void Update()
    {
            // Runs once, five seconds after Start, to read the frame rate shown by the FPS
            // counter; it keeps retrying each frame while the stored rate is still 0.
            if (testFrameRateAt < DateTime.Now && ApplicationModel.frameRateDetected == 0)
        {
            
            GameObject fpsCounterObject = GameObject.Find("/FPS Counter");
            //for the counter check which text contains number for fps and get number
            if (fpsCounterObject != null)
            {
                float rateDetected = 0f;

                string frameRate = fpsCounterObject.GetComponent<GUIText>().text;

                // Keeps the text from the last space onward, leading space included; for "FPS 58"
                // this gives " 58", which float.TryParse accepts.
                frameRate = frameRate.Substring(frameRate.LastIndexOf(" "));
                Debug.Log("Framerate at the moment " + frameRate);

                // When parsing fails, rateDetected becomes 0, so the check repeats on the next
                // frame.
                float.TryParse(frameRate, out rateDetected);

                ApplicationModel.frameRateDetected = rateDetected;

                Debug.Log("Framerate detected " + rateDetected);
            }
            
        }

    }


    void LateUpdate()
    {
        // Escape, Home or a touch on the back button opens the quit prompt; only the first touch
        // is tested against the button.
        if (Input.GetKeyDown(KeyCode.Escape) ||
            Input.GetKeyDown(KeyCode.Home) ||
            (Input.touchCount > 0 && backButton.GetComponent<GUITexture>().HitTest(Input.GetTouch(0).position)))
        {
            if (!quittingGame)
            {
                // The prompt is shown for 60 seconds while the play and exit buttons let the
                // player choose.
                ShowOSM("Quit game?", 60 * 1000);
                playButton.gameObject.SetActive(true);
                exitButton.gameObject.SetActive(true);
                quittingGame = true;
            }
        }

        float screenHeight = Screen.height;
        float screenWidth = Screen.width;

        // Runs every frame, before the frame skip, so the held box animates smoothly.
        if (boxPickedUp != null)
        {
            TimeSpan elapsedTime = DateTime.Now - boxPickedUpTime;

            if (elapsedTime.TotalSeconds < 2)
            {
                boxPickedUp.transform.Rotate(Vector3.up * 25 * Time.deltaTime);

                // Keeps the box centred on screen three units in front of the camera while it
                // spins.
                boxPickedUp.transform.position = Camera.main.ScreenToWorldPoint(new UnityEngine.Vector3(screenWidth / 2, screenHeight / 2, 3));
            }
            else
            {
                // After two seconds the box is parked high above the map at height 1000, out of
                // reach of the distance test below.
                boxPickedUp.transform.position = new Vector3(400, 1000, 400);
                boxPickedUp = null;
            }

        }


        // Everything below runs only once every 12 frames.
        if ((skipFrames--) > -1) { return; }
        skipFrames = 10;

        if(player == null) { return; }

        //contain the player so that it does not go off the end of the terrain
        Vector3 vec = player.transform.position;
        bool edginess = false;
        //guide back to game boundaries
        if(vec.x > 590 || vec.x < 320 || vec.z > 590 || vec.z < 20)
        {
            ShowOSM("Turn Back!", 1000);
        }
        // Example: a player at x 600 gets the warning and is moved back to x 595.
        if (player.transform.position.x < 315)
        {
            vec.x = 315;
            edginess = true;
        }
        if (player.transform.position.x > 595)
        {
            vec.x = 595;
            edginess = true;
        }
        if (player.transform.position.z < 15)
        {
            vec.z = 15;
            edginess = true;
        }
        if (player.transform.position.z > 595)
        {
            vec.z = 595;
            edginess = true;
        }

        // A player who has fallen below 0 is put back at height 10.
        if (player.transform.position.y < 0) 
        {
            vec.y = 10;
            edginess = true;
        }

        // Position is written only when a limit was hit, so normal movement is not overwritten.
        if (edginess)
        {
            player.transform.position = vec; 
        }


        
        for (int i = 0; i < allBoxes.Count; i++)
        {
            GameObject box = (GameObject)allBoxes[i];

            // Skips the box being shown and boxes already sent away, which are tagged PickedUpBox.
            if (box != boxPickedUp && !box.tag.Equals("PickedUpBox"))
            {
                //reposition box if out of bounds
                if (box.transform.position.x > 1980 || box.transform.position.x < 20 || box.transform.position.z > 1980 || box.transform.position.z < 20)
                {
                    box.transform.position = new Vector3(400, 100, 400);
                    Debug.Log("Box repositioned due not reachable by player");
                }

                Vector3 offset = box.transform.position - player.transform.position;

                float sqrDistance = offset.sqrMagnitude;

                // Comparing squared distances avoids a square root; 20 means a reach of about 4.47
                // units.
                if (sqrDistance < 20)
                {
                    // Depth 0 puts the box at the camera itself; on the next frame the hold branch
                    // above moves it three units forward.
                    Vector3 camPosition = Camera.main.ScreenToWorldPoint(new UnityEngine.Vector3(screenWidth * 0.5f, screenHeight * 0.5f, 0.0f));
                    // Kinematic with gravity off keeps physics from pulling the box away while it
                    // is held or parked.
                    box.GetComponent<Rigidbody>().isKinematic = true;
                    box.GetComponent<Rigidbody>().useGravity = false;

                    box.transform.position = camPosition;

                    box.transform.rotation = Quaternion.AngleAxis(40, Vector3.forward);


                    boxPickedUpTime = System.DateTime.Now;


                    //before overwriting the recently picked up, send to the santa sleigh
                    if (boxPickedUp != null)
                    {

                        sendBoxToSleigh();

                    }



                    boxPickedUp = box;

                    pickedUpBoxes.Add(boxPickedUp);

                    ShowOSM("Time shift spell found!\nCatched one minute!", 5000);
                    // Moving the start time one minute later takes 60 seconds off the time
                    // GameEnding records.
                    ApplicationModel.lastGameStartingTime = ApplicationModel.lastGameStartingTime.AddMinutes(1);
                    GetComponent<AudioSource>().PlayOneShot(soundBonus);

                    // At most one box is picked up per pass.
                    break;
                }
            }


        }


        // Sentinel for no zombie found; with no zombies the square root is about 3162, so the bar
        // below drops to 1 pixel.
        float closestSqrDist = 9999999;

        // Only active objects tagged Zombie are found.
        GameObject[] zombies = GameObject.FindGameObjectsWithTag("Zombie");
        foreach (GameObject zombie in zombies)
        {

            Vector3 offset = zombie.transform.position - player.transform.position;

            float sqrDistance = offset.sqrMagnitude;

            if (sqrDistance < closestSqrDist) { closestSqrDist = sqrDistance; }


        }

        float closestDistance = Mathf.Sqrt(closestSqrDist);

        float scalingFactor = 1;

        if (ApplicationModel.scaleDouble) { scalingFactor = 2; }

        // Checked after scaleDouble, so 0.75 wins when both flags are set.
        if (ApplicationModel.scale075) { scalingFactor = 0.75f; }


        if (gomir == null)
        {
            //it is better to find by name when only several objects are to be considered.
            gomir = GameObject.Find("/GiftOMeter/GiftOMeterIndicatorRed");
        }

        //gift o meter adjustements
        if (gomir != null)
        {
            Rect pos = gomir.GetComponent<GUITexture>().pixelInset;
            // Bar height grows as the nearest zombie gets closer: at 400 units it is (800 - 400) /
            // 4 = 100 pixels, 200 with double scale; at 800 or more it is 1.
            gomir.GetComponent<GUITexture>().pixelInset = new Rect(pos.x, pos.y, pos.width, (closestDistance < 800) ? (int)(((800 - closestDistance) / 4) * scalingFactor) : 1);
        }
        else
        {
            Debug.Log("Gomir not found");
        }

    }


    /// <summary>
    /// Counts one rescue; when the count reaches the zombie total it switches the sky and lighting
    /// to the finish look and ends the level.
    /// </summary>
    public void RegisterZombieRescued()
    {
        nbrOfRescuedZombies++;


        // Equality means the finish runs only on the call that lands exactly on the total.
        if (nbrOfRescuedZombies == nbrOfZombies)
        {
            zombiesRescuedText.text = "Rescued: " + nbrOfRescuedZombies + "/" + nbrOfZombies;

            // The camera is looked up by scene path, as in ChangeSeason.
            GameObject mainCameraObject = GameObject.Find("/Main Camera");
            Skybox skybox = mainCameraObject.GetComponent<Skybox>();
            skybox.material = wellDoneSkybox;
            RenderSettings.fogColor = Color.gray;
            RenderSettings.fogDensity = 0.005f;
            RenderSettings.ambientLight = new Color(0.5F, 0.5F, 0.5F);


            // levelDone is set before GameEnding so it is already true when the end screen is
            // built.
            ApplicationModel.levelDone = true;
            GameEnding();

        }
        else
        {
            if (zombiesRescuedText != null)
            {
                zombiesRescuedText.text = "Rescued: " + nbrOfRescuedZombies + "/" + nbrOfZombies;
            }
            else
            {
                Debug.Log("Rescued text not found");
            }
        }
    }

    /// <summary>
    /// Takes back one rescue and refreshes the label; it does not check for the end of the level.
    /// </summary>
    public void RegisterZombified()
    {
        nbrOfRescuedZombies--;

        if (zombiesRescuedText != null)
        {
            zombiesRescuedText.text = "Rescued: " + nbrOfRescuedZombies + "/" + nbrOfZombies;
        }
        else
        {
            Debug.Log("Rescued text not found");
        }
    }


    /// <summary>
    /// Writes the pickup progress to the PickedBoxesText label, for example "1/1" after the only
    /// box is taken.
    /// </summary>
    private void updateBoxesToPickNOMORE()
    {
        GameObject boxesToPickText = GameObject.Find("/PickedBoxesText");

        if (boxesToPickText != null)
        {
            boxesToPickText.GetComponent<GUIText>().text = pickedUpBoxes.Count + "/" + allBoxes.Count;
        }
    }


    /// <summary>
    /// Hands the held box to its GiftBoxBehaviour to travel to a fixed point at (1800, 20, 1000)
    /// and lets walking resume.
    /// </summary>
    private void sendBoxToSleigh()
    {

        //continue movement of santa sleigh
        ApplicationModel.freezeWalking = false;

        Vector3 santaSleighVector = new Vector3(1800, 20, 1000);

        GiftBoxBehaviour boxBehaviour = boxPickedUp.GetComponent<GiftBoxBehaviour>();

        // Without a GiftBoxBehaviour the method returns before tagging the box or clearing
        // boxPickedUp.
        if(boxBehaviour == null)
        {
            return;
        }

        //send where Santa's Sleigh is going
        boxBehaviour.SendBoxToPosition(santaSleighVector);

        // The tag makes the pickup scan in LateUpdate skip this box from now on.
        boxPickedUp.tag = "PickedUpBox";

        boxPickedUp = null;
        
    }


    /// <summary>
    /// Times the finished run, stores a best time for the current season and difficulty, shows the
    /// result and leaves only the exit button active.
    /// </summary>
    private void GameEnding()
    {

        ApplicationModel.lastGameEndingTime = DateTime.Now;
        // Whole minutes plus the seconds part give the total, truncated: a run of 3 min 25.7 s
        // gives 3 and 25, so secsSpent is 205.
        int minutesPassed = (int)(ApplicationModel.lastGameEndingTime - ApplicationModel.lastGameStartingTime).TotalMinutes;
        int secondsPassed = (ApplicationModel.lastGameEndingTime - ApplicationModel.lastGameStartingTime).Seconds;

        Debug.Log("Game time " + minutesPassed + " mins and " + secondsPassed + " secs");

        int secsSpent = minutesPassed * 60 + secondsPassed;

        String newRecordText = string.Empty;
        bool updateRecord = false;

        // Nine slots, one for each season 0 to 2 and difficulty 1 to 3; a stored -1 means no
        // record yet, and a lower time replaces the stored one.
        if (ApplicationModel.season == 0 && ApplicationModel.difficulty == 1)
        {
            if (secsSpent < ApplicationModel.recordTimeSecsEasy || ApplicationModel.recordTimeSecsEasy == -1)
            {
                updateRecord = true;
                ApplicationModel.recordTimeSecsEasy = secsSpent;
            }
        }


        if (ApplicationModel.season == 0 && ApplicationModel.difficulty == 2)
        {
            if (secsSpent < ApplicationModel.recordTimeSecsMedium || ApplicationModel.recordTimeSecsMedium == -1)
            {
                updateRecord = true;
                ApplicationModel.recordTimeSecsMedium = secsSpent;
            }
        }

        if (ApplicationModel.season == 0 && ApplicationModel.difficulty == 3)
        {
            if (secsSpent < ApplicationModel.recordTimeSecsHard || ApplicationModel.recordTimeSecsHard == -1)
            {
                updateRecord = true;
                ApplicationModel.recordTimeSecsHard = secsSpent;
            }
        }


        if (ApplicationModel.season == 1 && ApplicationModel.difficulty == 1)
        {
            if (secsSpent < ApplicationModel.recordTimeSecsEasy1 || ApplicationModel.recordTimeSecsEasy1 == -1)
            {
                updateRecord = true;
                ApplicationModel.recordTimeSecsEasy1 = secsSpent;
            }
        }


        if (ApplicationModel.season == 1 && ApplicationModel.difficulty == 2)
        {
            if (secsSpent < ApplicationModel.recordTimeSecsMedium1 || ApplicationModel.recordTimeSecsMedium1 == -1)
            {
                updateRecord = true;
                ApplicationModel.recordTimeSecsMedium1 = secsSpent;
            }
        }

        if (ApplicationModel.season == 1 && ApplicationModel.difficulty == 3)
        {
            if (secsSpent < ApplicationModel.recordTimeSecsHard1 || ApplicationModel.recordTimeSecsHard1 == -1)
            {
                updateRecord = true;
                ApplicationModel.recordTimeSecsHard1 = secsSpent;
            }
        }

        if (ApplicationModel.season == 2 && ApplicationModel.difficulty == 1)
        {
            if (secsSpent < ApplicationModel.recordTimeSecsEasy2 || ApplicationModel.recordTimeSecsEasy2 == -1)
            {
                updateRecord = true;
                ApplicationModel.recordTimeSecsEasy2 = secsSpent;
            }
        }


        if (ApplicationModel.season == 2 && ApplicationModel.difficulty == 2)
        {
            if (secsSpent < ApplicationModel.recordTimeSecsMedium2 || ApplicationModel.recordTimeSecsMedium2 == -1)
            {
                updateRecord = true;
                ApplicationModel.recordTimeSecsMedium2 = secsSpent;
            }
        }

        if (ApplicationModel.season == 2 && ApplicationModel.difficulty == 3)
        {
            if (secsSpent < ApplicationModel.recordTimeSecsHard2 || ApplicationModel.recordTimeSecsHard2 == -1)
            {
                updateRecord = true;
                ApplicationModel.recordTimeSecsHard2 = secsSpent;
            }
        }

        // Properties are written only when a record changed.
        if (updateRecord)
        {
                newRecordText = "\nNew Record!";
            //write properties
            Debug.Log("Writing properties");

            ApplicationModel.WriteProperties();
        }

        // The result message stays up for ten minutes (600000 ms).
        ShowOSM("Congratulations!\nYou rescued all the Zombies in " + formatTimeSpent(secsSpent) + newRecordText + "\n\n\n", 10 * 60 * 1000);

        endLevelTime = DateTime.Now.AddSeconds(5);

        ApplicationModel.freezeWalking = true;

        GetComponent<AudioSource>().volume = 1.0f;
        if (soundEndingGame != null)
        {
            GetComponent<AudioSource>().PlayOneShot(soundEndingGame);
        }


        // Hides the movement, turbo, shoot and GiftOMeter controls when they are found in the
        // scene.
        GameObject moveButtons = GameObject.Find("/MoveButtons");
        if (moveButtons != null)
        {
            moveButtons.SetActive(false);
        }
        moveButtons = GameObject.Find("/GiftOMeter");
        if (moveButtons != null)
        {
            moveButtons.SetActive(false);
        }
        moveButtons = GameObject.Find("/GiftOMeterFrame");
        if (moveButtons != null)
        {
            moveButtons.SetActive(false);
        }
        moveButtons = GameObject.Find("/TurboButton");
        if (moveButtons != null)
        {
            moveButtons.SetActive(false);
        }
        moveButtons = GameObject.Find("/TurboIndicator");
        if (moveButtons != null)
        {
            moveButtons.SetActive(false);
        }
        moveButtons = GameObject.Find("/ShootButton");
        if (moveButtons != null)
        {
            moveButtons.SetActive(false);
        }

        ApplicationModel.freezeWalking = true;

        playButton.gameObject.SetActive(false);
        // Only the exit button is offered at the end of a level.
        exitButton.gameObject.SetActive(true);
    }


    /// <summary>
    /// Applies the season from ApplicationModel.season: activates the matching player object, sets
    /// sky, fog and ambient light, reloads terrain and object textures from Resources, and sets the
    /// water's collider and colour.
    /// </summary>
    private void ChangeSeason()
    {
        int season = ApplicationModel.season;

        string rockTexture = string.Empty;
        string terrainLayer0Tex = string.Empty;
        string terrainLayer1Tex = string.Empty;
        string terrainLayer2Tex = string.Empty;
        string terrainLayer3Tex = string.Empty;
        string terrainLayer4Tex = string.Empty;

        string elementsTexture = string.Empty;

        // Layer 0 tiles every 2 units, the other four every 3.
        int Layer0Tile = 2;
        int Layer1Tile = 3;
        int Layer2Tile = 3;
        int Layer3Tile = 3;
        int Layer4Tile = 3;

        //get ref to camera
        UnityEngine.GameObject mainCameraObject = GameObject.Find("/Main Camera");
        Skybox skybox = mainCameraObject.GetComponent<Skybox>();

        // Also sets player before the switch; each case assigns the same entry and deactivates the
        // other two.
        player = playerTemplate[season];

        // Seasons 0 and 2 use the same night look and summer textures; season 1 uses the winter
        // textures and a bluer fog.
        switch (season)
        {
            
            case 0:
                skybox.material = nightSkybox;

                //Set fog for Autumn (Halloween)
                    RenderSettings.fogColor = new Color(0.05f, 0.05f, 0.1f);
                    RenderSettings.fogDensity = 0.03f;
                    RenderSettings.ambientLight= new Color(0.25f, 0.25f, 0.25f);
                //textures here
                rockTexture = "Rock1";
                terrainLayer0Tex = "Ground_02";
                terrainLayer1Tex = "Ground_01";
                terrainLayer2Tex = "Ground_03";
                terrainLayer3Tex = "Ground_04";
                terrainLayer4Tex = "Ground_05";
                elementsTexture = "Atlas1summer";


                player = playerTemplate[0];
                player.SetActive(true);
                playerTemplate[1].SetActive(false);
                playerTemplate[2].SetActive(false);

                break;

            case 1:
                skybox.material = nightSkybox;

                //Set fog for winter
                RenderSettings.fogColor = new Color(0.1f, 0.1f, 0.2f);
                RenderSettings.fogDensity = 0.03f;
                RenderSettings.ambientLight = new Color(0.3f, 0.3f, 0.4f);
                
                //textures here
                rockTexture = "Rock1winter";
                terrainLayer0Tex = "Ice-0100";
                terrainLayer1Tex = "Ground_01winter";
                terrainLayer2Tex = "Ground_03winter";
                terrainLayer3Tex = "Ground_04winter";
                terrainLayer4Tex = "Ground_05winter";
                elementsTexture = "Atlas1winter";

                player = playerTemplate[1];
                player.SetActive(true);
                playerTemplate[0].SetActive(false);
                playerTemplate[2].SetActive(false);

                break;

            case 2:
                skybox.material = nightSkybox;
                RenderSettings.fogColor = new Color(0.05f, 0.05f, 0.1f);
                RenderSettings.fogDensity = 0.03f;
                RenderSettings.ambientLight = new Color(0.25f, 0.25f, 0.25f);

                //textures here
                rockTexture = "Rock1";
                terrainLayer0Tex = "Ground_02";
                terrainLayer1Tex = "Ground_01";
                terrainLayer2Tex = "Ground_03";
                terrainLayer3Tex = "Ground_04";
                terrainLayer4Tex = "Ground_05";
                elementsTexture = "Atlas1summer";

                player = playerTemplate[2];
                player.SetActive(true);
                playerTemplate[0].SetActive(false);
                playerTemplate[1].SetActive(false);
                break;
        }

        //The following changes the Textures of the terrain

        Debug.Log("Changing season");

        Terrain ter = terrain.GetComponent<Terrain>();
        // Five terrain layers; a texture name missing from Resources loads as null and that layer
        // gets no texture.
        SplatPrototype[] splats = new SplatPrototype[5];
        splats[0] = new SplatPrototype();
        var tex = (Texture2D)Resources.Load(terrainLayer0Tex);

        Debug.Log("Terrain texture " + (tex == null ? "not loaded" : "loaded"));

        splats[0].texture = tex;
        splats[0].tileSize = new Vector2(Layer0Tile, Layer0Tile);
        splats[1] = new SplatPrototype();
        splats[1].texture = (Texture2D)Resources.Load(terrainLayer1Tex);
        splats[1].tileSize = new Vector2(Layer1Tile, Layer1Tile);
        splats[2] = new SplatPrototype();
        splats[2].texture = (Texture2D)Resources.Load(terrainLayer2Tex);
        splats[2].tileSize = new Vector2(Layer2Tile, Layer2Tile);
        splats[3] = new SplatPrototype();
        splats[3].texture = (Texture2D)Resources.Load(terrainLayer3Tex);
        splats[3].tileSize = new Vector2(Layer3Tile, Layer3Tile);
        splats[4] = new SplatPrototype();
        splats[4].texture = (Texture2D)Resources.Load(terrainLayer4Tex);
        splats[4].tileSize = new Vector2(Layer4Tile, Layer4Tile);
        // Assigning the array replaces all splat layers of the terrain data at once.
        ter.terrainData.splatPrototypes = splats;

        Texture2D rockTex = (Texture2D)Resources.Load(rockTexture);
        Texture2D elementsTex = (Texture2D)Resources.Load(elementsTexture);

        Debug.Log("Season " + season);

        GameObject waterObject = GameObject.Find("/WaterPlane");
        MeshCollider mc = waterObject.GetComponent<MeshCollider>();

        // Seasons 0 and 2 show blue water with its mesh collider off; any other season takes the
        // winter branch with a grey surface and the collider on.
        if (season == 0)
        {
            growSeasonObjects.SetActive(true);
            snowEffect.SetActive(false);
            rainEffect.SetActive(false);

            Debug.Log("Disabling mc " + mc);
            mc.enabled = false;

            waterObject.GetComponent<Renderer>().material.SetColor("_Color", new Color32(3, 38, 79, 168));

        } else if (season == 2)
        {
            growSeasonObjects.SetActive(true);
            snowEffect.SetActive(false);
            rainEffect.SetActive(false);

            Debug.Log("Disabling mc " + mc);
            mc.enabled = false;

            waterObject.GetComponent<Renderer>().material.SetColor("_Color", new Color32(3, 38, 79, 168));

        }
        else
        {
            growSeasonObjects.SetActive(false);
            snowEffect.SetActive(true);
            rainEffect.SetActive(false);

            Debug.Log("Enabling mc " + mc);
            mc.enabled = true;

            waterObject.GetComponent<Renderer>().material.SetColor("_Color", new Color32(96, 105, 105, 200));
        }

        // Retextures scene objects by name prefix: buildings, trees and crops get the elements
        // atlas, rocks get the rock texture.
        GameObject[] goList = UnityEngine.Object.FindObjectsOfType<GameObject>();

        foreach (GameObject go in goList)
        {

            if (go.name.StartsWith("Tree") || go.name.StartsWith("Brick") || go.name.StartsWith("Fence") || go.name.StartsWith("House") || go.name.StartsWith("Farm") || go.name.StartsWith("Straw") || go.name.StartsWith("Well") || go.name.StartsWith("Bridge") || go.name.StartsWith("Trough") || go.name.StartsWith("Wind"))
            {
                if (go.GetComponent<Renderer>() != null)
                {
                    go.GetComponent<Renderer>().material.mainTexture = elementsTex;
                }
            }
            else if (go.name.StartsWith("Rock"))
            {
                go.GetComponent<Renderer>().material.mainTexture = rockTex;
            } else if (go.name.StartsWith("Pumpkin") || go.name.StartsWith("Corn"))
            {
                if (go.GetComponent<Renderer>() != null)
                {
                    go.GetComponent<Renderer>().material.mainTexture = elementsTex;
                }
            }
        }
        Debug.Log("Season changed to " + season);

    }

    /// <summary>
    /// Plays the bonus clip on this object's AudioSource.
    /// </summary>
    public void PlayBonusSound()
    {
        GetComponent<AudioSource>().PlayOneShot(soundBonus);
    }

    /// <summary>
    /// true loads scene 0 of the build; false closes the quit prompt and hides both buttons so play
    /// continues.
    /// </summary>
    public void EndGameHandler(bool exit)
    {
        if (exit)
        {
            Application.LoadLevel(0);
            endLevelTime = System.DateTime.MaxValue;
        } else
        {
            ShowOSM("Continue!", 500);
            playButton.gameObject.SetActive(false);
            exitButton.gameObject.SetActive(false);
            quittingGame = false;
        }
    }


    public void ShowOSM(String msg, long millis)
    {
        // The text is set first, then OnScreenMsgTextScript decides how long it stays visible.
        osmsgText.text = msg;
        osmsgText.GetComponent<OnScreenMsgTextScript>().ShowMessageForMillis(millis);
    }


    //format secs to mss
    private string formatTimeSpent(int secs)
    {
        // Formats seconds as minutes and seconds with singular forms: 125 gives "2 mins 5 secs",
        // 61 gives "1 min 1 sec", 45 gives "45 secs", and a negative value gives "-".
        string formattedSpentTime = string.Empty;

        //check for negative value
        if (secs < 0) { return "-"; }

        int mins = secs / 60;
        // Same as secs % 60; for 125 it is 125 - 120 = 5.
        int remainsecs = secs - (mins * 60);

        if (mins > 0)
        {
            formattedSpentTime += mins + (mins == 1 ? " min " : " mins ");
        }

        formattedSpentTime += remainsecs + (remainsecs == 1 ? " sec" : " secs");

        return formattedSpentTime;
    }

}
