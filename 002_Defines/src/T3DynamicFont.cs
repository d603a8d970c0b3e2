using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Text label. The text may hold colour tags "&lt;c:rrggbb[aa]&gt;...&lt;/c&gt;"; Commit takes the
/// plain text and its size from it. Nothing is drawn.
/// </summary>
public class T3DynamicFont : MonoBehaviour
{
	public enum Effect
	{
		None,
		Shadow,
		Outline,
	}

	/// <summary>
	/// A colour tag: the plain-text characters from iStart (inclusive) to iEnd (exclusive) take
	/// color.
	/// </summary>
	public class STTag
	{
		public int iStart;
		public int iEnd;
		public Color color;
	}

	public int _iFontSize = 24;
	public float _fLineSpace = 0f;
	public Color _Color = Color.white;
	public Color _EffectColor = Color.black;
	public Effect _EffectStyle = Effect.None;
	public FontStyle _FontStyle = FontStyle.Normal;

	private string _strText = string.Empty;

	private string _strPlain = string.Empty;
	private List<STTag> _listTag = new List<STTag>();
	private bool _bDirty = true;

	public string text
	{
		get { return _strText; }
		set
		{
			_strText = value ?? string.Empty;
			_bDirty = true;
		}
	}

	/// <summary>
	/// The text without colour tags.
	/// </summary>
	public string plainText
	{
		get
		{
			Commit();
			return _strPlain;
		}
	}

	public void SetText(string strText)
	{
		text = strText;
		Commit();
	}

	public void Commit()
	{
		if (!_bDirty)
		{
			return;
		}
		_listTag.Clear();
		_strPlain = ParseTag(_strText, ref _listTag);
		_bDirty = false;
	}

	public int GetLineWidth()
	{
		float fMax = 0f;
		foreach (string strLine in plainText.Split('\n'))
		{
			fMax = Mathf.Max(fMax, GetWidth(strLine));
		}
		return (int)fMax;
	}

	public int GetLineHeight()
	{
		int iLines = plainText.Split('\n').Length;
		return (int)(iLines * _iFontSize + (iLines - 1) * _fLineSpace);
	}

	/// <summary>
	/// World position just after the last character, with the label's left edge at its position.
	/// </summary>
	public Vector3 GetLastFontWorldPos()
	{
		string[] astrLine = plainText.Split('\n');
		float fX = GetWidth(astrLine[astrLine.Length - 1]);
		float fY = -(astrLine.Length - 1) * (_iFontSize + _fLineSpace);
		return transform.TransformPoint(new Vector3(fX, fY, 0f));
	}

	private float GetWidth(string strLine)
	{
		float fWidth = 0f;
		foreach (char c in strLine)
		{
			// Hangul, CJK and other wide characters take a full em, the rest half of one.
			fWidth += (c >= 0x1100) ? _iFontSize : _iFontSize * 0.5f;
		}
		return fWidth;
	}

	/// <summary>
	/// Removes the colour tags from strText and lists them in listTag; returns the plain text.
	/// </summary>
	public static string ParseTag(string strText, ref List<STTag> listTag)
	{
		if (null == listTag)
		{
			listTag = new List<STTag>();
		}
		if (string.IsNullOrEmpty(strText))
		{
			return string.Empty;
		}

		System.Text.StringBuilder sb = new System.Text.StringBuilder(strText.Length);
		Stack<STTag> stackOpen = new Stack<STTag>();
		int i = 0;
		while (i < strText.Length)
		{
			if (strText[i] == '<')
			{
				int iClose = strText.IndexOf('>', i);
				if (iClose > i)
				{
					string strTag = strText.Substring(i + 1, iClose - i - 1);
					Color color;
					if (strTag.StartsWith("c:") && TryParseColor(strTag.Substring(2), out color))
					{
						STTag stTag = new STTag();
						stTag.iStart = sb.Length;
						stTag.iEnd = -1;
						stTag.color = color;
						stackOpen.Push(stTag);
						listTag.Add(stTag);
						i = iClose + 1;
						continue;
					}
					if (strTag == "/c")
					{
						if (stackOpen.Count > 0)
						{
							stackOpen.Pop().iEnd = sb.Length;
						}
						i = iClose + 1;
						continue;
					}
				}
			}
			sb.Append(strText[i]);
			i++;
		}
		while (stackOpen.Count > 0)
		{
			stackOpen.Pop().iEnd = sb.Length;
		}
		return sb.ToString();
	}

	private static bool TryParseColor(string strHex, out Color color)
	{
		color = Color.white;
		if (strHex.Length != 6 && strHex.Length != 8)
		{
			return false;
		}
		uint uValue;
		if (!uint.TryParse(strHex, System.Globalization.NumberStyles.HexNumber, null, out uValue))
		{
			return false;
		}
		if (strHex.Length == 6)
		{
			uValue = (uValue << 8) | 0xff;
		}
		color = new Color(((uValue >> 24) & 0xff) / 255f, ((uValue >> 16) & 0xff) / 255f, ((uValue >> 8) & 0xff) / 255f, (uValue & 0xff) / 255f);
		return true;
	}
}
