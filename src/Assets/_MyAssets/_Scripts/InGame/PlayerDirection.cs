/*
 * Runs the player plane's scripted presentation in the main game scene as a per-frame state
 * machine covering the entry flight, the warp-in, hit and warning pauses, drifting off the field
 * after a tag, and the destroy-to-game-over sequence. Start subscribes to three GameInfo events,
 * widens the field bounds and starts the entry rider animation. Update runs the current state's
 * step, then detaches the plane once the recorded clip length has passed. A rider animation works
 * by reparenting this transform under a spawned animated object, and m_bIsAnimation lets only one
 * run at a time. OutPlayer and GameOver unsubscribe the handlers before the plane leaves.
 */
using System;
using UnityEngine;

public class PlayerDirection : MonoBehaviour
{
	/// <summary>
	/// Read every frame by CheckPlayerState; changed by the event handlers, by timed transitions
	/// and from outside through SetPlayerDirectionState.
	/// </summary>
	private PlayerDirectionState m_eState;

	/// <summary>
	/// Time.time at which a timed state began; ChangePlayerStage measures the elapsed wait from
	/// this stamp.
	/// </summary>
	private float m_fWaitTime;

	/// <summary>
	/// Once the plane is in TAG and moves outside these bounds, it is destroyed.
	/// </summary>
	private Bounds m_BoundsField;

	/// <summary>
	/// Sideways part of the exit drift; OutPlayer sets it to +0.5 or -0.5.
	/// </summary>
	private float m_fTargetX = 0.5f;

	/// <summary>
	/// Countdown in seconds for the warp-in motion, put back to 2 whenever the warp ends.
	/// </summary>
	private float m_fWarpWaitTime = 2f;

	/// <summary>
	/// Speed term for the warp motion; it grows while the countdown is above 1.7 and shrinks after
	/// that, never going below zero.
	/// </summary>
	private float m_fSpeed;

	private float m_fAnimationLength;

	private float m_fStartAnimationTime;

	/// <summary>
	/// Set by SetRiderAnimation and cleared by QuitRiderAnimation; while it is set, no other rider
	/// animation starts.
	/// </summary>
	private bool m_bIsAnimation;

	private Animation m_AnimationComponent;

	private GameObject m_GhostMesh;

	/// <summary>
	/// Stays true until the entry clip ends, so only that first ending starts play.
	/// </summary>
	private bool m_bFirst = true;

	private void Start()
	{
		if (Application.loadedLevelName != "MainGameScene")
		{
			return;
		}
		if (Application.loadedLevelName == "MainGameScene")
		{
			Global.Player.GameInfo.actionOutPlayer += SuccessTagPlayer;
			Global.Player.GameInfo.OnHittedByEnemies += DamagedPlayer;
			Global.Player.GameInfo.OnBossWarning += TagPlayer;
		}
		m_BoundsField = Global.Bound.GetBound();
		// Widens the bounds by 100 units on each side in x and z, so the plane drifts well past
		// the visible edge before it is destroyed; for example, x from -300 to 300 becomes -400 to
		// 400.
		m_BoundsField.max = new Vector3(m_BoundsField.max.x + 100f, m_BoundsField.max.y, m_BoundsField.max.z + 100f);
		m_BoundsField.min = new Vector3(m_BoundsField.min.x - 100f, m_BoundsField.min.y, m_BoundsField.min.z - 100f);
		// While the entry clip plays, WAIT holds the plane at local (0,0,200) under the animated
		// parent.
		m_eState = PlayerDirectionState.WAIT;
		StartPlayer();
		WarpStart();
	}

	public void SetPlayerDirectionState(PlayerDirectionState state)
	{
		m_eState = state;
	}

