/*
 * On the astronaut's touch it hides itself and extends the round; on the touch of an alien holding
 * no mine it hands over a mine with a random index 0, 1 or 2 and destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class VOX_controller : MonoBehaviour
{
    public GameManager manager;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("astronaut"))
        {
            float _rnd = Random.Range(1f, 5f);

            gameObject.SetActive(false);

            // Lowering the elapsed time lengthens the round: with _timer 20 and a roll of 3.2 it
            // drops to 16.8.
            manager._timer -= _rnd;
        }

        if (collision.gameObject.CompareTag("alien"))
        {
            if (!collision.gameObject.GetComponent<AlienController>().hasMine)
            {
                collision.gameObject.GetComponent<AlienController>().hasMine = true;
                int _index = Random.Range(0,3);
                collision.gameObject.GetComponent<AlienController>().mineSelected = _index;
                Destroy(gameObject);
            }
            
        }
    }
}
