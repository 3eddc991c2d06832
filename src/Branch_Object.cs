/*
 * Acts as a breakable branch. When a Player-tagged collider enters its trigger, it plays the crash
 * sound and cuts the character's MovingSpeed in half for 1.5 seconds. It then hides and disables
 * itself and spawns a particle effect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Branch_Object : MonoBehaviour
{
    private SpriteRenderer sprite;
    private BoxCollider2D collider;
    private MainCharacter_Controller lydia;
    private LydiaSFXController lydiaAudioController;
    private float lydiaMainSpeed;
    private float lydiaTempSpeed;

    public GameObject BranchParticle;

    // Start is called before the first frame update

    void Start()
    {
        sprite = GetComponent<SpriteRenderer>();
        collider = GetComponent< BoxCollider2D >();
        lydia = FindObjectOfType<MainCharacter_Controller>();
        lydiaAudioController = FindObjectOfType<LydiaSFXController>();
        lydiaMainSpeed = 1.36f;
        // The slowed speed is 0.68. The coroutine restores the constant 1.36, not whatever speed
        // the character had before the hit.
        lydiaTempSpeed = lydiaMainSpeed/2;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            Debug.Log("BranchHit");
            lydiaAudioController.PlayBranchCrash();
            StartCoroutine(speedDown());
            // Hiding the sprite and disabling the collider, rather than destroying the object,
            // keeps this component alive so the speedDown coroutine can reach its restore step.
            sprite.enabled = false;
            collider.enabled = false;
            Instantiate(BranchParticle, transform.position, Quaternion.identity);
        }
    }

    public IEnumerator speedDown()
    {
        lydia.MovingSpeed = lydiaTempSpeed;
        Debug.Log("Slowed");
        yield return new WaitForSeconds(1.5f);
        lydia.MovingSpeed = lydiaMainSpeed;
        Debug.Log("SpedUp");
    }
}
