/*
 * Builds the level at Awake from painted tilemaps. Each cell of StageArea, and of a one-cell ring
 * around it, may gain a border object, a lawn object, and an item or obstacle prefab that replaces
 * its marker tile, each parented under its own transform. RestartLevel later repaints the lawn
 * tiles from the ground tilemap, clears them under obstacles and the start point, and reactivates
 * the spawned lawn and item objects.
 */
using UnityEngine.Tilemaps;
using UnityEngine;

public class Stage_Controller : MonoBehaviour
{
    public int WorldWidth;
    public int WorldHeight;

    /// <summary>
    /// GenerateLevel zeroes these four counts and counts them again; StageSize is the number of
    /// lawn objects spawned.
    /// </summary>
    public int StageSize;
    public int ObstacleNum;
    public int ItemNum;
    public int LawnNum;

    public BoundsInt StageArea;
    
    public Tilemap LawnTilemap;
    public Tilemap ItemTilemap;
    public Tilemap ObstacleTilemap;
    public Tilemap GroundTilemap;
    public Tilemap BorderTilemap;

    public TileBase LawnTile;
    public TileBase GroundTile;
    public TileBase[] BorderTile;
    public TileBase[] ObstacleTileList;
    public TileBase[] ItemTileList;

    public GameObject[] ObstaclePrefabList;
    public GameObject[] ItemPrefabList;
    public GameObject BorderPrefab;
    public GameObject LawnPrefab;

    public Transform Lawns;
    public Transform Items;
    public Transform Obstacles;
    public Transform Borders;

    public GameObject StartPoint;

