/*
 * Draws one stat row: its name, its value, and an upgrade button with its price. SetValue allows
 * an upgrade while the value is below 80. SetValueOff always shows the row with the button off, in
 * grey, and a price of 0.
 */
using UnityEngine;

public class CardMenuGrowthStat : MonoBehaviour
{
	public T3DynamicFont	_dfontName;
	public T3DynamicFont	_dfontValue;
	public T3BaseButton		_btn;
	public exSprite			_sprIconDP;
	public T3DynamicFont	_dfontDP;


	int		_iValue = 0;
	string	_strName = string.Empty;
	Color	_ColorM = new Color(0.5f, 0.5f, 0.5f, 1.0f);
	Color	_ColorP = new Color(1.0f, 1.0f, 1.0f, 1.0f);

	public void SetValue(string strName, int iValue)
	{
		_strName = strName;
		_iValue = iValue;
		AMisc.SetTextDynamic(_dfontName, _strName);
		AMisc.SetTextDynamic(_dfontValue, _iValue.ToString("n0"));

		// The price comes from the Lua row whose number is the current value, column 1. At 80 or
		// more the button stops taking touches and is greyed.
		if (80 > _iValue)
		{
			int iPrice = T3Lua.GetInt("PlayerGrowth_Stat_idx", _iValue, 1);
			_btn.SetImage("Images/Card/card_powerup_bt_n", "Images/Card/card_powerup_bt_p", string.Empty);
			_btn.SetCollide(true);

			AMisc.SetTextDynamic(_dfontDP, string.Format("-{0}", iPrice.ToString("n0")), _ColorP);
			_sprIconDP.color = _ColorP;
			_sprIconDP.Commit();
		}
		else
		{
			_btn.SetImage("Images/Card/card_lang_growth_stat_ok_m", "Images/Card/card_lang_growth_stat_ok_m", string.Empty);
			_btn.SetCollide(false);
			AMisc.SetTextDynamic(_dfontDP, "0", _ColorM);

			_sprIconDP.color = _ColorM;
			_sprIconDP.Commit();
		}
	}

	public void SetValueOff(string strName, int iValue)
	{
		_strName = strName;
		_iValue = iValue;
		AMisc.SetTextDynamic(_dfontName, _strName);
		AMisc.SetTextDynamic(_dfontValue, _iValue.ToString("n0"));
		_btn.SetImage("Images/Card/card_lang_growth_stat_ok_m", "Images/Card/card_lang_growth_stat_ok_m", string.Empty);
		_btn.SetCollide(false);
		AMisc.SetTextDynamic(_dfontDP, "0", _ColorM);

		_sprIconDP.color = _ColorM;
		_sprIconDP.Commit();
	}
}
