/*
 * Enums, flags and delegates that give names to the numeric codes and callback shapes of the Lua C
 * API used by this binding layer.
 */
using System;

namespace LuaInterface
{
	public enum EventOp
	{
		None,
		Add,
		Sub
	}

	/// <summary>
	/// Matches the shape of a Lua C function: it receives the state pointer and returns how many
	/// results it pushed.
	/// </summary>
	public delegate int LuaCSFunction(IntPtr luaState);

	public static class ToLuaFlags
	{
		public const int INDEX_ERROR = 1;

		public const int USE_INT64 = 2;
	}

	public enum LuaGCOptions
	{
		LUA_GCSTOP,
		LUA_GCRESTART,
		LUA_GCCOLLECT,
		LUA_GCCOUNT,
		LUA_GCCOUNTB,
		LUA_GCSTEP,
		LUA_GCSETPAUSE,
		LUA_GCSETSTEPMUL
	}

	public enum LuaHookFlag
	{
		LUA_HOOKCALL,
		LUA_HOOKRET,
		LUA_HOOKLINE,
		LUA_HOOKCOUNT,
		LUA_HOOKTAILRET
	}

	public delegate void LuaHookFunc(IntPtr L, ref Lua_Debug ar);

	/// <summary>
	/// These are bit-flag values, and LUA_MASKRET is implicitly 2, so call plus line is 1 | 4 = 5.
	/// </summary>
	public enum LuaMask
	{
		LUA_MASKCALL = 1,
		LUA_MASKRET,
		LUA_MASKLINE = 4,
		LUA_MASKCOUNT = 8
	}

	public enum LuaThreadStatus
	{
		LUA_YIELD = 1,
		LUA_ERRRUN,
		LUA_ERRSYNTAX,
		LUA_ERRMEM,
		LUA_ERRERR
	}

	public enum LuaTypes
	{
		LUA_TNONE = -1,
		LUA_TNIL,
		LUA_TBOOLEAN,
		LUA_TLIGHTUSERDATA,
		LUA_TNUMBER,
		LUA_TSTRING,
		LUA_TTABLE,
		LUA_TFUNCTION,
		LUA_TUSERDATA,
		LUA_TTHREAD
	}
}
