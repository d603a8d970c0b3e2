/*
 * Keeps a camera near a target at a yaw offset from the target's facing. InitPos snaps it into
 * place and enables the given collider. LateUpdate then eases height, yaw, position and look
 * direction toward the wanted pose each frame. StopCeremoney only disables that collider.
 */
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
	public Transform target;
  protected SphereCollider collider;

	/// <summary>
	/// The camera is placed against the rotated forward; an offset of 180 would put it directly in
	/// front of the target, so 160 places it about 20 degrees off the target's front.
	/// </summary>
	public float AngleOffset = 160f; 
	public float distance = 10.0f;
	public float height = 5.0f;
	public float heightLook = 5.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	
  public void StopCeremoney()
  {
    if (collider != null)
      collider.enabled = false;
  }

  /// <summary>
  /// Call before relying on LateUpdate; it sets the target and places the camera at the wanted pose
  /// with no damping.
  /// </summary>
  public void InitPos( Transform trTarget, SphereCollider col)
  {
    collider = col;
    if (collider != null)
      collider.enabled = true;

    target = trTarget;
        
    float wantedRotationAngle = target.eulerAngles.y + AngleOffset;

    float wantedHeight = target.position.y + height;
    float currentRotationAngle = transform.eulerAngles.y;
    float currentHeight = transform.position.y;
        
    Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
    Quaternion wantedRotation = Quaternion.Euler (0, wantedRotationAngle, 0);
    currentRotation = wantedRotation;
        
    currentHeight = wantedHeight;
        
    Vector3 pos = target.position;
    // The first placement is 5 units farther out than the distance LateUpdate eases toward, so the
    // camera then closes in.
    pos -= currentRotation * Vector3.forward * (distance + 5.0f);
    pos.y = currentHeight;        
    transform.position = pos;
    
    Vector3 lookTarget = target.position;
    lookTarget.y += heightLook;
    
    Quaternion lookRotation = Quaternion.LookRotation (lookTarget - transform.position);
    transform.rotation = lookRotation;
  }

	void LateUpdate () {
		if (!target)
			return;
		
		float wantedRotationAngle = target.eulerAngles.y + AngleOffset;

		float wantedHeight = target.position.y + height;
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
		
		Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
		Quaternion wantedRotation = Quaternion.Euler (0, wantedRotationAngle, 0);
		// The blend factor is damping times frame time, e.g. 3 × 1/60 ≈ 0.05 of the remaining yaw
		// per frame at 60 fps.
		currentRotation = Quaternion.Slerp (currentRotation, wantedRotation, rotationDamping * Time.deltaTime);
		
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		
		Vector3 pos = target.position;
		pos -= currentRotation * Vector3.forward * distance;
        pos.y = currentHeight;        
		// The position is lerped a second time toward the already damped pose, so the camera
		// trails more than the rotation and height factors alone would cause.
		transform.position = Vector3.Lerp(transform.position, pos, heightDamping*Time.deltaTime);

		Vector3 lookTarget = target.position;
		lookTarget.y += heightLook;

		Quaternion lookRotation = Quaternion.LookRotation (lookTarget - transform.position);
		transform.rotation = Quaternion.Slerp (transform.rotation, lookRotation, Time.deltaTime * rotationDamping);
	}
}
