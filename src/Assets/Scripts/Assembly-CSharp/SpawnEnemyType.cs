/*
 * Computes where each of up to five members of an enemy squadron is placed, with one method per
 * formation shape. Each method copies a base position, then overwrites or offsets its x and z by
 * member index 0–4 so the five results form a row, diamond, diagonal, letter shape or cluster.
 * Indices outside 0–4 get no index-specific change. Most methods first pin z to the appear
 * position's z, so depth offsets are measured from there. Left/Right branches keep the base z and
 * spread members along x instead. All spacing derives from the single formationGap field, and
 * because Vector3 is a struct the caller's vectors are never modified.
 */
using UnityEngine;

public class SpawnEnemyType
{
    /// <summary>
    /// Base spacing unit. Depth (z) steps use it directly. Sideways steps in Left/Right branches
    /// use formationGap + 60, which is 150 with this value, so a five-wide row gets x offsets -300,
    /// -150, 0, +150, +300.
    /// </summary>
    int formationGap = 90;

    public SpawnEnemyType()
    {
    }

    /// <summary>
    /// Lays five members in a straight row. For Left/Right only x changes: member i goes to
    /// ApperPosition.x + (i - 2) * 150, and z stays at the base spawn z. Any other pattern only
    /// moves z to the appear depth and applies nothing per index, so every member gets the same
    /// position.
    /// </summary>
    public Vector3 SetSpawnHorizontal(Vector3 ApperPosition, Vector3 SpawnPostion, int SpawnIndex, SPAWNPOSITION_PATTERN SpawnPositionPattern)
    {
        Vector3 position = SpawnPostion;
        switch (SpawnPositionPattern)
        {
            default:
                position.z = ApperPosition.z;
                break;
            case SPAWNPOSITION_PATTERN.Left:
            case SPAWNPOSITION_PATTERN.Right:
                switch (SpawnIndex)
                {
                    case 0:
                        position.x = ApperPosition.x - (formationGap + 60) * 2;
                        break;
                    case 1:
                        position.x = ApperPosition.x - (formationGap + 60);
                        break;
                    case 2:
                        position.x = ApperPosition.x;
                        break;
                    case 3:
                        position.x = ApperPosition.x + (formationGap + 60);
                        break;
                    case 4:
                        position.x = ApperPosition.x + (formationGap + 60) * 2;
                        break;
                    // Indices outside 0–4 keep the spawn x.
                    default:
                        break;
                }
                break;
        }
        return position;
    }

    /// <summary>
    /// Builds a diamond. For patterns other than Left/Right, members 0–4 ignore SpawnPostion's x
    /// and y and take them from table slots: slot 3 for member 0, slot 4 for members 1–3 (z at
    /// appear, -90, +90) and slot 5 for member 4. The table therefore needs slots 3–5 filled. For
    /// Left/Right, members 0 and 4 sit 150 either side of ApperPosition.x and the middle three
    /// share ApperPosition.x.
    /// </summary>
    public Vector3 SetSpawnDiamond(Transform[] SpawnPosition, Vector3 ApperPosition, Vector3 SpawnPostion, int SpawnIndex, SPAWNPOSITION_PATTERN SpawnPositionPattern)
    {
        Vector3 position = SpawnPostion;
        switch (SpawnPositionPattern)
        {
            default:
                {
                    // This z only survives for indices outside 0–4, since every listed case
                    // replaces the whole vector and sets z again.
                    position.z = ApperPosition.z;
                    switch (SpawnIndex)
                    {
                        case 0:
                            position = SpawnPosition[3].position;
                            position.z = ApperPosition.z;
                            break;
                        case 1:
                            position = SpawnPosition[4].position;
                            position.z = ApperPosition.z;
                            break;
                        case 2:
                            position = SpawnPosition[4].position;
                            position.z = ApperPosition.z - formationGap;
                            break;
                        case 3:
                            position = SpawnPosition[4].position;
                            position.z = ApperPosition.z + formationGap;
                            break;
                        case 4:
                            position = SpawnPosition[5].position;
                            position.z = ApperPosition.z;
                            break;
                        default:
                            break;
                    }
                    break;
                }
            case SPAWNPOSITION_PATTERN.Left:
            case SPAWNPOSITION_PATTERN.Right:
                switch (SpawnIndex)
                {
                    case 0:
                        position.x = ApperPosition.x - (formationGap + 60);
                        break;
                    case 1:
                        position.x = ApperPosition.x;
                        break;
                    case 2:
                        position.x = ApperPosition.x;
                        // Unlike the default branch, these z offsets are measured from the base
                        // spawn z, not the appear z.
                        position.z = position.z - formationGap;
                        break;
                    case 3:
                        position.x = ApperPosition.x;
                        position.z = position.z + formationGap;
                        break;
                    case 4:
                        position.x = ApperPosition.x + (formationGap + 60);
                        break;
                    default:
                        break;
                }
                break;
        }

        return position;
    }

