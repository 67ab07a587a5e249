/*
 * Scales scores, enemy and boss health and enemy fire by a per-stage leveling row, and maps boss
 * data to stage numbers. Two pieces of state are shared: allClearStageIndex, and
 * currentStageLeveling, the row loaded for that index or for the player's hell-mode level.
 * SetAllClearStageIndex and AddAllClearStageIndex clamp the index to the active table and then
 * reload the row. Every scaling method that uses currentStageLeveling reads the row chosen by the
 * last of those calls, and the constructor performs the first load.
 */
using UnityEngine;

public class SpawnStageLeveling
{
    int allClearStageIndex;
    QDataStageLeveling currentStageLeveling;

	public SpawnStageLeveling()
    {
        // allClearStageIndex is still 0 here, so construction starts at index 0, or 1 when
        // i_ModeLevel is 1, and loads the matching row.
        SetAllClearStageIndex(allClearStageIndex);
    }

    public int GetAllClearStageIndex()
    {
        return allClearStageIndex;
    }

    /// <summary>
    /// Finds which 20-stage block the boss's adjusted stage falls in, using the row for
    /// originStageLevel when one is found. The loop yields ceil(level / 20) with a minimum of 1: 45
    /// gives 3 and 40 gives 2. The block is returned only if it equals allClearStageIndex or the
    /// boss's unadjusted stage is a multiple of 20. Otherwise, and when no boss data exists,
    /// allClearStageIndex is returned.
    /// </summary>
    public int GetSaveStageforBossIndex(int index, int originStageLevel)
    {
        int stageidx = 1;
        int maxindex = 20;

        int stageLevel = 0;
        QDataBossApper d = Global.GameData.FindBossAppearData(index);

        QDataStageLeveling stageLeveling = GaldeVioDataMgr.Get.FindStageLeveling(originStageLevel);

        if (d != null)
        {
            stageLevel = d.Stage;

            if (stageLeveling != null)
            {
                stageLevel = d.Stage + stageLeveling.LevelAddValue;
            }

            do
            {
                stageLevel -= maxindex;

                if (stageLevel > 0)
                {
                    stageidx++;
                }
            } while (stageLevel > 0);

            if (GetAllClearStageIndex() == stageidx)
                return stageidx;
            if (d.Stage % maxindex == 0)
                return stageidx;
            return GetAllClearStageIndex();
        }

        return GetAllClearStageIndex();
    }

    /// <summary>
    /// Same block calculation, but the offset always comes from currentStageLeveling instead of a
    /// looked-up row.
    /// </summary>
    public int GetSaveStageforBossIndex(int index)
    {
        int stageidx = 1;
        int maxindex = 20;

        int stageLevel = 0;
        QDataBossApper d = Global.GameData.FindBossAppearData(index);

        if (d != null)
        {
            stageLevel = d.Stage;
            stageLevel = d.Stage + currentStageLeveling.LevelAddValue;

            do
            {
                stageLevel -= maxindex;

                if (stageLevel > 0)
                {
                    stageidx++;
                }
            } while (stageLevel > 0);

            if (GetAllClearStageIndex() == stageidx)
                return stageidx;
            if (d.Stage % maxindex == 0)
                return stageidx;
            return GetAllClearStageIndex();
        }

        return GetAllClearStageIndex();
    }

    public int GetCurrentStage(int stage)
    {
        // Adds the current row's offset: stage 5 with LevelAddValue 40 becomes 45.
        return (currentStageLeveling.LevelAddValue + stage);
    }

    public int GetUpdateWarpStage(int stage)
    {
        int maxindex = 20;

        // A multiple of 20, including 0, uses the offset of the row one below allClearStageIndex
        // when that row exists. Every other stage, or a missing row, uses the current row.
        if (stage % maxindex == 0)
        {
            QDataStageLeveling stageLeveling = GaldeVioDataMgr.Get.FindStageLeveling(allClearStageIndex - 1);

            if (stageLeveling != null)
            {
                return (stageLeveling.LevelAddValue + stage);
            }
        }

        return (currentStageLeveling.LevelAddValue + stage);
    }

