/*
 * Shows one of two symbols on a lawn tile while the level manager's colour-blind mode is on,
 * choosing by mowed state, and hides both otherwise; it checks every frame, so a change to the
 * toggle shows at once.
 */
using UnityEngine;

public class Lawn_Controller : MonoBehaviour
{
    public bool IsMowed;
    public GameObject OnSymbol;
    public GameObject OffSymbol;
    public LevelManager level;
    
    // Start is called before the first frame update
    void Start()
    {
        level = FindObjectOfType<LevelManager>();
    }

    // Update is called once per frame
    void Update()
    {
        if (level.isColorBlindModeOn)
        {
            if (IsMowed)
            {
                OnSymbol.SetActive(false);
                OffSymbol.SetActive(true);
            }
            else
            {
                OnSymbol.SetActive(true);
                OffSymbol.SetActive(false);
            }
        }
        else
        {
            OnSymbol.SetActive(false);
            OffSymbol.SetActive(false);
        }
    }
}
