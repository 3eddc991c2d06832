/*
 * At Awake, finds every GameObject tagged "Obstacle", stores them in the serialized array and
 * copies each into a private list.
 */
using System.Collections.Generic;
using UnityEngine;

public class AddObstacles_Controller : MonoBehaviour
{
    [SerializeField]
    private GameObject[] obstacleList;
    private List<GameObject> obstacles = new List<GameObject>();

    void Awake()
    {
        obstacleList = GameObject.FindGameObjectsWithTag("Obstacle");
        foreach (GameObject obstacle in obstacleList)
        {
            obstacles.Add(obstacle);
        }
    }
}
