using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.IO;

//All the info that is go to stay the same, regardless of level
//Includes, input for restarting, going to the next level, or going back to the first level(level selection)
//Also updates the level selection menu UI

[System.Serializable]
public class StarSaving
{
    public int[] levelRanking;
}

public class LevelManager : MonoBehaviour
{
    private Scene currentLevel;

    private static LevelManager instance = null;

    private int startingLevel;          //the level should be the prefight level
    private int levelSelectionLevel;    //the level should be the level selection page


    public GameObject HomeButton;
    public GameObject NextButton;
    public GameObject NewGameButton;
    public GameObject OptionButton;
    public GameObject ExitGameButton;
    public GameObject CreditButton;
    public GameObject ResetButton;

    public int[] levelRanking;
    public float moneyNum;
    public GameObject moneyText;

    public float musicVolume;       //Audio volume control
    public float SFXVolume;

    public int LevelNum;


    // pre-splash and post-splash and other objects need to be turned on or off
    public GameObject Canvasgroup;
    public bool OldFrameIsSplashScreenOn;
    public bool NewFrameIsSplashScreenOn;

    // new UI Pause and Options

    public GameObject OptionPanel;
    public Slider MusicSlider;
    public Slider SFXSlider;
    public BGMusicPlayer BGMPlayer;
    public GameObject ConfirmationPanel;
    public Toggle ColorBlindToggle;
    public bool isColorBlindModeOn;

    /// <summary>
    /// The sliders and toggle are set here before Start loads stars, so the UI always starts at
    /// full volume and colour-blind mode off.
    /// </summary>
    void Awake()
    {
        startingLevel = 1;
        levelSelectionLevel = 2;
        currentLevel = SceneManager.GetActiveScene();
        moneyNum = 0;
        musicVolume = 1f;
        SFXVolume = 1f;
        MusicSlider.value = 1f;
        SFXSlider.value = 1f;
        isColorBlindModeOn = false;
        ColorBlindToggle.isOn = false;
    }

    // Start is called before the first frame update
    void Start()
    {

        // Replaced straight after by LoadStars, so LevelNum only sizes the array when no saved
        // data overwrites it, as on a first launch.
        levelRanking = new int[LevelNum];


        // Keeps a single manager across scenes. A duplicate from reloading the menu scene destroys
        // itself, but its Start still continues to LoadStars.
        if (instance != null)
        {
            if (instance != this)
            {
                Destroy(gameObject);
            }
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(this);
        }

        //This is all to do with the splashscreen
        OldFrameIsSplashScreenOn = false;
        NewFrameIsSplashScreenOn = false;

        BGMPlayer = FindObjectOfType<BGMusicPlayer>();

        LoadStars();
    }

    // Update is called once per frame
    void Update()
    {
        // Keyboard shortcuts: L loads the next level, R restarts and B returns to the menu. These
        // are checked before the buttons and money are refreshed each frame.
        if (Input.GetKeyDown(KeyCode.L)) {
            LoadNextLevel();
        }
        else if (Input.GetKeyDown(KeyCode.R))
        {
            RestartCurrentLevel();
        }
        else if (Input.GetKeyDown(KeyCode.B))
        {
            GoBackToFirstLevel();
        }

        UpdateButton();
        UpdateMoney();

        currentLevel = SceneManager.GetActiveScene();
    }

    void TurnUIOn()
    {
        Canvasgroup.GetComponent<CanvasGroup>().interactable = true;
    }

    public IEnumerator splashWait()
    {
        yield return new WaitForSeconds(0.1f);
        TurnUIOn();
    }


    //Update the buttons based on what scene it is 
    void UpdateButton()
    {
        // startingLevel is the main menu and levelSelectionLevel is level selection.
        if (SceneManager.GetActiveScene().buildIndex == startingLevel)
        {
            NewGameButton.SetActive(true);
            ExitGameButton.SetActive(true);
            CreditButton.SetActive(true);
            OptionButton.SetActive(true);
            ResetButton.SetActive(true);
            HomeButton.SetActive(false);
            NextButton.SetActive(false);
            moneyText.SetActive(false);
        }
        else if (SceneManager.GetActiveScene().buildIndex == levelSelectionLevel)
        {
            HomeButton.SetActive(true);
            NextButton.SetActive(false);
            NewGameButton.SetActive(false);
            ExitGameButton.SetActive(false);
            ResetButton.SetActive(false);
            OptionButton.SetActive(false);
            CreditButton.SetActive(false);
            moneyText.SetActive(false);
        }
        else
        {
            HomeButton.SetActive(false);
            NextButton.SetActive(false);
            NewGameButton.SetActive(false);
            OptionButton.SetActive(false);
            ExitGameButton.SetActive(false);
            CreditButton.SetActive(false);
            ResetButton.SetActive(false);
            moneyText.SetActive(false);
        }
    }

    public void UpdateMoney()
    {
        // Each star is worth 5, so rankings of 3, 2 and 0 give $25. The total is recomputed from
        // the rankings every frame, never stored on its own.
        int money = 0;
        foreach (int Star in levelRanking)
        {
            money += 5 * Star;
        }
        moneyNum = money;

        moneyText.GetComponent<Text>().text = "$: " + moneyNum.ToString();
    }

    public void SetRank(int curLevelNum, int Rank)
    {
        // curLevelNum is the build index minus 1, so the first level, build index 3, fills
        // levelRanking[0]. The best rank is kept, but the file is saved even when nothing changed.
        if(Rank > levelRanking[curLevelNum -2])
        {
            levelRanking[curLevelNum-2] = Rank;
        }
        SaveStars();
    }

