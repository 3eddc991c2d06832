/*
 * When an object tagged Player enters its trigger, plays the switch animation and calls Shrink on
 * the Sprinklers of each linked block; each block needs a Sprinklers component.
 */
using UnityEngine;

public class Switch_Controller : MonoBehaviour
{
    public GameObject[] switchBlocks;
    private Animator anim;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        
        if (collision.tag == "Player")
        {
            Debug.Log("Triggered");
            anim.SetBool("Triggered", true);
            
            foreach(GameObject switchObj in switchBlocks)
            {
                switchObj.GetComponent<Sprinklers>().Shrink();
            }
        }
    }
}
