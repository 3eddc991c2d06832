/*
 * Moves the stage camera in three ways. An optional demo sweep glides over the stage area through
 * a list of turning points, follow mode nudges the camera toward the character when it leaves the
 * middle of the view, and a decaying random shake jitters it. Start decides whether the sweep
 * runs, and while isRanging is set, Update steps along the points. Reaching the last point, or
 * calling a public Stop method, ends the sweep and switches to follow mode if WillFollow is set.
 * Update checks the private follow flag, not WillFollow.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;

public class ScrollingCamera : MonoBehaviour
{
    public float intensity;
    /// <summary>
    /// Horizontal half-width of the view as a multiple of the orthographic size, used to keep
    /// generated points half a view inside the stage edges.
    /// </summary>
    public float cameraRatio = 1.6f;
    MainCharacter_Controller lydia;         //Our character object we are going to move
    Stage_Controller stage;
    private bool follow = true;
    public bool WillFollow;              //Determines whether we should follow the character
    public bool Shaking;                     //Determines weqther we are shaking right now or not
    private float ShakeDecay;                //How much each shake decays by
    private float ShakeIntensity;            //How intense are the shakes
    private Vector3 OriginalPos;             //The original position of the camera
    private Quaternion OriginalRot;          //The original rotation of the camera

    public Vector3 startRangingPoint;
    public Vector3 stopRangingPoint;
    private float horizontalSpeed;
    private float verticalSpeed;
    public float cameraSize;
    public float movingVelocity = 3f;
    public float waitingTime = 1f;
    public BoundsInt region;

    public bool isRanging;
    public int horizontalTurningNum;
    public int verticalTurningNum;
    /// <summary>
    /// CalForPoint fills this list by appending only, and the sweep needs at least two points.
    /// </summary>
    public List<Vector3> turningPointList;
    public int curPoint;
    public Vector3 curDir;
    public Vector3 regionTopLeft;
    public Vector3 regionBottomRight;
    public bool dontNeedRanging;
    public bool cameraIsFollowing;
    public bool onRight;
    public bool onLeft;
    public bool useCustomPoint;
    public GameObject[] pointList;
    public Vector3[] posList;

    // Use this for initialization
    void Start()
    {
        // Set Variables
        lydia = FindObjectOfType<MainCharacter_Controller>();
        stage = FindObjectOfType<Stage_Controller>();

    
        // Follow mode stays off until Start or a Stop method turns it on, so the camera is not
        // pulled toward the character during the sweep.
        follow = false;
        cameraSize = GetComponent<Camera>().orthographicSize;
        region = stage.StageArea;
        isRanging = false;

        // These assignments replace whatever values the inspector set.
        movingVelocity = 3f;
        waitingTime = 2f;

        if(IsNeedDemoCamera())
        {
            StartDemoCamera();
        }

        // When ranging is not switched off but no sweep was needed, follow stays off here, and
        // only a Stop method can turn it on.
        if(dontNeedRanging && WillFollow)
        {
            follow = true;
        }
    }

    private void StartDemoCamera()
    {
        isRanging = true;
        follow = false;
        CalForPoint();
        // Reading the second point for the first heading means at least two turning points are
        // required.
        curDir = (turningPointList[curPoint + 1] - turningPointList[curPoint]).normalized;
        Vector3 tmp = turningPointList[curPoint];
        tmp.z = transform.position.z;
        transform.position = tmp;
    }

    /// <summary>
    /// Ends the sweep, then a coroutine waits waitingTime seconds before snapping to the
    /// character's start point.
    /// </summary>
    public void StopDemoCameraWithWaiting()
    {
        isRanging = false;
        StartCoroutine(StayForPeriodTimeAndReset(waitingTime));
    }

    /// <summary>
    /// Unlike StopDemoCamera, this also moves the camera to the start point at once.
    /// </summary>
    public void StopDemoCameraAndReset()
    {
        isRanging = false;
        if(WillFollow)
        {
            Debug.Log("FromPlayer");
            follow = true;
            ResetCameraToFixthePlayer();
        }
    }

    public void StopDemoCamera()
    {
        isRanging = false;
        if(WillFollow)
        {
            Debug.Log("FromPlayer");
            follow = true;
        }
    }

    void movingDemoCamera()
    {
        Vector3 delta = transform.position - turningPointList[curPoint+1];
        // Arrival is judged in x and y only, because the camera's z differs from the points at z
        // 0; being within 0.5 units counts as reached.
        if(new Vector2(delta.x, delta.y).magnitude <= 0.5f)
        {
            curPoint = curPoint + 1;
            // With four points, reaching point 3 sets curPoint to 3, the last index, so the sweep
            // stops there.
            if(curPoint >= turningPointList.Count-1)
            {
                StopDemoCamera();
                return;
            }
            else
            {
                curDir = (turningPointList[curPoint+1] - turningPointList[curPoint]).normalized;
            }
            
        }
        transform.position = transform.position + curDir*movingVelocity*Time.deltaTime;
    }

    private bool IsNeedDemoCamera()
    {
        // The padded stage is one tile larger on each side. With cameraSize 5 the view is 10 tall,
        // so a region 9 tall (11 padded) needs a sweep, as does one more than 11 wide.
        return !dontNeedRanging && (region.size.x + 2 > 13 || region.size.y + 2 > cameraSize*2);
    }

    private void ResetCameraToFixthePlayer()
    {
        Debug.Log("Reset");
        Vector3 newPos = lydia.StartPoint.transform.position;
        newPos.z = transform.position.z;
        transform.position = newPos;
    }

    private void CalForPoint()
    {
        if(useCustomPoint)
        {
            foreach(GameObject p in pointList)
            {
                Vector3 pPos = p.transform.position;
                // Custom points are flattened to z 0 to match generated points and the xy arrival
                // test.
                pPos.z = 0;
                turningPointList.Add(pPos);
            }
            curPoint = 0;
        }
        else
        {
            // Generate Turning Point;
            regionTopLeft = new Vector3 (region.position.x - 1, region.position.y + region.size.y + 1, 0);
            regionBottomRight = new Vector3(region.position.x + region.size.x + 1, region.position.y - 1, 0);

            // Both padded corners are moved inward by half the view, so the camera centre stays
            // far enough in that the view stops at the padded edge.
            startRangingPoint = regionTopLeft + new Vector3(cameraSize*cameraRatio, -cameraSize, 0);
            stopRangingPoint = regionBottomRight + new Vector3(-cameraSize*cameraRatio, cameraSize, 0);

            if(stopRangingPoint.x <= startRangingPoint.x)
            {
                horizontalTurningNum = 1;
            }
            else
            {
                horizontalTurningNum = 2;
            }
            horizontalTurningNum = 2;
            // Number of rows needed to cover the padded height with views 2*cameraSize tall; a
            // height of 18 with cameraSize 5 gives ceil(20/10) = 2.
            verticalTurningNum = Mathf.CeilToInt((region.size.y + 2)/(cameraSize*2));

            for(int j = 0; j < verticalTurningNum; j++)
            {
                // Even rows run left to right and odd rows right to left, so each row starts where
                // the last one ended, in a zigzag.
                int isJOdd = j % 2;
                Vector3 localPosA0;
                Vector3 localPosA1;
                localPosA0 = startRangingPoint 
                            + isJOdd*new Vector3(stopRangingPoint.x - startRangingPoint.x, 0, 0)
                            + j*new Vector3(0, -cameraSize*2, 0);
                // The bottom row is clamped so its centre never goes below stopRangingPoint.
                if(localPosA0.y < stopRangingPoint.y)
                {
                    localPosA0.y = stopRangingPoint.y;
                }
                localPosA1 = startRangingPoint 
                            + (1 - isJOdd)*new Vector3(stopRangingPoint.x - startRangingPoint.x, 0, 0)
                            + j*new Vector3(0, -cameraSize*2, 0);
                if(localPosA1.y < stopRangingPoint.y)
                {
                    localPosA1.y = stopRangingPoint.y;
                }
                if(horizontalTurningNum == 2)
                {
                    // For a region at (0,0) of size (30,18), cameraSize 5 and ratio 1.6, start is
                    // (7,14) and stop is (23,4), giving the path (7,14), (23,14), (23,4), (7,4).
                    turningPointList.Add(localPosA0);
                    turningPointList.Add(localPosA1);
                }
                else
                {
                    localPosA0 = startRangingPoint + j*new Vector3(0, -cameraSize*2, 0);
                    if(localPosA0.y < stopRangingPoint.y)
                    {
                        localPosA0.y = stopRangingPoint.y;
                    }
                    turningPointList.Add(localPosA0);
                }
            }
            
            curPoint = 0;
        }
        
    }


    // Update is called once per frame
    void Update()
    {
        // If the player pressed T..
        if (Input.GetKeyDown(KeyCode.T))
        {
            Shake();    //SHAKE THE CAMERA BABY
        }

        // If our camera is shaking..
        if (ShakeIntensity > 0)
        {
            // Move the camera randomly
            transform.position += Random.insideUnitSphere * ShakeIntensity;

            // Depreciate the shake
            ShakeIntensity -= ShakeDecay;
        }
        else if (Shaking)
        {
            // Reset the camera lol
            transform.position = OriginalPos;

            // We are done Shaking
            Shaking = false;


        }

        // Viewport coordinates run from 0 to 1 across the main camera's view, so 0.5 is the
        // centre.
        Vector3 PlayerPos = Camera.main.WorldToViewportPoint(lydia.transform.position);

        if(PlayerPos.x > 0.5f)
        {
            onRight = true;
            onLeft = false;
        }
        else
        {
            onRight = false;
            onLeft = true;
        }

        if (follow == true)
        {
            // This flag is reset each frame, so it reports only whether a nudge happened in this
            // frame.
            cameraIsFollowing = false;

            // Between 0.4 and 0.6 the camera holds still. Past 0.6 it moves 1.1 units per second,
            // and past 0.75 the next check also fires, doubling that to 2.2. The vertical checks
            // below use the same zones.
            if (PlayerPos.x >= 0.6f)
            {
                transform.position = transform.position + new Vector3(1.1f, 0, 0) * Time.deltaTime;
                cameraIsFollowing = true;
            }

            if (PlayerPos.x >= 0.75f)
            {
                transform.position = transform.position + new Vector3(1.1f, 0, 0) * Time.deltaTime;
                cameraIsFollowing = true;
            }

            if (PlayerPos.x <= 0.4f)
            {
                transform.position = transform.position + new Vector3(-1.1f, 0, 0) * Time.deltaTime;
                cameraIsFollowing = true;
            }

            if (PlayerPos.x <= 0.25f)
            {
                transform.position = transform.position + new Vector3(-1.1f, 0, 0) * Time.deltaTime;
                cameraIsFollowing = true;
            }

            if (PlayerPos.y >= 0.6f)
            {
                transform.position = transform.position + new Vector3(0, 1.1f, 0) * Time.deltaTime;
                cameraIsFollowing = true;
            }

            if (PlayerPos.y >= 0.75f)
            {
                transform.position = transform.position + new Vector3(0, 1.1f, 0) * Time.deltaTime;
                cameraIsFollowing = true;
            }

            if (PlayerPos.y <= 0.4f)
            {
                transform.position = transform.position + new Vector3(0, -1.1f, 0) * Time.deltaTime;
                cameraIsFollowing = true;
            }

            if (PlayerPos.y <= 0.25f)
            {
                transform.position = transform.position + new Vector3(0, -1.1f, 0) * Time.deltaTime;
                cameraIsFollowing = true;
            }
        }
        if(isRanging)
        {
            movingDemoCamera();
        }

    }



    public void Shake()
    {
        // Set the original position and rotation before shaking; a shake already running keeps
        // the one it started from
        if (!Shaking)
        {
            OriginalPos = transform.position;
        }
        OriginalRot = transform.rotation;

        // Set all our important shake variables
        ShakeIntensity = Random.Range(0.16f, 0.3f);
        // Intensity between 0.16 and 0.3 falls by 0.02 each frame, so a shake lasts about 8 to 15
        // frames, counted in frames rather than seconds.
        ShakeDecay = 0.02f;
        Shaking = true;
    }


    private IEnumerator StayForPeriodTimeAndReset(float time)
    {
        if(WillFollow)
        {

            // Without WillFollow the coroutine ends at once, and the camera stays where the sweep
            // stopped.
            yield return new WaitForSeconds(time);
            follow = true;
            ResetCameraToFixthePlayer();
        }
    }
}
