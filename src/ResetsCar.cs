using UnityEngine;

public class ResetsCar : MonoBehaviour {

	public GameObject car;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Only touching the "ground" tag triggers the reset: the car keeps its height plus 1 and its
	/// z, takes this object's x, and is set upright.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "ground") {
			car.transform.position = new Vector3(transform.position.x,car.transform.position.y+1,car.transform.position.z);
			car.transform.rotation=Quaternion.Euler(0,0,0);
			Debug.Log("collision detected");
		}
	}
}
