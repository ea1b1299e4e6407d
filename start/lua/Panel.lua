-- The Lua class of the example's TemLuaBehaviour (classpath "Panel"): each step of its life with the
-- name of its transform, which TemLuaBehaviour sets as Panel.transform.
Panel = {}

for _, step in ipairs({ "Awake", "OnEnable", "Start", "OnDisable", "OnDestroy" }) do
    Panel[step] = function()
        print("Panel." .. step, Panel.transform.name)
    end
end
