/*
 * Applies one slider value as the volume of three AudioSources, which belong to the character, the
 * mower and the scene, and writes it back to the LevelManager so the setting is kept there. Start
 * copies LevelManager.SFXVolume into the slider and the field, then caches the three sources.
 * AdjustSFXVolume looks the controllers up again before each change, so it acts on whatever
 * instances exist when it is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AllSFXController : MonoBehaviour
{
    private static AllSFXController instance = null;

    public LydiaSFXController lydiaSFXController;
    private AudioSource lydiaSource;
    public MowerAudioController mowerAudioManager;
    private AudioSource mowerSource;
    public SceneSFXController sceneSFXManager;
    private AudioSource sceneSource;
    public float SFXVolume = 1f;
    public GameObject sfxAudio;
    public Slider sfxAudioSlider;

    public LevelManager level;


    void Start()
    {
        level = FindObjectOfType<LevelManager>();
        sfxAudioSlider.value = level.SFXVolume;
        SFXVolume = level.SFXVolume;

        lydiaSFXController = FindObjectOfType<LydiaSFXController>();
        mowerAudioManager = FindObjectOfType<MowerAudioController>();
        sceneSFXManager = FindObjectOfType<SceneSFXController>();

        lydiaSource = lydiaSFXController.GetComponent<AudioSource>();
        mowerSource = mowerAudioManager.GetComponent<AudioSource>();
        sceneSource = sceneSFXManager.GetComponent<AudioSource>();

    }

    private void Update()
    {
        
    }

    public void AdjustSFXVolume()
    {

        // Each FindObjectOfType must find an object, or the GetComponent call on its result below
        // fails.
        lydiaSFXController = FindObjectOfType<LydiaSFXController>();
        mowerAudioManager = FindObjectOfType<MowerAudioController>();
        sceneSFXManager = FindObjectOfType<SceneSFXController>();

        lydiaSource = lydiaSFXController.GetComponent<AudioSource>();
        mowerSource = mowerAudioManager.GetComponent<AudioSource>();
        sceneSource = sceneSFXManager.GetComponent<AudioSource>();

        Debug.Log("ChangingVolume");
        lydiaSource.volume = sfxAudioSlider.value;
        mowerSource.volume = sfxAudioSlider.value;
        sceneSource.volume = sfxAudioSlider.value;
        SFXVolume = sfxAudioSlider.value;
        // Start reads this same LevelManager value to set the slider's position.
        level.SFXVolume = SFXVolume;
    }


}
