/*
 * Damages enemies and removes enemy bullets inside an area around this object when Clear is
 * called. Each object tagged Enemy or EnemyBullet is tested with the shape chosen by
 * DamageCheckPattern. Enemies inside receive this object's DamageInfo and the same damage is
 * passed to the boss HP bar. Bullets inside drop a score item and get an OnClearBullet message.
 */
using UnityEngine;

public class InstantBombDamage : MonoBehaviour {
	/// <summary>
	/// Fetched in Start and again in ClearEnemy, so Clear still works if it runs before Start.
	/// </summary>
	private DamageInfo mDamageInfo = null;

	public SplashDamageCheckPatern DamageCheckPattern = SplashDamageCheckPatern.Circle;
	/// <summary>
	/// Radius for Circle and half-width for Capsule and Box; the target's SphereCollider radius
	/// widens each test.
	/// </summary>
	public float mRectWidth = 260f;
	/// <summary>
	/// Length of the Capsule and Box area, reaching forward along +z from this object.
	/// </summary>
	public float mRectHeight = 1024f;
	
	private void Start () {
		if (mDamageInfo == null) {
			mDamageInfo = GetComponent<DamageInfo>();
		}
	}
	public void Clear() {
		ClearEnemy();
		ClearBullet();
	}
	private void ClearEnemy() {
		if (mDamageInfo == null) {
			mDamageInfo = GetComponent<DamageInfo>();
		}

		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
		foreach (GameObject obj in enemies) {
			if (!CheckPosition(obj)) {
				continue;
			}
			DamageInfo info = obj.GetComponent<DamageInfo>();
			if (null == info) {
				continue;
			}
			info.OnDamage(mDamageInfo, obj.transform.position);
			Global.Util.ReceiveDamageBossHPBar(mDamageInfo.Damage, obj);
		}
	}
	public void ClearBullet() {
		GameObject[] enemyBullets = GameObject.FindGameObjectsWithTag("EnemyBullet");
		foreach (GameObject obj in enemyBullets) {
			if (!CheckPosition(obj)) {
				continue;
			}
			DropScoreItem(obj.transform.position);
			// DontRequireReceiver lets bullets with no handler pass without an error.
			obj.SendMessage("OnClearBullet", SendMessageOptions.DontRequireReceiver);
		}
	}
	private void DropScoreItem(Vector3 bulletPos) {

		INGAME_ITEM_ID id = INGAME_ITEM_ID.SCORE_013;
		// Range(0, 100) returns 0 to 99, so a probability of 30 upgrades about 30% of drops to
		// SCORE_048.
		if (UnityEngine.Random.Range(0, 100) < Global.Player.GameInfo.mBulletScoreLvUpProb) {
			id = INGAME_ITEM_ID.SCORE_048;
		}
		GameObject createScore = RewardInfo.CreateItem(bulletPos, id);
	}
	private bool CheckPosition(GameObject dst) {
		if (null == dst) {
			return false;
		}
		switch (DamageCheckPattern) {
		case SplashDamageCheckPatern.Circle:
			return CheckCirlce(dst);
		case SplashDamageCheckPatern.Capsule:
			return CheckCapsule(dst);
		case SplashDamageCheckPatern.Box:
			return CheckBox(dst);
		}
		return false;
	}
	private bool CheckCirlce(GameObject dst) {
		SphereCollider myCollider = dst.GetComponentInChildren<SphereCollider>();
		float range = 0.0f;
		if (null != myCollider) {
			range = myCollider.radius;
		}
		float mag = (dst.transform.position - transform.position).magnitude;
		// Subtracting the collider radius lets edges count: distance 280 minus radius 30 gives
		// 250, inside a width of 260.
		if (mag - range > mRectWidth) {
			return false;//範囲外
		}
		return true;
	}

	private bool CheckCapsule(GameObject dst) {

		SphereCollider myCollider = dst.GetComponentInChildren<SphereCollider>();
		float range = mRectWidth;
		if (null != myCollider) {
			range += myCollider.radius;
		}

		Vector3 start = transform.position;
		Vector3 end = start;
		end.z += mRectHeight;

		Vector3 dstPos = dst.transform.position;
		Vector3 startToDst = dstPos - start;

		Vector3 seg = end - start;
		// t is the target's projection onto the segment, clamped to 0..1; a zero-length segment
		// falls back to the start point.
		float t = seg.sqrMagnitude > 0f ? Mathf.Clamp01(Vector3.Dot(startToDst, seg) / seg.sqrMagnitude) : 0f;
		Vector3 offset = dstPos - (start + seg * t);
		// Dropping y makes height differences irrelevant to the capsule test.
		offset.y = 0f;
		if (offset.magnitude > range) {
			return false;//範囲外
		}
		return true;
	}
	private bool CheckBox(GameObject dst) {
		SphereCollider myCollider = dst.GetComponentInChildren<SphereCollider>();
		float range = mRectWidth;
		if (null != myCollider) {
			range += myCollider.radius;
		}
		if (dst.transform.position.x < transform.position.x - range) {
			return false;
		}
		if (dst.transform.position.x > transform.position.x + range) {
			return false;
		}
		if (dst.transform.position.z < transform.position.z - range) {
			return false;
		}
		// Box covers z from this position minus range up to this position plus height plus range.
		if (dst.transform.position.z > transform.position.z + mRectHeight + range) {
			return false;
		}
		return true;
	}
}
