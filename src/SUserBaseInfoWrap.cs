/*
 * Exposes SUserBaseInfo to Lua scripts through ToLua. Register declares the class with
 * SUserBankInfo as its base type, then binds a zero-argument New constructor, a __tostring hook
 * and one getter and setter per field. Every accessor fetches the target object from Lua stack
 * slot 1 and casts it to SUserBaseInfo. A getter then pushes the field and returns 1; a setter
 * converts slot 2, stores it and returns 0. Each exception is caught and passed to
 * toluaL_exception with a message naming the field, so failures are reported back to Lua rather
 * than thrown out of the callback.
 */
using System;
using LuaInterface;

/// <summary>
/// Has only static members: Register plus the callbacks it binds, each taking the raw Lua state
/// pointer.
/// </summary>
public class SUserBaseInfoWrap
{
	/// <summary>
	/// BeginClass opens the SUserBaseInfo entry, and each RegFunction and RegVar call that follows
	/// attaches to it until EndClass closes it, so a new field has to be registered between those
	/// two calls. Register must run before Lua code can call New or read any field.
	/// </summary>
	public static void Register(LuaState L)
	{
		// The second argument gives SUserBankInfo as the base type of the class being registered.
		L.BeginClass(typeof(SUserBaseInfo), typeof(SUserBankInfo), null);
		// Lua code creates instances through SUserBaseInfo.New(), which is backed by
		// _CreateSUserBaseInfo below.
		L.RegFunction("New", _CreateSUserBaseInfo);
		// Lets tostring(obj) in Lua turn the object into text through ToLua.op_ToString rather
		// than the default userdata text.
		L.RegFunction("__tostring", ToLua.op_ToString);
		// Each RegVar makes the name readable and writable as obj.name from Lua; the binding goes
		// only by this string, so both delegates must be the accessors of the same field.
		L.RegVar("uiUserID", get_uiUserID, set_uiUserID);
		L.RegVar("uiAge", get_uiAge, set_uiAge);
		L.RegVar("bBoy", get_bBoy, set_bBoy);
		// dwBirthday, iPoint and tmAvoidWar are long fields whose accessors use tolua's int64 push
		// and check calls instead of plain doubles.
		L.RegVar("dwBirthday", get_dwBirthday, set_dwBirthday);
		L.RegVar("StarTag", get_StarTag, set_StarTag);
		L.RegVar("BornTag", get_BornTag, set_BornTag);
		L.RegVar("BloodTag", get_BloodTag, set_BloodTag);
		L.RegVar("iGameLevel", get_iGameLevel, set_iGameLevel);
		L.RegVar("iImageNO", get_iImageNO, set_iImageNO);
		L.RegVar("iPhotoFrame", get_iPhotoFrame, set_iPhotoFrame);
		L.RegVar("szLoginID", get_szLoginID, set_szLoginID);
		L.RegVar("szNickName", get_szNickName, set_szNickName);
		L.RegVar("szCountry", get_szCountry, set_szCountry);
		L.RegVar("szProvince", get_szProvince, set_szProvince);
		L.RegVar("szCity", get_szCity, set_szCity);
		L.RegVar("szGameSign", get_szGameSign, set_szGameSign);
		L.RegVar("szTitle", get_szTitle, set_szTitle);
		L.RegVar("iDeskNO", get_iDeskNO, set_iDeskNO);
		L.RegVar("iDeskStation", get_iDeskStation, set_iDeskStation);
		L.RegVar("iRoomID", get_iRoomID, set_iRoomID);
		L.RegVar("iUserState", get_iUserState, set_iUserState);
		L.RegVar("iFascination", get_iFascination, set_iFascination);
		L.RegVar("iMasterPower", get_iMasterPower, set_iMasterPower);
		L.RegVar("iWinCount", get_iWinCount, set_iWinCount);
		L.RegVar("iLostCount", get_iLostCount, set_iLostCount);
		L.RegVar("iDrawCount", get_iDrawCount, set_iDrawCount);
		L.RegVar("iPoint", get_iPoint, set_iPoint);
		L.RegVar("iShowLevel", get_iShowLevel, set_iShowLevel);
		L.RegVar("byNeedCertifyCellPhone", get_byNeedCertifyCellPhone, set_byNeedCertifyCellPhone);
		L.RegVar("nMedalID", get_nMedalID, set_nMedalID);
		// arrShowID and arrPerformaceInLevel are int arrays, passed out with ToLua.Push and read
		// in with CheckNumberArray<int>.
		L.RegVar("arrShowID", get_arrShowID, set_arrShowID);
		L.RegVar("iActiveVal", get_iActiveVal, set_iActiveVal);
		L.RegVar("iSunshineVal", get_iSunshineVal, set_iSunshineVal);
		L.RegVar("arrPerformaceInLevel", get_arrPerformaceInLevel, set_arrPerformaceInLevel);
		L.RegVar("szSignature", get_szSignature, set_szSignature);
		L.RegVar("tmAvoidWar", get_tmAvoidWar, set_tmAvoidWar);
		L.RegVar("iCutRoomID", get_iCutRoomID, set_iCutRoomID);
		L.RegVar("byCeritfiyFlag", get_byCeritfiyFlag, set_byCeritfiyFlag);
		L.RegVar("iUserCertifyMoney", get_iUserCertifyMoney, set_iUserCertifyMoney);
		L.RegVar("byIsYouke", get_byIsYouke, set_byIsYouke);
		L.RegVar("iCurUseCarLevel", get_iCurUseCarLevel, set_iCurUseCarLevel);
		L.RegVar("iTotalGiveMoney", get_iTotalGiveMoney, set_iTotalGiveMoney);
		L.RegVar("iUnlockGiveMoney", get_iUnlockGiveMoney, set_iUnlockGiveMoney);
		// Ends the SUserBaseInfo entry that BeginClass opened.
		L.EndClass();
	}

