/*
 * Moves one shining-bomb bullet through timed Bezier legs: a ready curve beside its parent, a dash
 * onto its target enemy, then an exit curve toward a random far point, after which it bursts and
 * despawns. Update switches on state, MoveToBezier follows the three points in startArriveEnd and
 * advances state when the leg's time is up, and the Set methods rebuild those points between legs.
 * Touching any Enemy-tagged collider ends it early with the same burst.
 */
using UnityEngine;

public class PlayerShiningBombBullet : BulletBase {

	public GameObject shiningEffect;
	
	GameObject targetEnemy;

	Vector3 arrivePosition;
	
	public enum ShiningBombBulletState{
		STATE_NONE,
		STATE_READY,
		STATE_READY_TO_TARGET,
		STATE_READY_TO_DASH,
		STATE_MOVE_TO_TARGET,
		STATE_WAIT_TIME_TO_DELETE,
	};
	
	public ShiningBombBulletState state;
	BezierCurve bezier = new BezierCurve();

	Vector2[] startArriveEnd = new Vector2[3];

	bool isTargetLeft;

	float fartherDuration = 0.8f;

	float readyStateTimer;
	float dashStateTimer;
	float arriveStateTimer;

	public float dashDuration = 0.5f;
	public float closerDuration = 0.7f;
	public float fartherDurMin = 0.9f;
	public float fartherDurMax = 1.1f;

	float readyEndPosX;
	float readyEndPosZ;

	protected override void Start () {
		Init();
	}

	public void InitShiningBombBullet(GameObject enemyTarget, Vector3 firstDir, bool isleft, int bDamage){
		targetEnemy = enemyTarget;
		int x = UnityEngine.Random.Range(0,360);
		int d = (UnityEngine.Random.Range(0,2) <= 0) ? -1 : 1;   // 좌:-1 우:1
		// The exit point lies up to 359 units either side of world x 0, at z 900 to 999.
		arrivePosition = new Vector3(x*d,0,UnityEngine.Random.Range(900,1000));
		state = ShiningBombBulletState.STATE_READY;
		forwardVec = firstDir;
		isTargetLeft = isleft;
		readyStateTimer = 0;
		DamageInfo dmg = gameObject.GetComponent<DamageInfo>();
		if(null != dmg){
			dmg.damage = bDamage;
		}
		// SetReadyBezierPos reads transform.parent, so the bullet must be parented before this
		// call.
		SetReadyBezierPos();
		SetReadyMoveTime();
	}

	void SetReadyMoveTime(){
		fartherDuration = UnityEngine.Random.Range(fartherDurMin, fartherDurMax);
	}
	
	// Update is called once per frame
	protected override void Update () {
		switch(state){
		case ShiningBombBulletState.STATE_READY:
			// Timers are passed by value; MoveToBezier advances the field that matches the current
			// state.
			MoveToBezier(readyStateTimer,fartherDuration,ShiningBombBulletState.STATE_READY_TO_TARGET);
			break;
		case ShiningBombBulletState.STATE_READY_TO_TARGET:
			if(null != targetEnemy){
				SetDashBezierPos();
			}
			// Lasts one frame: the dash curve is built only if a target exists, and detaching
			// stops the bullet following the player.
			transform.parent = null;
			state = ShiningBombBulletState.STATE_READY_TO_DASH;
			break;
		case ShiningBombBulletState.STATE_READY_TO_DASH:
			Dash();
			break;
		case ShiningBombBulletState.STATE_MOVE_TO_TARGET:
			base.Update();
			MoveToBezier(arriveStateTimer, closerDuration,ShiningBombBulletState.STATE_WAIT_TIME_TO_DELETE);
			break;
		case ShiningBombBulletState.STATE_WAIT_TIME_TO_DELETE:
			// Reached after the exit leg ends; the burst and despawn happen in that same frame.
			base.Update();
			if(null != shiningEffect )
			{
				GameObject explod = Global.PrefabMgr.EnemySpawn(shiningEffect.transform);
				explod.transform.position = gameObject.transform.position;
				Destroy (explod, 0.5f);
			}
			Global.PrefabMgr.EnemyDespawn(gameObject);
			break;
		}
	}

	void Dash(){
		if(IsTargetLockon())
		{
			MoveToBezier(dashStateTimer, dashDuration, ShiningBombBulletState.STATE_MOVE_TO_TARGET);
		}
	}

	/// <summary>
	/// The target counts as lost when missing, at 0 HP or over 1000 units away, and each case
	/// switches straight to the exit curve toward arrivePosition.
	/// </summary>
	bool IsTargetLockon(){
		if(null == targetEnemy){
			SetDashEndBezierPos();
			state = ShiningBombBulletState.STATE_MOVE_TO_TARGET;
			return false;
		}
		if(null != targetEnemy){
			DamageInfo dmgInfo = targetEnemy.GetComponent<DamageInfo>();
			if(null != dmgInfo){
				if(dmgInfo.CurrentHP <= 0){
					SetDashEndBezierPos();
					state = ShiningBombBulletState.STATE_MOVE_TO_TARGET;
					return false;
				}
			}
			if(Vector3.Distance(transform.position, targetEnemy.transform.position) > 1000){
				SetDashEndBezierPos();
				state = ShiningBombBulletState.STATE_MOVE_TO_TARGET;
				return false;
			}
		}
		return true;
	}