    /// <summary>
    /// Diagonal in depth: member i is placed at ApperPosition.z - 90 * i, so member 0 is at the
    /// appear depth and member 4 is 360 lower in z. x is left at the spawn x for every member.
    /// </summary>
    public Vector3 SetSpawnRDiagonal(Vector3 ApperPosition, Vector3 SpawnPostion, int SpawnIndex)
    {
        Vector3 position = SpawnPostion;
        position.z = ApperPosition.z;
        switch (SpawnIndex)
        {
            case 0:
                break;
            case 1:
                position.z = position.z - formationGap * 1;
                break;
            case 2:
                position.z = position.z - formationGap * 2;
                break;
            case 3:
                position.z = position.z - formationGap * 3;
                break;
            case 4:
                position.z = position.z - formationGap * 4;
                break;
            default:
                break;
        }

        return position;
    }

    /// <summary>
    /// Reverse ordering of SetSpawnRDiagonal: member i sits at ApperPosition.z - 90 * (4 - i), so
    /// member 4 is at the appear depth and member 0 is lowest at -360.
    /// </summary>
    public Vector3 SetSpawnLDiagonal(Vector3 ApperPosition, Vector3 SpawnPostion, int SpawnIndex)
    {
        Vector3 position = SpawnPostion;
        position.z = ApperPosition.z;
        switch (SpawnIndex)
        {
            case 0:
                position.z = position.z - formationGap * 4;
                break;
            case 1:
                position.z = position.z - formationGap * 3;
                break;
            case 2:
                position.z = position.z - formationGap * 2;
                break;
            case 3:
                position.z = position.z - formationGap * 1;
                break;
            case 4:
                break;
            default:
                break;
        }

        return position;
    }

    /// <summary>
    /// U shape in z only: members 0 and 4 stay at the appear depth and members 1–3 drop 90. For
    /// example, an appear z of 500 gives 500, 410, 410, 410, 500. x comes unchanged from
    /// SpawnPostion.
    /// </summary>
    public Vector3 SetSpawnShapeU(Vector3 ApperPosition, Vector3 SpawnPostion, int SpawnIndex)
    {
        Vector3 position = SpawnPostion;
        position.z = ApperPosition.z;
        switch (SpawnIndex)
        {
            case 0:
                break;
            case 1:
                position.z = position.z - formationGap;
                break;
            case 2:
                position.z = position.z - formationGap;
                break;
            case 3:
                position.z = position.z - formationGap;
                break;
            case 4:
                break;
            default:
                break;
        }

        return position;
    }

    /// <summary>
    /// Inverse of the U: only the end members 0 and 4 drop 90 in z, while members 1–3 stay at the
    /// appear depth.
    /// </summary>
    public Vector3 SetSpawnShapeDome(Vector3 ApperPosition, Vector3 SpawnPostion, int SpawnIndex)
    {
        Vector3 position = SpawnPostion;
        position.z = ApperPosition.z;
        switch (SpawnIndex)
        {
            case 0:
                position.z = position.z - formationGap;
                break;
            case 1:
                break;
            case 2:
                break;
            case 3:
                break;
            case 4:
                position.z = position.z - formationGap;
                break;
            default:
                break;
        }

        return position;
    }

    /// <summary>
    /// W shape: members 1 and 3 drop 90 in z, and 0, 2 and 4 stay level. The default branch applies
    /// only this dip pattern at the appear depth. The Left/Right branch also spreads members across
    /// x in 150 steps around ApperPosition.x and measures the dips from the base spawn z.
    /// </summary>
    public Vector3 SetSpawnShapeW(Vector3 ApperPosition, Vector3 SpawnPostion, int SpawnIndex, SPAWNPOSITION_PATTERN SpawnPositionPattern)
    {
        Vector3 position = SpawnPostion;
        switch (SpawnPositionPattern)
        {
            default:
                position.z = ApperPosition.z;
                switch (SpawnIndex)
                {
                    case 0:
                        break;
                    case 1:
                        position.z = position.z - formationGap;
                        break;
                    case 2:
                        break;
                    case 3:
                        position.z = position.z - formationGap;
                        break;
                    case 4:
                        break;
                    default:
                        break;
                }
                break;
            case SPAWNPOSITION_PATTERN.Left:
            case SPAWNPOSITION_PATTERN.Right:
                switch (SpawnIndex)
                {
                    case 0:
                        position.x = ApperPosition.x - (formationGap + 60) * 2;
                        break;
                    case 1:
                        position.x = ApperPosition.x - (formationGap + 60);
                        position.z = position.z - formationGap;
                        break;
                    case 2:
                        position.x = ApperPosition.x;
                        break;
                    case 3:
                        position.x = ApperPosition.x + (formationGap + 60);
                        position.z = position.z - formationGap;
                        break;
                    case 4:
                        position.x = ApperPosition.x + (formationGap + 60) * 2;
                        break;
                    default:
                        break;
                }
                break;
        }
        return position;
    }

