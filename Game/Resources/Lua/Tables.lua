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

-- Shop items (texts in Strings/ItemInfo), in the columns AMiscGame.InstallItemList hands to
-- Defines.STItems: 0 id, 1 image, 2 shop tab (1-5), 4 sell type (1 in the shop), 5 currency
-- (1 FP, 2 DP, 3 GP, 4 SP, 5 cash), 6 price, 7 count, 8 level, 9-10 bonus FP/DP, 12 bonus item,
-- 13-15 store product ids (iOS, Android, Naver), 20 item type, 21-23 params 1-3,
-- 24-25 sell start/end ("yyyy.MM.dd HH:mm:ss"), 26 daily type, 27 use type (0 drops the row),
-- 28 sale type, 30 back condition (0 listed), 31 user types ("99" all), 32 market (0 all),
-- 37-38 prices in JPY/USD, 39 group.
local function item(t)
	local r = row(40, {})
	local cols = { id = 0, image = 1, tab = 2, sell = 4, currency = 5, price = 6, count = 7, level = 8,
		bonusItem = 12, ios = 13, android = 14, naver = 15, type = 20, param1 = 21, param2 = 22, param3 = 23,
		sellStart = 24, sellEnd = 25, use = 27, sale = 28, users = 31, jpy = 37, usd = 38, group = 39 }
	local d = { image = t.id, sell = 1, count = 1, use = 1, users = "99", ios = "", android = "", naver = "",
		sellStart = "2000.01.01 00:00:00", sellEnd = "2099.12.31 23:59:59", jpy = "", usd = "" }
	for k, c in pairs(cols) do
		local v = t[k]
		if v == nil then v = d[k] end
		if v ~= nil then r[c + 1] = v end
	end
	return r
end
Item = {
	item{ id = 1003, tab = 1, type = 91, currency = 1, price = 5000 },
	item{ id = 8101, tab = 1, type = 81, currency = 5, price = 1200, count = 30, ios = "gb30", android = "gb30", usd = "0.99" },
	item{ id = 1002, tab = 2, type = 92, currency = 3, price = 20, count = 10000 },
	item{ id = 1004, tab = 3, type = 11, currency = 1, price = 3000 },
	item{ id = 1201, tab = 3, type = 12, currency = 3, price = 20 },
	item{ id = 3301, tab = 4, type = 33, currency = 1, price = 2000, param1 = 3 },
	item{ id = 3401, tab = 4, type = 34, currency = 1, price = 2000, param1 = 3401 },
	item{ id = 3701, tab = 4, type = 37, currency = 3, price = 10, count = 5 },
	item{ id = 8201, tab = 4, type = 82, currency = 3, price = 5 },
	item{ id = 8202, tab = 4, type = 82, currency = 1, price = 1000, param2 = 1 },
	item{ id = 8301, tab = 4, type = 83, currency = 3, price = 5 },
	item{ id = 1001, tab = 4, type = 93, currency = 3, price = 10, count = 5 },
	item{ id = 3101, tab = 5, type = 31, currency = 3, price = 5, count = 100 },
	item{ id = 2101, sell = 0, type = 21, currency = 1, price = 1000, param1 = 100, param2 = 1 },
	-- Card items (the card screen's item menu lists a group a param2): a season item (param1 seasons, param2 to every
	-- ability), training items (param1 to every ability, type 23, or to every position value, type 26).
	item{ id = 2201, sell = 0, type = 22, currency = 1, price = 1000, param1 = 1, param2 = 2 },
	item{ id = 2301, sell = 0, type = 23, currency = 1, price = 1000, param1 = 1, param2 = 3 },
	item{ id = 2601, sell = 0, type = 26, currency = 1, price = 1000, param1 = 2, param2 = 4 },
	item{ id = 95001, sell = 0, type = 95, currency = 3, price = 1 },	-- the chat's paid notice (the megaphone)
	-- Sold on the club page only (no shop tab): an emblem and a uniform; a buff (param1 1 FP, 2 DP; param3 seconds)
	-- and a team name ticket, not sold.
	item{ id = 3302, tab = 0, type = 33, currency = 1, price = 3000, param1 = 5 },
	item{ id = 3402, tab = 0, type = 34, currency = 1, price = 3000, param1 = 3402 },
	item{ id = 3201, sell = 0, type = 32, currency = 1, price = 1000, param1 = 1, param2 = 10, param3 = 604800 },
	item{ id = 3501, sell = 0, type = 35, currency = 3, price = 10 },
	item{ id = 2501, sell = 0, type = 25, currency = 1, price = 1000, param1 = 20, param2 = 1 },
	item{ id = 9601, sell = 0, type = 96, currency = 5, price = 3300, count = 30, ios = "flat30", android = "flat30", usd = "2.99" },
}
Item_count = #Item

