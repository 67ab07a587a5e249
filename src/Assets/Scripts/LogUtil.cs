/*
 * Writes a message to the Unity console only when running inside the Windows or macOS editor.
 */
using UnityEngine;

public class LogUtil 
{
    [System.Obsolete("더 이상 사용되지 않습니다. Debug.Log를 사용하세요")]
    public static void Print(string log)
    {
        if (Application.platform == RuntimePlatform.WindowsEditor
            || Application.platform == RuntimePlatform.OSXEditor)
        {
            Debug.Log(log);
        }
    }
}
