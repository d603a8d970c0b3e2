/*
 * Draws one cell of the position grid: its value as text, a tinted sprite whose opacity grows with
 * the value, and badges for each lineup whose position is this cell.
 */
using UnityEngine;
using System.Collections.Generic;

public class CardMenuGrowthPosition : MonoBehaviour
{
	public T3DynamicFont	_dfontValue;
	public exSprite			_sprValue;
	public List<exSprite>	_listLineUp;


	int		_iPosIndex = 0;
	int		_iValue = 0;
	int		_iFirstPosIndex;
	int		_iSecondPosIndex;
	int		_iThridPosIndex;

	public void SetValue(int iPosIndex, int iValue, Color color, int iFirstPosIndex, int iSecondPosIndex, int iThirdIndex)
	{
		_iPosIndex = iPosIndex;
		_iValue = iValue;
		_iFirstPosIndex = iFirstPosIndex;
		_iSecondPosIndex = iSecondPosIndex;
		_iThridPosIndex = iThirdIndex;
		AMisc.SetTextDynamic(_dfontValue, _iValue.ToString("n0"));
		// Opacity is 0.1 + value / 80 × 0.7. A value of 0 gives 0.1 and 40 gives 0.45. Values over
		// 80 go past 0.8: 100 gives 0.975.
		float fAlpha = (0.1f + (((float)(_iValue) / 80.0f) * 0.7f));
		_sprValue.color = new Color(color.r, color.g, color.b, fAlpha);
		_sprValue.Commit();

		List<string> listImage = new List<string>();

		int iLinupIndex = 0;
		// Matching lineups fill badge slots from the front in order 1, 2, 3. If the first and
		// third lineups match, slot 0 gets the 1s badge and slot 1 the 3s badge, and the rest go
		// transparent.
		if (iPosIndex == _iFirstPosIndex)
		{
			listImage.Add("Images/Squad/squad_lineup_1s");
			iLinupIndex++;
		}
		if (iPosIndex == _iSecondPosIndex)
		{
			listImage.Add("Images/Squad/squad_lineup_2s");
			iLinupIndex++;
		}
		if (iPosIndex == _iThridPosIndex)
		{
			listImage.Add("Images/Squad/squad_lineup_3s");
			iLinupIndex++;
		}

		for (int i = 0; i < _listLineUp.Count; i++)
		{
			if (i < iLinupIndex)
				AMisc.SetImage(_listLineUp[i], listImage[i], false);
			else
				AMisc.SetImage(_listLineUp[i], AMiscGame._texTrans, false);
		}

	}

	public void SetValueOff(string strName, int iValue)
	{
	}
}
