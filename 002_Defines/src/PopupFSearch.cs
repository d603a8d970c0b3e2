/*
 * Drives a friend-search popup built straight from a prefab. InstantiatePrefab loads it, adds this
 * component by name, registers it with the main menu and finds the team-name label, box and emblem
 * by path. Init then sets the texts, button tags, button image and visible children for search
 * types 1 to 5. OnTouchUp opens the on-screen keyboard, sends the request for the current type or
 * closes the keyboard. Update polls the keyboard so its text lands in the team-name label.
 */
using UnityEngine;

public class PopupFSearch : T3Popup
{
	public T3DynamicFont _fontTeamName;
	public GameObject _box;
	public GameObject _emblem;

	public T3BaseButton _btnAction;

	private int _iHomeFriendSearchType;
	public Defines.STFriend _stFriend;

	private TouchScreenKeyboard _touchKeyboard;

	public static T3Popup InstantiatePrefab(GameObject goParent, E_TYPE eType)
	{
        GameObject go = (GameObject)Instantiate(Resources.Load("Prefab/Popup/PopupFSearch")); 
		go.name = "PopupFSearch";
		// Z is forced to -100 before parenting, while the other coordinates keep their prefab
		// values.
		go.transform.localPosition = new Vector3(go.transform.localPosition.x, go.transform.localPosition.y, -100);
		T3BaseObject.SetParent(go, goParent, go.transform.localPosition, Vector3.one);

		// The component is added by its type name, so the class must stay named PopupFSearch for
		// the cast to work.
		PopupFSearch p	= (PopupFSearch)(T3Popup)go.AddComponent(go.name);
		SMainMenu._this.AddPopup(p);

		p.InitFind();

		//설정
		p._btnAction = p._goOK.GetComponent<T3BaseButton>();
		// Children are found by full path under the popup's object name, so renaming the object or
		// these children breaks the lookups.
		p._fontTeamName = GameObject.Find(go.name + "/bg/fontTeamName").GetComponent<T3DynamicFont>();
		p._box = GameObject.Find(go.name + "/bg/box");
		p._emblem = GameObject.Find(go.name + "/bg/emblem");

		p._bAbleHardBackButton = true;
		p.SetType(eType);

		// TweenText
		iTween.ScaleTo(p._goBG
			 , iTween.Hash(new object[] { "x", 1.0f, "y", 1.0f, "easeType", iTween.EaseType.easeInOutQuart, "time", TWEEN_TIME }));

		//초기화 값
		p.SetButtonTag(6018, 8000);

		return p;
	}
    
