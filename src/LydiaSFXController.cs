/*
 * Plays the character's one-shot sound effects through the AudioSource on the same GameObject,
 * with one public method per clip. Other objects, such as branches, can trigger these sounds
 * without holding any clips. PlayOneShot lets overlapping calls layer instead of cutting each
 * other off.
 */
using UnityEngine;

public class LydiaSFXController : MonoBehaviour
{
    private AudioSource lydiaAudioSource;
    [SerializeField]
    private MainCharacter_Controller lydiaController;
    [SerializeField]
    private AudioClip rockClip;
    [SerializeField]
    private AudioClip juiceClip;
    [SerializeField]
    private AudioClip valveSqueakClip;
    [SerializeField]
    private AudioClip firstDizzyTapClip;
    [SerializeField]
    private AudioClip mowerRestartTone;
    [SerializeField]
    private AudioClip branchCrashClip;
    /// <summary>
    /// Set on the first PlayValveSound call and never cleared here, so the squeak plays at most
    /// once for the life of this component.
    /// </summary>
    private bool ValvePlayed;

    // Start is called before the first frame update
    void Start()
    {
        lydiaAudioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void PlayCrashSound()
    {
        lydiaAudioSource.PlayOneShot(rockClip);
    }

    public void PlayJuiceSound()
    {
        lydiaAudioSource.PlayOneShot(juiceClip);
    }

    public void PlayValveSound()
    {
        if (!ValvePlayed)
        {
            lydiaAudioSource.PlayOneShot(valveSqueakClip);
            ValvePlayed = true;
        }
    }

    public void PlayFirstDizzyClip()
    {
        lydiaAudioSource.PlayOneShot(firstDizzyTapClip);
    }

    public void PlayDizzyEndClip()
    {
        // The 0.35 scale multiplies the source's volume, so the restart tone plays at 35% of the
        // current SFX setting.
        lydiaAudioSource.PlayOneShot(mowerRestartTone, 0.35f);
    }

    public void PlayBranchCrash()
    {
        lydiaAudioSource.PlayOneShot(branchCrashClip);
    }

}
