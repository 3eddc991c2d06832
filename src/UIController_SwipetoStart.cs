using UnityEngine;

public class UIController_SwipetoStart : MonoBehaviour
{
    private float currentDistance;
    private float distanceRatio;
    private float tStartX = -0.700f;
    private float tEndX = 0.500f;
    private float targetDistance = 1.2f;
    private SpriteRenderer sprite;
    private Color color;
    public bool atStart = true;
    // Start is called before the first frame update
    void Start()
    {
        sprite = GetComponent<SpriteRenderer>();
        color = Color.white;
    }

    // Update is called once per frame
    void Update()
    {
        if (atStart)
        {
            // The step is per frame, not scaled by deltaTime, so the speed depends on frame rate.
            // 0.025 per frame over the 1.2 target fades the alpha to 0 in 48 frames.
            transform.position += new Vector3(0.025f,0,0);
            currentDistance += 0.025f;
            distanceRatio = currentDistance / targetDistance;
            color.a = 1.0f - distanceRatio;
            sprite.color = color;
            // The move uses world position but the check uses localPosition, so the bounds tEndX and
            // tStartX are in the parent's space.
            if (transform.localPosition.x >= tEndX)
            {
                atStart = false;
                color.a = 0;
                sprite.color = color;
                currentDistance = 0;
            }

        }
        else
        {
            // Returns at twice the outbound speed while invisible, and starts fully opaque again
            // on arrival.
            transform.position -= new Vector3(0.05f,0,0);
            if (transform.localPosition.x <= tStartX)
            {
                atStart = true;
                color.a = 1.0f;
                sprite.color = color;
            }
        }
    }
}
