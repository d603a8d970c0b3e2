-- Client settings read through T3Lua.

-- Game server (the stand-in in stubs/GameServer listens here).
LOGIN_IP = "127.0.0.1"
LOGIN_PORT = 27900
iServer = 0

-- Patch server: none is run here.
PATCH_IP = "127.0.0.1"
PATCH_PORT = 27901
PATCH_GAME_TYPE = 1

-- Web portal game key: none.
GAME_KEY = 0

APP_VERSION_A = "1.0.0"
VERSION = "Ver "

-- Image server and store page: nothing is reachable there, so web images fall back to defaults.
URL_CDN = "file:///nonexistent/cdn"
URL_ANDROID = "file:///nonexistent/store"

TICKET_CHARGE_TIME_MIN = 10
