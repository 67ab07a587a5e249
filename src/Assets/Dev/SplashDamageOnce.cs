using UnityEngine;

/// <summary>
/// A one-off splash that damages Enemy-tagged objects touching its trigger, then destroys itself
/// shortly after.
/// </summary>
public class SplashDamageOnce : MonoBehaviour {
	
	private DamageInfo info;
	public float splashDamageRadius = 100.0f;
	public int splashDamage = 30;

	
	// Use this for initialization
	void Start () {
		info = GetComponent<DamageInfo>();
		
	}
	private SphereCollider mSphereCollider;
	private float totTime;
	
	public float damageCoefficient;  // 기본 데미지에 곱해 최종 데미지 산출(배율)
	
	void Update(){
		totTime += Time.deltaTime;
		
		// After 0.05 s the trigger is switched off and the object is destroyed half a second
		// later, so only overlaps in the first frames count.
		if(totTime > 0.05f)
		{
			if(mSphereCollider != null)
				mSphereCollider.enabled = false;
			Destroy(gameObject, 0.5f);
		}
	}
	public void SetInfo(int inDamage, float inRadius)
	{
		splashDamage = inDamage;
		splashDamageRadius = inRadius;
		
		// mSphereCollider is only set here. Without a SetInfo call the trigger stays enabled until
		// the object is destroyed.
		mSphereCollider = GetComponent<SphereCollider>();
		if( mSphereCollider != null )						// 빔 크기 설정
			mSphereCollider.radius = splashDamageRadius;
	}
	
	void OnTriggerEnter(Collider other)
	{
		// Nothing is damaged unless Start found a DamageInfo on this object.
		if(info == null)
			return;
		
		
		if( other.gameObject.tag == "Enemy"  )
		{	
			DamageProcess(other.gameObject);
		}
		
	}
	
	
	#region 카운터 어택을 위한 데미지 공식
	// gameObject 에게 데미지를 입힙니다. 
	void DamageProcess( GameObject obj )
	{
		DamageInfo info2 = obj.GetComponent<DamageInfo>();
		
		// 적 프리팹에 DamageInfo 가 붙어 있지 않으면 
		// 적 모델에 붙어 있을 수 있다.
		if( info2 == null )
		{
			info2 = obj.transform.root.GetComponent<DamageInfo>();
			if( info2 == null )		// 그 마저도 없다면 데미지를 입히지 못한다.
				return;
		}
		
		info.damage = splashDamage;
		info.physicsPower = damageCoefficient;
		info2.OnDamage( info, obj.transform.position );
	
		Global.Util.ReceiveDamageBossHPBar(info.Damage, obj);
		
		info.damage = 0;		// 한번 때린 이후는 데미지가 0 으로 처리
	}
	#endregion
}
