/*
 * Four sizes in rising order, from Small = 0 to Huge = 3.
 */
using UnityEngine;

public enum LootZemType
{
    Small,
    Medium,
    Large,
    Huge
}