    public int GetStageforWarpData(int bossindex, int stagelevel)
    {
        QDataBossApper d = Global.GameData.FindBossAppearData(bossindex);
        QDataStageLeveling stageLeveling = GaldeVioDataMgr.Get.FindStageLeveling(stagelevel);
        if (d != null)
        {
            if (stageLeveling != null)
            {
                return (d.Stage + stageLeveling.LevelAddValue);
            }
        }

        // Falls back to 1 when either the boss data or the leveling row is missing.
        return (1);
    }

    public void SetAllClearStageIndex(int idx)
    {
        // Index 0 is raised to 1 only when i_ModeLevel is 1; other mode levels keep 0.
        if (idx == 0)
        {
            if (SetupDataInfo.Get.i_ModeLevel == 1)
            {
                idx = 1;
            }
        }

        allClearStageIndex = idx;
        // The clamp runs before the reload so the row lookup uses an index within the table.
        CheckMaxStageLevel();
        SetStageLevelingData();
    }

    public void AddAllClearStageIndex()
    {
        allClearStageIndex++;
        CheckMaxStageLevel();
        SetStageLevelingData();
        // Only advancing the index applies the bomb penalty; SetAllClearStageIndex does not.
        AddLevelingMaxBP();
    }

    //최대 스테이지 설정
    public void CheckMaxStageLevel()
    {
        DataTableType dataTable;

        if (SetupDataInfo.Get.i_ModeLevel == (int)MODE_LEVEL_TYPE.HELL)
        {
            dataTable = GaldeVioDataMgr.Get.GetDataTable(GAME_DATA_TYPE.eHellStageLeveling);
        }
        else
        {
            dataTable = GaldeVioDataMgr.Get.GetDataTable(GAME_DATA_TYPE.eStageLeveling);
        }

        // The cap is Count - 1: with 30 rows, an index of 35 becomes 29.
        int maxStageCount = dataTable.Count;
        if (allClearStageIndex >= maxStageCount)
        {
            allClearStageIndex = maxStageCount - 1;
        }
    }

    public void SetStageLevelingData()
    {
        currentStageLeveling = GetStageLevelingData();
    }

    public QDataStageLeveling GetStageLevelingData()
    {
        // In HELL mode the row follows the player's hell-mode level and ignores
        // allClearStageIndex.
        MODE_LEVEL_TYPE modeLevelType = (MODE_LEVEL_TYPE)SetupDataInfo.Get.i_ModeLevel;

        switch (modeLevelType)
        {
            case MODE_LEVEL_TYPE.HELL:
                return GaldeVioDataMgr.Get.FindStageLeveling(Global.Player.HellModeCurrentLevel);
        }

        return GaldeVioDataMgr.Get.FindStageLeveling(allClearStageIndex);
    }

    public int AddLevelingScore(int score)
    {
        // Integer math truncates the percentage: score 250 at rate 10 adds 25, so the result is
        // 275 plus PlayerScore_Add.
        int rate = (score * currentStageLeveling.PlayerScore_Rate) / 100;
        return ((score + rate) + currentStageLeveling.PlayerScore_Add);
    }

    public int AddEnemyLevelingHp(int EnemyHp)
    {
        // Dividing before multiplying drops the last two digits: HP 150 at rate 20 adds 1 * 20 =
        // 20, and any HP below 100 gets no rate bonus, only EnemyHP_Add.
        int rate = (EnemyHp / 100) * currentStageLeveling.EnemyHP_Rate;
        return ((EnemyHp + rate) + currentStageLeveling.EnemyHP_Add);
    }

    public int AddBossLevelingHp(int BossHp)
    {
        // The rate is a percentage applied in float and truncated: 1000 HP at rate 15 adds 150
        // before BossHP_Add.
        return (BossHp + (int)(BossHp * (currentStageLeveling.BossHP_Rate * 0.01f)) + currentStageLeveling.BossHP_Add);
    }

