using UnityEngine;
using UnityEngine.SceneManagement;
public class LevelSelcectionScript : MonoBehaviour {
    // level buttons array
    public GameObject [] levelButton;
    public GameObject unlockedFirstDialog;
    public GameObject vehcileSelectionpanel;
    public GameObject loading;
    private int unLockedLevels;
    public static int selectedLevelNumber;

    void OnEnable()
    {
        // what will be happen when user enter into first time 
        if (PlayerPrefs.GetInt("UnlockedLevel") == 0)
        {
            // GetInt returns 0 for a missing key, so on the very first run level 1 is unlocked
            // here.
            PlayerPrefs.SetInt("UnlockedLevel", 1);
          
        }
        // unlocked level
        unLockedLevels = PlayerPrefs.GetInt("UnlockedLevel");
        Debug.Log(unLockedLevels);
        // initial;ized first level
        selectedLevelNumber = 1;
        // levels lock unlock
        SetLock();
    }
    public void SHowAdmob()
    {
      
    }
    
 // Level Lock Sys
    public void SetLock()
    {
        // if unlocked level is 2 the first button lock was disablebd
        for (int i = 0; i < unLockedLevels; i++)
        {
            // Button i belongs to level i+1. Its first child is the lock, hidden here for every
            // unlocked level, so the array needs at least that many buttons.
            levelButton[i].transform.GetChild(0).gameObject.SetActive(false);
        }
    }
    // level selcttion
    public void LevelButton( int levelNumber)
    {
        if (levelNumber <= PlayerPrefs.GetInt("UnlockedLevel"))
        {
            // load scene dialog
                loading.SetActive(true);
            // Static, so the chosen level is still there after Main loads.
            selectedLevelNumber = levelNumber;
            SceneManager.LoadScene("Main");
        }
        else
        {
            // if the level was not unloocked
            unlockedFirstDialog.SetActive(true);
        }
    }
    // back button
    public void BackButtonClick()
    {
        vehcileSelectionpanel.SetActive(true);
        gameObject.SetActive(false);
    }
}
