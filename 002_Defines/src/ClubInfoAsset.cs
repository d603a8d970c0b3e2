/*
 * Shows three point totals on three dynamic-font labels with group separators, storing each value
 * in its private field through SetText's ref parameters.
 */
using UnityEngine;

public class ClubInfoAsset : MonoBehaviour
{
    public T3DynamicFont _dfontFP;
    public T3DynamicFont _dfontDP;
    public T3DynamicFont _dfontSP;

    int _iFP;
    int _iDP;
    int _iSP;

    public void SetAsset( int iFP, int iDP, int iSP )
    {
        SetText( iFP, ref _iFP, ref _dfontFP );
        SetText( iDP, ref _iDP, ref _dfontDP );
        SetText(iSP, ref _iSP, ref _dfontSP);
    }

    public void SetText(int iPoint, ref int _iPoint, ref T3DynamicFont _font)
    {
        _iPoint = iPoint;
        AMisc.SetTextDynamic(_font, _iPoint.ToString("n0"));
    }
}
