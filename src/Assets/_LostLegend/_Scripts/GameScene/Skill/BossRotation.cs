/*
 * Spins the object given to set_roation_boss about its local Y axis at 360 degrees per second.
 */
using UnityEngine;

public class BossRotation : MonoBehaviour {

	GameObject rotation_obj;
	
	public void set_roation_boss(GameObject boss)
	{
		rotation_obj = boss;	
	}
	
	void Start () {
	}
	
	void Update () {
		if(rotation_obj)
			rotation_obj.transform.Rotate(new Vector3(0 , 1 , 0) , 360 * Time.smoothDeltaTime);
	
	}
}
