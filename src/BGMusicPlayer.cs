/*
 * Keeps the background music volume in step with the level manager's music volume, which Start
 * reads and AdjustVolume writes back; the audio source itself never plays above 0.5.
 */
using UnityEngine;
using UnityEngine.UI;

public class BGMusicPlayer : MonoBehaviour
{
    public float BGMVolume;
    private static BGMusicPlayer instance = null;
    public Slider BGMVolumeSlider;
    public LevelManager level;


    // Start is called before the first frame update
    void Start()
    {
        level = FindObjectOfType<LevelManager>();
        BGMVolumeSlider.value = level.musicVolume;
        BGMVolume = level.musicVolume;
        if (BGMVolume > 0.5f)
        {
            GetComponent<AudioSource>().volume = 0.5f;
        }
        else
        {
            GetComponent<AudioSource>().volume = BGMVolume;
        }

    }

    public void AdjustVolume()
    {
        BGMVolume = BGMVolumeSlider.value;
        if (BGMVolume > 0.5f)
        {
            GetComponent<AudioSource>().volume = 0.5f;
        } else
        {
            GetComponent<AudioSource>().volume = BGMVolume;
        }
        // The uncapped value is stored, so a slider at 0.8 plays at 0.5 but keeps 0.8 in the
        // manager.
        level.musicVolume = BGMVolume;
    }
}
