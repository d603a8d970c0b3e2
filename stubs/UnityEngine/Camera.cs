// Stand-in for UnityEngine.Camera: an orthographic view of the game's 1080x640 layout; draws nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Screen and world points convert orthographically whatever the projection; fieldOfView is
	/// ignored.
	/// </summary>
	public class Camera : Behaviour
	{
		static readonly List<Camera> _listCamera = new List<Camera>();

		public float depth;
		public float fieldOfView = 60f;
		public float orthographicSize = 320f;
		public float farClipPlane = 1000f;
		public int cullingMask = -1;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);

		public Camera()
		{
			_listCamera.Add(this);
		}

		// The first live camera tagged MainCamera, or else the first live camera.
		public static Camera main
		{
			get
			{
				_listCamera.RemoveAll(c => c._bDestroyed);
				Camera first = null;
				foreach (Camera c in _listCamera)
				{
					if (!c._bEnabled || !c._gameObject.activeInHierarchy) continue;
					if (c._gameObject.tag == "MainCamera") return c;
					if ((object)first == null) first = c;
				}
				// With no camera tagged MainCamera this stub falls back to the first live camera,
				// where Unity returns null.
				return first;
			}
		}

		float Unit { get { return 2f * orthographicSize / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float k = Unit;
			Transform t = transform;
			return t.position + t.rotation * new Vector3((position.x - Screen.width * 0.5f) * k, (position.y - Screen.height * 0.5f) * k, position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			float k = Unit;
			Transform t = transform;
			Vector3 v = Quaternion.Inverse(t.rotation) * (position - t.position);
			return new Vector3(v.x / k + Screen.width * 0.5f, v.y / k + Screen.height * 0.5f, v.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			return ScreenToWorldPoint(new Vector3(position.x * Screen.width, position.y * Screen.height, position.z));
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0f)), transform.forward);
		}

		internal static void Clear()
		{
			_listCamera.Clear();
		}
	}
}
