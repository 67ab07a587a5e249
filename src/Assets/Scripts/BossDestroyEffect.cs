/*
 * Plays a boss's death sequence from start to despawn. ShowEffect schedules each indexed particle
 * effect by method name and turns every enemy bullet into a reward item. It decides from the
 * spawner whether this is the last boss, then schedules DestroyBoss, the hunting effect and the
 * bonus UI. DestroyBoss gives out rewards, drops and scales the body, and arms the rotation and
 * drift fields that Update applies each frame. It then schedules ClearEffect and DespawnBoss.
 * DespawnBoss reads destroy_all_boss, which ShowEffect set, to notify the spawner and update boss
 * counts or the Hell-mode clear panel.
 */
using UnityEngine;
using System.Collections.Generic;
using Protocols;

public class BossDestroyEffect : MonoBehaviour {
    
    public float DestroyTime = 2f;
    public Vector3 ScaleValue = new Vector3(0.5f, 0.5f, 0.5f);
    public float ScaleTime = 3f;
    public Vector3 StartRotation = new Vector3(0f, 0f, 0f);
    public float RotateTime = 3f;
    public float FadingTime = 0.1f;
    public Vector3 EndVelocity = new Vector3(0f, 0f, 0f);
    public float EndVelocityTime = 10f;
    /// <summary>
    /// EffectTimes, Effects and EffectObjs are matched by index. A missing time means no delay, and
    /// a missing or null EffectObjs entry places the effect at this object's own transform.
    /// </summary>
    public List<float> EffectTimes;
    public List<GameObject> Effects;
    public List<GameObject> EffectObjs;
    PlayerBehavior playerDataInfo;

    /// <summary>
    /// Set only on the Hell-mode path of DestroyBoss. Update then tumbles the body every frame,
    /// whether or not isReadyDisappear is set.
    /// </summary>
    private bool reverse = false;
	
	public GameObject bossBody;
	private BossAttackBehavior BossScript;

    public bool ApocalypseMode = false;
	/// <summary>
	/// Gates the rotation and drift in Update. Only the non-Hell path of DestroyBoss sets it, and
	/// ShowEffect clears it.
	/// </summary>
	private bool isReadyDisappear = false;
    public Color FadeInColor;
    public float FadeInTime;
    public GameObject ClearEffectPrefab;
    BossSpawner spawner;
    public float ClearDelayTime = 3;
    /// <summary>
    /// Defaults to true when no spawner is found. ShowEffect overwrites it from the spawner, and
    /// DespawnBoss reads it later to choose whether to broadcast BossDisappeared.
    /// </summary>
    private bool destroy_all_boss = true;
	
	// ------------------------------------------
	// Initialize
	// ------------------------------------------
	
