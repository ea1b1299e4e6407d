/*
 * Gives Lua, through tolua, two factory functions for typed .NET containers. NewList returns an
 * empty List<T>, and NewArray a default-filled T[] of a given size, with T chosen by name from a
 * fixed set. Register must run on the LuaState before scripts call MyLuaInter.NewList or
 * MyLuaInter.NewArray.
 */
using System;
using System.Collections.Generic;
using LuaInterface;

using UObject = UnityEngine.Object;
using UnityEngine;

public class MyLuaInter
{
    private static Dictionary<string, int> types = null;
    private static Dictionary<string, int> arrayTypes = null;

    // 特殊类型注解，用于导出到lua
    public static void Register( LuaState L )
    {
        // The class is registered with System.Object as its base, and the two functions are bound
        // by name between BeginClass and EndClass.
        L.BeginClass( typeof( MyLuaInter ), typeof( System.Object ) );
        L.RegFunction( "NewList", NewList );
        L.RegFunction( "NewArray", NewArray );
        L.EndClass();
    }

    /// <summary>
    /// The attribute marks the static method as a native callback, which AOT builds such as IL2CPP
    /// need before Lua can call it.
    /// </summary>
    [MonoPInvokeCallback( typeof( LuaCSFunction ) )]
    static int NewList( IntPtr L )
    {
        try
        {
            // Exactly one string argument is required; a wrong count or type throws, and the catch
            // turns that into a Lua error.
            ToLua.CheckArgsCount( L, 1 );
            string typeName = ToLua.CheckString( L, 1 );

            switch( typeName )
            {
                case "byte": ToLua.Push( L, new List<Byte>() ); break;
                case "short": ToLua.Push( L, new List<short>() ); break;
                case "ushort": ToLua.Push(L, new List<ushort>()); break;
                case "int": ToLua.Push(L, new List<int>()); break;
                case "uint": ToLua.Push(L, new List<uint>()); break;
                case "long": ToLua.Push(L, new List<long>()); break;
                case "ulong": ToLua.Push(L, new List<ulong>()); break;
                case "float": ToLua.Push(L, new List<float>()); break;
                case "double": ToLua.Push(L, new List<double>()); break;
                case "string": ToLua.Push(L, new List<string>()); break;
                case "GameObject": ToLua.Push(L, new List<GameObject>()); break;
                case "AudioClip": ToLua.Push(L, new List<AudioClip>()); break;
            }

            // The return value is the count of results pushed onto the Lua stack.
            return 1;
        }
        catch( Exception e )
        {
            // toluaL_exception converts the .NET exception into a Lua error instead of letting it
            // cross into native code.
            return LuaDLL.toluaL_exception( L, e );
        }
    }

    [MonoPInvokeCallback( typeof( LuaCSFunction ) )]
    static int NewArray( IntPtr L )
    {
        try
        {
            ToLua.CheckArgsCount( L, 2 );
            string typeName = ToLua.CheckString( L, 1 );
            // The Lua number is truncated to int, so 3.9 yields 3; a negative size throws when the
            // array is allocated and comes back to Lua as an error.
            int arraySize = (int)LuaDLL.luaL_checknumber( L, 2 );

            switch( typeName )
            {
                case "byte": ToLua.Push( L, new Byte[arraySize] ); break;
                case "short": ToLua.Push( L, new short[arraySize] ); break;
                case "ushort": ToLua.Push(L, new ushort[arraySize]); break;
                case "int": ToLua.Push(L, new int[arraySize]); break;
                case "uint": ToLua.Push(L, new uint[arraySize]); break;
                case "long": ToLua.Push(L, new long[arraySize]); break;
                case "ulong": ToLua.Push(L, new ulong[arraySize]); break;
                case "float": ToLua.Push(L, new float[arraySize]); break;
                case "double": ToLua.Push(L, new double[arraySize]); break;
                case "string": ToLua.Push(L, new string[arraySize]); break;
                case "GameObject": ToLua.Push(L, new GameObject[arraySize]); break;
                case "AudioClip": ToLua.Push(L, new AudioClip[arraySize]); break;
            }

            return 1;
        }
        catch( Exception e )
        {
            return LuaDLL.toluaL_exception( L, e );
        }
    }
}
