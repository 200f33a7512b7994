/*
 * When the "Player" enters this trigger, moves car to lastPoint and sets a fixed rotation; local
 * coordinates are copied, so this matches lastPoint only when both share a parent space.
 */
using UnityEngine;

public class MS_ResetFallObjects : MonoBehaviour {

	public GameObject lastPoint;
	public GameObject car;
	
	void Start () {
	
	}

	void OnTriggerEnter (Collider _other)
	{
		if(_other.gameObject.tag=="Player")
		{
			car.transform.localPosition=lastPoint.transform.localPosition;
			car.transform.localEulerAngles=new Vector3(0.000000099912f,-0.0000005835709f,4.28019571f);
			Debug.Log("CollisionDetect"+_other.transform.localPosition);
			Debug.Log("The loastPoint position is :::::"+lastPoint.transform.localPosition);
		}

	}
}