	/// <summary>
	/// Backs New. lua_gettop gives the number of arguments, and only a call with none builds an
	/// object. New() pushes one new SUserBaseInfo and returns 1 result, while New(5) has a count of
	/// 1 and goes to luaL_throw with the constructor message.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateSUserBaseInfo(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				SUserBaseInfo obj = new SUserBaseInfo();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: SUserBaseInfo.New");
			}
		}
		catch(Exception e)
		{
			// An exception from the constructor or the push is turned into a Lua error by
			// toluaL_exception instead of leaving the callback.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Getter pattern shared by every get_ method: slot 1 holds the object Lua indexed, ToObject
	/// fetches it, and the cast throws if it is another type. A nil in slot 1 leaves o null, so
	/// reading the field throws and the catch reports the nil-value message. One value is pushed,
	/// hence the return of 1.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_uiUserID(IntPtr L)
	{
		// Declared before the try so the catch can hand whatever was fetched, still null if slot 1
		// was nil or fetching failed, to toluaL_exception.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			int ret = obj.uiUserID;
			// uiUserID is an int on the C# side, so it goes out as a Lua integer, unlike the uint
			// fields that use lua_pushnumber.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index uiUserID on a nil value");
		}
	}

	/// <summary>
	/// uiAge is a uint pushed as a double through lua_pushnumber; a double holds the whole 0 to
	/// 4294967295 range exactly, so 4000000000 reaches Lua unchanged.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_uiAge(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			uint ret = obj.uiAge;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index uiAge on a nil value");
		}
	}

	/// <summary>
	/// The byte field reaches Lua as a plain number from 0 to 255.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_bBoy(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			byte ret = obj.bBoy;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index bBoy on a nil value");
		}
	}

	/// <summary>
	/// The long is pushed with tolua_pushint64 rather than as a double, so a value such as 2^53 +
	/// 1, which a double would round, keeps its exact value.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_dwBirthday(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			long ret = obj.dwBirthday;
			LuaDLL.tolua_pushint64(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index dwBirthday on a nil value");
		}
	}

	/// <summary>
	/// Reads the int field and pushes it with lua_pushinteger, with the same cast and nil handling
	/// as get_uiUserID.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_StarTag(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			int ret = obj.StarTag;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index StarTag on a nil value");
		}
	}

	/// <summary>
	/// Same int read-and-push as get_StarTag, for BornTag.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_BornTag(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			int ret = obj.BornTag;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index BornTag on a nil value");
		}
	}

	/// <summary>
	/// Same int read-and-push, for BloodTag.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_BloodTag(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			int ret = obj.BloodTag;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index BloodTag on a nil value");
		}
	}

	/// <summary>
	/// Pushes the int iGameLevel as a Lua integer.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_iGameLevel(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			int ret = obj.iGameLevel;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index iGameLevel on a nil value");
		}
	}

	/// <summary>
	/// iImageNO is a uint, so like uiAge it goes out through lua_pushnumber as a double.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_iImageNO(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			uint ret = obj.iImageNO;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index iImageNO on a nil value");
		}
	}

	/// <summary>
	/// Another uint field pushed as a double, for iPhotoFrame.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_iPhotoFrame(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			uint ret = obj.iPhotoFrame;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index iPhotoFrame on a nil value");
		}
	}

	/// <summary>
	/// String fields go out through lua_pushstring; this one reads szLoginID.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_szLoginID(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			string ret = obj.szLoginID;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index szLoginID on a nil value");
		}
	}

	/// <summary>
	/// Pushes szNickName with the same string path as get_szLoginID.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_szNickName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			string ret = obj.szNickName;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index szNickName on a nil value");
		}
	}

	/// <summary>
	/// Pushes szCountry as a Lua string.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_szCountry(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			string ret = obj.szCountry;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index szCountry on a nil value");
		}
	}

	/// <summary>
	/// Pushes szProvince as a Lua string.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_szProvince(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			string ret = obj.szProvince;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index szProvince on a nil value");
		}
	}

	/// <summary>
	/// Pushes szCity as a Lua string.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_szCity(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			string ret = obj.szCity;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index szCity on a nil value");
		}
	}

	/// <summary>
	/// Pushes szGameSign as a Lua string.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_szGameSign(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			string ret = obj.szGameSign;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index szGameSign on a nil value");
		}
	}

	/// <summary>
	/// Pushes szTitle as a Lua string.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_szTitle(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			string ret = obj.szTitle;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index szTitle on a nil value");
		}
	}

	/// <summary>
	/// Pushes the int iDeskNO as a Lua integer.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_iDeskNO(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			int ret = obj.iDeskNO;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index iDeskNO on a nil value");
		}
	}

	/// <summary>
	/// Pushes the int iDeskStation as a Lua integer.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_iDeskStation(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			int ret = obj.iDeskStation;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index iDeskStation on a nil value");
		}
	}

	/// <summary>
	/// Pushes the int iRoomID as a Lua integer.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_iRoomID(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			int ret = obj.iRoomID;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index iRoomID on a nil value");
		}
	}

	/// <summary>
	/// Pushes the int iUserState as a Lua integer.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_iUserState(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			int ret = obj.iUserState;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index iUserState on a nil value");
		}
	}

	/// <summary>
	/// Pushes the int iFascination as a Lua integer.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_iFascination(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			int ret = obj.iFascination;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index iFascination on a nil value");
		}
	}

	/// <summary>
	/// Pushes the int iMasterPower as a Lua integer.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_iMasterPower(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			int ret = obj.iMasterPower;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index iMasterPower on a nil value");
		}
	}

	/// <summary>
	/// Pushes the int iWinCount as a Lua integer.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_iWinCount(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			int ret = obj.iWinCount;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index iWinCount on a nil value");
		}
	}

	/// <summary>
	/// Pushes the int iLostCount as a Lua integer.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_iLostCount(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			int ret = obj.iLostCount;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index iLostCount on a nil value");
		}
	}

	/// <summary>
	/// Pushes the int iDrawCount as a Lua integer.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_iDrawCount(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			int ret = obj.iDrawCount;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index iDrawCount on a nil value");
		}
	}

	/// <summary>
	/// iPoint is a long and goes through tolua_pushint64, as dwBirthday does, keeping all 64 bits.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_iPoint(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			long ret = obj.iPoint;
			LuaDLL.tolua_pushint64(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index iPoint on a nil value");
		}
	}

	/// <summary>
	/// Pushes the int iShowLevel as a Lua integer.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_iShowLevel(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			int ret = obj.iShowLevel;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index iShowLevel on a nil value");
		}
	}

	/// <summary>
	/// Byte field pushed as a number from 0 to 255, like bBoy.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_byNeedCertifyCellPhone(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			byte ret = obj.byNeedCertifyCellPhone;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index byNeedCertifyCellPhone on a nil value");
		}
	}

	/// <summary>
	/// Pushes the int nMedalID as a Lua integer.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_nMedalID(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			int ret = obj.nMedalID;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index nMedalID on a nil value");
		}
	}

	/// <summary>
	/// The int array goes to Lua through ToLua.Push, which picks the conversion from the argument
	/// type rather than a Lua push call.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_arrShowID(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			int[] ret = obj.arrShowID;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index arrShowID on a nil value");
		}
	}

	/// <summary>
	/// Pushes the int iActiveVal as a Lua integer.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_iActiveVal(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			int ret = obj.iActiveVal;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index iActiveVal on a nil value");
		}
	}

	/// <summary>
	/// Pushes the int iSunshineVal as a Lua integer.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_iSunshineVal(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			int ret = obj.iSunshineVal;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index iSunshineVal on a nil value");
		}
	}

	/// <summary>
	/// Second int array field, pushed through ToLua.Push in the same way as arrShowID.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_arrPerformaceInLevel(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			int[] ret = obj.arrPerformaceInLevel;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index arrPerformaceInLevel on a nil value");
		}
	}

	/// <summary>
	/// Pushes szSignature as a Lua string.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_szSignature(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			string ret = obj.szSignature;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index szSignature on a nil value");
		}
	}

	/// <summary>
	/// tmAvoidWar is the third long field, pushed with tolua_pushint64 so it stays exact.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_tmAvoidWar(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			long ret = obj.tmAvoidWar;
			LuaDLL.tolua_pushint64(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index tmAvoidWar on a nil value");
		}
	}

	/// <summary>
	/// Pushes the int iCutRoomID as a Lua integer.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_iCutRoomID(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			int ret = obj.iCutRoomID;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index iCutRoomID on a nil value");
		}
	}

	/// <summary>
	/// Byte field pushed as a number from 0 to 255.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_byCeritfiyFlag(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			byte ret = obj.byCeritfiyFlag;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index byCeritfiyFlag on a nil value");
		}
	}

	/// <summary>
	/// Pushes the int iUserCertifyMoney as a Lua integer.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_iUserCertifyMoney(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			int ret = obj.iUserCertifyMoney;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index iUserCertifyMoney on a nil value");
		}
	}

	/// <summary>
	/// Byte field pushed as a number from 0 to 255.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_byIsYouke(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			byte ret = obj.byIsYouke;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index byIsYouke on a nil value");
		}
	}

	/// <summary>
	/// Pushes the int iCurUseCarLevel as a Lua integer.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_iCurUseCarLevel(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			int ret = obj.iCurUseCarLevel;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index iCurUseCarLevel on a nil value");
		}
	}

	/// <summary>
	/// Pushes the int iTotalGiveMoney as a Lua integer.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_iTotalGiveMoney(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			int ret = obj.iTotalGiveMoney;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index iTotalGiveMoney on a nil value");
		}
	}

	/// <summary>
	/// Pushes the int iUnlockGiveMoney as a Lua integer; this is the last getter Register binds.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_iUnlockGiveMoney(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			int ret = obj.iUnlockGiveMoney;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index iUnlockGiveMoney on a nil value");
		}
	}

	/// <summary>
	/// Setter pattern shared by every set_ method: slot 1 holds the object and slot 2 the new
	/// value. The value is checked and converted before the assignment, so a bad argument throws
	/// while the field keeps its old value. Nothing is pushed back, hence the return of 0.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_uiUserID(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			// luaL_checknumber yields a double, and the cast to int drops any fraction toward
			// zero, so 7.9 stores 7 and -2.5 stores -2.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.uiUserID = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index uiUserID on a nil value");
		}
	}

	/// <summary>
	/// The number must lie between 0 and 4294967295 to survive the uint cast; fractions are cut
	/// off, so 21.6 stores 21.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_uiAge(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			uint arg0 = (uint)LuaDLL.luaL_checknumber(L, 2);
			obj.uiAge = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index uiAge on a nil value");
		}
	}

	/// <summary>
	/// The number must lie between 0 and 255 to survive the byte cast; 1.0 stores 1 and 0.9 stores
	/// 0.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_bBoy(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			byte arg0 = (byte)LuaDLL.luaL_checknumber(L, 2);
			obj.bBoy = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index bBoy on a nil value");
		}
	}

	/// <summary>
	/// tolua_checkint64 reads argument 2 as a 64-bit integer directly, skipping the double-and-cast
	/// path the int setters use.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_dwBirthday(IntPtr L)
	{
		object o = null;

		try 
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			long arg0 = LuaDLL.tolua_checkint64(L, 2);
			obj.dwBirthday = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index dwBirthday on a nil value");
		}
	}

	/// <summary>
	/// Converts slot 2 to int by truncating the double, as set_uiUserID does, then stores it in
	/// StarTag.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_StarTag(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.StarTag = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index StarTag on a nil value");
		}
	}

	/// <summary>
	/// Same truncating int conversion, stored in BornTag.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_BornTag(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.BornTag = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index BornTag on a nil value");
		}
	}

	/// <summary>
	/// Same truncating int conversion, stored in BloodTag.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_BloodTag(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.BloodTag = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index BloodTag on a nil value");
		}
	}

	/// <summary>
	/// Same truncating int conversion, stored in iGameLevel.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_iGameLevel(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.iGameLevel = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index iGameLevel on a nil value");
		}
	}

	/// <summary>
	/// uint conversion as in set_uiAge: the value must lie between 0 and 4294967295 and any
	/// fraction is dropped.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_iImageNO(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			uint arg0 = (uint)LuaDLL.luaL_checknumber(L, 2);
			obj.iImageNO = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index iImageNO on a nil value");
		}
	}

	/// <summary>
	/// uint conversion for iPhotoFrame, with the same range and truncation as set_uiAge.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_iPhotoFrame(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			uint arg0 = (uint)LuaDLL.luaL_checknumber(L, 2);
			obj.iPhotoFrame = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index iPhotoFrame on a nil value");
		}
	}

	/// <summary>
	/// CheckString reads argument 2 as a string; if the check fails, it raises before szLoginID
	/// changes.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_szLoginID(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj.szLoginID = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index szLoginID on a nil value");
		}
	}

	/// <summary>
	/// Same string check and assignment, for szNickName.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_szNickName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj.szNickName = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index szNickName on a nil value");
		}
	}

	/// <summary>
	/// Same string check and assignment, for szCountry.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_szCountry(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj.szCountry = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index szCountry on a nil value");
		}
	}

	/// <summary>
	/// Same string check and assignment, for szProvince.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_szProvince(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj.szProvince = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index szProvince on a nil value");
		}
	}

	/// <summary>
	/// Same string check and assignment, for szCity.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_szCity(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj.szCity = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index szCity on a nil value");
		}
	}

	/// <summary>
	/// Same string check and assignment, for szGameSign.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_szGameSign(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj.szGameSign = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index szGameSign on a nil value");
		}
	}

	/// <summary>
	/// Same string check and assignment, for szTitle.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_szTitle(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj.szTitle = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index szTitle on a nil value");
		}
	}

	/// <summary>
	/// Truncating int conversion stored in iDeskNO; 3.0 stores 3.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_iDeskNO(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.iDeskNO = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index iDeskNO on a nil value");
		}
	}

	/// <summary>
	/// Truncating int conversion stored in iDeskStation.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_iDeskStation(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.iDeskStation = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index iDeskStation on a nil value");
		}
	}

	/// <summary>
	/// Truncating int conversion stored in iRoomID.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_iRoomID(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.iRoomID = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index iRoomID on a nil value");
		}
	}

	/// <summary>
	/// Truncating int conversion stored in iUserState.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_iUserState(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.iUserState = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index iUserState on a nil value");
		}
	}

	/// <summary>
	/// Truncating int conversion stored in iFascination.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_iFascination(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.iFascination = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index iFascination on a nil value");
		}
	}

	/// <summary>
	/// Truncating int conversion stored in iMasterPower.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_iMasterPower(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.iMasterPower = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index iMasterPower on a nil value");
		}
	}

	/// <summary>
	/// Truncating int conversion stored in iWinCount.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_iWinCount(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.iWinCount = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index iWinCount on a nil value");
		}
	}

	/// <summary>
	/// Truncating int conversion stored in iLostCount.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_iLostCount(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.iLostCount = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index iLostCount on a nil value");
		}
	}

	/// <summary>
	/// Truncating int conversion stored in iDrawCount.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_iDrawCount(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.iDrawCount = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index iDrawCount on a nil value");
		}
	}

	/// <summary>
	/// Reads a 64-bit value with tolua_checkint64, as set_dwBirthday does, so large point totals
	/// are not routed through a double.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_iPoint(IntPtr L)
	{
		object o = null;

		try 
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			long arg0 = LuaDLL.tolua_checkint64(L, 2);
			obj.iPoint = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index iPoint on a nil value");
		}
	}

	/// <summary>
	/// Truncating int conversion stored in iShowLevel.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_iShowLevel(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.iShowLevel = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index iShowLevel on a nil value");
		}
	}

	/// <summary>
	/// byte conversion as in set_bBoy: the number must lie between 0 and 255.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_byNeedCertifyCellPhone(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			byte arg0 = (byte)LuaDLL.luaL_checknumber(L, 2);
			obj.byNeedCertifyCellPhone = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index byNeedCertifyCellPhone on a nil value");
		}
	}

	/// <summary>
	/// Truncating int conversion stored in nMedalID.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_nMedalID(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.nMedalID = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index nMedalID on a nil value");
		}
	}

	/// <summary>
	/// CheckNumberArray&lt;int&gt; converts argument 2 into an int[], and the field is replaced as
	/// a whole rather than updated element by element.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_arrShowID(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			int[] arg0 = ToLua.CheckNumberArray<int>(L, 2);
			obj.arrShowID = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index arrShowID on a nil value");
		}
	}

	/// <summary>
	/// Truncating int conversion stored in iActiveVal.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_iActiveVal(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.iActiveVal = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index iActiveVal on a nil value");
		}
	}

	/// <summary>
	/// Truncating int conversion stored in iSunshineVal.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_iSunshineVal(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.iSunshineVal = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index iSunshineVal on a nil value");
		}
	}

	/// <summary>
	/// Array conversion as in set_arrShowID; a failed conversion leaves the old array in place.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_arrPerformaceInLevel(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			int[] arg0 = ToLua.CheckNumberArray<int>(L, 2);
			obj.arrPerformaceInLevel = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index arrPerformaceInLevel on a nil value");
		}
	}

	/// <summary>
	/// String check and assignment for szSignature.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_szSignature(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj.szSignature = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index szSignature on a nil value");
		}
	}

	/// <summary>
	/// 64-bit read with tolua_checkint64, stored in tmAvoidWar.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_tmAvoidWar(IntPtr L)
	{
		object o = null;

		try 
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			long arg0 = LuaDLL.tolua_checkint64(L, 2);
			obj.tmAvoidWar = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index tmAvoidWar on a nil value");
		}
	}

	/// <summary>
	/// Truncating int conversion stored in iCutRoomID.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_iCutRoomID(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.iCutRoomID = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index iCutRoomID on a nil value");
		}
	}

	/// <summary>
	/// byte conversion stored in byCeritfiyFlag; the number must lie between 0 and 255.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_byCeritfiyFlag(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			byte arg0 = (byte)LuaDLL.luaL_checknumber(L, 2);
			obj.byCeritfiyFlag = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index byCeritfiyFlag on a nil value");
		}
	}

	/// <summary>
	/// Truncating int conversion stored in iUserCertifyMoney.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_iUserCertifyMoney(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.iUserCertifyMoney = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index iUserCertifyMoney on a nil value");
		}
	}

	/// <summary>
	/// byte conversion stored in byIsYouke; the number must lie between 0 and 255.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_byIsYouke(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			byte arg0 = (byte)LuaDLL.luaL_checknumber(L, 2);
			obj.byIsYouke = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index byIsYouke on a nil value");
		}
	}

	/// <summary>
	/// Truncating int conversion stored in iCurUseCarLevel.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_iCurUseCarLevel(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.iCurUseCarLevel = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index iCurUseCarLevel on a nil value");
		}
	}

	/// <summary>
	/// Truncating int conversion stored in iTotalGiveMoney.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_iTotalGiveMoney(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.iTotalGiveMoney = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index iTotalGiveMoney on a nil value");
		}
	}

	/// <summary>
	/// Truncating int conversion stored in iUnlockGiveMoney; this is the last setter Register
	/// binds.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_iUnlockGiveMoney(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			SUserBaseInfo obj = (SUserBaseInfo)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.iUnlockGiveMoney = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index iUnlockGiveMoney on a nil value");
		}
	}
}
