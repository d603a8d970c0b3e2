using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 게임시스템에 관련된 메시지를 출력. ex) 이벤트 메시지, 카드뽑기 후 이미지 출력
/// count가 0가 되면 출력하지 않는다.
/// </summary>
public class HomeSystemBar : MonoBehaviour
{
	/// <summary>
	/// Last started instance; DeDestroy clears it, and it is not cleared automatically when the
	/// object goes away.
	/// </summary>
	public static HomeSystemBar	_this;	
	
	T3DynamicFont		_fontCur;	// 현재 출력중인 폰트
	public T3DynamicFont	_font1;
	public T3DynamicFont	_font2;
	public T3DynamicFont	_font3;
	
	/// <summary>
	/// Static, so queued notices outlive this instance and are reused by the next one; Start only
	/// creates it when null.
	/// </summary>
	static List<STMessage>	_list;

	/// <summary>
	/// True from the moment a message is taken until its trailing edge passes x = 0, which frees
	/// the next font buffer.
	/// </summary>
	bool			_bScroll;
	
	void Start()
	{
		_this		= this;
	
		if (null == _list)
		{
			_list		= new List<STMessage>();
		}
		
		_fontCur	= _font1;
		_fontCur.transform.localPosition	= new Vector3(100, _fontCur.transform.localPosition.y,
														  _fontCur.transform.localPosition.z);
		
		CheckShow();
	}

	void Update()
	{
		Show();
	}
	
	/// <summary>
	/// 이펙트 메시지를 추가하고 출력(큐에 대기시킨후)
	/// </summary>
	/// <param name="strNoti">str noti.</param>
	public void AddNoti(Defines.ENUM_MESSENGERTYPE eType, string strNoti)
	{
		gameObject.SetActive(true);
		
		// 상시 출력을 다시 출력할 경우 이전 상시는 지운다.
		if (eType == Defines.ENUM_MESSENGERTYPE.ENUM_PERMANENT)
		{
			// Removes only the first permanent entry, so at most one permanent notice is kept in
			// the queue.
			for (int i=0; i<_list.Count; i++)
			{
				if (_list[i].eType == Defines.ENUM_MESSENGERTYPE.ENUM_PERMANENT)
				{
					_list.RemoveAt(i);
					break;
				}
			}
		}
		
		STMessage		stMsg		= new STMessage();
		stMsg.eType					= eType;

		// Py Game에서 던져준 언어와 게임의 언어 설정은 다를수 있다. 국가가 다르면 해당 국가 기본언어로 출력
		if (eType == Defines.ENUM_MESSENGERTYPE.ENUM_GETCARD)
		{
			stMsg.strNoti			= strNoti;
		}
		else
		{
			// 한국 3 한글 5 English 7 Português 9 日本語 Español
			string[] strNotis		= strNoti.Split(new char[]{'_'});
			Dictionary<string, string> dicLan	= new Dictionary<string, string>();
			for (int i=1; i<strNotis.Length; )
			{
				string		key = strNotis[i++];
				string		value = strNotis[i++];
				
				dicLan.Add(key, value);
			}
			
			string	strCurLan		= SharedData.GetStrLanguage(SharedData.GetCurrLanguage());
			// If the current language has no entry, an empty string is queued and still scrolls.
			stMsg.strNoti			= string.Empty;
			if (dicLan.ContainsKey(strCurLan))
			{
				stMsg.strNoti		= dicLan[strCurLan];
			}
		}
		
		_list.Add(stMsg);

		CheckShow();
	}
	
	/// <summary>
	/// 상시 메시지를 제거.
	/// </summary>
	public void RemoveNoti()
	{
		// Also deletes only the first permanent entry; a message already on screen keeps
		// scrolling.
		for (int i=0; i<_list.Count; i++)
		{
			if (_list[i].eType == Defines.ENUM_MESSENGERTYPE.ENUM_PERMANENT)
			{
				_list.RemoveAt(i);
				break;
			}
		}
	}
	
