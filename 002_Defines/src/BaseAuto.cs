/*
 * Base MonoBehaviour that holds layout choices (horizontal and vertical alignment, in/out,
 * direction), a text string, and a border sprite and dynamic font for subclasses to use.
 */
using UnityEngine;


public class BaseAuto : MonoBehaviour
{
    public enum E_ALIGN_HORIZON
    {
        LEFT,
        CENTER,
        RIGHT
    };
    public enum E_ALIGN_VERTICAL
    {
        TOP,
        CENTER,
        BOTTOM
    };
    public enum E_INOUT
    {
        IN,
        CENTER,
        OUT
    };
    public enum E_DIRECT
    {
        RIGHT,
        LEFT
    };

    public E_ALIGN_HORIZON _eAlignHor;
    public E_ALIGN_VERTICAL _eAlignVer;
    public E_INOUT _eInOut;
    public E_DIRECT _eDirect;

    public string _strText;

    protected exSpriteBorder _FontBG;

    protected T3DynamicFont _font;




    /// <summary>
    /// Does nothing here; subclasses override it.
    /// </summary>
    public virtual void SetText( string strText ) { }

    
}
