/*
 * Keeps a health value that starts at 100, drops 10 per Hit, and shows the repair menu once it
 * reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class Demage_Manager : MonoBehaviour
{
    int Demage_Health;
    public Image demage_bar;
    public GameObject Repair_Menu;

    void Start()
    {
	    Demage_Health = 100;
    }

    public void Hit()
    {
	    // Ten hits take health from 100 to 0; later hits leave it at 0 and activate the menu
	    // again.
	    if(Demage_Health >= 10)
	    {
		    Demage_Health -= 10;
	    }

	    if(Demage_Health <= 0)
	    {
		    Repair_Menu.SetActive(true);
    	}
    }
}
