/*
 * Rocket rider with a visible missile model as a child object. Firing hides that model and spawns
 * a real missile, and OnSpawned shows the model again. The attack chain is timed by the
 * Attack_Ready clip length and half the Attack_Gun clip length.
 */
using UnityEngine;

public class RoketRiderBehavior : EnemyBaseBehavior {
	
	private GameObject missile;
	
	// Use this for initialization
	public override void Start ()
	{
		base.Start();
		// Found once at Start; if the child is inactive at that moment it is not found, and
		// HideMissile does nothing from then on.
		missile = FindObject(gameObject, "Enemy_B_Missile");
	}
	
	
	/// <summary>
	/// Depth-first search that checks a parent before its children and returns the first name
	/// match, the root included. An inactive object ends the search in its whole subtree.
	/// </summary>
	public static GameObject FindObject(GameObject parentObject, string name)
	{
		if(parentObject.active == false) {
			return null;
		}
		
		if(parentObject.name == name) {
			return parentObject;
		}
		
		for(int i=0; i<parentObject.transform.childCount; i++) {
			GameObject child = parentObject.transform.GetChild(i).gameObject;
			
			GameObject obj = FindObject(child, name);
			
			if(null != obj) {
				return obj;
			}
		}
		
		return null;
	}
	
	public void HideMissile(bool hide)
	{
		if(null == missile) {
			return;
		}
		
		// SetActiveRecursively makes the model's children follow it.
		missile.SetActiveRecursively(!hide);
	}
	
	void OnSpawned()
	{
		HideMissile(false);
	}
	
	
	// Update is called once per frame
	public override void Update () {
		base.Update();
	}
	
	public override void AfterSpawned ()
	{
		
		PlayAnim(AnimationSet.Idle);
		
		
		base.AfterSpawned();
	}
	
	public override void TransformAttackReady()
	{
			PlayAnim( AnimationSet.Attack_Ready);
			Invoke ( "FireReady", enemyAnimation[AnimationSet.Attack_Ready.ToString()].length);
	}
	
	public override void FireReady()
	{
		PlayAnim( AnimationSet.Attack_Gun);
		Invoke( "FireRocket", enemyAnimation[AnimationSet.Attack_Gun.ToString()].length*0.5f);
	}
	
	public override void FireRocket()
	{
		// The model is hidden just as the real missile appears at the firing point, at y 0 and
		// turned 180 degrees.
		HideMissile(true);
		
		GameObject enemyMissile = Global.PrefabMgr.EnemySpawn(enemyMissileArray[0].transform);
		enemyMissile.transform.position = new Vector3 ( enemyMissileFiringPosition.transform.position.x, 0.0f, enemyMissileFiringPosition.transform.position.z);
		enemyMissile.transform.rotation = Quaternion.AngleAxis( 180, Vector3.up);
		
		enemyMissile.BroadcastMessage( "AfterSpawned");
		
		
		PlayAnim( AnimationSet.Attack_ReadyBack);
	}
	
	public override void MoveToDisappearPos()
	{
		base.MoveToDisappearPos();
	}
}
