/*
 * Shows and changes the character's MovingSpeed: the label refreshes every frame, increases have
 * no cap, and decreases stop at zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpeedAdjust : MonoBehaviour {

	public MainCharacter_Controller MainCharacter;
	public Text SpeedText;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		SpeedText.text = "Speed: " + MainCharacter.MovingSpeed.ToString();
	}

	public void SpeedIncrease(float amount)
    {
		MainCharacter.MovingSpeed += amount;

	}

	public void SpeedDecrease(float amount)
	{
		MainCharacter.MovingSpeed -= amount;
		if(MainCharacter.MovingSpeed < 0)
        {
			MainCharacter.MovingSpeed = 0;
        }
	}
}
