/*
 * Runs a rotating slow area made of three child zones: left, mid and right. SetActive lights one
 * random zone and plays its particle. While the area is active, Update moves to a new random zone,
 * which may be the same one, every fMaxTime seconds. DeActive, which SetActive schedules, hides
 * all zones. A player reported through OnSlowZone is slowed, and each zone change or end releases
 * the slow.
 */
using UnityEngine;
using System.Collections.Generic;

public class SlowZone : MonoBehaviour
{
	private List<GameObject> zoneList;
	private List<ParticleSystem> particleList;
	
	private float fCurrentTime = 0f;
	public float fMaxTime = 5f;
	private int nCurrentIdx = 0;
	private bool bActive = false;
	
	private PlayerBehavior myPlayer;
	private float slowrate;

	public float SlowRate
	{
		get { return this.slowrate; }
		set { this.slowrate = value; }
	}

	// Use this for initialization
	void Start ()
	{
		zoneList = new List<GameObject>();
		zoneList.Add( transform.FindChild("left").gameObject );
		zoneList.Add( transform.FindChild("mid").gameObject );
		zoneList.Add( transform.FindChild("right").gameObject );
		
		particleList = new List<ParticleSystem>();
		for (int i = 0; i < zoneList.Count; i++)
		{
			// Only zones with a child add a particle, so particleList[index] lines up with
			// zoneList only while each zone has a child.
			if (zoneList[i].transform.GetChildCount () > 0)
			{
				particleList.Add ((zoneList[i].transform.GetChild(0).gameObject).GetComponent<ParticleSystem>());
			}
		}
		
		GameObject player = GameObject.FindWithTag("Player");
		if ( player )
		{
			myPlayer = player.GetComponent<PlayerBehavior>();
		}
		
		SetChildActive(false);
	}
	
	int GetRandom()
	{
		// Integer Random.Range excludes 3, giving 0, 1 or 2, one value per zone.
		return Random.Range(0, 3);
	}
	
	private void SlowStart()
	{
		if ( myPlayer ) myPlayer.SetSlow(false);
		
		SetChildActive(false);
		
		// For example, fMaxTime 5 and SetActive(12) change zones at about 5 and 10 seconds and end
		// at 12, since the timer restarts at each change.
		fCurrentTime = 0f;
		nCurrentIdx = GetRandom();
		SetChildActive(nCurrentIdx, true);
	}
	
	private void SlowEnd()
	{
		// 플레이어 감속 해제
		SetChildActive(false);
		if ( myPlayer ) myPlayer.SetSlow(false);
	}
	
	private void SetChildActive(int index, bool bActive)
	{
		if ( index >= zoneList.Count) return;
		
		GameObject target = zoneList[index];
		
		if(null == target)
			return;
		
		target.SetActiveRecursively(bActive);
		if (bActive)
		{
			ParticleSystem particle = particleList[index];
			particle.Play ();
		}
		
	}
	
	private void SetChildActive(bool bActive)
	{
		for (int i = 0; i < zoneList.Count; i++)
		{
			GameObject target = zoneList[i];
			if(null == target)
				continue;
			
			target.SetActiveRecursively(bActive);
		}
	}
	
	
	// 켜진 구역에 들어온 플레이어를 감속 (구역의 TriggerDelegate 가 보낸다; 구역이 바뀌거나 끝나면 풀린다)
	void OnSlowZone(Collider other)
	{
		if ( myPlayer && other.gameObject == myPlayer.gameObject ) myPlayer.SetSlow(true);
	}
	
	// 슬로우 오브젝트 
	public void SetActive(float fEndTime)
	{
		bActive = true;
		
		SlowStart();
		
		// 종료 타임 
		Invoke("DeActive", fEndTime);
	}
	
	
	public void DeActive()
	{
		bActive = false;
		
		SlowEnd();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(bActive == false) return;
		
		fCurrentTime += Time.deltaTime;
		if(fCurrentTime > fMaxTime)
		{
			SlowStart();
		}
	}
}
