-- The example of the Lua side: LuaManager runs this file and calls Main.

function Main()
    -- a player record through SUserBaseInfoWrap (and its base SUserBankInfoWrap)
    local user = SUserBaseInfo.New()
    user.uiUserID = 1001
    user.szNickName = "player"
    user.iMoney = 123456789012
    user.iVipLevel = 3
    user.arrShowID = { 7, 8, 9 }
    print("SUserBaseInfo", tostring(user), user.uiUserID, user.szNickName, user.iMoney, user.iVipLevel)
    print("arrShowID", user.arrShowID.Length, user.arrShowID[0], user.arrShowID[2])
    -- a wrong call inside a wrap is a Lua error
    print("New(1)", pcall(SUserBaseInfo.New, 1))
    print("uiUserID = 'many'", pcall(function() user.uiUserID = "many" end))

    -- a message body decoded with a descriptor table
    local desc = {
        { names = "iUserID", types = "Int32" },
        { names = "bSeat", types = "Byte" },
        { names = "iScore", types = "Int64" },
        { names = "arrCards", types = "Byte[]", length = 3 },
    }
    local body = string.pack("<i4Bi8BBB", 1001, 2, -500, 12, 34, 56)
    local msg = DataParseLua.BytesToStruct(body, desc)
    print("BytesToStruct", msg.iUserID, msg.bSeat, msg.iScore, msg.arrCards[0], msg.arrCards[2])
    print("GetLuaTableLength", DataParseLua.GetLuaTableLength(desc))

    -- C# lists and arrays
    local list = MyLuaInter.NewList("int")
    list:Add(5)
    list:Add(6)
    local bytes = MyLuaInter.NewArray("byte", 4)
    bytes[1] = 200
    print("NewList", list.Count, list[1], "NewArray", bytes.Length, bytes[1])

    -- the resource lookups raise a Lua error while no component holds the resources
    print("HallSouresData", pcall(HallSouresData.GetGameObjectById, 0))
    print("GameSouresData", pcall(GameSouresData.GetAudioClipByName, "click"))

    -- the classes registered through reflection (Hall.lua)
    require("Hall")
end
