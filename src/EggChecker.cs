/*
 * Handles egg pickup and egg laying for one player through trigger contacts. Entering the
 * opponent's egg records it and enables this player's action button. ActionButton then either
 * takes the recorded egg or, if there is none, lays one through the player's controller. Taking an
 * egg adds one to this player's stock and lowers the opponent's score. The button index and the
 * currentEggs index both follow playerType: 0 is alien, 1 is astronaut.
 */
using UnityEngine;
using UnityEngine.UI;

public class EggChecker : MonoBehaviour
{
    public GameMenuManager manager;
    public playerType type;
    public AlienController player1;
    public AstronautController player2;

    private bool eggDetected;
    private GameObject egg;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.CompareTag("AstronautEgg") && type == playerType.Alien)
        {
            egg = collision.gameObject;
            // Button 0 belongs to the alien. A later trigger replaces the recorded egg, so only
            // the most recent one is taken.
            manager.actionButton[0].interactable = true;
            eggDetected = true;
        }

        else if (collision.gameObject.CompareTag("AlienEgg") && type == playerType.Astronaut)
        {
            Debug.Log("UN HUEVO ES MIO!");
            egg = collision.gameObject;
            manager.actionButton[1].interactable = true;
            eggDetected = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        // Only the tracked egg leaving clears the flag; other colliders leave the button as it is.
        if (collision.gameObject != egg) return;

        eggDetected = false;

        // Both buttons are recomputed from this checker's own player's stock, not from each
        // player's own count.
        manager.actionButton[0].interactable = CheckInteractable();
        manager.actionButton[1].interactable = CheckInteractable();
    }

    public bool CheckInteractable()
    {
        // Any nonzero stock enables the button. For example, currentEggs[0] == 0 disables the
        // alien's button.
        if(PlayerDataManager.instance.currentEggs[(int)type] !=0 )
        {

            return true;
        }
        else
        {
            return false;
        }

    }

    public void ActionButton()
    {
        if(eggDetected)
        {
            switch (type)
            {
                case playerType.Astronaut:
                    Destroy(egg);
                    // The astronaut gains one egg, and the alien's score falls by the one point
                    // that AlienController.CreateEgg added.
                    PlayerDataManager.instance.currentEggs[1]++;
                    PlayerDataManager.instance.scorePlayer[0]--;
                    manager.actionButton[1].interactable = CheckInteractable();
                    break;
                case playerType.Alien:
                    Destroy(egg);
                    PlayerDataManager.instance.currentEggs[0]++;
                    PlayerDataManager.instance.scorePlayer[1]--;
                    manager.actionButton[0].interactable = CheckInteractable();
                    break;
            }
            // The destroyed egg is no longer under the player, so the next press lays an egg.
            eggDetected = false;
        }
        else
        {
            // Laying needs stock left. With a count of 1, laying brings it to 0, and
            // CheckInteractable then disables the button.
            if (PlayerDataManager.instance.currentEggs[(int)type] > 0)
            {
                Debug.Log((int)type);
                switch (type)
                {
                    case playerType.Astronaut:

                        // An egg is laid only during the astronaut's game state. In any other
                        // state, nothing changes.
                        if (manager.GetComponent<GameManager>().state == GameState.AstronautGame)
                        {
                            PlayerDataManager.instance.currentEggs[1]--;
                            player2.CreateEgg();
                            manager.actionButton[1].interactable = CheckInteractable();
                        }
                           
                        break;

                    case playerType.Alien:

                        if (manager.GetComponent<GameManager>().state == GameState.AlienGame)
                        {
                            PlayerDataManager.instance.currentEggs[0]--;
                            player1.CreateEgg();
                            manager.actionButton[0].interactable = CheckInteractable();
                        }
                        break;
                }
            }

        }
    }
}
