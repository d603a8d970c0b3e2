// Stand-in for UnityEngine.Material and Shader: keep their settings; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		readonly Dictionary<string, Color> _dicColor = new Dictionary<string, Color>();

		public Shader shader;
		public Texture mainTexture;
		public Vector2 mainTextureScale = Vector2.one;
		public Vector2 mainTextureOffset = Vector2.zero;

		public Material(Shader shader)
		{
			this.shader = shader;
		}

		public void SetColor(string propertyName, Color color) { _dicColor[propertyName] = color; }

		public void SetTextureScale(string propertyName, Vector2 scale)
		{
			// Names other than _MainTex are ignored here, while Unity keeps a scale for each
			// texture property.
			if (propertyName == "_MainTex") mainTextureScale = scale;
		}
	}

	public sealed class Shader : Object
	{
		Shader() { }

		public static Shader Find(string name)
		{
			Shader s = new Shader();
			s.name = name;
			return s;
		}
	}
}
