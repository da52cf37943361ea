/*
 * Main menu panel: enabling it restores normal time scale and applies the steering toggles to the
 * shared RCC_Settings; Play swaps to the vehicle selection panel, and on Android the back key
 * opens the exit dialog.
 */
using UnityEngine;
using UnityEngine.UI;
public class MainMenuScript : MonoBehaviour {

 
    public Toggle butonToogle, tiltToogle;
    public GameObject exitDialog, vehcicleSelectionPanel;

    public void LinkClick(string  link)
    {
        Application.OpenURL(link);
    }
    void OnEnable()
    {
        Time.timeScale = 1;
        SHowAdmob();
        // Toogle
        ToogleSwitch();
    }
   public void SHowAdmob()
    {
    }
    public void PlayButtonClick()
    {
        gameObject.SetActive(false);
        vehcicleSelectionPanel.SetActive(true);
    }
    public void ExitDialogYesButton( )
    {
        Application.Quit();
    }
    void Update()
    {
        // on press back button 
        if (Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape))
        {
            exitDialog.SetActive(true);
            
        }
    }
    // controls the changes the controls
    public void ToogleSwitch()
    {
        // When Toogle is true the controls was button
        if (butonToogle.isOn)
        {
            RCC_Settings.Instance.useAccelerometerForSteering = false;
            RCC_Settings.Instance.useSteeringWheelForSteering = false;
        }

        else if (tiltToogle.isOn)
        {
            RCC_Settings.Instance.useAccelerometerForSteering = true;
        }
    }
   
}
