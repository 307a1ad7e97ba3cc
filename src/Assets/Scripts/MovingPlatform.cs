/*
 * Moves a Rigidbody2D platform back and forth between two transforms, heading for firstPos first.
 * num picks the target: 0 for firstPos, 1 for secondPos.
 */
using UnityEngine;

public class MovingPlatform : MonoBehaviour
{
    public Transform firstPos;
    public Transform secondPos;
    public int num;

    public float speed;

    // Start is called before the first frame update
    void Start()
    {
        num = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (num == 0)
        {
            Vector2 direction = (firstPos.position - transform.position).normalized;
            // Velocity is set anew every frame at a constant speed toward the target, with no
            // acceleration.
            GetComponent<Rigidbody2D>().velocity = direction * speed;

            // Within 0.1 units the target flips, and the second block can then run in the same
            // frame.
            if (Vector2.Distance(transform.position, firstPos.position) < 0.1)
            {
                num = 1;
            }
        }
        if (num == 1)
        {
            Vector2 direction = (secondPos.position - transform.position).normalized;
            GetComponent<Rigidbody2D>().velocity = direction * speed;

            if (Vector2.Distance(transform.position, secondPos.position) < 0.1)
            {
                num = 0;
            }
        }
    }
}
