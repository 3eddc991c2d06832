/*
 * Moves a mower over a tilemap lawn with keys and swipes, mowing each lawn cell it leaves and
 * winning when none remain, while a timer counts down to a loss. Update runs every frame whatever
 * the state: the countdown only while IsStarted, then either stun handling or cell tracking,
 * turning and motion. Obstacles snap the mower to its cell center and stun it until three clicks;
 * juice adds time. Restart resets position, stun, time, items and lawn in place, without touching
 * Time.timeScale or reloading the scene.
 */
using UnityEngine;
using UnityEngine.Tilemaps;
using UnityEngine.UI;

public class MainCharacter_Controller_Test : MonoBehaviour
{
    // Control Current Tile
    public Tilemap StageTile;
    public TileBase StartTile;
    public TileBase CurTile;

    // Control Movement
    public Vector3 CurTileCenter;
    public GameObject StartPoint;
    public Vector3Int StartTilePos;
    public Vector3 MovingPos;
    public float MovingSpeed;
    public bool IsMoving;
    public Vector3 MovingDir;
    public Vector3 NewMoveDir;
    public float DirChangeRegion;
    public float CenterRegion;

    // Control Game State
    public Slider TimeSlider;
    public bool IsStarted;
    public float CurTime;
    public float MaxTime;
    public float JuiceTime;
    public bool IsDizzy;
    public int DizzyCount;
    /// <summary>
    /// Restart reactivates every entry of ItemList.
    /// </summary>
    public GameObject[] ItemList;
    public GameObject[] ObstacleList;
    public GameObject LosePanel;
    public GameObject WinPanel;

    // Control Stage Size
    public GameObject StageSize;

    private LevelTimerController timerController;

    public float levelCompletionTime;

    // Control Current Lawn
    public int TotalLawn;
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

    void Awake()
    {
        StartTilePos = StageTile.WorldToCell(StartPoint.transform.position);
        StartTile = StageTile.GetTile(StartTilePos);
        CurTile = StartTile;
        // As in the scene setup, this sum agrees with the CellToWorld placement below only for a
        // grid at the origin with one-unit cells.
        CurTileCenter = StartTilePos + new Vector3(.5f, .5f, 0);
        this.transform.position = StageTile.CellToWorld(StartTilePos);
        this.transform.position += new Vector3(.5f, .5f, 0);

        IsStarted = false;
    }
    // Start is called before the first frame update
    void Start()
    {
        // Speed is 1.6 world units per second along MovingDir.
        MovingSpeed = 1.6f;
        IsMoving = false;
        MovingDir = Vector3.zero;
        NewMoveDir = Vector3.zero;
        DirChangeRegion = .5f;
        CenterRegion = .5f;
        timerController = FindObjectOfType<LevelTimerController>();
        levelCompletionTime = timerController.levelCompletionTime;
        MaxTime = levelCompletionTime;
        CurTime = MaxTime;

        TotalLawn = stageController.StageSize;
        CurLawn = TotalLawn;
    }

    // Update is called once per frame
    void Update()
    {
        // Movement code runs even before the round starts, but IsMoving stays false until
        // StartMoving.
        UpdateTime();
        if (IsDizzy)
        {
            CheckDizzyCount();
        }
        else
        {
            UpdateTile();
            ChangeDir();
            Moving();
        }

        if (Input.GetKeyDown(KeyCode.Q))
        {
            StartMoving();
        }
    }

    public void StartMoving()
    {
        // A round that has ended starts again only through Restart, which hides the panels.
        if (WinPanel.activeSelf || LosePanel.activeSelf)
        {
            return;
        }
        IsStarted = true;
        IsMoving = true;
        // Every start faces right and refreshes the arrows.
        MovingDir = Vector3.right;
        AdjustArrow();
    }