    /// <summary>
    /// M shape, the complement of SetSpawnShapeW: members 0, 2 and 4 drop 90 while 1 and 3 stay
    /// level. It uses the same default-versus-Left/Right split of z reference and x spread.
    /// </summary>
    public Vector3 SetSpawnShapeM(Vector3 ApperPosition, Vector3 SpawnPostion, int SpawnIndex, SPAWNPOSITION_PATTERN SpawnPositionPattern)
    {
        Vector3 position = SpawnPostion;
        switch (SpawnPositionPattern)
        {
            default:
                position.z = ApperPosition.z;
                switch (SpawnIndex)
                {
                    case 0:
                        position.z = position.z - formationGap;
                        break;
                    case 1:
                        break;
                    case 2:
                        position.z = position.z - formationGap;
                        break;
                    case 3:
                        break;
                    case 4:
                        position.z = position.z - formationGap;
                        break;
                    default:
                        break;
                }
                break;
            case SPAWNPOSITION_PATTERN.Left:
            case SPAWNPOSITION_PATTERN.Right:
                switch (SpawnIndex)
                {
                    case 0:
                        position.x = ApperPosition.x - (formationGap + 60) * 2;
                        position.z = position.z - formationGap;
                        break;
                    case 1:
                        position.x = ApperPosition.x - (formationGap + 60);
                        break;
                    case 2:
                        position.x = ApperPosition.x;
                        position.z = position.z - formationGap;
                        break;
                    case 3:
                        position.x = ApperPosition.x + (formationGap + 60);
                        break;
                    case 4:
                        position.x = ApperPosition.x + (formationGap + 60) * 2;
                        position.z = position.z - formationGap;
                        break;
                    default:
                        break;
                }
                break;
        }

        return position;
    }

    /// <summary>
    /// V in depth: offsets 0, -90, -180, -90, 0 from the appear z for members 0–4, so member 2 is
    /// the lowest point.
    /// </summary>
    public Vector3 SetSpawnShapeV(Vector3 ApperPosition, Vector3 SpawnPostion, int SpawnIndex)
    {
        Vector3 position = SpawnPostion;
        position.z = ApperPosition.z;
        switch (SpawnIndex)
        {
            case 0:
                break;
            case 1:
                position.z = position.z - formationGap;
                break;
            case 2:
                position.z = position.z - formationGap * 2;
                break;
            case 3:
                position.z = position.z - formationGap;
                break;
            case 4:
                break;
            default:
                break;
        }

        return position;
    }

    /// <summary>
    /// Inverted V: offsets -180, -90, 0, -90, -180 from the appear z, so member 2 is highest.
    /// </summary>
    public Vector3 SetSpawnShapeA(Vector3 ApperPosition, Vector3 SpawnPostion, int SpawnIndex)
    {
        Vector3 position = SpawnPostion;
        position.z = ApperPosition.z;
        switch (SpawnIndex)
        {
            case 0:
                position.z = position.z - formationGap * 2;
                break;
            case 1:
                position.z = position.z - formationGap;
                break;
            case 2:
                break;
            case 3:
                position.z = position.z - formationGap;
                break;
            case 4:
                position.z = position.z - formationGap * 2;
                break;
            default:
                break;
        }

        return position;
    }

    /// <summary>
    /// Five-member cluster. In the default branch, x offsets are relative to SpawnPostion.x (+180,
    /// +90, 0, -90, -180), and members 0, 2 and 4 sit 180 below the appear z; an appear z of 600
    /// gives 420, 600, 420, 600, 420. In the Left/Right branch, x is relative to ApperPosition.x in
    /// half steps of 150 / 2 = 75, and members 1 and 3 rise 90 above the spawn z.
    /// </summary>
    public Vector3 SetSpawnGroupM(Vector3 ApperPosition, Vector3 SpawnPostion, int SpawnIndex, SPAWNPOSITION_PATTERN SpawnPositionPattern)
    {
        Vector3 position = SpawnPostion;
        switch (SpawnPositionPattern)
        {
            default:
                position.z = ApperPosition.z;
                switch (SpawnIndex)
                {
                    case 0:
                        position.x = position.x + formationGap * 2;
                        position.z = ApperPosition.z - formationGap * 2;
                        break;
                    case 1:
                        position.x = position.x + formationGap;
                        break;
                    case 2:
                        position.z = ApperPosition.z - formationGap * 2;
                        break;
                    case 3:
                        position.x = position.x - formationGap;
                        break;
                    case 4:
                        position.x = position.x - formationGap * 2;
                        position.z = ApperPosition.z - formationGap * 2;
                        break;
                    default:
                        break;
                }
                break;
            case SPAWNPOSITION_PATTERN.Left:
            case SPAWNPOSITION_PATTERN.Right:
                switch (SpawnIndex)
                {
                    case 0:
                        position.x = ApperPosition.x - (formationGap + 60);
                        break;
                    case 1:
                        position.x = ApperPosition.x - (formationGap + 60) / 2;
                        position.z = position.z + formationGap;
                        break;
                    case 2:
                        position.x = ApperPosition.x;
                        break;
                    case 3:
                        position.x = ApperPosition.x + (formationGap + 60) / 2;
                        position.z = position.z + formationGap;
                        break;
                    case 4:
                        position.x = ApperPosition.x + (formationGap + 60);
                        break;
                    default:
                        break;
                }
                break;
        }

        return position;
    }

