using UnityEngine;

public class LevelTimerController : MonoBehaviour
{
    

    /// <summary>
    /// Not read by any code here.
    /// </summary>
    public float levelCompletionTime;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
