/*
 * Runs the guided task sequence. Start resets timeScale, calls Bus_Collider.Stater and, only when
 * Game_Manager.Instance.isTutorialOn is true, hides the simple tips and opens the first task. Each
 * ShowNextTask call closes the previous task's button script and panel and opens the next one.
 * After the last task it starts Show_Tut, which shows each tip for 5 s and then calls
 * Tutorial_Finsh.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Tutorial_Manager : MonoBehaviour {
    public GameObject[] task_Btns;
	public GameObject[] simple_tut;
	public GameObject[] task_tut;

    /// <summary>
    /// Counts the tasks opened so far, which is also the index of the next task to open.
    /// </summary>
    int tut_num;

	void Start(){
		Time.timeScale = 1;

		FindObjectOfType<Bus_Collider>().Stater ();
        if (Game_Manager.Instance.isTutorialOn)
        {
            foreach (GameObject g in simple_tut)
            {
                g.SetActive(false);
            }
            ShowNextTask();
        }
	}

	public void ShowNextTask(){

		// For example, with 3 tasks, the fourth call finds tut_num at 3, closes task 2 and starts
		// the tips; tut_num stays at 3, so later calls reach this branch again.
		if (tut_num == task_tut.Length) {
			task_Btns [tut_num-1].GetComponent<Btn_Tut> ().enabled = false;
			task_tut [tut_num-1].SetActive (false);
			StartCoroutine (Show_Tut ());

		}
        // A task opens only when both arrays have that index, so task_Btns and task_tut must line
        // up by index.
        if (tut_num < task_Btns.Length && tut_num<task_tut.Length)
        {
			if (tut_num > 0) {
				task_Btns [tut_num-1].GetComponent<Btn_Tut> ().enabled = false;
				task_tut [tut_num-1].SetActive (false);
			}


            task_Btns[tut_num].GetComponent<Button>().interactable = true;
			task_Btns [tut_num].GetComponent<Btn_Tut> ().enabled = true;
			task_tut [tut_num].SetActive (true);

			tut_num++;
        }
	

	}

	IEnumerator Show_Tut(){
		int i = 0;
		// With three tips the timing is a 2 s wait, 15 s of tips and 1 s more, so Tutorial_Finsh
		// runs about 18 s after the last task.
		yield return new WaitForSeconds (2);
		while (i < simple_tut.Length) {
			simple_tut [i].SetActive (true);
			yield return new WaitForSeconds (5);
			simple_tut [i].SetActive (false);
			i++;
		}
		yield return new WaitForSeconds (1);
		GameObject.Find ("TainingMode").GetComponent<GameControllerTraining> ().Tutorial_Finsh ();

	}
}
