/*
 * Wanders a sprite sideways along one of three seaweed rows, steering toward seven fixed turning
 * points where it may hop to another row, pausing at random and darting away when tapped. Awake
 * sets screen bounds and the turning points before placing the sprite, and Start loads the day or
 * night tuning before the first destination and speed are drawn. Update runs the movement from the
 * shared targetPos. On each arrival it picks a new target, speed and freeze chance. The isFrozen,
 * timer and frozenPeriod fields pass a pause between PickFrozen, DoFrozen and DoShockedMove.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Rendering;


public class CrabControl_old : MonoBehaviour
{
    /// <summary>
    /// Candidate pause lengths in seconds, and PickFrozen draws one entry with equal odds.
    /// </summary>
    private float[] DAY_FROZEN_TIMES = new float[2]{5, 10};
    private float[] NIGHT_FROZEN_TIMES = new float[2]{5, 10};
    private float DAY_MAX_SPEED = 0.25f;
    private float DAY_MIN_SPEED = 0.05f;
    private float NIGHT_MAX_SPEED = 0.25f;
    private float NIGHT_MIN_SPEED = 0.05f;
    /// <summary>
    /// Percent chance of a pause on each arrival.
    /// </summary>
    private int DAY_FROZEN_PROB = 30;
    private int NIGHT_FROZEN_PROB = 30;
    /// <summary>
    /// The three row heights. Position and target y values are compared to these exactly, which
    /// works because every y is copied from these fields.
    /// </summary>
    private float seaWeed0_Y = -4.26f;
    private float seaWeed1_Y = -3.13f;
    private float seaWeed2_Y = -2.08f;
    /// <summary>
    /// Only used to build the targetPoints array in InitValue.
    /// </summary>
    private List<Vector3> targetPointsList = new List<Vector3>();
    private float[] frozenTimes;
    private float maxSpeed;
    private float minSpeed;
    /// <summary>
    /// Percent chances passed to PickRandom. With 100, the row branches of PickDestination always
    /// aim at a turning point of the row.
    /// </summary>
    private int PICK_RANDOM_PROB = 100;
    private int PICK_NEXT_LEVEL_PROB = 50;
    public int frozenProb;
    private Animator animator;
    /// <summary>
    /// Shortest step RandomWalk takes away from the current x.
    /// </summary>
    private float xSlopeRange; 
    private float ySlopeRange; 
    /// <summary>
    /// Bounds of the sideways step taken when fleeing from a tap.
    /// </summary>
    private float x_shocked_max_slope_range; 
    private float x_shocked_min_slope_range; 
    private Transform fish;       
    private Vector3 targetPos;  
    private bool faceLeft;  
    private float swimSpeed;  
    /// <summary>
    /// Keeps Unity from serializing this public field, so the Inspector never supplies its value.
    /// </summary>
    [System.NonSerialized]
    public bool isFrozen;
    /// <summary>
    /// PickFrozen sets the pause length, and timer counts up toward it while frozen.
    /// </summary>
    private float frozenPeriod;
    private float timer; 
    /// <summary>
    /// Horizontal walking bounds. Several methods recompute maxX, because it is narrower on the
    /// seaWeed1_Y row.
    /// </summary>
    private float minX;
    private float maxX;
    private float minY;
    private float maxY;
    private Vector3 point1;
    private Vector3 point2;
    private Vector3 point3;
    private Vector3 point4;
    private Vector3 point5;
    private Vector3 point6;
    private Vector3 point7;
    /// <summary>
    /// Turning points tested by IsTurningPoint, in the same order as point1 to point7.
    /// </summary>
    private Vector3[] targetPoints;
    private float shockDetectDistance;
    private Vector3 startPos; 
    private Vector3 clickedPos; 
    private bool isShocked;
    private float shockTimer;
    [SerializeField]
    private AnimationCurve curve;
    private System.DateTime currentTime;
    /// <summary>
    /// Set from the local clock in Update, so it still holds 0 when Start calls
    /// ValueChangeWithTime.
    /// </summary>
    private int hour;

    void Awake()
    {
        animator = GetComponent<Animator>();
        fish = transform;
        // InitValue must run first, because PickInitPosition reads minX and maxX.
        InitValue();
        PickInitPosition();
    }

    private void InitValue()
    {
        var spriteRenderer = fish.GetComponent<SpriteRenderer>();
        var initHeight = -2.4f;
        if(spriteRenderer.GetComponent<Renderer>().sortingLayerName == "GreyFish" || spriteRenderer.GetComponent<Renderer>().sortingLayerName == "SnowFish" || spriteRenderer.GetComponent<Renderer>().sortingLayerName == "PurpleFish")
        {
            initHeight = -2.4f;
        }
        if(spriteRenderer.GetComponent<Renderer>().sortingLayerName == "OrangeFish" || spriteRenderer.GetComponent<Renderer>().sortingLayerName == "GoldFish" || spriteRenderer.GetComponent<Renderer>().sortingLayerName == "Cranberry")
        {
            initHeight = -3.2f;
        }
        // The margin is 8 percent of screen height. For a 10 by 6 screen, the offset is 0.48,
        // which makes minX -4.52 and maxX 4.52.
        var offset = ScreenHelper.GetScreenHeight() * 0.08f;
        minX = -1 * (ScreenHelper.GetScreenWidth() / 2) + offset;
        maxX = ScreenHelper.GetScreenWidth() / 2 - offset;
        // initHeight is a fraction of screen height in tenths, e.g. -2.4 gives minY at -0.24 of the
        // height.
        minY = ScreenHelper.GetScreenHeight() * (initHeight / 10);
        maxY = ScreenHelper.GetScreenHeight() / 2 - offset;
        xSlopeRange = ScreenHelper.GetXSlopeRange();
        ySlopeRange = ScreenHelper.GetYSlopeRange();
        x_shocked_max_slope_range = ScreenHelper.GetXCrabShockedMaxSlopeRange();
        x_shocked_min_slope_range = ScreenHelper.GetXCrabShockedMinSlopeRange();
        ScreenHelper.GetObjectScale();
        shockDetectDistance = 1f / ScreenHelper.originWidth * ScreenHelper.GetScreenWidth();
        
        // Rows hold these points: seaWeed0_Y holds point3 and point7, seaWeed1_Y holds point1 and
        // point5, and seaWeed2_Y holds point2, point4 and point6.
        point1 = new Vector3(2.13f, seaWeed1_Y, 0f);
        point2 = new Vector3(3.18f, seaWeed2_Y, 0f);
        point3 = new Vector3(1f, seaWeed0_Y, 0f);
        point4 = new Vector3(-2.07f, seaWeed2_Y, 0f);
        point5 = new Vector3(-5.25f, seaWeed1_Y, 0f);
        point6 = new Vector3(-4.20f, seaWeed2_Y, 0f);
        point7 = new Vector3(-6.38f, seaWeed0_Y, 0f);
        targetPointsList.Add(point1);
        targetPointsList.Add(point2);
        targetPointsList.Add(point3);
        targetPointsList.Add(point4);
        targetPointsList.Add(point5);
        targetPointsList.Add(point6);
        targetPointsList.Add(point7);
        targetPoints = targetPointsList.ToArray();
    }

    void Start()
    {   
        // The speed range has to be loaded before PickSpeed draws from it.
        ValueChangeWithTime();
        PickDestination();
        PickSpeed();
    }

    // pick intial position when the game start
    private void PickInitPosition()
    {
        var yPos = 0f;
        // The integer overload excludes its upper bound, so this yields 0, 1 or 2.
        var layerSelector = Random.Range(0, 3); // randomly pick layer to init the fish
        switch(layerSelector)
        {
            case 0:
                yPos = seaWeed2_Y;
                fish.GetComponent<Renderer>().sortingLayerName = "Seaweed2";
                break;
            case 1:
                yPos = seaWeed1_Y;
                fish.GetComponent<Renderer>().sortingLayerName = "Seaweed1";
                break;
            case 2:
                yPos = seaWeed0_Y;
                fish.GetComponent<Renderer>().sortingLayerName = "Seaweed0";
                break;
        }
        if(yPos == seaWeed1_Y)
                 {
                     // The middle row uses a wider right margin. For a 10 by 6 screen, maxX
                     // becomes 5 minus about 2.02, roughly 2.98.
                     var layerOffset = ScreenHelper.GetScreenHeight() * 0.33633295f;
                     maxX = ScreenHelper.GetScreenWidth() / 2 - layerOffset;
                 }
        // The float overload of Random.Range is used here, so x lies anywhere between minX and
        // maxX.
        fish.position = new Vector3(Random.Range(minX, maxX), yPos, 0f);
        Debug.Log("initposition: " + fish.position.ToString());
    }

    // Update is called once per frame
    void Update()
    {
        // Update value once time change
        currentTime = System.DateTime.Now;
        hour = currentTime.Hour;
        // updatespeed once night has come
        if(TimerHelper.IsNightTime(hour) && maxSpeed != NIGHT_MAX_SPEED)
        {
            ValueChangeWithTime();
        }
        // update speed once day time comes
        else if(TimerHelper.IsDayTime(hour) && maxSpeed != DAY_MAX_SPEED)
        {
            ValueChangeWithTime();
        }
        animator.SetBool("isFrozen",isFrozen);
        // if clicked
        if (Input.GetMouseButtonDown(0) && !isShocked)
        {
            // Any click while not shocked resets the shock clock and ends the frame, even on a
            // miss, so movement skips that frame.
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
                DoShockedMove();
            }
            return;
        }

        // A frozen crab stays put until DoFrozen's timer reaches frozenPeriod.
        if(isFrozen)
        {
            DoFrozen();
            return;
        }

        if (fish.position == targetPos)
        {
            // Every arrival, shocked or not, draws a fresh destination, speed and freeze chance,
            // in that order.
            isShocked = false;
            shockTimer = 0;
            PickDestination();
            PickSpeed();
            PickFrozen();
            return;
        }
        else
        {
            if(isShocked)
            {
                shockTimer += Time.deltaTime;
                // The flee is sampled over two seconds of curve time, measured from startPos.
                float t = 2;
                float x= shockTimer / t;
                fish.position = Vector3.Lerp(startPos, targetPos, curve.Evaluate(x));
                return;
            } else 
            {
                fish.position = Vector3.MoveTowards(transform.position, targetPos, swimSpeed * Time.deltaTime);
            }
        }
    }

    // do shocked move
    private void DoShockedMove()
    {
        // A tap ends the freeze as if its period had passed, so UnDoFrozen clears timer and period
        // and the next freeze counts from zero.
        if(isFrozen)
        {
            isFrozen = false;
            // Setting timer to frozenPeriod makes the check in UnDoFrozen pass at once.
            timer = frozenPeriod;
            UnDoFrozen();
        }
        PickDestinationAfterShocked();
    }

    // do frozen
    private void DoFrozen()
    {
        timer += Time.deltaTime;
        UnDoFrozen();
    }

    // undo frozen after certain time
    private void UnDoFrozen()
    {
        // Resetting frozenPeriod to 0 is harmless, because PickFrozen sets it again on the next
        // arrival.
        if(timer >= frozenPeriod)
        {
            isFrozen = false;
            frozenPeriod = 0f;
            timer = 0f;
        }
    }

    // pick new destination after shocked
    private void PickDestinationAfterShocked()
    {
        // This is a coin flip for direction, because the integer range 0 to 2 yields 0 or 1.
        var isRight = Random.Range(0,2) == 1;
        if(fish.position.y == seaWeed1_Y)
        {
            var layerOffset = ScreenHelper.GetScreenHeight() * 0.33633295f;
            maxX = ScreenHelper.GetScreenWidth() / 2 - layerOffset;
        }
        else 
        {
            var offset = ScreenHelper.GetScreenHeight() * 0.08f;
            maxX = ScreenHelper.GetScreenWidth() / 2 - offset;
        }
        Debug.Log("PickDestinationAfterShocked [" + x_shocked_max_slope_range.ToString() + ", " + x_shocked_min_slope_range.ToString() + "]");
        if(isRight) // go to right
        {
            // The flee goes the chosen way unless the farthest step would cross the boundary, and
            // then it goes the other way. With minX -4.52, maxX 4.52 and bounds of 1 and 3, x 0
            // going right lands between 1 and 3. At x 2, the test 5 < 4.52 fails, so the target
            // lies between 1 and -1.
            if(fish.position.x + x_shocked_max_slope_range < maxX)
            {
                targetPos.x = Random.Range(fish.position.x + x_shocked_min_slope_range, fish.position.x + x_shocked_max_slope_range);
            }
            else
            {
                targetPos.x = Random.Range(fish.position.x - x_shocked_min_slope_range, fish.position.x - x_shocked_max_slope_range);
            }
        }
        else // go to left
        {
            if(fish.position.x - x_shocked_max_slope_range > minX)
            {
                targetPos.x = Random.Range(fish.position.x - x_shocked_min_slope_range, fish.position.x - x_shocked_max_slope_range);
            }
            else
            {
                targetPos.x = Random.Range(fish.position.x + x_shocked_min_slope_range, fish.position.x + x_shocked_max_slope_range);
            }
        }
        // Keeping y on the current row means a flee never changes layer.
        targetPos.y = fish.position.y;
    }

    // Check fish in the turning point or not
    private bool IsTurningPoint(Vector3 fishPos)
    {
        foreach(Vector3 tar in targetPoints)
        {
            // fishPos is a struct copy, so zeroing its z affects only this comparison with the
            // depth-0 points.
            fishPos.z = 0f;
                // MoveTowards ends exactly on its target, so the 0.001 tolerance catches arrivals
                // at a point.
                if(Mathf.Abs(Vector3.Distance(fishPos, tar)) <= 0.001f)
                {
                    Debug.Log("reach turning point [" + tar.ToString() + "]");
                    return true;
                }
        }
        return false;
    }

    private bool PickRandom(int changeProb)
    {
        // The integer range yields 0 to 99, so changeProb is a percent chance: 100 always returns
        // true and 0 never does.
        var rdValue = Random.Range(0, 100);
        if(rdValue < changeProb)
        {
            return true;
        }
        return false;
    }

    // pick random destination
    private void PickDestination()
    {
        // At a turning point there is an even chance of hopping rows or wandering along the same
        // row.
        if(IsTurningPoint(fish.position))
        {
            if(PickRandom(PICK_NEXT_LEVEL_PROB))
            {
                Debug.Log("PickNextLevel()");
                PickNextLevel();
            }
            else
            {
                RandomWalk();
                targetPos.y = fish.position.y;
            }
        } 
        else if(fish.position.y == seaWeed0_Y)
        {
            if(PickRandom(PICK_RANDOM_PROB))
            {
                Debug.Log("seaWeed0_Y PickRandom()");
                var rdValue = Random.Range(0,2);
                switch(rdValue)
                {
                    case 0:
                        targetPos.x = point7.x;
                        break;
                    case 1:
                        targetPos.x = point3.x;
                        break;
                    default:
                        break;
                }
            }
            else
            {
                RandomWalk();
            }
            targetPos.y = fish.position.y;
        }
        else if(fish.position.y == seaWeed1_Y)
        {
            if(PickRandom(PICK_RANDOM_PROB))
            {
                Debug.Log("seaWeed1_Y PickRandom()");
                var rdValue = Random.Range(0,2);
                switch(rdValue)
                {
                    case 0:
                        targetPos.x = point5.x;
                        break;
                    case 1:
                        targetPos.x = point1.x;
                        break;
                    default:
                        break;
                }
            }
            else
            {
                RandomWalk();
            }
            targetPos.y = fish.position.y;
        }
        else if(fish.position.y == seaWeed2_Y)
        {
            if(PickRandom(PICK_RANDOM_PROB))
            {
                Debug.Log("seaWeed2_Y PickRandom()");
                // This row has three points, so the draw covers 0 to 2.
                var rdValue = Random.Range(0,3);
                switch(rdValue)
                {
                    case 0:
                        targetPos.x = point6.x;
                        break;
                    case 1:
                        targetPos.x = point4.x;
                        break;
                    case 2:
                        targetPos.x = point2.x;
                        break;
                    default:
                        break;
                }
            }
            else
            {
                RandomWalk();
            }
            targetPos.y = fish.position.y;
        }
        else
        {
            RandomWalk();
            targetPos.y = fish.position.y;
        }
    }

    // go to next layer level
    private void PickNextLevel()
    {
        // Only the point the crab sits on matches the 0.001 test, and the first match in order
        // wins.
        var dist1 = Mathf.Abs(Vector3.Distance(fish.position, point1));
        var dist2 = Mathf.Abs(Vector3.Distance(fish.position, point2));
        var dist3 = Mathf.Abs(Vector3.Distance(fish.position, point3));
        var dist4 = Mathf.Abs(Vector3.Distance(fish.position, point4));
        var dist5 = Mathf.Abs(Vector3.Distance(fish.position, point5));
        var dist6 = Mathf.Abs(Vector3.Distance(fish.position, point6));
        var dist7 = Mathf.Abs(Vector3.Distance(fish.position, point7));
        if(dist1 <= 0.001f) // go to level seaWeed2_Y
        {
            // Yields 2, 3 or 4 with equal odds. point3 lies on seaWeed0_Y, so that case switches
            // to the Seaweed0 layer.
            var xPos = Random.Range(2,5);
            switch(xPos)
            {
                case 2:
                    targetPos = point2;
                    // The sorting layer changes as the hop begins, while the full targetPos, y
                    // included, sends the crab in a straight diagonal line to the new row.
                    fish.GetComponent<Renderer>().sortingLayerName = "Seaweed2";
                    break;
                case 3:
                    targetPos = point3;
                    fish.GetComponent<Renderer>().sortingLayerName = "Seaweed0";
                    break;
                case 4:
                    targetPos = point4;
                    fish.GetComponent<Renderer>().sortingLayerName = "Seaweed2";
                    break;
                default:
                    break;
            }
        }
        else if(dist2 <= 0.001f) // go to level seaWeed1_Y
        {
            fish.GetComponent<Renderer>().sortingLayerName = "Seaweed1";
            // point2, point3 and point4 all lead back to point1, so the right-hand points form one
            // group. point5, point6 and point7 form the other.
            targetPos = point1;
        }
        else if(dist3 <= 0.001f) // go to level seaWeed1_Y
        {
            fish.GetComponent<Renderer>().sortingLayerName = "Seaweed1";
            targetPos = point1;
        }
        else if(dist4 <= 0.001f) // go to level seaWeed1_Y
        {
            fish.GetComponent<Renderer>().sortingLayerName = "Seaweed1";
            targetPos = point1;
        }
        else if(dist5 <= 0.001f) // go to level seaWeed2_Y
        {
            // Yields 6 or 7.
            var xPos = Random.Range(6,8);
            switch(xPos)
            {
                case 6:
                    targetPos = point6;
                    fish.GetComponent<Renderer>().sortingLayerName = "Seaweed2";
                    break;
                case 7:
                    targetPos = point7;
                    fish.GetComponent<Renderer>().sortingLayerName = "Seaweed0";
                    break;
                default:
                    break;
            }
        }
        else if(dist6 <= 0.001f) // go to level seaWeed1_Y
        {
            fish.GetComponent<Renderer>().sortingLayerName = "Seaweed1";
            targetPos = point5;
        }
        else if(dist7 <= 0.001f) // go to level seaWeed1_Y
        {
            fish.GetComponent<Renderer>().sortingLayerName = "Seaweed1";
            targetPos = point5;
        }
        else 
        {
            Debug.Log("pick next level problem");
            // This fallback sets only x, so targetPos.y keeps its previous value.
            RandomWalk();
        }
    }

    // Do random walk with random direction and random distance
    private void RandomWalk()
    {
        // Only x is set here, and callers assign y.
        var isRight = Random.Range(0,2) == 1;
        if(fish.position.y == seaWeed1_Y)
        {
            var layerOffset = ScreenHelper.GetScreenHeight() * 0.33633295f;
            maxX = ScreenHelper.GetScreenWidth() / 2 - layerOffset;
        }
        else 
        {
            var offset = ScreenHelper.GetScreenHeight() * 0.08f;
            maxX = ScreenHelper.GetScreenWidth() / 2 - offset;
        }
        if(isRight) // go to right
        {
            // check if reach the right screen boundaries
            if(fish.position.x + xSlopeRange < maxX)
            {
                targetPos.x = Random.Range(fish.position.x + xSlopeRange, maxX);   
            }
            else
            {
                targetPos.x = Random.Range(minX, fish.position.x - xSlopeRange);
            }
        }
        else // go to left
        {
            // check if reach the left screen boundaries
            if(fish.position.x - xSlopeRange > minX)
            {
                targetPos.x = Random.Range(minX, fish.position.x - xSlopeRange);
            }
            else
            {
                targetPos.x = Random.Range(fish.position.x + xSlopeRange, maxX);
            }
        }
    }

    // pick speed value
    private void PickSpeed()
    {
        // The float range is inclusive. The speed is in world units per second, because Update
        // multiplies it by deltaTime.
        swimSpeed = Random.Range(minSpeed, maxSpeed);
    }

    // pick frozen some seconds
    private void PickFrozen()
    {
        // This uses the same percent test as PickRandom: 0 to 99 against frozenProb.
        int rdValue = Random.Range(0, 100);
        // Freezes with frozenProb percent odds, as PickRandom picks.
        if(rdValue < frozenProb)
        {
            this.isFrozen = true;
        }else
        {
            this.isFrozen = false;
        }
        // A period is drawn even when no pause was chosen.
        frozenPeriod = frozenTimes[Random.Range(0,frozenTimes.Length)];
    }

    public bool IsFrozen()
    {
        return isFrozen;
    }


    private void ValueChangeWithTime()
    {
        // Day values are loaded first, so an hour that TimerHelper counts as neither day nor night
        // keeps them. Night is checked last and overrides them.
        maxSpeed = DAY_MAX_SPEED;
        minSpeed = DAY_MIN_SPEED;
        // This assigns the array reference itself, so frozenTimes shares the array with the
        // constant field.
        frozenTimes = DAY_FROZEN_TIMES;
        frozenProb = DAY_FROZEN_PROB;
        if(TimerHelper.IsDayTime(hour))
        {
            maxSpeed = DAY_MAX_SPEED;
            minSpeed = DAY_MIN_SPEED;
            frozenTimes = DAY_FROZEN_TIMES;
            frozenProb = DAY_FROZEN_PROB;
        }
        if (TimerHelper.IsNightTime(hour))
        {
            maxSpeed = NIGHT_MAX_SPEED;
            minSpeed = NIGHT_MIN_SPEED;
            frozenTimes = NIGHT_FROZEN_TIMES;
            frozenProb = NIGHT_FROZEN_PROB;
        }
     }
}
