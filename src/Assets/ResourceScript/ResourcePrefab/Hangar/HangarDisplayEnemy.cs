/*
 * Moves a hangar display object back and forth horizontally from where it started, and lets
 * SetEnemyDisplay stop it or restart it from that point.
 */
using UnityEngine;

public class HangarDisplayEnemy : MonoBehaviour {
	Vector3             startPos;
	Vector3             isMovedir = Vector3.right;
	float               isMoveSpeed = 100f;
	bool                isRunning = true;

	/// <summary>
	/// 初期化処理
	/// </summary>
	void Start () {
		startPos = gameObject.transform.position;
		if (isRunning && !IsInvoking ("UpdatePosition")) {
			// The first direction flip runs at once, then one every 3 seconds; at 100 units per
			// second each leg covers about 300 units.
			InvokeRepeating("UpdatePosition", 0f, 3f);
		}
	}

	/// <summary>
	/// 敵表示制御
	/// </summary>
	public void SetEnemyDisplay(bool moving) {
		// A repeated call with the same state does nothing, so the timer and position are left
		// alone.
		if (isRunning == moving) { return; }

		isRunning = moving;
		if (IsInvoking ("UpdatePosition")) {
			CancelInvoke("UpdatePosition");
		}

		if (isRunning) {
			gameObject.transform.position = startPos;
			InvokeRepeating("UpdatePosition", 0f, 3f);
			gameObject.tag = "Enemy";

		} else {
			gameObject.tag = "Untagged";
		}
	}

	/// <summary>
	/// 移動方向更新
	/// </summary>
	void UpdatePosition() {
		isMovedir *= -1;
	}

	/// <summary>
	/// アップデート
	/// </summary>
	void Update () {
		if (!isRunning) { return;  }

		gameObject.transform.position += isMovedir * Time.deltaTime * isMoveSpeed;
	}
}
