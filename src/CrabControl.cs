/*
 * Moves a sprite along a fixed horizontal leg that starts where it was enabled, pauses at the far
 * end, and sends it back to its start when a click lands near it. OnEnable and Start record the
 * start point. Update drives all motion from the shared targetPos, isShocked and isStay fields,
 * and the Animator mirrors the two flags each frame.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Rendering;

public class CrabControl : MonoBehaviour
{
    private Animator animator;
    private Transform fish;
    private float timer;
    private float shockDetectDistance;
    private float swimSpeed;
    private Vector3 startPos; 
    private Vector3 clickedPos; 
    private Vector3 targetPos;
    private Vector3 initPos;
    private Vector3 endPos;
    private bool isShocked;
    private bool isStay;
    private float shockTimer;
    private float stayTimer;
    [SerializeField]
    private AnimationCurve curve;
    [SerializeField]
    private bool goLeft = true;
    [SerializeField]
    private float moveDistance = 2f;  // distance to move from init pos
    private float stayPeriod = 15f;

    void Awake()
    {
        animator = GetComponent<Animator>();
        fish = transform;
    }

    // Start is called before the first frame update
    void Start()
    {
        initPos = fish.position;
        targetPos = GetEndPos();
        PickSpeed();
        // The hit radius is screen width divided by originWidth, so a width of 20 over an
        // originWidth of 10 gives 2.
        shockDetectDistance = 1f / ScreenHelper.originWidth * ScreenHelper.GetScreenWidth();
    }

    private void OnEnable()
    {
        // Unity runs OnEnable before Start on the first enable, so both set the same values. On a
        // later re-enable, the current position becomes the new start.
        initPos = fish.position;
        targetPos = GetEndPos();
        PickSpeed();
    }

    // Update is called once per frame
    void Update()
    {
        animator.SetBool("isShocked",isShocked);
        animator.SetBool("isStay",isStay);
        // if clicked
        if (Input.GetMouseButtonDown(0) && !isShocked)
        {
            // Any click while not shocked restarts the shock clock and ends the frame, even when
            // it misses, so movement skips that frame.
            startPos = fish.position;
            // get click point
            clickedPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            Vector3 v1 = fish.position;
            shockTimer = 0;
            v1.z = 0;
            clickedPos.z = 0;
            if(Vector3.Distance(v1, clickedPos) <= shockDetectDistance)
            {
                isShocked = true;
                targetPos = initPos;
            }
            return;
        } else 
        {
            if (fish.position == targetPos)
            {
                isShocked = false;
                shockTimer = 0;
                // The stay lasts until the whole seconds of stayTimer reach stayPeriod, about 15
                // to 16 seconds, and then the target reverts to initPos.
                if (Mathf.Floor(stayTimer) != stayPeriod)
                {
                    isStay = true;
                    stayTimer += Time.deltaTime;
                }
                else
                {
                    targetPos = initPos;
                    stayTimer = 0;
                    isStay = false;
                }
                return;
            }
            else if (isShocked)
            {
                shockTimer += Time.deltaTime;
                float t = 2;
                // The curve is sampled over two seconds starting from startPos, so the flee ends
                // only once the curve output carries the crab onto targetPos.
                float x = shockTimer / t;
                fish.position = Vector3.Lerp(startPos, targetPos, curve.Evaluate(x));
                return;
            }
            else
            {
                fish.position = Vector3.MoveTowards(transform.position, targetPos, swimSpeed * Time.deltaTime);
            }
        }
    }

    // getEndPos
    private Vector3 GetEndPos()
    {
        Vector3 endP = new Vector3(0, 0, 0);
        if(goLeft)
        {
            // With the default moveDistance of 2 and goLeft set, a start of (1, 3) gives (-1, 3,
            // 0).
            endP = new Vector3(initPos.x - moveDistance, initPos.y, 0);
        }
        else
        {
            endP = new Vector3(initPos.x + moveDistance, initPos.y, 0);
        }
        return endP;
    }

    // pick speed value
    private void PickSpeed()
    {
        swimSpeed = 0.15f;
    }
}
