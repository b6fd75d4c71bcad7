/*
 * Runs the level-select menu. On start it hides the lock once training is saved as complete and
 * shows ads unless they were removed. Each button plays a click and loads a scene: career and
 * training load scene 2, and Back loads scene 0.
 */
using UnityEngine;

public class Btn_LevelSelect : MonoBehaviour {

    public GameObject LoadingScreen;

	// Use this for initialization
	void Start (){
        if (PlayerPrefsX.GetBool("IS_TRAINING_COMPLETE"))
        {
            // GameObject.Find only returns active objects, so "lock" must be active here.
            GameObject.Find("lock").SetActive(false);
        }

        
            if (!PlayerPrefsX.GetBool("REMOVE_ADS"))
            {
                ConsoliAds.Instance.ShowSequence(1);
            }

        

       
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void CareerMode() {
       

        // Until training is complete this button does nothing, not even play the sound.
        if (PlayerPrefsX.GetBool("IS_TRAINING_COMPLETE"))
        {
            GetComponent<AudioSource>().Play();
            LoadingScreen.SetActive(true);
            Application.LoadLevelAsync(2);
        }
      
        
    }
    public void TraningMode()
    {

        GetComponent<AudioSource>().Play();
        // This is set before the load starts; career mode leaves it unchanged.
        Game_Manager.Instance.isTutorialOn = true;
        LoadingScreen.SetActive(true);
        Application.LoadLevelAsync(2);

    }
    public void Back() {
        GetComponent<AudioSource>().Play();
        // This is a blocking load, with no loading screen shown.
        Application.LoadLevel(0);
    }
}
