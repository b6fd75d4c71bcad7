/*
 * Runs the training stages: each stage method toggles the pick point, the drop point and three
 * dialogue objects so one stage shows, and enables the scene's RCCCarControllerV2 only while no
 * dialogue blocks the player. Tut_Parking_Collider calls Enable_Tutorial_2 and Tut_Dest_Collider
 * calls Enable_Tutorial_3, and Continue2 and Continue3 dismiss those dialogues. Tutorial_Finsh
 * ends the run: it stops driving and sounds, records completion, may show an ad and opens the
 * completion menu. The other methods handle pause, resume and scene loading.
 */
using UnityEngine;

public class GameControllerTraining : MonoBehaviour {

	public GameObject Pick_Point;
	public GameObject Drop_Point;
	public GameObject Dialouge_1;
	public GameObject Dialouge_2;
	public GameObject Dialouge_3;

    public GameObject pauseMenu;
    public GameObject CompletionMenu;

    public GameObject Btn_Fuel;
    public GameObject Acc_Pop;
    public GameObject Rev_Pop;
    public GameObject Brake_Pop;
    public GameObject Right_Pop;
    public GameObject Left_Pop;

    // Use this for initialization
    void Start () {
		
	}
	
	/// <summary>
	/// Opens the first leg: only the pick-up point stays active, all dialogues close and driving
	/// resumes; FindObjectOfType needs an RCCCarControllerV2 in the scene, or setting enabled fails
	/// on null.
	/// </summary>
	public void Continue1(){
		Pick_Point.SetActive (true);
		Drop_Point.SetActive (false);
		Dialouge_1.SetActive (false);
		Dialouge_2.SetActive (false);
		Dialouge_3.SetActive (false);
		FindObjectOfType<RCCCarControllerV2> ().enabled = true;
	}

	/// <summary>
	/// Called after the pick-up stop: it shows the drop point and the second dialogue and holds the
	/// bus until Continue2.
	/// </summary>
	public void Enable_Tutorial_2(){
		Pick_Point.SetActive (false);
		Drop_Point.SetActive (true);
		Dialouge_1.SetActive (false);
		Dialouge_2.SetActive (true);
		Dialouge_3.SetActive (false);
		FindObjectOfType<RCCCarControllerV2> ().enabled = false;
	}

	public void Enable_Tutorial_3(){
		Pick_Point.SetActive (false);
		Drop_Point.SetActive (false);
		Dialouge_1.SetActive (false);
		Dialouge_2.SetActive (false);
		Dialouge_3.SetActive (true);
		FindObjectOfType<RCCCarControllerV2> ().enabled = false;

	}

	public void Continue2(){
		Pick_Point.SetActive (false);
		Drop_Point.SetActive (true);
		Dialouge_1.SetActive (false);
		Dialouge_2.SetActive (false);
		Dialouge_3.SetActive (false);
		FindObjectOfType<RCCCarControllerV2> ().enabled = true;
	}

	/// <summary>
	/// Leaves both points and the car controller as they are, so driving stays disabled after
	/// Enable_Tutorial_3; it only closes the third dialogue and starts the fuel-button hint through
	/// the "FuelWarning" Animator bool and the animated child "Help".
	/// </summary>
	public void Continue3(){
		Dialouge_3.SetActive (false);
		Btn_Fuel.GetComponent<Animator> ().SetBool ("FuelWarning",true);
		Btn_Fuel.transform.FindChild ("Help").gameObject.SetActive (true);
		Btn_Fuel.transform.FindChild ("Help").gameObject.GetComponent<Animator> ().enabled = true;
	}

    /// <summary>
    /// Only shows the menu and leaves Time.timeScale unchanged, while Btn_Resume sets it back to 1
    /// and restarts vehicle audio.
    /// </summary>
    public void Pause()
    {
        pauseMenu.SetActive(true);
    }

    public void Btn_Resume()
    {
        Time.timeScale = 1;
        pauseMenu.SetActive(false);
        PlayEngineSounds();
    }

    /// <summary>
    /// Resets timeScale before loading build index 0, so the menu scene does not open with time
    /// stopped.
    /// </summary>
    public void Btn_MainMenu_Tut()
    {
        Time.timeScale = 1;
        Application.LoadLevel(0);
    }

    /// <summary>
    /// Reloads build index 2 and, unlike Btn_MainMenu_Tut, leaves Time.timeScale as it is.
    /// </summary>
    public void Btn_Replay_Tut()
    {
        Application.LoadLevel(2);
    }

    public void Tutorial_Finsh()
    {
        // Driving is disabled first so the bus cannot move behind the completion menu.
        FindObjectOfType<RCCCarControllerV2>().enabled = false;

        // Completion is stored under "IS_TRAINING_COMPLETE" through PlayerPrefsX; the check only
        // skips a write when the flag is already set.
        if (!PlayerPrefsX.GetBool("IS_TRAINING_COMPLETE"))
        {
            PlayerPrefsX.SetBool("IS_TRAINING_COMPLETE", true);
        }


        // The ad sequence runs only while the "REMOVE_ADS" flag that SoomlaFoo.remove_ads writes
        // is still false.
        if (!PlayerPrefsX.GetBool("REMOVE_ADS"))
        {
            ConsoliAds.Instance.ShowSequence(4);
        }

        StopEngineSounds();
        // Needs objects named "BG" and "LevelCom" with AudioSource components; it swaps the
        // background audio for the completion sound.
        GameObject.Find("BG").GetComponent<AudioSource>().Stop();
        GameObject.Find("LevelCom").GetComponent<AudioSource>().Play();


        CompletionMenu.SetActive(true);
    }

    /// <summary>
    /// Clears Game_Manager's tutorial flag and reloads the current scene, so Tutorial_Manager.Start
    /// sees isTutorialOn false and skips the task sequence.
    /// </summary>
    public void Play_Game()
    {
        Game_Manager.Instance.isTutorialOn=false;
        Application.LoadLevel(Application.loadedLevel);
    }

    /// <summary>
    /// Stops engine, crash and skid audio by object name, skipping any name that Find does not
    /// locate.
    /// </summary>
    public void StopEngineSounds()
    {

        if (GameObject.Find("Engine Sound AudioSource") != null)
        {
            GameObject.Find("Engine Sound AudioSource").GetComponent<AudioSource>().Stop();
        }
        if (GameObject.Find("Crash Sound AudioSource") != null)
        {
            GameObject.Find("Crash Sound AudioSource").GetComponent<AudioSource>().Stop();
        }
        if (GameObject.Find("Skid Sound AudioSource") != null)
        {
            GameObject.Find("Skid Sound AudioSource").GetComponent<AudioSource>().Stop();
        }

    }

    /// <summary>
    /// Plays engine and skid audio only if each is not already playing, so repeated resumes do not
    /// restart the clips; crash audio stays stopped.
    /// </summary>
    public void PlayEngineSounds()
    {

        if (GameObject.Find("Engine Sound AudioSource") != null)
        {
            if (!GameObject.Find("Engine Sound AudioSource").GetComponent<AudioSource>().isPlaying)
            {
                GameObject.Find("Engine Sound AudioSource").GetComponent<AudioSource>().Play();
            }
            
        }
        if (GameObject.Find("Skid Sound AudioSource") != null)
        {
            if (!GameObject.Find("Skid Sound AudioSource").GetComponent<AudioSource>().isPlaying)
            {
                GameObject.Find("Skid Sound AudioSource").GetComponent<AudioSource>().Play();
            }
        }
    }
}
