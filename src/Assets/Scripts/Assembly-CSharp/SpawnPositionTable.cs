/*
 * Keeps the scene's named spawn, appear, Bezier and disappear transforms in a fixed 50-slot table
 * and turns a squadron type, pattern and member index into world positions. InitSpawnPosition must
 * run first to fill the table from a parent transform's children. GetSpawnLocation then picks a
 * starting point from the table, and GetAppearPosition passes positions to SpawnEnemyType for each
 * squadron type's formation. The boxing type also reads and updates the shared Global.SpawnEnemy.P
 * array.
 */
using UnityEngine;

public class SpawnPositionTable
{
    /// <summary>
    /// Slot layout: 0–1 appear points, 2–6 SpawnTop1–5, 7–10 SpawnLeft1–4, 11–14 SpawnRight1–4,
    /// 15–17 Bezier max/min/center, 18–49 DisappearPos01–32.
    /// </summary>
    Transform[] spawnPoints;
    SpawnEnemyType spawnEnemyType;

	public SpawnPositionTable()
    {
        spawnEnemyType = new SpawnEnemyType();
    }

    public void InitSpawnPosition(Transform tf)
    {
        // Each call rebuilds the whole table. A child that is not found leaves its slot null.
        spawnPoints = new Transform[50];

        spawnPoints[0] = tf.FindChild("AppearPoint");
        spawnPoints[1] = tf.FindChild("AppearPointOnBoss");
        spawnPoints[15] = tf.FindChild("BezierMax");
        spawnPoints[16] = tf.FindChild("BezierMin");
        spawnPoints[17] = tf.FindChild("BezierCenter");

        for (int i = 18; i <= 49; i++)
        {
            // i - 17 maps slots 18–49 to two-digit names: i = 18 gives DisappearPos01 and i = 49
            // gives DisappearPos32.
            string s = string.Format("DisappearPos{0:00}", (i - 17));
            spawnPoints[i] = tf.FindChild(s);
        }

        spawnPoints[2] = tf.FindChild("SpawnTop1");
        spawnPoints[3] = tf.FindChild("SpawnTop2");
        spawnPoints[4] = tf.FindChild("SpawnTop3");
        spawnPoints[5] = tf.FindChild("SpawnTop4");
        spawnPoints[6] = tf.FindChild("SpawnTop5");
        spawnPoints[7] = tf.FindChild("SpawnLeft1");
        spawnPoints[8] = tf.FindChild("SpawnLeft2");
        spawnPoints[11] = tf.FindChild("SpawnRight1");
        spawnPoints[12] = tf.FindChild("SpawnRight2");
        spawnPoints[9] = tf.FindChild("SpawnLeft3");
        spawnPoints[10] = tf.FindChild("SpawnLeft4");
        spawnPoints[13] = tf.FindChild("SpawnRight3");
        spawnPoints[14] = tf.FindChild("SpawnRight4");
    }

    public Vector3 GetSpawnPosition(int Index)
    {
        // Index must be within 0–49 with its slot filled. The value is the transform's current
        // world position, so a moved point yields the new position.
        return spawnPoints[Index].position;
    }

    public Vector3 GetSpawnLocation(SPAWNPOSITION_PATTERN Pattern, SQUADRON_TYPE squadronType, int Index)
    {
        if (squadronType == SQUADRON_TYPE.eBoxing)
        {
            // Claims the first of the five slots marked 1 by setting it to 2, and spawns at the
            // matching top point (slot 2 + i), so repeated calls hand out successive top points.
            // When no slot is marked 1, control falls through to the pattern rules below.
            for (int i = 0; i < 5; ++i)
            {
                if (Global.SpawnEnemy.P[i] == 1)
                {
                    Global.SpawnEnemy.P[i] = 2;
                    return GetSpawnPosition(2 + i);
                }
            }
        }

        switch (Pattern)
        {
            case SPAWNPOSITION_PATTERN.Left:
                // Random.Range with int arguments excludes the upper bound, so this picks slot 7,
                // 8 or 9 (SpawnLeft1–3) and never SpawnLeft4. The right case likewise picks 11–13.
                return GetSpawnPosition(Random.Range(7, 10));
            case SPAWNPOSITION_PATTERN.Right:
                return GetSpawnPosition(Random.Range(11, 14));
            case SPAWNPOSITION_PATTERN.TopWide:
            case SPAWNPOSITION_PATTERN.TopNarrow:
            case SPAWNPOSITION_PATTERN.TopCenter:
                // Top patterns also start from side points: members 0–2 use slot 8 or 9, and later
                // members use 12 or 13.
                if (Index < 3) return GetSpawnPosition(Random.Range(8, 10));
                else return GetSpawnPosition(Random.Range(12, 14));
        }
        // Any other pattern uses the top point for the member index: Index 0 gives slot 2
        // (SpawnTop1) and Index 4 gives slot 6.
        return GetSpawnPosition(2 + Index);

    }

