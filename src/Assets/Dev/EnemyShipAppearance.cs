/*
 * Plays an appearance clip on the first child after spawning and despawns the object through
 * PrefabMgr once the clip's scaled length has run out, counting waitTime down in Update.
 */
using UnityEngine;

public class EnemyShipAppearance : MonoBehaviour {
	public Transform appearancePrefab;
	public AnimationClip second;
	public GameObject first;
	public float waitTime = 0.0f;
	public bool animationComplate = false;
	

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if( first)
		{
			animationComplate = first.GetComponent<Animation>().isPlaying;
		}
		
		// With waitTime at its default 0 the object despawns on the first Update unless
		// AfterSpawned has set a time.
		if (waitTime <= 0)
		{
			Global.PrefabMgr.EnemyDespawn(this.gameObject);
		}
		else
		{
			waitTime -= Time.deltaTime;
		}
	}
	
	void AfterSpawned()
	{
		Animation body =  transform.GetChild(0).GetComponent<Animation>();
		if( body )
		{
			body.animation[second.name].speed = GetComponent<EnemyInfo>().animationSpeed;
			// This is the real playing time: a 2 s clip at speed 0.5 gives waitTime 4.
			waitTime = body.animation[second.name].length / GetComponent<EnemyInfo>().animationSpeed;
			body.Stop(second.name);
			body.Rewind(second.name);
			bool result = body.Play(second.name, PlayMode.StopSameLayer);
		}
	}
}
