// Stand-in for UnityEngine.Font: a named font; nothing is drawn.
namespace UnityEngine
{
	public class Font : Object
	{
		public Font() { }

		public Font(string name)
		{
			this.name = name;
		}
	}
}