    void UpdateTime()
    {
        if (IsStarted)
        {
            CurTime -= Time.deltaTime;

            if (CurTime <= 0)
            {
                Lose();
                return;
            }
            else
            {
                // The remaining fraction: with MaxTime 40 and CurTime 10 the slider reads 0.25.
                TimeSlider.value = CurTime / MaxTime;
            }
        }
    }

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
            Vector3 posDiff = MovingSpeed * Time.deltaTime * MovingDir;
            transform.position += posDiff;
        }
    }
    // Control Tile and CurTileCenter
    void UpdateTile()
    {
        
        
            // temp keeps the previous center; a different new center means the mower has crossed
            // into another cell, and the cell it left gets mowed.
            Vector3 temp = CurTileCenter;
            CurTile = StageTile.GetTile(StageTile.WorldToCell(this.transform.position));
            CurTileCenter = StageTile.CellToWorld(StageTile.WorldToCell(this.transform.position)) + new Vector3(0.5f, 0.5f, 0);
            if (CurTileCenter != temp)
            {
                // NewMoveDir is cleared on each cell change.
                NewMoveDir = Vector3.zero;
            // Removing the half-unit offset gives the old cell's corner, which WorldToCell maps
            // back to that cell. Example: leaving center (2.5, 0.5) gives (2, 0) and clears cell
            // (2, 0).
            temp = temp-new Vector3(0.5f,0.5f,0);
            //delete tile
            if(StageTile.GetTile(StageTile.WorldToCell(temp))!=null){
                StageTile.SetTile(StageTile.WorldToCell(temp),null);
                // Counted only when the cell still held a tile, so passing over cleared cells does
                // not lower CurLawn.
                CurLawn-=1;
                if(CurLawn==0){
                    Win();
                }
            }
            }
        
        
    }

    
    
    // If MainCharacter is within the center region of the tile 
    // Prepare for change direction by Arrow Keys
    bool IsCenterRegion()
    {
        Vector3 posDiff = this.transform.position - CurTileCenter;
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
        this.transform.position = CurTileCenter;
    }

    // Enter Dizzy State
    // Player need to press Mouse Button for several times before moving again
    void EnterDizzy()
    {
        IsMoving = false;
        IsDizzy = true;
        // Three clicks end this stun, and each click hides one star.
        DizzyCount = 3;
        MovingDir = Vector3.zero;
        NewMoveDir = Vector3.zero;
        StartStar();
    }
    void LeaveDizzy()
    {
        IsDizzy = false;
        // Moves on only while the round runs; after a loss the mower stays still.
        IsMoving = IsStarted;
        StarPanel.SetActive(false);
    }

    void CheckDizzyCount()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // The count drops first, so from 3 the clicks hide Stars[2], Stars[1] and Stars[0];
            // Stars needs at least three entries.
            DizzyCount -= 1;
            Stars[DizzyCount].SetActive(false);
        }
        if (DizzyCount == 0)
        {
            LeaveDizzy();
        }

    }
    // Control Collision With Item and Obstacle
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Obstacle")
        {
            // The mower is placed on its current cell center before it stops.
            SetTileCenter();
            EnterDizzy();

        }

        if (collision.gameObject.tag == "Juice")
        {
            // The slider is not refreshed here; the next UpdateTime shows the added time while the
            // round runs.
            CurTime += JuiceTime;
            collision.gameObject.transform.parent.gameObject.SetActive(false);
        }
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireCube(CurTileCenter, new Vector3(2 * DirChangeRegion, 2 * DirChangeRegion, 0));
    }

    #region Win Lose Judgement
    void Lose()
    {
        // Clearing IsStarted also stops the countdown, so Lose fires once; time keeps running.
        IsMoving = false;
        IsStarted = false;
        LosePanel.SetActive(true);
    }

    void Win()
    {
        // Time keeps running here; the visible panel keeps StartMoving from starting again until
        // Restart.
        IsMoving = false;
        IsStarted = false;
        WinPanel.SetActive(true);
    }
    #endregion

    // Control Restart Button
    public void Restart()
    {
        LosePanel.SetActive(false);
        WinPanel.SetActive(false);
        // Restart moves the mower back to the start cell, ends a stun and restores time, items and
        // every lawn tile in the stage bounds, without reloading the scene.
        CurTileCenter = StartTilePos + new Vector3(.5f, .5f, 0);

        // CurTileCenter and the position now agree, so the next UpdateTile sees no cell change and
        // clears nothing.
        SetTileCenter();
        // Ends any stun; with IsStarted false after a win or loss, the mower stays still until
        // StartMoving.
        LeaveDizzy();
        CurTime = MaxTime;
        TimeSlider.value = 1;

        foreach (GameObject item in ItemList)
        {
            item.SetActive(true);
        }

        resetLawn();
        // CurLawn is reset to TotalLawn, not counted from the refilled cells.
        CurLawn = TotalLawn;

    }

    void resetLawn(){
        var bound = StageSize.GetComponent<StageArea_Component>().StageAreaBound;
        // Fills every cell of the stage bounds with LawnTile: a bound at (-3, -2) of size (6, 4)
        // covers x -3 to 2 and y -2 to 1, which is 24 cells.
        for (int col = 0; col < bound.size.x; ++col)
            {
                for (int row = 0; row < bound.size.y; ++row)
                {
                    StageTile.SetTile(new Vector3Int(col + bound.position.x, row + bound.position.y, 0), LawnTile);
                }
            }
    }

    // Control Arrow
    public void AdjustArrow()
    {
        // Only the arrow objects change here; there is no animator or sweat update.
        if (MovingDir == Vector3.up)
        {
            UpArrow.SetActive(true);
            DownArrow.SetActive(false);
            LeftArrow.SetActive(false);
            RightArrow.SetActive(false);
        }
        if (MovingDir == Vector3.down)
        {
            UpArrow.SetActive(false);
            DownArrow.SetActive(true);
            LeftArrow.SetActive(false);
            RightArrow.SetActive(false);
        }
        if (MovingDir == Vector3.left)
        {
            UpArrow.SetActive(false);
            DownArrow.SetActive(false);
            LeftArrow.SetActive(true);
            RightArrow.SetActive(false);
        }
        if (MovingDir == Vector3.right)
        {
            UpArrow.SetActive(false);
            DownArrow.SetActive(false);
            LeftArrow.SetActive(false);
            RightArrow.SetActive(true);
        }
    }

    void StartStar()
    {
        // Every star is shown again, so each stun starts with a full row to click away.
        StarPanel.SetActive(true);
        // Control Star UI

        foreach (GameObject star in Stars)
        {
            star.SetActive(true);
        }
    }

    public void SwipeManager(Vector3 MovingDiff)
    {
        // Same threshold of 10 as for turning, with no check for frozen time.
        if (MovingDiff.magnitude > 10&&!IsStarted)
        {
            StartMoving();
        }
        if (MovingDiff.magnitude > 10 && !IsDizzy)
        {
            SwitchDir(MovingDiff);
            AdjustArrow();
        }
    }

    void SwitchDir(Vector3 MovingDiff)
    {
        // Each quadrant branch returns once it has set a direction.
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
            return;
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
            return;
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
            return;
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
            return;
        }
        // Every swipe matches a branch above, so this is not reached.
        MovingDir = Vector3.zero;
        
    }
}
