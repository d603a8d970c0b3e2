// Stand-in for UnityEngine.Renderer: keeps enabled and its material; draws nothing.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		Material _material;

		public Material material
		{
			get
			{
				if ((object)_material == null) _material = new Material((Shader)null);
				return _material;
			}
			set { _material = value; }
		}
	}
}
