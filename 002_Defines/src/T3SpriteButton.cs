/// <summary>
/// Button whose images are sprite names (or image paths), with a fourth image for the checked
/// state.
/// </summary>
public class T3SpriteButton : T3BaseButton
{
	public void SetImage(string strNormal, string strPress, string strDisable = "", string strCheck = "")
	{
		_bAtlasImage = false;
		SetImages(strNormal, strPress, strDisable, strCheck);
	}

	public void SetImage_ForAtlas(string strNormal, string strPress, string strDisable, string strCheck)
	{
		_bAtlasImage = true;
		SetImages(strNormal, strPress, strDisable, strCheck);
	}

	private void SetImages(string strNormal, string strPress, string strDisable, string strCheck)
	{
		_strImageNormal = strNormal ?? string.Empty;
		_strImagePress = strPress ?? string.Empty;
		_strImageDisable = strDisable ?? string.Empty;
		_strImageCheck = strCheck ?? string.Empty;
		UpdateImage();
	}
}
