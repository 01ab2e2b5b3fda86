-- Placeholder for the game's Lua main module (the game's own Lua scripts are not part of this
-- repository). SparkLua.Run("Main", ...) loads it from the package path "Game" under
-- Application.streamingAssetsPath, with the Spark bindings registered.
print("Game/Main.lua: the Lua main module runs")

local context = Spark.UIContext({ started = true })
local scheduler = Spark.Scheduler.Proxy()
local ticks = 0
scheduler:Interval(function()
	ticks = ticks + 1
	print("Game/Main.lua: tick " .. ticks .. ", context.started = " .. tostring(context:Get("started")))
end, 1000, 3)
