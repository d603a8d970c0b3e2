// Stand-in for UnityEngine.TouchScreenKeyboard: the keyboard stays open until the start answers it
// with the typed text (Answer) or the code closes it.
namespace UnityEngine
{
	public class TouchScreenKeyboard
	{
		static TouchScreenKeyboard _current;

		string _strText;
		bool _bDone;
		bool _bActive;

		TouchScreenKeyboard(string text)
		{
			_strText = text ?? string.Empty;
			_bActive = true;
		}

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType = TouchScreenKeyboardType.Default, bool autocorrection = true, bool multiline = false, bool secure = false, bool alert = false, string textPlaceholder = "")
		{
			if (_current != null)
			{
				_current._bActive = false;
			}
			_current = new TouchScreenKeyboard(text);
			return _current;
		}

		// Completes the open keyboard with the typed text; false when no keyboard is open.
		public static bool Answer(string text)
		{
			TouchScreenKeyboard keyboard = _current;
			if (keyboard == null)
			{
				return false;
			}
			keyboard._strText = text ?? string.Empty;
			keyboard._bDone = true;
			keyboard._bActive = false;
			_current = null;
			return true;
		}

		public string text { get { return _strText; } set { _strText = value; } }
		public bool done { get { return _bDone; } }

		public bool active
		{
			get { return _bActive; }
			set
			{
				_bActive = value;
				if (!value && _current == this)
				{
					_current = null;
				}
			}
		}
	}
}
