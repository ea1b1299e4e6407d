/// <summary>
/// Exposes DataParseLua to Lua scripts as a class with a zero-argument constructor and four static
/// conversion functions. Register adds the bindings to a LuaState, and each callback reads its
/// arguments from the Lua stack, checks their count and types, and calls the matching DataParseLua
/// method. It then pushes one result and returns 1, the count of values handed back to Lua. Any
/// exception thrown inside a callback is caught and raised as a Lua error instead of escaping into
/// native code.
/// </summary>
public class DataParseLuaWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// The RegFunction calls attach to the class opened here, so they must stay between
		// BeginClass and EndClass; the base type object gives the class no inherited Lua members.
		L.BeginClass(typeof(DataParseLua), typeof(object));
		L.RegFunction("StructToBytes", StructToBytes);
		L.RegFunction("BytesToStruct", BytesToStruct);
		L.RegFunction("BytesToStructList", BytesToStructList);
		L.RegFunction("GetLuaTableLength", GetLuaTableLength);
		L.RegFunction("New", _CreateDataParseLua);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateDataParseLua(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// Only a call with no arguments builds an instance; any other count, such as New(1),
			// falls through to luaL_throw and raises a Lua error.
			if (count == 0)
			{
				DataParseLua obj = new DataParseLua();
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}

			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: DataParseLua.New");
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int StructToBytes(System.IntPtr L)
	{
		try
		{
			// CheckArgsCount rejects any call that does not pass exactly one argument, and
			// CheckLuaTable then requires that argument to be a table.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LuaInterface.LuaTable o;
			o = LuaInterface.ToLua.CheckLuaTable(L, 1);
			System.Byte[] o0;
			o0 = DataParseLua.StructToBytes(o);
			LuaInterface.ToLua.Push(L, o0);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int BytesToStruct(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// The overload is picked by argument count alone, and counts other than 2 or 3 reach
			// luaL_throw.
			if (count == 2)
			{
				System.Byte[] arg0 = LuaInterface.ToLua.CheckByteBuffer(L, 1);
				LuaInterface.LuaTable arg1 = LuaInterface.ToLua.CheckLuaTable(L, 2);
				LuaInterface.LuaTable o = DataParseLua.BytesToStruct(arg0, arg1);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else if (count == 3)
			{
				System.Byte[] arg0 = LuaInterface.ToLua.CheckByteBuffer(L, 1);
				LuaInterface.LuaTable arg1 = LuaInterface.ToLua.CheckLuaTable(L, 2);
				// The Lua number is cast to int, which drops the fraction, so 4.7 arrives as 4.
				int arg2 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				LuaInterface.LuaTable o = DataParseLua.BytesToStruct(arg0, arg1, arg2);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}

			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: DataParseLua.BytesToStruct");
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int BytesToStructList(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				System.Byte[] arg0 = LuaInterface.ToLua.CheckByteBuffer(L, 1);
				LuaInterface.LuaTable arg1 = LuaInterface.ToLua.CheckLuaTable(L, 2);
				LuaInterface.LuaTable o = DataParseLua.BytesToStructList(arg0, arg1);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else if (count == 3)
			{
				System.Byte[] arg0 = LuaInterface.ToLua.CheckByteBuffer(L, 1);
				LuaInterface.LuaTable arg1 = LuaInterface.ToLua.CheckLuaTable(L, 2);
				// Unlike BytesToStruct, the optional third argument must be a Lua boolean, not a
				// number.
				bool arg2 = LuaInterface.LuaDLL.luaL_checkboolean(L, 3);
				LuaInterface.LuaTable o = DataParseLua.BytesToStructList(arg0, arg1, arg2);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}

			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: DataParseLua.BytesToStructList");
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetLuaTableLength(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LuaInterface.LuaTable o;
			o = LuaInterface.ToLua.CheckLuaTable(L, 1);
			int o0;
			o0 = DataParseLua.GetLuaTableLength(o);
			// The length goes back as a Lua integer instead of through ToLua.Push.
			LuaInterface.LuaDLL.lua_pushinteger(L, o0);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
