/*
 * Keeps one value of ProtectedType in several heap copies so that tampering with any of them can
 * be detected. Set writes the value into Secure and Cloned, stamps Time with Unity's fixed time,
 * and stores in Original the result of the shared m_Encryption over Secure's bytes keyed by Time's
 * bytes. It then stores in Parity the set-bit count of Original. Scan cross-checks the copies, and
 * Get, Set and GetSafty run it until IsHacked is raised. Nothing in this class clears IsHacked
 * again.
 */
using System;

using System.Linq;


using System.Diagnostics;

using System.Security.Cryptography;

using U = UnityEngine;

/// <summary>
/// The static m_Encryption is shared by every instance with the same four type arguments.
/// </summary>
internal class SafeValue<ValueType, ProtectedType, HeapValueType, EncryptionType>
    where ValueType : struct
    where ProtectedType : struct
    where HeapValueType : HeapValue<ProtectedType>, new()
    where EncryptionType : EncryptionAlgorithm<ProtectedType>, new()
{
    public HeapValueType                Cloned      = new HeapValueType();
    public HeapValueType                Original    = new HeapValueType();
    public HeapValueType                Secure      = new HeapValueType();

    public HeapValueByte                Parity      = new HeapValueByte();
    public HeapValueFloat               Time        = new HeapValueFloat();

    public static EncryptionType        m_Encryption = new EncryptionType();

    private bool                        m_IsHacked  = false;

    public SafeValue()
    {
        Set(default(ProtectedType));
        bool varScan = Scan();
    }

    public virtual void Set(ProtectedType Value)
    {
        // The scan runs before the old copies are overwritten, so tampering with the previous
        // value is caught rather than erased.
        if (IsHacked == false) IsHacked = IsHacked || Scan();

        // Time must be written before Original, because Original is encrypted with Time's bytes
        // and EqualEncryption decrypts with those same bytes.
        Time.Value = U.Time.fixedTime;
        Secure.Value = Value;
        Cloned.Value = Value;
        Original.bytes = m_Encryption.Encryption(Secure.bytes, Time.bytes);
        // Parity is taken from the freshly written Original, matching what EqualParity recomputes.
        Parity.Value = m_Encryption.NumberOfSetBits(Original.bytes);
    }

    public virtual ProtectedType Get()
    {
        if (IsHacked == false) IsHacked = IsHacked || Scan();

        if (IsHacked)
        {
            U.Debug.LogError("Hacked");
        }
        // The stored value is returned even when the flag is set; only GetSafty substitutes the
        // default value.
        return Secure.Value;
    }

    public bool IsHacked
    {
        get { return m_IsHacked; }
        set { m_IsHacked = value; }
    }

    /// <summary>
    /// Returns true (tampered) at the first failed check; the direct equality test comes first.
    /// </summary>
    public bool Scan()
    {
        if (false == EqualCloned()) return true;
        if (false == EqualEncryption()) return true;
        if (false == EqualParity()) return true;
        return false;
    }

    public bool EqualCloned()
    {
        if (false == Cloned.Value.Equals(Secure.Value)) return false;
        return true;
    }

    public bool EqualEncryption()
    {
        // Decrypting Original with the stored time bytes must reproduce Cloned's bytes exactly.
        if (false == Cloned.bytes.SequenceEqual(m_Encryption.Decryption(Original.bytes, Time.bytes)))
            return false;

        return true;
    }
    public bool EqualParity()
    {
        if (Parity.Value != SafeValue<ValueType, ProtectedType, HeapValueType, EncryptionType>.m_Encryption.NumberOfSetBits(Original.bytes))
            return false;
        return true;
    }

    public ProtectedType GetSafty()
    {
        // The assignment inside the condition updates and tests the flag in one step, and
        // short-circuiting skips Scan once the flag is already set.
        if (IsHacked = IsHacked || Scan ())
        {
            return default(ProtectedType);
        }
        else
        {
            return Secure.Value;
        }
    }
}
