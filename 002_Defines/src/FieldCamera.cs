/*
 * Positions a follow camera in LateUpdate according to the static nCameraMode, shared by all
 * instances. The modes are a dynamic chase of target with timed special shots, a simple
 * fixed-pitch follower, and a fixed overhead view. In dynamic mode, SetGoalKick, SetFreeKick,
 * SetCornerKick, Zoom, RollBack and SetNearLine store Time.time to start an effect. A stored value
 * of zero means the effect is off, and each effect clears itself after a fixed duration. Detail,
 * Detail2, UpdateNear and UpdateRollback change fYInit and fZInit, the height offset and minimum z
 * that UpdateDynamic uses to place the camera.
 */
using UnityEngine;

public class FieldCamera : MonoBehaviour
{
    const float Y_INIT = 100.0f;
    const float Y_SIMPLE = 120.0f;
    public const float Z_INIT = -300.0f;
    public const float Z_INIT2 = -350.0f;
    public const float Y_DETAIL = 30.0f;
    public const float Y_DETAIL2 = 5.0f;

    /// <summary>
    /// Camera height above target in dynamic mode. Detail modes and the near-line dip change it;
    /// otherwise it is Y_INIT.
    /// </summary>
    public float fYInit = Y_INIT;
    public float fZCheck = 200.0f;
    /// <summary>
    /// Lowest z the dynamic camera may take. It is Z_INIT normally and Z_INIT2 in detail modes.
    /// </summary>
    public float fZInit = Z_INIT;

    const float FOV_BASIC = 55.0f;
    const float FOV_DIFF = 40.0f;
    const float TERM_ZOOM = 1.0f;
    float TERM_INTRO = 5.0f;
    const float ZCHECK_SIZE_IN = -200.0f;

    const float TERM_GOAL_KICK = 5.0f;
    const float TERM_FREE_KICK = 3.0f;
    const float TERM_NEAR_LINE = 5.0f;
    const float TERM_ROLLBACK = 1.0f;
    const float NEAR_X = 200.0f;

    public float dampingP;
    public float dampingH;
    public bool smooth;
    public Transform target;
    public static int nCameraMode = CAM_MODE_DYNAMIC;
    private Camera cam;
    private float tickZoom;
    private float fGoalKick;
    private Vector3 vecGoalKick;
    private float fFreeKick;
    private float fNearline;
    private float fYNear;
    private float fOldNear;
    private float fBackupY;
    private float fRollback;
    private float fStartIntro;

    public const int CAM_MODE_NUM = 3;
    public const int CAM_MODE_DYNAMIC = 0;
    public const int CAM_MODE_SIMPLE = 1;
    public const int CAM_MODE_TOP = 2;

    public void InitPos()
    {
        transform.position = new Vector3(0, 150, Z_INIT);
        transform.localRotation = Quaternion.Euler(new Vector3(20, 0, 0));
    }

    void LateUpdate()
    {
        if (nCameraMode == CAM_MODE_DYNAMIC)
        {
            UpdateDynamic();
        }
        else if (nCameraMode == CAM_MODE_SIMPLE)
        {
            UpdateSimple();
        }
        else if (nCameraMode == CAM_MODE_TOP)
        {
            UpdateTop();
        }
    }

