/*
 * Wraps PlayerPrefs with typed getters and setters. Every setter writes to disk at once through
 * Save, and every getter returns the caller's default when the key is absent. Booleans are stored
 * as the integers 0 and 1.
 */
using UnityEngine;

using System;

public class DataSerializeMgr
{
    public static void Save() { PlayerPrefs.Save(); }
    /// <summary>
    /// Unlike the setters, this does not call Save, so the removal is persisted only by a later
    /// save.
    /// </summary>
    public static void DeleteKey( string strKey)
    {
        PlayerPrefs.DeleteKey( strKey);
    }

    public static bool HasKey( string strKey)
    {
        return PlayerPrefs.HasKey( strKey);
    }
    //------------------------------
    public static void SetString( string strKey, string data)
    {
        PlayerPrefs.SetString( strKey, data);
        Save();
    }
    public static string GetString( string strKey, string defaultValue=((string)"") )
    {
        if (PlayerPrefs.HasKey( strKey)) {
            return PlayerPrefs.GetString( strKey, defaultValue);
        }
        return defaultValue;
    }
    //------------------------------
    public static void SetInt( string strKey, int data)
    {
        PlayerPrefs.SetInt( strKey, data);
        Save();
    }
    public static int GetInt( string strKey, int defaultValue=0)
    {
        if (PlayerPrefs.HasKey( strKey)) {
            return PlayerPrefs.GetInt( strKey, defaultValue);
        }
        return defaultValue;
    }
    //------------------------------
    public static void SetFloat( string strKey, float data)
    {
        PlayerPrefs.SetFloat( strKey, data);
        Save();
    }
    public static float GetFloat( string strKey, float defaultValue=0f)
    {
        if (PlayerPrefs.HasKey( strKey)) {
            return PlayerPrefs.GetFloat( strKey, defaultValue);
        }
        return defaultValue;
    }
    //------------------------------
    public static void SetBool( string strKey, bool data)
    {
        PlayerPrefs.SetInt( strKey, Convert.ToInt32(data));
        Save();
    }
    public static bool GetBool( string strKey, bool defaultValue=false)
    {
        if (PlayerPrefs.HasKey( strKey)) {
            // Any nonzero stored integer reads back as true; for example, a stored 2 gives true.
            return Convert.ToBoolean(PlayerPrefs.GetInt( strKey, Convert.ToInt32(defaultValue)));
        }
        return defaultValue;
    }
}
