using UnityEngine;

public class SSS_Controller : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        CheckTheSplashScreen();
    }

    private void CheckTheSplashScreen()
    {
        // Polled every frame; once the engine splash finishes, scene 1, the main menu, is loaded.
        if (UnityEngine.Rendering.SplashScreen.isFinished)
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene(1);
        }
    }
}
