/*
 * Drives the pause panel. Pause, resume and restart go through the main character's controller,
 * while exit, level selection and the colour-blind toggle go through the LevelManager found by tag
 * at Start. Showing the panel enables its buttons, and hiding it or opening the option panel
 * disables them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PauseMenu_Controller : MonoBehaviour
{
    public Button[] PauseMenuButtons;
    public GameObject OptionPanel;
    public LevelManager Level;
    public MainCharacter_Controller main;
    public Toggle colorBlindToggle;
    // Start is called before the first frame update
    void Start()
    {
        Level = GameObject.FindGameObjectWithTag("LevelManager").GetComponent<LevelManager>();
        // Starts the toggle from the manager's stored setting, so the pause menu shows the choice
        // already held there.
        colorBlindToggle.isOn = Level.isColorBlindModeOn;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void DisactiveAllButtons()
    {
        foreach(Button button in PauseMenuButtons)
        {
            button.interactable = false;    
        }
    }

    public void ActiveAllButtons()
    {
        foreach (Button button in PauseMenuButtons)
        {
            button.interactable = true;
        }
    }

    public void ActiveOptionPanel()
    {
        OptionPanel.SetActive(true);
        DisactiveAllButtons();
    }

    public void ActiveThisPanel()
    {
        gameObject.SetActive(true);
        ActiveAllButtons();
    }

    public void DisactiveThisPanel()
    {
        gameObject.SetActive(false);
        DisactiveAllButtons();
    }

    public void OnExitButtonClick()
    {
        DisactiveThisPanel();
        Level.GoBackToFirstLevel();
    }

    public void OnPauseButtonClick()
    {
        main.StopGame();
        ActiveThisPanel();
    }

    public void OnRestartButtonClick()
    {
        DisactiveThisPanel();
        main.Restart();
    }

    public void OnResumeButtonClick()
    {
        DisactiveThisPanel();
        main.ResumeGame();
    }
    
    public void OnLevelSelectionClick()
    {
        // GoToLevelSelectionLevel leaves Time.timeScale as it is, so it is set back to 1 here
        // before the scene changes.
        Time.timeScale = 1f;
        Level.GoToLevelSelectionLevel();
    }

    public void OnColorBlindToggleAdjusted()
    {
        Level.isColorBlindModeOn = colorBlindToggle.isOn;
    }
}
