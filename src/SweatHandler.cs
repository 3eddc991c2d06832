/*
 * Drives a sweat animation through Animator bools. While the Sweating field is set, each direction
 * method sets Sweating and its own direction true and the other three false. When the field is
 * clear, it clears all five bools. The field is read at call time, so a change shows only on the
 * next direction call. The Animator is fetched in Start, so these methods expect Start to have
 * run.
 */
using UnityEngine;

public class SweatHandler : MonoBehaviour {

	public bool Sweating;
	Animator SweatAnimate;

	// Use this for initialization
	void Start () {
		SweatAnimate = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {



	}


	public void Up ()
	{
		// Clearing the other three directions leaves Up as the only direction set, so the animator
		// gets a single heading.
		if (Sweating == true)
		{
			SweatAnimate.SetBool("Sweating",true);
			SweatAnimate.SetBool("Up", true);
			SweatAnimate.SetBool("Down", false);
			SweatAnimate.SetBool("Left", false);
			SweatAnimate.SetBool("Right", false);
		}
		else
		{
			// Clearing every bool, including Up, leaves no sweat state active.
			SweatAnimate.SetBool("Sweating",false);
			SweatAnimate.SetBool("Up", false);
			SweatAnimate.SetBool("Down", false);
			SweatAnimate.SetBool("Left", false);
			SweatAnimate.SetBool("Right", false);
		}
	}

	public void Down ()
	{
		if (Sweating == true)
		{
			SweatAnimate.SetBool("Sweating",true);
			SweatAnimate.SetBool("Up", false);
			SweatAnimate.SetBool("Down", true);
			SweatAnimate.SetBool("Left", false);
			SweatAnimate.SetBool("Right", false);
		}
		else
		{
			SweatAnimate.SetBool("Sweating",false);
			SweatAnimate.SetBool("Up", false);
			SweatAnimate.SetBool("Down", false);
			SweatAnimate.SetBool("Left", false);
			SweatAnimate.SetBool("Right", false);
		}
	}

	public void Left ()
	{
		if (Sweating == true)
		{
			SweatAnimate.SetBool("Sweating",true);
			SweatAnimate.SetBool("Up", false);
			SweatAnimate.SetBool("Down", false);
			SweatAnimate.SetBool("Left", true);
			SweatAnimate.SetBool("Right", false);
		}
		else
		{
			SweatAnimate.SetBool("Sweating",false);
			SweatAnimate.SetBool("Up", false);
			SweatAnimate.SetBool("Down", false);
			SweatAnimate.SetBool("Left", false);
			SweatAnimate.SetBool("Right", false);
		}
	}

	public void Right ()
	{
		if (Sweating == true)
		{
			SweatAnimate.SetBool("Sweating",true);
			SweatAnimate.SetBool("Up", false);
			SweatAnimate.SetBool("Down", false);
			SweatAnimate.SetBool("Left", false);
			SweatAnimate.SetBool("Right", true);
		}
		else
		{
			SweatAnimate.SetBool("Sweating",false);
			SweatAnimate.SetBool("Up", false);
			SweatAnimate.SetBool("Down", false);
			SweatAnimate.SetBool("Left", false);
			SweatAnimate.SetBool("Right", false);
		}
	}
}
