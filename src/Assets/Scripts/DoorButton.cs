using UnityEngine;

/// <summary>
/// Opens a door by removing it when the player enters this trigger.
/// </summary>
public class DoorButton : MonoBehaviour
{
    public GameObject door;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            // The door is gone for the rest of the scene; only reloading brings it back.
            Destroy(door);
        }
    }
}
