/*
 * Moves a helper message panel from x 550 to x -200 and, while shown, bobs it vertically around
 * its starting height; MessageOut returns it to 550 and clears the text.
 */
using UnityEngine;

public class HomeHelperMessage : MonoBehaviour
{
	public GameObject _goHomeHelperMessage;
	public T3DynamicFont _dfontMessage;
	private bool _bUpdate;
	private float _fTime;
	private float _fTimeDelay;
	private float _fStartY;
	private float _fMoveY;
	private float _fPlusY;

	private void Awake()
	{
		this._bUpdate = false;
		this._goHomeHelperMessage.transform.localPosition = new Vector3(550f, this._goHomeHelperMessage.transform.localPosition.y, this._goHomeHelperMessage.transform.localPosition.z);
		this._fStartY = this._goHomeHelperMessage.transform.localPosition.y;
		this._fMoveY = 0f;
		this._fPlusY = 0.5f;
	}

	/// <summary>
	/// The bob offset is not reset, so a new message resumes from where the last one stopped.
	/// </summary>
	public void MessageIn()
	{
		this._goHomeHelperMessage.transform.localPosition = new Vector3(-200f, this._goHomeHelperMessage.transform.localPosition.y, this._goHomeHelperMessage.transform.localPosition.z);
		this._bUpdate = true;
		this._fTime = 0f;
		this._fTimeDelay = 0.2f;
	}

	public void MessageOut()
	{
		this._goHomeHelperMessage.transform.localPosition = new Vector3(550f, this._goHomeHelperMessage.transform.localPosition.y, this._goHomeHelperMessage.transform.localPosition.z);
		AMisc.SetTextDynamic(this._dfontMessage, string.Empty);
		this._bUpdate = false;
	}

	/// <summary>
	/// Every 0.2s the offset steps by 0.5 and reverses after leaving 0 to 2, running 0 up to 2.5
	/// and down to -0.5; keeping the leftover time keeps the pace steady.
	/// </summary>
	private void Update()
	{
		if (this._bUpdate)
		{
			this._fTime += Time.deltaTime;
			if (this._fTimeDelay <= this._fTime)
			{
				this._fTime -= this._fTimeDelay;
				this._fMoveY += this._fPlusY;
				if (0f > this._fMoveY || 2f < this._fMoveY)
				{
					this._fPlusY *= -1f;
				}
				this._goHomeHelperMessage.transform.localPosition = new Vector3(this._goHomeHelperMessage.transform.localPosition.x, this._fStartY + this._fMoveY, this._goHomeHelperMessage.transform.localPosition.z);
			}
		}
	}
}
