// Line-up 0 uses the "_l" images (ClubInfoInfo3).
public enum eLINEUP
{
	L = 0,
}