	void Start() {
		GameObject playerObj = GameObject.FindWithTag("Player");
		if( null != playerObj ) {
			playerDataInfo = playerObj.GetComponent<PlayerBehavior>();
		}
		if( null != bossBody ) {
			BossScript = bossBody.GetComponent<BossAttackBehavior>();
		}
        GameObject spawnerObj = GameObject.Find("BossSpawner");
        if (spawnerObj != null)
            spawner = spawnerObj.GetComponent<BossSpawner>();
	}
	public void ShowEffect() {
        isReadyDisappear = false;
        float max_show_time = 0;
        // Each effect is invoked by the name "OnEffect" plus its index, so index 3 with
        // EffectTimes[3] = 1.5 calls OnEffect3 after 1.5 s. Wrappers exist only for indexes 0 to
        // 10, and null Effects entries are skipped.
        for (int i = 0; i < Effects.Count; i++)
        {
            float time = GetEffectTime(i);
            if (null == Effects[i])
                continue;
            string func = "OnEffect";
            func += i.ToString();
            Invoke(func, time);
            if (time > max_show_time)
                max_show_time = time;
        }
        // DestroyBoss is timed by DestroyTime alone, independent of the effect delays.
        Invoke("DestroyBoss", DestroyTime);
        // If Start found no player, the lookup is retried here before bullets and enemies are
        // cleared.
        if (null != playerDataInfo)
        {
            ClearBullet();
            playerDataInfo.ClearEnemy();
        }
        else
        {
            GameObject obj = GameObject.FindWithTag("Player");
            if (null != obj)
            {
                playerDataInfo = obj.GetComponent<PlayerBehavior>();
            }
            if (null != playerDataInfo)
            {
                ClearBullet();
                playerDataInfo.ClearEnemy();
            }
        }

        if (spawner != null)
            destroy_all_boss = spawner.is_destroy_all_boss();

        // In Hell mode only a body that passes IsHellModeBoss marks the last boss. In other modes
        // any BossAttackBehavior with m_IsBoss does.
        if (destroy_all_boss == true)
        {
            if (BossScript != null)
            {
                if (BossScript.m_IsBoss == true)
                {
                    if (SetupDataInfo.Get.i_ModeLevel == (int)MODE_LEVEL_TYPE.Hell)
                    {
                        if (Global.Util.IsHellModeBoss(bossBody))
                        {
                            Global.isLastBoss = true;
                        }
                    }
                    else
                        Global.isLastBoss = true;
                }

            }
            // In Hell mode only the Hell-mode boss gets the hunting effect, and ShowUI is never
            // scheduled. Other modes get the hunting effect at 1 s and the bonus UI at 2 s.
            if (SetupDataInfo.Get.i_ModeLevel == (int)MODE_LEVEL_TYPE.Hell)
            {
                if (Global.Util.IsHellModeBoss(bossBody))
                {
                    Invoke("ShowHuntingEffect", 1);
                }
            }
            else
            {
                Invoke("ShowHuntingEffect", 1);
                Invoke("ShowUI", 2);
            }
            
        }
	}
    public void ClearBullet()
    { 
        GameObject[] bullets = GameObject.FindGameObjectsWithTag("EnemyBullet");
        for (int i = 0; i < bullets.Length; ++i )
        {
            INGAME_ITEM_ID item_type = INGAME_ITEM_ID.REWARD_BULLET_FILL_20_1;
            // Random.Range with integer arguments returns 0 to 99. An m_drop_shieldPer of 30
            // therefore gives the second reward type 30% of the time.
            if( UnityEngine.Random.Range(0,100) < Global.Player.GameInfo.m_drop_shieldPer )
            {
                item_type = INGAME_ITEM_ID.REWARD_BULLET_FILL_20_2;
            }
            GameObject rewardItem = RewardInfo.CreateItem(bullets[i].transform.position, item_type);
            bullets[i].SendMessage("OnClearBullet", SendMessageOptions.DontRequireReceiver);
        }
    }
    /// <summary>
    /// These parameterless wrappers let Invoke reach OnEffect by name, since Invoke cannot pass an
    /// index.
    /// </summary>
    public void OnEffect0()
    {
        OnEffect(0);
    }
    public void OnEffect1()
    {
        OnEffect(1);
    }
    public void OnEffect2()
    {
        OnEffect(2);
    }
    public void OnEffect3()
    {
        OnEffect(3);
    }
    public void OnEffect4()
    {
        OnEffect(4);
    }
    public void OnEffect5()
    {
        OnEffect(5);
    }
    public void OnEffect6()
    {
        OnEffect(6);
    }
    public void OnEffect7()
    {
        OnEffect(7);
    }
    public void OnEffect8()
    {
        OnEffect(8);
    }
    public void OnEffect9()
    {
        OnEffect(9);
    }
    public void OnEffect10()
    {
        OnEffect(10);
    }
    public void DestroyBoss()
    {
        // Without bossBody nothing after this point runs, including the scheduling of ClearEffect
        // and DespawnBoss.
        if (null == bossBody)
            return;

        bossBody.SendMessage("MakeRewards", transform.position, SendMessageOptions.DontRequireReceiver);

        GameObject obj = QSoundMgr.instance.Play("Sound/Sound/BossDie_Obj");
        if (SetupDataInfo.Get.i_ModeLevel != (int)MODE_LEVEL_TYPE.Hell)
        {
            BackGroundControlMgr.Get.FadeIn();
        }
        if (null != BossScript)
            BossScript.HideBody(true);
        
        float dummy_height = 0;
        Vector3 newScale;
        // The Hell-mode check uses this object's parent, not bossBody. A Hell boss tumbles, scales
        // to 0.7 over four times ScaleTime, sinks an extra 200 and never sets isReadyDisappear.
        // Any other boss scales to ScaleValue unless its magnitude is exactly 1 or ScaleTime is
        // not positive.
        if (Global.Util.IsHellModeBoss(gameObject.transform.parent.gameObject))
        {
            reverse = true;
            newScale = new Vector3(0.7f, 0.7f, 0.7f);
            if (newScale.magnitude != 1 && ScaleTime > 0)
                iTween.ScaleTo(bossBody, newScale, ScaleTime * 4);

            dummy_height = -200;
        }
        else
        {
            isReadyDisappear = true;
            if (ScaleValue.magnitude != 1 && ScaleTime > 0)
                iTween.ScaleTo(bossBody, ScaleValue, ScaleTime);
        }
        
        Vector3 pos = bossBody.transform.position;
        // Height is set outright, not offset: y becomes -150, or -350 for a Hell boss.
        pos.y = -150f + dummy_height;
        bossBody.transform.position = pos;
        
        // Arms the rotation in Update. A zero StartRotation zeroes the timer, so no rotation runs.
        StartRotateTime = RotateTime;
        ResultRotate = StartRotation;

        if (StartRotation.magnitude == 0)
        {
            StartRotateTime = 0;
        }

        EndVelocityDelayTime = EndVelocityTime;
        // Outside Apocalypse mode the body drifts -700 along z in total. With EndVelocityTime 10
        // that is 70 units per second.
        if (!ApocalypseMode)
        {
            ResultDirection = new Vector3(0f, 0f, -700f);
        }
        else
        {
            ResultDirection = EndVelocity;
        }
        
        if (ResultDirection.magnitude == 0)
        {
            EndVelocityDelayTime = 0;
        }
       
        if (null != BossScript)
            BossScript.ChangeSmokeEffect();
        Invoke("ClearEffect", ClearDelayTime);

        // ClearEffect and DespawnBoss both fire after ClearDelayTime, but a true boss despawns one
        // second later. With the default of 3 that is 3 s and 4 s.
        if (null != BossScript)
        {
            if (BossScript.m_IsBoss)
            {
                Invoke("DespawnBoss", ClearDelayTime + 1);
            }
            else
                Invoke("DespawnBoss", ClearDelayTime);
        }
        else
            Invoke("DespawnBoss", ClearDelayTime);

        QBgmMgr.Get.PlayGameBGM();
    }
	public void ShowUI()
	{
		if (null != BossScript)
		{
			if (BossScript.m_IsBoss)
			{
				GameObject uiBonusObj = Global.Util.GetChild_AtMainGame("IngameStageBonus");
                if (uiBonusObj == null)
                    return;

                NGUITools.SetActive(uiBonusObj, true);

				uiBonusObj.BroadcastMessage("StartAnimation", SendMessageOptions.DontRequireReceiver);
                tk2dTextMesh bonusScore = uiBonusObj.GetComponentInChildren<tk2dTextMesh>();
                // The leveling system converts twice the boss score into the bonus. That bonus is
                // shown, added to the score and, less twice the recollection reward, added to
                // BossClearTempScore.
                int bonus = SpawnEnemyMgr.Instance._YSpawnStageLeveling.AddLevelingScore(BossScript.m_Score * 2);

                if (bonusScore != null)
                {
                    bonusScore.text = bonus.ToString();
                    bonusScore.Commit();
                }

                Global.Player.GameInfo.Score += bonus;
				
				RewardInfo rewardInfo = bossBody.GetComponent<RewardInfo>();
				if (null!=rewardInfo) 
				{
					Global.Player.GameInfo.BossClearTempScore+= bonus-(rewardInfo.RecollectionScoreReward*2);
				}
			}
		}
	}
	// 사냥 완료 이펙트
	public void ShowHuntingEffect()
	{
		if (null != BossScript)
		{
			if (BossScript.m_IsBoss)
			{
				if (null != Global.PrefabMgr.preloader.huntingcompleeeffObj)
				{
					GameObject effect = Global.PrefabMgr.EnemySpawn(Global.PrefabMgr.preloader.huntingcompleeeffObj.transform);
					// The effect is placed at the world origin and then at its parent's local
					// origin.
					effect.transform.position = Vector3.zero;
					effect.transform.localPosition = Vector3.zero;
				}
				GameObject sndObj = QSoundMgr.instance.Play( "Sound/Sound/HuntingComplete_Obj" );
			}
		}
	}
	public void ClearEffect() {
		if( null != ClearEffectPrefab ) {
			GameObject effect = Global.PrefabMgr.ParticleSpawn( ClearEffectPrefab.transform );
			if( null != effect ) {
				// Placed at bossBody's position when it fires, so it follows the drift applied by
				// Update.
				effect.transform.position = bossBody.transform.position;
			}
		}
	}

