using UnityEngine;
using TMPro;

public class SpeedBoost : MonoBehaviour
{
    public float speedCoolDown;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Sets the higher max speed before calling ResetMaxSpeed; the pickup is used up on first
    /// contact.
    /// </summary>
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            collision.GetComponent<PlayerControls>().maxSpeed = 20;
            collision.GetComponent<PlayerControls>().ResetMaxSpeed();
            Destroy(gameObject);
        }
    }
}
