/// <summary>
/// Empty BaseScene subclass that adds no members of its own.
/// </summary>
public class	PopupScene : BaseScene
{
	
}