    public void DespawnBoss()
    {
        // For a true boss, Hell mode skips the destroy count and instead drives the all-clear
        // panel for the Hell-mode boss. Non-bosses, or bodies without BossAttackBehavior, only
        // clear isLastBoss and notify the spawner. Every path ends by sending DespawnSelf to the
        // body.
        if (null != BossScript && BossScript.m_IsBoss)
        {
            if (destroy_all_boss == true)
            {
                GameObject spawner = GameObject.FindGameObjectWithTag("BossSpawner");
                spawner.BroadcastMessage("BossDisappeared", SendMessageOptions.DontRequireReceiver);
            }

            if (SetupDataInfo.Get.i_ModeLevel != (int)MODE_LEVEL_TYPE.Hell)
            {
                if (null != playerDataInfo)
                {
                    // The count is incremented through a static call, but only once a player
                    // object has been found.
                    PlayerBehavior.IncreaseBossDestroyCount(destroy_all_boss);
                }
                else
                {
                    GameObject obj = GameObject.FindWithTag("Player");
                    if (null != obj)
                    {
                        playerDataInfo = obj.GetComponent<PlayerBehavior>();
                    }
                    if (null != playerDataInfo)
                    {
                        PlayerBehavior.IncreaseBossDestroyCount(destroy_all_boss);
                    }
                }
            }
            else
            {
                if (Global.Util.IsHellModeBoss(gameObject.transform.parent.gameObject))
                {
                    AllClearHandler allClearPanel = Global.Util.GetChild_AtMainGame("IngameAllClearPanel").GetComponent<AllClearHandler>();
                    if (allClearPanel != null)
                    {
                        allClearPanel.playingStageClearEffct = true;
                        allClearPanel.CheckClearForMode();
                    }
                }
            }
        }
        else
        {
            if (destroy_all_boss == true)
            {
                Global.isLastBoss = false;
                GameObject spawner = GameObject.FindGameObjectWithTag("BossSpawner");
                spawner.BroadcastMessage("BossDisappeared", SendMessageOptions.DontRequireReceiver);
            }
        }
        bossBody.SendMessage("DespawnSelf", SendMessageOptions.DontRequireReceiver);
    }
    void OnEffect(int index)
    {
        // Spawns Effects[index] at the matching EffectObjs transform, falling back to this
        // object's own transform.
        GameObject effect = Global.PrefabMgr.ParticleSpawn(Effects[index].transform);
        if (null != effect)
        {
            effect.transform.position = GetEffectPos(index);
            effect.transform.rotation = GetEffectRotation(index);
        }
    }
    float GetEffectTime(int index)
    {
        if (index >= EffectTimes.Count)
            return 0;
        return EffectTimes[index];
    }
    Vector3 GetEffectPos(int index)
    {
        if (index >= EffectObjs.Count || null == EffectObjs[index])
            return transform.position;
        return EffectObjs[index].transform.position;
    }
    Quaternion GetEffectRotation(int index)
    {
        if (index >= EffectObjs.Count || null == EffectObjs[index])
            return transform.rotation;
        return EffectObjs[index].transform.rotation;
    }
    
