/*
 * A trigger that removes itself when the player touches it and counts one win on levelController.
 */
using UnityEngine;
using TMPro;

public class WinCondition : MonoBehaviour
{
    public LevelController levelController;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            Destroy(gameObject);
            levelController.SendMessage("LevelComplete");
        }
    }
}
