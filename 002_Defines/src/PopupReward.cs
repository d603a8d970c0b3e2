/// <summary>
/// Shows a mission reward popup whose message is built from the mission's reward type, and requests
/// the letter box count when its button is touched. InstantiatePrefab formats the reward text,
/// adjusts a Korean particle, and then hands the text and the matching button tag to the popup.
/// </summary>
public class PopupReward : T3Popup
{
	public static T3Popup	InstantiatePrefab(UnityEngine.GameObject	goParent,
											  T3Popup.E_TYPE			eType,
											  HomeMissions.STMission	stMission)
	{
		#region	// reward text
		string	strPopupText	= string.Empty;
		string	strRewardMsg	= StringData.dicPopupMsg[200001].GetDesc();
		switch (stMission._stMissionSheet.eRewardType)
		{
		// Fund and point rewards join the reward amount with the Lua string for the key FP or CP,
		// then put that into the message format.
		case Defines.E_QUEST_REWARD.FUND:     strPopupText	= string.Format(strRewardMsg, stMission._stMissionSheet.iReward + T3Lua.GetString("FP"));	break;
		case Defines.E_QUEST_REWARD.POINT:    strPopupText	= string.Format(strRewardMsg, stMission._stMissionSheet.iReward + T3Lua.GetString("CP"));	break;
		
		case Defines.E_QUEST_REWARD.LETTER_BOX_GROUP_ID:
			string	strRewardItemName	= string.Empty;
			
			
			// An item id missing from dicItemInfo leaves the name empty instead of throwing, so
			// the message still formats.
			if (StringData.dicItemInfo.ContainsKey(stMission._stMissionSheet.iReward))
			{
				strRewardItemName	= StringData.dicItemInfo[stMission._stMissionSheet.iReward].GetDesc();
			}
			
			
			strPopupText	= string.Format(strRewardMsg, strRewardItemName);
			break;
		}
		
		
		if (SharedData.GetCurrLanguage() == Defines.LanguageType.KOR && strPopupText.Length > 0)
		{
			// This reads the last character, so an empty string skips this step, for example a
			// reward type the switch above does not handle.
			bool	bIsHave	= AMisc.IsHaveJongSung(strPopupText.ToCharArray()[strPopupText.ToCharArray().Length - 1]);
			// The "을/를" placeholder takes the particle that fits whether IsHaveJongSung finds a
			// final consonant in the last character.
			if (bIsHave)
			{
				strPopupText	= strPopupText.Replace("을/를", "을");
			}
			else
			{
				strPopupText	= strPopupText.Replace("을/를", "를");
			}
		}
		#endregion
		
		
		T3Popup	kPopup	= T3Popup.InstantiatePrefab( goParent, eType, "PopupReward",true );
		kPopup.SetText(StringData.dicPopupMsg[200001].GetName(), strPopupText);
		kPopup.SetButtonTag(11401, 0);
		
		
		return kPopup;
	}
	
	
	
	public override void	OnTouchUp(T3BaseButton button, int iTouchIdx, UnityEngine.Vector2 vec2Hit)
	{
		switch (button.iTag)
		{
		case 11401:
			#region	// direct request letter box count
			// The popup is hidden first, then the message service is asked for the letter box
			// count.
			Invisible(null, string.Empty);
			
			
			BaseScene._loginNet._kProxyMessage.RequestLetterBoxCount(Defines.E_SERVICE.MESSAGE);
			#endregion
			break;
		}
	}
}
