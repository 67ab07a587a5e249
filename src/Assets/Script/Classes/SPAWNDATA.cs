/*
 * Struct of spawn settings; its two array fields stay null until assigned.
 */
using UnityEngine;

public struct SpawnEnemyData
{
	public int id;
    public int type;
    public int spawnCount;
	public int[] spawnType;
	public int[] throwingItem;
	public int throwingPattern;
	public int speedType;
    public int encounter;
}
