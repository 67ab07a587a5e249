/*
 * Moves a boss in from its spawn point. Prepare places it at the spawn position facing -z and sets
 * WALK, and while the state stays WALK each Update issues an iTween move to the appear position
 * over 2 s. That tween's OnAppeared callback switches to ATTACK, and DisappearSelf tweens back to
 * the spawn point over 3 s and then despawns.
 */
using UnityEngine;
using System.Collections;
public class BossBehavior : MonoBehaviour
{
	public enum BOSS_STATE { STATE_WALK = 0, STATE_ATTACK, STATE_FULLHP };
	
	BOSS_STATE m_state = BOSS_STATE.STATE_WALK;
	
    /// <summary>
    /// BossSpawner is searched only when there is no parent, so a parent without a "Spawn Position"
    /// child yields null.
    /// </summary>
    Transform moveTr
    {
        get {
				Transform spawnPosition = null;
				if(transform.parent)
				{
					spawnPosition = transform.parent.FindChild("Spawn Position");
				}
				else
				{
					spawnPosition = GameObject.Find("BossSpawner").transform.FindChild("Spawn Position");
				}
				return spawnPosition;
			}
    }
	
	Transform appearTr
	{
		get {
				Transform appearPosition = null;
				if(transform.parent)
				{
					appearPosition = transform.parent.FindChild("Appear Position");
				}
				else
				{
					appearPosition = GameObject.Find("BossSpawner").transform.FindChild("Appear Position");
				}
				return appearPosition;
			}
	}

	// Use this for initialization
	void Start () 
	{	
	}
  	// Update is called once per frame
  	void Update () 
	{
		if(m_state == BOSS_STATE.STATE_WALK)
		{
		    Hashtable myHashTable = new Hashtable();
		    myHashTable["time"] = 2.0f;
		    myHashTable["oncomplete"] = "OnAppeared";
		    myHashTable["position"] = appearTr.position;
			iTween.MoveTo(this.gameObject, myHashTable);
		}
	}
	
	public void FirstMove()
	{
		if(appearTr == null)
		{
			return;
		}
		m_state = BOSS_STATE.STATE_WALK;
	}
	
	public void OnAppeared()
	{
		m_state = BOSS_STATE.STATE_ATTACK;
	}

	void Prepare()
	{
		// The identity rotation is overwritten by the LookRotation that follows, leaving the boss
		// facing -z whether or not it has a parent.
		transform.localPosition = Vector3.zero;
		if(transform.parent)
		{
			transform.position = moveTr.position;
			transform.localRotation = Quaternion.identity;
		}
		transform.localRotation = Quaternion.LookRotation(new Vector3 (0, 0, -1));
        FirstMove();
	}

	void DisappearSelf()
	{
	    Hashtable myHashTable = new Hashtable();		
	    myHashTable["time"] = 3.0f;
	    myHashTable["oncomplete"] = "DespawnSelf";
	    myHashTable["position"] = moveTr.position;

		iTween.MoveTo(this.gameObject, myHashTable);
	}
	
	void DespawnSelf() {
		Global.PrefabMgr.EnemyDespawn(this.gameObject);
	}
}