    public int AddBossLevelingHPforEditMode(int BossHp, int stagelevel)
    {
        // Stage levels below 2, or a level with no row, leave HP unscaled.
        if (stagelevel < 2) return (BossHp);
        QDataStageLeveling stageLeveling = GaldeVioDataMgr.Get.FindStageLeveling(stagelevel);
        if (stageLeveling == null) return (BossHp);

        return (BossHp + (int)(BossHp * (stageLeveling.BossHP_Rate * 0.01f)) + stageLeveling.BossHP_Add);
    }

    public int AddBossPartsLevelingHp(int BossPartsHp)
    {
        return ((BossPartsHp + (int)(BossPartsHp * (currentStageLeveling.BossPartsHP_Rate * 0.01f))) + currentStageLeveling.BossPartsHP_Add);
    }

    public int AddBossPartsDestructLevelingDamage(int BossPartsDestructDamage)
    {
        // Uses the parts HP rate but only half the parts HP add, with integer halving, so an add
        // of 7 contributes 3.
        return ((BossPartsDestructDamage + (int)(BossPartsDestructDamage * (currentStageLeveling.BossPartsHP_Rate * 0.01f))) + (currentStageLeveling.BossPartsHP_Add / 2));
    }

    public int AddBossPartsLevelingHpforEditMode(int BossPartsHp, int stagelevel)
    {
        if (stagelevel < 2) return (BossPartsHp);
        QDataStageLeveling stageLeveling = GaldeVioDataMgr.Get.FindStageLeveling(stagelevel);
        if (stageLeveling == null) return (BossPartsHp);

        return (BossPartsHp + (int)(BossPartsHp * (stageLeveling.BossPartsHP_Rate * 0.01f)) + stageLeveling.BossPartsHP_Add);
    }

    public void AddLevelingMaxBP()
    {
        // Expects an object tagged Player to exist. The penalty is applied only if that object
        // carries a PlayerBombInfo.
        PlayerBombInfo playerBombInfo = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerBombInfo>();
        if (playerBombInfo != null)
        {
            playerBombInfo.AddBpPenalty();
        }
    }

    public QDataEnemyAbility AddLevelingMissile(QDataEnemyAbility data)
    {
        // Only these three fields are set on the new object, and the input is left untouched.
        // Start and cooldown shrink by a flat and a percentage amount: AttackStart 2.0 with add
        // 0.2 and rate 10 becomes 1.6.
        QDataEnemyAbility newdata = new QDataEnemyAbility();
        newdata.AttackStart = data.AttackStart - currentStageLeveling.EnemyShotStart_Add - (data.AttackStart * currentStageLeveling.EnemyShotStart_Rate * 0.01f);
        newdata.AttackCool = data.AttackCool - currentStageLeveling.EnemyShotCool_Add - (data.AttackCool * currentStageLeveling.EnemyShotCool_Rate * 0.01f);
        newdata.ShotSpeed = data.ShotSpeed + currentStageLeveling.EnemyShotSpeed_Add + (data.ShotSpeed * currentStageLeveling.EnemyShotSpeed_Rate * 0.01f);

        //적 무기 스피드 파츠에 영향을 받을경우
        if (Global.Player.GameInfo != null)
        {
            if (Global.Player.GameInfo.InGamePartsInfo != null)
            {
                // Applied after leveling: a parts value of 25 turns a shot speed of 12 into 9.
                newdata.ShotSpeed = newdata.ShotSpeed - (newdata.ShotSpeed * (Global.Player.GameInfo.InGamePartsInfo.EnemyBulletSpeed * 0.01f));
            }
        }
        return newdata;
    }

    public float AddLevelingBonusCore(int core)
    {
        // Returns only the bonus, not core plus bonus: 50 core at rate 20 gives 10 plus
        // PlayerCore_Add.
        float rate = core * (currentStageLeveling.PlayerCore_Rate * 0.01f);
        return (rate + currentStageLeveling.PlayerCore_Add);
    }
}
