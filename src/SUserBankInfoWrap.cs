/*
 * Exposes SUserBankInfo to Lua scripts through the ToLua binding layer. Register builds a Lua
 * class whose New entry creates an instance, and it maps nine fields to static getter and setter
 * callbacks. Each callback reads the target object from Lua stack slot 1, reads or writes one
 * field, and returns how many values it left on the stack. Int64 fields pass through the int64
 * push and check helpers, while Int32 fields pass through plain Lua numbers. Any exception inside
 * a callback is handed to toluaL_exception instead of propagating out of the callback.
 */
using System;
using LuaInterface;

public class SUserBankInfoWrap
{
	/// <summary>
	/// Must run while the LuaState is being set up, before scripts use SUserBankInfo. Every
	/// RegFunction and RegVar call between BeginClass and EndClass registers into the class opened
	/// by BeginClass, so all of them must stay inside that bracket.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(SUserBankInfo), typeof(System.Object), null);
		L.RegFunction("New", new LuaCSFunction(_CreateSUserBankInfo));
		// Printing an instance from Lua is handled by the shared ToLua.op_ToString callback rather
		// than one written in this class.
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// Each RegVar pairs a getter with a setter, so every one of the nine fields is both
		// readable and assignable from Lua.
		L.RegVar("iExperience", new LuaCSFunction(get_iExperience), new LuaCSFunction(set_iExperience));
		L.RegVar("iMoney", new LuaCSFunction(get_iMoney), new LuaCSFunction(set_iMoney));
		L.RegVar("iBank", new LuaCSFunction(get_iBank), new LuaCSFunction(set_iBank));
		L.RegVar("iTreasure", new LuaCSFunction(get_iTreasure), new LuaCSFunction(set_iTreasure));
		L.RegVar("iMatchTicket", new LuaCSFunction(get_iMatchTicket), new LuaCSFunction(set_iMatchTicket));
		L.RegVar("iExchangeBill", new LuaCSFunction(get_iExchangeBill), new LuaCSFunction(set_iExchangeBill));
		L.RegVar("iCardNum", new LuaCSFunction(get_iCardNum), new LuaCSFunction(set_iCardNum));
		L.RegVar("iVipLevel", new LuaCSFunction(get_iVipLevel), new LuaCSFunction(set_iVipLevel));
		L.RegVar("iVipExp", new LuaCSFunction(get_iVipExp), new LuaCSFunction(set_iVipExp));
		L.EndClass();
	}

	/// <summary>
	/// Backs SUserBankInfo.New, which takes no arguments. SUserBankInfo.New() sees a stack count of
	/// 0, pushes one new object and returns 1. SUserBankInfo.New(5) sees a count of 1 and raises
	/// the invalid-arguments Lua error instead.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateSUserBankInfo(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				SUserBankInfo obj = new SUserBankInfo();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: SUserBankInfo.New");
			}
		}
		catch(Exception e)
		{
			// An exception thrown by the constructor is turned into a Lua error here instead of
			// leaving the callback.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Getter pattern shared by all nine fields: slot 1 holds the receiver, the field value is
	/// pushed, and returning 1 tells Lua there is one result.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_iExperience(IntPtr L)
	{
		// Declared outside the try so the catch block can still pass whatever was read from slot 1
		// to the error helper, including null.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			// A nil receiver leaves o null, so the field read on the next line throws and lands in
			// the catch. A receiver of another type fails this cast and lands there too.
			SUserBankInfo obj = (SUserBankInfo)o;
			Int64 ret = obj.iExperience;
			// Uses the int64 helper that matches the Int64 field type, as the iMoney, iBank and
			// iVipExp getters also do.
			LuaDLL.tolua_pushint64(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			// The helper receives the exception, the receiver read from slot 1 and this
			// field-specific message together.
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index iExperience on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_iMoney(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBankInfo obj = (SUserBankInfo)o;
			Int64 ret = obj.iMoney;
			LuaDLL.tolua_pushint64(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index iMoney on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_iBank(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBankInfo obj = (SUserBankInfo)o;
			Int64 ret = obj.iBank;
			LuaDLL.tolua_pushint64(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index iBank on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_iTreasure(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBankInfo obj = (SUserBankInfo)o;
			Int32 ret = obj.iTreasure;
			// The Int32 fields iTreasure, iMatchTicket, iExchangeBill, iCardNum and iVipLevel are
			// pushed with lua_pushinteger instead of the int64 helper.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index iTreasure on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_iMatchTicket(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBankInfo obj = (SUserBankInfo)o;
			Int32 ret = obj.iMatchTicket;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index iMatchTicket on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_iExchangeBill(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBankInfo obj = (SUserBankInfo)o;
			Int32 ret = obj.iExchangeBill;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index iExchangeBill on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_iCardNum(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBankInfo obj = (SUserBankInfo)o;
			Int32 ret = obj.iCardNum;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index iCardNum on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_iVipLevel(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBankInfo obj = (SUserBankInfo)o;
			Int32 ret = obj.iVipLevel;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index iVipLevel on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_iVipExp(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBankInfo obj = (SUserBankInfo)o;
			Int64 ret = obj.iVipExp;
			LuaDLL.tolua_pushint64(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index iVipExp on a nil value");
		}
	}

	/// <summary>
	/// Setter pattern: slot 1 is the receiver and slot 2 the new value. Nothing is pushed, so it
	/// returns 0.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_iExperience(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBankInfo obj = (SUserBankInfo)o;
			// tolua_checkint64 checks slot 2 before the assignment runs, so a value it rejects
			// fails there and iExperience keeps its old value.
			Int64 arg0 = LuaDLL.tolua_checkint64(L, 2);
			obj.iExperience = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index iExperience on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_iMoney(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBankInfo obj = (SUserBankInfo)o;
			Int64 arg0 = LuaDLL.tolua_checkint64(L, 2);
			obj.iMoney = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index iMoney on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_iBank(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBankInfo obj = (SUserBankInfo)o;
			Int64 arg0 = LuaDLL.tolua_checkint64(L, 2);
			obj.iBank = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index iBank on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_iTreasure(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBankInfo obj = (SUserBankInfo)o;
			// luaL_checknumber yields a double that the int cast truncates toward zero: 3.9
			// becomes 3 and -3.9 becomes -3, so a fraction assigned from Lua is dropped. The other
			// four Int32 setters use the same conversion.
			Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.iTreasure = arg0;
			return 0;
		}
		catch(Exception e)
		{
			// Reuses the getter's message, so a failed assignment on a nil receiver reports the
			// same text as a failed read.
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index iTreasure on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_iMatchTicket(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBankInfo obj = (SUserBankInfo)o;
			Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.iMatchTicket = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index iMatchTicket on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_iExchangeBill(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBankInfo obj = (SUserBankInfo)o;
			Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.iExchangeBill = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index iExchangeBill on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_iCardNum(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBankInfo obj = (SUserBankInfo)o;
			Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.iCardNum = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index iCardNum on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_iVipLevel(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBankInfo obj = (SUserBankInfo)o;
			Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.iVipLevel = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index iVipLevel on a nil value");
		}
	}

	/// <summary>
	/// iVipExp is stored as Int64, unlike iVipLevel, so this setter uses the int64 check while the
	/// iVipLevel setter uses the numeric cast.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_iVipExp(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBankInfo obj = (SUserBankInfo)o;
			// A value that fails the int64 check stops the setter here, before iVipExp is
			// assigned.
			Int64 arg0 = LuaDLL.tolua_checkint64(L, 2);
			obj.iVipExp = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index iVipExp on a nil value");
		}
	}
}
