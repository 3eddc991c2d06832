/*
 * Connects the level-select buttons to scene loads and shows saved progress. Start hooks up each
 * button, then fills each rank panel with its star count from LevelManager.levelRanking. It then
 * locks every level the player has not yet reached.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelSelectionManager : MonoBehaviour
{
    public int LevelNum;
    public GameObject[] LevelButtons;
    public LevelManager level;

    public GameObject[] rankPanels;
    public GameObject[] levelLocks;

    void Awake()
    {

    }

    void Start()
    {
        LevelNum = 9;
        level = FindObjectOfType<LevelManager>();
        for (int i = 0; i < LevelNum; i++)
        {
            Button btn = LevelButtons[i].GetComponent<Button>();
            // Copying i into a new local gives each lambda its own value, so button 0 loads build
            // index 3 and button 8 loads index 11.
            int tmpi = i+3;
            btn.onClick.AddListener(() => level.LoadLevelbyIndex(tmpi));
        }
        updateStars();
        UpdateLocks();
    }

    // Update is called once per frame
    void Update()
    {
    }

    void updateStars()
    {
        for(int i = 0; i < rankPanels.Length; i++)
        {
            int star = level.levelRanking[i];
            rankPanels[i].GetComponent<starNum>().setStar(star);
        }
    }

    void UpdateLocks()
    {
        levelLocks[0].SetActive(false);

        for (int i = 1; i < rankPanels.Length; i++)
        {
            int star = level.levelRanking[i];
            int prevstar = level.levelRanking[i-1];

            // A level opens once it or the level before it has any stars; rankings [2,0,0] unlock
            // level 1 but keep level 2 locked.
            if (prevstar != 0 || star !=0)
            {
                levelLocks[i].SetActive(false);
                LevelButtons[i].GetComponent<Button>().interactable = true;
            }
            else
            {
                levelLocks[i].SetActive(true);
                LevelButtons[i].GetComponent<Button>().interactable = false;
            }
        }
    }
}
