using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
/// <summary>
/// One per game scene. Level tables such as levelHits, levelTime and levelCars are indexed by level
/// number minus 1, so level 1 reads element 0.
/// </summary>
public class GameManager : MonoBehaviour {


    // decleare variables
    public GameObject [] playerCars;
    public GameObject[] enemyCars;
    public Transform [] playerCarSpawnPoints;
    public GameObject heli;
    public  GameObject pasuePanel;
    public GameObject loading;
    public GameObject levelCompleteDialog,levelFialedDialog,levelTimeUp,levelObjective;

    // for only Hit level 
    public int[] levelHits;
    public Text objectIveText;
    
    // For Giving Hit no.of cars
    public int [] levelCars;
    // Level Time
    public float [] levelTime;

    // Ui dispaly
    public Text hitText;
    public Text timeText;
    public Text  levelCompleteTime;
    public static GameManager instance;
    // vehicle inex index
    private int vehicleNo;
    [HideInInspector]
    // waypoint the enemy car spawns at
    private int enemyWaypoint;
    // level hits no.of cars
    private int hitCount;
    private int levelNumber;
    
    private bool isGameOver;
    // level time initialize 
    private float timeLeft;

    void Awake()
    {
        // Set in Awake so that every other script's Start can already use GameManager.instance.
        instance = this;
        // Volume and time scale are global and carry over between scenes. LevelComplete,
        // LevelFailed and TimeUp set both to zero, so both are reset here.
        AudioListener.volume = 1.0f;
        // initialize vehcile index
        vehicleNo = VehcileSelectionScript.vehcileindex;
        // inintialize level
       
        levelNumber = LevelSelcectionScript.selectedLevelNumber;
        // enable freez game
        Time.timeScale = 1;
    }
   public  void SHowAdmob()
    {
    }
    void Start()
    {
        // Initialize varibles
        Initialize();
        // Check the level hits only hit level
        if (levelNumber <= 5)
        {
          // Levels 1 to 5 spawn one car that must be hit. Higher levels spawn several cars that
          // must be wrecked.
          PlayHitLevel();
        }
        // Check the cars only destroy level
        else
        {
            PlayMultipleCarsLevels();
        }
       

    }
    void Update()
    {
        // Timer calCulation
        TimeCalculation();
    }
    // intialize varibles
    void Initialize() {

        // enable player car
        GameObject playerCar = playerCars[vehicleNo];
        playerCar.SetActive(true);
        // assign car spawn point randomly
        int spawnIndex = Random.Range(0, playerCarSpawnPoints.Length);
        // The same random index is used for position and rotation, so the car faces the way its
        // spawn point does.
        playerCar.transform.position = playerCarSpawnPoints[spawnIndex].position;
        playerCar.transform.rotation = playerCarSpawnPoints[spawnIndex].rotation;
        // assign his play posiotion and rotation
        heli.transform.position = playerCar.transform.position;
        // intialize Timwr
        timeLeft = levelTime[LevelSelcectionScript.selectedLevelNumber - 1];
        heli.transform.rotation = playerCar.transform.rotation;
        // show level objective
        levelObjective.SetActive(true);
    }
    // only hit level

    void PlayHitLevel()
    {
        // initialize hits
        hitText.text = "Hit : " + hitCount + " / " + levelHits[LevelSelcectionScript.selectedLevelNumber - 1];
        objectIveText.text = "Find The criminal car in map and hit it " + levelHits[LevelSelcectionScript.selectedLevelNumber - 1] + " Times";
        // select random way point for spawn enemy car
        enemyWaypoint = Random.Range(0, RCC_AIWaypointsContainer.instance.waypoints.Count);
        // select ranodm enemy index
        GameObject enemyCar = enemyCars[Random.Range(0, enemyCars.Length)];
        enemyCar.SetActive(true);
        enemyCar.transform.position = RCC_AIWaypointsContainer.instance.waypoints[enemyWaypoint].position;
    }
    public void HitEnemy()
    {
        // check level count matchs to hit count and level is 1 - 5 only needed
        if (hitCount < levelHits[levelNumber - 1 ] && levelNumber <=5)
        {
            hitCount++;
            hitText.text = "Hit : " + hitCount + " / " + levelHits[levelNumber - 1];
            // level complete
            if (hitCount == levelHits[levelNumber - 1])
                StartCoroutine(wait());


        }

    }
    // OK button play game
    public void OKbuttonClick()
    {
        Time.timeScale = 1;
        levelObjective.SetActive(false);
    }
    // only hit the cars (Level 6 -10)

