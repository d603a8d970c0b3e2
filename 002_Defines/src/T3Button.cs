/// <summary>
/// Plain button with one image and a label child; it behaves as T3BaseButton.
/// </summary>
public class T3Button : T3BaseButton
{
}