-- Uniforms: index, item type, home colour, away colour, image.
Uniform = {
	{ 3401, 34, 1, 2, 3401 },
	{ 3402, 34, 3, 4, 3402 },
	{ 3403, 34, 5, 6, 3403 },
	{ 10999, 34, 1, 2, 10999 },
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

-- Daily missions: 0 id, 1 day of the season, 2 level, 3 step, 5 game type (1 rookie league, 22 all),
-- 6 game level (9999 all), 7 reward type (0 FP, 1 CP, 2 item), 8 reward, 9 reward item, 10 shown (1),
-- 11 needed mission, 12 type (0 numbered title). A row's place (from 0) is its bit in the team's
-- mission bits: the rookie league's two quests of day d are rows 2(d - 1) and 2(d - 1) + 1.
Quest = {}
for d = 1, 7 do
	Quest[#Quest + 1] = row(13, { [0] = 1, [1] = d, [2] = 1, [3] = 1, [5] = 1, [6] = 1, [7] = 0, [8] = 500, [10] = 1 })
	Quest[#Quest + 1] = row(13, { [0] = 2, [1] = d, [2] = 2, [3] = 1, [5] = 1, [6] = 1, [7] = 1, [8] = 10, [10] = 1, [11] = 1 })
end
Quest_count = #Quest

-- Tutorial missions: 0 id, 1 step, 5 reward type, 6 reward, 7 shown (1).
Tutorial_Quest = {
	row(8, { [0] = 1, [1] = 1, [5] = 0, [6] = 500, [7] = 1 }),
}
Tutorial_Quest_count = #Tutorial_Quest

-- Card power-up needs: index, enchant level, potential (max cost level), FP, DP (the server's State.CardRules).
PlayerEnchant = {}
for lv = 1, 5 do
	for poten = 1, 10 do PlayerEnchant[#PlayerEnchant + 1] = { #PlayerEnchant + 1, lv, poten, lv * 1000, lv * 10 } end
end
PlayerEnchant_count = #PlayerEnchant

-- Power-up success rates: index, enchant level, material level, rate, bonus rate.
CardEnchant = {}
for lv = 1, 5 do CardEnchant[lv] = { lv, lv, 1, 100 - lv * 10, 5 } end
CardEnchant_count = #CardEnchant

-- Potential rates: index, potential, rate.
CardProbability = {}
for lv = 1, 10 do CardProbability[lv] = { lv, lv, 100 - lv * 5 } end
CardProbability_count = #CardProbability

-- Release money: index, enchant level, cost level, DP (the server's State.CardRules).
PlayerRelease = {}
for e = 0, 5 do
	for c = 1, 10 do
		PlayerRelease[#PlayerRelease + 1] = { #PlayerRelease + 1, e, c, (e + 1) * c * 10 }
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

-- Trade prices: potential, FP, DP; InTrade prices a card of max cost level 6, 7, 8 by rows 1, 2, 3.
-- The server's event reply replaces the rows of the same potential.
Tradeprice = { { 6, 6000, 6 }, { 7, 7000, 7 }, { 8, 8000, 8 } }
Tradeprice_count = #Tradeprice

-- Trade materials: index, material type, attribute, rate (hundredths of a percent). InTrade adds the rows
-- of attribute 200 + max cost level and 300 + enchant level of each card, 100 + the lowest max cost level
-- for five cards, and a trade item's param 1. The server's event reply replaces the rates.
TradeMaterialProbability = {}
local tradeAttribute = { 206, 207, 208, 300, 301, 302, 303, 304, 305, 106, 107, 108, 401, 402, 403 }
for i, attr in ipairs(tradeAttribute) do TradeMaterialProbability[i] = { i, math.floor(attr / 100), attr, 0 } end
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

-- Growth prices: [value] = { value, DP } (the server's State.CardRules).
PlayerGrowth_Pos_idx = {}
for v = 0, 100 do PlayerGrowth_Pos_idx[v] = { v, v + 1 } end
PlayerGrowth_Stat_idx = {}
for v = 0, 100 do PlayerGrowth_Stat_idx[v] = { v, v + 1 } end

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
