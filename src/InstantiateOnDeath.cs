using UnityEngine;

public class InstantiateOnDeath : MonoBehaviour
{
    public GameObject prefab;

    /// <summary>
    /// OnDisable also runs when the scene unloads; nothing is spawned then, only on gameplay
    /// deactivation.
    /// </summary>
    private void OnDisable()
    {
        if (gameObject.scene.isLoaded)
        {
            InstantiateThePrefab();
        }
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
