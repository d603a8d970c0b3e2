/*
 * Places a text label with a border background around a round sprite, in the same way as AutoBox
 * but with different offsets. SetText stores the text and calls Set. On first use, Set finds the
 * "BG" sprite, the "FontBG" child and the font on its first child, then sizes and positions the
 * label.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AutoRound : BaseAuto
{
	exSprite _Box;

	void Start()
	{}

	void Update()
	{}

	public override void SetText( string strText )
	{
		_strText = strText;

		Set( _strText );
	}

	private void Set( string strText )
	{
		// The child lookup runs only while _Box is null, so if there is no "BG" child it is
		// repeated on every call.
		if( null == _Box )
		{
			for( int i=0; i<transform.childCount; ++i )
			{
				Transform item = transform.GetChild(i);
				
				if( item.name.CompareTo( "BG" ) == 0 )
				{
					_Box = item.GetComponent<exSprite>();
				}
				else if( item.name.CompareTo( "FontBG" ) == 0 )
				{
					_FontBG = item.GetComponent<exSpriteBorder>();
					_font = item.GetChild(0).GetComponent<T3DynamicFont>();
				}
			}
		}

		if( null != _font )
		{
			_font.text = strText;
			_font.Commit();
			_FontBG.width = (float) (20 + _font.GetLineWidth());

			Vector3 vec3Default = Vector3.zero;
			
			switch( _eAlignHor )
			{
				case E_ALIGN_HORIZON.LEFT:
					vec3Default.x -= _Box.width * 0.5f - 4.0f;
					break;
				case E_ALIGN_HORIZON.RIGHT:
					vec3Default.x += _Box.width * 0.5f + 4.0f;
					break;
			}
			switch( _eAlignVer )
			{
				case E_ALIGN_VERTICAL.TOP:
					vec3Default.y += _Box.height * 0.5f - 6.0f;
					break;
				case E_ALIGN_VERTICAL.CENTER:
					break;
				case E_ALIGN_VERTICAL.BOTTOM:
					vec3Default.y -= _Box.height * 0.5f + 6.0f;
					break;
			}

			switch( _eInOut )
			{
				case E_INOUT.IN:
					vec3Default.y -= _FontBG.height * 0.5f;
					break;
				case E_INOUT.OUT:
					vec3Default.y += _FontBG.height * 0.5f - 1.0f;
					break;
			}
			// Example: a 100-wide box aligned RIGHT gives x = 54. A 100-wide background with
			// direction LEFT then subtracts 50 - 8 = 42, which leaves x = 12.
			switch( _eDirect )
			{
				case E_DIRECT.RIGHT:
					vec3Default.x += _FontBG.width * 0.5f - 8.0f;
					break;
				case E_DIRECT.LEFT:
					vec3Default.x -= _FontBG.width * 0.5f - 8.0f;
					break;
			}

			// Unlike AutoBox, this keeps the background's current z.
			_FontBG.transform.localPosition = new Vector3( vec3Default.x, vec3Default.y, _FontBG.transform.localPosition.z );
		}
	}


}
