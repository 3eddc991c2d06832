/*
 * Moves a sprite back and forth between two waypoints, pathLocations[0] and [1], along one axis at
 * speed units per second. Each frame the axis and sense come from the waypoints' positions: an x
 * difference gives a horizontal path, and y is used only when the x values are equal. The
 * returning flag chooses the leg. The gnome goes outbound toward [1], then back toward [0], and
 * switches legs once its position passes the target. Each leg sets an Animator bool and a sprite.
 * sprites[2] with flipX serves both horizontal senses, sprites[0] is used moving down and
 * sprites[1] moving up.
 */
using UnityEngine;

public class Gnome_Controller : MonoBehaviour
{
    public Sprite[] sprites;
    private SpriteRenderer spriteRend;

    public Transform[] pathLocations;
    private int pathIndex;
    /// <summary>
    /// False while heading to pathLocations[1] and true while heading back to pathLocations[0]. It
    /// starts false by default.
    /// </summary>
    private bool returning;

    private Animator anim;
    public string direction;

    [SerializeField]
    [Range(0f, 5f)]
    private float speed;
    // Start is called before the first frame update
    void Start()
    {
        pathIndex = 0;
        spriteRend = GetComponent<SpriteRenderer>();
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // Direction is recomputed every frame, so moving a waypoint at runtime changes the axis.
        // If both waypoints coincide, no branch matches and direction keeps its earlier or
        // Inspector-set value.
        if(pathLocations[0].position.x < pathLocations[1].position.x)
        {
            direction = "right";
        }
        else if(pathLocations[0].position.x > pathLocations[1].position.x)
        {
            direction = "left";
        }
        else if(pathLocations[0].position.y > pathLocations[1].position.y)
        {
            direction = "down";
        }
        else if(pathLocations[0].position.y < pathLocations[1].position.y)
        {
            direction = "up";
        }
        // moving right
        if (direction == "right")
        {
            // Example: with waypoints at x=0 and x=4 and speed 2, each frame adds 2*deltaTime to
            // x. The leg switches on the first frame x exceeds 4, so the gnome can overshoot by up
            // to one frame's step.
            if (returning != true)
            {
                anim.SetBool("Right", true);
                spriteRend.sprite = sprites[2];
                spriteRend.flipX = true;
                transform.position += Vector3.right * speed * Time.deltaTime;

                // The test is strict and runs after the move, and the position is never clamped
                // back onto the waypoint.
                if (transform.position.x > pathLocations[1].position.x)
                {
                    returning = true;
                    // The opposite bool is only set on the next frame's return branch, so for one
                    // frame neither direction bool is true.
                    anim.SetBool("Right", false);
                }
            }
            else
            {
                anim.SetBool("Left", true);
                spriteRend.sprite = sprites[2];
                spriteRend.flipX = false;
                transform.position += Vector3.left * speed * Time.deltaTime;

                if (transform.position.x < pathLocations[0].position.x)
                {
                    returning = false;
                    anim.SetBool("Left", false);
                }
            }

        }

        // moving left
        if (direction == "left")
        {
            if (returning != true)
            {
                anim.SetBool("Left", true);
                spriteRend.sprite = sprites[2];
                spriteRend.flipX = false;

                transform.position += Vector3.left * speed * Time.deltaTime;
                // On a leftward path, pathLocations[1] lies at the smaller x, so the outbound leg
                // ends when x drops below it.
                if (transform.position.x < pathLocations[1].position.x)
                {
                    returning = true;
                    anim.SetBool("Left", false);
                }
            }
            else
            {
                anim.SetBool("Right", true);
                spriteRend.sprite = sprites[2];
                spriteRend.flipX = true;
                transform.position += Vector3.right * speed * Time.deltaTime;

                if (transform.position.x > pathLocations[0].position.x)
                {
                    returning = false;
                    anim.SetBool("Right", false);
                }
            }
        }

        // moving down
        if (direction == "down")
        {
            // The vertical legs change only the sprite and leave flipX as it was.
            if (returning != true)
            {
                anim.SetBool("Down", true);
                spriteRend.sprite = sprites[0];
                transform.position += Vector3.down * speed * Time.deltaTime;
                if (transform.position.y < pathLocations[1].position.y)
                {
                    returning = true;
                    anim.SetBool("Down", false);
                }
            }
            else
            {
                anim.SetBool("Up", true);
                spriteRend.sprite = sprites[1];
                transform.position += Vector3.up * speed * Time.deltaTime;

                if (transform.position.y > pathLocations[0].position.y)
                {
                    returning = false;
                    anim.SetBool("Up", false);

                }
            }
        }

        // moving Up
        if (direction == "up")
        {
            if (returning != true)
            {
                anim.SetBool("Up", true);
                spriteRend.sprite = sprites[1];
                transform.position += Vector3.up * speed * Time.deltaTime;
                // This mirrors the downward case with the comparisons reversed: outbound ends
                // above pathLocations[1], and the return ends below pathLocations[0].
                if (transform.position.y > pathLocations[1].position.y)
                {
                    returning = true;
                    anim.SetBool("Up", false);

                }
            }
            else
            {
                anim.SetBool("Down", true);
                spriteRend.sprite = sprites[0];
                transform.position += Vector3.down * speed * Time.deltaTime;

                if (transform.position.y < pathLocations[0].position.y)
                {
                    returning = false;
                    anim.SetBool("Down", false);

                }
            }
        }
    }
}
