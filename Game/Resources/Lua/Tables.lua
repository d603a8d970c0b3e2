-- Data tables read through T3Lua: T3Lua.GetInt("Name", row, col) reads Name[row][col + 1],
-- so the first value of a row is column 0. Each Name_count is the number of rows.

-- A row of n columns from { [col] = value }; columns not given are 0.
local function row(n, t)
	local r = {}
	for c = 0, n - 1 do r[c + 1] = t[c] or 0 end
	return r
end

-- Scenes: scene number, level name.
Scene = {
	{ 1, "SGlobalHome" }, { 2, "STeamCreate" }, { 3, "SCard" }, { 4, "SSquad" },
	{ 5, "SSchedule" }, { 6, "SGlobalLeague" }, { 7, "SClubInfo" }, { 8, "SSetting" },
	{ 9, "SShop" }, { 10, "STrade" }, { 11, "SGlobalTour" }, { 12, "SMatch" },
}
Scene_count = #Scene

-- Shop items (texts in Strings/ItemInfo): 0 id, 1 shop type, 2 use type, 4 image, 5 count,
-- 6 option, 7-10 prices (FP, gold, SP, points), 12 sale type, 13-15 cup / back type / back value,
-- 20 destroy count, 21-23 second prices, 24-25 data, 26 group, 27 item type, 28 days,
-- 30 back condition (0 listed), 31 user types ("99" all), 32 market (0 all), 37-38 data,
-- 39 auto currency.
local function item(t)
	local r = row(40, t)
	for _, c in ipairs({ 13, 14, 15, 24, 25, 37, 38 }) do r[c + 1] = t[c] or "" end
	r[32] = t[31] or "99"
	return r
end
Item = {
	item{ [0] = 1001, [1] = 1, [2] = 1, [4] = 1001, [5] = 5, [8] = 10, [26] = 9, [27] = 93 },
	item{ [0] = 1002, [1] = 1, [2] = 1, [4] = 1002, [5] = 10000, [8] = 20, [26] = 9, [27] = 92 },
	item{ [0] = 1003, [1] = 1, [2] = 1, [4] = 1003, [5] = 1, [7] = 5000, [26] = 9, [27] = 91 },
	item{ [0] = 1004, [1] = 1, [2] = 1, [4] = 1004, [5] = 1, [7] = 3000, [26] = 1, [27] = 11 },
	item{ [0] = 3301, [1] = 2, [2] = 1, [4] = 3301, [5] = 1, [7] = 2000, [26] = 3, [27] = 33 },
	item{ [0] = 3401, [1] = 2, [2] = 1, [4] = 3401, [5] = 1, [7] = 2000, [26] = 3, [27] = 34 },
}
Item_count = #Item

-- Uniforms: index, item type, home colour, away colour, image.
Uniform = {
	{ 3401, 34, 1, 2, 3401 },
}
Uniform_count = #Uniform

-- Advice (texts in Strings/AdviceText): index, nation, grade, image.
Advice = {
	{ 1, 0, 1, "advice_1" },
	{ 2, 0, 2, "advice_2" },
}
Advice_count = #Advice

-- Achievements (texts in Strings/MissionMsg): 0 id, 1 icon, 2 category, 3 currency type,
-- 4 currency value, 5 item, 6 shown (1), 8 Google Play id, 9 Game Center id.
Mission = {
	{ 10001, 1, 1, 0, 500, 0, 1, 0, "", "" },
	{ 10002, 2, 1, 0, 1000, 0, 1, 0, "", "" },
}
Mission_count = #Mission

-- Daily missions: 0 id, 1 day, 2 level, 3 step, 5 game type (22 all), 6 game level (9999 all),
-- 7 reward type (0 FP, 1 CP, 2 item), 8 reward, 9 reward item, 10 shown (1), 11 needed mission,
-- 12 type (0 numbered title).
Quest = {
	row(13, { [0] = 1, [1] = 1, [2] = 1, [3] = 1, [5] = 22, [6] = 9999, [7] = 0, [8] = 500, [10] = 1 }),
	row(13, { [0] = 2, [1] = 1, [2] = 1, [3] = 2, [5] = 22, [6] = 9999, [7] = 1, [8] = 10, [10] = 1, [11] = 1 }),
}
Quest_count = #Quest

-- Tutorial missions: 0 id, 1 step, 5 reward type, 6 reward, 7 shown (1).
Tutorial_Quest = {
	row(8, { [0] = 1, [1] = 1, [5] = 0, [6] = 500, [7] = 1 }),
}
Tutorial_Quest_count = #Tutorial_Quest

