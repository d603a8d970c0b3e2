namespace Defines
{
	// Scene id of an event display entry, indexed like the home new marks (GlobalHome.SettingEventDisplay).
	public enum E_EVENT_DISPLAY_POS
	{
		EVENT_POS_NEWMARK_PLAYER = 0,
		EVENT_POS_NEWMARK_SHOP,
	}
}
