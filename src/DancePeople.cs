/*
 * Moves a character along a path of Transforms, either boarding (get-on) or leaving (get-off).
 * WalkToTarget sets the path and start index and precomputes walkTime. StartWalkToTarget turns on
 * the per-frame steering in Update, which turns toward the current point, advances at
 * walkForwardSpeed, eases height toward the ground found by SetGroundPosition, and requests
 * boarding or leaving sounds near the path's ends. Coming within 0.3 of the last point calls
 * FinishWalkToTarget, which tweens to that point's ground position and rotation, hides or shrinks
 * a boarder, and posts FreshGoodCount.
 */
using UnityEngine;
using DG.Tweening;


/// <summary>
/// DancePeople移動
/// </summary>
public class DancePeople : MonoBehaviour
{
    /// <summary>
    /// 移動路徑座標點Array
    /// </summary>
    public Transform[] walkPoints;
    /// <summary>
    /// 當前移動至第幾個座標點
    /// </summary>
    public int nowPoint;
    /// <summary>
    /// 是否開始移動
    /// </summary>
    public bool walkToTarget;
    /// <summary>
    /// 是否在上車狀態
    /// </summary>
    public bool inGetOnState = true;
    /// <summary>
    /// Detect座標Y位移
    /// </summary>
    public int groundDetectOffset = 1;
    /// <summary>
    /// DancePeople走動速度
    /// </summary>
    public float walkForwardSpeed = 1f;
    /// <summary>
    /// 在只貼齊地面狀態，Y軸跳動速度(In GetOn and GetOff state)
    /// </summary>
    public float walkUpSpeed = 0.5f;
    /// <summary>
    /// 地面貼齊現在點和下一個點判斷時間差，平滑速度變化
    /// </summary>
    public float detectAdvanceTime = 0.5f;

    /// <summary>
    /// Ground position the walker eases toward this frame; recomputed each Update and reused as the
    /// final tween target.
    /// </summary>
    public Vector3 newTargetPosition;
    public Vector3 currentDistanceVector;

    /// <summary>
    /// Ground sample ahead of the walker; only its y is used, to lift the target so slopes are
    /// climbed early.
    /// </summary>
    public Vector3 forwardTargetPoisiton;

    /// <summary>
    /// 檢測的碰撞的Layer
    /// </summary>
    public LayerMask groundLayer;

    /// <summary>
    /// Estimated remaining walk time in seconds, written by CaculateWalkTime.
    /// </summary>
    public float walkTime;

    /// <summary>
    /// When set, a finished boarder is deactivated; otherwise it is shrunk to 0.01 scale and
    /// restored to full scale when the next walk starts.
    /// </summary>
    public bool disableObjectWhenFinishGetOn;

    public Collider rayCastCollider;

    // Use this for initialization
    void Start()
    {
        PlayStand();
    }



    /// <summary>
    /// Sums the horizontal distance from the current position to walkPoints[nowPoint], then between
    /// each later pair, and divides by speed. Example: 3 units to the first point and 4 more to the
    /// second, at speed 1, gives walkTime 7.
    /// </summary>
    public float CaculateWalkTime()
    {
        float nowWalkDistance = 0;
        Vector3 nowDistanceVector = Vector3.zero;
        for (int a = nowPoint; a < walkPoints.Length; a++)
        {
            if (a == nowPoint)
            {
                nowDistanceVector = walkPoints[a].position - transform.position;
            }
            else
            {
                nowDistanceVector = walkPoints[a].position - walkPoints[a - 1].position;
            }
            // Dropping y keeps height changes from ground snapping out of the estimate.
            nowDistanceVector.y = 0;
            nowWalkDistance += nowDistanceVector.magnitude;
        }
        walkTime = nowWalkDistance / walkForwardSpeed;

        return walkTime;
    }

    public void WalkToTarget(Transform[] points, bool isGetIn, bool startWalk = false)

    {

        walkPoints = points;

        // A boarding walker on the positive-x side of the last point's local frame starts partway
        // along, at the index from busRoadInfo, instead of being placed on point 0 and grounded.
        // Only a get-off walk takes point 0's rotation.
        if (isGetIn && walkPoints[walkPoints.Length - 1].InverseTransformPoint(transform.position).x > 0)
        {
            nowPoint = CarParkGameRule.instanse.busRoadInfo.inverseGetInPointCount;
        }
        else
        {
            nowPoint = 0;
            transform.position = new Vector3(walkPoints[0].position.x, transform.position.y, walkPoints[0].position.z);
            transform.position = GetGroundPosition(transform.position);
            if (!isGetIn)
                transform.rotation = walkPoints[nowPoint].rotation;
        }



        inGetOnState = isGetIn;
        CaculateWalkTime();
        if (startWalk)
            StartWalkToTarget();
    }

    public void SkipWalk()
    {
        // Only a walk in progress is cut short; it moves to the end over 0.1 s and switches to
        // standing at once instead of cross-fading.
        if (walkToTarget)
            FinishWalkToTarget(0.1f,true);
    }

    public void StartWalkToTarget()
    {
        walkToTarget = true;
        PlayWalk();
        gameObject.SetActive(true);
        if (!disableObjectWhenFinishGetOn)
        {
            transform.localScale = Vector3.one;
        }
    }

    [ContextMenu("PlayWalk")]
    public void PlayWalk()
    {
        GetComponent<Animator>().CrossFade("IdleWalk", 0.1f);
    }

