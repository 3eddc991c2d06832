/*
 * Steps through story panels on mouse clicks, showing only the current panel each frame. Once the
 * last panel is passed, it asks LevelManager to load the next level.
 */
using UnityEngine;

public class StoryController : MonoBehaviour
{

    public LevelManager level;
    public GameObject[] storyList;
    public int CurStory;

    // Start is called before the first frame update
    void Start()
    {
        level = FindObjectOfType<LevelManager>();
        CurStory = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            GoToAnotherStory();
        }
        for (int i=0; i < storyList.Length; i++)
        {
            if (i == CurStory)
            {
                storyList[i].SetActive(true);
            }
            else {
                storyList[i].SetActive(false);
            }
        }
    }
    void GoToAnotherStory()
    {
        CurStory += 1;
        // Past the last panel, CurStory equals the array length, so the loop in Update hides every
        // panel.
        if(CurStory >= storyList.Length)
        {
            level.LoadNextLevel();
        }
    }
}
