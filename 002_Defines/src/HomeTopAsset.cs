/*
 * Stores three point amounts and writes each into its matching dynamic font label with thousands
 * separators.
 */
using UnityEngine;

/// <summary>
/// 재화 출력 클래스.
/// </summary>
public class HomeTopAsset : MonoBehaviour {
	
	public T3DynamicFont	_dfontGP;
	public T3DynamicFont	_dfontFP;	
	public T3DynamicFont	_dfontDP;
	
	int			_iGP;
	int			_iFP;
	int			_iDP;

	public void SetAsset(int iGP, int iFP, int iDP)
	{
		SetText(iGP, ref _iGP, ref _dfontGP);
		SetText(iFP, ref _iFP, ref _dfontFP);
		SetText(iDP, ref _iDP, ref _dfontDP);
	}
	
	public void SetText(int iPoint, ref int _iPoint, ref T3DynamicFont _font)
	{
		_iPoint			= iPoint;
		// The "n0" format adds group separators and no decimals, so 12345 becomes "12,345" under
		// an English culture.
		AMisc.SetTextDynamic(_font, _iPoint.ToString("n0"));
	}
}
