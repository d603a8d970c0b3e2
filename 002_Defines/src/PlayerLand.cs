using UnityEngine;

/// <summary>
/// Home player-card panel: owned cards against the card limit, and the event tag of the card shop.
/// </summary>
public class PlayerLand : MonoBehaviour
{
	public T3DynamicFont	_dfontHasCard;
	public exSprite			_sprEventTag;

	public void SetPlayerHasCard(int iMaxPlayerCount, int iPlayerCount)
	{
		AMisc.SetTextDynamic(_dfontHasCard, string.Format("{0}/{1}", iPlayerCount, iMaxPlayerCount));
	}

	public void SetEventTexture(string strTexture)
	{
		_sprEventTag.gameObject.SetActive(true);
		AMisc.SetImage(_sprEventTag, strTexture);
	}
}
