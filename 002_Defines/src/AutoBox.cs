/*
 * Sizes a bordered box and places a text label, with its own border background, at a chosen spot
 * around it. SetSize resizes the box and finds the "Crop" and "FontBG" children. SetText stores
 * the text and lays out the label, and it repeats that child lookup itself if the box was never
 * found. The alignment, in/out and direction settings and the label fields are inherited from
 * BaseAuto.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AutoBox : BaseAuto
{
	exSpriteBorder _Box;

	void Start()
	{}

	void Update()
	{}

	/// <summary>
	/// Sets the border size, then scans the direct children by exact name. The "Crop" sprite is
	/// made 10 units smaller than the box in each direction, so a 200 by 100 box gives a 190 by 90
	/// crop.
	/// </summary>
	public void SetSize( int iWidth, int iHeight )
	{
		_Box = GetComponent<exSpriteBorder>();
		_Box.width = iWidth;
		_Box.height = iHeight;

		exSprite sprite = null;

		for( int i=0; i<transform.childCount; ++i )
		{
			Transform item = transform.GetChild(i);

			if( item.name.CompareTo( "Crop" ) == 0 )
			{
				sprite = item.GetComponent<exSprite>();
			}
			else if( item.name.CompareTo( "FontBG" ) == 0 )
			{
				_FontBG = item.GetComponent<exSpriteBorder>();
				_font = item.GetChild(0).GetComponent<T3DynamicFont>();
			}
		}

		if( null != sprite )
		{
			sprite.width = _Box.width - 10.0f;
			sprite.height = _Box.height - 10.0f;
		}
	}

	public override void SetText( string strText )
	{
		_strText = strText;

		SetText_( _strText );
	}


	
	/// <summary>
	/// The label background is made as wide as the rendered line plus 20, then moved from the box
	/// centre in four additive steps: horizontal alignment, vertical alignment, in/out and
	/// direction. Example with a 200 by 100 box and a 100 by 30 background, set to LEFT, TOP, OUT
	/// and RIGHT: x = -96, y = 46, OUT adds 14 for y = 60, RIGHT adds 50 for x = -46. The
	/// background is placed at (-46, 60, -1).
	/// </summary>
	private void SetText_( string strText )
	{
		// 버튼이 툴에서 사용되는 경우 초기화가 제대로 되지 않는것 보정
		if( null == _Box )
		{
			exSprite sprite = null;
			_Box = GetComponent<exSpriteBorder>();

			for( int i=0; i<transform.childCount; ++i )
			{
				Transform item = transform.GetChild(i);
				
				if( item.name.CompareTo( "Crop" ) == 0 )
				{
					sprite = item.GetComponent<exSprite>();
				}
				else if( item.name.CompareTo( "FontBG" ) == 0 )
				{
					_FontBG = item.GetComponent<exSpriteBorder>();
					_font = item.GetChild(0).GetComponent<T3DynamicFont>();
				}
			}

			if( null != sprite )
			{
				sprite.width = _Box.width - 10.0f;
				sprite.height = _Box.height - 10.0f;
			}
		}

		if( null != _font )
		{
			_font.text = _strText;
			_font.Commit();

			_FontBG.width = (float) (20 + _font.GetLineWidth());

			Vector3 vec3Default = Vector3.zero;

			// CENTER, like any value without a case here, leaves x at the box centre.
			switch( _eAlignHor )
			{
				case E_ALIGN_HORIZON.LEFT:
					vec3Default.x -= _Box.width * 0.5f - 4.0f;
					break;
				case E_ALIGN_HORIZON.RIGHT:
					vec3Default.x += _Box.width * 0.5f - 6.0f;
					break;
			}
			switch( _eAlignVer )
			{
				case E_ALIGN_VERTICAL.TOP:
					vec3Default.y += _Box.height * 0.5f - 4.0f;
					break;
				case E_ALIGN_VERTICAL.CENTER:
					break;
				case E_ALIGN_VERTICAL.BOTTOM:
					vec3Default.y -= _Box.height * 0.5f + (_FontBG.height - 5.0f);
					break;
			}

			switch( _eInOut )
			{
				case E_INOUT.IN:
					vec3Default.x += 1.0f;
					vec3Default.y -= _FontBG.height * 0.5f;
					break;
				case E_INOUT.OUT:
					vec3Default.y += _FontBG.height * 0.5f - 1.0f;
					break;
			}
			switch( _eDirect )
			{
				case E_DIRECT.RIGHT:
					vec3Default.x += _FontBG.width * 0.5f;
					break;
				case E_DIRECT.LEFT:
					vec3Default.x -= _FontBG.width * 0.5f;
					break;
			}

			_FontBG.transform.localPosition = new Vector3( vec3Default.x, vec3Default.y, -1.0f );
		}
	}


}
