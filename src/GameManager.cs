/*
 * Runs the turn cycle of a two-player game in which the alien and the astronaut take turns.
 * StartCountDown moves from a menu state to that side's game state, sets up players and buttons,
 * and starts a countdown that may wait for the astronaut's upgrade choice before the timed round
 * begins. When the round timer runs out, CO_StartRound stops movement, advances the round, hands
 * the eggs and camera to the other side, and reopens the score and start panels. Eggs, rounds and
 * timing are read from PlayerDataManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    [Header("Estado de la partida")]
    public GameState state = GameState.AlienMenu;

    [Space(10)]
    [Header("Player")]
    public PlayerController player1;
    public PlayerController player2;
    public EggChecker[] checker;

    public Camera cam;

    private GameMenuManager menuManager;
    #region Bool CheckUpgrades
    /// <summary>
    /// Set false before the astronaut upgrade panel opens and set true by
    /// GameMenuManager.TypeOfAstronaut; CO_StartCountDown polls it every frame.
    /// </summary>
    internal bool canContinue; 
    #endregion

    #region Coroutine
    /// <summary>
    /// Non-null while the matching coroutine runs; StartCountDown and StartRound use them to ignore
    /// repeat calls.
    /// </summary>
    private Coroutine startCountDown, startRound;
    #endregion

    /// <summary>
    /// Seconds elapsed in the current round; internal so VOX_controller can subtract from it, which
    /// lengthens the round.
    /// </summary>
    internal float _timer;

    private void Start() 
    {
        menuManager = GetComponent<GameMenuManager>();
    }

    public void ChangeTurn()
    {
        switch (state)
        {
            case GameState.AlienMenu:
                break;
            case GameState.AlienGame:
                // Eggs in slot 0 move to slot 1 when the alien turn ends, and back when the
                // astronaut turn ends; for example 4 and 2 become 0 and 6.
                if (PlayerDataManager.instance.currentEggs[0] > 0)
                {
                    PlayerDataManager.instance.currentEggs[1] += PlayerDataManager.instance.currentEggs[0];
                    PlayerDataManager.instance.currentEggs[0] = 0;
                }

                state = GameState.AstronautMenu;
                // Camera target index 1 follows the astronaut and index 0 the alien.
                cam.gameObject.GetComponent<camera_follow>().target = 1;
                break;
            case GameState.AstronautMenu:
                break;
            case GameState.AstronautGame:
                if (PlayerDataManager.instance.currentEggs[1] > 0)
                {
                    PlayerDataManager.instance.currentEggs[0] += PlayerDataManager.instance.currentEggs[1];
                    PlayerDataManager.instance.currentEggs[1] = 0;
                }

                state = GameState.AlienMenu;
                cam.gameObject.GetComponent<camera_follow>().target = 0;
                break;
            default:
                break;
        }
    }

    public void PassRound()
    {
        // A round covers both turns, so the counter only advances after the astronaut plays. With
        // maxRounds 3, the astronaut finishing round 3 makes currentRound 4, which ends the game.
        if (state == GameState.AstronautGame)
        {
            PlayerDataManager.instance.currentRound++;
        }

        if (PlayerDataManager.instance.currentRound > PlayerDataManager.instance.maxRounds)
        {
            Debug.Log("Ha terminado");
            state = GameState.Final;
        }
    }

    public void StartCountDown()
    {
        if (startCountDown == null)
        {
            // AlienMenu leads to AlienGame; every other state, including AstronautMenu, leads to
            // AstronautGame.
            state = state == GameState.AlienMenu ? GameState.AlienGame : GameState.AstronautGame;

            // StartCoroutine runs the coroutine up to its first yield before returning, so the
            // countdown text and any upgrade panel are set before the setup below.
            startCountDown = StartCoroutine(CO_StartCountDown());

            switch (state)
            {
                case GameState.AlienGame:
                    if (!player1.gameObject.activeSelf) player1.gameObject.SetActive(true);
                    player2.gameObject.SetActive(false);
                    // The player is shown but frozen until CO_StartRound enables movement after
                    // the countdown.
                    player1.canMove = false;

                    menuManager.actionButton[0].gameObject.SetActive(false);
                    menuManager.buttonsPanel[0].SetActive(true);
                    menuManager.buttonsPanel[1].SetActive(false);

                    player1.GetComponent<AlienController>().InvisibleTraps(true);
                    player1.GetComponent<AlienController>().alien_position.gameObject.SetActive(true);
                    player1.GetComponent<AlienController>().alien_direction.gameObject.SetActive(true);
                    player2.GetComponent<AstronautController>().astronaut_direction.gameObject.SetActive(false);
                    player2.GetComponent<AstronautController>().astronaut_position.gameObject.SetActive(false);

                    menuManager.actionButton[0].interactable = checker[0].CheckInteractable();
                    break;
                case GameState.AstronautGame:
                    player1.gameObject.SetActive(false);
                    player2.gameObject.SetActive(true);
                    player2.canMove = false;

                    menuManager.actionButton[1].gameObject.SetActive(false);
                    menuManager.buttonsPanel[0].SetActive(false);
                    menuManager.buttonsPanel[1].SetActive(true);

                    player1.GetComponent<AlienController>().InvisibleTraps(false);
                    player1.GetComponent<AlienController>().alien_position.gameObject.SetActive(false);
                    player1.GetComponent<AlienController>().alien_direction.gameObject.SetActive(false);
                    player2.GetComponent<AstronautController>().astronaut_direction.gameObject.SetActive(true);
                    player2.GetComponent<AstronautController>().astronaut_position.gameObject.SetActive(true);

                    menuManager.actionButton[1].interactable = checker[1].CheckInteractable();
                    break;
                default:
                    break;
            }
        }
    }
    private IEnumerator CO_StartCountDown()
    {
        menuManager.countDownGame.text = PlayerDataManager.instance.roundTime.ToString();

        // Only the astronaut's first turn waits for an upgrade choice; the loop yields one frame
        // at a time until canContinue turns true.
        if (PlayerDataManager.instance.currentRound == 1 && state == GameState.AstronautGame)
        {
            canContinue = false;

            menuManager.astronautUpgrade.OpenPanel(menuManager.astronautUpgrade.GetComponent<Animator>());

            while (!canContinue)
            {
                yield return null;
            }
        }

        menuManager.countDownPanel.OpenPanel(menuManager.countDownPanel.GetComponent<Animator>());

        yield return new WaitForSeconds(3f);

        // The handle is cleared before StartRound so a later turn can start a new countdown.
        startCountDown = null;
        StartRound();
    }
    public void StartRound()
    {
        if (startRound == null)
        {
            startRound = StartCoroutine(CO_StartRound());
        }
    }
    private IEnumerator CO_StartRound()
    {
        switch (state)
        {
            case GameState.AlienGame:
                player1.canMove = true;
                menuManager.actionButton[0].interactable = true;
                menuManager.actionButton[0].gameObject.SetActive(true);
                break;
            case GameState.AstronautGame:
                player2.canMove = true;
                menuManager.actionButton[1].interactable = true;
                menuManager.actionButton[1].gameObject.SetActive(true);
                break;
            default:
                break;
        }

        _timer = 0;

        // The label shows whole seconds left, rounded from the elapsed time: with roundTime 30 and
        // _timer 4.6 it reads 25. Because _timer can be lowered from outside, the loop may run
        // longer than roundTime seconds.
        while (_timer < PlayerDataManager.instance.roundTime)
        {
            _timer += Time.deltaTime;
            menuManager.countDownGame.text = (PlayerDataManager.instance.roundTime - Mathf.RoundToInt(_timer)).ToString();
            yield return null;
        }

        switch (state)
        {
            case GameState.AlienGame:
                player1.canMove = false;
                menuManager.actionButton[0].gameObject.SetActive(false);
                break;
            case GameState.AstronautGame:
                player2.canMove = false;                
                menuManager.actionButton[1].gameObject.SetActive(false);
                break;
            default:
                break;
        }

        startRound = null;

        // PassRound must run before ChangeTurn, since it checks for the AstronautGame state that
        // ChangeTurn replaces with AlienMenu; once PassRound sets Final, ChangeTurn leaves the
        // state unchanged.
        PassRound();
        ChangeTurn();
        menuManager.OpenScorePanel();

        // The 0.7 second pause lets the score panel show before the final and start panels are
        // refreshed.
        yield return new WaitForSeconds(.7f);

        // Shows the final panel once the last round is over.
        menuManager.OpenFinalPanel(false);
        menuManager.OpenStartPanel();
    }
}