-- Card power-up needs: index, enchant level, player level, FP, DP.
PlayerEnchant = {}
for lv = 1, 5 do PlayerEnchant[lv] = { lv, lv, 1, lv * 1000, 0 } end
PlayerEnchant_count = #PlayerEnchant

-- Power-up success rates: index, enchant level, material level, rate, bonus rate.
CardEnchant = {}
for lv = 1, 5 do CardEnchant[lv] = { lv, lv, 1, 100 - lv * 10, 5 } end
CardEnchant_count = #CardEnchant

-- Potential rates: index, potential, rate.
CardProbability = {}
for lv = 1, 10 do CardProbability[lv] = { lv, lv, 100 - lv * 5 } end
CardProbability_count = #CardProbability

-- Release money: index, enchant level, cost level, FP.
PlayerRelease = {}
for e = 0, 5 do
	for c = 1, 10 do
		PlayerRelease[#PlayerRelease + 1] = { #PlayerRelease + 1, e, c, (e + 1) * c * 100 }
	end
end
PlayerRelease_count = #PlayerRelease

-- Card power-up groups: index, group, level.
PowerUP = {}
for lv = 1, 3 do PowerUP[lv] = { lv, 1, lv } end
PowerUP_count = #PowerUP

-- Evaluation abilities: column 4 the ability (E_PLAYER_AB_TYPE), column 16 its game text.
local abilityText = { 5017, 5018, 5019, 5020, 5035, 5034, 5033, 5036, 5025, 5026, 5027, 5028,
	5022, 5024, 5021, 5023, 5029, 5030, 5031, 5032, 5037, 5039, 5038, 5040 }
Evanluation = {}
for ab = 0, 23 do Evanluation[ab + 1] = row(17, { [0] = ab + 1, [4] = ab, [16] = abilityText[ab + 1] }) end
Evanluation_count = #Evanluation

-- Trade prices: potential, FP, DP.
Tradeprice = {}
for lv = 1, 10 do Tradeprice[lv] = { lv, lv * 1000, lv } end
Tradeprice_count = #Tradeprice

-- Trade materials: index, material type, attribute, rate.
TradeMaterialProbability = {
	{ 1, 1, 1, 50 },
	{ 2, 1, 2, 30 },
	{ 3, 2, 1, 20 },
}
TradeMaterialProbability_count = #TradeMaterialProbability

-- Promotion and relegation: [game type][level] = { level, promoted places, relegated places }.
REGULAR_UPDOWN = {}
for gt = 1, 3 do
	REGULAR_UPDOWN[gt] = {}
	for lv = 1, 10 do REGULAR_UPDOWN[gt][lv] = { lv, 4, 4 } end
end

-- Player level by total ability weight: [level] = { level, lowest, highest }.
PlayerLevel_idx = {}
for lv = 1, 10 do PlayerLevel_idx[lv] = { lv, (lv - 1) * 48, lv * 48 - 1 } end

-- Weight of an ability value (0 to 80): [value] = { value, weight }.
PlayerStatWeight_idx = {}
for v = 0, 80 do PlayerStatWeight_idx[v] = { v, v } end

-- Growth prices: [value] = { value, FP }.
PlayerGrowth_Pos_idx = {}
for v = 0, 100 do PlayerGrowth_Pos_idx[v] = { v, (v + 1) * 100 } end
PlayerGrowth_Stat_idx = {}
for v = 0, 100 do PlayerGrowth_Stat_idx[v] = { v, (v + 1) * 100 } end

-- Events: [event id] = { id, start, end }; these events are over.
Event_idx = {
	[1000002] = { 1000002, "2000.01.01 00:00:00", "2000.01.02 00:00:00" },
	[1000006] = { 1000006, "2000.01.01 00:00:00", "2000.01.02 00:00:00" },
	[1000011] = { 1000011, "2000.01.01 00:00:00", "2000.01.02 00:00:00" },
}

-- Team colours: [colour] = one bonus per ability (E_PLAYER_AB_TYPE order); 3 is no colour.
-- Colour 0 adds to attack, 1 to defence, 2 to technique.
TeamColor = {}
for color = 0, 2 do
	local first = ({ 0, 4, 12 })[color + 1]
	TeamColor[color] = {}
	for ab = 0, 23 do TeamColor[color][ab + 1] = (ab >= first and ab < first + 4) and 1 or 0 end
end
TeamColor_count = 3
