using UnityEngine;

public class OptionMenu_Controller : MonoBehaviour
{

    public PauseMenu_Controller Pause;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Hides the options panel and brings back the pause menu's buttons.
    /// </summary>
    public void ClosePanel(){
        this.gameObject.SetActive(false);
        Pause.ActiveAllButtons();
    }
}