    /// <summary>
    /// These fields are written by DestroyBoss and consumed by Update.
    /// </summary>
    Vector3 ResultRotate = Vector3.zero;
    float StartRotateTime = 0;
    
    Vector3 ResultDirection = Vector3.zero;
    float EndVelocityDelayTime = 0;

    void Update() 
    {
        if (reverse)
        {
            // Euler angles per second: x turns +8 degrees and z turns -8 degrees, scaled by the
            // smoothed frame time.
            bossBody.transform.Rotate(new Vector3(1, 0, -1) * 8 * Time.smoothDeltaTime);
        }

        if (!isReadyDisappear)
            return;

        // Each frame turns by ResultRotate times dt over RotateTime, then grows ResultRotate by dt
        // times FadingTime, so the spin speeds up. With FadingTime 0.1 over 3 s it ends about 1.35
        // times faster.
        if (StartRotateTime > 0)
        {
            StartRotateTime -= Time.deltaTime;
            bossBody.transform.Rotate(new Vector3(ResultRotate.x * Time.deltaTime / RotateTime, ResultRotate.y * Time.deltaTime / RotateTime, ResultRotate.z * Time.deltaTime / RotateTime));
            ResultRotate += ResultRotate * Time.deltaTime * FadingTime;
        }

        // The timer starts equal to EndVelocityTime, and each frame moves dt over EndVelocityTime
        // of ResultDirection. The total displacement is therefore about ResultDirection.
        if (EndVelocityDelayTime > 0)
        {
            EndVelocityDelayTime -= Time.deltaTime;
            bossBody.transform.position += new Vector3(ResultDirection.x * Time.deltaTime / EndVelocityTime, ResultDirection.y * Time.deltaTime / EndVelocityTime, ResultDirection.z * Time.deltaTime / EndVelocityTime);
        }
	}
}
