/*
 * Cell of the popup list: shows the bound item's name and mirrors the item's _bSelected flag as
 * the button's checked state.
 */
using UnityEngine;

public class ShopPopItem : MonoBehaviour {
    public T3SpriteButton _sprBtn;
    public T3DynamicFont _dfontItemName;

    public Defines.STItems _stItem {
        get;
        set;
    }

    public void SetItem() {
        if( _stItem._bSelected ) {
            _sprBtn.SetChecked(true);
        } else {
            _sprBtn.SetChecked(false);
        }

        AMisc.SetTextDynamic(_dfontItemName, string.Format("{0}", _stItem._strItemName));
    }

    public void SetItemNull() {
        AMisc.SetTextDynamic(_dfontItemName, "");
    }

    /// <summary>
    /// 0 unchecks the button and 1 checks it; any other value is ignored.
    /// </summary>
    public void SelectItem(int selectType) {
        switch( selectType ) {
            case 0:
                _sprBtn.SetChecked(false);
                break;
            case 1:
                _sprBtn.SetChecked(true);
                break;
            default:
                break;
        }
    }
}
