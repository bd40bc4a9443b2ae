/*
 * Drives a traffic car along a spline path. It keeps a target point a fixed distance ahead on the
 * path and steers toward it each frame. When the car comes within 3 units of that point, it picks
 * the next one. At the end of a path it continues on the next path, which the TrafficPointInfo on
 * the path's last visible control point chooses. In ghost mode the model and collider are hidden
 * and GhostMove only advances nowDistance by real time, so SetGhost(false) can drop the car back
 * at the place it would have reached. Collisions and qualifying triggers hand the car to physics
 * (isRun false), and ReBack resumes driving later.
 */
using UnityEngine;
using DG.Tweening;


//普通车辆的交通ai
public class AICar : MonoBehaviour
{
    public CurvySpline path;

    public float speed = 3.0f;

    public float steerSpeed = 100;

    public int dir = 1;

    public bool isRun = true;

    // Use this for initialization
    void Start()
    {
        // Components are cached first because SetGhost and the collision and trigger handlers use
        // aiRigidbody and aiCollider without checking them again.
        CheckComponent();

        totleDistance = path.Length;
        // nowTF (0 at the path start, 1 at its end) is turned into a distance, and the car is then
        // snapped to the spline at that TF with the spline's orientation.
        nowDistance = path.TFToDistance(nowTF);
        transform.position = path.MoveByLengthFast(ref nowTF, ref dir, 0.01f, CurvyClamping.Loop);
        transform.rotation = path.GetOrientationFast(nowTF);

        // The target is seeded at the car itself; GetNextTarget then moves it stepDistance further
        // along the path.
        targetPosition = transform.position;

        GetNextTarget();

    }

    void CheckComponent()
    {
        if (aiRigidbody == null)
        {
            aiRigidbody = gameObject.GetComponent<Rigidbody>();
        }

        if(aiCollider == null)
        {
            aiCollider = gameObject.GetComponent<Collider>();
        }
    }

    /// <summary>
    /// Distance added to nowDistance for each new target; together with the 3-unit arrival radius
    /// in AICtrl, it sets how far ahead the car aims.
    /// </summary>
    public float stepDistance = 3;

    // Update is called once per frame
    void Update()
    {

        // Driving waits until a path is assigned and reports that it is initialized.
        if (path == null || !path.IsInitialized)
            return;

        if (isRun)
        {
            AICtrl();
        }
    }

    private Vector3 vec3 = Vector3.zero;
    private void AICtrl()
    {
        if (!isGhost)
        {
            // In local space, z is how far ahead the target lies and x how far to the side.
            vec3 = transform.InverseTransformPoint(targetPosition);

            if (vec3.z >= 0)
            {
                transform.Translate(0, 0, speed * Time.deltaTime);
                // Atan(x/z) is the heading error in radians, so the turn rate grows with the
                // error; e.g. a target at x=1, z=1 gives 0.785 × 100 × 0.02 s ≈ 1.57 degrees this
                // frame.
                transform.Rotate(0, Mathf.Atan(vec3.x / vec3.z) * steerSpeed * Time.deltaTime, 0);
            }
            else
            {
                // The target is behind the car, so it keeps moving and turns at a fixed steerSpeed
                // degrees per second until the target is ahead again.
                transform.Translate(0, 0, speed * Time.deltaTime);
                transform.Rotate(0, steerSpeed * Time.deltaTime, 0);
            }

            for (int i = 0; i < wheels.Length; i++)
            {
                // Wheel spin is visual only and scales with speed.
                wheels[i].Rotate(speed * 100 * Time.deltaTime, 0, 0);
            }

            Vector3 nowP = transform.position;

            Vector3 tgP = targetPosition;

            // Heights are zeroed so the arrival test is horizontal and slopes cannot keep the car
            // from reaching its target.
            nowP.y = 0;
            tgP.y = 0;

            if (Vector3.Distance(nowP, tgP) <= 3)
            {
                GetNextTarget();
            }
        }
        else
        {

        }

    }

    /// <summary>
    /// While true, AICtrl does nothing and GhostMove is what advances the car's progress.
    /// </summary>
    public bool isGhost = false;

    /// <summary>
    /// 开启车辆宿主状态
    /// </summary>
    /// <param name="isOpen">是否开启宿主状态</param>
    public void SetGhost(bool isOpen)
    {
        // Leaving ghost mode rebuilds the position from nowDistance, so the car reappears where
        // its ghost progress has reached.
        if (isOpen == false)
        {
            carModel.SetActive(true);

            aiCollider.enabled = true;

            nowTF = path.DistanceToTF(nowDistance);
            transform.position = path.MoveByLengthFast(ref nowTF, ref dir, 0.01f, CurvyClamping.Loop);
            transform.rotation = path.GetOrientationFast(nowTF);

            targetPosition = transform.position;

            // Pitch and roll are flattened so the car stands upright; only the yaw of the spline
            // orientation is kept.
            transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);


            CheckComponent();
            aiRigidbody.isKinematic = false;
            // Velocity is cleared so no physics motion left from before the ghost phase carries
            // over.
            aiRigidbody.velocity = Vector3.zero;
            GetNextTarget();

            isRun = true;

            // The trigger count restarts at zero so ReBack is not held back by overlaps counted
            // before the car was hidden.
            triggerNumber = 0;
        }
        else
        {
            CheckComponent();
            aiRigidbody.isKinematic = true;

            carModel.SetActive(false);

            aiCollider.enabled = false;


            // Starts the real-time clock that GhostMove measures from.
            lastTime = Time.realtimeSinceStartup;
        }

