/*
 * Grades a finished level by the character's time. LevelFinish reads CurTime and compares it with
 * HardTime and the derived MediumTime, then writes the star count to Rank and a message to
 * winText. SetUp reads from the character, so it must run after lydia is found, as Start does.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class RewardSystem : MonoBehaviour {

    public MainCharacter_Controller lydia;
    private float MaxTime;
    private float EasyTime;
    private float MediumTime;
    public float HardTime;
    public Text winText;
    public int Rank = 0;

    // Use this for initialization
    void Start()
    {
        //Set our moving character
        lydia = FindObjectOfType<MainCharacter_Controller>();

        SetUp();
    }

    public void LevelFinish()
    {
        // A higher CurTime ranks better: above HardTime gives 3 stars, above MediumTime gives 2,
        // and anything else gives 1. With HardTime 20, MediumTime is 10, so 15 earns 2 stars.
        float timegot = lydia.CurTime;
        // Setting up win text
        if (SceneManager.GetActiveScene().buildIndex == 11)
        {
            if (timegot > HardTime)
            {
                winText.text = "You got 3 Stars!" + '\n' + '\n' + "Great job finishing your route!";
                Rank = 3;
                Debug.Log("3 Stars, Top Reward");
            }
            else if (timegot > MediumTime)
            {
                winText.text = "You got 2 Stars." + '\n' + '\n' + "But you finished your route!";
                Rank = 2;
                Debug.Log("2 Stars, Middle Reward");
            }
            else
            {
                winText.text = "You got 1 Star." + '\n' + '\n' + "At least you're done, right?";
                Rank = 1;
                Debug.Log("1 Star, Lowest Reward");
            }
        }
        else if (SceneManager.GetActiveScene().buildIndex==12)
        {
            // Build index 12 only shows a closing message, and Rank keeps its previous value.
            winText.text = "Thanks for playing!" + '\n' + '\n' + "Now see if you can get 3 stars on every level!";
        }
        else
        {
            if (timegot > HardTime)
            {
                winText.text = "You got 3 Stars!" + '\n' + '\n' + "One step closer to finishing your route.";
                Rank = 3;
                Debug.Log("3 Stars, Top Reward");
            }
            else if (timegot > MediumTime)
            {
                winText.text = "You got 2 Stars!" + '\n' + '\n' + "You could've mowed the lawn faster...";
                Rank = 2;
                Debug.Log("2 Stars, Middle Reward");
            }
            else
            {
                winText.text = "You got 1 Star." + '\n' + '\n' + "At least you finished, right?";
                Rank = 1;
                Debug.Log("1 Star, Lowest Reward");
            }
        }
    }

    public void SetUp()
    {
        MaxTime = lydia.MaxTime;
        EasyTime = 0;
        // EasyTime is 0, so MediumTime is always half of HardTime.
        MediumTime = (EasyTime+HardTime)/2;
    }
}
