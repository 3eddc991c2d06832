/*
 * Keeps a looping mower sound in step with the player controller. The sound starts once, the first
 * frame the controller reports IsStarted. It stops while the round is finished or a stun is active
 * (DizzyCount above zero), and when it resumes its volume is capped at 0.4.
 */
using UnityEngine;

public class MowerAudioController : MonoBehaviour
{
    [SerializeField]
    private AudioClip mowerClip;

    private AudioSource mowerAudioSource;
    private MainCharacter_Controller lydiaController;
    private bool isMowing;
    private bool started;

    // Start is called before the first frame update
    void Start()
    {
        // Starting as true keeps the resume branch from playing the sound before the round starts.
        isMowing = true;
        mowerAudioSource = GetComponent<AudioSource>();
        lydiaController = FindObjectOfType<MainCharacter_Controller>();
        mowerAudioSource.loop=true;
    }

    // Update is called once per frame
    void Update()
    {
        if(!started&&lydiaController.IsStarted){
            started=true;
            isMowing=true;
            mowerAudioSource.Play();
        }
        if (lydiaController.IsFinished || lydiaController.DizzyCount>0)
        {
            mowerAudioSource.Stop();
            isMowing = false;
        }
        else{
            if(!isMowing){
                mowerAudioSource.Play();
                // The volume cap applies only when the sound resumes after a stop.
                if(mowerAudioSource.volume>0.4f){
                    mowerAudioSource.volume = 0.4f;
                }
                isMowing = true;
            }
        }
    }

    public void PlayMowerAudio(){

        mowerAudioSource.Play();
    }

    public void StopMowerAudio(){
        mowerAudioSource.Stop();
    }


    
}
