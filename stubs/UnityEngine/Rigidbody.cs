// Stand-in for UnityEngine.Rigidbody: keeps its settings; there is no physics simulation.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public bool freezeRotation;
	}
}