    // Start is called before the first frame update
    void Awake()
    {
        // Runs in Awake, so the spawned objects exist before any Start in the scene runs.
        GenerateLevel();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void GenerateLevel()
    {
        WorldHeight = StageArea.size.y;
        WorldWidth = StageArea.size.x;

        StageSize = 0;
        ItemNum = 0;
        LawnNum = 0;
        ObstacleNum = 0;

        // The range runs one cell past StageArea on every side, so that border cells just outside
        // the ground are reached: a 10 by 6 area visits 12 by 8 cells.
        for (int X = StageArea.position.x - 1; X < StageArea.position.x + WorldWidth + 1; X++)
        {
            for (int Y = StageArea.position.y - 1; Y < StageArea.position.y + WorldHeight + 1; Y ++)
            {
                Vector3Int pos = new Vector3Int(X, Y, 0);
                AddBorder(pos);
                AddLawn(pos);
                AddItem(pos);
                AddObstacle(pos);
            }
        }
    }
    
    void AddBorder(Vector3Int TilePos)
    {
        if (IsBorder(TilePos))
        {
            // CellToWorld gives the cell's corner, and the half-unit offset centres the object for
            // one-unit cells.
            Instantiate(BorderPrefab, LawnTilemap.CellToWorld(TilePos)+new Vector3(0.5f, 0.5f, 0), Quaternion.identity, Borders);
        }
    }

    bool IsBorder(Vector3Int TilePos)
    {
        // A border cell has no ground of its own but has ground among its eight neighbours; the 3
        // by 3 scan also covers the cell itself, which onGround has already ruled out.
        bool onGround = GroundTilemap.GetTile(TilePos) != null;
        bool isBorder = false;
        for (int x = -1; x < 2; x++)
        {
            for (int y = -1; y < 2; y++)
            {
                if (GroundTilemap.GetTile(TilePos + new Vector3Int(x, y, 0)) != null)
                {
                    isBorder = true;
                    break;
                }
            }
        }
        return !onGround && isBorder;
    }
    
    /// <summary>
    /// Packs which of the eight neighbours have ground into one number, one bit per neighbour, from
    /// bottom-left (1) row by row up to top-right (128); the centre cell adds nothing. For example,
    /// ground to the left and below gives 8 + 2 = 10.
    /// </summary>
    int CalBorder(Vector3Int TilePos) 
    {
        int result = 0;
        for (int x = -1; x < 2; x++)
        {
            for (int y = -1; y < 2; y++)
            {
                if (GroundTilemap.GetTile(TilePos + new Vector3Int(x, y, 0)) != null)
                {
                    if (x == -1 && y == -1)
                    {
                        result += 1;                }
                    if (x == 0 && y == -1)
                    {
                        result += 2;
                    }
                    if (x == 1 && y == -1)
                    {
                        result += 4;
                    }
                    if (x == -1 && y == 0)
                    {
                        result += 8;
                    }
                    if (x == 1 && y == 0)
                    {
                        result += 16;
                    }
                    if (x == -1 && y == 1)
                    {
                        result += 32;
                    }
                    if (x == 0 && y == 1)
                    {
                        result += 64;
                    }
                    if (x == 1 && y == 1)
                    {
                        result += 128;
                    }
                }
            }
        }
        return result;
    }

    void AddLawn(Vector3Int TilePos)
    {
        if (LawnTilemap.GetTile(TilePos) != null)
        {
            // Only cells on the lawn tilemap count, so ground painted without a lawn tile gets no
            // lawn object and adds nothing to StageSize.
            StageSize++;
            Instantiate(LawnPrefab, LawnTilemap.CellToWorld(TilePos)+new Vector3(0.5f,0.5f,0), Quaternion.identity, Lawns);
        }
    } 

    void AddItem(Vector3Int TilePos)
    {
        if (ItemTilemap.GetTile(TilePos) != null)
        {
            ItemNum++;
            // Index 0 is the fallback: a tile that is not in ItemTileList spawns
            // ItemPrefabList[0], and if a tile is listed twice the later index wins. The two lists
            // must line up entry for entry.
            int index = 0;
            for (int i = 0; i < ItemTileList.Length; i++)
            {
                if (ItemTileList[i] == ItemTilemap.GetTile(TilePos) )
                {
                    index = i;
                }
            }
            ItemTilemap.SetTile(TilePos, null);
            Instantiate(ItemPrefabList[index], ItemTilemap.CellToWorld(TilePos)+new Vector3(0.5f, 0.5f, 0), Quaternion.identity, Items);
        }
    }

    void AddObstacle(Vector3Int TilePos)
    {
        if (ObstacleTilemap.GetTile(TilePos) != null)
        {
            ObstacleNum++;
            int index = 0;
            for (int i = 0; i < ObstacleTileList.Length; i++)
            {
                if (ObstacleTileList[i] == ObstacleTilemap.GetTile(TilePos))
                {
                    index = i;
                }
            }
            ObstacleTilemap.SetTile(TilePos, null);
            Instantiate(ObstaclePrefabList[index], ObstacleTilemap.CellToWorld(TilePos)+new Vector3(0.5f, 0.5f, 0), Quaternion.identity, Obstacles);

        }
    }



    public void RestartLevel()
    {
        RestartLawn();
        RestartItem();
        RestartObstacle();
    }

    void RestartLawn()
    {
        //reset the lawns
        for (int x = StageArea.position.x - 1; x < StageArea.position.x + WorldWidth + 1; x++)
        {
            for (int y = StageArea.position.y - 1; y < StageArea.position.y + WorldHeight + 1; y++)
            {
                Vector3Int pos = new Vector3Int(x, y, 0);
                // Every ground cell is repainted, so lawn comes back even where it had been mowed;
                // obstacle cells and the start cell are cleared again just below.
                if (GroundTilemap.GetTile(pos) != null)
                {
                    LawnTilemap.SetTile(pos, LawnTile);
                }
            }
        }
       
        //set the obstacle lawns back to no lawns
        for (int i = 0; i < Obstacles.childCount; i ++)
        {
            // Obstacles sit at cell centres, so WorldToCell maps each one back to the cell it was
            // spawned from.
            Vector3Int x = LawnTilemap.WorldToCell(Obstacles.GetChild(i).position);
            LawnTilemap.SetTile(x, null);
        }

        //set the start position lawn to no lawn
        Vector3Int pos1 = LawnTilemap.WorldToCell(StartPoint.transform.position);
        LawnTilemap.SetTile(pos1, null);
        
        //active all the stage lawns
        for(int i = 0; i < Lawns.childCount; i++)
        {
                // Lawn objects are reactivated, not re-created, so StageSize from generation stays
                // valid after a restart; they are made mowable again.
                Lawns.GetChild(i).gameObject.SetActive(true);
                Lawns.GetChild(i).gameObject.GetComponent<BoxCollider2D>().enabled = true;
                Lawns.GetChild(i).gameObject.GetComponent<Lawn_Controller>().IsMowed = false;
        }
    }

    void RestartItem()
    {
        for(int i = 0; i < Items.childCount; i++)
        {
            Items.GetChild(i).gameObject.SetActive(true);
        }
    }

    void RestartObstacle()
    {

    }


    void OnDrawGizmos()
    {
        // Color the gizmo
        Gizmos.color = Color.cyan;
        // Draws StageArea in the scene view, so the bounds used for generation can be lined up
        // with the painted tilemaps.
        Gizmos.DrawWireCube(StageArea.center, StageArea.size);
    }
}
