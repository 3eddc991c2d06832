/*
 * Plays the animator's Off state on request and hides the object half a second later, which gives
 * the animation time to run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Sprinklers : MonoBehaviour
{
    public Animator anim;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponentInChildren<Animator>();
    }

    public void Shrink()
    {
        anim.SetBool("Off", true);
        StartCoroutine(stop());
    }

    public IEnumerator stop()
    {
        yield return new WaitForSeconds(0.500f);
        gameObject.SetActive(false);
    }
}
