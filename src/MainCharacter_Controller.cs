/*
 * Drives the player's mower on a tilemap lawn. Awake and Start place it on the start cell and pull
 * timer, audio, camera and level references from the scene. Each frame, Update runs the countdown
 * and then, unless the mower is stunned, tracks the current cell, reads the arrow keys and moves
 * at a fixed speed along MovingDir. Swipes arrive through SwipeManager, which can start the round
 * and turn the mower. Trigger callbacks mow lawn tiles, add juice time and stun on obstacles or
 * gnomes, and a stun lasts until the mouse is clicked enough times. Win and Lose freeze
 * Time.timeScale, so every menu action sets it back to 1 before loading a scene.
 */
using UnityEngine;
using UnityEngine.Tilemaps;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class MainCharacter_Controller : MonoBehaviour
{
    // Control Current Tile
    public Tilemap StageTile;
    public TileBase StartTile;
    public TileBase CurTile;

    // Control Movement
    public Vector3 CurTileCenter;
    public GameObject StartPoint;
    public Vector3Int StartTilePos;
    public GameObject SwipeToStart;
    public UIController_Tap UITap;
    public bool IsMoving;
    public Vector3 MovingPos;
    public float MovingSpeed;
    public Vector3 MovingDir;
    public Vector3 NewMoveDir;
    public float DirChangeRegion;
    public float CenterRegion;

    // Control Game State
    public Slider TimeSlider;
    public bool IsStarted;
    public bool IsFinished;
    /// <summary>
    /// CurTime counts down in seconds from MaxTime, and Start takes both from the scene's
    /// LevelTimerController.
    /// </summary>
    public float CurTime;
    public float MaxTime;
    /// <summary>
    /// JuiceTime is added to CurTime for each juice pickup, so CurTime can rise above MaxTime.
    /// </summary>
    public float JuiceTime;
    public bool IsDizzy;
    /// <summary>
    /// DizzyCount holds the clicks still needed to end a stun; MowerAudioController reads it and
    /// keeps the mower sound off while it is above zero.
    /// </summary>
    public int DizzyCount;
    public GameObject LosePanel;
    public GameObject WinPanel;

    // Control Stage Size
    public GameObject StageSize;

    private LevelTimerController timerController;

    public float levelCompletionTime;

    private SceneSFXController sceneSFXController;
    private BGMusicPlayer musicController;
    private AudioSource musicPlayer;
    private MowerAudioController mowerAudio;
    private LydiaSFXController obstacleAudioController;
    public GameObject PauseButton;

    //animation
    public Animator lydiaAnimate;
    /// <summary>
    /// lydiaAnimateStart checks these flags in the order left, right, up, down, so when several are
    /// set the later one wins and down overrides the rest.
    /// </summary>
    public bool startUp;
    public bool startDown;
    public bool startLeft;
    public bool startRight;
    public SweatHandler sweat;
    //reward system
    private ScrollingCamera scroll;
    // Control Current Lawn
    public int TotalLawn;
    /// <summary>
    /// CurLawn counts the lawn tiles still to mow; it starts at TotalLawn and Win fires when it
    /// reaches zero.
    /// </summary>
    public int CurLawn;
    public TileBase LawnTile;

    // Control Direction Indicator
    public GameObject UpArrow;
    public GameObject DownArrow;
    public GameObject LeftArrow;
    public GameObject RightArrow;

    // Control Star UI
    public GameObject StarPanel;
    public GameObject[] Stars;
    // Control Stage Controller
    public Stage_Controller stageController;

    // Control LevelManager
    public LevelManager levelManager;

    void Awake()
    {
        // Finds the cell under StartPoint and places the mower at that cell's center, half a unit
        // in from the cell's corner.
        StartTilePos = StageTile.WorldToCell(StartPoint.transform.position);
        StartTile = StageTile.GetTile(StartTilePos);
        CurTile = StartTile;
        // This takes cell coordinates as world coordinates, which matches the CellToWorld
        // placement below only for a grid at the world origin with one-unit cells.
        CurTileCenter = StartTilePos + new Vector3(.5f, .5f, 0);
        this.transform.position = StageTile.CellToWorld(StartTilePos);
        this.transform.position += new Vector3(.5f, .5f, 0);
        scroll = FindObjectOfType<ScrollingCamera>();
        IsStarted = false;
        // Sets facing, arrows and animator before the first frame; Start zeroes MovingDir and then
        // applies the flags again.
        lydiaAnimateStart();
    }
    // Start is called before the first frame update
    void Start()
    {
        sweat = FindObjectOfType<SweatHandler>();
        // Speed is in world units per second; at 60 frames per second one step is about 1.36 / 60
        // ≈ 0.023 units.
        MovingSpeed = 1.36f;
        IsMoving = false;
        MovingDir = Vector3.zero;
        NewMoveDir = Vector3.zero;
        DirChangeRegion = .5f;
        CenterRegion = .5f;
        timerController = FindObjectOfType<LevelTimerController>();
        // The time limit comes from the scene's LevelTimerController, so that object must exist
        // before this Start runs.
        levelCompletionTime = timerController.levelCompletionTime;
        MaxTime = levelCompletionTime;
        CurTime = MaxTime;
        sceneSFXController = FindObjectOfType<SceneSFXController>();
        musicController = FindObjectOfType<BGMusicPlayer>();
        // The music AudioSource is kept so that Win and Lose can stop it.
        musicPlayer = musicController.GetComponent<AudioSource>();
        mowerAudio = FindObjectOfType<MowerAudioController>();
        obstacleAudioController = FindObjectOfType<LydiaSFXController>();
        IsFinished = false;

        //reset
        MovingDir = Vector3.right;
        // The start flags turn it the way the arrow faces, for a start by key.
        lydiaAnimateStart();

        // The lawn total comes from the stage controller and is not counted from the tilemap.
        TotalLawn = stageController.StageSize;
        CurLawn = TotalLawn;

        // Needs an object tagged LevelManager in the scene; Win and the menu methods at the end
        // call into it.
        levelManager = GameObject.FindGameObjectWithTag("LevelManager").GetComponent<LevelManager>();

    }

    // Update is called once per frame
    void Update()
    {
        if (IsStarted)
        {
            // The countdown runs first, so in a frame where time runs out the rest of this block
            // still runs, with IsMoving already false.
            UpdateTime();

            // While stunned, only clicks are handled: no tile tracking, no key turns and no
            // motion.
            if (IsDizzy)
            {
                CheckDizzyCount();
            }
            else
            {
                UpdateTile();
                if (!IsFinished)
                {
                    // Key turns stop once the round is over, but tile tracking and movement calls
                    // continue.
                    ChangeDir();
                }
                Moving();
 
            }
        }

        // Q starts the round from the keyboard, as a swipe does, and is read even before
        // IsStarted.
        if (Input.GetKeyDown(KeyCode.Q))
        {
            StartMoving();
        }
    }

    public void StartMoving()
    {
        if (!IsFinished)
        {
            // If the demo camera is still following or ranging, it is stopped and reset before
            // play begins.
            if (Camera.main.GetComponent<ScrollingCamera>().cameraIsFollowing || Camera.main.GetComponent<ScrollingCamera>().isRanging)
            {
                scroll.StopDemoCameraAndReset();
            }

        Debug.Log("StartReset");
        SwipeToStart.SetActive(false);
        IsStarted = true;
        IsMoving = true;
        }
    }

    void UpdateTime()
    {
        if (IsStarted)
        {
            // Time.deltaTime is scaled, so the countdown halts while Time.timeScale is 0.
            CurTime -= Time.deltaTime;

            if (CurTime <= 0)
            {
                Lose();
                return;
            }
            else
            {
                // The slider shows the remaining fraction: with MaxTime 60 and CurTime 45 it reads
                // 0.75.
                TimeSlider.value = CurTime / MaxTime;
                // From half time on, the sweat effect is switched on, and nothing here switches it
                // off again.
                if(CurTime<=MaxTime/2)
                {
                    sweat.Sweating = true;
                }
            }
        }
    }

    /// <summary>
    /// Each key press replaces MovingDir at once, without waiting for a cell center. If several
    /// arrows are pressed in one frame, the later check wins, so right beats left, down and up.
    /// AdjustArrow then runs every frame to keep arrows and animation in line.
    /// </summary>
    void ChangeDir()
    {
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            MovingDir = Vector3.up;
        }
        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            MovingDir = Vector3.down;
        }
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            MovingDir = Vector3.left;
        }
        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            MovingDir = Vector3.right;
        }
        AdjustArrow();
    }

    void Moving()
    {
        if (IsMoving)
        {
            // MovingDir is a unit axis vector or zero, so the step lies along one axis, and a zero
            // direction leaves the mower in place.
            Vector3 posDiff = MovingSpeed * Time.deltaTime * MovingDir;
            transform.position += posDiff;
        }
    }
    // Control Tile and CurTileCenter
    void UpdateTile()
    {
            // Looks up the cell under the current position; the half-unit offset puts the center
            // in the middle of a one-unit cell.
            CurTile = StageTile.GetTile(StageTile.WorldToCell(this.transform.position));
            CurTileCenter = StageTile.CellToWorld(StageTile.WorldToCell(this.transform.position)) + new Vector3(0.5f, 0.5f, 0);
    }

    
    
    // If MainCharacter is within the center region of the tile 
    // Prepare for change direction by Arrow Keys
    bool IsCenterRegion()
    {
        Vector3 posDiff = this.transform.position - CurTileCenter;
        // Both axes must lie within CenterRegion; with 0.5 the test square is one unit wide, the
        // size of one cell.
        if (Mathf.Abs(posDiff.x) <= CenterRegion && Mathf.Abs(posDiff.y) <= CenterRegion)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    // If MainCharacter is within the center region of the next tile 
    // Minimum Movement Region 
    // Avoid Dir Changing Problem
    bool IsDirChangeRegion()
    {
        Vector3 posDiff = this.transform.position - CurTileCenter;
        // Same square test with DirChangeRegion; OnDrawGizmos draws this square in the editor.
        if (Mathf.Abs(posDiff.x) <= DirChangeRegion && Mathf.Abs(posDiff.y) <= DirChangeRegion)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    
    // Make Sure MainCharacter is within the correct CurTileCenter
    void SetTileCenter()
    {
        // Snaps the mower onto the center of its current cell.
        this.transform.position = CurTileCenter;
    }

    // Enter Dizzy State
    // Player need to press Mouse Button for several times before moving again
    void EnterDizzy()
    {
        // The camera shakes only when a ScrollingCamera was found in Awake.
        if(scroll!=null){
            scroll.Shake();
        }
        UITap.flickering = true;
        UITap.startCoroutine();
        IsMoving = false;
        IsDizzy = true;
        // Two clicks end this stun; see CheckDizzyCount.
        DizzyCount = 2;
        // The direction is cleared, so after the stun the mower stands still until a key or swipe
        // sets a new one; AdjustArrow leaves the arrows unchanged for a zero direction.
        MovingDir = Vector3.zero;
        NewMoveDir = Vector3.zero;
        StartStar();
    }
    void LeaveDizzy()
    {
        UITap.flickering = false;
        IsDizzy = false;
        // Movement is enabled again here, but MovingDir is still zero from EnterDizzy.
        IsMoving = true;
        StarPanel.SetActive(false);
    }
    /// <summary>
    /// For each start flag that is set, writes the direction, shows the matching arrow and sets the
    /// animator bools; with no flag set, nothing changes.
    /// </summary>
    void lydiaAnimateStart()
    {
        if (startLeft)
        {
            MovingDir = Vector3.left;
            UpArrow.SetActive(false);
            DownArrow.SetActive(false);
            LeftArrow.SetActive(true);
            RightArrow.SetActive(false);
            lydiaAnimate.SetBool("Up", false);
            lydiaAnimate.SetBool("Down", false);
            lydiaAnimate.SetBool("Left", true);
            lydiaAnimate.SetBool("Right", false);
        }
        if (startRight)
        {
            MovingDir = Vector3.right;
            UpArrow.SetActive(false);
            DownArrow.SetActive(false);
            LeftArrow.SetActive(false);
            RightArrow.SetActive(true);
            lydiaAnimate.SetBool("Up", false);
            lydiaAnimate.SetBool("Down", false);
            lydiaAnimate.SetBool("Left", false);
            lydiaAnimate.SetBool("Right", true);
        }
        if (startUp)
        {
            MovingDir = Vector3.up;
            UpArrow.SetActive(true);
            DownArrow.SetActive(false);
            LeftArrow.SetActive(false);
            RightArrow.SetActive(false);
            lydiaAnimate.SetBool("Up", true);
            lydiaAnimate.SetBool("Down", false);
            lydiaAnimate.SetBool("Left", false);
            lydiaAnimate.SetBool("Right", false);
        }
        if (startDown)
        {
            MovingDir = Vector3.down;
            UpArrow.SetActive(false);
            DownArrow.SetActive(true);
            LeftArrow.SetActive(false);
            RightArrow.SetActive(false);
            lydiaAnimate.SetBool("Up", false);
            lydiaAnimate.SetBool("Down", true);
            lydiaAnimate.SetBool("Left", false);
            lydiaAnimate.SetBool("Right", false);
        }
    }


    void CheckDizzyCount()
    {
        // Clicks count only while time runs, so clicks on a pause or end panel don't shorten the
        // stun. Example: from DizzyCount 2, one click gives 1 and a second gives 0, which ends the
        // stun in the same frame.
        if (Input.GetMouseButtonDown(0)&&Time.timeScale!=0)
        {
            DizzyCount -= 1;
            obstacleAudioController.PlayFirstDizzyClip();
        }
        // DizzyCount stays at zero after the stun, which the mower audio takes as not stunned.
        if (DizzyCount == 0)
        {   
            obstacleAudioController.PlayDizzyEndClip();
            LeaveDizzy();
        }

    }
    void BounceBack(Vector3 dir)
    {
        Vector3 CurPos = this.transform.position;
        // Steps 0.3 units against the given direction: moving right at x = 4.8 ends at x = 4.5.
        Vector3 backstep = dir * -0.3f;
        CurPos += backstep;
        this.transform.position = CurPos;
    }
    // Control Collision With Item and Obstacle
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Obstacle")
        {
            // This must run before EnterDizzy, which zeroes MovingDir; after that the backstep
            // would be zero.
            BounceBack(MovingDir);
            obstacleAudioController.PlayCrashSound();
            EnterDizzy();

        }
        // A gnome stuns without the backstep.
        if (collision.gameObject.tag == "Gnome")
        {   
            obstacleAudioController.PlayCrashSound();
            EnterDizzy();

        }

        if (collision.gameObject.tag == "Juice")
        {
            // The UpdateTime call refreshes the slider at once to show the added time.
            CurTime += JuiceTime;
            UpdateTime();
            obstacleAudioController.PlayJuiceSound();
            // The trigger sits on a child object, so the parent is hidden to remove the whole
            // pickup.
            collision.gameObject.transform.parent.gameObject.SetActive(false);
        }

        if (collision.gameObject.tag == "Lawn")
        {
            // The collider is turned off so the same lawn object can't trigger again.
            collision.gameObject.GetComponent<BoxCollider2D>().enabled = false;
            collision.gameObject.GetComponent<Lawn_Controller>().IsMowed = true;
            // The count drops only if the cell still holds a tile, so a cell already cleared is
            // not counted twice.
            if (StageTile.GetTile(StageTile.WorldToCell(collision.gameObject.transform.position)) != null)
            {
                StageTile.SetTile(StageTile.WorldToCell(collision.gameObject.transform.position), null);
                CurLawn -= 1;
                if (CurLawn == 0)
                {
                    Win();
                }
            }
        }

        if (collision.gameObject.tag == "Switch")
        {
            obstacleAudioController.PlayValveSound();
        }
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        // This runs on every physics step of an overlap, so a gnome still touching the mower when
        // a stun ends stuns it again at once.
        if (collision.gameObject.tag == "Gnome")
        {
            if(!IsDizzy){
                obstacleAudioController.PlayCrashSound();
                EnterDizzy();
            }

        }
        
    }


    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        // Draws the direction-change square, one unit wide when DirChangeRegion is 0.5, around the
        // current cell center.
        Gizmos.DrawWireCube(CurTileCenter, new Vector3(2 * DirChangeRegion, 2 * DirChangeRegion, 0));
    }

    #region Win Lose Judgement
    void Lose()
    {
        // Freezing time stops all deltaTime-driven motion and the countdown; the menu methods
        // below set it back to 1.
        Time.timeScale = 0;
        IsFinished = true;
        IsMoving = false;
        IsStarted = false;
        LosePanel.SetActive(true);
        PauseButton.SetActive(false);
        musicPlayer.Stop();
        sceneSFXController.playLoseSound();
    }

    void Win()
    {
        Time.timeScale = 0;
        IsFinished = true;

        //reward system
        RewardSystem reward = FindObjectOfType<RewardSystem>();
        if(reward!=null){
            // LevelFinish runs before reward.Rank is read further down, and SetRank is skipped
            // when no RewardSystem exists.
            reward.LevelFinish();
        }


        IsMoving = false;
        IsStarted = false;
        WinPanel.SetActive(true);
        PauseButton.SetActive(false);
        musicPlayer.Stop();
        sceneSFXController.playWinSound();
        if(reward!=null){
            // SetRank takes the build index minus 1 and counts levels from build index 3.
            levelManager.SetRank(SceneManager.GetActiveScene().buildIndex-1, reward.Rank);
        }

    }
    #endregion

    // Control Restart Button
    public void Restart()
    {
        Time.timeScale = 1f;
        // Time.timeScale is global and survives a scene load, so it is reset before the same build
        // index is reloaded.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    // Control Arrow
    public void AdjustArrow()
    {
        // Shows only the arrow for MovingDir, sets the matching animator bool, turns the other
        // three off and passes the same direction to the sweat effect. A zero vector, or any
        // vector that is not an axis, matches no branch and changes nothing.
        if (MovingDir == Vector3.up)
        {
            UpArrow.SetActive(true);
            DownArrow.SetActive(false);
            LeftArrow.SetActive(false);
            RightArrow.SetActive(false);
            lydiaAnimate.SetBool("Up", true);
            lydiaAnimate.SetBool("Down", false);
            lydiaAnimate.SetBool("Left", false);
            lydiaAnimate.SetBool("Right", false);
            sweat.Up();
        }
        if (MovingDir == Vector3.down)
        {
            UpArrow.SetActive(false);
            DownArrow.SetActive(true);
            LeftArrow.SetActive(false);
            RightArrow.SetActive(false);
            lydiaAnimate.SetBool("Up", false);
            lydiaAnimate.SetBool("Down", true);
            lydiaAnimate.SetBool("Left", false);
            lydiaAnimate.SetBool("Right", false);
            sweat.Down();
        }
        if (MovingDir == Vector3.left)
        {
            UpArrow.SetActive(false);
            DownArrow.SetActive(false);
            LeftArrow.SetActive(true);
            RightArrow.SetActive(false);
            lydiaAnimate.SetBool("Up", false);
            lydiaAnimate.SetBool("Down", false);
            lydiaAnimate.SetBool("Left", true);
            lydiaAnimate.SetBool("Right", false);
            sweat.Left();
        }
        if (MovingDir == Vector3.right)
        {
            UpArrow.SetActive(false);
            DownArrow.SetActive(false);
            LeftArrow.SetActive(false);
            RightArrow.SetActive(true);
            lydiaAnimate.SetBool("Up", false);
            lydiaAnimate.SetBool("Down", false);
            lydiaAnimate.SetBool("Left", false);
            lydiaAnimate.SetBool("Right", true);
            sweat.Right();
        }
    }

    void StartStar()
    {
        StarPanel.SetActive(true);
    }

    public void SwipeManager(Vector3 MovingDiff)
    {
        // Swipes are ignored while time is frozen by a pause, a win or a loss.
        if(Time.timeScale==0){
            return;
        }
        // Swipes of magnitude 10 or less, in whatever units the caller passes, are ignored. The
        // first long swipe both starts the round and turns the mower, because both checks pass.
        if (MovingDiff.magnitude > 10&&!IsStarted)
        {
            StartMoving();
        }
        // No turning while stunned.
        if (MovingDiff.magnitude > 10 && !IsDizzy)
        {
            SwitchDir(MovingDiff);
            AdjustArrow();
        }
    }

    /// <summary>
    /// Chooses the axis with the larger swipe component. For example, (30, -12) gives right and
    /// (-200, 0) gives left; an exact diagonal goes up or down.
    /// </summary>
    void SwitchDir(Vector3 MovingDiff)
    {
        // Each branch covers one quadrant, and a zero component counts as non-negative, so a swipe
        // of (0, 15) goes up.
        if (MovingDiff.x >= 0 && MovingDiff.y >= 0)
        {
            if (MovingDiff.x > MovingDiff.y)
            {
                MovingDir = Vector3.right;
            }
            else
            {
                MovingDir = Vector3.up;
            }
        }
        if (MovingDiff.x >= 0 && MovingDiff.y < 0)
        {
            if (MovingDiff.x > Mathf.Abs(MovingDiff.y))
            {
                MovingDir = Vector3.right;
            }
            else
            {
                MovingDir = Vector3.down;
            }
        }
        if (MovingDiff.x < 0 && MovingDiff.y >= 0)
        {
            if (Mathf.Abs(MovingDiff.x) > MovingDiff.y)
            {
                MovingDir = Vector3.left;
            }
            else
            {
                MovingDir = Vector3.up;
            }
        }
        if (MovingDiff.x < 0 && MovingDiff.y < 0)
        {
            if (Mathf.Abs(MovingDiff.x) > Mathf.Abs(MovingDiff.y))
            {
                MovingDir = Vector3.left;
            }
            else
            {
                MovingDir = Vector3.down;
            }
        }
    }
        public void StopGame()
    {
        // Pausing only freezes time; Update still runs and reads keys.
        Time.timeScale = 0f;
    }

    public void ResumeGame()
    {
        Time.timeScale = 1f;
    }

    public void NextLevel()
    {
        // Time is unfrozen first, because Win and Lose leave it at 0 and it carries into the next
        // scene.
        Time.timeScale = 1f;
        levelManager.LoadNextLevel();
    }

    public void BackToHome()
    {
        // Resets time for the same reason before the LevelManager loads the first level.
        Time.timeScale = 1f;
        levelManager.GoBackToFirstLevel();
    }

    public void GotoLevelSelection()
    {
        // Resets time before the LevelManager opens level selection.
        Time.timeScale = 1f;
        levelManager.GoToLevelSelectionLevel();
    }
}
