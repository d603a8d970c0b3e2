/*
 * Draws one shop list entry from its _stItem: the highlight, a web-loaded icon, the name and a
 * sale tag. SetItemNull blanks the entry, and SelectItem toggles its highlight.
 */
using UnityEngine;

public class ShopItem : MonoBehaviour
{
	public exSprite				_sprIcon;
	public T3DynamicFont		_dfontItemName;
	public GameObject			_goSelect;
	public exSprite				_sprEvent;
	
	private string[] strTagImg = {	"transparence",
									"tag_new",
									"tag_hot",
									"tag_event",
									"tag_sale"
	};

 	public Defines.STItems		_stItem
    {
        get;
        set;
    }

	/// <summary>
	/// _stItem must be set first. The icon key is "item" followed by _iResImageID, so 12 gives
	/// "item12". A non-empty group name is shown instead of the item name.
	/// </summary>
	public void SetItem()
	{
		if( _stItem._bSelected )
		{
			_goSelect.SetActive( true );
		}
		else
		{
			_goSelect.SetActive( false );
		}

		AMisc.SetImageByWeb( _sprIcon.gameObject, string.Format( "item{0}", _stItem._iResImageID ), "item" );

		// GroupName > 0 Item Display GroupName, Item Name overlap
		string		strItemName		=	string.IsNullOrEmpty( _stItem._strItemGroupName ) ? _stItem._strItemName : _stItem._strItemGroupName;

		AMisc.SetTextDynamic( _dfontItemName, string.Format( "{0}", strItemName ) );

		// event check
		if( _stItem._iSaleType > 0 )
		{
			AMisc.SetImage( _sprEvent, string.Format( "Images/Common/{0}", strTagImg[_stItem._iSaleType] ), false );
		}
		else
		{
			AMisc.SetImage( _sprEvent, AMiscGame._texTrans, false );
		}
	}

	public void SetItemNull()
	{
		_goSelect.SetActive( false );

		AMisc.SetImage( _sprIcon, AMiscGame._texTrans, false );
		AMisc.SetTextDynamic( _dfontItemName, string.Empty );

		AMisc.SetImage( _sprEvent, AMiscGame._texTrans, false );
	}

	/// <summary>
	/// 1 shows the highlight, 0 hides it, and any other value leaves it as it is.
	/// </summary>
	public void SelectItem( int selectType )
	{
		switch( selectType )
		{
		case 1:
			_goSelect.SetActive( true );
			break;
		case 0:
			_goSelect.SetActive( false );
			break;
		}
	}
}
