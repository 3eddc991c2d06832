using UnityEngine;

/// <summary>
/// Removes its own GameObject once ExistingTime seconds of scaled time have passed.
/// </summary>
public class DestroyItselfAffter_Component : MonoBehaviour
{
    public float ExistingTime;
    public float CurTime;
    // Start is called before the first frame update
    void Start()
    {
        CurTime = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // Time.deltaTime stops while timeScale is 0, so a paused effect never expires.
        CurTime += Time.deltaTime;
        if (CurTime>=ExistingTime)
        {
            Destroy(gameObject);
        }
    }
}