    /// <summary>
    /// The camera always turns smoothly toward target. An active goal-kick or free-kick hold skips
    /// all position updates and also skips the zoom update.
    /// </summary>
    void UpdateDynamic()
    {
        if (target)
        {
            if (smooth)
            {
                Quaternion rotationTarget =
                    Quaternion.LookRotation(target.position - transform.position);
                transform.rotation = Quaternion.Slerp(transform.rotation,
                        rotationTarget, Time.deltaTime * dampingH);

                if (fGoalKick != 0.0f)
                {
                    // The goal-kick hold lasts TERM_GOAL_KICK seconds and pins the camera at
                    // vecGoalKick on every frame.
                    if (Time.time > fGoalKick + TERM_GOAL_KICK)
                    {
                        fGoalKick = 0.0f;
                    }
                    else
                    {
                        GoalKick();
                    }

                    return;
                }
                else if (fFreeKick != 0.0f)
                {
                    // A free kick freezes the position set by SetFreeKick or SetCornerKick for
                    // TERM_FREE_KICK seconds. Only the rotation keeps following.
                    if (Time.time > fFreeKick + TERM_FREE_KICK)
                    {
                        fFreeKick = 0.0f;
                    }

                    return;
                }


                // near line
                if (fNearline != 0.0f)
                {
                    UpdateNear();
                }
                else
                {
                    UpdateRollback();
                }

                // Example: target z of -50 gives -250, which is kept. Target z of -150 gives -350,
                // which is raised to fZInit (-300 normally).
                float fZ = target.position.z - fZCheck;
                if (fZ < fZInit)
                {
                    fZ = fZInit;
                }

                float fY = target.position.y + fYInit;

                if (fNearline == 0.0f)
                {
                    // A near-line dip starts when at least 20 s (TERM_NEAR_LINE × 4) have passed
                    // since the last one, target is deeper than z -200, and target is more than
                    // 200 from the centre line in x.
                    if (Time.time > fOldNear + TERM_NEAR_LINE * 4.0f)
                    {
                        if (target.position.z < ZCHECK_SIZE_IN)
                        {
                            if (Mathf.Abs(target.position.x) > NEAR_X)
                            {
                                SetNearLine();
                            }
                        }
                    }
                }


                // X uses dampingP as its lerp factor, z uses plain deltaTime, and y is set
                // directly, so height changes from fYInit take effect without smoothing.
                transform.position = new Vector3(
                            Mathf.Lerp(transform.position.x, target.position.x, Time.deltaTime * dampingP)
                            , fY
                            , Mathf.Lerp(transform.position.z, fZ, Time.deltaTime)
                );
            }
            else
            {
                transform.LookAt(target);
            }

            if (tickZoom != 0.0f)
            {
                UpdateZoom();
            }
        }
    }

    void UpdateSimple()
    {
        if (target == null)
        {
            return;
        }

        // Fixed 40° pitch at height 120, trailing target by 150 in z.
        transform.rotation = Quaternion.Euler(new Vector3(40, 0, 0));

        transform.position = new Vector3(
            Mathf.Lerp(transform.position.x, target.position.x, Time.deltaTime)
            , Y_SIMPLE
            , Mathf.Lerp(transform.position.z, target.position.z - 150, Time.deltaTime)
        );

        // Clamps z to the range -480 to -80 after the lerp.
        if (-80.0f < transform.position.z)
        {
            transform.position = new Vector3(
                    transform.position.x,
                    transform.position.y,
                    -80.0f
            );
        }
        else if (-480.0f > transform.position.z)
        {
            transform.position = new Vector3(
                    transform.position.x,
                    transform.position.y,
                    -480.0f
            );
        }
    }

    void UpdateTop()
    {
        // Reset on every frame, so the overhead view ignores target.
        transform.localPosition = new Vector3(0, 600, 0);
        transform.localRotation = Quaternion.Euler(new Vector3(90, 0, 0));
    }

    void Start()
    {
        if (rigidbody)
        {
            rigidbody.freezeRotation = true;
        }

        cam = GetComponent<Camera>();
    }

