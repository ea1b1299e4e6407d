/*
 * Attribute carrying one integer, used in these structs to state the packed length of a byte-array
 * field, and readable or writable through Value.
 */
using UnityEngine;
using System;

/// <summary>
/// 描述变量封包长度
/// </summary>
public class MyTypeAttribute : Attribute
{
    protected int MyValue;
    public MyTypeAttribute(int v)
    {
        this.MyValue = v;
    }
    public int Value
    {
        get
        {
            return this.MyValue;
        }
        set
        {
            this.MyValue = value;
        }
    }
}
