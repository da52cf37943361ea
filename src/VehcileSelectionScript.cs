/*
 * Runs a car selection screen where left and right buttons cycle a wrapping index, showing only
 * the matching model and spec bar. Ownership and cash persist in PlayerPrefs under "Vehicle" plus
 * a 1-based number and under "TotalEarning". Buying asks for confirmation, then subtracts the
 * price and marks the car owned. Select opens the level panel only for an owned car.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class VehcileSelectionScript : MonoBehaviour
{
    public GameObject[] vehciles;
    public GameObject[] specBars;
    public int[] vehiclePrices;
    public GameObject loading,mainMenuPanel, levelSelevtinoPanel, unlockDialog, insufficientcashDialog, buyButton,lockedImage;
    public Text totalEarningText, carPriceText;
     public static int vehcileindex=0;
    private void OnEnable()
    {
        // The first car is marked owned on every enable, and the index resets to it.
        PlayerPrefs.SetInt("Vehicle1", 1);
        vehcileindex = 0;
        SetLock();
    }
    public void SetLock(){
        Debug.Log(vehcileindex);
        SetSpecificCar();
        totalEarningText.text ="$"+ PlayerPrefs.GetInt("TotalEarning");
        CheckPrefs();

    }
    public void LeftButonClick(){
       vehcileindex--;
       // Wraps to the last car, e.g. with 4 cars, stepping left from 0 gives 3.
       if(vehcileindex<0){
           vehcileindex = vehciles.Length-1;
       }
       SetLock();
    }
    public void RightButtonClick(){
        vehcileindex++;
        if(vehcileindex >= vehciles.Length){
        vehcileindex =0;
        }
        SetLock();
    }
    void SetSpecificCar(){
        // vehciles, specBars and vehiclePrices are indexed in parallel, so each needs an entry per
        // car.
        for(int i=0;i<vehciles.Length;i++){
            vehciles[i].SetActive(false);
            specBars[i].SetActive(false);
        }
        vehciles[vehcileindex].SetActive(true);
        specBars[vehcileindex].SetActive(true);
    }
    public void BuyButtonClick(){
        // Confirmation appears only for an unowned car the player can afford; otherwise the
        // insufficient-cash dialog shows.
        if(PlayerPrefs.GetInt("Vehicle"+(vehcileindex+1)) ==0 && PlayerPrefs.GetInt("TotalEarning")>=vehiclePrices[vehcileindex]){
            unlockDialog.SetActive(true);
        }
        else{
            insufficientcashDialog.SetActive(true);
        }
        
    }
    public void UnloackDialogYesButton(){
        PlayerPrefs.SetInt("TotalEarning",PlayerPrefs.GetInt("TotalEarning")-vehiclePrices[vehcileindex]);

       unlockDialog.SetActive(false);
       PlayerPrefs.SetInt("Vehicle"+(vehcileindex+1),1);
       // Refreshes the shown total and hides the buy button and lock now that the car is owned.
       SetLock();
       
    }
    void CheckPrefs(){
           if(PlayerPrefs.GetInt("Vehicle"+(vehcileindex+1)) ==1){
               lockedImage.SetActive(false);
               buyButton.SetActive(false);
               carPriceText.text = "Owned";
          }
          else{
               lockedImage.SetActive(true);
               buyButton.SetActive(true);
               carPriceText.text = "$"+vehiclePrices[vehcileindex].ToString();
          }
    }
    public void backButtonClick(){
        mainMenuPanel.SetActive(true);
        gameObject.SetActive(false);
    }
    public void SlectButtonClick()
    {
        if (PlayerPrefs.GetInt("Vehicle" + (vehcileindex + 1)) == 1)
        {
            levelSelevtinoPanel.SetActive(true);
            gameObject.SetActive(false);
        }
        else
        {
            insufficientcashDialog.SetActive(true);
        }
    }
}
