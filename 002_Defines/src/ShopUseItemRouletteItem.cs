/*
 * A roulette cell that shows an item's icon, loaded from the web by the item's image id.
 */
using UnityEngine;
using Defines;

public class ShopUseItemRouletteItem : MonoBehaviour
{
    public exSprite _sprItemIcon;

    public void SetItem(STItems stItems)
    {
        AMisc.SetImageByWeb(_sprItemIcon.gameObject, string.Format("item{0}", stItems._iResImageID), "item");
    }
}
