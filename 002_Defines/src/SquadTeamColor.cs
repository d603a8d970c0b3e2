using UnityEngine;

/// <summary>
/// Team colour of the line-up shown on the squad strategy panel: its name and the total bonus it
/// gives (AMiscGame.GetTeamColorEffect); its button (SSquad.TAG_TEAMCOLOR) changes it.
/// </summary>
public class SquadTeamColor : MonoBehaviour
{
	public T3DynamicFont	_dfontTeamColor;
	public T3DynamicFont	_dfontEffect;
	public T3BaseButton		_btnTeamColor;

	public void SetTeamColor(int iTeamColor)
	{
		AMisc.SetTextDynamic(_dfontTeamColor, GetTeamColorName(iTeamColor));
		AMisc.SetTextDynamic(_dfontEffect, string.Format("+{0}", AMiscGame.GetStrengthPlus(AMiscGame.GetTeamColorEffect(iTeamColor))));
	}

	public static string GetTeamColorName(int iTeamColor)
	{
		return StringData.GetStringFromGameText(T3Lua.GetString("TEAMCOLOR", iTeamColor + 1));
	}
}
