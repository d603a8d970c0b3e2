/*
 * Builds a confirmation popup for removing a friend. When its tagged button is pressed, it asks
 * the HomeFriends screen to delete the friend and then hides itself.
 */
using UnityEngine;

/// <summary>
/// 친구 삭제 여부를 확인하는 팝업.
/// </summary>
public class PopupFriendDelete : T3Popup {
	
	const int	EVENT_FRIEND_DELETE	= 11304;
	
	static public T3Popup InstantiatePrefab(GameObject goParent, E_TYPE eType)
	{
		T3Popup		result	= T3Popup.InstantiatePrefab(goParent, eType, "PopupFriendDelete");

		result.transform.localPosition	= new 
			Vector3(result.transform.localPosition.x, result.transform.localPosition.y, -400);
		
		result.name				= "PopupFriendDelete";
		
		result.SetText		(string.Empty,
		                     StringData.GetStringFromGameText(T3Lua.GetString("FRIEND_DELETE")));

		result.SetButtonTag	(EVENT_FRIEND_DELETE, 8000);
		
		return result;
	}
	
	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		// Touches are ignored while loading runs, so the delete cannot fire mid-load.
		if (true == T3Loading.IsRun())
		{	// 로딩 처리 중이면 리턴
			return;
		}
		
		int		iTag	= button.iTag;
		switch (iTag)
		{
		case EVENT_FRIEND_DELETE:
			{				
				// 친구 삭제 처리
				if (null != HomeFriends._this)
				{
					HomeFriends._this.DeleteFriend();
				}
				
				Invisible(null, string.Empty);
			}
			break;
		}
	}
}