    /// <summary>
    /// Second cluster. In the default branch, members 0 and 4 sit 270 either side of the spawn x
    /// and 180 below the appear z. Members 1 and 3 sit only 45 either side (90 / 2 in integer math)
    /// at the appear depth, and member 2 stays on the spawn x. In the Left/Right branch, x runs
    /// +75, +150, 0, -150, -75 from ApperPosition.x, and the half-step members 0 and 4 drop 90
    /// below the spawn z.
    /// </summary>
    public Vector3 SetSpawnGroupW(Vector3 ApperPosition, Vector3 SpawnPostion, int SpawnIndex, SPAWNPOSITION_PATTERN SpawnPositionPattern)
    {
        Vector3 position = SpawnPostion;
        switch (SpawnPositionPattern)
        {
            default:
                position.z = ApperPosition.z;
                switch (SpawnIndex)
                {
                    case 0:
                        position.z = ApperPosition.z - formationGap * 2;
                        position.x = position.x + formationGap * 3;
                        break;
                    case 1:
                        position.x = position.x + formationGap / 2;
                        break;
                    case 2:
                        break;
                    case 3:
                        position.x = position.x - formationGap / 2;
                        break;
                    case 4:
                        position.z = ApperPosition.z - formationGap * 2;
                        position.x = position.x - formationGap * 3;
                        break;
                    default:
                        break;
                }
                break;

            case SPAWNPOSITION_PATTERN.Left:
            case SPAWNPOSITION_PATTERN.Right:
                switch (SpawnIndex)
                {
                    case 0:
                        position.x = ApperPosition.x + (formationGap + 60) / 2;
                        position.z = position.z - formationGap;
                        break;
                    case 1:
                        position.x = ApperPosition.x + (formationGap + 60);
                        break;
                    case 2:
                        position.x = ApperPosition.x;
                        break;
                    case 3:
                        position.x = ApperPosition.x - (formationGap + 60);
                        break;
                    case 4:
                        position.x = ApperPosition.x - (formationGap + 60) / 2;
                        position.z = position.z - formationGap;
                        break;
                    default:
                        break;
                }
                break;
        }

        return position;
    }

    /// <summary>
    /// Takes x from the disappear position, forces y to 0 and keeps the spawn depth. For example,
    /// spawn (10, 5, 800) with disappear x 300 yields (300, 0, 800).
    /// </summary>
    public Vector3 SetSpawnDisrupter(Vector3 SpawnPosition, Vector3 DisAppearPosition)
    {
        Vector3 position = new Vector3(DisAppearPosition.x, 0.0f, SpawnPosition.z);
        return position;
    }

    /// <summary>
    /// The Top pattern keeps the spawn x and takes the appear z. Every other pattern gives exactly
    /// what the two-argument overload gives. y is 0 either way.
    /// </summary>
    public Vector3 SetSpawnDisrupter(Vector3 SpawnPosition, Vector3 AppearPosition, Vector3 DisAppearPosition, SPAWNPOSITION_PATTERN SpawnPattern)
    {
        if (SpawnPattern == SPAWNPOSITION_PATTERN.Top)
        {
            Vector3 position = new Vector3(SpawnPosition.x, 0.0f, AppearPosition.z);
            return position;
        }
        Vector3 position1 = new Vector3(DisAppearPosition.x, 0.0f, SpawnPosition.z);
        return position1;
    }

    /// <summary>
    /// Returns the spawn position unchanged. Vector3 is a value type, so the result is a copy.
    /// </summary>
    public Vector3 SetSpawnBrokenPlane(Vector3 SpawnPosition)
    {
        Vector3 position = SpawnPosition;
        return position;
    }

    /// <summary>
    /// Same pass-through as SetSpawnBrokenPlane.
    /// </summary>
    public Vector3 SetDronSpawn(Vector3 SpawnPosition)
    {
        Vector3 position = SpawnPosition;
        return position;
    }
}
