/*
 * Interface pairing a struct value with a byte array, both readable and writable.
 */
using UnityEngine;

interface HeapValue<ValueType> where ValueType : struct
{
    ValueType Value { get; set; }
    byte[] bytes { get; set; }
}
