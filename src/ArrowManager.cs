/*
 * Drives the current player from on-screen arrow buttons: pressing writes a direction into the
 * player's axis and lastDir fields and darkens the button, and releasing zeroes both axes and
 * turns the button white again.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArrowManager : MonoBehaviour
{
    public ArrowDirection dir;
    public PlayerController player;
    public GameManager manager;

    public void OnMouseDown()
    {
        // The player is looked up by tag on every press, so the same arrows steer the alien or the
        // astronaut depending on whose game turn it is; in any other state the previously found
        // player is kept.
        switch (manager.state)
        {
            case GameState.AlienGame:
                player = GameObject.FindGameObjectWithTag("alien").GetComponent<PlayerController>();
                break;
            case GameState.AstronautGame:
                player = GameObject.FindGameObjectWithTag("astronaut").GetComponent<PlayerController>();
                break;
            default:
                break;
        }

        switch (dir)
        {
            case ArrowDirection.Up:
                player.axisY = 1;
                player.lastDir = 1;
                break;
            case ArrowDirection.Down:
                player.lastDir = 2;
                player.axisY = -1;
                break;
            case ArrowDirection.Left:
                player.lastDir = 3;
                player.axisX = -1;
                break;
            case ArrowDirection.Right:
                player.lastDir = 3;
                player.axisX = 1;
                break;
            default:
                break;
        }

        GetComponent<Image>().color = Color.black;
    }

    public void OnMouseUp()
    {
        player.axisY = 0;
        player.axisX = 0;

        GetComponent<Image>().color = Color.white;
    }
}