	/// <summary>
	/// Runs every frame. The three fonts rotate 1→2→3→1, so a new message can start before the
	/// previous one has fully left.
	/// </summary>
	void Show()
	{
		// 현재 이동중이면 리턴
		if (_bScroll)
		{	// 텍스트가 나타나기 시작했는지 체크
			
			// 텍스트의 길이를 구한다
			float width = _fontCur.GetLineWidth();
			// 텍스트의 x 포지션
			float x		= _fontCur.transform.localPosition.x + width;
			// 텍스트가 0위치 까지 오지 않았는지 체크
			if (0 > x)
			{
				// 현재 출력중인 버퍼 설정
				if (_font1 == _fontCur)
				{
					_fontCur = _font2;
				}
				else if (_font2 == _fontCur)
				{
					_fontCur = _font3;
				}
				else if (_font3 == _fontCur)
				{
					_fontCur = _font1;
				}
				_bScroll	= false;
			}
			else
			{
				// Wait until the text is fully left of x = 0 before starting the next one.
				return;
			}
		}
		// 대기중인 큐에 출력할 텍스트가 있다면 출력
		if (null != _list && 0 < _list.Count)
		{
			_bScroll		= true;
			
			STMessage	stMessage = _list[0];
			_list.RemoveAt(0);
			
			// Start at x = 550 and tween to -(550 + width), so the whole line crosses from right
			// to left at 180 units per second. For example, a width of 200 travels 1300 units,
			// which takes about 7.2 s.
			_fontCur.gameObject.transform.localPosition 	= new Vector3(550f, _fontCur.gameObject.transform.localPosition.y, _fontCur.gameObject.transform.localPosition.z);
			AMisc.SetTextDynamic	(_fontCur, stMessage.strNoti);
			
			float width		= _fontCur.GetLineWidth();
			iTween.MoveTo(_fontCur.gameObject,
			              iTween.Hash("x"		    , -(550f + width),
			            "islocal"	, true,
			            "speed"		, 180,
			            "oncompletetarget", this.gameObject,
			            "oncomplete", "OnTweenOutComplete"));
			
			if (stMessage.eType == Defines.ENUM_MESSENGERTYPE.ENUM_PERMANENT)
			{	// 상시 출력 타입의 경우 상시 출력을 위해
				// Permanent messages go back to the end of the queue, so they repeat after the
				// other messages.
				_list.Add(stMessage);
			}
		}
	}
	
	void OnTweenOutComplete()
	{
		CheckShow();
	}
	
	/// <summary>
	/// Only acts on an empty queue. While any font is still tweening it re-checks every 2 s; in
	/// debug mode it then queues the test string.
	/// </summary>
	void CheckShow()
	{
		if (0 == _list.Count)
		{
			if (true == iTween.IsPlaying(_font1.gameObject)
			    || true == iTween.IsPlaying(_font2.gameObject)
			    || true == iTween.IsPlaying(_font3.gameObject)
			    )
			{
				Invoke("CheckShow", 2);
				return;
			}
			
			if (testCode)
			{
				if (_list.Count > 0)
				{
					_list.RemoveAt(0);
				}
				TestTextTurnOn("ABCDEFGHIJKLMNOPQRSTUVWXYZ_0123456789");
			}
		}
	}
	
	public bool IsShow()
	{
		return gameObject.activeInHierarchy;
	}
	
	public void TestTextTurnOn(string text)
	{
		AddNoti(Defines.ENUM_MESSENGERTYPE.ENUM_GETCARD, text);
		testCode = true;
	}
	
	public void TestTextTurnOff()
	{
		testCode = false;
	}
	
	public static void DeDestroy()
	{
		_this	= null;
	}
	
	// 디버깅용
	bool testCode = false;
	
	/// <summary>
	/// 시스템을 출력하기 위한 구조체.
	/// </summary>
	private class STMessage
	{	
		public Defines.ENUM_MESSENGERTYPE eType;
		public string	strNoti;
	};
}
