/*
 * Turns the first touch into a swipe for the main character and drives a trail object that follows
 * the finger. On Began it records the start point and, unless the character is dizzy, shows the
 * trail at the finger. On Moved it locks the swipe to one axis once the drag passes a small
 * deadzone, and moves the trail along that axis only. On Ended or Canceled it passes the whole
 * screen-space drag vector to Main.SwipeManager, resets the swipe state and clears the trails.
 * Separately, a mouse-button press while the character is dizzy and time is running spawns tap
 * particles. While timeScale is 0, every object tagged Particles is destroyed.
 */
using UnityEngine;

public class TouchInputManager_Component : MonoBehaviour
{
    
    public Vector3 StartSwipePoint;
    public Vector3 StopSwipePoint;
    public MainCharacter_Controller Main;
    public GameObject Particles;
    public GameObject TapParticles;

    private float OldDragDistance;
    private float CurDragDistance;
    private float LastSpawnDistance;
    private bool HadBornOnThisDistance;
    private float SpawnCold;
    public Vector3 CurTouchingPos;
    public Vector3 dir;
    public Quaternion dirQ;
    public float maximumTimeForParticles;
    public float curTimeForParticles;
    public GameObject TrailPoint;
    public Vector3 CurFingerPoint;
    public Vector3 CurSwipingDir;
    // Start is called before the first frame update
    void Start()
    {
        StartSwipePoint = new Vector3(0, 0, 0);
        StopSwipePoint = new Vector3(0, 0, 0);
        HadBornOnThisDistance = false;
        OldDragDistance = 0;
        LastSpawnDistance = 0;
        SpawnCold = 0.2f;
        CurTouchingPos = Vector3.zero;
        maximumTimeForParticles = 0.1f;
        curTimeForParticles = 0;
        // TrailPoint must be assigned, because it is used here. It stays hidden until a touch
        // begins.
        TrailPoint.SetActive(false);
        // This lookup replaces any Inspector assignment. Update dereferences Main on every swipe
        // and tap, so a MainCharacter_Controller must exist in the scene.
        Main = FindObjectOfType<MainCharacter_Controller>();
        CurSwipingDir = Vector3.zero;
    }

    // Update is called once per frame
    void Update()
    {
      
        if (Input.touchCount > 0) {
            Touch touch = Input.GetTouch(0);

            switch (touch.phase){
                case TouchPhase.Began:
                // Get starting point for swipe
                    StartSwipePoint = touch.position;
                    StopSwipePoint = touch.position;
                    // The z is forced to -1 after conversion so the world point always sits at the
                    // same depth.
                    CurTouchingPos = Camera.main.ScreenToWorldPoint(StartSwipePoint);
                    CurTouchingPos.z = -1;
                    curTimeForParticles = 0;
                    if (Main.IsDizzy == false)
                    {
                        TrailPoint.SetActive(true);
                        CurFingerPoint = Camera.main.ScreenToWorldPoint(StopSwipePoint);
                        CurFingerPoint.z = -1;
                        TrailPoint.transform.position = CurFingerPoint;
                    }
                break;
                case TouchPhase.Moved:
                    //Grab all swipe data (ie. change in position for x and y)
                    StopSwipePoint = touch.position;
                    // Both points are screen positions in pixels, so the drag length is measured
                    // in pixels.
                    Vector3 Dragging = StopSwipePoint - StartSwipePoint;
                    dir = Vector3.Normalize(Dragging);
                    CurDragDistance = Dragging.magnitude; //to know how much drag we have
                    curTimeForParticles += Time.deltaTime;
                    OldDragDistance = CurDragDistance;

                    Vector3 DirCalculate = StopSwipePoint - StartSwipePoint;
                    // The axis is locked once per swipe and only cleared when the touch ends or is
                    // cancelled.
                    if (CurSwipingDir == Vector3.zero)
                    {
                        // The deadzone is 2 pixels. Until a drag exceeds it, CurSwipingDir stays
                        // zero and the projection below leaves the trail at the start point.
                        if (DirCalculate.magnitude > 2) //deadzone
                        {      
                            // Example: a drag of (30, -10) has the larger x, so the lock becomes
                            // (1,0,0). A tie such as (5,5) goes vertical and gives (0,1,0).
                            if (Mathf.Abs(DirCalculate.x) > Mathf.Abs(DirCalculate.y))// horizontaly
                            {
                                DirCalculate.y = 0;
                                DirCalculate.x /= Mathf.Abs(DirCalculate.x);
                            }
                            else// verticaly
                            {
                                DirCalculate.x = 0;
                                DirCalculate.y /= Mathf.Abs(DirCalculate.y);
                            }
                            DirCalculate.z = 0;
                            CurSwipingDir = DirCalculate;
                        }
                    }

                    // Projects the finger onto the locked axis. Example: with lock (1,0,0), start
                    // (100,200) and finger (160,230), x becomes 100+1*60 and y stays 200, giving
                    // (160,200). Because the distance is taken with Abs and the sign comes from
                    // the lock, a finger at x=40 also gives 160.
                    Vector3 SwipingPosition = new Vector3(CurSwipingDir.x * Mathf.Abs(StopSwipePoint.x-StartSwipePoint.x)
                                                        , CurSwipingDir.y * Mathf.Abs(StopSwipePoint.y - StartSwipePoint.y)
                                                        , CurSwipingDir.z * (StopSwipePoint.z - StartSwipePoint.z)) + StartSwipePoint;
                    CurFingerPoint = Camera.main.ScreenToWorldPoint(SwipingPosition);
                    CurFingerPoint.z = -1;
                    TrailPoint.transform.position = CurFingerPoint;

                break;
                // A touch the system cancels ends the swipe as a release does.
                case TouchPhase.Canceled:
                case TouchPhase.Ended:
                    // Clean the id stop data (ie reset the stop position vars) 
                    Vector3 SwipeEnd = StopSwipePoint - StartSwipePoint;
                    // The raw drag vector is sent, not the locked axis, so SwipeManager gets both
                    // components. A touch that never moves sends zero, because Began set both
                    // points to the same position.
                    Main.SwipeManager(SwipeEnd); //Swipe Input
                    StopSwipePoint = Vector3.zero;
                    StartSwipePoint = Vector3.zero;
                    HadBornOnThisDistance = false;
                    OldDragDistance = 0;
                    LastSpawnDistance = 0;
                    CurSwipingDir = Vector3.zero;
                    TrailPoint.SetActive(false);

                    // Clearing removes points the trails have already emitted, so the next swipe
                    // does not draw from where the last one ended.
                    TrailRenderer[] trails =  TrailPoint.GetComponentsInChildren<TrailRenderer>();
                    foreach (TrailRenderer trail in trails)
                    {
                        trail.Clear();
                    }
                break;
            }
       
        }
        
        // Tap Particle
        if (Input.GetMouseButtonDown(0)) 
        {
            // Mouse button 0 is checked apart from touches. With Unity's default touch-to-mouse
            // simulation, one tap can both start a swipe and spawn tap particles.
            if (Time.timeScale != 0 && Main.IsDizzy)

            {
            Vector3 tapPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                tapPos.z = -1;
                Instantiate(TapParticles, tapPos, Quaternion.identity);

            }
        }

        // This search and destroy runs on every paused frame, so particle objects spawned before
        // or during the pause are removed.
        if (Time.timeScale == 0)
        {
            GameObject[] Trails = GameObject.FindGameObjectsWithTag("Particles");

            foreach (GameObject Trail in Trails)
            {
                Destroy(Trail);
            }
        }
    }
}
