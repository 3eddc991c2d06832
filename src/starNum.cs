using UnityEngine;

/// <summary>
/// Shows the first star icons as active, up to the given count.
/// </summary>
public class starNum : MonoBehaviour
{
    public GameObject[] stars;
    public int starNums;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void setStar(int star)
    {
        starNums = star;
        for(int i=0; i < stars.Length; i++)
        {
            // A count above the array length lights all; 0 or less lights none.
            if (i < starNums)
            {
                stars[i].SetActive(true);
            }
            else {
                stars[i].SetActive(false);
            }
        }
    }
}