    /// <summary>
    /// 停止走動，恢復站立
    /// </summary>
    void FinishWalkToTarget(float crossFadeTime,bool withoutTween)
    {
        walkToTarget = false;
        if (inGetOnState)
        {
            if (disableObjectWhenFinishGetOn)
            {
                gameObject.SetActive(false);
            }
            else
            {
                transform.localScale = Vector3.one * 0.01f;
            }
        }

        newTargetPosition = GetGroundPosition(walkPoints[walkPoints.Length - 1].position);

        if (withoutTween)
        {
            // SetUpdate(true) runs the tweens on unscaled time, so they complete even while
            // Time.timeScale is 0.
            transform.DOMove(newTargetPosition, crossFadeTime).SetUpdate(true);
            transform.DORotate(walkPoints[walkPoints.Length - 1].rotation.eulerAngles, crossFadeTime).SetUpdate(true);
            PlayStand();
        }
        else
        {
            transform.DOMove(newTargetPosition, crossFadeTime).SetUpdate(true);
            transform.DORotate(walkPoints[walkPoints.Length - 1].rotation.eulerAngles, crossFadeTime).SetUpdate(true);
            PlayStand(crossFadeTime);
        }

        NotificationCenter.DefaultCenter.PostNotification(this, "FreshGoodCount");

    }

    void PlayStand(float crossFadeTime)
    {
        GetComponent<Animator>().CrossFade("IdleStand", crossFadeTime);
    }

    [ContextMenu("PlayStand")]
    void PlayStand()
    {
        GetComponent<Animator>().Play("IdleStand");
    }

    void SetSpeed()
    {
        GetComponent<Animator>().speed = 1;
    }

    void Update()
    {
        if (walkToTarget)
        {
            // Setting forward and then restoring the old rotation only extracts the yaw toward the
            // point; the actual turn is capped at 300 degrees per second.
            Quaternion oldRotation = transform.rotation;
            transform.forward = walkPoints[nowPoint].position - transform.position;
            Vector3 angleLook = new Vector3(0, transform.eulerAngles.y, 0);
            transform.rotation = oldRotation;
            transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(angleLook), 300 * Time.deltaTime);
            transform.Translate(0, 0, walkForwardSpeed * Time.deltaTime);

            currentDistanceVector = transform.position - walkPoints[nowPoint].position;
            currentDistanceVector.y = 0;

            // Farther than walkForwardSpeed*detectAdvanceTime from the point (0.5 with the
            // defaults), the ground is sampled here and ahead and the higher one is kept; closer
            // in, the point's own ground is the target.
            if (currentDistanceVector.magnitude > walkForwardSpeed * detectAdvanceTime)
            {
                newTargetPosition = GetGroundPosition(transform.position);

                forwardTargetPoisiton = GetGroundPosition(transform.position + transform.forward * walkForwardSpeed * detectAdvanceTime);
                if (forwardTargetPoisiton.y > newTargetPosition.y)
                {
                    newTargetPosition.y = forwardTargetPoisiton.y;
                }
            }
            else
            {
                newTargetPosition = GetGroundPosition(walkPoints[nowPoint].position);
            }
            // The dead band of walkUpSpeed*0.05 (0.025 with the defaults) stops the walker bobbing
            // around the target height.
            if (transform.position.y > newTargetPosition.y + walkUpSpeed * 0.05f)
            {
                transform.Translate(0, -walkUpSpeed * Time.deltaTime, 0);
            }
            else if (transform.position.y < newTargetPosition.y - walkUpSpeed * 0.05f)
            {
                transform.Translate(0, walkUpSpeed * Time.deltaTime, 0);
            }

            if (inGetOnState)
            {
                // Boarding sounds are requested on the last segment within getOnDistanceOffset of
                // its end; leaving sounds on the first segment once the walker is
                // getOffDistanceOffset from the start point.
                if (nowPoint == walkPoints.Length - 1 && currentDistanceVector.magnitude <= SoundsStmosphere.Instance.getOnDistanceOffset)
                {
                    SoundsStmosphere.Instance.PlayRandomGetOnSounds();
                }
            }
            else if (nowPoint == 1)
            {

                Vector3 distanceVector = transform.position - walkPoints[nowPoint - 1].position;
                distanceVector.y = 0;
                if (distanceVector.magnitude >= SoundsStmosphere.Instance.getOffDistanceOffset)
                {
                    SoundsStmosphere.Instance.PlayRandomGetOffSounds();
                }
            }

            // 0.3 is the arrival radius. Passing the last index ends the walk; while boarding,
            // each new point's name chooses the uphill or the normal walk animation.
            if (currentDistanceVector.magnitude < 0.3f)
            {
                nowPoint++;

                if (nowPoint == walkPoints.Length)
                {
                    FinishWalkToTarget(0.5f,false);
                }
                else if (inGetOnState)
                {
                    CheckUpHillState();
                }
            }


        }
    }

    void CheckUpHillState()
    {
        if (walkPoints[nowPoint].name.Contains("UphillWalk"))
        {
            GetComponent<Animator>().CrossFade("UphillWalk", 0.5f);
        }
        else
        {
            PlayWalk();
        }
    }


    public Vector3 GetGroundPosition(Vector3 sourcePosition)
    {
        return SetGroundPosition.GetGroundPosition(sourcePosition, groundDetectOffset, groundLayer);
    }

    /// <summary>
    /// True unless a boarding walk is still in progress; with an empty path it is false.
    /// </summary>
    public bool HasGetOn()
    {
        if (walkPoints.Length > 0)
        {
            if (!walkToTarget || !inGetOnState)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True only once a get-off walk has finished; with an empty path it is false.
    /// </summary>
    public bool HasGetOff()
    {
        if (walkPoints.Length > 0)
        {
            if (!walkToTarget && !inGetOnState)
            {
                return true;
            }
        }
        return false;
    }


}