    /// <summary>
    /// Dispatches on squadron type to the matching SpawnEnemyType method and returns its result.
    /// Only the diamond type also receives the slot table. eBoxing returns SpawnPos as is, and any
    /// type not listed returns AppearPosition.
    /// </summary>
    public Vector3 GetAppearPosition(SQUADRON_TYPE SpawnType, Vector3 AppearPosition, Vector3 SpawnPos, int SpawnIndex, Vector3 DisAppearPosition, SPAWNPOSITION_PATTERN SpawnPositionPattern)
    {
        SQUADRON_TYPE sQUADRON_TYPE = SpawnType;
        switch (sQUADRON_TYPE)
        {
            case SQUADRON_TYPE.eOrned:
            {
                Vector3 position = spawnEnemyType.SetSpawnHorizontal(AppearPosition, SpawnPos, SpawnIndex, SpawnPositionPattern);
                return position;
            }
            case SQUADRON_TYPE.eGoffity:
            {
                Vector3 position1 = spawnEnemyType.SetSpawnDiamond(spawnPoints, AppearPosition, SpawnPos, SpawnIndex, SpawnPositionPattern);
                return position1;
            }
            case SQUADRON_TYPE.eEngel:
            {
                Vector3 position2 = spawnEnemyType.SetSpawnRDiagonal(AppearPosition, SpawnPos, SpawnIndex);
                return position2;
            }
            case SQUADRON_TYPE.eForlorn:
            {
                Vector3 position3 = spawnEnemyType.SetSpawnLDiagonal(AppearPosition, SpawnPos, SpawnIndex);
                return position3;
            }
            case SQUADRON_TYPE.eAlpine:
            {
                Vector3 position4 = spawnEnemyType.SetSpawnShapeU(AppearPosition, SpawnPos, SpawnIndex);
                return position4;
            }
            case SQUADRON_TYPE.eTundra:
            {
                Vector3 position5 = spawnEnemyType.SetSpawnShapeDome(AppearPosition, SpawnPos, SpawnIndex);
                return position5;
            }
            case SQUADRON_TYPE.eDeltablue:
            {
                Vector3 position6 = spawnEnemyType.SetSpawnShapeW(AppearPosition, SpawnPos, SpawnIndex, SpawnPositionPattern);
                return position6;
            }
            case SQUADRON_TYPE.eTwilight:
            {
                Vector3 position7 = spawnEnemyType.SetSpawnShapeM(AppearPosition, SpawnPos, SpawnIndex, SpawnPositionPattern);
                return position7;
            }
            case SQUADRON_TYPE.eCenturia:
            {
                Vector3 position8 = spawnEnemyType.SetSpawnShapeV(AppearPosition, SpawnPos, SpawnIndex);
                return position8;
            }
            case SQUADRON_TYPE.eHorizont:
            {
                Vector3 position9 = spawnEnemyType.SetSpawnShapeA(AppearPosition, SpawnPos, SpawnIndex);
                return position9;
            }
            case SQUADRON_TYPE.eMarini:
            {
                Vector3 position10 = spawnEnemyType.SetSpawnGroupM(AppearPosition, SpawnPos, SpawnIndex, SpawnPositionPattern);
                return position10;
            }
            case SQUADRON_TYPE.eLyla:
            {
                Vector3 position11 = spawnEnemyType.SetSpawnGroupW(AppearPosition, SpawnPos, SpawnIndex, SpawnPositionPattern);
                return position11;
            }
            case SQUADRON_TYPE.eBoxing:
                return SpawnPos;
            case SQUADRON_TYPE.eBrokenPlane:
            {
                Vector3 position12 = spawnEnemyType.SetSpawnBrokenPlane(SpawnPos);
                return position12;
            }
            case SQUADRON_TYPE.eDron:
            {
                Vector3 position13 = spawnEnemyType.SetDronSpawn(SpawnPos);
                return position13;
            }
            case SQUADRON_TYPE.eQuincy:
            {
                Vector3 position14 = spawnEnemyType.SetSpawnDisrupter(SpawnPos, DisAppearPosition);
                return position14;
            }
            case SQUADRON_TYPE.eClarett:
            {
                Vector3 position15 = spawnEnemyType.SetSpawnDisrupter(SpawnPos, DisAppearPosition);
                return position15;
            }
            case SQUADRON_TYPE.eSorrel:
            {
                Vector3 position16 = spawnEnemyType.SetSpawnDisrupter(SpawnPos, DisAppearPosition);
                return position16;
            }
            case SQUADRON_TYPE.eMalevolent:
            {
                // These two types pass AppearPosition where the others pass SpawnPos, so their z
                // comes from the appear point rather than the spawn point.
                Vector3 position17 = spawnEnemyType.SetSpawnDisrupter(AppearPosition, DisAppearPosition);
                return position17;
            }
            case SQUADRON_TYPE.eKeystone:
            {
                Vector3 position18 = spawnEnemyType.SetSpawnDisrupter(AppearPosition, DisAppearPosition);
                return position18;
            }
            case SQUADRON_TYPE.eKurt:
            {
                Vector3 position19 = spawnEnemyType.SetSpawnDisrupter(SpawnPos, AppearPosition, DisAppearPosition, SpawnPositionPattern);
                return position19;
            }
            case SQUADRON_TYPE.eLeben:
            {
                Vector3 position20 = spawnEnemyType.SetSpawnDisrupter(SpawnPos, AppearPosition, DisAppearPosition, SpawnPositionPattern);
                return position20;
            }
        }
        return AppearPosition;
    }
}
