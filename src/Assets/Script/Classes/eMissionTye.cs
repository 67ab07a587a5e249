/*
 * Mission kinds with set values: OneDay = 0, Season = 1 and Main = 2.
 */
using UnityEngine;


public enum eMissionType
{
    OneDay = 0,
    Season = 1,
    Main = 2,
}
