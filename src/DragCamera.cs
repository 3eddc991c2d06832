/*
 * Pans the camera sideways as the first touch is dragged, keeping the view inside DragArea. Began
 * records where the touch started and the camera's x, Moved offsets that x by the swipe distance,
 * and Ended clears the swipe state so the next drag starts from the camera's new x. The margin
 * kept from each edge of DragArea is worked out once in Start from the orthographic size.
 */
using UnityEngine;

//This script should be put on the main Camera.
public class DragCamera : MonoBehaviour
{
    public Bounds DragArea;
    public Vector3 StartSwipePoint;
    public Vector3 StopSwipePoint;
    public float startX;
    public float endX;
    public float cameraWidth;
    public LevelManager level;

    // Start is called before the first frame update
    void Start()
    {
        // Half the view's height times 1.6 is the margin that the clamps below keep from each edge
        // of DragArea.
        cameraWidth = (Camera.main.orthographicSize * 1.6f);
    }

    // Update is called once per frame
    //drag the camera by swiping horizontally
    void Update()
    {
        if (Input.touchCount > 0)
        {
            var touch = Input.GetTouch(0);
            switch (touch.phase)
            {
                case TouchPhase.Began:
                    StartSwipePoint = touch.position;
                    StopSwipePoint = touch.position;
                    startX = transform.position.x;
                    break;
                case TouchPhase.Moved:
                    StopSwipePoint = touch.position;
                    Vector3 swipeVector = StopSwipePoint - StartSwipePoint;
                    // Dragging right moves the camera left, and 200 screen pixels make one world
                    // unit, so a 400-pixel swipe to the right from startX 3 gives endX 1.
                    endX = -swipeVector.x / 200 + startX;
                    if (endX < DragArea.min.x + cameraWidth)
                    {
                        endX = DragArea.min.x + cameraWidth;
                    }
                    if (endX > DragArea.max.x - cameraWidth)
                    {
                        endX = DragArea.max.x - cameraWidth;
                    }
                    Vector3 temp = transform.position;
                    temp.x = endX;
                    transform.position = temp;
                    break;
                case TouchPhase.Ended:
                    StopSwipePoint = Vector3.zero;
                    StartSwipePoint = Vector3.zero;
                    startX = transform.position.x;
                    endX = startX;
                    break;
            }
        }
    }

    

    void OnDrawGizmos()
    {
        // Color the gizmo
        Gizmos.color = Color.red;
        Gizmos.DrawWireCube(DragArea.center, DragArea.size);
    }
}