    public void RestartCurrentLevel()
    {
        Time.timeScale = 1f;
        // LoadScene completes on a later frame, so particles found here are still from the old
        // scene. They are destroyed because they may be carried over from a persistent parent.
        SceneManager.LoadScene(currentLevel.buildIndex);
        GameObject[] particles = GameObject.FindGameObjectsWithTag("Particles");
        foreach (GameObject particle in particles)
        {
            Destroy(particle);
        }
    }

    public void LoadNextLevel()
    {
        Time.timeScale = 1f;
        SceneManager.LoadScene(currentLevel.buildIndex + 1);
        GameObject[] particles = GameObject.FindGameObjectsWithTag("Particles");
        foreach(GameObject particle in particles)
        {
            Destroy (particle);
        }
    }

    public void GoBackToFirstLevel()
    {
        Time.timeScale = 1f;
        SceneManager.LoadScene(startingLevel);
        // Runs before the menu scene has loaded, so the sliders shown are this manager's own.
        UpdateOptionStatus();
        BGMPlayer = FindObjectOfType<BGMusicPlayer>();
        GameObject[] particles = GameObject.FindGameObjectsWithTag("Particles");
        foreach (GameObject particle in particles)
        {
            Destroy(particle);
        }
    }

    public void GoToLevelSelectionLevel()
    {
        SceneManager.LoadScene(levelSelectionLevel);
        GameObject[] particles = GameObject.FindGameObjectsWithTag("Particles");
        foreach (GameObject particle in particles)
        {
            Destroy(particle);
        }
    }

    public void LoadLevelbyIndex(int index)
    {
        SceneManager.LoadScene(index);
    }

    public void ExitGame()
    {
        Application.Quit();
    }

    void UpdateOptionStatus()
    {
        MusicSlider.value = musicVolume;
        SFXSlider.value = SFXVolume;
        ColorBlindToggle.isOn = isColorBlindModeOn;
    }

    public void AdjustMusicSlider()
    {
        // The player is looked up at each change: back in the menu it is the new scene's, which
        // must read this manager's slider.
        BGMPlayer = FindObjectOfType<BGMusicPlayer>();
        BGMPlayer.BGMVolumeSlider = MusicSlider;
        BGMPlayer.AdjustVolume();
    }
    public void AdjustSFXSlider()
    {
        SFXVolume = SFXSlider.value;
    }

    public void AdjustColorBlindToggle()
    {
        isColorBlindModeOn = ColorBlindToggle.isOn;
    }

    public void OnOptionButtonClick()
    {
        OptionPanel.SetActive(true);
        FreezeButtons();

    }

    public void OnCloseButtonClick()
    {
        OptionPanel.SetActive(false);
        UnfreezeButtons();
    }

    void FreezeButtons()
    {
        NewGameButton.GetComponent<Button>().interactable = false;
        OptionButton.GetComponent<Button>().interactable = false;
        ExitGameButton.GetComponent<Button>().interactable = false;
        CreditButton.GetComponent<Button>().interactable = false;
        ResetButton.GetComponent<Button>().interactable = false;
    }

    void UnfreezeButtons()
    {
        NewGameButton.GetComponent<Button>().interactable = true;
        OptionButton.GetComponent<Button>().interactable = true;
        ExitGameButton.GetComponent<Button>().interactable = true;
        CreditButton.GetComponent<Button>().interactable = true;
        ResetButton.GetComponent<Button>().interactable = true;
    }

    void SaveStars()
    {
        StarSaving data = new StarSaving();
        data.levelRanking = levelRanking;
        // The save file holds only star rankings; volume and colour-blind settings are not
        // written, so they reset on each launch.
        File.WriteAllText(Application.persistentDataPath + "/starinfo.save", JsonUtility.ToJson(data));
        Debug.Log("Save Finished!!!!");
    }

    void LoadStars()
    {
        // A first launch has no save file yet and keeps the zeroed ranking.
        if (!File.Exists(Application.persistentDataPath + "/starinfo.save"))
        {
            return;
        }
        string json = File.ReadAllText(Application.persistentDataPath + "/starinfo.save");
        StarSaving data = JsonUtility.FromJson<StarSaving>(json);
        // The saved array length replaces LevelNum. A save from a build with fewer levels leaves
        // later SetRank calls out of range.
        levelRanking = data.levelRanking;
        Debug.Log("Load Finished!!!!");
    }

    public void ResetStars()
    {
        StarSaving data = new StarSaving();
        // Writes a zeroed array of LevelNum entries, so the next launch loads an all-zero ranking.
        data.levelRanking = new int[LevelNum];
        levelRanking = new int[LevelNum];
        File.WriteAllText(Application.persistentDataPath + "/starinfo.save", JsonUtility.ToJson(data));
        Debug.Log("Reset Finished!!!!");
    }

    public void OnResetDataButtonClick()
    {
        // Menu buttons stay frozen until Reset or Cancel closes the confirmation panel.
        FreezeButtons();
        ConfirmationPanel.SetActive(true);
    }

    public void OnResetButtonClick()
    {
        ResetStars();
        ConfirmationPanel.SetActive(false);
        UnfreezeButtons();
    }

    public void OnCancelButtonClick()
    {
        ConfirmationPanel.SetActive(false);
        UnfreezeButtons();
    }
}