	private void Update()
	{
		if (Application.loadedLevelName != "MainGameScene")
		{
			return;
		}
		// The state step runs before the clip-end check, so in the frame the entry clip ends the
		// WAIT position is applied once more before the plane is detached.
		CheckPlayerState();
		// Example: a 2.5 s clip started at Time.time 10 ends on the first frame after 12.5.
		if (m_bIsAnimation && Time.time - m_fStartAnimationTime > m_fAnimationLength)
		{
			QuitRiderAnimation();
			// Later clips, such as hit animations, only detach here and leave the state unchanged.
			if (m_bFirst)
			{
				m_bFirst = false;
				m_eState = PlayerDirectionState.NORMAL;
				if (Global.Player.GameInfo.OnPlayerPlay != null) Global.Player.GameInfo.OnPlayerPlay();	// the plane is in: play starts
				base.gameObject.BroadcastMessage("SetWeaponState", Weapon.WEAPON_STATE.TOUCH_CONTINUE, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	private void CheckPlayerState()
	{
		// DAMAGING and WARNING wait 0.5 s, and DESTROY waits 1.2 s, before ChangePlayerStage moves
		// them to their next state.
		switch (m_eState)
		{
		case PlayerDirectionState.NORMAL:
			break;
		case PlayerDirectionState.WAIT:
			base.transform.localPosition = new Vector3(0f, 0f, 200f);
			base.transform.localRotation = new Quaternion(0f, 0f, 0f, 0f);
			break;
		case PlayerDirectionState.WAIT_WARP:
			MovementWarpStart();
			break;
		case PlayerDirectionState.DAMAGING:
			ChangePlayerStage(0.5f, PlayerDirectionState.NORMAL);
			break;
		case PlayerDirectionState.WARNING:
			ChangePlayerStage(0.5f, PlayerDirectionState.WARNING_MOTION);
			break;
		case PlayerDirectionState.WARNING_MOTION:
			break;
		case PlayerDirectionState.TAG:
			ExitBattleFieldPlayer();
			break;
		case PlayerDirectionState.DESTROY:
			// This is sent on every frame until the 1.2 s wait passes.
			if (Global.Player.GameInfo.OnSendSetBGMAction != null)
			{
				Global.Player.GameInfo.OnSendSetBGMAction(false);
			}
			ChangePlayerStage(1.2f, PlayerDirectionState.GAME_OVER);
			break;
		case PlayerDirectionState.GAME_OVER:
			GameOver();
			break;
		case PlayerDirectionState.BOSS_WARP_ANIMATION:
			if (m_bIsAnimation && Time.time - m_fStartAnimationTime > m_fAnimationLength)
			{
				QuitRiderAnimation();
			}
			break;
		case PlayerDirectionState.GHOST_MODE:
			ChangeGhostColor();
			break;
		case PlayerDirectionState.GHOST:
			break;
		}
	}

	/// <summary>
	/// Runs in WAIT_WARP over a 2 s countdown. For the first 0.3 s the plane speeds forward, and
	/// after that it moves back. At 60 fps the first frame gives a speed of about 0.0056 and a
	/// forward move of (0.0167 + 0.0014) × 800 ≈ 14.4 units.
	/// </summary>
	private void MovementWarpStart()
	{
		GameObject gameObject = base.gameObject;
		// With no animated parent, the warp is skipped and play goes straight to NORMAL.
		if (gameObject.transform.parent != null)
		{
			gameObject = gameObject.transform.parent.gameObject;
		}
		else
		{
			m_fWarpWaitTime = 2f;
			m_fSpeed = 0f;
			m_eState = PlayerDirectionState.NORMAL;
			return;
		}
		m_fWarpWaitTime -= Time.deltaTime;
		if (m_fWarpWaitTime > 1.7f)
		{
			m_fSpeed += Time.deltaTime / 3f;
			Transform transform = base.transform;
			transform.localPosition += Vector3.forward * (Time.deltaTime + m_fSpeed / 4f) * 800f;
		}
		else
		{
			m_fSpeed -= Time.deltaTime / 3f;
			if (m_fSpeed < 0f)
			{
				m_fSpeed = 0f;
			}
			Vector3 vector = -Vector3.forward * (Time.deltaTime + m_fSpeed / 2f) * 350f;
			// This 1.2 is taken off on every frame, not scaled by deltaTime.
			vector.z -= 1.2f;
			base.transform.localPosition += vector;
		}
		if (m_fWarpWaitTime < 0f)
		{
			m_fWarpWaitTime = 2f;
			m_fSpeed = 0f;
			m_eState = PlayerDirectionState.NORMAL;
		}
	}

	private void SetWarpModeState()
	{
		m_eState = PlayerDirectionState.WAIT_WARP;
	}

	private void WarpStart()
	{
		// The panel is looked up by its object name.
		if (Global.Player.warpMode)
		{
			WarpStartPanelHandler component = GameObject.Find("IngameWarpStartPanel").GetComponent<WarpStartPanelHandler>();
			if (component != null)
			{
				component.ShowWarpStart();
			}
		}
	}

	public void StartPlayer()
	{
		SetRiderAnimation(Global.PrefabMgr.preloader.flightRider, WrapMode.Once);
	}

	/// <summary>
	/// Starts the 0.5 s DAMAGING pause. If another rider clip is still playing, the
	/// SetRiderAnimation guard skips the hit clip.
	/// </summary>
	public void DamagedPlayer()
	{
		m_eState = PlayerDirectionState.DAMAGING;
		SetRiderAnimation(Global.PrefabMgr.preloader.hittedRider, WrapMode.Once);
		m_fWaitTime = Time.time;
		SpawnDamageEffect();
	}

	public void TagPlayer()
	{
		Debug.Log(base.gameObject.name);
		// With no comebacks left, or when RemainPlane reports true, the destroy sequence starts
		// after 1 s. Otherwise the plane drops an item and enters WARNING, which after 0.5 s
		// becomes WARNING_MOTION.
		if (Global.Player.GameInfo.RemainComebackCount <= 0 || RemainPlane())
		{
			Invoke("DestroyPlayer", 1f);
			SetRiderAnimation(Global.PrefabMgr.preloader.hittedRider, WrapMode.Once);
		}
		else
		{
			m_eState = PlayerDirectionState.WARNING;
			SetRiderAnimation(Global.PrefabMgr.preloader.hittedRider, WrapMode.Once);
			base.gameObject.GetComponent<PlayerBehavior>().DropItem();
			m_fWaitTime = Time.time;
			SpawnDamageEffect();
		}
	}

	private bool RemainPlane()
	{
		// Returns true when the panel or its dialog is missing. Only a dialog whose
		// SLevelPlaneCheck returns true yields false.
		GameObject child_AtMainGame = Global.Util.GetChild_AtMainGame("ContinuePanel");
		if (child_AtMainGame != null)
		{
			ContinueGameDialog component = child_AtMainGame.GetComponent<ContinueGameDialog>();
			if (component != null)
			{
				return !component.SLevelPlaneCheck();
			}
		}
		return true;
	}

	private void WaitTag()
	{
		SpawnWaitTagEffect();
	}

	private void OpenContinueUI()
	{
		GameObject gameObject = GameObject.Find("ContinuePanel");
		if (gameObject != null)
		{
			gameObject.GetComponent<ContinueGameDialog>().ShowDialog();
		}
	}

	private void SuccessTagPlayer()
	{
		OutPlayer();
	}

	public void OnGhostMode()
	{
		base.gameObject.BroadcastMessage("SetWeaponState", Weapon.WEAPON_STATE.TOUCH_CONTINUE, SendMessageOptions.DontRequireReceiver);
		// The Unity bool conversion is false for a missing asset, and in that case ghost mode is
		// not entered at all.
		if ((bool)Global.PrefabMgr.preloader.ghost_Color1)
		{
			GameObject gameObject = Global.PrefabMgr.EnemySpawn(Global.PrefabMgr.preloader.ghostModel.transform);
			if (gameObject != null)
			{
				Vector3 position = base.gameObject.transform.position;
				// Raises the spawned ghost model 10 units above the plane and parents it to the
				// plane, so the model moves with it.
				position.y += 10f;
				gameObject.transform.position = position;
				gameObject.transform.parent = base.gameObject.transform;
			}
			GameObject gameObject2 = Global.PrefabMgr.ParticleSpawn(Global.PrefabMgr.preloader.ghostParticle.transform);
			if (null != gameObject2)
			{
				gameObject2.transform.position = new Vector3(-300f, 0f, 0f);
				gameObject2.transform.Rotate(new Vector3(0f, 1f, 0f) * -90f);
				UnityEngine.Object.Destroy(gameObject2, 5f);
			}
			GameObject gameObject3 = QSoundMgr.instance.Play(Global.PrefabMgr.preloader.ghost_Color1, false);
			string childName = null;
			// Picks the child mesh to fade from the plane type, using one name for each of the
			// four ghost types.
			switch (base.gameObject.GetComponent<PlayerBehavior>().m_PlaneType)
			{
			case MAIN_PLANE_TYPE.Ghost1:
				childName = "Rider_10";
				break;
			case MAIN_PLANE_TYPE.Ghost2:
				childName = "Rider_10_S";
				break;
			case MAIN_PLANE_TYPE.Ghost3:
				childName = "Rider_10_R";
				break;
			case MAIN_PLANE_TYPE.Ghost4:
				childName = "Rider_10_R2";
				break;
			}
			m_GhostMesh = base.gameObject.transform.FindChild(childName).gameObject;
			if (m_GhostMesh == null)
			{
				Debug.LogError("Not find GhostMesh");
			}
			m_eState = PlayerDirectionState.GHOST_MODE;
		}
	}

	private void ChangeGhostColor()
	{
		// Lowers r, g and b by 0.01 on each frame while keeping alpha; only red is checked, so a
		// red of 1.0 fades in about 100 frames before NORMAL returns.
		if (!(m_GhostMesh == null))
		{
			if (m_GhostMesh.renderer.material.color.r <= 0f)
			{
				m_eState = PlayerDirectionState.NORMAL;
				return;
			}
			Color color = m_GhostMesh.renderer.material.color;
			m_GhostMesh.renderer.material.color = new Color(color.r - 0.01f, color.g - 0.01f, color.b - 0.01f, color.a);
		}
	}

	public void OutPlayer()
	{
		// Takes the plane out of play: it is retagged, its collider and control components are
		// turned off, and it is unsubscribed so no further hits or warnings reach it.
		base.gameObject.tag = "Missile";
		BoxCollider boxCollider = GetComponent<BoxCollider>();
		if (boxCollider != null)
		{
			boxCollider.enabled = false;
		}
		base.gameObject.GetComponent<PlayerBehavior>().enabled = false;
		base.gameObject.GetComponent<WeaponEquip>().enabled = false;
		base.gameObject.GetComponent<InputController>().enabled = false;
		base.gameObject.GetComponent<SubWeaponEquip>().enabled = false;
		base.gameObject.GetComponent<PlayerBomb>().enabled = false;
		base.gameObject.GetComponent<PlayerBombInfo>().enabled = false;
		base.gameObject.GetComponent<DamageInfo>().enabled = false;
		base.gameObject.GetComponent<PlayerDamageHandler>().enabled = false;
		Global.Player.GameInfo.actionOutPlayer -= SuccessTagPlayer;
		Global.Player.GameInfo.OnHittedByEnemies -= DamagedPlayer;
		Global.Player.GameInfo.OnBossWarning -= TagPlayer;
		m_eState = PlayerDirectionState.TAG;
		// A plane right of x = 0 drifts right, and otherwise it drifts left.
		if (base.transform.position.x > 0f)
		{
			m_fTargetX = 0.5f;
		}
		else
		{
			m_fTargetX = -0.5f;
		}
	}

	private void ExitBattleFieldPlayer()
	{
		// Each second the plane moves 75 units sideways and 150 units back along -z, using
		// smoothDeltaTime.
		base.transform.position += new Vector3(m_fTargetX, 0f, -1f) * 150f * Time.smoothDeltaTime;
		if (Global.Util.OutOfBound(m_BoundsField, base.transform.position))
		{
			m_eState = PlayerDirectionState.NORMAL;
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	public void DestroyPlayer()
	{
		// Invoked 1 s after TagPlayer; DESTROY then waits 1.2 s from this stamp before GAME_OVER.
		m_fWaitTime = Time.time;
		m_eState = PlayerDirectionState.DESTROY;
		SpawnDamageEffect();
	}

	private void GameOver()
	{
		if (Global.Player.GameInfo.GameOver != null) Global.Player.GameInfo.GameOver();	// 게임 끝 : 올클리어 연출 등이 결과를 따로 보내지 않는다 (AllClearHandler)
		GameObject gameObject = Global.PrefabMgr.ParticleSpawn(Global.PrefabMgr.preloader.playerDieEff.transform);
		if (gameObject != null)
		{
			gameObject.transform.position = base.transform.position;
		}
		GameObject gameObject2 = QSoundMgr.instance.Play("Sound/Sound/PlayerDie2_Obj", false);
		base.gameObject.GetComponent<PlayerBehavior>().enabled = false;
		base.gameObject.GetComponent<WeaponEquip>().enabled = false;
		base.gameObject.GetComponent<InputController>().enabled = false;
		base.gameObject.GetComponent<SubWeaponEquip>().enabled = false;
		base.gameObject.GetComponent<PlayerBomb>().enabled = false;
		base.gameObject.GetComponent<PlayerBombInfo>().enabled = false;
		base.gameObject.GetComponent<DamageInfo>().enabled = false;
		base.gameObject.GetComponent<PlayerDamageHandler>().enabled = false;
		// Handlers are removed before Destroy so GameInfo keeps no delegates that point at the
		// destroyed object.
		Global.Player.GameInfo.actionOutPlayer -= SuccessTagPlayer;
		Global.Player.GameInfo.OnHittedByEnemies -= DamagedPlayer;
		Global.Player.GameInfo.OnBossWarning -= TagPlayer;
		UnityEngine.Object.Destroy(base.gameObject);
	}

	private void ChangePlayerStage(float MaxWaitTime, PlayerDirectionState nextState)
	{
		// Example: with m_fWaitTime at 10.0 and a MaxWaitTime of 0.5, the switch happens on the
		// first frame after 10.5.
		if (Time.time - m_fWaitTime > MaxWaitTime)
		{
			m_eState = nextState;
			// WARNING_MOTION does nothing per frame, so its effect is spawned here, once, on
			// entry.
			if (m_eState == PlayerDirectionState.WARNING_MOTION)
			{
				WaitTag();
			}
		}
	}

	private void SetRiderAnimation(GameObject AnimationObj, WrapMode wrapMode = WrapMode.Once)
	{
		if (m_bIsAnimation)
		{
			return;
		}
		m_bIsAnimation = true;
		if (AnimationObj == null)
		{
			return;
		}
		GameObject gameObject = Global.PrefabMgr.EnemySpawn(AnimationObj.transform);
		if (gameObject == null)
		{
			return;
		}
		// Reparenting under the spawned animated object makes the plane follow the clip's motion.
		base.transform.parent = gameObject.transform;
		m_AnimationComponent = base.transform.parent.GetComponent<Animation>();
		if (!(m_AnimationComponent == null))
		{
			m_AnimationComponent.wrapMode = wrapMode;
			m_AnimationComponent.Stop();
			m_AnimationComponent.Play();
			string name = m_AnimationComponent.clip.name;
			// The length is read from the default clip's state and compared with Time.time in
			// Update.
			m_fAnimationLength = m_AnimationComponent[name].length;
			Debug.Log("Animaition Length : " + m_AnimationComponent[name].length);
			m_fStartAnimationTime = Time.time;
		}
	}

	private void QuitRiderAnimation()
	{
		if (!(base.transform.parent == null))
		{
			GameObject gameObject = base.transform.parent.gameObject;
			// The plane is detached before the spawned parent is destroyed, because otherwise it
			// would be destroyed with it.
			base.transform.parent = null;
			base.transform.rotation = new Quaternion(0f, 0f, 0f, 0f);
			m_bIsAnimation = false;
			UnityEngine.Object.Destroy(gameObject);
			// Drops y back to 0 so the plane returns to the play plane after the clip's vertical
			// motion.
			base.transform.position = new Vector3(base.transform.position.x, 0f, base.transform.position.z);
		}
	}

	private void SpawnWaitTagEffect()
	{
		GameObject gameObject = Global.PrefabMgr.EnemySpawn(Global.PrefabMgr.preloader.warningEffect.transform);
		if (gameObject != null)
		{
			// The warning effect has no timed destroy; it stays parented to the plane and goes
			// when the plane goes.
			gameObject.transform.parent = base.transform;
			gameObject.transform.position = base.transform.position;
		}
	}

	private void SpawnDamageEffect()
	{
		if (!(Global.PrefabMgr.preloader.playerHit == null))
		{
			GameObject gameObject = Global.PrefabMgr.EnemySpawn(Global.PrefabMgr.preloader.playerHit.transform);
			if (gameObject != null)
			{
				gameObject.transform.parent = base.gameObject.transform;
				gameObject.transform.position = base.transform.position;
				// The hit effect follows the plane and is removed after 1 s.
				UnityEngine.Object.Destroy(gameObject, 1f);
			}
		}
	}
}
