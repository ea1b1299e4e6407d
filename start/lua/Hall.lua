-- The hall's calls into the C# classes that LuaManager registers without wraps (their members through
-- reflection): GameObject and typeof, a TemLuaBehaviour, TemLuaClollision, a LuaGameBase and, when
-- GAME_PACKAGE_HOST is set, a game's download, unzip, version and release, and a GET and a POST.
local GameObject = UnityEngine.GameObject

-- a Lua behaviour: Panel.lua prints its life; the panel is destroyed after a second
local panel = GameObject.New("panel")
panel:SetActive(false)
panel:AddComponent(typeof(TemLuaBehaviour)).classpath = "Panel"
panel:SetActive(true)
GameObject.Destroy(GameObject.Find("panel"), 1)

-- two trigger boxes: boxB is moved over boxA, and boxA moves what enters it back out
local function box(name, x, entered)
    local go = GameObject.New(name)
    go.transform:Translate(x, 0, 0)
    go:AddComponent(typeof(UnityEngine.BoxCollider))
    go:GetComponent(typeof(UnityEngine.BoxCollider)).isTrigger = true
    local collision = go:AddComponent(typeof(TemLuaClollision))
    collision.TriggerEnterFun = function(other)
        print(name .. ": " .. other.name .. " enters")
        if entered then
            entered(other)
        end
    end
    collision.TriggerExitFun = function(other)
        print(name .. ": " .. other.name .. " leaves")
    end
    return go
end
box("boxA", 0, function(other) other.transform:Translate(3, 0, 0) end)
box("boxB", 3).transform:Translate(-3, 0, 0)

-- a game written in Lua: LuaGameBase hands it each message of the game's server (--messages)
GameObject.New("LuaGame"):AddComponent(typeof(LuaGameBase))
function LuaGameBase.HandleData(data)
    print("LuaGameBase.HandleData main " .. data.headStruct.dwMainID .. " sub " .. data.headStruct.dwAssistantID
        .. ", " .. data.mainMsg.Length .. " bytes")
end

-- a game's package: games.txt on the host names its id and version ("12 3"), ID.zip holds its files
local host = os.getenv("GAME_PACKAGE_HOST")
if host == nil or host == "" then
    print("GAME_PACKAGE_HOST is not set: no game download, GET or POST")
    return
end
local web = LusWWWManager.Instance
local games = LuaFramework.LuaHelper.GetGameManager()
local info = GameResouceInfo.Instance

local function failed(what)
    return function(err, url)
        print(what .. " " .. url .. " failed: " .. err)
    end
end

-- calls done(progress seen) once the progress is 100, or prints it when it fails
local function progress(what, done)
    local seen = {}
    return function(p)
        seen[#seen + 1] = p
        if p == 100 or p < 0 then
            print(what .. ": " .. table.concat(seen, " "))
        end
        if p == 100 then
            done()
        end
    end
end

web:RequestUrl(host .. "/games.txt", function(text, url)
    print("GET " .. url .. ": " .. text:gsub("%s+$", ""))
    local id, version = text:match("(%d+)%s+(%d+)")
    id, version = tonumber(id), tonumber(version)
    print("version of game " .. id .. " before: " .. info:GetVersionById(id))
    games:DownLoadFile(host .. "/" .. id .. ".zip", id, version, progress("DownLoadFile " .. id .. ".zip", function()
        games:UnZipFile(id, progress("UnZipFile", function()
            info:SetGameVersion(id, version, true)
            print("version of game " .. id .. " after: " .. info:GetVersionById(id))
            games:ReleaseZipFileById(id)
            print("released the zip of game " .. id)
            local form = UnityEngine.WWWForm.New()
            form:AddField("game", id)
            form:AddField("version", version)
            web:RequestUrlPost(host .. "/games.txt", form, function(answer, to)
                print("POST " .. to .. ": " .. answer)
            end, failed("POST"))
        end))
    end))
end, failed("GET"))