    /// <summary>
    /// True only when the camera is behind z -410 and lower than Y_DETAIL (30).
    /// </summary>
    public bool HideSignBoard()
    {
        if (transform.position.z < -410.0f)
        {
            if (transform.position.y < Y_DETAIL)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Over TERM_ZOOM (1 s), the field of view follows 55 - sin(kT·π)·40. It narrows to 15 at the
    /// halfway point and then returns to 55, where it is fixed once the time is up.
    /// </summary>
    void UpdateZoom()
    {
        float kZChk = Time.time;
        if (kZChk > tickZoom + TERM_ZOOM)
        {
            tickZoom = 0.0f;

            cam.fieldOfView = FOV_BASIC;

            return;
        }

        float kT = (kZChk - tickZoom) / TERM_ZOOM;					// 0.0f ~ 1.0f
        float kT2 = 0.1f + kT;
        if (kT2 > 1.0f)
        {
            kT2 = 1.0f;
        }

        cam.fieldOfView = FOV_BASIC - Mathf.Sin(kT * Mathf.PI) * FOV_DIFF;
    }

    public void Zoom()
    {
        tickZoom = Time.time;
    }

    void GoalKick()
    {
        transform.position = vecGoalKick;

        transform.rotation =
            Quaternion.LookRotation(target.position - transform.position);
    }

    public void SetGoalKick(Vector3 vecPos)
    {
        // Mirrors a fixed point to the quadrant of vecPos by the signs of x and z. Example: (-300,
        // 0, 20) gives (-440, 16, 65).
        Vector3 vecKeep = new Vector3(440.0f, 16.0f, 65.0f);
        if (vecPos.x < 0.0f)
        {
            vecKeep.x *= -1.0f;
        }

        if (vecPos.z < 0.0f)
        {
            vecKeep.z *= -1.0f;
        }

        vecGoalKick = vecKeep;

        fGoalKick  = Time.time;
    }

    public void SetFreeKick(Vector3 vecPos)
    {
        transform.position = vecPos;
		
        fFreeKick = Time.time;

        Detail();
		
        ImmediateLook();
    }

    public void SetCornerKick()
    {
        fFreeKick = Time.time;

        // Detail runs first, so the position below already uses Y_DETAIL and Z_INIT2 with the same
        // formula as UpdateDynamic.
        Detail();

        float fZ = target.position.z - fZCheck;
        if (fZ < fZInit)
        {
            fZ = fZInit;
        }

        float fY = target.position.y + fYInit;

        transform.position = new Vector3(
                target.position.x
                , fY
                , fZ
            );

        ImmediateLook();
    }

    void ImmediateLook()
    {
        transform.rotation =
            Quaternion.LookRotation(target.position - transform.position);
    }

    public void Detail()
    {
        // fBackupY is set to Y_INIT so a later rollback returns to the normal height.
        fBackupY = Y_INIT;
        fYInit = Y_DETAIL;
        fZInit = Z_INIT2;
    }

    public void Detail2()
    {
        fBackupY = Y_INIT;
        fYInit = Y_DETAIL2;
        fZInit = Z_INIT2;
    }

    public bool IsDetail()
    {
        // Also true in the middle of a rollback or near-line dip, because fYInit is then an
        // interpolated value.
        if (fYInit != Y_INIT)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Runs only while no near-line dip is active. Over TERM_ROLLBACK (1 s), fYInit moves linearly
    /// from Y_DETAIL to fBackupY, for example reaching 65 at 0.5 s when fBackupY is 100. It then
    /// restores fZInit to Z_INIT.
    /// </summary>
    void UpdateRollback()
    {
        if (fRollback != 0.0f)
        {
            float kZChk = Time.time;
            if (kZChk > fRollback + TERM_ROLLBACK)
            {
                fRollback = 0.0f;

                fYInit = fBackupY;
                fZInit = Z_INIT;

                return;
            }

            float kT = (kZChk - fRollback) / TERM_ROLLBACK;
            fYInit = kT * fBackupY + (1.0f - kT) * Y_DETAIL;
        }
    }

    void UpdateNear()
    {
        if (fNearline != 0.0f)
        {
            float kZChk = Time.time;
            if (kZChk > fNearline + 5.0f)
            {
                fNearline = 0.0f;
                fRollback = 0.0f;

                fBackupY = Y_INIT;
                fYInit = fBackupY = Y_INIT;
                fZInit = Z_INIT;

                return;
            }

            // The 5 s dip is split into quarters of kT. The first quarter lowers the height to 5,
            // the middle half leaves fYInit where it is, and the last quarter raises it back to
            // fBackupY.
            float kT = (kZChk - fNearline) / TERM_NEAR_LINE;

            if (kT < 0.25f)
            {
                float dRatio = 1.0f - 5.0f / fYNear;
                // Equivalent to fYNear - (fYNear - 5)·sin(2π·kT). With fYNear = 100 it gives 100 -
                // 95·0.707 ≈ 32.8 at kT = 0.125 and exactly 5 at kT = 0.25.
                fYInit = fYNear - Mathf.Sin(kT * 2.0f * Mathf.PI) * fYNear * dRatio;
            }
            else if (kT > 0.75f)
            {
                float dRatio = 1.0f - 5.0f / fBackupY;
                // At kT = 0.75 the sine is 1 and the height is 5. At kT = 1 the sine is 0 and the
                // height is fBackupY.
                fYInit = fBackupY - Mathf.Sin((kT - 0.5f) * 2.0f * Mathf.PI) * fBackupY * dRatio;
            }
        }
    }

    public void RollBack()
    {
        fRollback = Time.time;
    }

    void SetNearLine()
    {
        // fOldNear keeps the start time so UpdateDynamic can enforce the 20 s gap between dips.
        fNearline = Time.time;
        fOldNear = Time.time;
        fYNear = fYInit;

        fBackupY = Y_INIT;
    }
}
