using UnityEngine;

/// <summary>
/// One friend cell of HomeFriends: name, emblem and league of the friend, and the cell buttons
/// (6021 match/accept, 6022 delete/ask/add, 6023 record, 6024 team info) carrying the friend.
/// </summary>
public class HomeFriend : MonoBehaviour
{
	public exSprite			_sprEmblem;
	public T3DynamicFont	_dfontTeamName;
	public T3DynamicFont	_dfontLeague;
	public T3BaseButton		_btnAction;
	public T3BaseButton		_btnDelete;
	public T3BaseButton		_btnRecord;
	public T3BaseButton		_btnInfo;

	public void SetHomeFriend(Defines.STFriend stFriend, GlobalHome.E_REQUEST eRequestType)
	{
		AMisc.SetImageByWeb(_sprEmblem.gameObject, string.Format("emb{0}", stFriend._sFriendEmblemID), "emblem");
		AMisc.SetTextDynamic(_dfontTeamName, stFriend._strFriendTeamName);
		AMisc.SetTextDynamic(_dfontLeague, AMiscGame.GetLeagueName((Defines.E_GAMESTYPE)stFriend._iGameType, stFriend._iGamesLevel));

		SetButton(_btnAction, 6021, stFriend, eRequestType == GlobalHome.E_REQUEST.LISTFRIEND || eRequestType == GlobalHome.E_REQUEST.LISTFRIEND_ACCEPT);
		SetButton(_btnDelete, 6022, stFriend, true);
		SetButton(_btnRecord, 6023, stFriend, eRequestType == GlobalHome.E_REQUEST.LISTFRIEND);
		SetButton(_btnInfo, 6024, stFriend, true);
	}

	void SetButton(T3BaseButton button, int iTag, Defines.STFriend stFriend, bool bVisible)
	{
		button.gameObject.SetActive(bVisible);
		button.iTag = iTag;
		button._obj = stFriend;
	}
}
