/*
 * Holds a serializable byte array; its IsSafe check passes only when the array is non-null and
 * non-empty.
 */
using UnityEngine;
using System;

[Serializable]
public class QDataByteArray{

	public byte[] m_data;

    public void SetData(byte[] data) { m_data = data; }
    public byte[] GetData() { return m_data; }

    public bool IsSafe() 
    {
        if (m_data == null) return false;
        if (m_data.Length == 0) return false;

        return true;
    }

    
}
