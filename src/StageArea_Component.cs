using UnityEngine;

/// <summary>
/// Holds the stage rectangle and draws it in the editor only.
/// </summary>
public class StageArea_Component : MonoBehaviour
{
    public BoundsInt StageAreaBound; //toado x,y x1,y1 x2,y2

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
    private void OnDrawGizmos()
    {
        Gizmos.color = Color.cyan;
        // BoundsInt.center sits half a cell in, e.g. position (0,0) size (4,2) gives center (2,1).
        Gizmos.DrawWireCube(StageAreaBound.center, StageAreaBound.size);
    }
}
