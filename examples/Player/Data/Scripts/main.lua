-- Placeholder for the game's scripts, which are not part of this program: the entry table that
-- the C# side calls.
local main = {}
local frames = 0

function main.Init() print("main.Init") end
function main.Preload() return 1 end
function main.UpdatePreload() return 1 end
function main.Start() print("main.Start") end
function main.OnQuit() print("main.OnQuit") end

function main.Update()
    frames = frames + 1
    if frames % 45 == 0 then print("main.Update", frames) end
end

return main
