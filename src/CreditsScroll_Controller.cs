using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves the credits up by a fixed amount every frame until a real-time timer runs out.
/// </summary>
public class CreditsScroll_Controller : MonoBehaviour
{
    public GameObject CreditHolder;
    public bool moving = true;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(stop());
    }

    // Update is called once per frame
    void Update()
    {
       if (moving)
        {
            // Moves per frame, not per second, so scroll distance depends on frame rate.
            CreditHolder.transform.position += new Vector3(0f, 0.05f, 0f);
        }
    }


    public IEnumerator stop()
    {
        // Realtime wait, so the timer keeps counting even with timeScale at 0.
        yield return new WaitForSecondsRealtime(14.7f);
        moving = false;
    }
}
