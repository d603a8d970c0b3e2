/*
 * Hands an item, or null, to AMiscGame.SetItem with a path built from this object's name.
 */
using UnityEngine;

public class ScheduleResultBonusItem : MonoBehaviour
{
    public void SetItem(Defines.STItems stItem)
    {
        AMiscGame.SetItem(string.Format("Item/{0}/ItemIcon", gameObject.name), stItem, 0.85f);
    }
}
