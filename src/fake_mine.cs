/*
 * Disappears when the astronaut touches it, with no other effect.
 */
using UnityEngine;

public class fake_mine : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("astronaut"))
        {
            Destroy(gameObject);
        }

    }
}
