/*
 * Fills and opens the in-game panels from the shared PlayerDataManager values and the GameManager
 * state: the start panel naming whose turn it is, the score panel, and the final panel with
 * winner, draw or pause text. It also leaves the scene, either back to scene 0 or by reloading
 * scene 1 with fresh eggs, round and scores, and records the astronaut type picked on the upgrade
 * panel. Panels open through PanelManager.OpenPanel with each panel's own Animator.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameMenuManager : MonoBehaviour
{
    [Header("CountDown")]
    [Space(10)]
    [Header("COMPONENTES DEL CANVAS")]
    public PanelManager countDownPanel;
    public Text countDownText;

    [Space(10)]
    [Header("StartPanel")]
    public GameObject startPanel;
    public Text playerName;
    public GameObject[] playerImg;
    public Text startRound;

    [Space (10)]
    [Header("AstronautUpgrade")]
    public PanelManager astronautUpgrade;

    [Space (10)]
    [Header("InGamePanel")]
    public Text countDownGame;
    public GameObject[] buttonsPanel;
    public Button[] actionButton;
    public Button mineButton;

    [Space(10)]
    [Header("ScorePanel")]
    public GameObject scorePanel;
    public Text[] scoreName;
    public Text[] score;
    public Text scoreRound;

    [Space(10)]
    [Header("Final Panel")]
    public GameObject finalPanel;    
    public GameObject[] icon;
    public Text winner;
    public Text title;

    public astronautType astronaut;

    private void Start()
    {
        OpenStartPanel();
    }

    public void OpenStartPanel()
    {
        // Index 0 is the alien side and index 1 the astronaut side, for both the image and the
        // name; other states leave the previous image and name in place.
        switch (GetComponent<GameManager>().state)
        {
            case GameState.AlienMenu:
                playerImg[0].SetActive(true);
                playerImg[1].SetActive(false);
                playerName.text = PlayerDataManager.instance.playerName[0];
                break;
            case GameState.AstronautMenu:
                playerImg[0].SetActive(false);
                playerImg[1].SetActive(true);
                playerName.text = PlayerDataManager.instance.playerName[1];
                break;
            default:
                break;
        }

        // roundString is rebuilt first so the label shows the current round number.
        UpdateCanvasRound();
        startRound.text = PlayerDataManager.instance.roundString;

        startPanel.GetComponent<PanelManager>().OpenPanel(startPanel.GetComponent<Animator>());
    }

    public void OpenScorePanel()
    {
        // Loops over scoreName, so playerName and scorePlayer need at least as many entries.
        for (int i = 0; i < scoreName.Length; i++)
        {
            scoreName[i].text = PlayerDataManager.instance.playerName[i];
            score[i].text = PlayerDataManager.instance.scorePlayer[i].ToString();
        }

        scoreRound.text = PlayerDataManager.instance.roundString;

        scorePanel.GetComponent<PanelManager>().OpenPanel(scorePanel.GetComponent<Animator>());
    }

    public void UpdateCanvasRound()
    {
        // With currentRound 2 this stores "Round 2".
        PlayerDataManager.instance.roundString = "Round " + PlayerDataManager.instance.currentRound;
    }

    public void TypeOfAstronaut(int _index)
    {
        // The index follows the declaration order of astronautType; setting canContinue releases
        // the wait in GameManager's countdown coroutine.
        astronaut = (astronautType)_index;
        GetComponent<GameManager>().player2.GetComponent<AstronautController>().astronaut = astronaut;
        GetComponent<GameManager>().canContinue = true;
    }

    /// <summary>
    /// Pause mode only sets its text; the panel becomes visible when pausing or in the Final state.
    /// </summary>
    public void OpenFinalPanel(bool _isPause)
    {
        if (_isPause)
        {
            winner.text = "Pause";
            icon[0].SetActive(false);
            icon[1].SetActive(false);
            title.gameObject.SetActive(false);
        }
        else 
        {
            // The higher score shows that side's icon and name; equal scores hide both icons and
            // the title and show draw.
            if (PlayerDataManager.instance.scorePlayer[0] > PlayerDataManager.instance.scorePlayer[1])
            {
                icon[0].SetActive(true);
                icon[1].SetActive(false);
                title.gameObject.SetActive(true);
                winner.gameObject.SetActive(true);
                winner.text = PlayerDataManager.instance.playerName[0];
            }
            else if (PlayerDataManager.instance.scorePlayer[0] < PlayerDataManager.instance.scorePlayer[1])
            {
                icon[0].SetActive(false);
                icon[1].SetActive(true);
                title.gameObject.SetActive(true);
                winner.gameObject.SetActive(true);
                winner.text = PlayerDataManager.instance.playerName[1];
            }
            else if (PlayerDataManager.instance.scorePlayer[0] == PlayerDataManager.instance.scorePlayer[1])
            {
                icon[0].SetActive(false);
                icon[1].SetActive(false);
                title.gameObject.SetActive(false);
                winner.gameObject.SetActive(true);
                winner.text = "draw";
            }
        }

        

        if (_isPause || GetComponent<GameManager>().state == GameState.Final)
        {
            finalPanel.SetActive(true);
        }
        
    }

    public void MainMenu()
    {
        // Only the round and both scores are reset before returning to scene 0; names and rules
        // stay in the persistent PlayerDataManager.
        PlayerDataManager.instance.currentRound = 1;
        PlayerDataManager.instance.scorePlayer[0] = 0;
        PlayerDataManager.instance.scorePlayer[1] = 0;
        SceneManager.LoadScene(0);
    }

    public void Retry(bool _change)
    {
        // With _change true the two names swap slots, so each player takes the other side in the
        // next game.
        if (_change)
        {
            string _cache;

            _cache = PlayerDataManager.instance.playerName[0];
            
            PlayerDataManager.instance.playerName[0] = PlayerDataManager.instance.playerName[1];
            
            PlayerDataManager.instance.playerName[1] = _cache;
        }

        // Slot 0 starts with maxEggs and slot 1 with none, the layout that GameManager.ChangeTurn
        // then passes back and forth.
        PlayerDataManager.instance.currentEggs[0] = PlayerDataManager.instance.maxEggs;
        PlayerDataManager.instance.currentEggs[1] = 0;
        PlayerDataManager.instance.currentRound = 1;
        PlayerDataManager.instance.scorePlayer[0] = 0;
        PlayerDataManager.instance.scorePlayer[1] = 0;

        SceneManager.LoadScene(1);
    }
}
