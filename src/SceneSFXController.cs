using UnityEngine;

public class SceneSFXController : MonoBehaviour
{
    private AudioSource sceneAudioSource;
    public AudioClip levelLostClip;
    public AudioClip levelWonClip;


    // Start is called before the first frame update
    void Start()
    {
        sceneAudioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// PlayOneShot lets the win and lose clips overlap on the same source without cutting each
    /// other off.
    /// </summary>
    public void playWinSound()
    {
        sceneAudioSource.PlayOneShot(levelWonClip);
    }
    public void playLoseSound()
    {
        sceneAudioSource.PlayOneShot(levelLostClip);
    }
}
