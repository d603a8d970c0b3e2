// Stand-in for UnityEngine.ParticleSystem: keeps play state and start size; emits nothing.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public float startSize = 1f;
		bool _bPlaying;

		public void Play() { _bPlaying = true; }

		public void Stop() { _bPlaying = false; }
	}
}
