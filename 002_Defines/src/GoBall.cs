using UnityEngine;

public class GoBall : MonoBehaviour
{
	// Engine field units to field-object units: the engine's goal line at STADIUM_FIELD_MAX_X is the pitch's GROUND_HALF_WIDTH.
	public static float FIELD_SCALE = MPGame.GROUND_HALF_WIDTH / MPGame.STADIUM_FIELD_MAX_X;
	public const float RADIUS = 1.5f;
	public const float HOLD_HEIGHT = 12.0f;

	public bool bAttached;

	private GOPlayer _plHolder;
	private bool _b3D = true;
	private bool _bMove;
	private Vector3 _vecTarget;
	private float _fSpeed;

	public void Set3D(bool b3D)
	{
		_b3D = b3D;
	}

	public void Attach(GOPlayer plHolder)
	{
		_plHolder = plHolder;
		bAttached = true;
		_bMove = false;
	}

	public void Detach()
	{
		_plHolder = null;
		bAttached = false;
	}

	public bool IsHeldBy(GOPlayer plHolder)
	{
		return bAttached && _plHolder == plHolder;
	}

	// Called each frame of play after the engine has stepped: the ball heads for the engine's ball position
	// and reaches it within one engine step. The 2D view is a flat picture, so the ball stays on the ground there.
	// Before the engine's first frame there is no position to read.
	public void UpdateTime()
	{
		if (bAttached || 0 == FcmCallback.GetCurrentFrameCount())
		{
			return;
		}

		Vector3 vBall = FcmCallback.GetBall(SharedData.iReserve);
		float fY = _b3D ? vBall.y * FIELD_SCALE + RADIUS : RADIUS;
		_vecTarget = new Vector3(vBall.x * FIELD_SCALE, fY, vBall.z * FIELD_SCALE);
		_fSpeed = Vector3.Distance(transform.localPosition, _vecTarget) / AiManager.AI_TIME;
		_bMove = true;
	}

	void Update()
	{
		if (bAttached)
		{
			if (_plHolder == null)
			{
				Detach();
				return;
			}

			transform.position = _plHolder.transform.position + new Vector3(0f, HOLD_HEIGHT, 0f);
			return;
		}

		if (!_bMove)
		{
			return;
		}

		Vector3 vPos = transform.localPosition;
		Vector3 vDir = _vecTarget - vPos;
		float fDist = vDir.magnitude;
		float fStep = _fSpeed * Time.deltaTime;
		if (fDist <= fStep)
		{
			transform.localPosition = _vecTarget;
			_bMove = false;
			return;
		}

		transform.localPosition = vPos + vDir * (fStep / fDist);
	}
}
