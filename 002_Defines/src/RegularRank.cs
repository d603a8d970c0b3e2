/*
 * Shows a rank as digit sprites with a text label beside them, shrinking and shifting the digit
 * group as the number grows. A rank of zero or less shows only a text.
 */
using UnityEngine;
using System.Collections.Generic;

public class RegularRank : MonoBehaviour {
	// Components : Outlet
	public GameObject	_goRank;
	public T3DynamicFont _dfontRank;
	public GameObject	_goNumber;
	public List<exSprite> _listRankNumber;
	/// <summary>
	/// -999 means "not yet read". The group's starting x is cached on the first call, so later
	/// calls position from it rather than from an already shifted value.
	/// </summary>
	float				_fPosX = -999f;
	
	public void SetRank(int iRank)
	{
		if(_fPosX == -999f)
		{
			_fPosX = _goNumber.transform.localPosition.x;
		}
		
		// Reset
		for(int i=0; i<_listRankNumber.Count; i++)
		{
			AMisc.SetImage(_listRankNumber[i], string.Format("Images/Common/{0}","transparence"));
		}
					
		if(0 < iRank)
		{
			_goNumber.SetActive(true);
			
			int iArray = 0;
			float fZoom = 1;
			// Digits go in least significant first: rank 12 puts 2 in slot 0 and 1 in slot 1. The
			// list needs one sprite per digit. Each digit lowers the scale by 0.03.
			while(0 < iRank)
			{
				// Number
				int iCellIndex = iRank%10;
				AMisc.SetImage(_listRankNumber[iArray], string.Format("Images/Number/{0}",iCellIndex.ToString()));
					
				iArray ++;
				iRank = iRank/10;
				fZoom -= 0.03f;
			}
				
			// For rank 12, iArray 2 and zoom 0.94 give x = start + 36 - 38.16, about 2 left of the
			// start. The label then goes 33.84 to the right of that.
			_goNumber.transform.localPosition = new Vector3(((_fPosX+(iArray*18))-36*(2-fZoom)), _goNumber.transform.localPosition.y, _goNumber.transform.localPosition.z);
			_goNumber.transform.localScale = new Vector3(fZoom, fZoom, 1.0f);
			_dfontRank.transform.localPosition = new Vector3(_goNumber.transform.localPosition.x+(36*fZoom), _dfontRank.transform.localPosition.y,  _dfontRank.transform.localPosition.z);
			
			AMiscGame.SetGameText(_dfontRank, 607);
		}
		else
		{
			_dfontRank.transform.localPosition = new Vector3(2,  _dfontRank.transform.localPosition.y, _dfontRank.transform.localPosition.z);
			AMiscGame.SetGameText(_dfontRank, 530);
			
			_goNumber.SetActive(false);
		}

	}
}