	void SetReadyBezierPos(){
		startArriveEnd[0].Set(transform.position.x, transform.position.z);
		// The parent's position anchors the ready curve: the middle point is 20 to 200 to the
		// bullet's side and up to 200 behind, and the end x is 1.25 times the middle x, so -100
		// gives -125.
		Vector3 enemyPos = transform.parent.gameObject.transform.position;
		if(isTargetLeft){
			readyEndPosX = Random.Range(enemyPos.x - 200, enemyPos.x - 20);
		}else
		{
			readyEndPosX = Random.Range(enemyPos.x + 20, enemyPos.x + 200);
		}
		readyEndPosZ = Random.Range(enemyPos.z - 200, enemyPos.z);
		startArriveEnd[1].Set(readyEndPosX, readyEndPosZ);
		startArriveEnd[2].Set(readyEndPosX + readyEndPosX/4, readyEndPosZ + 100);
	}

	void UpdateReadyBezierPos(){
		// Only the start follows the bullet each frame; the middle and end points stay fixed.
		startArriveEnd[0].Set(transform.position.x, transform.position.z);
		startArriveEnd[1].Set(readyEndPosX, readyEndPosZ);
		startArriveEnd[2].Set(readyEndPosX + readyEndPosX/4, readyEndPosZ + 100);
	}

	void SetDashBezierPos(){
		startArriveEnd[0].Set(transform.position.x, transform.position.z);
		float targetPosX = 0f;
		float targetPosZ = 0f;
		if(isTargetLeft){
			targetPosX = Random.Range(transform.position.x - 400, transform.position.x - 100);
		}else
		{
			targetPosX = Random.Range(transform.position.x + 100, transform.position.x + 400);
		}
		// The middle point is 100 to 400 to the side and up to 400 away from the enemy along z, so
		// the curve bows out before ending where the enemy stood at this call.
		if(targetEnemy.transform.position.z > transform.position.z){
			targetPosZ = Random.Range(transform.position.z, transform.position.z - 400);
		}else
		{
			targetPosZ = Random.Range(transform.position.z, transform.position.z + 400);
		}
		startArriveEnd[1].Set(targetPosX, targetPosZ);
		startArriveEnd[2].Set(targetEnemy.transform.position.x, targetEnemy.transform.position.z);
	}

	void SetDashEndBezierPos(){
		startArriveEnd[0].Set(transform.position.x, transform.position.z);
		float targetPosX = 0f;
		float targetPosZ = 0f;
		if(isTargetLeft){
			targetPosX = Random.Range(transform.position.x - 400, transform.position.x - 100);
		}else
		{
			targetPosX = Random.Range(transform.position.x + 100, transform.position.x + 400);
		}
		// The exit curve bows 100 to 400 sideways and 200 to 400 toward +z before ending at
		// arrivePosition.
		targetPosZ = Random.Range(transform.position.z + 200, transform.position.z + 400);
		startArriveEnd[1].Set(targetPosX, targetPosZ);
		startArriveEnd[2].Set(arrivePosition.x, arrivePosition.z);
	}
	
	void MoveToBezier(float DeltaTime, float MoveTime, ShiningBombBulletState nextState){
		float margine = 0f;
		if ( DeltaTime <= MoveTime ) 
		{
			float iPercent = DeltaTime/MoveTime;
			Vector2 vOut = bezier.ComputeBezier3(startArriveEnd[0], startArriveEnd[1], startArriveEnd[2], iPercent);	
			transform.position = new Vector3(vOut.x, 0, vOut.y);
			if (state == ShiningBombBulletState.STATE_READY)
			{
				readyStateTimer += Time.smoothDeltaTime;
				UpdateReadyBezierPos();
				margine = 0.2f;
			}else if(state == ShiningBombBulletState.STATE_READY_TO_DASH)
			{
				dashStateTimer += Time.smoothDeltaTime;
			}else if(state == ShiningBombBulletState.STATE_MOVE_TO_TARGET)
			{
				arriveStateTimer += Time.smoothDeltaTime;
			}
		}
		// The ready leg switches 0.2 s early: with fartherDuration 1.0 it moves on at 0.8 s, 80%
		// along its curve.
		if ( DeltaTime >= MoveTime - margine)
		{	if(state == ShiningBombBulletState.STATE_READY_TO_DASH){
				SetDashEndBezierPos();
			}
			state = nextState;
		}
	}
	
	protected override void OnTriggerEnter(Collider other){
		if(other.gameObject.tag == "Enemy"){
			if(shiningEffect != null)
			{
				GameObject explod = Global.PrefabMgr.EnemySpawn(shiningEffect.transform);
				explod.transform.position = gameObject.transform.position;
				Destroy (explod, 0.5f);
			}
			Global.PrefabMgr.EnemyDespawn(gameObject);
		}
	}
	
	
}
