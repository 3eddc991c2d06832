using UnityEngine;

public class DrawGizmoFrame : MonoBehaviour
{
#if UNITY_EDITOR
    [SerializeField]
    private Bounds ZoneofLife;
    [SerializeField]
    private Bounds stage;
    [SerializeField]
    private Bounds dragZone;
#endif

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

#if UNITY_EDITOR
    void OnDrawGizmosSelected()
    {
        // Color the gizmo
        Gizmos.color = new Color(0, 1.0f, 0, 0.3f);
        Gizmos.DrawWireCube(ZoneofLife.center, ZoneofLife.size);

        Gizmos.color = new Color(1.0f, 1.0f, 0, 0.3f);
        Gizmos.DrawWireCube(stage.center, stage.size);

        Gizmos.color = new Color(0, 1.0f, 1.0f, 0.3f);
        Gizmos.DrawWireCube(dragZone.center, dragZone.size);
    }
#endif
}