	public void Init(int iHomeFriendSearchType,Defines.STFriend stFriend)
	{
		_stFriend = stFriend;
		_iHomeFriendSearchType = iHomeFriendSearchType;

		// Type 1 is team-name entry with the input box. Type 2 shows stFriend's team name and
		// emblem. Types 3 to 5 only show a message, with tag 8000 on both buttons. Any other value
		// leaves the popup as InstantiatePrefab set it.
		switch (_iHomeFriendSearchType)
		{
			case 1:
				string strTextBtnTitle1 = string.Empty;
				string strTextTitle1_msg1 = string.Empty;

				if (StringData.dicGameText.ContainsKey(26)) strTextBtnTitle1 = StringData.dicGameText[26].GetDesc();
				if (StringData.dicGameText.ContainsKey(29)) strTextTitle1_msg1 = StringData.dicGameText[29].GetDesc();

				this.SetText(strTextBtnTitle1, strTextTitle1_msg1);

				AMisc.SetTextDynamic(_fontTeamName, string.Empty);
				SetButtonTag(6018, 8000);
				_box.SetActive(true);
				_emblem.SetActive(false);

				_btnAction.SetImage("Images/Common/popup_btn_yellow", string.Empty, string.Empty);

				break;

			case 2:
				string strTextBtnTitle2 = string.Empty;
				string strTextTitle2_msg2 = string.Empty;
				if (StringData.dicGameText.ContainsKey(27)) strTextBtnTitle2 = StringData.dicGameText[27].GetDesc();
				if (StringData.dicGameText.ContainsKey(30)) strTextTitle2_msg2 = StringData.dicGameText[30].GetDesc();

				this.SetText(strTextBtnTitle2, strTextTitle2_msg2);


				AMisc.SetTextDynamic(_fontTeamName, _stFriend._strFriendTeamName);
				_fontBody.transform.localPosition = new Vector3(0, -40, -1);
				SetButtonTag(6018, 8000);

				_btnAction.SetImage("Images/Common/btn_ok", string.Empty, string.Empty);
				_box.SetActive(false);
				_emblem.SetActive(true);

				// The emblem sits left of the centred name. With a 200-wide line, its x becomes
				// -100 - 52 = -152.
				int iWidth = _fontTeamName.GetLineWidth();

				//에블럼 위치 변환
				_emblem.transform.localPosition = new Vector3(-iWidth/2-52, _emblem.transform.localPosition.y, _emblem.transform.localPosition.z);
				// The emblem image is fetched by a name built from the friend's emblem ID, for
				// example emb12.
				AMisc.SetImageByWeb(_emblem, string.Format("emb{0}", (int)stFriend._sFriendEmblemID), "emblem");
				break;
			case 3:
				string strTextBtnTitle3 = string.Empty;
				string strTextTitle3_msg3 = string.Empty;
				if (StringData.dicGameText.ContainsKey(26)) strTextBtnTitle3 = StringData.dicGameText[26].GetDesc();
				if (StringData.dicGameText.ContainsKey(31)) strTextTitle3_msg3 = StringData.dicGameText[31].GetDesc();

				this.SetText(strTextBtnTitle3, strTextTitle3_msg3);


				AMisc.SetTextDynamic(_fontTeamName, string.Empty);
				// Types 3 to 5 put the body text back at y 0, undoing the -40 shift that type 2
				// applies.
				_fontBody.transform.localPosition = new Vector3(0, 0, -1);
				_btnAction.SetImage("Images/Common/popup_btn_yellow", string.Empty, string.Empty);
				SetButtonTag(8000, 8000);
				_box.SetActive(false);
				_emblem.SetActive(false);

				break;
			case 4:
				string strTextBtnTitle4 = string.Empty;
				string strTextTitle4_msg4 = string.Empty;
				if (StringData.dicGameText.ContainsKey(26)) strTextBtnTitle4 = StringData.dicGameText[26].GetDesc();
				if (StringData.dicGameText.ContainsKey(32)) strTextTitle4_msg4 = StringData.dicGameText[32].GetDesc();

				this.SetText(strTextBtnTitle4, strTextTitle4_msg4);


				AMisc.SetTextDynamic(_fontTeamName, string.Empty);
				_fontBody.transform.localPosition = new Vector3(0, 0, -1);
				_btnAction.SetImage("Images/Common/popup_btn_yellow", string.Empty, string.Empty);
				SetButtonTag(8000, 8000);

				_box.SetActive(false);
				_emblem.SetActive(false);
				break;
			case 5:
				string strTextBtnTitle5 = string.Empty;
				string strTextTitle5_msg5 = string.Empty;
				if (StringData.dicGameText.ContainsKey(26)) strTextBtnTitle5 = StringData.dicGameText[26].GetDesc();
				if (StringData.dicGameText.ContainsKey(33)) strTextTitle5_msg5 = StringData.dicGameText[33].GetDesc();

				this.SetText(strTextBtnTitle5, strTextTitle5_msg5);

				AMisc.SetTextDynamic(_fontTeamName, string.Empty);
				_fontBody.transform.localPosition = new Vector3(0, 0, -1);
				_btnAction.SetImage("Images/Common/popup_btn_yellow", string.Empty, string.Empty);
				SetButtonTag(8000, 8000);

				_box.SetActive(false);
				_emblem.SetActive(false);
				break;
		}
	}
	public override void Update()
	{
		this.UpdateKey();
	}

	void UpdateKey()
	{
		if (_touchKeyboard != null)
		{
			if (_touchKeyboard.done)
			{
				string s = _touchKeyboard.text;
				// The keyboard text is cut to ten characters, so "ABCDEFGHIJKL" becomes
				// "ABCDEFGHIJ". The reference is then dropped, so the result is read only once.
				if (10 < s.Length) s = s.Substring(0, 10);

				_fontTeamName.text = s;
				_fontTeamName.Commit();

				_touchKeyboard = null;
			}
		}
	}

	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		int iTag = button.iTag;

		switch (iTag)
		{
			case 6101:
				// The keyboard opens with the current label text. Init(1) then switches to entry
				// mode and empties the label, and UpdateKey writes the typed text back when the
				// keyboard is done.
				_touchKeyboard = TouchScreenKeyboard.Open(_fontTeamName.text, TouchScreenKeyboardType.EmailAddress);
			    this.Init(1, _stFriend);
                break;
			case 6018:
				switch (this.GetFriendSearchType())
				{
					case 1:
						// Type 1 sends request 31 with the label text as UTF-8 bytes and their
						// count. A null text sends nothing.
						string strTeamName = this.GetHomeFriendSearchTeamName();
						if (null == strTeamName)
							break;

					    System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
				        byte[] bytes = encoding.GetBytes(strTeamName);
						GlobalHome._this.Request(31, bytes.Length, bytes);
						break;
					case 2:
						// Types 2 and 9 send request 23 with the friend's team ID. Types 3 and 4
						// hide the popup, and other types do nothing.
						GlobalHome._this.Request(23, _stFriend._iFriendTeamID);
						break;
					case 3:
						Invisible(null, string.Empty);
						break;
					case 4:
						Invisible(null, string.Empty);
						break;
					case 9:
						GlobalHome._this.Request(23, _stFriend._iFriendTeamID);
						break;
				}
				break;
			case 8000:
				// Tag 8000 hides and forgets any open keyboard.
				if (_touchKeyboard != null) { _touchKeyboard.active = false; _touchKeyboard = null; }
				break;
		}
	}

	public string GetHomeFriendSearchTeamName()
	{
		return _fontTeamName.text;
	}
	public int GetFriendSearchType()
	{
		return this._iHomeFriendSearchType;
	}
}
