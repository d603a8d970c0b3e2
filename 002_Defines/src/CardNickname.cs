/// <summary>
/// Nicknames shown on the top of player cards; SharedData holds one and team creation hands it on.
/// </summary>
public class CardNickname
{
}
