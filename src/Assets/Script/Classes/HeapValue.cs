using UnityEngine;

interface HeapValue<ValueType> where ValueType : struct
{
    ValueType key { get; set; }
    byte[] value { get; set; }
}
