/*
 * Moves a hazard along its up axis at risingSpeed units per second and stops once the level's win
 * count is reached. While it is moving, touching the player restarts the level.
 */
using UnityEngine;
using TMPro;

public class RisingThreat : MonoBehaviour
{
    public float risingSpeed;
    public bool stopRising;
    LevelController levelController;

    // Start is called before the first frame update
    void Start()
    {
        levelController = FindObjectOfType<LevelController>();
    }

    // Update is called once per frame
    void Update()
    {
        if (!stopRising)
        {
            transform.position += transform.up * risingSpeed * Time.deltaTime;
        }

        // LevelComplete raises winAmount; once it matches winCount the hazard freezes and the
        // contact check is disarmed.
        if (levelController.winAmount == levelController.winCount && !stopRising)
        {
            stopRising = true;
        }
    }

    void StartRising()
    {   
    }    

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player") && !stopRising)
        {
            print("Lost");
            FindObjectOfType<LevelController>().FailLevel();
        }
    }
}
