using UnityEngine;

public class InstantiateOnDeath : MonoBehaviour
{
    public GameObject prefab;

    /// <summary>
    /// OnDisable also runs when the scene unloads or the object is destroyed, so the prefab spawns
    /// then too, not only on gameplay deactivation.
    /// </summary>
    private void OnDisable()
    {
        InstantiateThePrefab();
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void InstantiateThePrefab()
    {
        Instantiate(prefab, transform.position, Quaternion.identity);
    }
}