        isGhost = isOpen;

    }

    public GameObject carModel;

    public float nowTF = 0;//当前行驶线的当前tf值，可用于求取当前点

    public Vector3 targetPosition = Vector3.zero;

    public float totleDistance = 0;//总的行驶线的一条线距离
    public float nowDistance = 0;//当前行驶路线的距离总和，可以用于跳转点

    void GetNextPath()
    {
        // The next path comes from the TrafficPointInfo on this spline's last visible control
        // point, so that component must be present there.
        path = path.LastVisibleControlPoint.GetComponent<TrafficPointInfo>().GetNextPath();

        totleDistance = path.Length;
        nowTF = 0;
        nowDistance = path.TFToDistance(nowTF);

        targetPosition = path.MoveBy(ref nowTF, ref dir, 0.01f, CurvyClamping.Loop);
    }

    /// <summary>
    /// 计算一个曲线上的一个给定了长度以后的点做为目标点
    /// </summary>
    void GetNextTarget()
    {
        // A nowTF of 1 means the last target was the path end, so the car switches path instead of
        // stepping further.
        if (nowTF >= 1)
        {
            GetNextPath();
            return;
        }
        nowDistance += stepDistance;

        nowTF = path.DistanceToTF(nowDistance);

        // If the step overshoots the end, the target is placed at TF 0.99 and nowTF is set to 1,
        // so the next call switches path. E.g. with length 50 and nowDistance 48, adding 3 gives
        // 51 and takes this branch.
        if (nowTF >= 1)
        {
            nowTF = 0.99f;
            targetPosition = path.MoveByLengthFast(ref nowTF, ref dir, 0,CurvyClamping.Clamp);
            nowTF = 1;
        }
        else
        {
            targetPosition = path.MoveByLengthFast(ref nowTF, ref dir, 0,CurvyClamping.Clamp);
        }
    }

    void OnDrawGizmos()
    {
        if (!debug)
            return;

        if (!isGhost)
        {
            Gizmos.color = Color.green;
            // Green marks a driving car and blue a ghost; both draw a sphere of radius 5 at
            // NowPosition.
            Gizmos.DrawSphere(NowPosition(), 5f);
        }
        else
        {
            Gizmos.color = Color.blue;
            Gizmos.DrawSphere(NowPosition(), 5f);
        }
    }

    public bool debug = false;

    private double lastTime = 0;

    public Vector3 NowPosition()
    {
        // As a side effect, nowTF is overwritten from nowDistance.
        nowTF = path.DistanceToTF(nowDistance);

        return path.MoveFast(ref nowTF, ref dir, 0, CurvyClamping.Clamp);

    }

    public void GhostMove()
    {
        // Advances by speed times real seconds since lastTime, independent of Time.timeScale; e.g.
        // speed 3 over 2 s adds 6.
        nowDistance += speed * (Time.realtimeSinceStartup - (float)lastTime);

        if (nowDistance > totleDistance)
        {
            // GetNextPath restarts at distance 0 of the new path, so any overshoot past
            // totleDistance is dropped.
            GetNextPath();
        }

        lastTime = Time.realtimeSinceStartup;
    }

    [SerializeField]
    private int triggerNumber = 0;

    public LayerMask groundLayer;

    void FixedUpdate()
    {
    }

    void OnCollisionEnter(Collision collision)
    {
        // Compares the layer name of the other object's root with "Vehicle".
        if(LayerMask.LayerToName(collision.gameObject.transform.root.gameObject.layer) == "Vehicle")
        {
            CheckComponent();
            aiRigidbody.isKinematic = false;
            // Physics takes over with a forward velocity equal to the driving speed; isRun false
            // stops AICtrl.
            aiRigidbody.velocity = transform.forward * speed;

            isRun = false;

            Invoke("ReBack", 4);
        }
    }

    void ReBack()
    {
        // While triggers still overlap, ReBack retries every 4 seconds.
        if(triggerNumber > 0)
        {
            Invoke("ReBack", 4);
            return;
        }

        // A 1-unit ray downward along the car's own up axis; if the car is tipped over or not on
        // groundLayer, isRun stays false and nothing here schedules another try.
        if (Physics.Raycast(transform.position + transform.up * 0.1f, -transform.up, 1f, groundLayer))
        {
            isRun = true;
        }


    }

    void OnTriggerEnter(Collider other)
    {
        if (TriggerCondition(other))
        {
            CheckComponent();
            aiRigidbody.isKinematic = false;
            // Triggers push the car forward more gently than collisions (2 instead of speed).
            aiRigidbody.velocity = transform.forward * 2;

            isRun = false;

            triggerNumber++;
        }
    }

    private static bool TriggerCondition(Collider other)
    {
        // Any solid collider qualifies; a trigger qualifies only if its name contains "car" and it
        // is on the Vehicle layer.
        return !other.isTrigger || (other.gameObject.name.Contains("car") && other.gameObject.layer == LayerMask.NameToLayer("Vehicle"));
    }

    void OnTriggerExit(Collider other)
    {

        if (TriggerCondition(other))
        {
            triggerNumber--;
            // The count is clamped at zero, and ReBack is scheduled once the last qualifying
            // trigger has left.
            if (triggerNumber <= 0)
            {
                triggerNumber = 0;
                Invoke("ReBack", 4);
            }
        }
    }

    public LayerMask Vehicle;

    public Transform[] wheels;

    public Rigidbody aiRigidbody;
    public Collider aiCollider;
}
