/*
 * Spawns the visual and damaging pieces of a special attack from two anchor transforms, all
 * through Global.PrefabMgr. Warnig and PrepareShot place the near and far setup particles at
 * shotTransform. Shot spawns the laser there and asks it to prepare, and the int overload then
 * writes damage into it. CreateBomb spreads a row of throwObject instances along X around
 * throwTransform, each with its own particle, stats and sound.
 */
using UnityEngine;

public class SpecialWeapon : MonoBehaviour {

	public	Transform shotTransform;
	public	Transform throwTransform;
	public	GameObject setPrefabNear;
	public	GameObject setPrefabFar;
	public	GameObject shotObject;
	public	GameObject	throwObject;
	public	GameObject	particleObject;
	
	public	void	Warnig()
	{
		GameObject effect = Global.PrefabMgr.ParticleSpawn(setPrefabNear.transform, shotTransform.position, Quaternion.identity);		
	}
	
	public	void	PrepareShot()
	{
		GameObject effect = Global.PrefabMgr.ParticleSpawn(setPrefabFar.transform, shotTransform.position, Quaternion.identity);	
	}
	
	public	GameObject	Shot()
	{
		GameObject laser = Global.PrefabMgr.ParticleSpawn(shotObject.transform);
		if(null != laser)
		{
			laser.transform.position	= shotTransform.position;
			laser.transform.rotation	= Quaternion.identity;
			laser.SendMessage("PrepareLaser", SendMessageOptions.DontRequireReceiver);
		}
		return	laser;
	}
	
	public	void	Shot(int damage)
	{
		// Damage goes to the first DamageInfo found on the laser or its children, and is skipped
		// when there is none.
		GameObject laser = Shot();		
		if(null == laser) return;
		DamageInfo	info	= laser.GetComponentInChildren<DamageInfo>();
		if(info)
		{
			info.Damage = damage;				
		}		
	}
	
	public void CreateBomb(int damage, int Count, int hp , float speed = 0, int addspeed = 0)
	{
		// Each bomb is offset by its index's distance from gap. Example: Count 5 gives offsets
		// -200 to 200. Count 4 gives -200 to 100, so even counts sit one step left of center.
		int	gap = Count / 2; //중앙기준 2배간격.	
		int dist = 100;
		// Above eight bombs the spacing shrinks by 5 per extra bomb, e.g. Count 10 gives 90.
		if(Count > 8) dist -= (Count - 8) * 5;
		for(int i = 0 ; i < Count ; i ++)
		{		
			//새게임오브젝트 만들기
			GameObject addedObject = Global.PrefabMgr.EnemySpawn(throwObject.transform);
			GameObject particle = Global.PrefabMgr.ParticleSpawn(particleObject.transform);
			
			if(null != particle)
			{
				particle.transform.position = throwTransform.position;
			}
			
			//위치 잡기
			Vector3 vec = throwTransform.position;
			if(i < gap)
			{
				vec.x -= (gap-i)*dist;
			}
			else
			{
				vec.x += (i-gap)*dist;
			}
			
			addedObject.transform.position = vec;
			addedObject.transform.localRotation = Quaternion.identity;
		
			//damage정보가 존재하면 변경하기
			DamageInfo info = addedObject.GetComponent<DamageInfo>();
			if(info)
			{
				info.Damage		= damage;
				info.MaxHP   = hp;						//체력 쓰레숄드
				info.MaxHP = hp;						//체력 바 출력용.
			}
			// A speed of 0 leaves the prefab's movement values untouched.
			if (speed != 0)
			{
				BombObject	bomey	= addedObject.GetComponent<BombObject>();
				if(bomey != null)
				{
					bomey.m_MoveSpeed			= speed;
					bomey.m_MaxMoveForce		= addspeed;
				}
			}
			 GameObject efx = QSoundMgr.instance.Play("Sound/Sound/FireBoom_Obj", false);
		}
	}
}
