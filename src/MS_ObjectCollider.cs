/*
 * When an object tagged "Obstacle" enters this trigger, hides it and spawns g_explosion where it
 * stood.
 */
using UnityEngine;

public class MS_ObjectCollider : MonoBehaviour {
	
	public GameObject g_explosion;
	
	void OnTriggerEnter (Collider _other)
	{
		if (_other.gameObject.tag=="Obstacle") {
			_other.gameObject.SetActive(false);
			Instantiate(g_explosion,_other.gameObject.transform.position,Quaternion.identity);
		}
		
	}
	
	
}
