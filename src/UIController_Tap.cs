/*
 * Flickers a tap hint on the side opposite the ScrollingCamera's current side. startCoroutine
 * places it and starts flicker, which loops while flickering is true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIController_Tap : MonoBehaviour
{
    private SpriteRenderer sR;
    public bool flickering = true;
    private ScrollingCamera camera;
    // Start is called before the first frame update
    void Start()
    {
        sR = GetComponent<SpriteRenderer>();
        // This overrides the field's initial true, so flicker repeats only after flickering is set
        // to true.
        flickering = false;
        sR.enabled = false;
        camera = FindObjectOfType<ScrollingCamera>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void startCoroutine()
    {
        if (camera.onRight)
        {
            transform.localPosition = new Vector2(-1.93f, transform.localPosition.y);

        }else if (camera.onLeft)
        {
            transform.localPosition = new Vector2(1.93f, transform.localPosition.y);

        }
        StartCoroutine(flicker());
    }

    IEnumerator flicker()
    {
        sR.enabled = false;
        yield return new WaitForSeconds(0.05f);
        sR.enabled = true;
        yield return new WaitForSeconds(0.15f);
        // The flag is checked once per 0.2-second cycle (0.05 hidden, 0.15 shown), so clearing it
        // stops the flicker within one cycle.
        if (flickering)
        {
            StartCoroutine(flicker());
        }
        else
        {
            sR.enabled = false;
        }

       

        
        
    }
}
