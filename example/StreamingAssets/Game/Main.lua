-- Placeholder for the game's Lua main module (the game's own Lua scripts are not part of this
-- repository). SparkLua.Run("Main", ...) loads it from the package path "Game" under
-- Application.streamingAssetsPath, with the Spark bindings registered.
print("Game/Main.lua: the Lua main module runs")
