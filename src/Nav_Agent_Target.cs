/*
 * Sends this object's NavMeshAgent toward the point passed to SetTarget.
 */
using UnityEngine;

public class Nav_Agent_Target : MonoBehaviour
{	
	public Vector3 target;
	
	void Start ()
	{		
	}
	
	public void SetTarget (Vector3 target)
	{
		GetComponent<NavMeshAgent>().SetDestination(target);
	} 
}