    public void HitCars()
    {
        // Called once per captured car in levels 6 to 10. For those levels levelHits holds the
        // number of cars, and the level ends when the count reaches it.
        hitCount++;
        // level hit cars
        if (levelNumber <= 5)
        {
            hitText.text = "Hits: " + hitCount + " / " + levelHits[levelNumber - 1];
        }
        // levle destroy cars
        else if (levelNumber > 5)
        {
            hitText.text = "Cars Destroyred : " + hitCount + " / " + levelHits[levelNumber - 1];
            if (hitCount == levelHits[LevelSelcectionScript.selectedLevelNumber - 1])
            {
                // Level Complete
                LevelComplete();
            }
        }
    }
    void PlayMultipleCarsLevels()
    {
        // log the level number
        Debug.Log("level number"+ levelNumber);
        objectIveText.text = "Find The criminal cars and Destroy all cars ";
        hitText.text = "Cars Destroyred : " + hitCount + " / " + levelHits[levelNumber - 1];
        // spawn all cars

        for (int i = 0; i <levelHits[ levelNumber - 1]; i++)
        {
           
            
           // enemyCars needs at least as many entries as levelHits for this level. Two cars can
           // draw the same waypoint.
           enemyWaypoint = Random.Range(0, RCC_AIWaypointsContainer.instance.waypoints.Count);
            enemyCars[i].SetActive(true);
            enemyCars[i].transform.position = RCC_AIWaypointsContainer.instance.waypoints[enemyWaypoint].position;

            // The AI starts from the waypoint the car was placed at rather than from the first
            // one.
            enemyCars[i].GetComponent<RCC_AICarController>().currentWaypoint = enemyWaypoint;
        }
       
    }
    // Level Complete wait for 3 Sec
    public IEnumerator wait()
    {
        // WaitForSeconds runs on scaled time, so 3 seconds at scale 0.3 last about 10 real
        // seconds.
        Time.timeScale = 0.3f;

        yield return new WaitForSeconds(3);
        // Together with the 150 that LevelComplete adds, a level finished through this coroutine
        // pays 300 coins.
        PlayerPrefs.SetInt("TotalEarning", PlayerPrefs.GetInt("TotalEarning")+ 150);
        LevelComplete();
        StopCoroutine(wait());
    }
    // Time Calculation
    private void TimeCalculation()
    {
        if (timeLeft >= 0.0f && !isGameOver)
        {
            // Scaled deltaTime means the clock slows in slow motion and stops when time scale is
            // 0.
            timeLeft -= Time.deltaTime;
           
                      if (timeLeft < 60)
            {

                // Under a minute only whole seconds show, so 42.9 reads "42Sec".
                timeText.text = ((int)timeLeft).ToString() + "Sec";
            }
            else
            {
                // For example, 125.7 seconds reads "2:05".
                timeText.text = string.Format("{0}:{1:00}", (int)(timeLeft / 60), (int)(timeLeft % 60));
            }
        }
            
        //Level Failed time up
        else
        {
     
          TimeUp();
            // Once set, the countdown branch never runs again.
            isGameOver = true;
        }
      

    }
    //Restart
    public void Restart()
    {
       loading.SetActive(true);
        Time.timeScale = 1;
        SceneManager.LoadScene("Main");
       
    }
    // pasue button clcik
    public void PasueButtonClick()
    {
        
        pasuePanel.SetActive(true);
        Time.timeScale = 0.00001f;
    }
    // Menu button click
    public void Menu()
    {
        loading.SetActive(true);
        Time.timeScale = 1;
        SceneManager.LoadScene("MainMenu");
     
    }
    // resume
    public void Resume()
    {
        Time.timeScale = 1;
        pasuePanel.SetActive(false);
    }
    // Level COmplete Next Button
    public void NextButtonClick()
    {
       
        Time.timeScale = 1;
        
        // The static level number survives the reload of Main, and Awake reads it. LevelComplete
        // hides Next on level 10.
        LevelSelcectionScript.selectedLevelNumber++ ;
        
    SceneManager.LoadScene("Main");


    }
    // level completee
     public  void LevelComplete()
    {
        Time.timeScale = 0;
        AudioListener.volume = 0;
        levelCompleteTime.text = ((int)timeLeft).ToString() + " Sec";
        // Need to it For Money Earning
        PlayerPrefs.SetInt("TotalEarning", PlayerPrefs.GetInt("TotalEarning") + 150);
        // unlocked levels
        // if less than 10 and playpfs was oen more than 
        if (LevelSelcectionScript.selectedLevelNumber < 10 &&LevelSelcectionScript.selectedLevelNumber == PlayerPrefs.GetInt("UnlockedLevel"))
        {
            // Advances only when the player finishes the highest unlocked level, so replaying an
            // earlier level unlocks nothing. The level 10 check keeps the count at 10 at most.
            PlayerPrefs.SetInt("UnlockedLevel", PlayerPrefs.GetInt("UnlockedLevel") + 1);
         
        }
        // if the level is 10 do not click the next button
        if (LevelSelcectionScript.selectedLevelNumber == 10)
        {
            // disable next button

            levelCompleteDialog.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
        }
        // enable compele dialog
        levelCompleteDialog.SetActive(true);
        

    }
       
    // level failed
     public void LevelFailed()
    {

        Time.timeScale = 0;
        AudioListener.volume = 0;

        levelFialedDialog.SetActive(true);
    }
    // time up
    public void TimeUp()
    {
        Time.timeScale = 0;
        AudioListener.volume = 0;

        levelTimeUp.SetActive(true);
    }
    
}
